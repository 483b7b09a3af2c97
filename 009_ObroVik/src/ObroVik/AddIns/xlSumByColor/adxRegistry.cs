/*
 * Exposes individual add-in settings as properties that read or write the registry on every
 * access, with no cached copy, so a getter called in a loop costs one registry read per call. Each
 * registry-backed getter passes the default returned when nothing has been stored, and its setter
 * writes the same value name. All values share the options key that AppOptions also uses, so value
 * names must stay unique within that key.
 */
using ObroVik.AddIns.Common;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlSumByColor
{
    [ComVisible(false)]
    public class adxRegistry
    {
        /// <summary>
        /// Shared by the getter and setter of DelayBetweenMouseClickAndSelectionChange, so the two
        /// cannot drift apart the way repeated string literals can.
        /// </summary>
        const string nameDelayBetweenMouseClickAndSelectionChange = "DelayBetweenMouseClickAndSelectionChange";
        /// <summary>
        /// Reads true until something stores false.
        /// </summary>
        public bool ShowConditionFormattingIsNotSupportedIn2007
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ShowConditionFormattingIsNotSupportedIn2007", true);
            }

            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ShowConditionFormattingIsNotSupportedIn2007", value);
            }
        }

        /// <summary>
        /// Like FirstStart, this reads true where nothing has been stored yet. The two use separate
        /// value names, so setting one leaves the other unchanged.
        /// </summary>
        public bool chFirstStart
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chFirstStart", true);
            }

            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chFirstStart", value);
            }
        }

        public bool FirstStart
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", true);
            }

            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", value);
            }
        }

        /// <summary>
        /// Defaults to false, the opposite of the first-start flags, so the warning counts as not
        /// skipped until the setter stores true.
        /// </summary>
        public bool InsertAsFormulaWarningSkippedByUser
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "InsertAsFormulaWarningSkippedByUser", false);
            }

            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "InsertAsFormulaWarningSkippedByUser", value);
            }
        }

        /// <summary>
        /// Not backed by the registry: the getter returns false whatever was assigned, and the
        /// setter discards its value.
        /// </summary>
        public bool SummAllColorPanelVisible
        {
            get
            {
                return false;
            }

            set
            {
            }
        }

        /// <summary>
        /// Reads 0 when unset. The setter stores any int without range checking, so readers get
        /// back whatever index was last written.
        /// </summary>
        public int showTheTotalSelectedIndex
        {
            get
            {
                return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "showTheTotalSelectedIndex", 0);
            }

            set
            {
                adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "showTheTotalSelectedIndex", value);
            }
        }

        public int DelayBetweenMouseClickAndSelectionChange
        {
            get
            {
                return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, nameDelayBetweenMouseClickAndSelectionChange, 300);
            }

            set
            {
                adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, nameDelayBetweenMouseClickAndSelectionChange, value);
            }
        }

        /// <summary>
        /// The one-color and all-colors panes keep separate type and position values. Both types
        /// default to 1 and both positions to 6, so changing one pane's setting leaves the other
        /// unchanged.
        /// </summary>
        public int SumAllColorsCurrentColorType
        {
            get
            {
                return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "SumAllColorsCurrentColorType", 1);
            }

            set
            {
                adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "SumAllColorsCurrentColorType", value);
            }
        }

        public int SumOneColorCurrentColorType
        {
            get
            {
                return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "SumOneColorCurrentColorType", 1);
            }

            set
            {
                adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "SumOneColorCurrentColorType", value);
            }
        }

        public int SumOneColorTaskPanePosition
        {
            get
            {
                return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "SumOneColorTaskPanePosition", 6);
            }

            set
            {
                adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "SumOneColorTaskPanePosition", value);
            }
        }

        public int SumAllColorsTaskPanePosition
        {
            get
            {
                return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "SumAllColorsTaskPanePosition", 6);
            }

            set
            {
                adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "SumAllColorsTaskPanePosition", value);
            }
        }

        /// <summary>
        /// Has its own value name, separate from InsertAsFormulaWarningSkippedByUser. Both default
        /// to false.
        /// </summary>
        public bool InsertResultAsFormula
        {
            get
            {
                return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "InsertResultAsFormula", false);
            }

            set
            {
                adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "InsertResultAsFormula", value);
            }
        }
    }
}
