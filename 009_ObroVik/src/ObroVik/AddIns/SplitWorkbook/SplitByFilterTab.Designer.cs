using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Templates.CustomControls;
using Label = ObroVik.AddIns.AdxControls.Label;

namespace ObroVik.AddIns.SplitWorkbook
{
    partial class SplitByFilterTab
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SplitByFilterTab));
            this.labelTreeCaption = new ObroVik.AddIns.AdxControls.Label();
            this.tree = new ObroVik.AddIns.AdxControls.Table();
            this.tableColumnNewWorkbooks = new ObroVik.AddIns.AdxControls.TableColumn();
            this.labelEmpty = new MyLabel();
            this.textBoxFilterList = new ObroVik.AddIns.AdxControls.TextBox();
            this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
            this.labelSubstrings = new ObroVik.AddIns.AdxControls.Label();
            this.panelTabs = new ObroVik.AddIns.AdxControls.Panel();
            this.panelGrid = new ObroVik.AddIns.AdxControls.Panel();
            this.panelTabs.SuspendLayout();
            this.panelGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTreeCaption
            // 
            this.labelTreeCaption.AutoSize = true;
            this.labelTreeCaption.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelTreeCaption.LabelType = ObroVik.AddIns.AdxControls.LabelType.SemiBold;
            this.labelTreeCaption.Location = new System.Drawing.Point(258, 91);
            this.labelTreeCaption.Name = "labelTreeCaption";
            this.labelTreeCaption.Size = new System.Drawing.Size(171, 15);
            this.labelTreeCaption.TabIndex = 9;
            this.labelTreeCaption.Text = "TabSplitByFilterTreeCaptionLabel";
            // 
            // tree
            // 
            this.tree.AutoHeightMaxValue = 0;
            this.tree.CheckNodeOnClick = false;
            this.tree.ColumnHeadersVisible = true;
            this.tree.Columns.Add(this.tableColumnNewWorkbooks);
            this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tree.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.None;
            this.tree.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tree.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tree.HighlightCheckedNode = false;
            this.tree.HighlightedText = null;
            this.tree.Location = new System.Drawing.Point(259, 117);
            this.tree.MultiSelect = false;
            this.tree.Name = "tree";
            this.tree.ShowCheckboxes = true;
            this.tree.ShowTooltips = true;
            this.tree.Size = new System.Drawing.Size(276, 235);
            this.tree.TabIndex = 8;
            this.tree.UseDefaultStyle = true;
            this.tree.NodeCheckedChanging += new ObroVik.AddIns.AdxControls.TableCheckedChangingEventHandler(this.tree_NodeCheckedChanging);
            this.tree.NodeCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.tree_NodeCheckedChanged);
            this.tree.NodeClick += new ObroVik.AddIns.AdxControls.TableNodeClickEventHandler(this.tree_NodeClick);
            this.tree.BeforeDrawNode += new ObroVik.AddIns.AdxControls.TableDrawNodeEventHandler(this.tree_BeforeDrawNode);
            this.tree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tree_KeyDown);
            this.tree.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tree_KeyUp);
            // 
            // tableColumnNewWorkbooks
            // 
            this.tableColumnNewWorkbooks.AllowHighlightText = true;
            this.tableColumnNewWorkbooks.AllowSort = false;
            this.tableColumnNewWorkbooks.Caption = "TabSplitByFilterNewWorkbooksColumnCaption";
            this.tableColumnNewWorkbooks.Checked = false;
            this.tableColumnNewWorkbooks.CheckState = System.Windows.Forms.CheckState.Unchecked;
            this.tableColumnNewWorkbooks.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Default;
            this.tableColumnNewWorkbooks.FieldName = "fSheetsName";
            this.tableColumnNewWorkbooks.Fixed = false;
            this.tableColumnNewWorkbooks.FullSizeButtons = false;
            this.tableColumnNewWorkbooks.Image = null;
            this.tableColumnNewWorkbooks.ImageSprite = null;
            this.tableColumnNewWorkbooks.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnNewWorkbooks.Items")));
            this.tableColumnNewWorkbooks.MaxPopupItemsCount = 10;
            this.tableColumnNewWorkbooks.MinimumWidth = 5;
            this.tableColumnNewWorkbooks.NullValue = "";
            this.tableColumnNewWorkbooks.ShowHeaderCheckBox = false;
            this.tableColumnNewWorkbooks.SortOrder = System.Windows.Forms.SortOrder.None;
            this.tableColumnNewWorkbooks.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.tableColumnNewWorkbooks.Visible = true;
            this.tableColumnNewWorkbooks.Width = 0;
            // 
            // labelEmpty
            // 
            this.labelEmpty.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelEmpty.BackColor = this.textBoxFilterList.BackColor;
            this.labelEmpty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelEmpty.LabelType = ObroVik.AddIns.AdxControls.LabelType.SemiBold;
            this.labelEmpty.Location = new System.Drawing.Point(259, 117);
            this.labelEmpty.Name = "labelEmpty";
            this.labelEmpty.Size = new System.Drawing.Size(276, 235);
            this.labelEmpty.TabIndex = 9;
            this.labelEmpty.Text = "TabSplitByFilterEmpty";
            this.labelEmpty.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // textBoxFilterList
            // 
            this.textBoxFilterList.AllowOnlyNumbers = false;
            this.textBoxFilterList.AutoResetErrorMode = true;
            this.textBoxFilterList.AutoScroll = true;
            this.textBoxFilterList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxFilterList.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
            this.textBoxFilterList.Location = new System.Drawing.Point(54, 117);
            this.textBoxFilterList.MaxLength = 32767;
            this.textBoxFilterList.Multiline = true;
            this.textBoxFilterList.Name = "textBoxFilterList";
            this.textBoxFilterList.NullValue = null;
            this.textBoxFilterList.PasswordChar = '\0';
            this.textBoxFilterList.Placeholder = "(Type here)";
            this.textBoxFilterList.ReadOnly = false;
            this.textBoxFilterList.ShortcutsEnabled = true;
            this.textBoxFilterList.ShowButtonsOnlyFocused = false;
            this.textBoxFilterList.Size = new System.Drawing.Size(180, 235);
            this.textBoxFilterList.TabIndex = 5;
            this.textBoxFilterList.UseDefaultStyle = true;
            this.textBoxFilterList.TextChanged += new System.EventHandler(this.textBoxFilterList_TextChanged);
            // 
            // wizardStepControl
            // 
            this.wizardStepControl.CaptionSuperToolTipText = "TabSplitByFilterTooltipText";
            this.wizardStepControl.CaptionText = "TabSplitByFilterCaption";
            this.wizardStepControl.CaptionToolTipVisible = true;
            this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
            this.wizardStepControl.Name = "wizardStepControl";
            this.wizardStepControl.PanelType = ObroVik.AddIns.AdxControls.PanelType.Standard;
            this.wizardStepControl.Size = new System.Drawing.Size(570, 28);
            this.wizardStepControl.StepText = "";
            this.wizardStepControl.TabIndex = 0;
            this.wizardStepControl.TabStop = false;
            // 
            // labelSubstrings
            // 
            this.labelSubstrings.AutoSize = true;
            this.labelSubstrings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelSubstrings.LabelType = ObroVik.AddIns.AdxControls.LabelType.SemiBold;
            this.labelSubstrings.Location = new System.Drawing.Point(54, 91);
            this.labelSubstrings.Name = "labelSubstrings";
            this.labelSubstrings.Size = new System.Drawing.Size(169, 15);
            this.labelSubstrings.TabIndex = 7;
            this.labelSubstrings.Text = "TabSplitByFilterSustringListLabel";
            // 
            // panelTabs
            // 
            this.panelTabs.BackColor = System.Drawing.Color.Transparent;
            this.panelTabs.Controls.Add(this.textBoxFilterList);
            this.panelTabs.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelTabs.Location = new System.Drawing.Point(0, 0);
            this.panelTabs.Name = "panelTabs";
            this.panelTabs.Padding = new System.Windows.Forms.Padding(54, 117, 1, 29);
            this.panelTabs.PanelType = ObroVik.AddIns.AdxControls.PanelType.Standard;
            this.panelTabs.Size = new System.Drawing.Size(235, 381);
            this.panelTabs.TabIndex = 10;
            // 
            // panelGrid
            // 
            this.panelGrid.BackColor = System.Drawing.Color.Transparent;
            this.panelGrid.Controls.Add(this.tree);
            this.panelGrid.Controls.Add(this.labelEmpty);
            this.panelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGrid.Location = new System.Drawing.Point(0, 0);
            this.panelGrid.Name = "panelGrid";
            this.panelGrid.Padding = new System.Windows.Forms.Padding(259, 117, 55, 29);
            this.panelGrid.PanelType = ObroVik.AddIns.AdxControls.PanelType.Standard;
            this.panelGrid.Size = new System.Drawing.Size(590, 381);
            this.panelGrid.TabIndex = 11;
            // 
            // SplitByFilterTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.labelTreeCaption);
            this.Controls.Add(this.wizardStepControl);
            this.Controls.Add(this.labelSubstrings);
            this.Controls.Add(this.panelTabs);
            this.Controls.Add(this.panelGrid);
            this.Name = "SplitByFilterTab";
            this.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.Size = new System.Drawing.Size(590, 382);
            this.panelTabs.ResumeLayout(false);
            this.panelGrid.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public ObroVik.AddIns.AdxControls.TextBox textBoxFilterList;
        private ObroVik.AddIns.AdxControls.Label labelSubstrings;
        internal WizardStepControl wizardStepControl;

        internal ObroVik.AddIns.AdxControls.Table tree;
        private ObroVik.AddIns.AdxControls.TableColumn tableColumnNewWorkbooks;

        private ObroVik.AddIns.AdxControls.Label labelTreeCaption;

        #region служебные элементы

        internal AdxControls.Panel panelTabs;
        internal AdxControls.Panel panelGrid;
        MyLabel labelEmpty;

        #endregion
    }

    class MyLabel : Label
    {
        public MyLabel()
        {

        }

        LabelStyle currentStyle
        {
            get
            {
                if (this.LabelType == LabelType.Normal)
                    return this.Style;
                else if (this.LabelType == LabelType.Title)
                    return StyleSet.Instance.TitleLabel;
                else if (this.LabelType == LabelType.Bold)
                    return StyleSet.Instance.BoldLabel;
                else if (this.LabelType == LabelType.Description)
                    return StyleSet.Instance.DescriptionLabel;
                else if (this.LabelType == LabelType.BoldTitle)
                    return StyleSet.Instance.BoldTitleLabel;
                else if (this.LabelType == LabelType.BlueTitle)
                    return StyleSet.Instance.BlueTitleLabel;
                else
                    return StyleSet.Instance.Label;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Rectangle rect = this.DisplayRectangle;
            rect = new Rectangle(rect.X + this.Padding.Left, rect.Y + this.Padding.Top,
                                    rect.Width - this.Padding.Left - this.Padding.Right,
                                    rect.Height - this.Padding.Top - this.Padding.Bottom);

            var state = this.Enabled ? ControlState.Normal : ControlState.Disabled;
            var borderWidth = currentStyle.GetBorderWidth(state);
            if (borderWidth > 0)
            {
                var borderColor = currentStyle.GetBorderColor(state);
                if (!Utils.IsEmptyColor(borderColor))
                {
                    using (Pen p = new Pen(borderColor, borderWidth))
                    {
                        e.Graphics.DrawRectangle(p, new Rectangle(rect.X, rect.Y, rect.Width - borderWidth,
                            rect.Height - borderWidth));
                    }
                }
            }
        }
    }
}
