namespace ObroVik.AddIns.xlWatermark
{
	partial class PictureWatermarkControls
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.panAll = new ObroVik.AddIns.AdxControls.Panel();
			this.buttonInsert = new ObroVik.AddIns.AdxControls.Button();
			this.textBoxWatermarkName = new ObroVik.AddIns.AdxControls.TextBox();
			this.laWatermarkName = new ObroVik.AddIns.AdxControls.Label();
			this.textBoxPicturePath = new ObroVik.AddIns.AdxControls.TextBox();
			this.buttonSelectPictureFile = new ObroVik.AddIns.AdxControls.Button();
			this.labelSelectPicture = new ObroVik.AddIns.AdxControls.Label();
			this.checkBoxPictureTransparent = new ObroVik.AddIns.AdxControls.CheckBox();
			this.panAll.SuspendLayout();
			this.SuspendLayout();
			// 
			// panAll
			// 
			this.panAll.Controls.Add(this.buttonInsert);
			this.panAll.Controls.Add(this.textBoxWatermarkName);
			this.panAll.Controls.Add(this.laWatermarkName);
			this.panAll.Controls.Add(this.textBoxPicturePath);
			this.panAll.Controls.Add(this.buttonSelectPictureFile);
			this.panAll.Controls.Add(this.labelSelectPicture);
			this.panAll.Controls.Add(this.checkBoxPictureTransparent);
			this.panAll.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panAll.Location = new System.Drawing.Point(0, 0);
			this.panAll.Name = "panAll";
			this.panAll.PanelType = ObroVik.AddIns.AdxControls.PanelType.Content;
			this.panAll.Size = new System.Drawing.Size(340, 208);
			this.panAll.TabIndex = 1;
			this.panAll.Text = null;
			this.panAll.SizeChanged += new System.EventHandler(this.panAll_SizeChanged);
			// 
			// buttonInsert
			// 
			this.buttonInsert.Badge = -1;
			this.buttonInsert.BadgeImage = null;
			this.buttonInsert.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonInsert.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Accent;
			this.buttonInsert.DisabledBadgeImage = null;
			this.buttonInsert.DisabledImage = null;
			this.buttonInsert.DisableTableStyle = false;
			this.buttonInsert.Image = null;
			this.buttonInsert.ImageSprite = null;
			this.buttonInsert.Location = new System.Drawing.Point(239, 159);
			this.buttonInsert.Name = "buttonInsert";
			this.buttonInsert.Size = new System.Drawing.Size(84, 24);
			this.buttonInsert.TabIndex = 4;
			this.buttonInsert.Text = "Insert #";
			this.buttonInsert.WithArrow = false;
			this.buttonInsert.Click += new System.EventHandler(this.buttonInsert_Click);
			// 
			// textBoxWatermarkName
			// 
			this.textBoxWatermarkName.AllowOnlyNumbers = false;
			this.textBoxWatermarkName.AutoResetErrorMode = true;
			this.textBoxWatermarkName.AutoScroll = false;
			this.textBoxWatermarkName.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
			this.textBoxWatermarkName.Location = new System.Drawing.Point(12, 27);
			this.textBoxWatermarkName.MaxLength = 32767;
			this.textBoxWatermarkName.Multiline = false;
			this.textBoxWatermarkName.Name = "textBoxWatermarkName";
			this.textBoxWatermarkName.NullValue = null;
			this.textBoxWatermarkName.PasswordChar = '\0';
			this.textBoxWatermarkName.Placeholder = null;
			this.textBoxWatermarkName.ReadOnly = false;
			this.textBoxWatermarkName.ShowButtonsOnlyFocused = false;
			this.textBoxWatermarkName.Size = new System.Drawing.Size(308, 24);
			this.textBoxWatermarkName.TabIndex = 0;
			this.textBoxWatermarkName.UseDefaultStyle = true;
			this.textBoxWatermarkName.TextChanged += new System.EventHandler(this.textBoxWatermarkName_TextChanged);
			this.textBoxWatermarkName.Leave += new System.EventHandler(this.textBoxWatermarkName_Leave);
			// 
			// laWatermarkName
			// 
			this.laWatermarkName.AutoSize = true;
			this.laWatermarkName.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.laWatermarkName.LabelType = ObroVik.AddIns.AdxControls.LabelType.Caption;
			this.laWatermarkName.Location = new System.Drawing.Point(12, 7);
			this.laWatermarkName.Name = "laWatermarkName";
			this.laWatermarkName.Size = new System.Drawing.Size(93, 15);
			this.laWatermarkName.TabIndex = 204;
			this.laWatermarkName.Text = "Watermark Name";
			// 
			// textBoxPicturePath
			// 
			this.textBoxPicturePath.AllowOnlyNumbers = false;
			this.textBoxPicturePath.AutoResetErrorMode = true;
			this.textBoxPicturePath.AutoScroll = false;
			this.textBoxPicturePath.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
			this.textBoxPicturePath.Location = new System.Drawing.Point(12, 93);
			this.textBoxPicturePath.MaxLength = 32767;
			this.textBoxPicturePath.Multiline = false;
			this.textBoxPicturePath.Name = "textBoxPicturePath";
			this.textBoxPicturePath.NullValue = null;
			this.textBoxPicturePath.PasswordChar = '\0';
			this.textBoxPicturePath.Placeholder = null;
			this.textBoxPicturePath.ReadOnly = true;
			this.textBoxPicturePath.ShowButtonsOnlyFocused = false;
			this.textBoxPicturePath.Size = new System.Drawing.Size(218, 24);
			this.textBoxPicturePath.TabIndex = 1;
			this.textBoxPicturePath.TabStop = false;
			this.textBoxPicturePath.UseDefaultStyle = true;
			// 
			// buttonSelectPictureFile
			// 
			this.buttonSelectPictureFile.Badge = -1;
			this.buttonSelectPictureFile.BadgeImage = null;
			this.buttonSelectPictureFile.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonSelectPictureFile.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Normal;
			this.buttonSelectPictureFile.DisabledBadgeImage = null;
			this.buttonSelectPictureFile.DisabledImage = null;
			this.buttonSelectPictureFile.DisableTableStyle = false;
			this.buttonSelectPictureFile.Image = null;
			this.buttonSelectPictureFile.ImageSprite = null;
			this.buttonSelectPictureFile.Location = new System.Drawing.Point(237, 93);
			this.buttonSelectPictureFile.Name = "buttonSelectPictureFile";
			this.buttonSelectPictureFile.Size = new System.Drawing.Size(84, 24);
			this.buttonSelectPictureFile.TabIndex = 2;
			this.buttonSelectPictureFile.Text = "Browse... #";
			this.buttonSelectPictureFile.WithArrow = false;
			this.buttonSelectPictureFile.Click += new System.EventHandler(this.buttonSelectPictureFile_Click);
			// 
			// labelSelectPicture
			// 
			this.labelSelectPicture.AutoSize = true;
			this.labelSelectPicture.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSelectPicture.LabelType = ObroVik.AddIns.AdxControls.LabelType.Caption;
			this.labelSelectPicture.Location = new System.Drawing.Point(12, 74);
			this.labelSelectPicture.Name = "labelSelectPicture";
			this.labelSelectPicture.Size = new System.Drawing.Size(84, 15);
			this.labelSelectPicture.TabIndex = 202;
			this.labelSelectPicture.Text = "Select Picture: #";
			// 
			// checkBoxPictureTransparent
			// 
			this.checkBoxPictureTransparent.AutoSize = true;
			this.checkBoxPictureTransparent.Location = new System.Drawing.Point(12, 131);
			this.checkBoxPictureTransparent.Name = "checkBoxPictureTransparent";
			this.checkBoxPictureTransparent.Size = new System.Drawing.Size(93, 19);
			this.checkBoxPictureTransparent.TabIndex = 3;
			this.checkBoxPictureTransparent.Text = "Transparent #";
			this.checkBoxPictureTransparent.UseDefaultStyle = true;
			this.checkBoxPictureTransparent.CheckedChanged += new System.EventHandler(this.checkBoxPictureTransparent_CheckedChanged);
			// 
			// PictureWatermarkControls
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.panAll);
			this.Name = "PictureWatermarkControls";
			this.Size = new System.Drawing.Size(340, 208);
			this.panAll.ResumeLayout(false);
			this.panAll.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private ObroVik.AddIns.AdxControls.Panel panAll;
		private ObroVik.AddIns.AdxControls.Label labelSelectPicture;
		private ObroVik.AddIns.AdxControls.Label laWatermarkName;
		public ObroVik.AddIns.AdxControls.TextBox textBoxPicturePath;
		public ObroVik.AddIns.AdxControls.Button buttonSelectPictureFile;
		public ObroVik.AddIns.AdxControls.CheckBox checkBoxPictureTransparent;
		public ObroVik.AddIns.AdxControls.TextBox textBoxWatermarkName;
		public ObroVik.AddIns.AdxControls.Button buttonInsert;
	}
}
