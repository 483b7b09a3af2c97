/*
 * Borderless, fully transparent, zero-sized form kept off the taskbar. Its CreateParams override
 * adds the tool-window extended style, so the window exists without being seen or switched to.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.XLMergeTables
{
    [ComVisible(false)]
    class ShadowForm : Form
    {
        public ShadowForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            Opacity = 0;
            Size = new Size(0, 0);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= 0x80;  //Tool window, to hide from ALT + TAB
                return createParams;
            }
        }
    }
}
