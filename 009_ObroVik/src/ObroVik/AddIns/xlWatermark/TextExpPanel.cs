using System.Windows.Forms;

namespace ObroVik.AddIns.xlWatermark
{
	/// <summary>
	/// The panel of a text watermark: the text to show and the insert button.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.ComponentModel.DesignerCategory("Code")]
	public class TextExpPanel : CommonExpPanel
	{
		public WatermarkText textWatermark;
		internal readonly TextBox textBoxText = new TextBox { Dock = DockStyle.Top };
		internal readonly ObroVik.AddIns.AdxControls.Button buttonInsert = new ObroVik.AddIns.AdxControls.Button { Dock = DockStyle.Bottom };

		public TextExpPanel(ViewManager viewManager, WatermarkText watermark) :
			base(viewManager, watermark)
		{
			this.textWatermark = watermark;
			this.textBoxText.Text = watermark.Text;
			// Every edit goes straight into the watermark and refreshes the caption, so the panel
			// needs no separate apply step.
			this.textBoxText.TextChanged += (s, e) => { watermark.Text = textBoxText.Text; this.Caption = watermark.GetCaption(); };
			this.buttonInsert.Text = Localization.ui.btnInsertText;
			// Inserts whatever Text holds at the moment of the click.
			this.buttonInsert.Click += (s, e) => watermark.Insert();
			this.panelControls.Controls.Add(this.buttonInsert);
			this.panelControls.Controls.Add(this.textBoxText);
			this.ImageSprite = DPISprites.TextGray;
			this.Caption = watermark.GetCaption();
			this.DefaultHeight = 120;
		}

		public override void DoAfterExpand()
		{
			// Puts focus in the text box on expanding, so typing starts at once.
			textBoxText.Focus();
		}
	}
}
