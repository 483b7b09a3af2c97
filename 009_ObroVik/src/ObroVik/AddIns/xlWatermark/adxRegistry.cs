/*
 * Exposes the add-in's per-user options as properties that read and write named values under
 * AddinManager.OptionsKey. Nothing is cached. Each get reads the stored value and falls back to
 * the default given in the call, and each set writes straight through.
 */
using System;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;


namespace ObroVik.AddIns.xlWatermark
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class adxRegistry
    {
        #region HideAndShowFirstStart

        /// <summary>
        /// chFirstStart and FirstStart are separate values, and both read as true until false is
        /// stored.
        /// </summary>
        public bool chFirstStart
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chFirstStart", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chFirstStart", value); }
        }

        #endregion //HideAndShowFirstStart
        public bool FirstStart
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", value); }
        }

        public string SelectPictureFileDefaultPath
        {
            // Falls back to the user's My Pictures folder when no path is stored.
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "SelectPictureFileDefaultPath", System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures)); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "SelectPictureFileDefaultPath", value); }
        }

        /// <summary>
        /// Both panel expansion flags read as expanded until a value is stored.
        /// </summary>
        public bool SettingsExpanded {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "SettingsExpanded", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "SettingsExpanded", value); }          
        }

        public bool PreviewExpanded
        {
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "PreviewExpanded", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "PreviewExpanded", value); }
        }

        public string FocusedWatermark
        {
            // Falls back to the text form of Guid.Empty when no watermark id is stored.
            get { return adxRegSettings.RegGetStringValue(AddinManager.OptionsKey, "FocusedWatermark", Guid.Empty.ToString()); }
            set { adxRegSettings.RegSetStringValue(AddinManager.OptionsKey, "FocusedWatermark", value); }
        }

        public bool DisablePrintCommunication
        {
            // Reads as true when it has never been set.
            get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "DisablePrintCommunication", true); }
            set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "DisablePrintCommunication", value); }
        }
    }
}
