using System.Drawing;
using ObroVik.AddIns.AdxControls;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;
using messages = ObroVik.AddIns.XLDupRemover.Localization.messages;

namespace ObroVik.AddIns.XLDupRemover
{
	/// <summary>
	/// The wizard's choices: what to find, what to do with the rows found, where copies go; kept in the registry
	/// (the quick form's action and backup under their own names).
	/// </summary>
	[ComVisible(false)]
	internal class AppOptions
	{
		/// <summary>
		/// Neither SearchSingleRange nor QuickForm is read or written by this class; they are set
		/// for each run.
		/// </summary>
		public bool SearchSingleRange { get; set; }
		public bool QuickForm { get; set; }
		public FindDataTypeSSR FindDataTypeSSR { get; set; }
		public FindDataTypeCTR FindDataTypeCTR { get; set; }
		public ProcessAction ProcessAction { get; set; }
		public CopyOption CopyOption { get; set; }
		public bool CopyHeader { get; set; }
		public bool SkipEmptyCells { get; set; }
		public bool IgnoreExtraSpaces { get; set; }
		public bool CaseSensitiveMatch { get; set; }
		public Color Color { get; set; }
		public Color QuickColor { get; set; }
		public bool BackupChecked { get; set; }
		public AutoBackupActions BackupAction { get; set; }
		public ProcessAction QuickRemove_ProcessAction { get; set; }
		public bool QuickRemove_BackupChecked { get; set; }
		public AutoBackupActions QuickRemove_BackupAction { get; set; }

		/// <summary>Duplicates (with or without first occurrences, or first occurrences only) rather than uniques.</summary>
		public bool FindDuplicatesMode
		{
			// With two tables only the duplicates type counts; with one range, three of the five
			// types count.
			get
			{
				if (!SearchSingleRange)
					return FindDataTypeCTR == FindDataTypeCTR.fdCTRDuplicates;
				return FindDataTypeSSR == FindDataTypeSSR.fdsDuplicates || FindDataTypeSSR == FindDataTypeSSR.fdsDuplicatesAnd1stOne || FindDataTypeSSR == FindDataTypeSSR.fds1stOneOfDuplicates;
			}
		}

		public bool IsAddStatusColumn { get { return ProcessAction == ProcessAction.daAddStatusColumn; } }

		/// <summary>What the messages call the rows found.</summary>
		public string FindDataTypeName
		{
			get
			{
				if (!SearchSingleRange)
					return FindDataTypeCTR == FindDataTypeCTR.fdCTRDuplicates ? messages.DataTypeNameCTR_Duplicate : messages.DataTypeNameCTR_Unique;
				switch (FindDataTypeSSR)
				{
					case FindDataTypeSSR.fdsDuplicates: return messages.DataTypeNameSSR_Duplicates;
					case FindDataTypeSSR.fdsDuplicatesAnd1stOne: return messages.DataTypeNameSSR_DuplicatesAnd1stOne;
					case FindDataTypeSSR.fdsUniques: return messages.DataTypeNameSSR_Uniques;
					case FindDataTypeSSR.fdsUniquesAnd1stOne: return messages.DataTypeNameSSR_UniquesAnd1stOne;
					// Covers fds1stOneOfDuplicates and any value not named above.
					default: return messages.DataTypeNameSSR_1stOneOfDuplicates;
				}
			}
		}

		public AppOptions()
		{
			string key = AddinManager.OptionsKey;
			// Each value falls back to its default when the registry has none; stored numbers are
			// cast to the enums without a range check.
			FindDataTypeSSR = (FindDataTypeSSR)adxRegSettings.RegGetIntValue(key, "FindDataTypeSSR", (int)FindDataTypeSSR.fdsDuplicates);
			FindDataTypeCTR = (FindDataTypeCTR)adxRegSettings.RegGetIntValue(key, "FindDataTypeCTR", (int)FindDataTypeCTR.fdCTRDuplicates);
			ProcessAction = (ProcessAction)adxRegSettings.RegGetIntValue(key, "ProcessAction", (int)ProcessAction.daColor);
			CopyOption = (CopyOption)adxRegSettings.RegGetIntValue(key, "CopyOption", (int)CopyOption.coNewWorksheet);
			CopyHeader = adxRegSettings.RegGetBoolValue(key, "CopyHeader", true);
			SkipEmptyCells = adxRegSettings.RegGetBoolValue(key, "SkipEmptyCells", true);
			IgnoreExtraSpaces = adxRegSettings.RegGetBoolValue(key, "IgnoreExtraSpaces", false);
			CaseSensitiveMatch = adxRegSettings.RegGetBoolValue(key, "CaseSensitiveMatch", false);
			// Colours are stored as OLE integers with red in the low byte: the default 255, 199,
			// 206 gives 255 + 199×256 + 206×65536 = 13551615 (0xCEC7FF).
			Color = ColorTranslator.FromOle(adxRegSettings.RegGetIntValue(key, "Color", ColorTranslator.ToOle(Color.FromArgb(255, 199, 206))));
			QuickColor = ColorTranslator.FromOle(adxRegSettings.RegGetIntValue(key, "QuickColor", ColorTranslator.ToOle(Color.FromArgb(255, 199, 206))));
			BackupChecked = adxRegSettings.RegGetBoolValue(key, "BackupChecked", true);
			BackupAction = (AutoBackupActions)adxRegSettings.RegGetIntValue(key, "BackupAction", (int)AutoBackup.DefaultAutoBackupAction);
			QuickRemove_ProcessAction = (ProcessAction)adxRegSettings.RegGetIntValue(key, "QuickRemove_ProcessAction", (int)ProcessAction.daColor);
			QuickRemove_BackupChecked = adxRegSettings.RegGetBoolValue(key, "QuickRemove_BackupChecked", true);
			QuickRemove_BackupAction = (AutoBackupActions)adxRegSettings.RegGetIntValue(key, "QuickRemove_BackupAction", (int)AutoBackup.DefaultAutoBackupAction);
		}

		public void Save()
		{
			string key = AddinManager.OptionsKey;
			// Only the current mode's find type is written, so the other mode keeps its last
			// choice.
			adxRegSettings.RegSetIntValue(key, SearchSingleRange ? "FindDataTypeSSR" : "FindDataTypeCTR", SearchSingleRange ? (int)FindDataTypeSSR : (int)FindDataTypeCTR);
			adxRegSettings.RegSetIntValue(key, "ProcessAction", (int)ProcessAction);
			adxRegSettings.RegSetIntValue(key, "CopyOption", (int)CopyOption);
			adxRegSettings.RegSetBoolValue(key, "CopyHeader", CopyHeader);
			adxRegSettings.RegSetBoolValue(key, "SkipEmptyCells", SkipEmptyCells);
			adxRegSettings.RegSetBoolValue(key, "IgnoreExtraSpaces", IgnoreExtraSpaces);
			adxRegSettings.RegSetBoolValue(key, "CaseSensitiveMatch", CaseSensitiveMatch);
			// QuickColor and the QuickRemove_ values are not written here; the quick form saves
			// them with Save_QuickRemove_Options.
			adxRegSettings.RegSetIntValue(key, "Color", ColorTranslator.ToOle(Color));
			adxRegSettings.RegSetBoolValue(key, "BackupChecked", BackupChecked);
			adxRegSettings.RegSetIntValue(key, "BackupAction", (int)BackupAction);
		}

		public void Save_QuickRemove_Options()
		{
			string key = AddinManager.OptionsKey;
			adxRegSettings.RegSetIntValue(key, "QuickRemove_ProcessAction", (int)QuickRemove_ProcessAction);
			adxRegSettings.RegSetBoolValue(key, "QuickRemove_BackupChecked", QuickRemove_BackupChecked);
			adxRegSettings.RegSetIntValue(key, "QuickRemove_BackupAction", (int)QuickRemove_BackupAction);
			adxRegSettings.RegSetIntValue(key, "QuickColor", ColorTranslator.ToOle(QuickColor));
			// These three keys have the same names as the ones in Save, so the quick form and the
			// full wizard read and overwrite the same match settings.
			adxRegSettings.RegSetBoolValue(key, "SkipEmptyCells", SkipEmptyCells);
			adxRegSettings.RegSetBoolValue(key, "IgnoreExtraSpaces", IgnoreExtraSpaces);
			adxRegSettings.RegSetBoolValue(key, "CaseSensitiveMatch", CaseSensitiveMatch);
		}
	}
}
