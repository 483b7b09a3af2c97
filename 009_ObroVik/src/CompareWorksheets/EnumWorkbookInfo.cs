using System;
using System.Collections.Generic;
using ObroVik.XL;

namespace CompareWorksheets
{
	/// <summary>
	/// The sheets of one workbook in the two-workbook compare: all of them (raw), the ones picked
	/// for the compare (prepared), and the names it shares with the other workbook.
	/// </summary>
	internal class EnumWorkbookInfo
	{
		internal List<WorkbookInfo> SheetsInfoRaw { get; private set; } = new List<WorkbookInfo>();
		internal List<WorkbookInfo> SheetsInfoPrepared { get; private set; } = new List<WorkbookInfo>();
		internal List<string> AllSheetNames { get; private set; } = new List<string>();
		internal List<string> SameSheetNames { get; private set; } = new List<string>();

		static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

		internal void AddInfo(WorkbookInfo info) => SheetsInfoRaw.Add(info);

		internal WorkbookInfo GetWorkbookInfo(string sheet) => SheetsInfoRaw.Find(x => Same(x.Sheet, sheet));

		internal WorkbookInfo GetWorkbookInfoPrepared(string workbookFullName, string sheet) =>
			SheetsInfoPrepared.Find(x => Same(x.WorkbookFullName, workbookFullName) && Same(x.Sheet, sheet));

		internal void AddInfoPrepared(WorkbookInfo info)
		{
			if (info != null && !SheetsInfoPrepared.Contains(info))
				SheetsInfoPrepared.Add(info);
		}

		internal void RemoveInfoPrepared(WorkbookInfo info) => SheetsInfoPrepared.Remove(info);

		/// <summary>The names of this workbook's sheets that the other workbook has too.</summary>
		internal void FillSheetNames(EnumWorkbookInfo other) => SameSheetNames = AllSheetNames.FindAll(x => other.AllSheetNames.Exists(y => Same(x, y)));

		internal bool IsDuplicate(string sheet) => SameSheetNames.Exists(x => Same(x, sheet));

		internal void ResetPrepared() => SheetsInfoPrepared.Clear();

		internal void Reset()
		{
			SheetsInfoRaw = new List<WorkbookInfo>();
			SheetsInfoPrepared = new List<WorkbookInfo>();
			AllSheetNames = new List<string>();
			SameSheetNames = new List<string>();
		}

		internal void Assign(EnumWorkbookInfo source)
		{
			SheetsInfoRaw = new List<WorkbookInfo>(source.SheetsInfoRaw);
			SheetsInfoPrepared = new List<WorkbookInfo>(source.SheetsInfoPrepared);
			AllSheetNames = new List<string>(source.AllSheetNames);
			SameSheetNames = new List<string>(source.SameSheetNames);
		}
	}
}
