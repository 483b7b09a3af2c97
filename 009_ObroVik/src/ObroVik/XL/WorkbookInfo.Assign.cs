namespace ObroVik.XL
{
	public partial class WorkbookInfo
	{
		/// <summary>The range was chosen again since the key columns were listed.</summary>
		public bool RangeChanged { get; set; }
		/// <summary>The address that was selected when the tool started.</summary>
		public string InitialSelectionAddress { get; set; }

		public void Reset() { Assign(new WorkbookInfo()); }

		public void Assign(WorkbookInfo source)
		{
			WorkbookFullName = source.WorkbookFullName; WorkbookName = source.WorkbookName; Sheet = source.Sheet; Range = source.Range;
			RangeAspose = source.RangeAspose; RangePos = source.RangePos; RangeKeyColumnIndexes = source.RangeKeyColumnIndexes; RangeWrapper = source.RangeWrapper;
			localWorkbookFullName = source.localWorkbookFullName; InitialSelectionAddress = source.InitialSelectionAddress; RangeChanged = true;
		}
	}
}
