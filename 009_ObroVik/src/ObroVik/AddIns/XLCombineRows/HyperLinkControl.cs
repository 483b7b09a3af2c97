/*
 * Label that acts as a hyperlink only while Link is set. On mouse enter it shows a hand cursor and
 * an underlined blue font. On mouse leave it restores the default cursor, the saved color and a
 * regular font. With Link null it behaves as a plain auto-sized label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors;

namespace ObroVik.AddIns.XLCombineRows
{
    [ComVisible(false)]
    [ToolboxItem(false)]
    public class HyperLinkControl : LabelControl
    {
        public Uri Link { get; set; }
        private Color fontColor = SystemColors.ControlText;
        public HyperLinkControl()
        {
            Link = null;
            this.AutoSize = true;
            this.UseMnemonic = false;
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (Link != null)
            {
                this.Cursor = System.Windows.Forms.Cursors.Hand;
                // The current color is saved here so that OnMouseLeave can put it back.
                fontColor = this.ForeColor;
                this.ForeColor = Color.FromArgb(31, 71, 163);               
                this.Font = new Font(this.Font, FontStyle.Underline);
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            if (Link != null)
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                this.ForeColor = fontColor;
                this.Font = new Font(this.Font, FontStyle.Regular);
            }
        }
    }
}
