using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlFormulaEditor
{
    /// <summary>The editor's settings, kept under the tool's options key.</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class Options
    {
        /// <summary>
        /// One shared instance for the whole editor.
        /// </summary>
        public static readonly Options Instance = new Options();
        string key;

        /// <summary>The editor follows the selection.</summary>
        public bool AutoFill { get; set; } = true;
        public bool CompactView { get; set; }
        public int OperatorMode { get; set; }

        public void Load(string key)
        {
            // The key is kept so Save writes back to the same place.
            this.key = key;
            // Missing values give the defaults true, false and 0.
            AutoFill = adxRegSettings.RegGetBoolValue(key, "AutoFill", true);
            CompactView = adxRegSettings.RegGetBoolValue(key, "CompactView", false);
            OperatorMode = adxRegSettings.RegGetIntValue(key, "OperatorMode", 0);
        }

        public void Save()
        {
            // Save before Load writes nothing.
            if (key == null)
                return;
            adxRegSettings.RegSetBoolValue(key, "AutoFill", AutoFill);
            adxRegSettings.RegSetBoolValue(key, "CompactView", CompactView);
            adxRegSettings.RegSetIntValue(key, "OperatorMode", OperatorMode);
        }
    }
}
