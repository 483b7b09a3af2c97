/*
 * Pairs a display color with a text label, and holds three shared status strings for differing,
 * unique and matched items.
 */
using System.Drawing;
using Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

namespace CompareWorksheets
{
    [ComVisible(false)]
    internal class StatusColor
    {
        static public string Different = "Different";
        static public string Unique = "Unique";
        static public string Matched = "Matched";

        public Color Color;
        public string Label;
    }
}
