/*
 * Builds the expandable panel for a picture watermark. It hosts a PictureWatermarkControls editor
 * and sizes it for the current DPI. On expand, it moves focus to the first step the user has still
 * to complete.
 */
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.xlWatermark
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.ComponentModel.DesignerCategory("Code")]
	public class PictureExpPanel: CommonExpPanel
	{
		#region Declaration

		PictureWatermarkControls pictureWatermarkControls;
		public WatermarkPictureFile pictureWatermark;

		#endregion


		#region Constructors
		
		public PictureExpPanel(ViewManager viewManager, WatermarkPictureFile watermark):
			base(viewManager, watermark)
		{
			this.pictureWatermark = watermark;
			this.pictureWatermarkControls = new PictureWatermarkControls(this);
			this.panelControls.Controls.Add(pictureWatermarkControls);
			// Manual DPI relocation runs only when the view manager is not in its initialization
			// process.
			if (!viewManager.InitializationProcess)
				ObroVik.AddIns.Common.DPIUtils.RelocateDPIManually(this.pictureWatermarkControls, true);
			this.ResetDPI(viewManager.panWatermarks.DPI, viewManager.panWatermarks.DPIFactor, true, false);
			this.pictureWatermarkControls.Dock = DockStyle.Fill;
			this.ImageSprite = ObroVik.AddIns.xlWatermark.DPISprites.ImageGray;
			this.Caption = watermark.GetCaption();
			this.DefaultHeight = 247;
			this.Description = "";
			// Loading comes last, after the controls exist and are sized, and it fills them
			// without firing their change handlers.
			this.pictureWatermarkControls.LoadWatermark(watermark);
		}

		#endregion
		
		#region Overrides

		public override void DoAfterExpand()
		{
			if (pictureWatermarkControls != null)
			{
				// Focus order is an empty name first, then a missing file, and otherwise the
				// Insert button.
				if (pictureWatermarkControls.textBoxWatermarkName.Text.Length == 0)
				{
					pictureWatermarkControls.textBoxWatermarkName.Focus();
					return;
				}

				if (pictureWatermark.FileName == null || pictureWatermark.FileName.Length == 0)
				{
					pictureWatermarkControls.buttonSelectPictureFile.Focus();
					return;
				}
				
				pictureWatermarkControls.buttonInsert.Focus();
			}
		}
		#endregion
	}
}
