using System.Runtime.InteropServices;
using ObroVik.AddIns;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlSelectByColor
{
    [ComVisible(false)]
    internal class Options
    {
        /// <summary>
        /// Данные для хранения в реестре
        /// </summary>
        internal bool FirstStart
        {
            // Defaults to true when the value is not yet in the registry.
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", value); }
        }

        internal string SearchArea
        {
            // The registry value is named "SelectArea", not "SearchArea". Renaming it would lose
            // choices already stored.
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "SelectArea", string.Empty); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "SelectArea", value); }
        }

        internal bool ByValue
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ByValue", false); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ByValue", value); }
        }

        internal bool ByColor
        {
            // Color search is the default when nothing is stored.
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ByColor", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ByColor", value); }
        }
        
        #region Singleton
        /// <summary>
        /// Created eagerly, so the constructor runs on the first access to the type.
        /// </summary>
        private static Options instance = new Options();
        internal static Options Instance { get { return instance; } }

        /// <summary>
        /// Load and Save have nothing to do: each property reads and writes the registry itself,
        /// and its getter gives the default (empty area, ByValue false, ByColor true) while
        /// nothing is stored.
        /// </summary>
        private Options() { this.Load(); }
        ~Options() { this.Save(); }
        #endregion

        #region Load & Save
        public void Load()
        {
        }

        public void Save()
        {
        }
        #endregion
    }  

  
}
