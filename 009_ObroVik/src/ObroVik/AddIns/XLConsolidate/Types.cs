namespace ObroVik.AddIns.XLConsolidate
{
	/// <summary>What the wizard does with the selected sheets.</summary>
	public enum ConsolidationMode { ConsolidateToOneSheet, CombineToOneSheet, CopyToOneSheet, CopySheetsToOneBook, CopyToOneSheetPerBook, CopyAndGroupSameNameSheet, CopyRangeFormulasOnly, CopyOnlyFormulas, OnlyValues }

	/// <summary>How the cells are pasted.</summary>
	public enum CopyPasteMode { PasteAll, PasteValues, PasteLinks }

	/// <summary>Where the result goes.</summary>
	public enum CopyDestination { coNewWorkbook, coNewWorksheet, coExistingWorksheet }

	/// <summary>The function that consolidates the values of one cell over the sheets.</summary>
	public enum ConsolidateFunction { Sum, Count, Average, Max, Min, Product }

	internal enum ControlState { isUp = 0, isFocused = 1, isPressed = 2 }

	/// <summary>The rules one copy follows (taken from the wizard's options).</summary>
	internal class CopyRangeOption
	{
		/// <summary>Set once the add-in crashed while copying formats: formats are no longer copied.</summary>
		internal static bool AddinCrashed;
		internal ConsolidationMode DataConsolidationMode;
		internal CopyPasteMode DataCopyMode;
		internal bool CopyFormats, AbsoluteLink, AddSourceInfoColumn, SideBySideCopy;

		internal CopyRangeOption(Options options)
		{
			DataConsolidationMode = options.DataConsolidationMode;
			DataCopyMode = options.DataCopyMode;
			CopyFormats = options.CopyFormats;
			AbsoluteLink = options.AbsoluteLink;
			AddSourceInfoColumn = options.AddSourceInfoColumn;
			SideBySideCopy = options.SideBySideCopy;
		}
	}
}
