/*
 * Exposes five boolean options as properties that read and write named values under the add-in's
 * options key on every access, with nothing cached. Each getter passes true as the default
 * argument.
 */
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;

namespace ObroVik.LeadingZeros {
	[ComVisible(false)]
	public class adxRegistry {
		/// <summary>
		/// The quoted name is the stored value name, so changing that string changes which setting
		/// is read and written.
		/// </summary>
		public bool chFirstStart{
			get{
				return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chFirstStart", true);
			}
			set{
				adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chFirstStart", value); 
			}
		}
		public bool chBackup{
			get{
				return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chBackup", true);
			}
			set{
				adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chBackup", value); 
			}
		}
		public bool chShowChangeFormatWarning{
			get{
				return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chShowChangeFormatWarning", true);
			}
			set{
				adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chShowChangeFormatWarning", value); 
			}
		}
		public bool chShowChangeValuesWarning{
			get{
				return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chShowChangeValuesWarning", true);
			}
			set{
				adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chShowChangeValuesWarning", value); 
			}
		}
		public bool chShowDifferentFormatsWarning{
			get{
				return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chShowDifferentFormatsWarning", true);
			}
			set{
				adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chShowDifferentFormatsWarning", value); 
			}
		}
	}
}
