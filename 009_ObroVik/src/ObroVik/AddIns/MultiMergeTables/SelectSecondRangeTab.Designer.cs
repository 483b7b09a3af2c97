using ObroVik.AddIns.MultiMergeTables;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.MultiMergeTables
{
    using ObroVik.AddIns.AdxControls;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Label = ObroVik.AddIns.AdxControls.Label;
    using TextBox = ObroVik.AddIns.AdxControls.TextBox;
    using Panel = ObroVik.AddIns.AdxControls.Panel;

    public partial class SelectSecondRangeTab : CustomTab
    {
        private bool _initialized = false;
        internal bool Initialized
        {
            get
            {
                return _initialized;
            }
            set
            {
                if (_initialized && !value)
                    this.ParentChanged -= onParentChanged;
                _initialized = value;
            }
        }

        private IContainer components;
        private Table tree;
        private TableColumn tableColumnSheets;
        private Label labelSelectSecondRange;
        public TextBox textBoxRange;
        private Panel groupBox;
        private Label labelProcessFilteredOnly;
        #region Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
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
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectSecondRangeTab));
            this.tree = new Table();
            this.tableColumnSheets = new TableColumn();
            this.labelSelectSecondRange = new Label();
            this.textBoxRange = new TextBox();
            this.groupBox = new Panel();
            this.labelProcessFilteredOnly = new Label();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionSuperToolTipImage = AddinImages.mtw_single_table_sev_lookup_2;
            this.wizardStepControl.CaptionToolTipVisible = true;
            this.wizardStepControl.StepText = " ";
            // 
            // tree
            // 
            this.tree.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            this.tree.AutoHeightMaxValue = 0;
            this.tree.ColumnHeadersVisible = false;
            this.tree.Columns.Add(this.tableColumnSheets);
            this.tree.EditorBehavior = TableEditorBehavior.None;
            this.tree.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tree.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tree.HighlightedText = null;
            this.tree.Location = new System.Drawing.Point(137, 116);
            this.tree.MultiSelect = false;
            this.tree.Name = "tree";
            this.tree.Size = new System.Drawing.Size(329, 167);
            this.tree.TabIndex = 15;
            this.tree.UseDefaultStyle = true;
            this.tree.FocusedNodeChanged += new TableFocusedNodeChangedEventHandler(this.onTreeFocusedNodeChanged);
            // 
            // tableColumnSheets
            // 
            this.tableColumnSheets.AllowHighlightText = true;
            this.tableColumnSheets.AllowSort = false;
            this.tableColumnSheets.Caption = "Select worksheet";
            this.tableColumnSheets.Checked = false;
            this.tableColumnSheets.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnSheets.ColumnType = TableColumnType.Default;
            this.tableColumnSheets.FieldName = "treeListColumn2";
            this.tableColumnSheets.Fixed = false;
            this.tableColumnSheets.FullSizeButtons = false;
            this.tableColumnSheets.Image = null;
            this.tableColumnSheets.ImageSprite = null;
            this.tableColumnSheets.Items = ((List<object>)(resources.GetObject("tableColumnSheets.Items")));
            this.tableColumnSheets.MaxPopupItemsCount = 10;
            this.tableColumnSheets.MinimumWidth = 5;
            this.tableColumnSheets.NullValue = "";
            this.tableColumnSheets.ShowHeaderCheckBox = false;
            this.tableColumnSheets.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnSheets.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnSheets.Visible = true;
            this.tableColumnSheets.Width = 93;
            // 
            // labelSelectSecondRange
            // 
            this.labelSelectSecondRange.AutoSize = true;
            this.labelSelectSecondRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSelectSecondRange.LabelType = LabelType.Default;
            this.labelSelectSecondRange.Location = new System.Drawing.Point(137, 88);
            this.labelSelectSecondRange.Name = "labelSelectSecondRange";
            this.labelSelectSecondRange.Size = new System.Drawing.Size(130, 15);
            this.labelSelectSecondRange.TabIndex = 16;
            this.labelSelectSecondRange.Text = "Select your lookup table:";
            //
            // textBoxRange
            //
            this.textBoxRange.AllowOnlyNumbers = false;
            this.textBoxRange.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right);
            this.textBoxRange.AutoResetErrorMode = true;
            this.textBoxRange.ErrorMode = TextBoxErrorMode.None;
            this.textBoxRange.Location = new System.Drawing.Point(137, 301);
            this.textBoxRange.MaxLength = 32767;
            this.textBoxRange.Multiline = false;
            this.textBoxRange.Name = "textBoxSelection";
            this.textBoxRange.NullValue = null;
            this.textBoxRange.PasswordChar = '\0';
            this.textBoxRange.Placeholder = null;
            this.textBoxRange.ReadOnly = false;
            this.textBoxRange.ShowButtonsOnlyFocused = false;
            this.textBoxRange.Size = new System.Drawing.Size(329, 24);
            this.textBoxRange.TabIndex = 17;
            this.textBoxRange.UseDefaultStyle = true;
            // 
            // groupBox
            // 
            this.groupBox.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right);
            this.groupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox.Controls.Add(this.labelProcessFilteredOnly);
            this.groupBox.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.groupBox.ForeColor = System.Drawing.Color.Gray;
            this.groupBox.Location = new System.Drawing.Point(137, 341);
            this.groupBox.Name = "groupBox";
            this.groupBox.PanelType = PanelType.GroupBox;
            this.groupBox.Size = new System.Drawing.Size(329, 65);
            this.groupBox.TabIndex = 23;
            this.groupBox.Visible = false;
            // 
            // labelProcessFilteredOnly
            // 
            this.labelProcessFilteredOnly.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelProcessFilteredOnly.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelProcessFilteredOnly.LabelType = LabelType.Default;
            this.labelProcessFilteredOnly.Location = new System.Drawing.Point(0, 0);
            this.labelProcessFilteredOnly.Name = "labelProcessFilteredOnly";
            this.labelProcessFilteredOnly.Padding = new System.Windows.Forms.Padding(6, 18, 6, 0);
            this.labelProcessFilteredOnly.Size = new System.Drawing.Size(329, 65);
            this.labelProcessFilteredOnly.TabIndex = 0;
            this.labelProcessFilteredOnly.Text = "Please note that the add-in will check only the visible rows of the lookup table.";
            // 
            // SelectSecondRangeTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.groupBox);
            this.Controls.Add(this.textBoxRange);
            this.Controls.Add(this.tree);
            this.Controls.Add(this.labelSelectSecondRange);
            this.Name = "SelectSecondRangeTab";
            this.Controls.SetChildIndex(this.wizardStepControl, 0);
            this.Controls.SetChildIndex(this.labelSelectSecondRange, 0);
            this.Controls.SetChildIndex(this.tree, 0);
            this.Controls.SetChildIndex(this.textBoxRange, 0);
            this.Controls.SetChildIndex(this.groupBox, 0);
            this.groupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion

        #endregion
    }
}
