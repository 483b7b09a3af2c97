using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ObroVik.AddIns.xlFormulaEditor
{
    /// <summary>The panel around the editor; while references are captured (Ants) a dashed border runs round it.</summary>
    [System.ComponentModel.DesignerCategory("Code")]
    public class EditorContainer : Panel
    {
        bool ants;

        public bool Ants
        {
            get { return ants; }
            set { if (ants != value) { ants = value; Invalidate(); } }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (ants)
                using (Pen pen = new Pen(Color.FromArgb(33, 115, 70), 2) { DashStyle = DashStyle.Dash })
                    e.Graphics.DrawRectangle(pen, 1, 1, Width - 2, Height - 2);
        }
    }

    /// <summary>The control that holds the editor's pane in the host window.</summary>
    [System.ComponentModel.DesignerCategory("Code")]
    internal class EditorTaskpaneControl : ObroVik.AddIns.Common.ExcelPaneContainer
    {
    }
}
