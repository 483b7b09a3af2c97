using System.Runtime.InteropServices;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.XLCombineRows
{
    // Helper form that fixes flickering of non-modal top-level windows
    [ComVisible(false)]
    class ShadowForm : Form {
        public ShadowForm() {
            FormBorderStyle = FormBorderStyle.None; // Start as a borderless window
            ShowInTaskbar = false; // Do not show in taskbar
            Opacity = 0; // Completely transparent
            // A zero size together with zero opacity keeps the form from showing anything on
            // screen.
            Size = new Size(0, 0); // Completely invisible
            // Manual start keeps Windows Forms from moving the form to a default or centered
            // position.
            StartPosition = FormStartPosition.Manual; // Set the specific position
        }

        /// <summary>
        /// CreateParams is read when the window handle is created, so the extended style must be
        /// added here; setting it after the handle exists would not take effect without recreating
        /// the handle.
        /// </summary>
        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x80; // WS_EX_TOOLWINDOW -
                /* Do not show the item in the Windows taskbar and in the ALT-TAB window.
                 * The window will still be visible on-screen in the normal way,
                 * it will just not appear when the ALT-TAB key sequence is pressed and also
                 * not appear on the Windows taskbar when the window is not minimized. */
                return cp;
            }
        }
    }
}
