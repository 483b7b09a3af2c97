using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.MultiMergeTables
{
	/// <summary>The range helpers the tables and sheet infos call on their ranges and sheets.</summary>
	internal static class RangeExtensions
	{
		internal static Range GetTableRange(this Range range) { return adxRangeUtils.GetTableRange(range); }
		internal static string GetLocalAddress(this Range range, bool external) { return adxRangeUtils.GetLocalAddress(range, external); }
		/// <summary>The range a local address names on this sheet.</summary>
		internal static Range RangeByAddressLocal(this Worksheet sheet, string address)
		{
			string a = address.Substring(address.LastIndexOf('!') + 1), sep = adxExcelUtils.ExcelCultureListSeparartor;
			return sheet.Range[sep != "," ? a.Replace(sep, ",") : a];
		}
	}
}
