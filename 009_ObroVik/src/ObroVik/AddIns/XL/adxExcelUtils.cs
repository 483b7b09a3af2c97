using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.NativeMethods;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XL
{
	/// <summary>
	/// Excel versions by major version number; 0 is a version the suite does not know. The tools
	/// name the same versions several ways.
	/// </summary>
	public enum ExcelVersion
	{
		Unknown = 0, Unsupported = 0, NotSupported = 0, ExcelUnknown = 0, UnknownExcelVersion = 0, ev_UNKNOWN = 0,
		adxExcelUndefined = 0, Auto = 0, ecelVersionNot = 0, OLD_OFFICE = 0, Office_NULL = 0, None = 0, Earlier = 0,
		Excel_2003_and_earlier = 0,
		Excel2000 = 9, Ver90 = 9, ExcelXP = 10, Excel2003 = 11, v11 = 11, Excel2007 = 12, adxExcel2007 = 12,
		Excel2010 = 14, adxExcel2010 = 14, ev_EXCEL2010 = 14, Excel2013 = 15, Office_2013 = 15, Excel2016 = 16
	}

	/// <summary>
	/// An error of the add-in's own; the tools tell the user its message.
	/// </summary>
	[ComVisible(false)]
	public class EAdxExcelAddinException : Exception
	{
		public EAdxExcelAddinException(string message) : base(message) { }
		public EAdxExcelAddinException(string message, Exception inner) : base(message, inner) { }
	}

	/// <summary>
	/// A warning the add-in shows to the user instead of an error.
	/// </summary>
	[ComVisible(false)]
	public class EAdxExcelAddinWarning : EAdxExcelAddinException
	{
		public EAdxExcelAddinWarning(string message) : base(message) { }
	}

	/// <summary>
	/// The user (or the add-in) stopped the work: logged, never shown.
	/// </summary>
	[ComVisible(false)]
	public class EAdxExcelAddinAbortException : EAdxExcelAddinException
	{
		public EAdxExcelAddinAbortException() : base("The operation was aborted.") { }
	}

	/// <summary>
	/// The result would not fit the sheet.
	/// </summary>
	[ComVisible(false)]
	public class EAdxExcelAddinExceedsTheLimitException : EAdxExcelAddinException
	{
		public EAdxExcelAddinExceedsTheLimitException(string message) : base(message) { }
	}

	/// <summary>
	/// Codes of the range helpers' errors.
	/// </summary>
	public enum E_EXCEPTION_CODE { LESS_THEN_TWO_CELLS2 = 3 }

	/// <summary>
	/// An error of the range helpers with its code (E_EXCEPTION_CODE); 3: the range is not a valid one.
	/// </summary>
	[ComVisible(false)]
	public class EAdxExcelUtilsException : EAdxExcelAddinException
	{
		public readonly int ErrorCode;
		public EAdxExcelUtilsException(E_EXCEPTION_CODE code, string message) : base(message) { ErrorCode = (int)code; }
	}

	/// <summary>
	/// The running Excel as the suite sees it: the application object, its version and culture.
	/// </summary>
	[ComVisible(false)]
	public class ExcelApplication : adxExcelUtils
	{
		public readonly Excel._Application excelApp;
		public readonly ExcelVersion appVersion;
		public readonly CultureInfo excelCulture;
		public readonly CultureInfo SystemStartupCulture;

		internal ExcelApplication(Excel._Application app)
		{
			excelApp = app;
			SystemStartupCulture = CultureInfo.CurrentCulture;
			int major = (int)double.Parse(app.Version.Split('.')[0], CultureInfo.InvariantCulture);
			appVersion = Enum.IsDefined(typeof(ExcelVersion), major) && major >= 12 ? (ExcelVersion)major : ExcelVersion.Unknown;
			try { excelCulture = new CultureInfo(app.LanguageSettings.get_LanguageID(Microsoft.Office.Core.MsoAppLanguageID.msoLanguageIDUI)); }
			catch (Exception) { excelCulture = SystemStartupCulture; }
		}

		public string Version { get { return excelApp.Version; } }
		public int Build { get { return excelApp.Build; } }
		public string ProductVersion { get { return excelApp.Version + "." + excelApp.Build; } }
		public string ProductServicePack { get { return string.Empty; } }
		public string ProductName { get { return "Microsoft Excel " + HelpUrlOfficeVersion; } }
		public string UserAppProductName { get { return ProductName; } }
		public bool Is64bit { get { return IntPtr.Size == 8; } }
		public bool IsMUIPack { get { return excelCulture.LCID != SystemStartupCulture.LCID; } }
		public string HelpUrlOfficeVersion
		{
			get
			{
				switch (appVersion)
				{
					case ExcelVersion.Excel2007: return "2007";
					case ExcelVersion.Excel2010: return "2010";
					case ExcelVersion.Excel2013: return "2013";
					default: return "2016";
				}
			}
		}
		public IntPtr MainWindowHandle { get { return new IntPtr(excelApp.Hwnd); } }
		public IWin32Window MainWindowWrapper { get { return new WindowWrapper(MainWindowHandle); } }

		public object ActiveSheet { get { return excelApp.ActiveSheet; } }
		public Excel.Workbook ActiveWorkbook { get { return excelApp.ActiveWorkbook; } }
		public Excel.Window ActiveWindow { get { return excelApp.ActiveWindow; } }
		public object Selection { get { return excelApp.Selection; } }
		public Excel.Workbooks Workbooks { get { return excelApp.Workbooks; } }
		public bool ScreenUpdating { get { return excelApp.ScreenUpdating; } set { excelApp.ScreenUpdating = value; } }
		public bool DisplayAlerts { get { return excelApp.DisplayAlerts; } set { excelApp.DisplayAlerts = value; } }
		public bool EnableEvents { get { return excelApp.EnableEvents; } set { excelApp.EnableEvents = value; } }
		public bool Interactive { get { return excelApp.Interactive; } set { excelApp.Interactive = value; } }
		public object StatusBar { get { return excelApp.StatusBar; } set { excelApp.StatusBar = value; } }
		public Excel.XlReferenceStyle ReferenceStyle { get { return excelApp.ReferenceStyle; } set { excelApp.ReferenceStyle = value; } }
		public Excel.XlCalculation Calculation { get { return excelApp.Calculation; } set { excelApp.Calculation = value; } }
		public object CutCopyMode { get { return excelApp.CutCopyMode; } set { excelApp.CutCopyMode = value; } }
		public bool ClipboardWindowVisible { get; set; }
		public Excel.WorksheetFunction WorksheetFunction { get { return excelApp.WorksheetFunction; } }
		public Excel.XlMousePointer Cursor { get { return excelApp.Cursor; } set { excelApp.Cursor = value; } }

		public Excel.Range Intersect(Excel.Range a, Excel.Range b) { return excelApp.Intersect(a, b); }
		public Excel.Range Union(Excel.Range a, Excel.Range b) { return excelApp.Union(a, b); }
		public object ConvertFormulaLocal(object formula, Excel.XlReferenceStyle from, object to = null, object toAbsolute = null, object relativeTo = null)
		{
			return excelApp.ConvertFormula(formula, from, to ?? Type.Missing, toAbsolute ?? Type.Missing, relativeTo ?? Type.Missing);
		}
		public object InputBox(string prompt, object title = null, object defaultValue = null, object left = null, object top = null, object helpFile = null, object helpContextID = null, object type = null)
		{
			return excelApp.InputBox(prompt, title ?? Type.Missing, defaultValue ?? Type.Missing, left ?? Type.Missing, top ?? Type.Missing,
				helpFile ?? Type.Missing, helpContextID ?? Type.Missing, type ?? Type.Missing);
		}

		/// <summary>
		/// A cell value as text: empty for no value, TRUE/FALSE for logicals, numbers and dates in Excel's culture.
		/// </summary>
		public string ConvertToString(object value)
		{
			if (value == null || value is DBNull) return string.Empty;
			if (value is bool) return (bool)value ? "TRUE" : "FALSE";
			IFormattable f = value as IFormattable;
			return f != null ? f.ToString(null, excelCulture) : value.ToString();
		}

		public string GetExcelShortDateFormat() { return excelCulture.DateTimeFormat.ShortDatePattern; }
	}

	/// <summary>
	/// The suite's hold on Excel: the application set at start and the helpers on it.
	/// </summary>
	[ComVisible(false)]
	public partial class adxExcelUtils
	{
		protected adxExcelUtils() { }

		public static ExcelApplication Application { get; private set; }
		public static object Module { get; private set; }
		public static object Logger { get; private set; }
		public static readonly CultureInfo EnUsCulture = new CultureInfo("en-US");

		public static void Initialize(Excel._Application app, object module, object logger)
		{
			Application = app == null ? null : new ExcelApplication(app);
			Module = module;
			Logger = logger;
		}

		public static string RegionalSettingsListSeparator { get { return Application.SystemStartupCulture.TextInfo.ListSeparator; } }
		public static string ExcelCultureListSeparartor { get { return Application.excelCulture.TextInfo.ListSeparator; } }
		public static string WindowsRegionListSeparatorUsedForLocalizedFormulas { get { return CultureInfo.CurrentCulture.TextInfo.ListSeparator; } }

		public static object Evaluate(string formula) { return Application.excelApp.Evaluate(formula); }

		public static void ReleaseMemory()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}

		public static IntPtr GetActiveWindowHandle(Excel._Application app)
		{
			Excel.Window w = app.ActiveWindow;
			return w != null ? new IntPtr(w.Hwnd) : new IntPtr(app.Hwnd);
		}

		public static int WorkbooksCount() { return Application.excelApp.Workbooks.Count; }

		public static Excel._Workbook GetWorkbook(string name)
		{
			foreach (Excel._Workbook wb in Application.excelApp.Workbooks)
				if (string.Equals(wb.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(wb.FullName, name, StringComparison.OrdinalIgnoreCase))
					return wb;
			return null;
		}

		public static bool IsWorkbookOpen(string name, bool fullName)
		{
			foreach (Excel._Workbook wb in Application.excelApp.Workbooks)
				if (string.Equals(fullName ? wb.FullName : wb.Name, name, StringComparison.OrdinalIgnoreCase))
					return true;
			return false;
		}

		/// <summary>
		/// Runs action with Excel's events off and turns them back on after it.
		/// </summary>
		public static void RunWithDisabledEvents(Action action)
		{
			bool events = Application.excelApp.EnableEvents;
			Application.excelApp.EnableEvents = false;
			try { action(); }
			finally { Application.excelApp.EnableEvents = events; }
		}

		/// <summary>
		/// Makes the active Excel window the owner of the form, so it stays above Excel.
		/// </summary>
		public static void ChangeFormOwner(Form form)
		{
			WinAPI.SetWindowLongCheckUnicode(form.Handle, WinAPI.GWL_HWNDPARENT, GetActiveWindowHandle(Application.excelApp));
		}

		public static void ResetFormOwner(Form form)
		{
			WinAPI.SetWindowLongCheckUnicode(form.Handle, WinAPI.GWL_HWNDPARENT, IntPtr.Zero);
		}

		/// <summary>
		/// The prefix of a backup sheet's name: the copy is named after the sheet it keeps.
		/// </summary>
		public const string BackupPrefix = "Backup ";

		internal static string BackupName(Excel.Sheets sheets, string name)
		{
			string baseName = BackupPrefix + name;
			if (baseName.Length > 31) baseName = baseName.Substring(0, 31);
			string result = baseName;
			for (int i = 2; SheetExists(sheets, result); i++)
			{
				string suffix = " (" + i + ")";
				result = (baseName.Length + suffix.Length > 31 ? baseName.Substring(0, 31 - suffix.Length) : baseName) + suffix;
			}
			return result;
		}

		static bool SheetExists(Excel.Sheets sheets, string name)
		{
			foreach (object s in sheets)
				if (string.Equals(((Excel._Worksheet)s).Name, name, StringComparison.OrdinalIgnoreCase)) return true;
			return false;
		}

		/// <summary>
		/// Copies the sheet after itself as a backup named after it (in a new workbook when its own
		/// workbook's structure is protected) and hands the copy to callback. False when the copy fails.
		/// </summary>
		public static bool BackupWorksheet(Excel._Worksheet sheet, bool selectOriginal, Func<object, bool, bool> callback)
		{
			Excel._Workbook book = (Excel._Workbook)sheet.Parent;
			bool newBook = book.ProtectStructure;
			try
			{
				Excel._Worksheet copy;
				if (newBook)
				{
					Excel._Workbook target = Application.excelApp.Workbooks.Add(Type.Missing);
					sheet.Copy(target.Sheets[1], Type.Missing);
					copy = (Excel._Worksheet)target.Sheets[1];
				}
				else
				{
					sheet.Copy(Type.Missing, sheet);
					copy = (Excel._Worksheet)book.Sheets[sheet.Index + 1];
				}
				copy.Name = BackupName(copy.Parent is Excel._Workbook ? ((Excel._Workbook)copy.Parent).Worksheets : book.Worksheets, sheet.Name);
				if (selectOriginal) sheet.Activate();
				if (callback != null) callback(copy, newBook);
				return true;
			}
			catch (COMException)
			{
				return false;
			}
		}

		public static bool BackupWorksheet(Excel._Worksheet sheet, string productName, object icon, out string backupSheetName)
		{
			return BackupWorksheet(sheet, productName, icon, true, out backupSheetName);
		}

		/// <summary>
		/// Deletes the backup sheets of the active workbook.
		/// </summary>
		public static void RemoveBackupWorksheets(object icon, string productName)
		{
			Excel._Workbook book = Application.excelApp.ActiveWorkbook;
			if (book == null) return;
			System.Collections.Generic.List<Excel._Worksheet> found = new System.Collections.Generic.List<Excel._Worksheet>();
			foreach (object s in book.Worksheets)
				if (((Excel._Worksheet)s).Name.StartsWith(BackupPrefix, StringComparison.Ordinal)) found.Add((Excel._Worksheet)s);
			if (found.Count == 0) return;
			bool alerts = Application.excelApp.DisplayAlerts;
			Application.excelApp.DisplayAlerts = false;
			try { foreach (Excel._Worksheet s in found) s.Delete(); }
			finally { Application.excelApp.DisplayAlerts = alerts; }
		}
	}
}
