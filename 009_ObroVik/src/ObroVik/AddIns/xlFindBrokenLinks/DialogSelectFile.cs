/*
 * Shows a modal dialog where the user types or browses for a file or folder location, then passes
 * the chosen path to a caller-supplied callback. The static ShowFiles and ShowFolders entry points
 * set up a new instance (default path, filter, existence warning, folder mode) before showing it,
 * so these fields must be assigned before ShowDialogEx. The browse button opens a file or
 * directory picker and ends the dialog with OK when a path is picked. On an OK close,
 * OnFormClosing checks the path with checkExists and keeps the dialog open if the location is
 * missing. After the dialog returns, the entry point reads the text box, invokes the action and
 * disposes the form.
 */
using System;
using System.IO;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.xlFindBrokenLinks
{
    public class DialogSelectFile : Templates.CommonFormExcel
    {
        /// <summary>
        /// Filter passed to the file picker; only ShowFiles assigns it, so it stays null in folder
        /// mode.
        /// </summary>
        string selectionFiler;

        /// <summary>
        /// When true, an OK close is refused unless checkExists passes.
        /// </summary>
        bool warningNotExists = true;
        /// <summary>
        /// Switches both browsing and validation to directories; only ShowFolders sets it.
        /// </summary>
        bool onlyFolders = false;
        public DialogSelectFile()
        {
            InitializeComponent();
            applyLanguage();
        }

        private void applyLanguage()
        {
            btnCancel.Text = xlFindBrokenLinks.Localization.ui.btnCancelText;
            btnOK.Text = xlFindBrokenLinks.Localization.ui.btnOKText;
            lbSelectLocation.Text = xlFindBrokenLinks.Localization.ui.labelSelectLocationText;
            Text = xlFindBrokenLinks.Localization.ui.FormNameSelectLocation;
        }

        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                this.SuspendLayout();
                this.ResetDPI(DPI, DPIFactor, true, true);
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        void OnButtonLocation_Click(object sender, EventArgs e)
        {
            if (onlyFolders)
            {
                // Setting DialogResult on a modal form closes it, so a successful pick ends the
                // dialog at once, still passing through the OnFormClosing check.
                if (DialogHelper.CallDialogSelectDirectory(this.tbLocation.Text, (path) => { tbLocation.Text = path; }))
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
            else
            {
                // Prefers the FileInfo full path from the picker and falls back to the raw path
                // when none is supplied.
                if (DialogHelper.CallDialogSelectFile(this.tbLocation.Text, this.selectionFiler, (path, fi) => { tbLocation.Text = fi != null ? fi.FullName : path; }))
                {
                    this.DialogResult = DialogResult.OK;
                }
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Other close reasons skip the existence check entirely.
            if (e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.None)
            {
                if (this.DialogResult == DialogResult.OK && warningNotExists)
                {
                    if (!checkExists())
                    {
                        Common.Messages.ShowInformation(AddinImages.find_broken_links_all_16_64,
                          onlyFolders ? xlFindBrokenLinks.Localization.messages.msgTheDirectoryNotExists : xlFindBrokenLinks.Localization.messages.msgTheFileNotExists,
                          xlFindBrokenLinks.Localization.strings.ProductNameShort, "");
                        // Cancelling keeps the dialog open so the user can correct the location.
                        e.Cancel = true;
                    }
                }
            }
            base.OnFormClosing(e);
        }

        bool checkExists()
        {

            if (this.tbLocation.Text == null) return false;
            // Text starting with "http" is accepted without any disk check. In folder mode an
            // empty box also passes, while in file mode empty fails. For example, "C:\Data" in
            // folder mode passes only if Directory.Exists returns true.
            return this.tbLocation.Text.StartsWith("http", StringComparison.OrdinalIgnoreCase)
                || (this.onlyFolders ? string.IsNullOrEmpty(this.tbLocation.Text) || Directory.Exists(this.tbLocation.Text) : !string.IsNullOrEmpty(this.tbLocation.Text) && File.Exists(this.tbLocation.Text));
        }

        public static bool ShowFiles(string defaultPath, string filter, bool warningNotExists, System.Action<string, System.IO.FileInfo> action)
        {
            DialogSelectFile test = new DialogSelectFile();
            test.tbLocation.Text = defaultPath;
            test.selectionFiler = filter;
            test.warningNotExists = warningNotExists;
            DialogResult dr = test.ShowDialogEx(null, null);
            if (dr == DialogResult.OK)
            {
                System.IO.FileInfo fi = null;
                try
                {
                    // The FileInfo constructor throws on malformed path text; the catch leaves fi
                    // null, so the action still receives the raw string.
                    fi = new System.IO.FileInfo(test.tbLocation.Text);
                }
                catch (Exception)
                {
                    fi = null;
                }
                if (action != null) action.Invoke(test.tbLocation.Text, fi);
            }
            // Disposed only after tbLocation has been read, because the result lives in that
            // control.
            test.Dispose();
            return dr == DialogResult.OK;
        }

        public static bool ShowFolders(string defaultPath, bool warningNotExists, System.Action<string> action)
        {
            DialogSelectFile test = new DialogSelectFile();
            test.tbLocation.Text = defaultPath == null ? string.Empty : defaultPath;
            test.warningNotExists = warningNotExists;
            test.onlyFolders = true;
            DialogResult dr = test.ShowDialogEx(null, null);
            if (dr == DialogResult.OK)
            {
                string path = test.tbLocation.Text.TrimEnd('/', '\\', ' ', ';', ',', '.');
                bool isHttp = path.StartsWith("http", StringComparison.OrdinalIgnoreCase);
                if (action != null) action.Invoke(string.IsNullOrEmpty(path) ? string.Empty : path + (isHttp ? '/' : '\\'));
            }
            test.Dispose();
            return dr == DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer component container before the base form disposes its
            // controls.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogSelectFile));
            this.tbLocation = new ObroVik.AddIns.AdxControls.TextBox();
            this.btnShowDialog = new ObroVik.AddIns.AdxControls.Button();
            this.lbSelectLocation = new ObroVik.AddIns.AdxControls.Label();
            this.panelBottom = new ObroVik.AddIns.AdxControls.Panel();
            this.btnCancel = new ObroVik.AddIns.AdxControls.Button();
            this.btnOK = new ObroVik.AddIns.AdxControls.Button();
            this.tbLocation.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbLocation
            // 
            this.tbLocation.AllowOnlyNumbers = false;
            this.tbLocation.AutoResetErrorMode = true;
            this.tbLocation.AutoScroll = false;
            this.tbLocation.Buttons.Add(this.btnShowDialog);
            this.tbLocation.Controls.Add(this.btnShowDialog);
            this.tbLocation.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.tbLocation.Location = new System.Drawing.Point(10, 45);
            this.tbLocation.MaxLength = 32767;
            this.tbLocation.Multiline = false;
            this.tbLocation.Name = "tbLocation";
            this.tbLocation.NullValue = null;
            this.tbLocation.PasswordChar = '\0';
            this.tbLocation.Placeholder = null;
            this.tbLocation.ReadOnly = false;
            this.tbLocation.ShortcutsEnabled = true;
            this.tbLocation.ShowButtonsOnlyFocused = false;
            this.tbLocation.Size = new System.Drawing.Size(456, 24);
            this.tbLocation.TabIndex = 5;
            this.tbLocation.UseDefaultStyle = true;
            // 
            // btnShowDialog
            // 
            this.btnShowDialog.Badge = -1;
            this.btnShowDialog.BadgeImage = null;
            this.btnShowDialog.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.btnShowDialog.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Inline;
            this.btnShowDialog.DisabledBadgeImage = null;
            this.btnShowDialog.DisabledImage = null;
            this.btnShowDialog.DisabledImageSprite = null;
            this.btnShowDialog.DisableTableStyle = false;
            this.btnShowDialog.Image = null;
            this.btnShowDialog.ImageSprite = null;
            this.btnShowDialog.Location = new System.Drawing.Point(433, 1);
            this.btnShowDialog.MaximumSize = new System.Drawing.Size(22, 22);
            this.btnShowDialog.MinimumSize = new System.Drawing.Size(22, 22);
            this.btnShowDialog.Name = "btnShowDialog";
            this.btnShowDialog.Size = new System.Drawing.Size(22, 22);
            this.btnShowDialog.TabIndex = 0;
            this.btnShowDialog.Text = "...";
            this.btnShowDialog.UseVisualStyleBackColor = true;
            this.btnShowDialog.WithArrow = false;
            this.btnShowDialog.Click += new System.EventHandler(this.OnButtonLocation_Click);
            // 
            // lbSelectLocation
            // 
            this.lbSelectLocation.AutoSize = true;
            this.lbSelectLocation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.lbSelectLocation.LabelType = ObroVik.AddIns.AdxControls.LabelType.Title;
            this.lbSelectLocation.Location = new System.Drawing.Point(12, 23);
            this.lbSelectLocation.Name = "lbSelectLocation";
            this.lbSelectLocation.Size = new System.Drawing.Size(190, 15);
            this.lbSelectLocation.TabIndex = 6;
            this.lbSelectLocation.Text = "Select the location of the linked files";
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Controls.Add(this.btnOK);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 97);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.PanelType = ObroVik.AddIns.AdxControls.PanelType.Footer;
            this.panelBottom.Size = new System.Drawing.Size(473, 44);
            this.panelBottom.TabIndex = 7;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Badge = -1;
            this.btnCancel.BadgeImage = null;
            this.btnCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.btnCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Secondary;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.DisabledBadgeImage = null;
            this.btnCancel.DisabledImage = null;
            this.btnCancel.DisabledImageSprite = null;
            this.btnCancel.DisableTableStyle = false;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnCancel.Image = null;
            this.btnCancel.ImageSprite = null;
            this.btnCancel.Location = new System.Drawing.Point(379, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(87, 27);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.WithArrow = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Badge = -1;
            this.btnOK.BadgeImage = null;
            this.btnOK.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.btnOK.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Primary;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.DisabledBadgeImage = null;
            this.btnOK.DisabledImage = null;
            this.btnOK.DisabledImageSprite = null;
            this.btnOK.DisableTableStyle = false;
            this.btnOK.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnOK.Image = null;
            this.btnOK.ImageSprite = null;
            this.btnOK.Location = new System.Drawing.Point(286, 8);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(87, 27);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.WithArrow = false;
            // 
            // DialogSelectFile
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(473, 141);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.lbSelectLocation);
            this.Controls.Add(this.tbLocation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogSelectFile";
            this.Text = "Find Broken Links for Excel";
            this.tbLocation.ResumeLayout(false);
            this.tbLocation.PerformLayout();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private ObroVik.AddIns.AdxControls.TextBox tbLocation;
        private ObroVik.AddIns.AdxControls.Label lbSelectLocation;
        private ObroVik.AddIns.AdxControls.Panel panelBottom;
        private ObroVik.AddIns.AdxControls.Button btnCancel;
        private ObroVik.AddIns.AdxControls.Button btnOK;
        private ObroVik.AddIns.AdxControls.Button btnShowDialog;

        #endregion
    }
}
