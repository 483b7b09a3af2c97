/*
 * Shows a modal dialog for editing the backup folder and how many days backups are kept. The
 * Options-taking constructor fills the controls, and the caller reads BackupFolder and BackupDays
 * after the dialog closes with OK. Save stays blocked until the typed folder exists. Browse opens
 * a folder picker that starts at the current folder when it exists. A DPI change rescales the form
 * and reapplies the localized texts and images.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace CompareWorksheets
{
    /// <summary>
    /// Backup settings form
    /// </summary>
    public class FormOptions : ObroVik.AddIns.Templates.CommonFormExcel
    {
        private System.ComponentModel.IContainer components;
        private ObroVik.AddIns.AdxControls.Label labelBackupFolder;
        private ObroVik.AddIns.AdxControls.TextBox textBoxBackupFolder;
        private ObroVik.AddIns.AdxControls.Button buttonBrowse;
        private ObroVik.AddIns.AdxControls.Label labelKeepCopies;
        /// <summary>
        /// Despite its name this is a spinner, limited in the designer to 2 through 14 with a
        /// default of 7.
        /// </summary>
        private ObroVik.AddIns.AdxControls.Spinner textBoxDays;
        private ObroVik.AddIns.AdxControls.Label labelKeepCopies2;
        private ObroVik.AddIns.AdxControls.LineSeparator lineSeparator;
        private ObroVik.AddIns.AdxControls.Button buttonSave;
        private ObroVik.AddIns.AdxControls.Button buttonCancel;
        private FolderBrowserDialog folderBrowserDialog;

        public FormOptions()
        {
            // Must run first, because the styling lines below dereference lineSeparator, which
            // InitializeComponent creates.
            InitializeComponent();

            lineSeparator.UseDefaultStyle = false;
            lineSeparator.Style.Normal.BackColor = Consts.ColorSplitter;
            lineSeparator.Style.LinePaddings = new Padding(6, 0, 6, 0);
            lineSeparator.Style.LineWidth = 1;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist before they are filled
        /// from options.
        /// </summary>
        internal FormOptions(Options options): this()
        {
            textBoxBackupFolder.Text = options.BackupDirectory;
            textBoxDays.Text = options.BackupLimitDays.ToString();

            this.ActiveControl = textBoxBackupFolder;
            textBoxBackupFolder.Select(0, 0); // Show first part of long folder path in textbox

            // Replaces the designer's fixed English texts and title with localized strings.
            applyLanguage();
        }

        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);

            try
            {
                // Layout stays suspended while rescaling and relabelling so the form lays out
                // once, and the finally block resumes it even if either call throws.
                this.SuspendLayout();
                this.ResetDPI(DPI, DPIFactor, true, false);
                applyLanguage();
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Both the Save check and Browse use this trimmed value, so "  C:\Backup " is tested as
        /// "C:\Backup".
        /// </summary>
        internal string BackupFolder
        {
            // Get trimmed path
            get { return textBoxBackupFolder.Text.Trim(); }
        }

        internal int BackupDays
        {
            // Get days from days textbox
            get
            {
                try
                {
                    // Non-numeric text such as "abc" or "" throws here and falls back to 7. This
                    // getter does no 2–14 range check itself.
                    int days = Convert.ToInt32(textBoxDays.Text);
                    return days;
                }
                catch
                {
                    return 7; // Defaul if not parsable
                }
            }
        }

        // Apply localization
        void applyLanguage()
        {
            this.Text = Localization.strings.ProductNameShort;
            this.Icon = AddinImages.compare_worksheets_all_16_64;

            labelBackupFolder.Text = Localization.ui.optionsDialogLabelBackup;
            // Guards the index so an empty Buttons collection does not throw.
            if (textBoxBackupFolder.Buttons.Count > 0)
            {
                textBoxBackupFolder.Buttons[0].ImageSprite = DPISprites.Browse;
            }
            labelKeepCopies.Text = Localization.ui.optionsDialogLabelKeepCopies;
            labelKeepCopies2.Text = Localization.ui.optionsDialogLabelKeepCopies2;
        }

        // Validate settings before saving
        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Validate backup path exists
            if (!Directory.Exists(BackupFolder))
            {
                // The designer gives buttonSave DialogResult.OK, which would close the form on
                // click. Resetting it to None keeps the dialog open.
                DialogResult = DialogResult.None; // Block Save and do not close form
                textBoxBackupFolder.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.NotExistingFolder;
                return;
            }
            
            DialogResult = DialogResult.OK; // Save and close form
        }

        // Browse for backup folders
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            // Set current folder if existing
            if (Directory.Exists(BackupFolder))
            {
                // Opens the picker at the typed folder. Otherwise the dialog's previous
                // SelectedPath is left as is.
                folderBrowserDialog.SelectedPath = BackupFolder;
            }
            
            // Start browsing from My Computer
            folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;

            // Open folder browser and put selection into textbox
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                // Writes the raw path; BackupFolder trims it when read.
                textBoxBackupFolder.Text = folderBrowserDialog.SelectedPath;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the container only on an explicit Dispose, not when called from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AcceptButton is Save, so Enter runs the same validation as a click. CancelButton is
        /// Cancel, so Escape closes with DialogResult.Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelBackupFolder = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxBackupFolder = new ObroVik.AddIns.AdxControls.TextBox();
            this.buttonBrowse = new ObroVik.AddIns.AdxControls.Button();
            this.labelKeepCopies = new ObroVik.AddIns.AdxControls.Label();
            this.textBoxDays = new ObroVik.AddIns.AdxControls.Spinner();
            this.labelKeepCopies2 = new ObroVik.AddIns.AdxControls.Label();
            this.lineSeparator = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.buttonSave = new ObroVik.AddIns.AdxControls.Button();
            this.buttonCancel = new ObroVik.AddIns.AdxControls.Button();
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.textBoxBackupFolder.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelBackupFolder
            // 
            this.labelBackupFolder.AutoSize = true;
            this.labelBackupFolder.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelBackupFolder.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.labelBackupFolder.Location = new System.Drawing.Point(17, 25);
            this.labelBackupFolder.Name = "labelBackupFolder";
            this.labelBackupFolder.Size = new System.Drawing.Size(158, 15);
            this.labelBackupFolder.TabIndex = 0;
            this.labelBackupFolder.Text = "Folder to store backup copies:";
            // 
            // textBoxBackupFolder
            // 
            this.textBoxBackupFolder.AllowOnlyNumbers = false;
            this.textBoxBackupFolder.AutoResetErrorMode = true;
            this.textBoxBackupFolder.Buttons.Add(this.buttonBrowse);
            this.textBoxBackupFolder.Controls.Add(this.buttonBrowse);
            this.textBoxBackupFolder.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.textBoxBackupFolder.Location = new System.Drawing.Point(18, 45);
            this.textBoxBackupFolder.MaxLength = 32767;
            this.textBoxBackupFolder.Multiline = false;
            this.textBoxBackupFolder.Name = "textBoxBackupFolder";
            this.textBoxBackupFolder.PasswordChar = '\0';
            this.textBoxBackupFolder.Placeholder = null;
            this.textBoxBackupFolder.ReadOnly = false;
            this.textBoxBackupFolder.ShowButtonsOnlyFocused = false;
            this.textBoxBackupFolder.Size = new System.Drawing.Size(392, 24);
            this.textBoxBackupFolder.TabIndex = 1;
            this.textBoxBackupFolder.UseDefaultStyle = true;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Badge = -1;
            this.buttonBrowse.BadgePaddings = new Padding(0);
            this.buttonBrowse.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Image;
            this.buttonBrowse.Image = AddinImages.browse_16;
            this.buttonBrowse.Location = new System.Drawing.Point(369, 1);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(22, 22);
            this.buttonBrowse.TabIndex = 0;
            this.buttonBrowse.Text = null;
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.WithArrow = false;
            this.buttonBrowse.Click += new EventHandler(this.buttonBrowse_Click);
            // 
            // labelKeepCopies
            // 
            this.labelKeepCopies.AutoSize = true;
            this.labelKeepCopies.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelKeepCopies.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.labelKeepCopies.Location = new System.Drawing.Point(17, 91);
            this.labelKeepCopies.Name = "labelKeepCopies";
            this.labelKeepCopies.Size = new System.Drawing.Size(126, 15);
            this.labelKeepCopies.TabIndex = 2;
            this.labelKeepCopies.Text = "Keep backup copies for ";
            // 
            // textBoxDays
            // 
            this.textBoxDays.AllowDecimalValues = false;
            this.textBoxDays.DecimalPlaces = 0;
            this.textBoxDays.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.textBoxDays.Location = new System.Drawing.Point(149, 87);
            this.textBoxDays.Maximum = new decimal(new int[] { 14, 0, 0, 0 });
            this.textBoxDays.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.textBoxDays.Name = "textBoxDays";
            this.textBoxDays.SelectAllOnFocus = false;
            this.textBoxDays.Size = new System.Drawing.Size(48, 24);
            this.textBoxDays.TabIndex = 3;
            this.textBoxDays.Text = "7";
            this.textBoxDays.ThousandsSeparator = false;
            this.textBoxDays.UseDefaultStyle = true;
            this.textBoxDays.Value = new decimal(new int[] { 7, 0, 0, 0 });
            // 
            // labelKeepCopies2
            // 
            this.labelKeepCopies2.AutoSize = true;
            this.labelKeepCopies2.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelKeepCopies2.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.labelKeepCopies2.Location = new System.Drawing.Point(203, 91);
            this.labelKeepCopies2.Name = "labelKeepCopies2";
            this.labelKeepCopies2.Size = new System.Drawing.Size(27, 15);
            this.labelKeepCopies2.TabIndex = 4;
            this.labelKeepCopies2.Text = " days";
            // 
            // lineSeparator
            // 
            this.lineSeparator.Location = new System.Drawing.Point(0, 147);
            this.lineSeparator.Name = "lineSeparator";
            this.lineSeparator.Size = new System.Drawing.Size(433, 3);
            this.lineSeparator.TabIndex = 5;
            this.lineSeparator.TabStop = false;
            this.lineSeparator.UseDefaultStyle = true;
            // 
            // buttonSave
            // 
            this.buttonSave.Badge = -1;
            this.buttonSave.BadgePaddings = new Padding(0);
            this.buttonSave.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Primary;
            this.buttonSave.DialogResult = DialogResult.OK;
            this.buttonSave.Image = null;
            this.buttonSave.Location = new System.Drawing.Point(236, 163);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(84, 24);
            this.buttonSave.TabIndex = 6;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.WithArrow = false;
            this.buttonSave.Click += new EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgePaddings = new Padding(0);
            this.buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Secondary;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Image = null;
            this.buttonCancel.Location = new System.Drawing.Point(326, 163);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(84, 24);
            this.buttonCancel.TabIndex = 7;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.WithArrow = false;
            // 
            // FormOptions
            // 
            this.AcceptButton = this.buttonSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(428, 203);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.lineSeparator);
            this.Controls.Add(this.labelKeepCopies2);
            this.Controls.Add(this.textBoxDays);
            this.Controls.Add(this.labelKeepCopies);
            this.Controls.Add(this.textBoxBackupFolder);
            this.Controls.Add(this.labelBackupFolder);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormOptions";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Compare Worksheets";
            this.textBoxBackupFolder.ResumeLayout(false);
            this.textBoxBackupFolder.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
