/*
 * Shows a modal dialog that asks how to handle a workbook that still holds unprocessed difference
 * marks, offering four radio-button choices. OK starts disabled and is enabled once any choice is
 * checked. The label and option texts switch between single-workbook and two-workbook wording
 * based on the engine. After the dialog closes, the caller reads SelectedOption to turn the
 * checked button into a CloseWorkbookUserChoice. A DPI change rescales the layout and reapplies
 * the texts and images.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Styles;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace CompareWorksheets
{
    public class FormCloseWorkbook : ObroVik.AddIns.Templates.CommonFormExcel
    {
        /// <summary>
        /// Only the Engine constructor sets this. applyLanguage reads IsTheSameBook from it, so it
        /// must be set before applyLanguage runs.
        /// </summary>
        private Engine _engine;

        private System.ComponentModel.IContainer components;

        private ObroVik.AddIns.AdxControls.LineSeparator lineSeparator;

        private ObroVik.AddIns.AdxControls.Button buttonOK;

        private ObroVik.AddIns.AdxControls.Button buttonCancel;

        private ObroVik.AddIns.AdxControls.Label labelText;

        private ObroVik.AddIns.AdxControls.RadioButton rbOption1;

        private ObroVik.AddIns.AdxControls.RadioButton rbOption2;

        private ObroVik.AddIns.AdxControls.RadioButton rbOption3;

        private ObroVik.AddIns.AdxControls.RadioButton rbOption4;

        private ObroVik.AddIns.AdxControls.PictureBox pbQuestion;

        public FormCloseWorkbook()
        {
            InitializeComponent();

            // InitializeComponent sets UseDefaultStyle to true, so turning it off here, after that
            // call, lets the custom splitter colour, paddings and width below take effect.
            lineSeparator.UseDefaultStyle = false;
            lineSeparator.Style.Normal.BackColor = Consts.ColorSplitter;
            lineSeparator.Style.LinePaddings  = new System.Windows.Forms.Padding(6, 0, 6, 0);
            lineSeparator.Style.LineWidth = 1;
        }

        /// <summary>
        /// Chains to the parameterless constructor so that every control exists before
        /// applyLanguage assigns its text.
        /// </summary>
        internal FormCloseWorkbook(Engine engine) : this()
        {
            _engine = engine;
            this.applyLanguage();
        }


        protected override void OnDPIChanged(int dpi, float dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                // Layout is suspended during the rescale and text reset so it is recomputed once.
                // The finally block resumes it even if either step throws.
                this.SuspendLayout();                
                this.ResetDPI(base.DPI, base.DPIFactor, true, false);
                applyLanguage();
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Only one of the grouped radio buttons can be checked, so the order of these tests does
        /// not matter. Unknown results when none is checked, for example when the dialog is
        /// cancelled before any pick.
        /// </summary>
        internal CloseWorkbookUserChoice SelectedOption
        {
            get
            {
                if (this.rbOption1.Checked) return CloseWorkbookUserChoice.SaveAndClose;
                if (this.rbOption2.Checked) return CloseWorkbookUserChoice.CloseWithoutSave;
                if (this.rbOption3.Checked) return CloseWorkbookUserChoice.SaveCloseRemoveMarks;
                if (this.rbOption4.Checked) return CloseWorkbookUserChoice.CloseWithoutSaveRestoreFromBackup;
                return CloseWorkbookUserChoice.Unknown;
            }
        }

        private void applyLanguage()
        {
            this.Text = CompareWorksheets.Localization.strings.ProductNameShort;
            this.Icon = AddinImages.compare_worksheets_all_16_64;
            this.pbQuestion.ImageSprite = DPISprites.MB_question;

            if (_engine.IsTheSameBook)
            {
                labelText.Text = CompareWorksheets.Localization.ui.formCloseWorkbookText1Book;

                rbOption1.Text = CompareWorksheets.Localization.ui.formCloseWorkbookOption1SingleBook;
                rbOption2.Text = CompareWorksheets.Localization.ui.formCloseWorkbookOption2SingleBook;
                rbOption3.Text = CompareWorksheets.Localization.ui.formCloseWorkbookOption3SingleBook;
                rbOption4.Text = CompareWorksheets.Localization.ui.formCloseWorkbookOption4SingleBook;
            }
            else
            {
                labelText.Text = CompareWorksheets.Localization.ui.formCloseWorkbookText2Book;

                rbOption1.Text = CompareWorksheets.Localization.ui.formCloseWorkbookOption1TwoBooks;
                rbOption2.Text = CompareWorksheets.Localization.ui.formCloseWorkbookOption2TwoBooks;
                rbOption3.Text = CompareWorksheets.Localization.ui.formCloseWorkbookOption3TwoBooks;
                rbOption4.Text = CompareWorksheets.Localization.ui.formCloseWorkbookOption4TwoBooks;
            }
        }

        /// <summary>
        /// All four radio buttons share this handler. Because OK starts disabled, the dialog can be
        /// accepted with OK only after a choice is made.
        /// </summary>
        private void Common_CheckedChanged(object sender, EventArgs e)
        {
            this.buttonOK.Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The English texts set here are placeholders; applyLanguage overwrites them when the form
        /// is built with an Engine.
        /// </summary>
        private void InitializeComponent()
        {
            lineSeparator = new ObroVik.AddIns.AdxControls.LineSeparator();
            buttonOK = new ObroVik.AddIns.AdxControls.Button();
            buttonCancel = new ObroVik.AddIns.AdxControls.Button();
            labelText = new ObroVik.AddIns.AdxControls.Label();
            rbOption1 = new ObroVik.AddIns.AdxControls.RadioButton();
            rbOption2 = new ObroVik.AddIns.AdxControls.RadioButton();
            rbOption3 = new ObroVik.AddIns.AdxControls.RadioButton();
            rbOption4 = new ObroVik.AddIns.AdxControls.RadioButton();
            pbQuestion = new ObroVik.AddIns.AdxControls.PictureBox();
            ((System.ComponentModel.ISupportInitialize)pbQuestion).BeginInit();
            SuspendLayout();
            // 
            // lineSeparator
            // 
            lineSeparator.Location = new System.Drawing.Point(0, 187);                
            lineSeparator.Name = "lineSeparator";
            lineSeparator.Size = new System.Drawing.Size(669, 3);                
            lineSeparator.TabIndex = 5;
            lineSeparator.TabStop = false;
            lineSeparator.UseDefaultStyle = true;
            // 
            // buttonOK
            // 
            buttonOK.Badge = -1;
            buttonOK.BadgeImage = null;
            buttonOK.BadgePaddings = new System.Windows.Forms.Padding(0);
            buttonOK.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.AcceptButton;
            buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            buttonOK.DisabledBadgeImage = null;
            buttonOK.DisabledImage = null;
            buttonOK.DisabledImageSprite = null;
            buttonOK.DisableTableStyle = false;
            buttonOK.Enabled = false;
            buttonOK.Image = null;
            buttonOK.ImageSprite = null;
            buttonOK.Location = new System.Drawing.Point(472, 203);                
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(84, 24);                
            buttonOK.TabIndex = 6;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            buttonOK.WithArrow = false;
            // 
            // buttonCancel
            // 
            buttonCancel.Badge = -1;
            buttonCancel.BadgeImage = null;
            buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
            buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.CancelButton;
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.DisabledBadgeImage = null;
            buttonCancel.DisabledImage = null;
            buttonCancel.DisabledImageSprite = null;
            buttonCancel.DisableTableStyle = false;
            buttonCancel.Image = null;
            buttonCancel.ImageSprite = null;
            buttonCancel.Location = new System.Drawing.Point(562, 203);                
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(84, 24);                
            buttonCancel.TabIndex = 7;
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.WithArrow = false;
            // 
            // labelText
            // 
            labelText.AutoSize = true;
            labelText.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            labelText.LabelType = ObroVik.AddIns.AdxControls.LabelType.DefaultLabel;
            labelText.Location = new System.Drawing.Point(65, 24);                 
            labelText.Name = "labelText";
            labelText.Size = new System.Drawing.Size(535, 15);                 
            labelText.TabIndex = 8;
            labelText.Text = "This workbook still contains unprocessed differences. Please choose how you want to deal with them:";
            // 
            // rbOption1
            // 
            rbOption1.AutoSize = true;
            rbOption1.Location = new System.Drawing.Point(85, 67);                  
            rbOption1.Name = "rbOption1";
            rbOption1.Size = new System.Drawing.Size(333, 19);                
            rbOption1.TabIndex = 9;
            rbOption1.TabStop = true;
            rbOption1.Text = "Save and close the workbook keeping the difference marks.";
            rbOption1.UseDefaultStyle = true;
            rbOption1.UseVisualStyleBackColor = true;
            rbOption1.CheckedChanged += Common_CheckedChanged;
            // 
            // rbOption2
            // 
            rbOption2.AutoSize = true;
            rbOption2.Location = new System.Drawing.Point(85, 91);                  
            rbOption2.Name = "rbOption2";
            rbOption2.Size = new System.Drawing.Size(541, 19);                
            rbOption2.TabIndex = 10;
            rbOption2.TabStop = true;
            rbOption2.Text = "Close the workbook without saving. The difference marks will be kept, all your changes will be lost.";
            rbOption2.UseDefaultStyle = true;
            rbOption2.UseVisualStyleBackColor = true;
            rbOption2.CheckedChanged += Common_CheckedChanged;
            // 
            // rbOption3
            // 
            rbOption3.AutoSize = true;
            rbOption3.Location = new System.Drawing.Point(85, 115);                  
            rbOption3.Name = "rbOption3";
            rbOption3.Size = new System.Drawing.Size(306, 19);                
            rbOption3.TabIndex = 11;
            rbOption3.TabStop = true;
            rbOption3.Text = "Close the workbook and remove the difference marks.";
            rbOption3.UseDefaultStyle = true;
            rbOption3.UseVisualStyleBackColor = true;
            rbOption3.CheckedChanged += Common_CheckedChanged;
            // 
            // rbOption4
            // 
            rbOption4.AutoSize = true;
            rbOption4.Location = new System.Drawing.Point(85, 139);                  
            rbOption4.Name = "rbOption4";
            rbOption4.Size = new System.Drawing.Size(375, 19);                
            rbOption4.TabIndex = 12;
            rbOption4.TabStop = true;
            rbOption4.Text = "Close the workbook and restore its contents from the backup copy.";
            rbOption4.UseDefaultStyle = true;
            rbOption4.UseVisualStyleBackColor = true;
            rbOption4.CheckedChanged += Common_CheckedChanged;
            // 
            // pbQuestion
            // 
            pbQuestion.Image = AddinImages.mb_question_96;
            pbQuestion.Location = new System.Drawing.Point(18, 18);                
            pbQuestion.Name = "pbQuestion";
            pbQuestion.Size = new System.Drawing.Size(32, 32);                
            pbQuestion.TabIndex = 13;
            pbQuestion.TabStop = false;
            // 
            // FormCloseWorkbook
            // 
            AcceptButton = buttonOK;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);                  
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            CancelButton = buttonCancel;
            ClientSize = new System.Drawing.Size(664, 243);
            Controls.Add(pbQuestion);
            Controls.Add(rbOption4);
            Controls.Add(rbOption3);
            Controls.Add(rbOption2);
            Controls.Add(rbOption1);
            Controls.Add(labelText);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(lineSeparator);
            Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 204);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormCloseWorkbook";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Compare Worksheets";
            ((System.ComponentModel.ISupportInitialize)pbQuestion).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
