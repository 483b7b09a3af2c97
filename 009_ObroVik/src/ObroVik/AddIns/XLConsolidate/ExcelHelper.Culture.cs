/*
 * Forwards calls to shared helpers in Common and to the XL range utilities under this tool's own
 * names. It also reads a COM property by reflection.
 */
namespace ObroVik.AddIns.XLConsolidate
{
	internal partial class ExcelHelper
	{
		internal static void SetCurrentCultureToExcelCulture() { Common.ExcelHelper.SetCurrentCultureToExcelCulture(); }
	}

	/// <summary>Late-bound reads of COM properties.</summary>
	internal static class Extensions
	{
		/// <summary>The property's value, or null when the object has no such property.</summary>
		internal static object GetPropertyA(object target, string name, System.Reflection.BindingFlags flags)
		{
			// The caller's flags are used with Public added. Any exception, whether a missing
			// member or one thrown by the getter, gives null, so null cannot tell a missing
			// property from a null value.
			try { return target.GetType().InvokeMember(name, flags | System.Reflection.BindingFlags.Public, null, target, null); }
			catch (System.Exception) { return null; }
		}
	}

	internal static class Utils
	{
		internal static int GetDPISize(int size) { return Common.DPIUtils.GetSizeFromDpiInt(size); }
	}
}

namespace ObroVik.AddIns.XLConsolidate
{
	/// <summary>The library's range rules as extension methods of Range.</summary>
	internal static class RangeExtensions
	{
		/// <summary>
		/// Each method passes the range and arguments to adxRangeUtils unchanged and returns its
		/// answer as is.
		/// </summary>
		internal static bool IsSingleCellRange(this Microsoft.Office.Interop.Excel.Range range) { return XL.adxRangeUtils.IsSingleCellRange(range); }
		internal static bool RangeHasData(this Microsoft.Office.Interop.Excel.Range range) { return XL.adxRangeUtils.RangeHasData(range); }
		internal static Microsoft.Office.Interop.Excel.Range RangeOffset(this Microsoft.Office.Interop.Excel.Range range, int rows, int columns, bool resize) { return XL.adxRangeUtils.RangeOffset(range, rows, columns, resize); }
	}
}
