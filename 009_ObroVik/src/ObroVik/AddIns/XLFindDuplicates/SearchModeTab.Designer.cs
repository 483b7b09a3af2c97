using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.XLFindDuplicates.Localization;

namespace ObroVik.AddIns.XLFindDuplicates
{
    partial class SearchModeTab : CustomTab
    {
        private IContainer components = null;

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
            this.labelFindUniquesAnd1stOccurencesSSRInfo = new ObroVik.AddIns.AdxControls.Label();
            this.labelFindUniquesSSRInfo = new ObroVik.AddIns.AdxControls.Label();
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo = new ObroVik.AddIns.AdxControls.Label();
            this.labelFindDuplicatesSSRInfo = new ObroVik.AddIns.AdxControls.Label();
            this.rbUniques2 = new ObroVik.AddIns.AdxControls.RadioButton();
            this.rbUniques1 = new ObroVik.AddIns.AdxControls.RadioButton();
            this.rbDuplicates2 = new ObroVik.AddIns.AdxControls.RadioButton();
            this.rbDuplicates1 = new ObroVik.AddIns.AdxControls.RadioButton();
            this.SuspendLayout();
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.Size = new System.Drawing.Size(565, 28);
            this.wizardStepControl.TabIndex = 0;
            // 
            // labelFindUniquesAnd1stOccurencesSSRInfo
            // 
            this.labelFindUniquesAnd1stOccurencesSSRInfo.AutoSize = true;
            this.labelFindUniquesAnd1stOccurencesSSRInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelFindUniquesAnd1stOccurencesSSRInfo.LabelType = ObroVik.AddIns.AdxControls.LabelType.Info;
            this.labelFindUniquesAnd1stOccurencesSSRInfo.Location = new System.Drawing.Point(145, 287);
            this.labelFindUniquesAnd1stOccurencesSSRInfo.Name = "labelFindUniquesAnd1stOccurencesSSRInfo";
            this.labelFindUniquesAnd1stOccurencesSSRInfo.Size = new System.Drawing.Size(334, 15);
            this.labelFindUniquesAnd1stOccurencesSSRInfo.TabIndex = 12;
            this.labelFindUniquesAnd1stOccurencesSSRInfo.Text = "Find all unique values and the first occurrences of the duplicates";
            // 
            // labelFindUniquesSSRInfo
            // 
            this.labelFindUniquesSSRInfo.AutoSize = true;
            this.labelFindUniquesSSRInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelFindUniquesSSRInfo.LabelType = ObroVik.AddIns.AdxControls.LabelType.Info;
            this.labelFindUniquesSSRInfo.Location = new System.Drawing.Point(145, 239);
            this.labelFindUniquesSSRInfo.Name = "labelFindUniquesSSRInfo";
            this.labelFindUniquesSSRInfo.Size = new System.Drawing.Size(94, 15);
            this.labelFindUniquesSSRInfo.TabIndex = 9;
            this.labelFindUniquesSSRInfo.Text = "Find uniques only";
            // 
            // labelFindDuplicatesAnd1stOccurencesSSRInfo
            // 
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.AutoSize = true;
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.LabelType = ObroVik.AddIns.AdxControls.LabelType.Info;
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.Location = new System.Drawing.Point(145, 191);
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.Name = "labelFindDuplicatesAnd1stOccurencesSSRInfo";
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.Size = new System.Drawing.Size(214, 15);
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.TabIndex = 6;
            this.labelFindDuplicatesAnd1stOccurencesSSRInfo.Text = "Find all duplicates including the first one";
            // 
            // labelFindDuplicatesSSRInfo
            // 
            this.labelFindDuplicatesSSRInfo.AutoSize = true;
            this.labelFindDuplicatesSSRInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelFindDuplicatesSSRInfo.LabelType = ObroVik.AddIns.AdxControls.LabelType.Info;
            this.labelFindDuplicatesSSRInfo.Location = new System.Drawing.Point(145, 143);
            this.labelFindDuplicatesSSRInfo.Name = "labelFindDuplicatesSSRInfo";
            this.labelFindDuplicatesSSRInfo.Size = new System.Drawing.Size(202, 15);
            this.labelFindDuplicatesSSRInfo.TabIndex = 3;
            this.labelFindDuplicatesSSRInfo.Text = "Find duplicates except for the first one";
            // 
            // rbUniques2
            // 
            this.rbUniques2.AutoSize = true;
            this.rbUniques2.Location = new System.Drawing.Point(127, 267);
            this.rbUniques2.Name = "rbUniques2";
            this.rbUniques2.Size = new System.Drawing.Size(160, 19);
            this.rbUniques2.TabIndex = 11;
            this.rbUniques2.Text = "Uniques + 1st occurrences";
            this.rbUniques2.UseDefaultStyle = true;
            this.rbUniques2.CheckedChanged += new System.EventHandler(this.rbSearchModeCheckedChanged);
            // 
            // rbUniques1
            // 
            this.rbUniques1.AutoSize = true;
            this.rbUniques1.Location = new System.Drawing.Point(127, 219);
            this.rbUniques1.Name = "rbUniques1";
            this.rbUniques1.Size = new System.Drawing.Size(64, 19);
            this.rbUniques1.TabIndex = 8;
            this.rbUniques1.Text = "Uniques";
            this.rbUniques1.UseDefaultStyle = true;
            this.rbUniques1.CheckedChanged += new System.EventHandler(this.rbSearchModeCheckedChanged);
            // 
            // rbDuplicates2
            // 
            this.rbDuplicates2.AllowDrop = true;
            this.rbDuplicates2.AutoSize = true;
            this.rbDuplicates2.Location = new System.Drawing.Point(127, 171);
            this.rbDuplicates2.Name = "rbDuplicates2";
            this.rbDuplicates2.Size = new System.Drawing.Size(172, 19);
            this.rbDuplicates2.TabIndex = 5;
            this.rbDuplicates2.Text = "Duplicates + 1st occurrences";
            this.rbDuplicates2.UseDefaultStyle = true;
            this.rbDuplicates2.CheckedChanged += new System.EventHandler(this.rbSearchModeCheckedChanged);
            // 
            // rbDuplicates1
            // 
            this.rbDuplicates1.AutoSize = true;
            this.rbDuplicates1.Checked = true;
            this.rbDuplicates1.Location = new System.Drawing.Point(127, 123);
            this.rbDuplicates1.Name = "rbDuplicates1";
            this.rbDuplicates1.Size = new System.Drawing.Size(76, 19);
            this.rbDuplicates1.TabIndex = 2;
            this.rbDuplicates1.TabStop = true;
            this.rbDuplicates1.Text = "Duplicates";
            this.rbDuplicates1.UseDefaultStyle = true;
            this.rbDuplicates1.CheckedChanged += new System.EventHandler(this.rbSearchModeCheckedChanged);
            // 
            // SearchModeTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
            this.Controls.Add(this.labelFindUniquesAnd1stOccurencesSSRInfo);
            this.Controls.Add(this.labelFindUniquesSSRInfo);
            this.Controls.Add(this.labelFindDuplicatesAnd1stOccurencesSSRInfo);
            this.Controls.Add(this.labelFindDuplicatesSSRInfo);
            this.Controls.Add(this.rbUniques2);
            this.Controls.Add(this.rbUniques1);
            this.Controls.Add(this.rbDuplicates2);
            this.Controls.Add(this.rbDuplicates1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ID = 2;
            this.Name = "SearchModeTab";
            this.Size = new System.Drawing.Size(600, 360);
            this.Controls.SetChildIndex(this.rbDuplicates1, 0);
            this.Controls.SetChildIndex(this.rbDuplicates2, 0);
            this.Controls.SetChildIndex(this.rbUniques1, 0);
            this.Controls.SetChildIndex(this.rbUniques2, 0);
            this.Controls.SetChildIndex(this.labelFindDuplicatesSSRInfo, 0);
            this.Controls.SetChildIndex(this.labelFindDuplicatesAnd1stOccurencesSSRInfo, 0);
            this.Controls.SetChildIndex(this.labelFindUniquesSSRInfo, 0);
            this.Controls.SetChildIndex(this.labelFindUniquesAnd1stOccurencesSSRInfo, 0);
            this.Controls.SetChildIndex(this.wizardStepControl, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ObroVik.AddIns.AdxControls.Label labelFindUniquesAnd1stOccurencesSSRInfo;
        private ObroVik.AddIns.AdxControls.Label labelFindUniquesSSRInfo;
        private ObroVik.AddIns.AdxControls.Label labelFindDuplicatesAnd1stOccurencesSSRInfo;
        private ObroVik.AddIns.AdxControls.Label labelFindDuplicatesSSRInfo;
        private ObroVik.AddIns.AdxControls.RadioButton rbUniques2;
        private ObroVik.AddIns.AdxControls.RadioButton rbUniques1;
        private ObroVik.AddIns.AdxControls.RadioButton rbDuplicates2;
        private ObroVik.AddIns.AdxControls.RadioButton rbDuplicates1;
    }
}
