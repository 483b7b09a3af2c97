/*
 * Nine skin parts numbered 0 to 8 by rows, left to right: top 0 to 2, bottom 3 to 5, then the
 * centre row 6 to 8.
 */
using toolbox = ObroVik.AddIns.Common;
using System.Windows.Forms;
using ObroVik.MSO;
using Ixnenex.Common;

namespace ObroVik.AddIns.xlCommentsManager
{
    #region Nested type: SkinParts

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum SkinParts
    {
        TopLeft = 0,
        TopCenter = 1,
        TopRight = 2,
        BottomLeft = 3,
        BottomCenter = 4,
        BottomRight = 5,
        CenterLeft = 6,
        CenterCenter = 7,
        CenterRight = 8,
    }

    #endregion
}
