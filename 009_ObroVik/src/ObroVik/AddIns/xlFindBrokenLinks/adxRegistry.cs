using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlFindBrokenLinks
{
    /// <summary>The tool's options, read from and written to the registry on each access.</summary>
    [ComVisible(false)]
    public class adxRegistry
    {
        public bool chEdit1
        {
            get => adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chEdit1", false);
            set => adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chEdit1", value);
        }
        public bool DisableHook
        {
            get => adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "DisableHook", false);
        }
        /// <summary>The sheet dialog's size; its smallest size until one is stored.</summary>
        public int Width
        {
            get => adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "Width", 368);
            set => adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "Width", value);
        }
        public int Height
        {
            get => adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "Height", 326);
            set => adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "Height", value);
        }
    }
}
