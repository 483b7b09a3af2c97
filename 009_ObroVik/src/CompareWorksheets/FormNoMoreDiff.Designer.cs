using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Styles;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace CompareWorksheets
{
    partial class FormNoMoreDiff
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ObroVik.AddIns.AdxControls.PictureBox pbQuestion;
        private ObroVik.AddIns.AdxControls.LineSeparator lineSeparator;
        private ObroVik.AddIns.AdxControls.Button buttonOK;
        private ObroVik.AddIns.AdxControls.Label labelText;
        private ObroVik.AddIns.AdxControls.RadioButton rbOption1;
        private ObroVik.AddIns.AdxControls.RadioButton rbOption2;
        private ObroVik.AddIns.AdxControls.Button buttonCancel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lineSeparator = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.buttonOK = new ObroVik.AddIns.AdxControls.Button();
            this.labelText = new ObroVik.AddIns.AdxControls.Label();
            this.rbOption1 = new ObroVik.AddIns.AdxControls.RadioButton();
            this.rbOption2 = new ObroVik.AddIns.AdxControls.RadioButton();
            this.pbQuestion = new ObroVik.AddIns.AdxControls.PictureBox();
            this.buttonCancel = new ObroVik.AddIns.AdxControls.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbQuestion)).BeginInit();
            this.SuspendLayout();
            // 
            // lineSeparator
            // 
            this.lineSeparator.Location = new System.Drawing.Point(0, 134);
            this.lineSeparator.Name = "lineSeparator";
            this.lineSeparator.Size = new System.Drawing.Size(453, 3);
            this.lineSeparator.UseDefaultStyle = true;
            this.lineSeparator.TabIndex = 5;
            this.lineSeparator.TabStop = false;
            // 
            // buttonOK
            // 
            this.buttonOK.Badge = -1;
            this.buttonOK.BadgeImage = null;
            this.buttonOK.BadgePaddings = new System.Windows.Forms.Padding(0);
            this.buttonOK.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.BUTTON_OK;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.DisabledBadgeImage = null;
            this.buttonOK.DisabledImage = null;
            this.buttonOK.DisableTableStyle = false;
            this.buttonOK.Image = null;
            this.buttonOK.Location = new System.Drawing.Point(346, 150);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(84, 24);
            this.buttonOK.TabIndex = 6;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.WithArrow = false;
            // 
            // labelText
            // 
            this.labelText.AutoSize = true;
            this.labelText.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelText.LabelType = ObroVik.AddIns.AdxControls.LabelType.ADXRICHLABEL_NORMAL;
            this.labelText.Location = new System.Drawing.Point(65, 24);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(323, 15);
            this.labelText.TabIndex = 8;
            this.labelText.Text = "There are no more differences. How do you want to proceed?";
            // 
            // rbOption1
            // 
            this.rbOption1.AutoSize = true;
            this.rbOption1.Checked = true;
            this.rbOption1.Location = new System.Drawing.Point(85, 64);
            this.rbOption1.Name = "rbOption1";
            this.rbOption1.Size = new System.Drawing.Size(277, 19);
            this.rbOption1.UseDefaultStyle = true;
            this.rbOption1.TabIndex = 9;
            this.rbOption1.TabStop = true;
            this.rbOption1.Text = "Save workbooks and switch Excel to normal view";
            this.rbOption1.UseVisualStyleBackColor = true;
            // 
            // rbOption2
            // 
            this.rbOption2.AutoSize = true;
            this.rbOption2.Location = new System.Drawing.Point(85, 88);
            this.rbOption2.Name = "rbOption2";
            this.rbOption2.Size = new System.Drawing.Size(212, 19);
            this.rbOption2.UseDefaultStyle = true;
            this.rbOption2.TabIndex = 10;
            this.rbOption2.Text = "Stay in the Review Differences mode";
            this.rbOption2.UseVisualStyleBackColor = true;
            // 
            // pbQuestion
            // 
            this.pbQuestion.Image = AddinImages.mb_question_96;
            this.pbQuestion.Location = new System.Drawing.Point(18, 18);
            this.pbQuestion.Name = "pbQuestion";
            this.pbQuestion.Size = new System.Drawing.Size(32, 32);
            this.pbQuestion.TabIndex = 13;
            this.pbQuestion.TabStop = false;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Badge = -1;
            this.buttonCancel.BadgeImage = null;
            this.buttonCancel.BadgePaddings = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.buttonCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.BUTTON_NORMAL;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.DisabledBadgeImage = null;
            this.buttonCancel.DisabledImage = null;
            this.buttonCancel.DisableTableStyle = false;
            this.buttonCancel.Image = null;
            this.buttonCancel.Location = new System.Drawing.Point(396, 150);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(0, 0);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.TabStop = false;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.WithArrow = false;
            // 
            // FormNoMoreDiff
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(448, 190);
            this.Controls.Add(this.pbQuestion);
            this.Controls.Add(this.rbOption2);
            this.Controls.Add(this.rbOption1);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.lineSeparator);
            this.Controls.Add(this.buttonCancel);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNoMoreDiff";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Compare Worksheets";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormNoMoreDiff_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.pbQuestion)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
