/*
 * Exposes the add-in's stored options as typed properties. Each getter asks adxRegSettings for a
 * named value under AddinManager.OptionsKey and gets a default when nothing is stored. Each setter
 * writes straight back under the same name. The class holds no fields, so every read and write
 * goes to storage and separate instances always see the same values.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.xlSwop.Swop;

namespace ObroVik.AddIns.xlSwop
{

	/// <summary>
	///   ADX Registry Settings
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class adxRegistry
	{
		/// <summary>
		/// Each boolean option here defaults to true when no value is stored, so a fresh setup
		/// reads true until something writes false.
		/// </summary>
		public bool chFirstStart
		{
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chFirstStart", true); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chFirstStart", value); }
		}

		public bool FirstStart
		{
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", true); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", value); }
		}

		/// <summary>
		/// The constructor sets up nothing because all state lives in storage.
		/// </summary>
		public adxRegistry()
		{

		}

		public bool SwopPreserveFormatting
		{
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "SwopPreserveFormatting", true); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "SwopPreserveFormatting", value); }
		}

		public bool SwapBackupChecked
		{
			// The stored name starts lowercase, unlike the property. Renaming the string would
			// make existing values unreadable, and reads would fall back to true.
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "swapBackupChecked", true); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "swapBackupChecked", value); }
		}

		public AutoBackupActions SwapBackupAction
		{
			// The enum is stored as an int and cast back without a check. A stored number that
			// matches no AutoBackupActions member still comes back, as an unnamed enum value.
			get { return (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "swapBackupAction", (int)ObroVik.AddIns.Common.AutoBackup.DefaultAutoBackupAction); }
			set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "swapBackupAction", (int)value); }
		}

		public bool SwopAlwaysAskAboutBackup
		{
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "SwopAlwaysAskAboutBackup", true); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "SwopAlwaysAskAboutBackup", value); }
		}

		public int SwopFormulaBehaviour
		{
			// The value is a plain int that returns 4 when absent; the setter stores any int
			// unchecked.
			get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "SwopFormulaBehaviour", 4); }
			set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "SwopFormulaBehaviour", value); }
		}

		/// <summary>
		/// The Flip options copy the Swop ones under their own names, so the two actions keep
		/// independent formatting, backup, prompt and formula settings.
		/// </summary>
		public bool FlipPreserveFormatting
		{
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FlipPreserveFormatting", true); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FlipPreserveFormatting", value); }
		}

		public bool FlipBackupChecked
		{
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "flipBackupChecked", true); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "flipBackupChecked", value); }
		}

		public AutoBackupActions FlipBackupAction
		{
			get { return (AutoBackupActions)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "flipBackupAction", (int)ObroVik.AddIns.Common.AutoBackup.DefaultAutoBackupAction); }
			set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "flipBackupAction", (int)value); }
		}

		public bool FlipAlwaysAskAboutBackup
		{
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FlipAlwaysAskAboutBackup", true); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FlipAlwaysAskAboutBackup", value); }
		}

		public bool FlipAlwaysAskAboutUnmerge
		{
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FlipAlwaysAskAboutUnmerge", true); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FlipAlwaysAskAboutUnmerge", value); }
		}

		public int FlipFormulaBehaviour
		{
			get { return adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "FlipFormulaBehaviour", 4); }
			set { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "FlipFormulaBehaviour", value); }
		}

		/// <summary>
		/// Merge-same has only a backup flag and a prompt flag, with no action or formula value.
		/// </summary>
		public bool MergeSameCreateBackup
		{
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "MergeSameCreateBackup", true); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "MergeSameCreateBackup", value); }
		}

		public bool MergeSameAlwaysAskAboutBackup
		{
			get { return adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "MergeSameAlwaysAskAboutBackup", true); }
			set { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "MergeSameAlwaysAskAboutBackup", value); }
		}
	}

}
