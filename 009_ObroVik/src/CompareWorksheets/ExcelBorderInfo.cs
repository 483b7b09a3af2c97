/*
 * Snapshots an Excel border's line style, weight and colour so the same look can later be written
 * onto another border with ApplyTo. The constructor records the colour in one of three forms, and
 * ApplyTo writes back only that form. The forms are a theme colour with its tint, a colour index
 * when the index is automatic, or an explicit colour.
 */
using System.Drawing;
using Excel = Microsoft.Office.Interop.Excel;

namespace CompareWorksheets
{
    internal class ExcelBorderInfo
    {
        internal enum ColorType
        {
            ctUnknown,
            ctThemed,
            ctIndex,
            ctColor
        }

        /// <summary>
        /// This field is ctUnknown only while the constructor runs. Every path through the
        /// constructor ends in ctThemed, ctIndex or ctColor.
        /// </summary>
        ColorType _colorType;

        public ExcelBorderInfo(Excel.Border border)
        {
            this.LineStyle = (Excel.XlLineStyle)border.LineStyle;
            this.Weight = (Excel.XlBorderWeight)border.Weight;
            // If reading the theme colour throws, the catch leaves the kind unknown, so the colour
            // index or the explicit colour is read below instead.
            try
            {
                this.ThemeColor = border.ThemeColor;
                this.TintAndShade = border.TintAndShade;
                this._colorType = ColorType.ctThemed;
            }
            catch
            {
                this.ThemeColor = null;
                this.TintAndShade = 0;
            }
            if (_colorType == ColorType.ctUnknown)
            {
                if ((int)border.ColorIndex == (int)Excel.XlColorIndex.xlColorIndexAutomatic)
                {
                    this.ColorIndex = border.ColorIndex;
                    _colorType = ColorType.ctIndex;
                }
                else {
                    this.Color = border.Color;
                    _colorType = ColorType.ctColor;
                }
            }
        }

        internal object Color { get; set; }
        
        internal object ColorIndex { get; set; }

        internal Excel.XlLineStyle LineStyle { get; set; }
        
        internal object ThemeColor { get; set; }
        
        internal object TintAndShade { get; set; }

        internal Excel.XlBorderWeight Weight { get; set; }

        internal void ApplyTo(Excel.Border border)
        {
            border.LineStyle = LineStyle;
            // A border with no line has nothing to style, so weight and colour are not written.
            if (LineStyle == Excel.XlLineStyle.xlLineStyleNone)
                return;
            border.Weight = Weight;
            if (_colorType == ColorType.ctThemed)
            {
                border.ThemeColor = ThemeColor;
                border.TintAndShade = TintAndShade;
            }
            else if (_colorType == ColorType.ctColor)
                border.Color = Color;
            else if (_colorType == ColorType.ctIndex)
                border.ColorIndex = ColorIndex;
        }
    }
}
