/*
 * A WinForms user control that shows a workbook's file name with a tooltip of its full path, a
 * warning icon, a caption, a bold header, three bulleted description rows and three buttons. All
 * of these sit on one white panel, and the control lays them out by hand for the current DPI.
 * Setting OriginalWorkbookPath derives WorkbookName, which refreshes the name label. Setting DPI,
 * or resizing the control, reruns changeSizes, which stacks the controls top to bottom and
 * right-aligns the buttons. Setting Owner hands buttonRestore, the panel and labelDescriptionRow3
 * to the owner's mainTemplate, so Owner must be non-null when assigned.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using _TalraRen.AutoBackupTool;

namespace _TalraRen.AutoBackupTool
{
	[ComVisible(false)]
	public class AutoBackupAlertPanel : UserControl
	{
		#region Fields

		/// <summary>
		/// Stays null until Owner is assigned; changeSizes checks for that, but
		/// UpdateMainTemplateActionButton does not.
		/// </summary>
		private AutoBackupAlert owner;

		private System.ComponentModel.IContainer components;
		private ObroVik.AddIns.AdxControls.Panel controlsPanel;

		public ObroVik.AddIns.AdxControls.Button buttonRestore;
		public ObroVik.AddIns.AdxControls.Button buttonOpenOriginal;
		public ObroVik.AddIns.AdxControls.Button buttonSaveAs;
		public ObroVik.AddIns.AdxControls.Label labelCaption;
		public ObroVik.AddIns.AdxControls.Label labelDescriptionHeader;
		private ObroVik.AddIns.AdxControls.PictureBox pictureBoxWarning;
		private ObroVik.AddIns.AdxControls.Label labelWorkbookName;
		public ObroVik.AddIns.AdxControls.Label labelDescriptionRow1;
		public ObroVik.AddIns.AdxControls.Label labelDescriptionRow2;
		public ObroVik.AddIns.AdxControls.Label labelDescriptionRow3;

		/// <summary>
		/// Starts empty so the Length test in SetLabelWorkbookName works before any name is set.
		/// </summary>
		private string workbookName = string.Empty;

		private string originalWorkbookPath = string.Empty;

		/// <summary>
		/// -1 is a sentinel meaning no explicit DPI, so the getter falls back to DPIUtils.DPI.
		/// </summary>
		private int dpi = -1;

		#endregion

		#region Properties

		public string WorkbookName
		{
			set
			{
				this.workbookName = value;
				this.SetLabelWorkbookName();
			}
			get { return this.workbookName; }
		}

		public string OriginalWorkbookPath
		{
			set
			{
				this.originalWorkbookPath = value;

				// Keeps only the file name, so "C:\Data\Report.xlsx" gives "Report.xlsx"; the
				// WorkbookName setter then refreshes the label.
				WorkbookName = Path.GetFileName(this.originalWorkbookPath);
			}
			get { return this.originalWorkbookPath; }
		}

		/// <summary>
		/// Puts the name in quotes and truncates it to the label width minus 5, using the
		/// BlueTitleLabel font at the current DPI, and puts the full path in the tooltip. If the
		/// name is empty or no font is returned, the label keeps its previous text.
		/// </summary>
		private void SetLabelWorkbookName()
		{
			var font =
				StyleSet.Instance.BlueTitleLabel.GetFont(ObroVik.AddIns.Styles.ControlState.csNormal, this.DPI);
			if (this.workbookName.Length > 0 && font != null)
			{
				this.labelWorkbookName.SetTooltip(this.OriginalWorkbookPath);
				this.labelWorkbookName.Text =
					Utils.TruncateText(string.Format("\"{0}\"", this.workbookName), this.labelWorkbookName.Width - 5,
						font, this.DPI);
			}
		}

		[Browsable(false)]
		public int DPI
		{
			get
			{
				if (this.dpi == -1)
					return Convert.ToInt32(DPIUtils.DPI);
				else
					return this.dpi;
			}
			set
			{
				// Assigning the current value does nothing, which avoids a needless relayout.
				if (this.dpi == value) return;
				this.dpi = value;
				this.changeSizes();
			}
		}


		#endregion

		#region Constructors & Destructor

		public AutoBackupAlertPanel()
		{
			adxUtils.Fix9728ToShowToolTip(this);
			this.InitializeComponent();

			this.labelCaption.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
			this.labelCaption.Style.Normal.Font = new Font("Segoe UI", 10.5f, FontStyle.Regular);
			this.labelCaption.Style.Normal.ForeColor = Color.FromArgb(51, 102, 153);

			// Cleared here, then set again from localization by applyLanguage below.
			labelCaption.Text = string.Empty;

			this.pictureBoxWarning.Image = DPISprites.InfoRedStart20.GetImage(this.DPI);
			// AutoSize makes the box follow the image size, and changeSizes positions the icon
			// from that size.
			this.pictureBoxWarning.AutoSize = true;
			this.applyLanguage();
			DPIUtils.RelocateDPIManually(this, true);
		}

		/// <summary>
		/// Dereferences owner without a null check, so call it only after Owner is set; the Owner
		/// setter calls it.
		/// </summary>
		public void UpdateMainTemplateActionButton()
		{
			this.owner.mainTemplate.ActionButton = this.buttonRestore;
			this.owner.mainTemplate.ActionButtonParent = this.controlsPanel;
			this.owner.mainTemplate.ControlBeforeActionButton = this.labelDescriptionRow3;
		}

		private void applyLanguage()
		{
			this.labelCaption.Text = Localization.ui.AlertPaneDescriptionCaption;
			this.labelDescriptionHeader.Text = Localization.ui.AlertPaneDescriptionHeader;
			this.labelDescriptionRow1.Text = Localization.ui.AlertPaneDescriptionRow1;
			this.labelDescriptionRow2.Text = Localization.ui.AlertPaneDescriptionRow2;
			this.labelDescriptionRow3.Text = Localization.ui.AlertPaneDescriptionRow3;

			this.buttonOpenOriginal.Text = Localization.ui.OpenOriginalWorkbookButtonCaption;
			this.buttonSaveAs.Text = Localization.ui.SaveAsButtonCaption;
			this.buttonRestore.Text = Localization.ui.RestoreButtonCaption;
		}

		/// <summary>
		/// Each margin is a base value scaled by GetDPISize. Every control's Y is computed from the
		/// Location and Height of the control placed just before it, so reordering these statements
		/// would make them read stale positions. Buttons are right-aligned with X = Width - button
		/// width - finalMargin; for example, Width 371, button width 84 and margin 12 give X = 275.
		/// </summary>
		public void changeSizes()
		{
			try
			{
				this.SuspendLayout();
				// Owner can still be null here when a resize arrives before it is assigned.
				if (this.Owner != null)
				{
					this.owner.mainTemplate.UpdateAutoScrollSize();
				}
				this.pictureBoxWarning.Image = DPISprites.InfoRedStart20.GetImage(this.DPI);

				controlsPanel.Location = new Point(0, 0);
				// Sizes the panel to the control, so controlsPanel.Width used for
				// buttonOpenOriginal equals Width used for the other buttons.
				controlsPanel.Size = new Size(Width, Height);

				var leftMargin = DPIUtils.GetDPISize(12, this.DPI);
				var leftMarginLargeText = DPIUtils.GetDPISize(20, this.DPI);
				var finalMargin = DPIUtils.GetDPISize(12, this.DPI);
				var leftMarginHeader = DPIUtils.GetDPISize(18, this.DPI);
				var topMarginWarningRow = DPIUtils.GetDPISize(12, this.DPI);
				var textBoxSpacing = DPIUtils.GetDPISize(3, this.DPI);
				var topMargin = DPIUtils.GetDPISize(31, this.DPI);
				var topMarginHeader = DPIUtils.GetDPISize(24, this.DPI);
				var topMarginText = DPIUtils.GetDPISize(11, this.DPI);
				var buttonSpacing = DPIUtils.GetDPISize(6, this.DPI);
				var paragraphSpacing = DPIUtils.GetDPISize(21, this.DPI);
				var messageSpacing = DPIUtils.GetDPISize(25, this.DPI);
				var topMarginWarningIcon = DPIUtils.GetDPISize(10, this.DPI);
				var widthFix = DPIUtils.GetDPISize(0, this.DPI);

				adxUtils.WriteLine("@@@ changeSizes pictureBoxWarning Width " + this.pictureBoxWarning.Width.ToString());
				// Centres the icon vertically against the name label with integer division; a
				// label 30 high and an icon 20 high give an offset of 5.
				this.pictureBoxWarning.Location = new Point(this.Width - this.pictureBoxWarning.Width - finalMargin,
					topMarginWarningIcon + Convert.ToInt32((this.labelWorkbookName.Height - this.pictureBoxWarning.Height) / 2));
				this.labelWorkbookName.Location = new Point(leftMargin, topMarginWarningIcon);
				// Stops the name label short of the icon by twice its own left X; an icon at X 331
				// and a label at X 12 give width 307.
				this.labelWorkbookName.Size = new Size(this.pictureBoxWarning.Location.X - this.labelWorkbookName.Location.X * 2, this.labelWorkbookName.Height);
				adxUtils.WriteLine("@@@ pictureBoxWarning.Location = " + this.pictureBoxWarning.Location.ToString());


				this.labelCaption.Location = new Point(leftMarginHeader, this.labelWorkbookName.Location.Y + this.labelWorkbookName.Height + textBoxSpacing);
				// Width minus twice the X gives equal left and right margins.
				this.labelCaption.Size = new Size(this.Width - this.labelCaption.Location.X * 2, this.labelCaption.Height);


				this.labelDescriptionHeader.Location = new Point(leftMargin, this.labelCaption.Location.Y + this.labelCaption.Height + topMargin);
				this.labelDescriptionHeader.Size = new Size(this.Width - this.labelDescriptionHeader.Location.X * 2, this.labelDescriptionHeader.Height);

				this.labelDescriptionRow1.Location = new Point(leftMarginLargeText, this.labelDescriptionHeader.Location.Y + this.labelDescriptionHeader.Height + paragraphSpacing);
				this.labelDescriptionRow1.Size = new Size(this.Width - this.labelDescriptionRow1.Location.X * 2 + widthFix, this.labelDescriptionRow1.Height);

				this.buttonOpenOriginal.Location = new Point(this.controlsPanel.Width - this.buttonOpenOriginal.Width - finalMargin, this.labelDescriptionRow1.Location.Y + this.labelDescriptionRow1.Height + topMarginText);

				this.labelDescriptionRow2.Location = new Point(leftMarginLargeText, this.buttonOpenOriginal.Location.Y + this.buttonOpenOriginal.Height + messageSpacing);
				this.labelDescriptionRow2.Size = new Size(this.Width - this.labelDescriptionRow2.Location.X * 2, this.labelDescriptionRow2.Height);

				this.buttonSaveAs.Location = new Point(this.Width - this.buttonSaveAs.Width - finalMargin, this.labelDescriptionRow2.Location.Y + this.labelDescriptionRow2.Height + topMarginText);
				this.labelDescriptionRow3.Location = new Point(leftMarginLargeText, this.buttonSaveAs.Location.Y + this.buttonSaveAs.Height + messageSpacing);
				this.labelDescriptionRow3.Size = new Size(this.Width - this.labelDescriptionRow3.Location.X * 2, this.labelDescriptionRow3.Height);

				this.buttonRestore.Location = new Point(this.Width - this.buttonRestore.Width - finalMargin, this.labelDescriptionRow3.Location.Y + this.labelDescriptionRow3.Height + topMarginText);

				// Re-truncates the name because the label width may have just changed.
				this.SetLabelWorkbookName();
			}
			finally
			{
				// Placed in finally so layout is resumed even if a step above throws.
				this.ResumeLayout();
			}
		}

		/// <summary>
		/// Does the same work as the private handler below; InitializeComponent subscribes only
		/// that private one.
		/// </summary>
		public void on_SizeChanged(object sender, EventArgs e)
		{
			this.changeSizes();
		}

		/// <summary>
		/// The setter immediately registers this panel's restore button with the owner's template,
		/// so assigning null would throw.
		/// </summary>
		public AutoBackupAlert Owner
		{
			set
			{
				this.owner = value;
				this.UpdateMainTemplateActionButton();
			}
			get { return this.owner; }
		}
		#endregion

		private void AutoBackupAlertPanel_SizeChanged(object sender, EventArgs e)
		{
			this.changeSizes();
		}

		protected override void Dispose(bool disposing)
		{
			// Releases designer-owned components only on an explicit dispose, not from a
			// finalizer.
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.controlsPanel = new ObroVik.AddIns.AdxControls.Panel();
			this.pictureBoxWarning = new ObroVik.AddIns.AdxControls.PictureBox();
			this.labelDescriptionHeader = new ObroVik.AddIns.AdxControls.Label();
			this.labelCaption = new ObroVik.AddIns.AdxControls.Label();
			this.buttonSaveAs = new ObroVik.AddIns.AdxControls.Button();
			this.buttonOpenOriginal = new ObroVik.AddIns.AdxControls.Button();
			this.buttonRestore = new ObroVik.AddIns.AdxControls.Button();
			this.labelWorkbookName = new ObroVik.AddIns.AdxControls.Label();
			this.labelDescriptionRow3 = new ObroVik.AddIns.AdxControls.Label();
			this.labelDescriptionRow2 = new ObroVik.AddIns.AdxControls.Label();
			this.labelDescriptionRow1 = new ObroVik.AddIns.AdxControls.Label();
			this.controlsPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).BeginInit();
			this.SuspendLayout();
			// 
			// controlsPanel
			// 
			this.controlsPanel.BackColor = System.Drawing.Color.White;
			this.controlsPanel.Controls.Add(this.pictureBoxWarning);
			this.controlsPanel.Controls.Add(this.labelDescriptionHeader);
			this.controlsPanel.Controls.Add(this.labelCaption);
			this.controlsPanel.Controls.Add(this.buttonSaveAs);
			this.controlsPanel.Controls.Add(this.buttonOpenOriginal);
			this.controlsPanel.Controls.Add(this.buttonRestore);
			this.controlsPanel.Controls.Add(this.labelWorkbookName);
			this.controlsPanel.Controls.Add(this.labelDescriptionRow3);
			this.controlsPanel.Controls.Add(this.labelDescriptionRow2);
			this.controlsPanel.Controls.Add(this.labelDescriptionRow1);
			this.controlsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.controlsPanel.Location = new System.Drawing.Point(0, 0);
			this.controlsPanel.Name = "controlsPanel";
			this.controlsPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.Custom;
			this.controlsPanel.Size = new System.Drawing.Size(371, 414);
			this.controlsPanel.TabIndex = 0;
			// 
			// pictureBoxWarning
			// 
			this.pictureBoxWarning.Location = new System.Drawing.Point(277, 19);
			this.pictureBoxWarning.Name = "pictureBoxWarning";
			this.pictureBoxWarning.Size = new System.Drawing.Size(28, 27);
			this.pictureBoxWarning.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pictureBoxWarning.TabIndex = 23;
			this.pictureBoxWarning.TabStop = false;
			// 
			// labelDescriptionHeader
			// 
			this.labelDescriptionHeader.AutoSize = true;
			this.labelDescriptionHeader.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
			this.labelDescriptionHeader.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bold;
			this.labelDescriptionHeader.Location = new System.Drawing.Point(20, 147);
			this.labelDescriptionHeader.Name = "labelDescriptionHeader";
			this.labelDescriptionHeader.Size = new System.Drawing.Size(300, 30);
			this.labelDescriptionHeader.TabIndex = 22;
			this.labelDescriptionHeader.Text = "Capitalize Each Word And Change Other Letters To Lowercase. ";
			// 
			// labelCaption
			// 
			this.labelCaption.AutoSize = true;
			this.labelCaption.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
			this.labelCaption.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
			this.labelCaption.Location = new System.Drawing.Point(20, 80);
			this.labelCaption.Name = "labelCaption";
			this.labelCaption.Size = new System.Drawing.Size(31, 15);
			this.labelCaption.TabIndex = 21;
			this.labelCaption.Text = "label1";
			// 
			// buttonSaveAs
			// 
			this.buttonSaveAs.Badge = -1;
			this.buttonSaveAs.BadgeImage = null;
			this.buttonSaveAs.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonSaveAs.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Secondary;
			this.buttonSaveAs.DisabledBadgeImage = null;
			this.buttonSaveAs.DisabledImage = null;
			this.buttonSaveAs.DisabledImageSprite = null;
			this.buttonSaveAs.DisableTableStyle = false;
			this.buttonSaveAs.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonSaveAs.Image = null;
			this.buttonSaveAs.ImageSprite = null;
			this.buttonSaveAs.Location = new System.Drawing.Point(23, 350);
			this.buttonSaveAs.Margin = new System.Windows.Forms.Padding(5);
			this.buttonSaveAs.Name = "buttonSaveAs";
			this.buttonSaveAs.Size = new System.Drawing.Size(84, 24);
			this.buttonSaveAs.TabIndex = 20;
			this.buttonSaveAs.Tag = "30";
			this.buttonSaveAs.Text = "Save As";
			this.buttonSaveAs.WithArrow = false;
			// 
			// buttonOpenOriginal
			// 
			this.buttonOpenOriginal.Badge = -1;
			this.buttonOpenOriginal.BadgeImage = null;
			this.buttonOpenOriginal.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonOpenOriginal.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Secondary;
			this.buttonOpenOriginal.DisabledBadgeImage = null;
			this.buttonOpenOriginal.DisabledImage = null;
			this.buttonOpenOriginal.DisabledImageSprite = null;
			this.buttonOpenOriginal.DisableTableStyle = false;
			this.buttonOpenOriginal.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonOpenOriginal.Image = null;
			this.buttonOpenOriginal.ImageSprite = null;
			this.buttonOpenOriginal.Location = new System.Drawing.Point(23, 316);
			this.buttonOpenOriginal.Margin = new System.Windows.Forms.Padding(5);
			this.buttonOpenOriginal.Name = "buttonOpenOriginal";
			this.buttonOpenOriginal.Size = new System.Drawing.Size(174, 24);
			this.buttonOpenOriginal.TabIndex = 19;
			this.buttonOpenOriginal.Tag = "30";
			this.buttonOpenOriginal.Text = "Open the original workbook";
			this.buttonOpenOriginal.WithArrow = false;
			// 
			// buttonRestore
			// 
			this.buttonRestore.Badge = -1;
			this.buttonRestore.BadgeImage = null;
			this.buttonRestore.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonRestore.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.PrimaryNo;
			this.buttonRestore.DisabledBadgeImage = null;
			this.buttonRestore.DisabledImage = null;
			this.buttonRestore.DisabledImageSprite = null;
			this.buttonRestore.DisableTableStyle = false;
			this.buttonRestore.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.buttonRestore.Image = null;
			this.buttonRestore.ImageSprite = null;
			this.buttonRestore.Location = new System.Drawing.Point(113, 350);
			this.buttonRestore.Margin = new System.Windows.Forms.Padding(5);
			this.buttonRestore.Name = "buttonRestore";
			this.buttonRestore.Size = new System.Drawing.Size(84, 24);
			this.buttonRestore.TabIndex = 18;
			this.buttonRestore.Tag = "30";
			this.buttonRestore.Text = "Restore";
			this.buttonRestore.WithArrow = false;
			// 
			// labelWorkbookName
			// 
			this.labelWorkbookName.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
			this.labelWorkbookName.LabelType = ObroVik.AddIns.AdxControls.LabelType.BlueTitle;
			this.labelWorkbookName.Location = new System.Drawing.Point(20, 19);
			this.labelWorkbookName.Name = "labelWorkbookName";
			this.labelWorkbookName.Size = new System.Drawing.Size(31, 30);
			this.labelWorkbookName.TabIndex = 1;
			this.labelWorkbookName.Text = "label1";
			// 
			// labelDescriptionRow3
			// 
			this.labelDescriptionRow3.AutoSize = true;
			this.labelDescriptionRow3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
			this.labelDescriptionRow3.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bullets;
			this.labelDescriptionRow3.Location = new System.Drawing.Point(35, 247);
			this.labelDescriptionRow3.Name = "labelDescriptionRow3";
			this.labelDescriptionRow3.Size = new System.Drawing.Size(300, 30);
			this.labelDescriptionRow3.TabIndex = 25;
			this.labelDescriptionRow3.Text = "Capitalize Each Word And Change Other Letters To Lowercase. ";
			// 
			// labelDescriptionRow2
			// 
			this.labelDescriptionRow2.AutoSize = true;
			this.labelDescriptionRow2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
			this.labelDescriptionRow2.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bullets;
			this.labelDescriptionRow2.Location = new System.Drawing.Point(35, 217);
			this.labelDescriptionRow2.Name = "labelDescriptionRow2";
			this.labelDescriptionRow2.Size = new System.Drawing.Size(300, 30);
			this.labelDescriptionRow2.TabIndex = 24;
			this.labelDescriptionRow2.Text = "Capitalize Each Word And Change Other Letters To Lowercase. ";
			// 
			// labelDescriptionRow1
			// 
			this.labelDescriptionRow1.AutoSize = true;
			this.labelDescriptionRow1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
			this.labelDescriptionRow1.LabelType = ObroVik.AddIns.AdxControls.LabelType.Bullets;
			this.labelDescriptionRow1.Location = new System.Drawing.Point(35, 177);
			this.labelDescriptionRow1.Name = "labelDescriptionRow1";
			this.labelDescriptionRow1.Size = new System.Drawing.Size(300, 30);
			this.labelDescriptionRow1.TabIndex = 23;
			this.labelDescriptionRow1.Text = "Capitalize Each Word And Change Other Letters To Lowercase. ";
			// 
			// AutoBackupAlertPanel
			// 
			this.Controls.Add(this.controlsPanel);
			this.Name = "AutoBackupAlertPanel";
			this.Size = new System.Drawing.Size(371, 414);
			this.SizeChanged += new System.EventHandler(this.AutoBackupAlertPanel_SizeChanged);
			this.controlsPanel.ResumeLayout(false);
			this.controlsPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
