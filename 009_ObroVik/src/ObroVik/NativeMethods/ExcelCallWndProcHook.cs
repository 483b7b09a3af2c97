using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.NativeMethods
{
	/// <summary>
	/// Tells when a workbook window of Excel is gone (Excel has no event after a close): a WH_CALLWNDPROC hook
	/// watches WM_MDIDESTROY sent to the workbook area. Where no window hook can be set (no user32), the
	/// application's WorkbookBeforeClose is watched and WorkbookClose follows once the book has left Workbooks.
	/// </summary>
	[ComVisible(false)]
	public class ExcelCallWndProcHook : IDisposable
	{
		const int WM_MDIDESTROY = 0x0221;
		CallWndProcHook hook;
		Excel.AppEvents_Event app;
		public event Action<object> WorkbookClose;

		/// <param name="singleDocument">Excel 2013 and later (one top window per workbook); their workbook windows still get WM_MDIDESTROY.</param>
		public ExcelCallWndProcHook(bool singleDocument)
		{
			try
			{
				hook = new CallWndProcHook();
				hook.OnMessage += m =>
				{
					if (m.Msg == WM_MDIDESTROY) Raise(null);
					return IntPtr.Zero;
				};
			}
			catch (Exception x) when (x is DllNotFoundException || x is EntryPointNotFoundException)
			{
				hook = null;
				app = adxExcelUtils.Application.excelApp as Excel.AppEvents_Event;
				if (app != null) app.WorkbookBeforeClose += onBeforeClose;
			}
		}

		void onBeforeClose(Excel.Workbook wb, ref bool cancel)
		{
			if (cancel) return;
			EventHandler idle = null;
			idle = (s, e) =>
			{
				Application.Idle -= idle;
				foreach (Excel.Workbook b in adxExcelUtils.Application.excelApp.Workbooks) if (b == wb) return;
				Raise(wb);
			};
			Application.Idle += idle;
		}

		void Raise(object wb) { if (WorkbookClose != null) WorkbookClose(wb); }

		public void Dispose()
		{
			if (hook != null) hook.Dispose();
			if (app != null) app.WorkbookBeforeClose -= onBeforeClose;
			hook = null; app = null;
		}
	}
}
