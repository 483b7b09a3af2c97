/*
 * Carries the settings for one select-by-colour run. These are what to match on (fill colour, font
 * colour in the collection variant, and/or value), each colour as both a palette index and a
 * colour value, a prefix character, and the list separator in effect. Each constructor stores its
 * inputs, then works out the separator from either the culture or the running Excel application,
 * so it needs adxExcelUtils.Application to be available. Every member is read-only except
 * SelectedCellsCount, which starts at 0 and can be set by callers.
 */
using System;
using System.Globalization;
using System.Reflection;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.xlSelectByColor
{
    public class ExecuteParams
    {
        /// <summary>
        /// Argument passed to Excel's International property to ask for the list separator.
        /// </summary>
        private const int xlListSeparator = 5;
        private string value = string.Empty;
        private ExcelVersion version;
        /// <summary>
        /// Initial value only, since both branches of the constructor overwrite it.
        /// </summary>
        private string listSeparator = ",";
        private bool findByColor;
        private bool findByValue;
        private char prefixCharacter;
        private int colorIndex;
        private int color;
        private int selectedCellsCount = 0;

        public ExecuteParams(ExcelVersion version,  int colorIndex, int color,
            string value, char prefixCharacter, bool findByColor, bool findByValue)
        {
            this.version = version;
            this.colorIndex = colorIndex;
            this.color = color;
            this.findByColor = findByColor;
            this.value = value;
            this.findByValue = findByValue;
            this.prefixCharacter = prefixCharacter;
            // Versions older than ExcelXP, by enum order, use the current culture's separator, for
            // example ";" under de-DE. Later versions ask Excel through its International
            // property.
            if (adxExcelUtils.Application.appVersion < ExcelVersion.ExcelXP)
                this.listSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            else
                this.listSeparator = Convert.ToString(adxExcelUtils.Application.excelApp.GetType().InvokeMember(
                    "International", BindingFlags.GetProperty, null, adxExcelUtils.Application.excelApp, new object[] { xlListSeparator }));
        }
        public bool FindByColor { get { return findByColor; } }
        public bool FindByValue { get { return findByValue; } }
        public int ColorIndex { get { return this.colorIndex; } }
        public int Color { get { return this.color; } }
        public string Value { get { return this.value; } }
        public char PrefixCharacter { get { return this.prefixCharacter; } }
        public ExcelVersion Version { get { return this.version; } }
        public string ListSeparator { get { return this.listSeparator; } }
        /// <summary>
        /// The only writable member. The constructor leaves it at 0.
        /// </summary>
        public int SelectedCellsCount { get { return this.selectedCellsCount; } set { this.selectedCellsCount = value; } }
    }

    /// <summary>
    /// Works like ExecuteParams, but matches fill colour and font colour separately, each with its
    /// own flag and its own index and colour pair.
    /// </summary>
    public class ExecuteParamsForCollection
    {
        private const int xlListSeparator = 5;
        private string value = string.Empty;
        private ExcelVersion version;
        private string listSeparator = ",";
        private bool findByBackground;
        private bool findByFontColor;
        private bool findByValue;
        private char prefixCharacter;
        private int colorIndex;
        private int color;
        private int colorIndexFont;
        private int colorFont;
        private int selectedCellsCount = 0;

        public ExecuteParamsForCollection(ExcelVersion version, int colorIndex, int color, int colorIndexFont, int colorFont,
            string value, char prefixCharacter, bool findByBackground, bool findByValue, bool findByFontColor)
        {
            this.version = version;
            this.colorIndex = colorIndex;
            this.color = color;
            this.colorIndexFont = colorIndexFont;
            this.colorFont = colorFont;
            this.findByBackground = findByBackground;
            this.findByFontColor = findByFontColor;
            this.value = value;
            this.findByValue = findByValue;
            this.prefixCharacter = prefixCharacter;
            // The separator is worked out the same way as in ExecuteParams: the culture for
            // versions before ExcelXP, and Excel's International property otherwise.
            if (adxExcelUtils.Application.appVersion < ExcelVersion.ExcelXP)
                this.listSeparator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            else
                this.listSeparator = Convert.ToString(adxExcelUtils.Application.excelApp.GetType().InvokeMember(
                    "International", BindingFlags.GetProperty, null, adxExcelUtils.Application.excelApp, new object[] { xlListSeparator }));
        }
        public bool FindByBackground { get { return findByBackground; } }
        public bool FindByFontColor { get { return findByFontColor; } }
        public bool FindByValue { get { return findByValue; } }
        public int ColorIndex { get { return this.colorIndex; } }
        public int Color { get { return this.color; } }

        /// <summary>
        /// The font pair mirrors ColorIndex and Color, which describe the fill.
        /// </summary>
        public int ColorIndexFont { get {
                return this.colorIndexFont;
            } }
        public int ColorFont
        {
            get
            {
                return this.colorFont;
            }
        }

        public string Value { get { return this.value; } }
        public char PrefixCharacter { get { return this.prefixCharacter; } }
        public ExcelVersion Version { get { return this.version; } }
        public string ListSeparator { get { return this.listSeparator; } }
        /// <summary>
        /// Writable so callers can record a count. It starts at 0.
        /// </summary>
        public int SelectedCellsCount { get { return this.selectedCellsCount; } set { this.selectedCellsCount = value; } }

    }
}
