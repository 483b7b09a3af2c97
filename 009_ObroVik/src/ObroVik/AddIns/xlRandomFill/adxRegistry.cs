using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlRandomFill
{
    /// <summary>
    /// The pane's settings under the tool's options key; each property reads or writes the
    /// registry on every access. The defaults are the first session's choices.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class adxRegistry
    {
        /// <summary>
        /// The value names equal the property names, so renaming a string loses what users saved.
        /// Nothing is cached: each get and set goes to the registry, so reading the same property
        /// twice costs two reads. The integer range defaults to 1 to 100.
        /// </summary>
        public decimal fromInt { get { return adxRegSettings.RegGetDecimalValue(AddinManager.OptionsKey, "fromInt", 1); } set { adxRegSettings.RegSetDecimalValue(AddinManager.OptionsKey, "fromInt", value); } }
        public decimal toInt { get { return adxRegSettings.RegGetDecimalValue(AddinManager.OptionsKey, "toInt", 100); } set { adxRegSettings.RegSetDecimalValue(AddinManager.OptionsKey, "toInt", value); } }
        /// <summary>
        /// Floats are stored as decimal. The cast on set throws OverflowException for NaN, infinity
        /// or a double beyond decimal's range. The range defaults to 0 to 1.
        /// </summary>
        public double fromFloat { get { return (double)adxRegSettings.RegGetDecimalValue(AddinManager.OptionsKey, "fromFloat", 0); } set { adxRegSettings.RegSetDecimalValue(AddinManager.OptionsKey, "fromFloat", (decimal)value); } }
        public double toFloat { get { return (double)adxRegSettings.RegGetDecimalValue(AddinManager.OptionsKey, "toFloat", 1); } set { adxRegSettings.RegSetDecimalValue(AddinManager.OptionsKey, "toFloat", (decimal)value); } }
        /// <summary>
        /// The default is worked out on each read, so until saved the range runs from today to a
        /// year on, moving forward day by day.
        /// </summary>
        public System.DateTime fromDate { get { return adxRegSettings.RegGetDateTimeValue(AddinManager.OptionsKey, "fromDate", System.DateTime.Today); } set { adxRegSettings.RegSetDateTimeValue(AddinManager.OptionsKey, "fromDate", value); } }
        public System.DateTime toDate { get { return adxRegSettings.RegGetDateTimeValue(AddinManager.OptionsKey, "toDate", System.DateTime.Today.AddYears(1)); } set { adxRegSettings.RegSetDateTimeValue(AddinManager.OptionsKey, "toDate", value); } }
        /// <summary>
        /// Both default to true.
        /// </summary>
        public bool isWeekend { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "isWeekend", true); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "isWeekend", value); } }
        public bool isWorkday { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "isWorkday", true); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "isWorkday", value); } }
        /// <summary>
        /// All unique-value flags start off.
        /// </summary>
        public bool isUniqueValuesInteger { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "isUniqueValuesInteger", false); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "isUniqueValuesInteger", value); } }
        public bool isUniqueValuesCustom { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "isUniqueValuesCustom", false); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "isUniqueValuesCustom", value); } }
        public bool isUniqueValuesReal { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "isUniqueValuesReal", false); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "isUniqueValuesReal", value); } }
        public bool isUniqueValuesDate { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "isUniqueValuesDate", false); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "isUniqueValuesDate", value); } }
        public bool isUniqueValuesBool { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "isUniqueValuesBool", false); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "isUniqueValuesBool", value); } }
        /// <summary>
        /// Of the containers only IntegerContainer starts on.
        /// </summary>
        public bool IntegerContainer { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "IntegerContainer", true); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IntegerContainer", value); } }
        public bool RealContainer { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "RealContainer", false); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "RealContainer", value); } }
        public bool DateContainer { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "DateContainer", false); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "DateContainer", value); } }
        public bool BooleanContainer { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "BooleanContainer", false); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "BooleanContainer", value); } }
        public bool CustomListContainer { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CustomListContainer", false); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CustomListContainer", value); } }
        public bool StringsContainer { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "StringsContainer", false); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "StringsContainer", value); } }
        /// <summary>
        /// chbAZ and chbDigits start on, the other character-set flags off.
        /// </summary>
        public bool chbAZ { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chbAZ", true); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chbAZ", value); } }
        public bool chbAZ_Shift { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chbAZ_Shift", false); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chbAZ_Shift", value); } }
        /// <summary>
        /// Length mode starts on with a length of 8, mask mode off.
        /// </summary>
        public bool rbLength { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbLength", true); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbLength", value); } }
        public bool rbMask { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "rbMask", false); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "rbMask", value); } }
        public decimal edLengthValue { get { return adxRegSettings.RegGetDecimalValue(AddinManager.OptionsKey, "edLengthValue", 8); } set { adxRegSettings.RegSetDecimalValue(AddinManager.OptionsKey, "edLengthValue", value); } }
        public string edMaskValue { get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "edMaskValue", ""); } set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "edMaskValue", value); } }
        /// <summary>
        /// Both lists give null, not an empty array, when nothing was saved, so readers must allow
        /// for null.
        /// </summary>
        public string[] edMaskList { get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "edMaskList", null); } set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "edMaskList", value); } }
        public string[] edCustomCharSetList { get { return adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "edCustomCharSetList", null); } set { adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "edCustomCharSetList", value); } }
        public string edCustomCharSetValue { get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "edCustomCharSetValue", ""); } set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "edCustomCharSetValue", value); } }
        public bool chbCustom { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chbCustom", false); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chbCustom", value); } }
        public bool chbHexadecimal { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chbHexadecimal", false); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chbHexadecimal", value); } }
        public bool chbDigits { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chbDigits", true); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chbDigits", value); } }
        public bool chbSpace { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chbSpace", false); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chbSpace", value); } }
        public bool chbSymbol { get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chbSymbol", false); } set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chbSymbol", value); } }
        /// <summary>
        /// Defaults to the first item.
        /// </summary>
        public int comboBoxEdit1Index { get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "comboBoxEdit1Index", 0); } set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "comboBoxEdit1Index", value); } }
    }
}
