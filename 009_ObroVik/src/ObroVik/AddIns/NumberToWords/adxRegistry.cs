/*
 * Exposes the add-in's saved user settings as properties. Every property reads or writes a
 * registry value under AddinManager.OptionsKey on each access, with no caching in this class. Each
 * getter supplies a default that is used when the value has not been stored yet. The index
 * defaults come from CurrencyOptions, LetterCaseOptions and DecimalOptions, so those DefaultIndex
 * fields control the initial choices. The value names are used as written, so changing a name
 * stops previously saved settings from being read.
 */
using ObroVik.AddIns.NumberToWords;
using ObroVik.AddIns.NumberToWords.Data;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.NumberToWords {
    [System.Runtime.InteropServices.ComVisible(false)]
    public class adxRegistry 
    {        
        /// <summary>
        /// Both first-start flags default to true, so a new profile reports a first start until
        /// something writes false.
        /// </summary>
        public bool chFirstStart { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chFirstStart", true); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chFirstStart", value); } }

        public bool FirstStart { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", true); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", value); } }

        /// <summary>
        /// Stored under the value name "cbSeparatorList2", not under the property's name. The
        /// default is null, so callers must handle a null array.
        /// </summary>
        public string[] cbSeparatorList { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetStringsValue(AddinManager.OptionsKey, "cbSeparatorList2", null); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetStringsValue(AddinManager.OptionsKey, "cbSeparatorList2", value); } }

        /// <summary>
        /// The stored value is returned as saved, with no check against the length of
        /// CurrencyOptions.parameters.
        /// </summary>
        public int currencyIndex { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "currencyIndex", CurrencyOptions.DefaultIndex); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "currencyIndex", value); } }


        /// <summary>
        /// Defaults to 3, which is Title Case in LetterCaseOptions.parameters.
        /// </summary>
        public int letterCaseIndex { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "letterCaseIndex", LetterCaseOptions.DefaultIndex); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "letterCaseIndex", value); } }

        /// <summary>
        /// Defaults to 1, which is "and 10 cents" in DecimalOptions.parameters.
        /// </summary>
        public int letterDecimalIndex { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "letterDecimalIndex", DecimalOptions.DefaultIndex); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "letterDecimalIndex", value); } }

        /// <summary>
        /// The value name is spelled exactly as stored. It defaults to false.
        /// </summary>
        public bool IncludeZerroCents { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "IncludeZerroCents", false); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IncludeZerroCents", value); } }
        /// <summary>
        /// Defaults to true, so insertion as a formula is on until the user turns it off.
        /// </summary>
        public bool InsertAsFormula { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "InsertAsFormula", true); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "InsertAsFormula", value); } }
        /// <summary>
        /// Defaults to false, so the related warning shows until this flag is set to true.
        /// </summary>
        public bool InsertAsFormulaWarningSkippedByUser { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "InsertAsFormulaWarningSkippedByUser", false); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "InsertAsFormulaWarningSkippedByUser", value); } }


        /// <summary>
        /// The form position defaults to 0,0 on both axes when no value has been saved.
        /// </summary>
        public int mainFormLocationX { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "mainFormLocationX", 0); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "mainFormLocationX", value); } }

        public int mainFormLocationY { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "mainFormLocationY", 0); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "mainFormLocationY", value); } }

        /// <summary>
        /// Defaults to an empty string when nothing has been stored.
        /// </summary>
        public string testformula { get { return ObroVik.AddIns.Common.adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "testformula", string.Empty); } set { ObroVik.AddIns.Common.adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "testformula", value); } }
    }
}
