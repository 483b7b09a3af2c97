using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlCommentsManager
{
    /// <summary>
    /// The pane's controls: the comments of the active sheet, the comment of the active cell in an
    /// editor (text typed for a cell without a comment adds one) and a button that deletes it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class MainControls : UserControl
    {
        internal readonly ToolStripButton buttonDelete = new ToolStripButton("Delete");
        internal readonly ListView listComments = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, Dock = DockStyle.Fill };
        /// <summary>
        /// Hidden until the picture is clicked or the active cell has a comment.
        /// </summary>
        internal readonly TextBox textEditor = new TextBox { Multiline = true, BorderStyle = BorderStyle.None, BackColor = Color.FromArgb(255, 255, 225), Dock = DockStyle.Fill, Visible = false };
        readonly CommentPicture editor = new CommentPicture { Dock = DockStyle.Top };
        /// <summary>
        /// Null on a chart sheet.
        /// </summary>
        Range activeCell;

        public MainControls()
        {
            listComments.Columns.Add("Cell");
            listComments.Columns.Add("Comment");
            editor.Controls.Add(textEditor);
            // Keeps the text box on top of the picture it fills.
            textEditor.BringToFront();
            // Shows the editor even for a cell without a comment, so text can be typed;
            // PaneFocusLeave turns it into a new comment.
            editor.MouseDown += (s, e) => { textEditor.Visible = true; textEditor.Focus(); };
            var toolBar = new ToolStrip { Dock = DockStyle.Top };
            toolBar.Items.Add(buttonDelete);
            // Does nothing without a cell or comment. The list is then rebuilt so the deleted
            // comment leaves it.
            buttonDelete.Click += (s, e) => { activeCell?.Comment?.Delete(); ExcelCommandBarsOnUpdate(false); };
            listComments.SelectedIndexChanged += (s, e) =>
            {
                // Each item's Tag is the comment's cell; choosing the item selects that cell in
                // Excel.
                if (listComments.SelectedItems.Count == 1)
                    ((Range)listComments.SelectedItems[0].Tag).Select();
            };
            // Docking runs in reverse of this order: the toolbar goes to the top, the editor below
            // it, and the list fills the rest.
            Controls.Add(listComments);
            Controls.Add(editor);
            Controls.Add(toolBar);
        }

        /// <summary>
        /// Null for a chart sheet, which is not a Worksheet.
        /// </summary>
        Worksheet sheet { get { return adxExcelUtils.Application.excelApp.ActiveSheet as Worksheet; } }

        public void ChangeSizes()
        {
            editor.Height = DPIUtils.GetDPISize(120, editor.DPI);
            listComments.Columns[0].Width = DPIUtils.GetDPISize(60, editor.DPI);
            // The comment column takes the rest of the width, but never less than the scaled 60: a
            // 300-wide list with a 60-wide first column gives 240.
            listComments.Columns[1].Width = Math.Max(listComments.ClientSize.Width - listComments.Columns[0].Width, DPIUtils.GetDPISize(60, editor.DPI));
        }

        public void ChangeSizesAsync()
        {
            // BeginInvoke needs a window handle; before there is one, the sizes are set at once.
            if (IsHandleCreated)
                BeginInvoke(new MethodInvoker(ChangeSizes));
            else
                ChangeSizes();
        }

        public void setToolBarButtonsEnabled()
        {
            buttonDelete.Enabled = activeCell != null && activeCell.Comment != null;
        }

        public void RefreshButtonEnable()
        {
            setToolBarButtonsEnabled();
        }

        /// <summary>Only a worksheet holds comments: on a chart sheet the controls are off.</summary>
        public void CheckControlsEnabled()
        {
            Enabled = sheet != null;
        }

        /// <summary>Lists the sheet's comments again and shows the active cell's one.</summary>
        public void ExcelCommandBarsOnUpdate(bool startPanel)
        {
            CheckControlsEnabled();
            listComments.BeginUpdate();
            // The list is rebuilt in full on every call.
            listComments.Items.Clear();
            if (sheet != null)
                foreach (Comment c in sheet.Comments)
                    listComments.Items.Add(new ListViewItem(new[] { c.Parent.get_Address(false, false, XlReferenceStyle.xlA1, Type.Missing, Type.Missing), c.Text(Type.Missing, Type.Missing, Type.Missing) }) { Tag = c.Parent });
            listComments.EndUpdate();
            ExcelSelectionChange();
        }

        public void ExcelSelectionChange()
        {
            activeCell = sheet == null ? null : adxExcelUtils.Application.excelApp.ActiveCell;
            Comment comment = activeCell?.Comment;
            textEditor.Text = comment == null ? "" : comment.Text(Type.Missing, Type.Missing, Type.Missing);
            // A cell without a comment clears and hides the editor.
            textEditor.Visible = comment != null;
            setToolBarButtonsEnabled();
        }

        /// <summary>Leaving the pane keeps the text typed: a new comment for a cell without one, nothing for empty text.</summary>
        public void PaneFocusLeave()
        {
            if (activeCell == null)
                return;
            Comment comment = activeCell.Comment;
            // Three cases: text for a cell without a comment adds one, changed text replaces the
            // comment's text, and anything else, including unchanged text, returns without
            // reloading.
            if (comment == null && textEditor.Text.Length > 0)
                activeCell.AddComment(textEditor.Text);
            else if (comment != null && comment.Text(Type.Missing, Type.Missing, Type.Missing) != textEditor.Text)
                comment.Text(textEditor.Text, Type.Missing, Type.Missing);
            else
                return;
            // Reloaded so the list shows the new or changed comment.
            ExcelCommandBarsOnUpdate(false);
        }
    }
}
