/*
 * Provides the shared base for the split-workbook wizard pages. It supplies virtual hooks that by
 * default accept or do nothing, DPI state that drives the steps painter, and helpers for the
 * two-level book/sheet tree. Book nodes sit at the top of a Table, and sheet nodes beneath them
 * carry a NewSheetInfo in Tag. The tree helpers read those tags to activate sheets, to find the
 * active sheet, and to mark which books and sheets are Included.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.SplitWorkbook
{
    [ToolboxItem(false)]
    [ComVisible(false)]
    public class CustomTab : UserControl
    {
        /// <summary>
        /// Created only by the wizard constructor; the parameterless constructor leaves it null, so
        /// the DPI setter checks it before use.
        /// </summary>
        internal StepsPainter StepsPainter;
        protected SwwWizard wizard;
        private IContainer components;
        /// <summary>
        /// Starts as an empty list, and the NewBooks setter ignores null, so the getter never
        /// returns null.
        /// </summary>
        private List<NewBookInfo> _NewBooks = new List<NewBookInfo>();
        #region Help Methods
        public string getHelpLink(AdxControls.HelpActionSource source)
        {
            return Localization.strings.ProductHelpLink;
        }
        #endregion Help Methods

        /// <summary>
        /// The default reports the tab as valid; overrides return false to reject the tab's input.
        /// </summary>
        internal virtual bool ValidateTab()
        {
            return true;
        }

        internal virtual void PrepareActionData()
        {
            
        }

        internal virtual void SaveUserData()
        {
        }

        internal virtual void BeforeSwitchToNext()
        {
        }

        internal virtual void StartWorking()
        {
        }

        internal virtual void DisconnectEvents()
        {
        }

        internal List<NewBookInfo> NewBooks
        {
            get
            {
                return _NewBooks;
            }
            set
            {
                if (value != null)
                {
                    _NewBooks = value;
                }
            }
        } 

        public CustomTab()
        {
            InitializeComponent();
            SetStyle(ControlStyles.ResizeRedraw, true); // allow painting on resize - redraw the entire client area on resize
        }

        /// <summary>
        /// Chains to this() so layout and ResizeRedraw are set up before the wizard state. The
        /// painter gets this tab's step and the full step list.
        /// </summary>
        public CustomTab(SwwWizard wizard, WizardTabId wizardTabId): this()
        {
            this.wizard = wizard;
            this.Id = wizardTabId;
            StepsPainter = new StepsPainter(this, this.wizard.Step(wizardTabId), this.wizard.Steps, true);
        }

        [ToolboxItem(false)]
        public WizardTabId Id { get; set; }

        internal virtual bool IsPopupActive()
        {
            return false;
        }

        public virtual void OnDPIChanged()
        {
            
        }

        /// <summary>
        /// The value -1 means no DPI has been assigned yet, so the getter falls back to
        /// DPIUtils.DPI converted with Convert.ToInt32.
        /// </summary>
        private int dpi = -1;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DPI
        {
            get
            {
                if ( dpi == -1 )
                {
                    return Convert.ToInt32(DPIUtils.DPI);
                }
                return dpi;
            }
            set
            {
                // An unchanged value returns early and skips the work below. Otherwise the painter
                // is updated first, then the subclass hook runs, then Invalidate schedules a
                // repaint with the new scale.
                if (dpi == value)
                    return;
                dpi = value;

                if (null != StepsPainter)
                    StepsPainter.UpdateDPI();

                OnDPIChanged();
                Invalidate(); 
            }
        }

        /// <summary>
        /// Only stored; unlike DPI, setting it updates nothing and does not repaint.
        /// </summary>
        private float dpiFactor = 1.0f;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float DPIFactor
        {
            get
            {
                return dpiFactor;
            }
            set
            {
                if (dpiFactor == value)
                    return;
                dpiFactor = value;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!DesignMode)
            {
                StepsPainter.OnPaint(e);
            }
        }

        /// <summary>
        /// Counts only the nodes in the given list, not their children; with three book nodes of
        /// which two are checked, it returns 2.
        /// </summary>
        protected int getCheckedNodeCount(TableNodesList tableNodes)
        {
            int counter = 0;
            foreach (TableNode tableNode in tableNodes)
            {
                if (tableNode.Checked)
                    counter++;
            }
            return counter;
        }

        /// <summary>
        /// A null, empty or whitespace name adds nothing and returns null, so callers must expect
        /// null.
        /// </summary>
        internal TableNode addBookNode(TableNodesList nodes, string name, bool isChecked)
        {
            TableNode bookNode = null;
            if (!string.IsNullOrWhiteSpace(name))
            {
                bookNode = nodes.Add(new object[] { name });
                bookNode.Checked = isChecked;
            }
            return bookNode;
        }

        /// <summary>
        /// The NewSheetInfo stored in Tag is what ActivateSheet, MarkTreeNodes and findSheetNode
        /// later read back; a null sheetInfo adds nothing and returns null.
        /// </summary>
        internal TableNode addSheetNode(TableNodesList nodes, NewSheetInfo sheetInfo, bool isChecked = false)
        {
            TableNode sheetNode = null;
            if (sheetInfo != null)
            {
                sheetNode = nodes.Add(new object[] { sheetInfo.SheetName });
                sheetNode.Tag = sheetInfo;
                sheetNode.Checked = isChecked;
            }
            return sheetNode;
        }

        /// <summary>
        /// A null node falls back to the focused node. Nodes whose Tag is not a NewSheetInfo, such
        /// as book nodes, are ignored, and activation is delegated to the sheet info's Parent.
        /// </summary>
        protected void ActivateSheet(Table tree, TableNode node)
        {
            if (node == null)
                node = tree.FocusedNode;
            if (node == null)
                return;
            NewSheetInfo sheetInfo = node.Tag as NewSheetInfo;
            if (sheetInfo != null)
                sheetInfo.Parent.ActivateSheet();
        }

        /// <summary>
        /// A null newValue toggles the node; otherwise the value is applied as given. For a
        /// MyTable, the header checkbox is then refreshed to match.
        /// </summary>
        protected void UpdateCheckedState(Table tree, TableNode node, bool? newValue = null)
        {
            if (node == null)
                node = tree.FocusedNode;
            if (node != null)
            {
                if (!newValue.HasValue)
                    node.Checked = !node.Checked;
                else
                    node.Checked = newValue.Value;
                if (tree is MyTable)
                    (tree as MyTable).UpdateHeaderCheckBoxState();
            }
        }
      
        /// <summary>
        /// The matching sheet's book node is expanded before focusing so the node is visible.
        /// Scrolling is posted through wizard.PostCallback rather than run at once; when no sheet
        /// matches, focus stays as it was and the callback does nothing.
        /// </summary>
        protected void ScrollIntoActiveSheetNode(Table tree)
        {
            string activeSheetName = ActionProcess.Instance.ActionData.WorkbookInfo.ActiveSheetName;
            TableNode newFocusedNode = findSheetNode(tree.Nodes, activeSheetName);
            if (newFocusedNode != null)
            {
                TableNode parentNode = newFocusedNode.ParentNode;
                if (parentNode != null)
                    parentNode.ExpandAll();
                tree.FocusedNode = newFocusedNode;
            }
            wizard.PostCallback(param =>
            {
                if (newFocusedNode != null)
                    tree.ScrollIntoNode(newFocusedNode);
            }, null, 50);
        }

        /// <summary>
        /// The first pass clears Included on every book and sheet so flags from an earlier call do
        /// not survive. The second pass includes only fully Checked sheets, and a book only if at
        /// least one of its sheets was included. For example, an Indeterminate book with sheets
        /// Checked and Unchecked yields the book and its first sheet.
        /// </summary>
        protected void MarkTreeNodes(Table tree)
        {
            foreach (TableNode bookNode in tree.Nodes)
            {
                (bookNode.Tag as NewBookInfo).Included = false;
                foreach (TableNode sheetNode in bookNode.Nodes)
                {
                    (sheetNode.Tag as NewSheetInfo).Included = false;
                }
            }
            foreach (TableNode bookNode in tree.Nodes)
            {
                if (bookNode.CheckState != CheckState.Unchecked)
                {
                    NewBookInfo newBookInfo = bookNode.Tag as NewBookInfo;
                    bool bookIncluded = false;
                    foreach (TableNode sheetNode in bookNode.Nodes)
                    {
                        if (sheetNode.CheckState == CheckState.Checked)
                        {
                            (sheetNode.Tag as NewSheetInfo).Included = true;
                            bookIncluded = true;
                        }
                    }
                    if (bookIncluded)
                        newBookInfo.Included = true;
                }
            }
        }

        /// <summary>
        /// The name is compared ignoring case, only two levels are searched, and the first match in
        /// book order is returned.
        /// </summary>
        protected virtual TableNode findSheetNode(TableNodesList nodes, string sheetName)
        {
            foreach (TableNode bookNode in nodes)
            {
                foreach (TableNode sheetNode in bookNode.Nodes)
                {
                    NewSheetInfo sheetInfo = sheetNode.Tag as NewSheetInfo;
                    if (sheetInfo != null && String.Compare(sheetInfo.SheetName, sheetName, true) == 0)
                    {
                        return sheetNode;
                    }
                }

            }
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Scaling is relative to 96 DPI, so the control resizes by the ratio of the screen DPI to
        /// 96.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(250, 250, 250);
            this.Name = "CustomTab";
            this.Size = new Size(605, 387);
            this.ResumeLayout(false);
        }

    }
}
