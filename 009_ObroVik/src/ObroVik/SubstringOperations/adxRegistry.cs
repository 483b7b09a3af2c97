/*
 * Exposes the substring tools' stored options as properties. Every getter reads a named value
 * under AddinManager.OptionsKey through adxRegSettings, passing a default for when the value is
 * absent. Every setter writes its value back at once. Nothing is cached, so each access goes to
 * the store and recomputes the key.
 */
namespace ObroVik.SubstringOperations
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class adxRegistry
    {
        /// <summary>
        /// Defaults to false.
        /// </summary>
        public bool BackupChecked
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "BackupChecked", false);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "BackupChecked", value);
            }
        }

		/// <summary>
		/// Stored as an int and cast back to the enum; C# does not check the cast, so a stored
		/// number outside AutoBackupActions comes back as that raw number. The default is
		/// AutoBackup.DefaultAutoBackupAction.
		/// </summary>
		public ObroVik.AddIns.AdxControls.AutoBackupActions BackupAction
		{
			get
			{
				int num = ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "BackupAction", (int)ObroVik.AddIns.Common.AutoBackup.DefaultAutoBackupAction);
				return (ObroVik.AddIns.AdxControls.AutoBackupActions)num;
			}
			set
			{
				ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "BackupAction", (int)value);
			}
		}

		/// <summary>
		/// Enable and FirstStart both default to true.
		/// </summary>
		public bool Enable
		{
			get
			{
				return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "Enable", true);
			}
			set
			{
				ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "Enable", value);
			}
		}

        public bool FirstStart
        {
            get
            {
                return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", true);
            }
            set
            {
                ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", value);
            }
        }
		/// <summary>
		/// The comma, space, semicolon and line-break options default to true; checkBoxCustom
		/// defaults to false.
		/// </summary>
		public bool checkBoxComma
		{
			get
			{
				return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkBoxComma", true);
			}
			set
			{
				ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkBoxComma", value);
			}
		}
		public bool checkBoxSpace
		{
			get
			{
				return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkBoxSpace", true);
			}
			set
			{
				ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkBoxSpace", value);
			}
		}  
		public bool checkBoxSemicolon
		{
			get
			{
				return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkBoxSemicolon", true);
			}
			set
			{
				ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkBoxSemicolon", value);
			}
		} 
		public bool checkBoxLineBreak
		{
			get
			{
				return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkBoxLineBreak", true);
			}
			set
			{
				ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkBoxLineBreak", value);
			}
		} 
		public bool checkBoxCustom
		{
			get
			{
				return ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "checkBoxCustom", false);
			}
			set
			{
				ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "checkBoxCustom", value);
			}
		}
	}
}
