/*
 * Edits one picture watermark held by its owning PictureExpPanel. LoadWatermark copies the
 * watermark's name, file name and transparency into the controls with change handlers detached;
 * afterwards each user edit writes straight to Owner.pictureWatermark. Name edits update the panel
 * caption at once and are saved when the name box loses focus, while the transparency box saves on
 * every change. Resizing panAll lays the controls out again against the DPI indents.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.xlWatermark
{
	public partial class PictureWatermarkControls : UserControl
	{
		/// <summary>
		/// Stays null under the parameterless constructor; the handlers and changeSizes dereference
		/// it, so they need the constructor that takes an owner.
		/// </summary>
		public PictureExpPanel Owner;

		public PictureWatermarkControls()
		{
			this.InitializeComponent();
			ApplyLanguage();
		}

		public PictureWatermarkControls(PictureExpPanel owner)
		{
			this.Owner = owner;
			this.InitializeComponent();
			ApplyLanguage();
		}

		//Move and resize controls in panAll
		private void changeSizes()
		{
			try
			{
				this.SuspendLayout();
				var right = ObroVik.AddIns.Common.DPIUtils.GetDefaultPanelRightIndent(Owner.DPI);
				var left = ObroVik.AddIns.Common.DPIUtils.GetDefaultPanelLeftIndent(Owner.DPI);

				//textBoxWatermarkName
				textBoxWatermarkName.Location = new Point(left, textBoxWatermarkName.Location.Y);
				textBoxWatermarkName.Size = new Size(this.ClientSize.Width - textBoxWatermarkName.Location.X - right, textBoxWatermarkName.Height);

				buttonSelectPictureFile.Location = new Point(this.ClientSize.Width - right - buttonSelectPictureFile.Width, buttonSelectPictureFile.Top);
				textBoxPicturePath.Location = new Point(left, textBoxPicturePath.Top);
				// The path box fills the space left of the button with a 6-pixel gap. For width
				// 340, right indent 20 and a button 84 wide, the button sits at 236, so a path box
				// starting at left indent 12 is 236 - 12 - 6 = 218 wide.
				textBoxPicturePath.Size = new Size(buttonSelectPictureFile.Left - textBoxPicturePath.Left - 6, textBoxPicturePath.Height);

				//buttonInsert
				buttonInsert.Location = new Point(this.ClientSize.Width - right - buttonInsert.Width, buttonInsert.Top);
			}
			finally
			{
				this.ResumeLayout();
			}
		}
		
		private void ApplyLanguage()
		{
			laWatermarkName.Text = ObroVik.AddIns.xlWatermark.Localization.ui.laWatermarkNameText;
			checkBoxPictureTransparent.Text = ObroVik.AddIns.xlWatermark.Localization.ui.checkPictureTransparentText;

			buttonInsert.Text = ObroVik.AddIns.xlWatermark.Localization.ui.btnInsertText;

			labelSelectPicture.Text = Localization.ui.labelSelectPictureText;
			buttonSelectPictureFile.Text = ObroVik.AddIns.xlWatermark.Localization.ui.btnSelectPictureFileText;
		}

		public void LoadWatermark(WatermarkPictureFile watermark)
		{
			// Detaching the handler keeps the load from writing the name back into the watermark
			// and resetting the caption.
			textBoxWatermarkName.TextChanged -= new System.EventHandler(textBoxWatermarkName_TextChanged);
			textBoxWatermarkName.Text = watermark.GetChangedNameByUser();
			textBoxWatermarkName.TextChanged += new System.EventHandler(textBoxWatermarkName_TextChanged);
			textBoxPicturePath.Text = System.IO.Path.GetFileName(watermark.FileName);

			// Detached here because the handler would call Save merely for loading the value.
			checkBoxPictureTransparent.CheckedChanged -= new System.EventHandler(checkBoxPictureTransparent_CheckedChanged);
			checkBoxPictureTransparent.Checked = watermark.Transparency;
			checkBoxPictureTransparent.CheckedChanged += new System.EventHandler(checkBoxPictureTransparent_CheckedChanged);
		}

		void textBoxWatermarkName_TextChanged(object sender, EventArgs e)
		{
			this.Owner.pictureWatermark.Name = textBoxWatermarkName.Text;
			this.Owner.Caption = this.Owner.pictureWatermark.GetCaption();
		}

		void buttonSelectPictureFile_Click(object sender, System.EventArgs e)
		{
			this.Owner.viewManager.DoGetPictureFromFile(this.Owner.pictureWatermark);
			this.textBoxPicturePath.Text = System.IO.Path.GetFileName( this.Owner.pictureWatermark.FileName );
			// Unlike LoadWatermark, this assignment leaves textBoxWatermarkName_TextChanged
			// attached.
			this.textBoxWatermarkName.Text = this.Owner.pictureWatermark.GetChangedNameByUser();
			this.buttonSelectPictureFile.Focus();
		}

		void checkBoxPictureTransparent_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Owner.pictureWatermark.Transparency = this.checkBoxPictureTransparent.Checked;
			this.Owner.pictureWatermark.Save();
		}

		private void textBoxWatermarkName_Leave(object sender, System.EventArgs e)
		{
			this.Owner.pictureWatermark.Save();
		}

		private void buttonInsert_Click(object sender, EventArgs e)
		{
			this.Owner.pictureWatermark.Insert();
		}

		private void panAll_SizeChanged(object sender, EventArgs e)
		{
			changeSizes();
		}
	}
}
