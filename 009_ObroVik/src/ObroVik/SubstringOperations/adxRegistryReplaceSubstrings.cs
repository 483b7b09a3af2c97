/*
 * Stores the replace-substrings tool's two option check boxes as boolean registry values. Each
 * getter and setter rebuilds the options key from the tool name and a localized settings name, so
 * reads and writes go straight to the registry with no cached state.
 */
#region usings
using System.Windows.Forms;
using ObroVik.MSO;
using ObroVik.XL;
using ObroVik.AddIns.Common;
#endregion usings

namespace ObroVik.SubstringOperations
{
	/// <summary>
	/// Class used to operate with registry for "CheckBoxes" 
	/// on the Replace Substrings part of the add-in.
	/// </summary>
	public class adxRegistryReplaceSubstrings
	{
		#region regKeys
		/// <summary>
		/// Recomputed on every access and shared by both option properties.
		/// </summary>
		public static string OptionsKey
		{
			get
			{
				return adxRegSettings.GetOptionsRegistryKey(
					ReplaceSubstringsForm.GetToolName(),
					_TalraRen.Localization.strings.UserSettingsRegistryName
				);
			}
		}
		#endregion regKeys

		#region regValues
		#region checkBoxCaseSensitive
		public bool checkBoxCaseSensitive
		{
			get
			{
				// Passes false as the default.
				return adxRegSettings.RegGetBoolValue(
					OptionsKey,
					"checkBoxCaseSensitive",
					false
				);
			}
			set
			{
				// Must use the same value name as the getter, or saved choices won't be read back.
				adxRegSettings.RegSetBoolValue(
					OptionsKey,
					"checkBoxCaseSensitive",
					value
				);
			}
		}
		#endregion checkBoxCaseSensitive

		#region checkBoxReplaceWholeWordsOnly
		public bool checkBoxReplaceWholeWordsOnly
		{
			get
			{
				// Also defaults to false.
				return adxRegSettings.RegGetBoolValue(
					OptionsKey,
					"checkBoxReplaceWholeWordsOnly",
					false
				);
			}
			set
			{
				adxRegSettings.RegSetBoolValue(
					OptionsKey,
					"checkBoxReplaceWholeWordsOnly",
					value
				);
			}
		}
		#endregion checkBoxReplaceWholeWordsOnly
		#endregion regValues
	}
}
