/*
 * Keeps the settings used by batch comparison separately from the interactive ones, with its own
 * defaults and most stored value names ending in "Batch". It shares the same key as the
 * interactive settings, and the suffix keeps the two sets from overwriting each other. The
 * construction, Clone, Assign, Load and Save flow mirrors the interactive settings class: a
 * private constructor sets defaults, and the internal constructor then loads stored values with
 * those defaults as fallbacks.
 */
using Microsoft.Win32;
using System.Drawing;

namespace CompareWorksheets
{
    internal class OptionsBatch
    {
		internal bool DontShowLimitations { get; set; }
		internal bool ShowDiffInFormulas { get; set; }
		internal bool ShowDiffInFormatting { get; set; }
		internal bool IgnoreHidden { get; set; }
		internal bool IgnoreEmpty { get; set; }
		internal MarkModes MarkMode { get; set; }
		internal StatusColor Color3 { get; set; }
		internal MakeDiffs.MatchModes DiffMode { get; set; }
		internal bool IgnoreLeadTrailSpaces { get; set; }

		/// <summary>
		/// Stored as a plain integer, defaulting to 0.
		/// </summary>
		internal int AutoSelectMasterSheetMode { get; set; }

		/// <summary>
		/// Defaults only. Unlike the interactive settings, DiffMode starts as OneToOne here instead
		/// of FirstMatch.
		/// </summary>
		private OptionsBatch(bool dummy)
		{
			DontShowLimitations = false;
			ShowDiffInFormulas = false;
			ShowDiffInFormatting = false;
			IgnoreHidden = true;
			IgnoreEmpty = false;
			MarkMode = MarkModes.BackgroundColor;
			Color3 = new StatusColor { Color = Consts.ColorExistsBoth, Label = StatusColor.Different };
			DiffMode = MakeDiffs.MatchModes.OneToOne;
			AutoSelectMasterSheetMode = 0;
			IgnoreLeadTrailSpaces = false;
		}

		internal OptionsBatch() : this(false)
		{
			Load();
		}

		/// <summary>
		/// Uses the private constructor so cloning reads nothing from storage.
		/// </summary>
		internal OptionsBatch Clone()
		{
			return new OptionsBatch(false)
			{
				DontShowLimitations = DontShowLimitations,
				ShowDiffInFormulas = ShowDiffInFormulas,
				ShowDiffInFormatting = ShowDiffInFormatting,
				IgnoreHidden = IgnoreHidden,
				IgnoreEmpty = IgnoreEmpty,
				MarkMode = MarkMode,
				Color3 = this.Color3,
				DiffMode = DiffMode,
				IgnoreLeadTrailSpaces = IgnoreLeadTrailSpaces,
				AutoSelectMasterSheetMode = AutoSelectMasterSheetMode
			};
		}

		/// <summary>
		/// Updates this instance in place so existing references to it see the new values.
		/// </summary>
		internal void Assign(OptionsBatch source)
		{
			DontShowLimitations = source.DontShowLimitations;
			ShowDiffInFormulas = source.ShowDiffInFormulas;
			ShowDiffInFormatting = source.ShowDiffInFormatting;
			IgnoreHidden = source.IgnoreHidden;
			IgnoreEmpty = source.IgnoreEmpty;
			MarkMode = source.MarkMode;
			Color3 = source.Color3;
			DiffMode = source.DiffMode;
			IgnoreLeadTrailSpaces = source.IgnoreLeadTrailSpaces;
			AutoSelectMasterSheetMode = source.AutoSelectMasterSheetMode;
		}

		/// <summary>
		/// Defaults from the private constructor act as the fallback for each read, so they must be
		/// set before this runs.
		/// </summary>
		private void Load()
		{
			DontShowLimitations = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "DontShowLimitationsBatch", this.DontShowLimitations);
			ShowDiffInFormulas = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ShowDiffInFormulasBatch", this.ShowDiffInFormulas);
			ShowDiffInFormatting = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "ShowDiffInFormattingBatch", this.ShowDiffInFormatting);
			IgnoreHidden = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "IgnoreHiddenBatch", this.IgnoreHidden);
			IgnoreEmpty = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "IgnoreEmptyColumnsBatch", this.IgnoreEmpty);
			MarkMode = (MarkModes)ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "MarkModeBatch", (int)this.MarkMode);
			// Only the ARGB integer is stored, so the Label is reset to the Different constant on
			// every load.
			Color3 = new StatusColor
			{
				Color = Color.FromArgb(ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "Color3Batch", this.Color3.Color.ToArgb())),
				Label = StatusColor.Different
			};
			IgnoreLeadTrailSpaces = ObroVik.AddIns.Common.adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "IgnoreLeadTrailSpacesBatch", IgnoreLeadTrailSpaces);
			// This value name has no "Batch" suffix, unlike the others here; Save uses the same
			// string.
			AutoSelectMasterSheetMode = ObroVik.AddIns.Common.adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "AutoSelectMasterSheetMode", AutoSelectMasterSheetMode);
		}

		/// <summary>
		/// Value names must stay identical to those in Load, or saved values are not found on the
		/// next load.
		/// </summary>
		public void Save()
		{
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "DontShowLimitationsBatch", this.DontShowLimitations);
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ShowDiffInFormulasBatch", this.ShowDiffInFormulas);
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "ShowDiffInFormattingBatch", this.ShowDiffInFormatting);
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IgnoreHiddenBatch", this.IgnoreHidden);
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IgnoreEmptyColumnsBatch", this.IgnoreEmpty);
			ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "MarkModeBatch", (int)this.MarkMode);
			ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "Color3Batch", this.Color3.Color.ToArgb());
			ObroVik.AddIns.Common.adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "IgnoreLeadTrailSpacesBatch", IgnoreLeadTrailSpaces);
			ObroVik.AddIns.Common.adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "AutoSelectMasterSheetMode", AutoSelectMasterSheetMode);
		}
	}
}
