/*
 * Internal async command codes for the card view.
 */
using ObroVik.MSO;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Serialization;
using toolbox = ObroVik.AddIns.Common;
using stdole;
using Office = Microsoft.Office.Core;
using ObroVik.XL;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms.VisualStyles;
using Ixnenex.Common;
using Ixnenex.Common.Components;

namespace ObroVik.AddIns.xlCardView
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal enum AsyncCommand
    {
        /// <summary>
        /// Counting starts at 211, so acInitCommandBar is 212, and any member added after it
        /// continues from 213.
        /// </summary>
        acInitUserObjects = 211,
        acInitCommandBar
    }
}
