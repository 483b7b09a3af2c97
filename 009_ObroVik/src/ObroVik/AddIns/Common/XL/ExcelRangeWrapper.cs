using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.Common.XL
{
	/// <summary>Holds a Range for a using block and releases it at the end.</summary>
	internal sealed class ExcelRangeWrapper : IDisposable
	{
		internal Range Obj;

		internal ExcelRangeWrapper(Range obj) { Obj = obj; }

		public void Dispose()
		{
			if (Obj != null && Marshal.IsComObject(Obj))
				Marshal.ReleaseComObject(Obj);
			Obj = null;
		}
	}
}
