/*
 * A mouse handler delegate taking HandledMouseEventArgs, and an image source that returns an image
 * for a DPI value, optionally per control state, and can be reset.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlDatePicker
{
    #region Nested type: HandledMouseEventHandler

    public delegate void HandledMouseEventHandler(object sender, HandledMouseEventArgs e);

    #endregion

    #region Nested type: IDpiImage

    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDpiImage
    {
        #region Methods

        Image GetImage(int dpi);
        Image GetImage(ControlState state, int dpi);
        void Reset();

        #endregion
    }

    #endregion
}
