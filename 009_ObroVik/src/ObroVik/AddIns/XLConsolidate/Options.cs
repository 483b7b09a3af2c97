using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLConsolidate
{
	/// <summary>The wizard's choices for one run.</summary>
	internal class Options
	{
		internal ConsolidationMode DataConsolidationMode, DataCopySeveralMode = ConsolidationMode.CopyToOneSheet;
		internal CopyPasteMode DataCopyMode = CopyPasteMode.PasteAll;
		internal CopyDestination Destination = CopyDestination.coNewWorkbook, DestinationPlace = CopyDestination.coNewWorkbook;
		internal string DestinationTopLeftCellShortAddress = "A1", CustomDestinationTopLeftCellFullAddress;
		internal bool CopyFormats = true, CopyOnlyMatchingColumns, AbsoluteLink, AddSourceInfoColumn, SideBySideCopy;
		/// <summary>Consolidate: the function, and whether labels in the top row / left column match the data (else by position).</summary>
		internal ConsolidateFunction Function = ConsolidateFunction.Sum;
		internal bool UseTopRowLabels, UseLeftColumnLabels;
	}

	/// <summary>Options kept for the session only.</summary>
	internal class LocalOptions
	{
		internal Range savedSelectedRange;
	}

	/// <summary>Options that stay between runs.</summary>
	internal class AppOptions
	{
		internal static readonly AppOptions Instance = new AppOptions();
		internal bool EnableSelectColumns;
	}
}
