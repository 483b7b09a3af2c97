using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.FindAndReplace
{
	/// <summary>The Office versions the panel compares Excel's version with.</summary>
	internal static class OfficeVersion
	{
		internal const ExcelVersion Office2010 = ExcelVersion.Excel2010;
	}

	/// <summary>A list the panel keeps tree nodes in while the tree is rebuilt.</summary>
	internal class ExtendedList<T> : System.Collections.Generic.List<T> { }
}
