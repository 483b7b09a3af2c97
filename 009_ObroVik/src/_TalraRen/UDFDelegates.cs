// The unmanaged signatures that UDFModule hands to the workbook add-in (abSetupFunctions), one per function.
using System.Runtime.InteropServices;

namespace _TalraRen
{
	/// <summary>
	/// These types must match the unmanaged side parameter for parameter, with StdCall and the
	/// result written through ref; a mismatch compiles and fails only at the call. Object
	/// parameters marshal as VARIANT. A delegate handed out as a function pointer must stay
	/// referenced for as long as the add-in may call it, or the collector frees it.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexSumByColorDelegate(object range, object color, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexCountByColorDelegate(object range, object color, ref object result);
	/// <summary>
	/// CountA and AvgA take skip_empty_cells before result; a bool marshals as a 4-byte BOOL by
	/// default.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexCountAByColorDelegate(object range, object color, bool skip_empty_cells, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexAvgByColorDelegate(object range, object color, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexAvgAByColorDelegate(object range, object color, bool skip_empty_cells, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexMaxByColorDelegate(object range, object color, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexMinByColorDelegate(object range, object color, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexSumByFontColorDelegate(object range, object color, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexCountByFontColorDelegate(object range, object color, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexCountAByFontColorDelegate(object range, object color, bool skip_empty_cells, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexAvgByFontColorDelegate(object range, object color, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexAvgAByFontColorDelegate(object range, object color, bool skip_empty_cells, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexMaxByFontColorDelegate(object range, object color, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexMinByFontColorDelegate(object range, object color, ref object result);
	/// <summary>
	/// The cell-colour getters take one reference and no colour argument.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexGetCellColorDelegate(object reference, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexGetCellFontColorDelegate(object reference, ref object result);
	/// <summary>
	/// Ten fixed range slots stand in for a variable argument list, which a function pointer
	/// signature cannot carry; string parameters use the attribute's default character set, since
	/// none is given.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalABGetTextDelegate(string separator, bool skipEmpty, object r1, object r2, object r3, object r4, object r5, object r6, object r7, object r8, object r9, object r10, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalABGetValueDelegate(string separator, bool skipEmpty, object r1, object r2, object r3, object r4, object r5, object r6, object r7, object r8, object r9, object r10, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexSpellNumberDelegate(object number, string currency, int letter_case, int decimal_format, bool include_zerro_cents, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexRegexMatchDelegate(object reference, string regular_expression, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexRegexRemoveDelegate(object reference, string regular_expression, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexRegexReplaceDelegate(object reference, string regular_expression, string replacement, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexRegexExtractDelegate(object reference, string regular_expression, ref object result);
	/// <summary>
	/// The types ending in 2 add an int case_sensitivity before result and are separate signatures
	/// from those without it, so each keeps its own parameter count.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexRegexMatchDelegate2(object reference, string regular_expression, int case_sensitivity, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexRegexRemoveDelegate2(object reference, string regular_expression, int case_sensitivity, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexRegexReplaceDelegate2(object reference, string regular_expression, string replacement, int case_sensitivity, ref object result);
	[UnmanagedFunctionPointer(CallingConvention.StdCall)] public delegate void ExternalIxnenexRegexExtractDelegate2(object reference, string regular_expression, int case_sensitivity, ref object result);
}
