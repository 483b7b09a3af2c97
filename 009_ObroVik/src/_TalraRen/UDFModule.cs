/*
 * Exposes worksheet functions to Excel by handing native function pointers to a macro workbook,
 * and implements those functions in managed code. SetupFunctions must run first: it runs
 * abTestConnection, then wraps each worksheet method in a delegate and pins it with a GCHandle. It
 * then passes the pointers, plus the address of a 4-byte unmanaged status block, to
 * abSetupFunctions; RemoveFunctions later updates that status and frees the handles. The colour
 * functions call back into the IxnenexSuite.abGetByColor macro, while the text joining, number
 * spelling and regex functions read Range objects directly and share a single-cell address check
 * and a cache of Regex objects. Each worksheet method writes its answer to a trailing ref result
 * parameter, and failures mostly become Excel error values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.NumberToWords;
using System.Text.RegularExpressions;
using ObroVik.AddIns;
using ObroVik.AddIns.Common;

namespace _TalraRen
{
	/// <summary>
	/// COM-visible component identified by this Guid and ProgId; its static registration hooks hand
	/// the type to UDFRegistration when the assembly is registered or unregistered for COM.
	/// </summary>
	[System.Runtime.InteropServices.Guid("F10F31CD-AFE8-4B9E-B3A8-9C05FE18AB02")]
	[System.Runtime.InteropServices.ProgId("IxnenexUDF")]
	public class UDFModule : System.ComponentModel.Component
	{
		#region " Fields "
		/// <summary>
		/// Excel application used for every Run call to the macro workbook; only the constructor
		/// taking an _Application sets it, so instances made by the other constructors return from
		/// SetupFunctions at once.
		/// </summary>
		private Microsoft.Office.Interop.Excel._Application excelApp;
		/// <summary>
		/// Address of the 4-byte unmanaged block that SetupFunctions allocates and passes to
		/// abSetupFunctions, so the macro and this class read and write the same integer: 2 right
		/// after allocation, 4 once the macro returns 1, and 8 from RemoveFunctions.
		/// </summary>
		public IntPtr functionsStatus;
		/// <summary>
		/// One GCHandle per exported delegate; while allocated, it keeps its delegate reachable, so
		/// the function pointer given to the macro stays valid. A field that was never set holds
		/// the default struct, whose IsAllocated is false.
		/// </summary>
		public System.Runtime.InteropServices.GCHandle externalIxnenexSumByColorDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexCountByColorDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexCountAByColorDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexAvgByColorDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexAvgAByColorDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexMaxByColorDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexMinByColorDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexSumByFontColorDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexCountByFontColorDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexCountAByFontColorDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexAvgByFontColorDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexAvgAByFontColorDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexMaxByFontColorDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexMinByFontColorDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexGetCellColorDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexGetCellFontColorDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalABGetTextDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalABGetValueDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexSpellNumberDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexRegexMatchDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexRegexRemoveDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexRegexReplaceDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexRegexExtractDelegateHandle;
		public System.Runtime.InteropServices.GCHandle externalIxnenexRegexMatchDelegateHandle2;
		public System.Runtime.InteropServices.GCHandle externalIxnenexRegexRemoveDelegateHandle2;
		public System.Runtime.InteropServices.GCHandle externalIxnenexRegexReplaceDelegateHandle2;
		public System.Runtime.InteropServices.GCHandle externalIxnenexRegexExtractDelegateHandle2;
		/// <summary>
		/// Each delegate is created in SetupFunctions around the worksheet method of the matching
		/// name and is also held by the matching GCHandle field.
		/// </summary>
		private ExternalIxnenexSumByColorDelegate externalIxnenexSumByColorDelegate;
		private ExternalIxnenexCountByColorDelegate externalIxnenexCountByColorDelegate;
		private ExternalIxnenexCountAByColorDelegate externalIxnenexCountAByColorDelegate;
		private ExternalIxnenexAvgByColorDelegate externalIxnenexAvgByColorDelegate;
		private ExternalIxnenexAvgAByColorDelegate externalIxnenexAvgAByColorDelegate;
		private ExternalIxnenexMaxByColorDelegate externalIxnenexMaxByColorDelegate;
		private ExternalIxnenexMinByColorDelegate externalIxnenexMinByColorDelegate;
		private ExternalIxnenexSumByFontColorDelegate externalIxnenexSumByFontColorDelegate;
		private ExternalIxnenexCountByFontColorDelegate externalIxnenexCountByFontColorDelegate;
		private ExternalIxnenexCountAByFontColorDelegate externalIxnenexCountAByFontColorDelegate;
		private ExternalIxnenexAvgByFontColorDelegate externalIxnenexAvgByFontColorDelegate;
		private ExternalIxnenexAvgAByFontColorDelegate externalIxnenexAvgAByFontColorDelegate;
		private ExternalIxnenexMaxByFontColorDelegate externalIxnenexMaxByFontColorDelegate;
		private ExternalIxnenexMinByFontColorDelegate externalIxnenexMinByFontColorDelegate;
		private ExternalIxnenexGetCellColorDelegate externalIxnenexGetCellColorDelegate;
		private ExternalIxnenexGetCellFontColorDelegate externalIxnenexGetCellFontColorDelegate;
		private ExternalABGetTextDelegate externalABGetTextDelegate;
		private ExternalABGetValueDelegate externalABGetValueDelegate;
		private ExternalIxnenexSpellNumberDelegate externalIxnenexSpellNumberDelegate;
		private ExternalIxnenexRegexMatchDelegate externalIxnenexRegexMatchDelegate;
		private ExternalIxnenexRegexRemoveDelegate externalIxnenexRegexRemoveDelegate;
		private ExternalIxnenexRegexReplaceDelegate externalIxnenexRegexReplaceDelegate;
		private ExternalIxnenexRegexExtractDelegate externalIxnenexRegexExtractDelegate;
		private ExternalIxnenexRegexMatchDelegate2 externalIxnenexRegexMatchDelegate2;
		private ExternalIxnenexRegexRemoveDelegate2 externalIxnenexRegexRemoveDelegate2;
		private ExternalIxnenexRegexReplaceDelegate2 externalIxnenexRegexReplaceDelegate2;
		private ExternalIxnenexRegexExtractDelegate2 externalIxnenexRegexExtractDelegate2;
		/// <summary>
		/// Container created by InitializeComponent and disposed by Dispose.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Result given by the colour functions whenever running the macro or converting its result
		/// throws, which shows as #NAME? in the cell.
		/// </summary>
		private ADXxlCVError defaultXLAMUnavailableError = ADXxlCVError.CvName;
		#endregion
		
		#region Cell value limit

		/// <summary>
		/// 32767 is the most characters an Excel cell can hold; abGetText and abGetValue cut their
		/// joined output so it stays under this count.
		/// </summary>
		internal int xlCellCharLimit = 32767;
		/// <summary>
		/// Regex objects built by getRegex, keyed by the pattern text with 'True' or 'False'
		/// appended for the ignore-case flag; entries are only added, so each distinct pattern and
		/// flag pair is parsed once per instance.
		/// </summary>
		private Dictionary<string, Regex> regexCache = new Dictionary<string, Regex>();
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Leaves excelApp null, so SetupFunctions does nothing for an instance made this way.
		/// </summary>
		public UDFModule() : base()
		{
			//This call is required by the Component Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Adds this component to the given container, which disposes it along with the container;
		/// excelApp stays null here as well.
		/// </summary>
		public UDFModule(System.ComponentModel.IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// The constructor used when functions are to be exported: it stores the application that
		/// SetupFunctions and every macro call depend on.
		/// </summary>
		public UDFModule(Microsoft.Office.Interop.Excel._Application ExcelApp)
		{
			Logger.AddMessage("@@@UDFModule");
			excelApp = ExcelApp;
			InitializeComponent();
		}

		/// <summary>
		/// Called when the assembly is registered for COM; it registers typeof(UDFModule) rather
		/// than the Type it receives, passing two true flags to UDFRegistration.Register.
		/// </summary>
		[System.Runtime.InteropServices.ComRegisterFunction()]
		public static void AddinRegister(Type t)
		{
			Logger.AddMessage("@@@ Ixnenex UDFModule.AddinRegister");
			UDFRegistration.Register(typeof(UDFModule), true, true);
		}

		/// <summary>
		/// Unregistration counterpart, passing the same type and flags to
		/// UDFRegistration.Unregister.
		/// </summary>
		[System.Runtime.InteropServices.ComUnregisterFunction()]
		public static void AddinUnregister(Type t)
		{
			Logger.AddMessage("@@@ Ixnenex UDFModule.Unregister");
			UDFRegistration.Unregister(typeof(UDFModule), true, true);
		}

	#endregion

		/// <summary>
		/// Exports the worksheet functions to the macro workbook. The status block is created and
		/// set to 2 before anything else, and the connection test must return exactly 'OK'. Every
		/// delegate is pinned before its pointer is taken, because a pointer from
		/// GetFunctionPointerForDelegate works only while its delegate is alive. Any exception is
		/// logged and leaves the status at its last written value. Inside this method, the Logger
		/// parameter hides the static Logger property.
		/// </summary>
		public void SetupFunctions(ObroVik.AddIns.Common.Logger Logger)
		{
			adxUtils.WriteLine("@@@SetupFunctions");
			if (excelApp == null) return;
			try
			{
				// Four bytes hold one Int32; allocating it outside the managed heap lets its
				// address be handed to the macro and stay fixed.
				functionsStatus = System.Runtime.InteropServices.Marshal.AllocHGlobal(4);
				// Mark UDF as no available by  default 
				System.Runtime.InteropServices.Marshal.WriteInt32(this.functionsStatus, 2);
				adxUtils.WriteLine("@@@functionsStatus: " + functionsStatus.ToString());
				// Reads the value back only to log it; right after the write above it is 2.
				int tempint = System.Runtime.InteropServices.Marshal.ReadInt32(functionsStatus);
				adxUtils.WriteLine("@@@functionsStatus: " + tempint.ToString());

				adxUtils.WriteLine("@@@SetupFunctions before abTestConnection");
				// abTestConnection is run by name. Its result is compared as a string, so anything
				// but the exact text 'OK' skips export and leaves the status at 2. A null result
				// becomes an empty string through Convert.ToString and is skipped the same way.
				string strTestConnectionResult = Convert.ToString(excelApp.Run("abTestConnection"));
				adxUtils.WriteLine("@@@SetupFunctions after abTestConnection");

				if (strTestConnectionResult == "OK")
				{
					adxUtils.WriteLine("@@@SetupFunctions abTestConnection=OK");
					// Each function goes through the same three steps: create the delegate,
					// allocate a GCHandle so the garbage collector keeps it after this method
					// returns, then take its unmanaged address for the argument array below.
					externalIxnenexSumByColorDelegate = new ExternalIxnenexSumByColorDelegate(IxnenexSumByColor);
					externalIxnenexSumByColorDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexSumByColorDelegate);
					// The returned address calls into the delegate, and so into the method on this
					// instance, whenever the macro invokes it.
					System.IntPtr IxnenexSumByColorExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexSumByColorDelegate);
					externalIxnenexCountByColorDelegate = new ExternalIxnenexCountByColorDelegate(IxnenexCountByColor);
					externalIxnenexCountByColorDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexCountByColorDelegate);
					System.IntPtr IxnenexCountByColorExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexCountByColorDelegate);
					externalIxnenexCountAByColorDelegate = new ExternalIxnenexCountAByColorDelegate(IxnenexCountAByColor);
					externalIxnenexCountAByColorDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexCountAByColorDelegate);
					System.IntPtr IxnenexCountAByColorExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexCountAByColorDelegate);
					externalIxnenexAvgByColorDelegate = new ExternalIxnenexAvgByColorDelegate(IxnenexAvgByColor);
					externalIxnenexAvgByColorDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexAvgByColorDelegate);
					System.IntPtr IxnenexAvgByColorExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexAvgByColorDelegate);
					externalIxnenexAvgAByColorDelegate = new ExternalIxnenexAvgAByColorDelegate(IxnenexAvgAByColor);
					externalIxnenexAvgAByColorDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexAvgAByColorDelegate);
					System.IntPtr IxnenexAvgAByColorExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexAvgAByColorDelegate);
					externalIxnenexMaxByColorDelegate = new ExternalIxnenexMaxByColorDelegate(IxnenexMaxByColor);
					externalIxnenexMaxByColorDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexMaxByColorDelegate);
					System.IntPtr IxnenexMaxByColorExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexMaxByColorDelegate);
					externalIxnenexMinByColorDelegate = new ExternalIxnenexMinByColorDelegate(IxnenexMinByColor);
					externalIxnenexMinByColorDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexMinByColorDelegate);
					System.IntPtr IxnenexMinByColorExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexMinByColorDelegate);
					externalIxnenexSumByFontColorDelegate = new ExternalIxnenexSumByFontColorDelegate(IxnenexSumByFontColor);
					externalIxnenexSumByFontColorDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexSumByFontColorDelegate);
					System.IntPtr IxnenexSumByFontColorExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexSumByFontColorDelegate);
					externalIxnenexCountByFontColorDelegate = new ExternalIxnenexCountByFontColorDelegate(IxnenexCountByFontColor);
					externalIxnenexCountByFontColorDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexCountByFontColorDelegate);
					System.IntPtr IxnenexCountByFontColorExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexCountByFontColorDelegate);
					externalIxnenexCountAByFontColorDelegate = new ExternalIxnenexCountAByFontColorDelegate(IxnenexCountAByFontColor);
					externalIxnenexCountAByFontColorDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexCountAByFontColorDelegate);
					System.IntPtr IxnenexCountAByFontColorExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexCountAByFontColorDelegate);
					externalIxnenexAvgByFontColorDelegate = new ExternalIxnenexAvgByFontColorDelegate(IxnenexAvgByFontColor);
					externalIxnenexAvgByFontColorDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexAvgByFontColorDelegate);
					System.IntPtr IxnenexAvgByFontColorExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexAvgByFontColorDelegate);
					externalIxnenexAvgAByFontColorDelegate = new ExternalIxnenexAvgAByFontColorDelegate(IxnenexAvgAByFontColor);
					externalIxnenexAvgAByFontColorDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexAvgAByFontColorDelegate);
					System.IntPtr IxnenexAvgAByFontColorExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexAvgAByFontColorDelegate);
					externalIxnenexMaxByFontColorDelegate = new ExternalIxnenexMaxByFontColorDelegate(IxnenexMaxByFontColor);
					externalIxnenexMaxByFontColorDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexMaxByFontColorDelegate);
					System.IntPtr IxnenexMaxByFontColorExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexMaxByFontColorDelegate);
					externalIxnenexMinByFontColorDelegate = new ExternalIxnenexMinByFontColorDelegate(IxnenexMinByFontColor);
					externalIxnenexMinByFontColorDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexMinByFontColorDelegate);
					System.IntPtr IxnenexMinByFontColorExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexMinByFontColorDelegate);
					externalIxnenexGetCellColorDelegate = new ExternalIxnenexGetCellColorDelegate(IxnenexGetCellColor);
					externalIxnenexGetCellColorDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexGetCellColorDelegate);
					System.IntPtr IxnenexGetCellColorExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexGetCellColorDelegate);
					externalIxnenexGetCellFontColorDelegate = new ExternalIxnenexGetCellFontColorDelegate(IxnenexGetCellFontColor);
					externalIxnenexGetCellFontColorDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexGetCellFontColorDelegate);
					System.IntPtr IxnenexGetCellFontColorExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexGetCellFontColorDelegate);
					externalABGetTextDelegate = new ExternalABGetTextDelegate(abGetText);
					externalABGetTextDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalABGetTextDelegate);
					System.IntPtr ABGetTextExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalABGetTextDelegate);
					externalABGetValueDelegate = new ExternalABGetValueDelegate(abGetValue);
					externalABGetValueDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalABGetValueDelegate);
					System.IntPtr ABGetValueExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalABGetValueDelegate);
					externalIxnenexSpellNumberDelegate = new ExternalIxnenexSpellNumberDelegate(IxnenexSpellNumber);
					externalIxnenexSpellNumberDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexSpellNumberDelegate);
					System.IntPtr IxnenexSpellNumberExAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexSpellNumberDelegate);
					externalIxnenexRegexMatchDelegate = new ExternalIxnenexRegexMatchDelegate(IxnenexRegexMatch);
					externalIxnenexRegexMatchDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexRegexMatchDelegate);
					System.IntPtr ExternalIxnenexRegexMatchAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexRegexMatchDelegate);
					externalIxnenexRegexRemoveDelegate = new ExternalIxnenexRegexRemoveDelegate(IxnenexRegexRemove);
					externalIxnenexRegexRemoveDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexRegexRemoveDelegate);
					System.IntPtr ExternalIxnenexRegexRemoveAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexRegexRemoveDelegate);
					externalIxnenexRegexReplaceDelegate = new ExternalIxnenexRegexReplaceDelegate(IxnenexRegexReplace);
					externalIxnenexRegexReplaceDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexRegexReplaceDelegate);
					System.IntPtr ExternalIxnenexRegexReplaceAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexRegexReplaceDelegate);
					externalIxnenexRegexExtractDelegate = new ExternalIxnenexRegexExtractDelegate(IxnenexRegexExtract);
					externalIxnenexRegexExtractDelegateHandle = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexRegexExtractDelegate);
					System.IntPtr ExternalIxnenexRegexExtractAddr = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexRegexExtractDelegate);
					externalIxnenexRegexMatchDelegate2 = new ExternalIxnenexRegexMatchDelegate2(IxnenexRegexMatch2);
					externalIxnenexRegexMatchDelegateHandle2 = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexRegexMatchDelegate2);
					System.IntPtr ExternalIxnenexRegexMatchAddr2 = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexRegexMatchDelegate2);
					externalIxnenexRegexRemoveDelegate2 = new ExternalIxnenexRegexRemoveDelegate2(IxnenexRegexRemove2);
					externalIxnenexRegexRemoveDelegateHandle2 = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexRegexRemoveDelegate2);
					System.IntPtr ExternalIxnenexRegexRemoveAddr2 = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexRegexRemoveDelegate2);
					externalIxnenexRegexReplaceDelegate2 = new ExternalIxnenexRegexReplaceDelegate2(IxnenexRegexReplace2);
					externalIxnenexRegexReplaceDelegateHandle2 = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexRegexReplaceDelegate2);
					System.IntPtr ExternalIxnenexRegexReplaceAddr2 = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexRegexReplaceDelegate2);
					externalIxnenexRegexExtractDelegate2 = new ExternalIxnenexRegexExtractDelegate2(IxnenexRegexExtract2);
					externalIxnenexRegexExtractDelegateHandle2 = System.Runtime.InteropServices.GCHandle.Alloc(externalIxnenexRegexExtractDelegate2);
					System.IntPtr ExternalIxnenexRegexExtractAddr2 = System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(externalIxnenexRegexExtractDelegate2);
					int retVal;
					// The array order must match what abSetupFunctions expects: seven fill-colour
					// functions, seven font-colour functions, the two cell-colour readers, the two
					// text joiners, the number speller, four regex functions and their four
					// case-option variants (27 addresses), then the status pointer. A result that
					// Convert.ToInt32 cannot convert throws into the catch with the status still
					// 2.
					retVal = Convert.ToInt32(excelApp.Run("abSetupFunctions", new object[] {
						IxnenexSumByColorExAddr,
						IxnenexCountByColorExAddr,
						IxnenexCountAByColorExAddr,
						IxnenexAvgByColorExAddr,
						IxnenexAvgAByColorExAddr,
						IxnenexMaxByColorExAddr,
						IxnenexMinByColorExAddr,
						IxnenexSumByFontColorExAddr,
						IxnenexCountByFontColorExAddr,
						IxnenexCountAByFontColorExAddr,
						IxnenexAvgByFontColorExAddr,
						IxnenexAvgAByFontColorExAddr,
						IxnenexMaxByFontColorExAddr,
						IxnenexMinByFontColorExAddr,
						IxnenexGetCellColorExAddr,
						IxnenexGetCellFontColorExAddr,
						ABGetTextExAddr,
						ABGetValueExAddr,
						IxnenexSpellNumberExAddr,
						ExternalIxnenexRegexMatchAddr,
						ExternalIxnenexRegexRemoveAddr,
						ExternalIxnenexRegexReplaceAddr,
						ExternalIxnenexRegexExtractAddr,
						ExternalIxnenexRegexMatchAddr2,
						ExternalIxnenexRegexRemoveAddr2,
						ExternalIxnenexRegexReplaceAddr2,
						ExternalIxnenexRegexExtractAddr2,
						functionsStatus }));
					adxUtils.WriteLine("@@@ SetupFunctions.result: " + retVal.ToString());
					// Only a return of exactly 1 switches the status to 4; any other value keeps
					// 2, though the delegates stay pinned either way.
					if (retVal == 1)
						// Mark as available
						System.Runtime.InteropServices.Marshal.WriteInt32(this.functionsStatus, 4);
				}
			}
			catch (System.Exception e)
			{
				// Errors from either Run call, the conversions or the allocations end here and are
				// not rethrown, so callers learn of a failed setup only through the status value.
				Logger.AddMessage("Ixnenex UDF SetupFunctions error: " + e.Message);
				adxUtils.WriteLine("@@@ SetupFunctions.Ixnenex UDF SetupFunctions error: " + e.Message);				
			}
			finally
			{
				// Runs on every path, including the error path; it logs the pointer itself, not
				// the integer stored at it.
				adxUtils.WriteLine("@@@ SetupFunctions.functionsStatus: " + functionsStatus);
			}
		}

		/// <summary>
		/// Writes 8 into the shared status block and only then frees the delegate handles, so the
		/// status changes while the pointers held by the macro still reach live delegates. It
		/// relies on functionsStatus having been allocated by SetupFunctions.
		/// </summary>
		public void RemoveFunctions()
		{
			adxUtils.WriteLine("@@@RemoveFunctions");
			System.Runtime.InteropServices.Marshal.WriteInt32(functionsStatus, 8);
			ReleaseFunctions();
		}

		/// <summary>
		/// Frees each delegate handle that is still allocated. The IsAllocated check makes a second
		/// call, or a call after a setup that stopped before pinning, skip those handles instead of
		/// throwing. The delegate fields keep referencing their delegates, so these stay alive as
		/// long as this object does.
		/// </summary>
		public void ReleaseFunctions()
		{
			adxUtils.WriteLine("@@@ReleaseFunctions");
			if (externalIxnenexSumByColorDelegateHandle.IsAllocated)
				externalIxnenexSumByColorDelegateHandle.Free();
			if (externalIxnenexCountByColorDelegateHandle.IsAllocated)
				externalIxnenexCountByColorDelegateHandle.Free();
			if (externalIxnenexCountAByColorDelegateHandle.IsAllocated)
				externalIxnenexCountAByColorDelegateHandle.Free();
			if (externalIxnenexAvgByColorDelegateHandle.IsAllocated)
				externalIxnenexAvgByColorDelegateHandle.Free();
			if (externalIxnenexAvgAByColorDelegateHandle.IsAllocated)
				externalIxnenexAvgAByColorDelegateHandle.Free();
			if (externalIxnenexMaxByColorDelegateHandle.IsAllocated)
				externalIxnenexMaxByColorDelegateHandle.Free();
			if (externalIxnenexMinByColorDelegateHandle.IsAllocated)
				externalIxnenexMinByColorDelegateHandle.Free();
			if (externalIxnenexSumByFontColorDelegateHandle.IsAllocated)
				externalIxnenexSumByFontColorDelegateHandle.Free();
			if (externalIxnenexCountByFontColorDelegateHandle.IsAllocated)
				externalIxnenexCountByFontColorDelegateHandle.Free();
			if (externalIxnenexCountAByFontColorDelegateHandle.IsAllocated)
				externalIxnenexCountAByFontColorDelegateHandle.Free();
			if (externalIxnenexAvgByFontColorDelegateHandle.IsAllocated)
				externalIxnenexAvgByFontColorDelegateHandle.Free();
			if (externalIxnenexAvgAByFontColorDelegateHandle.IsAllocated)
				externalIxnenexAvgAByFontColorDelegateHandle.Free();
			if (externalIxnenexMaxByFontColorDelegateHandle.IsAllocated)
				externalIxnenexMaxByFontColorDelegateHandle.Free();
			if (externalIxnenexMinByFontColorDelegateHandle.IsAllocated)
				externalIxnenexMinByFontColorDelegateHandle.Free();
			if (externalIxnenexGetCellColorDelegateHandle.IsAllocated)
				externalIxnenexGetCellColorDelegateHandle.Free();
			if (externalIxnenexGetCellFontColorDelegateHandle.IsAllocated)
				externalIxnenexGetCellFontColorDelegateHandle.Free();
			if (externalABGetTextDelegateHandle.IsAllocated)
				externalABGetTextDelegateHandle.Free();
			if (externalABGetValueDelegateHandle.IsAllocated)
				externalABGetValueDelegateHandle.Free();
			if (externalIxnenexSpellNumberDelegateHandle.IsAllocated)
				externalIxnenexSpellNumberDelegateHandle.Free();
			if (externalIxnenexRegexMatchDelegateHandle.IsAllocated)
				externalIxnenexRegexMatchDelegateHandle.Free();
			if (externalIxnenexRegexRemoveDelegateHandle.IsAllocated)
				externalIxnenexRegexRemoveDelegateHandle.Free();
			if (externalIxnenexRegexReplaceDelegateHandle.IsAllocated)
				externalIxnenexRegexReplaceDelegateHandle.Free();
			if (externalIxnenexRegexExtractDelegateHandle.IsAllocated)
				externalIxnenexRegexExtractDelegateHandle.Free();
			if (externalIxnenexRegexMatchDelegateHandle2.IsAllocated)
				externalIxnenexRegexMatchDelegateHandle2.Free();
			if (externalIxnenexRegexRemoveDelegateHandle2.IsAllocated)
				externalIxnenexRegexRemoveDelegateHandle2.Free();
			if (externalIxnenexRegexReplaceDelegateHandle2.IsAllocated)
				externalIxnenexRegexReplaceDelegateHandle2.Free();
			if (externalIxnenexRegexExtractDelegateHandle2.IsAllocated)
				externalIxnenexRegexExtractDelegateHandle2.Free();
		}
				
		/// <summary>
		/// Backing field for the lazily created Logger; being static, it is shared by every
		/// instance.
		/// </summary>
		static Logger logger = null;
		/// <summary>
		/// Creates the Logger on first access, named 'IxnenexUDF' and given the executing
		/// assembly's version; later reads return the same object.
		/// </summary>
		public static Logger Logger
		{
			get
			{
				if (logger == null)
				{
					logger = new Logger("IxnenexUDF", System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), true, true, false);
				}
				return logger;
			}
		}

		/// <summary>
		/// Has an empty body, so the WriteLine calls in the worksheet functions below produce no
		/// output; other logging in this class goes through adxUtils.WriteLine or Logger.
		/// </summary>
		private void WriteLine(string s)
		{
		}

		/// <summary>
		/// The colour functions below all forward to IxnenexSuite.abGetByColor with the range and
		/// colour, plus a pair of numbers that picks the operation. The first number is 0 for fill
		/// colour and 12 for font colour. The second number is different for every function and
		/// variant, so each pair must stay unique and must match what the macro expects. Whatever
		/// the macro returns goes through CellValue.GetError.
		/// </summary>
		public void IxnenexSumByColor(object range, object color, ref object result)
		{
			// The macro is run by its workbook-qualified name; any exception from Run or from
			// GetError is replaced by defaultXLAMUnavailableError instead of reaching Excel.
			WriteLine("IxnenexSumByColor");
			try
			{
				result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 0, 3);
				result = CellValue.GetError(result);
			}
			catch (Exception)
			{
				result = CellValue.CVErr(defaultXLAMUnavailableError);
			}
		}

		public void IxnenexCountByColor(object range, object color, ref object result)
		{
			WriteLine("IxnenexCountByColor");
			try
			{
				result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 0, 4);
				result = CellValue.GetError(result);
			}
			catch (Exception)
			{
				result = CellValue.CVErr(defaultXLAMUnavailableError);
			}
		}

		/// <summary>
		/// skip_empty_cells selects the operation number: true sends 5 and false sends 6, both with
		/// 0 as the first number. The two branches differ only in that number, so a change to the
		/// call or its error handling has to be made in both.
		/// </summary>
		public void IxnenexCountAByColor(object range, object color, bool skip_empty_cells, ref object result)
		{
			WriteLine("IxnenexCountAByColor skip_empty_cells = " + skip_empty_cells.ToString());
			if (skip_empty_cells)
			{
				try
				{
					result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 0, 5);
					result = CellValue.GetError(result);
				}
				catch (Exception)
				{
					result = CellValue.CVErr(defaultXLAMUnavailableError);
				}
			}
			else
			{
				try
				{
					result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 0, 6);
					result = CellValue.GetError(result);
				}
				catch (Exception)
				{
					result = CellValue.CVErr(defaultXLAMUnavailableError);
				}
			}
		}

		public void IxnenexAvgByColor(object range, object color, ref object result)
		{
			WriteLine("IxnenexAvgByColor");
			try
			{
				result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 0, 7);
				result = CellValue.GetError(result);
			}
			catch (Exception)
			{
				result = CellValue.CVErr(defaultXLAMUnavailableError);
			}
		}

		/// <summary>
		/// Same branching as IxnenexCountAByColor: true sends 8 and false sends 9.
		/// </summary>
		public void IxnenexAvgAByColor(object range, object color, bool skip_empty_cells, ref object result)
		{
			WriteLine("IxnenexAvgAByColor skip_empty_cells = " + skip_empty_cells.ToString());
			if (skip_empty_cells)
			{
				try
				{
					result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 0, 8);
					result = CellValue.GetError(result);
				}
				catch (Exception)
				{
					result = CellValue.CVErr(defaultXLAMUnavailableError);
				}
			}
			else
			{
				try
				{
					result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 0, 9);
					result = CellValue.GetError(result);
				}
				catch (Exception)
				{
					result = CellValue.CVErr(defaultXLAMUnavailableError);
				}
			}
		}

		public void IxnenexMaxByColor(object range, object color, ref object result)
		{
			WriteLine("IxnenexMaxByColor");
			try
			{
				result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 0, 10);
				result = CellValue.GetError(result);
			}
			catch (Exception)
			{
				result = CellValue.CVErr(defaultXLAMUnavailableError);
			}
		}

		public void IxnenexMinByColor(object range, object color, ref object result)
		{
			WriteLine("IxnenexMinByColor");
			try
			{
				result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 0, 11);
				result = CellValue.GetError(result);
			}
			catch (Exception)
			{
				result = CellValue.CVErr(defaultXLAMUnavailableError);
			}
		}

		/// <summary>
		/// Each font-colour operation number is its fill-colour counterpart plus 12; for example,
		/// sum uses 3 for fill and 15 for font, and min uses 11 and 23.
		/// </summary>
		public void IxnenexSumByFontColor(object range, object color, ref object result)
		{
			WriteLine("IxnenexSumByFontColor");
			try
			{
				result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 12, 15);
				result = CellValue.GetError(result);
			}
			catch (Exception)
			{
				result = CellValue.CVErr(defaultXLAMUnavailableError);
			}
		}

		public void IxnenexCountByFontColor(object range, object color, ref object result)
		{
			WriteLine("IxnenexCountByFontColor");
			try
			{
				result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 12, 16);
				result = CellValue.GetError(result);
			}
			catch (Exception)
			{
				result = CellValue.CVErr(defaultXLAMUnavailableError);
			}
		}

		/// <summary>
		/// Font-colour counterpart of IxnenexCountAByColor: true sends 17 and false sends 18.
		/// Unlike the fill version, its trace line omits the flag.
		/// </summary>
		public void IxnenexCountAByFontColor(object range, object color, bool skip_empty_cells, ref object result)
		{
			WriteLine("IxnenexCountAByFontColor");
			if (skip_empty_cells)
			{
				try
				{
					result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 12, 17);
					result = CellValue.GetError(result);
				}
				catch (Exception)
				{
					result = CellValue.CVErr(defaultXLAMUnavailableError);
				}
			}
			else
			{
				try
				{
					result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 12, 18);
					result = CellValue.GetError(result);
				}
				catch (Exception)
				{
					result = CellValue.CVErr(defaultXLAMUnavailableError);
				}
			}
		}

		public void IxnenexAvgByFontColor(object range, object color, ref object result)
		{
			WriteLine("IxnenexAvgByFontColor");
			try
			{
				result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 12, 19);
				result = CellValue.GetError(result);
			}
			catch (Exception)
			{
				result = CellValue.CVErr(defaultXLAMUnavailableError);
			}
		}

		/// <summary>
		/// Font-colour counterpart of IxnenexAvgAByColor: true sends 20 and false sends 21.
		/// </summary>
		public void IxnenexAvgAByFontColor(object range, object color, bool skip_empty_cells, ref object result)
		{
			WriteLine("IxnenexAvgAByFontColor");
			if (skip_empty_cells)
			{
				try
				{
					result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 12, 20);
					result = CellValue.GetError(result);
				}
				catch (Exception)
				{
					result = CellValue.CVErr(defaultXLAMUnavailableError);
				}
			}
			else
			{
				try
				{
					result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 12, 21);
					result = CellValue.GetError(result);
				}
				catch (Exception)
				{
					result = CellValue.CVErr(defaultXLAMUnavailableError);
				}
			}
		}

		public void IxnenexMaxByFontColor(object range, object color, ref object result)
		{
			WriteLine("IxnenexMaxByFontColor");
			try
			{
				result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 12, 22);
				result = CellValue.GetError(result);
			}
			catch (Exception)
			{
				result = CellValue.CVErr(defaultXLAMUnavailableError);
			}
		}

		public void IxnenexMinByFontColor(object range, object color, ref object result)
		{
			WriteLine("IxnenexMinByFontColor");
			try
			{
				result = excelApp.Run("IxnenexSuite.abGetByColor", range, color, 12, 23);
				result = CellValue.GetError(result);
			}
			catch (Exception)
			{
				result = CellValue.CVErr(defaultXLAMUnavailableError);
			}
		}

		/// <summary>
		/// Accepts only a Range whose A1 address names one cell; a block, a union or a non-Range
		/// argument such as a typed number gives #REF!. There is no catch here, so an exception
		/// from reading Color reaches the caller after the finally has released the COM object.
		/// </summary>
		public void IxnenexGetCellColor(object reference, ref object result)
		{
			WriteLine("IxnenexGetCellColor");
			if ((reference is Range))
			{
				Range entireRange = (reference as Range);
				// get_Address with xlA1 gives text such as '$B$3' for one cell and '$B$3:$C$4' for
				// a block; checkIsSingleCell rejects the latter.
				if (!checkIsSingleCell(entireRange.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing)))
				{
					result = CellValue.CVErr(ADXxlCVError.CvRef);
					return;
				}
				// Interior is fetched before the try, so the finally releases only an object that
				// was actually obtained.
				Interior interior = (entireRange as Range).Interior;
				try
				{
					result = interior.Color;
				}
				finally
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(interior);
				}
			}
			else result = CellValue.CVErr(ADXxlCVError.CvRef);
		}

		/// <summary>
		/// This is the same as IxnenexGetCellColor, except that it reads Font.Color.
		/// </summary>
		public void IxnenexGetCellFontColor(object reference, ref object result)
		{
			WriteLine("IxnenexGetCellFontColor");
			if ((reference is Range))
			{
				Range entireRange = (reference as Range);
				if (!checkIsSingleCell(entireRange.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing)))
				{
					result = CellValue.CVErr(ADXxlCVError.CvRef);
					return;
				}
				Font font = (entireRange as Range).Font;
				try
				{
					result = font.Color;
				}
				finally
				{
					System.Runtime.InteropServices.Marshal.ReleaseComObject(font);
				}
			}
			else result = CellValue.CVErr(ADXxlCVError.CvRef);
		}

		/// <summary>
		/// Joins the displayed text of up to ten ranges with the separator, in order r1 to r10.
		/// Arguments that are not Range objects become null through the 'as' cast and add nothing.
		/// Whole parts are kept while they fit under xlCellCharLimit, and the first part that does
		/// not fit is cut so that the total is one character under the limit.
		/// </summary>
		public void abGetText(string separator, bool skipEmpty, object r1, object r2, object r3, object r4, object r5, object r6, object r7, object r8, object r9, object r10, ref object result)
		{
			List<string> valuesList = new List<string>();
			addText(r1 as Range, skipEmpty, valuesList);
			addText(r2 as Range, skipEmpty, valuesList);
			addText(r3 as Range, skipEmpty, valuesList);
			addText(r4 as Range, skipEmpty, valuesList);
			addText(r5 as Range, skipEmpty, valuesList);
			addText(r6 as Range, skipEmpty, valuesList);
			addText(r7 as Range, skipEmpty, valuesList);
			addText(r8 as Range, skipEmpty, valuesList);
			addText(r9 as Range, skipEmpty, valuesList);
			addText(r10 as Range, skipEmpty, valuesList);

			int textLength = 0;
			int parts = 0;
			// The lengths of the parts and their separators are counted here. For example,
			// with parts of 30000 and 5000 characters, the loop stops after the first part: 30000
			// + 5000 is at least 32767, so parts = 1.
			foreach (string part in valuesList)
			{
				// The running total checked here already counts one separator after each kept
				// part, since each kept part adds its own length plus the separator length.
				if (textLength + part.Length >= xlCellCharLimit)
				{
					break;
				}
				textLength += part.Length + separator.Length;
				parts++;
			}

			// The first part that did not fit, or null when every part fitted and the loop ended
			// without breaking.
			var partToTruncate = parts < valuesList.Count ? valuesList[parts] : null;
			var confinementText = string.Join(separator, valuesList.ToArray(), 0, parts);
			// Truncation happens only if there is room for the separator plus at least one
			// character. Continuing the example with a one-character separator: the kept text is
			// 30000 characters and 30001 < 32766, so the second part is cut to 32767 − 30000 − 1 −
			// 1 = 2765 characters. The result is then 32766 characters long.
			if ((confinementText.Length + separator.Length) < xlCellCharLimit - 1 && partToTruncate != null)
			{
				result = string.Join(separator, confinementText, partToTruncate.Substring(0, xlCellCharLimit - confinementText.Length - separator.Length - 1));
				return;
			}

			// Reached when every part fitted or when the kept text leaves no room for another
			// separator and character; only whole parts are returned.
			result = confinementText;
		}

		/// <summary>
		/// Same joining and truncation as abGetText, but each cell adds its Value2 as text, so
		/// numbers and dates appear as their stored values rather than as their formatted display.
		/// </summary>
		public void abGetValue(string separator, bool skipEmpty, object r1, object r2, object r3, object r4, object r5, object r6, object r7, object r8, object r9, object r10, ref object result)
		{
			List<string> valuesList = new List<string>();
			addValue(r1 as Range, skipEmpty, valuesList);
			addValue(r2 as Range, skipEmpty, valuesList);
			addValue(r3 as Range, skipEmpty, valuesList);
			addValue(r4 as Range, skipEmpty, valuesList);
			addValue(r5 as Range, skipEmpty, valuesList);
			addValue(r6 as Range, skipEmpty, valuesList);
			addValue(r7 as Range, skipEmpty, valuesList);
			addValue(r8 as Range, skipEmpty, valuesList);
			addValue(r9 as Range, skipEmpty, valuesList);
			addValue(r10 as Range, skipEmpty, valuesList);

			int textLength = 0;
			int parts = 0;
			foreach (string part in valuesList)
			{
				if (textLength + part.Length >= xlCellCharLimit)
				{
					break;
				}
				textLength += part.Length + separator.Length;
				parts++;
			}

			var partToTruncate = parts < valuesList.Count ? valuesList[parts] : null;
			var confinementText = string.Join(separator, valuesList.ToArray(), 0, parts);
			if ((confinementText.Length + separator.Length) < xlCellCharLimit - 1 && partToTruncate != null)
			{
				result = string.Join(separator, confinementText, partToTruncate.Substring(0, xlCellCharLimit - confinementText.Length - separator.Length - 1));
				return;
			}

			result = confinementText;
		}

		/// <summary>
		/// Adds the range's displayed Text. If that text is longer than 1000 characters or starts
		/// with '#', the underlying Value is read instead: an int value keeps the displayed text,
		/// and any other value is replaced by its ToString. A cell that Excel shows as '####'
		/// because its column is too narrow thus adds its stored value. With skipEmpty true, empty
		/// text is left out.
		/// </summary>
		private void addText(Range range, bool skipEmpty, List<string> list)
		{
			if (range == null)
				return;
			var objVal = range.Text;
			var strVal = objVal == null ? null : objVal.ToString();
			if (strVal != null && (strVal.Length > 1000 || strVal.StartsWith("#"))) {
				var objValue = range.get_Value(Type.Missing);
				strVal = (objValue is int) ? strVal : (objValue == null ? null : objValue.ToString());
			}
			if (!skipEmpty || !string.IsNullOrEmpty(strVal))
			{
				list.Add(strVal);
			}
		}

		/// <summary>
		/// A blank cell's null Value2 becomes an empty string. It is dropped only when skipEmpty is
		/// true; otherwise it still adds a separator to the joined result.
		/// </summary>
		private void addValue(Range range, bool skipEmpty, List<string> list)
		{
			if (range == null)
				return;
			object objValue = (range).Value2;
			string strValue = (objValue == null) ? string.Empty : objValue.ToString();
			adxUtils.WriteLine("@@@Ixnenex addValue " + strValue);
			if (!skipEmpty || !string.IsNullOrEmpty(strValue))
			{
				list.Add(strValue);
			}
		}

		/// <summary>
		/// Spells a number, or a cell's value, in words through Speller. Steps run in this order:
		/// currency 'NONE' turns off include_zerro_cents, the two option numbers pass through
		/// Speller's default helpers, and an empty input returns an empty string. Only after that
		/// are the option ranges checked, so a blank cell never produces an option message.
		/// </summary>
		public void IxnenexSpellNumber(object number, string currency, int letter_case, int decimal_format, bool include_zerro_cents, ref object result)
		{
			if (currency == "NONE")
			{
				include_zerro_cents = false;
			}
			letter_case = Speller.getDefaultLetterCaseOption(letter_case);
			decimal_format = Speller.getDefaultDecimalOption(decimal_format);
			object objValue = null;

			if (number is Range)
			{
				// 'AUTO' is resolved from the cell's NumberFormat only when the argument is a
				// Range; a plain value passes 'AUTO' on to Speller unchanged.
				if (currency == "AUTO")
				{
					currency = Speller.getCurrencyByNumberFormat(((number as Range).NumberFormat).ToString(), currency);
				}
				objValue = (number as Range).Value2;
			}
			else
			{
				objValue = number;
			}
			
			if (objValue == null || Convert.ToString(objValue) == "")
			{
				result = string.Empty;
				return;
			}
			// Bad option values return a text message starting with '#VALUE!', not an Excel error
			// value, so ISERROR on the cell is false.
			if (letter_case < 0 || letter_case > 3)
			{
				result = "#VALUE! LetterCase must be one of: 'lower case' = 0; 'sentence case' = 1; 'upper case' = 2; 'title case' = 3";
				return;
			}
			if (decimal_format < 0 || decimal_format > 5)
			{
				result = "#VALUE! DecimalFormat must be one of: 'None' = 0; 'and 10 cents' = 1; 'point 10 cents' = 2, '= 10 cents' = 3, 'and ten cents' = 4, 'point ten cents' = 5 ";
				return;
			}

			double doubleValue = 0;
			try
			{
				// Numbers convert directly and numeric text such as '12.5' is parsed with the
				// current culture; text such as 'abc' throws and returns the real #VALUE! error.
				doubleValue = Convert.ToDouble(objValue);
			}
			catch (Exception)
			{
				result = CellValue.CVErr(ADXxlCVError.CvValue);
				return;
			}

			try
			{
				// English wording is requested; any exception from Speller becomes the text
				// '#VALUE! ' followed by the exception message.
				result = Speller.spellCurrency(doubleValue, currency, (LetterCaseOption)letter_case, (DecimalOption)decimal_format, include_zerro_cents, "en");
			}
			catch (Exception ex)
			{
				result = "#VALUE! " + ex.Message;
			}
		}

		/// <summary>
		/// Returns true or false for whether the pattern occurs anywhere in the cell text; matching
		/// is case-sensitive because this path calls getRegex without the ignore-case flag.
		/// </summary>
		public void IxnenexRegexMatch(object reference, string regular_expression, ref object result)
		{
			result = processCell(reference, regular_expression, (string value, Regex regex) =>
			{
				return regex.IsMatch(value);
			});
		}

		/// <summary>
		/// Removal is replacement with an empty string, so every match is deleted; for example,
		/// pattern \d on 'a1b2' gives 'ab'.
		/// </summary>
		public void IxnenexRegexRemove(object reference, string regular_expression, ref object result)
		{
			IxnenexRegexReplace(reference, regular_expression, string.Empty, ref result);
		}

		/// <summary>
		/// Only the first match is returned, and no match gives #N/A; for pattern \d+ on 'ab12cd34'
		/// the result is '12'.
		/// </summary>
		public void IxnenexRegexExtract(object reference, string regular_expression, ref object result)
		{
			result = processCell(reference, regular_expression, (string value, Regex regex) =>
			{
				Match match = regex.Match(value);
				if (match != null && match.Success)
				{
					return match.Value;
				}
				else
				{
					return CellValue.CVErr(ADXxlCVError.CvNA);
				}
			});
		}

		/// <summary>
		/// Replaces every match, and the replacement follows .NET substitution rules, so '$1' in it
		/// stands for the first capture group.
		/// </summary>
		public void IxnenexRegexReplace(object reference, string regular_expression, string replacement, ref object result)
		{
			result = processCell(reference, regular_expression, (string value, Regex regex) =>
			{
				return regex.Replace(value, replacement);
			});
		}

		/// <summary>
		/// Shared path for the case-sensitive regex functions. A Range must be one cell, and a
		/// Value2 that still comes back as a 2-D array is also rejected; both give #REF!. A typed
		/// string or number is used directly. A null value gives an empty string, and an empty
		/// string is returned before the pattern is compiled, so an invalid pattern then gives no
		/// #NAME?. Only after these checks does the action run.
		/// </summary>
		private object processCell(object range, string regular_expression, Func<string, Regex, object> action)
		{
			adxUtils.WriteLine("@@@IxnenexUDF.processCell range: " + range.ToString());
			object objValue = null;
			if ((range is Range))
			{
				Range entireRange = (range as Range);
				if (!checkIsSingleCell(entireRange.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing)))
				{
					return CellValue.CVErr(ADXxlCVError.CvRef);
				}
				
				objValue = (entireRange as Range).Value2;
				if (objValue is object[,])
				{
					return CellValue.CVErr(ADXxlCVError.CvRef);
				}
			}
			else
			{
				objValue = range;
			}

			if (objValue == null)
			{
				return string.Empty;
			}

			// Numbers arrive from Value2 as double and are matched against their ToString form, so
			// a cell holding 5 is matched as '5'.
			string strValue = objValue is string ? (string)objValue : objValue.ToString();
			if (string.IsNullOrEmpty(strValue))
			{
				return objValue;
			}

			Regex regex = getRegex(regular_expression);

			if (regex == null)
			{
				return CellValue.CVErr(ADXxlCVError.CvName);
			}

			return action(strValue, regex);
		}

		/// <summary>
		/// case_sensitivity 0 keeps matching case-sensitive, and any other value, such as 1,
		/// ignores case; the four case-option functions use the processCell overload that takes
		/// this flag.
		/// </summary>
		public void IxnenexRegexMatch2(object reference, string regular_expression, int case_sensitivity, ref object result)
		{
			adxUtils.WriteLine("@@@IxnenexUDF.IxnenexRegexMatch2");
			bool ignoreCase = case_sensitivity != 0;
			result = processCell(reference, regular_expression, (string value, Regex regex) =>
			{
				return regex.IsMatch(value);
			}, ignoreCase);
		}

		/// <summary>
		/// Removal by empty replacement, passing the same case_sensitivity through to
		/// IxnenexRegexReplace2.
		/// </summary>
		public void IxnenexRegexRemove2(object reference, string regular_expression, int case_sensitivity, ref object result)
		{
			adxUtils.WriteLine("@@@IxnenexUDF.IxnenexRegexRemove2");
			IxnenexRegexReplace2(reference, regular_expression, string.Empty, case_sensitivity, ref result);
		}

		public void IxnenexRegexExtract2(object reference, string regular_expression, int case_sensitivity, ref object result)
		{
			adxUtils.WriteLine("@@@IxnenexUDF.IxnenexRegexExtract2");
			bool ignoreCase = case_sensitivity != 0;
			result = processCell(reference, regular_expression, (string value, Regex regex) =>
			{
				Match match = regex.Match(value);
				if (match != null && match.Success)
				{
					return match.Value;
				}
				else
				{
					return CellValue.CVErr(ADXxlCVError.CvNA);
				}
			}, ignoreCase);
		}

		public void IxnenexRegexReplace2(object reference, string regular_expression, string replacement, int case_sensitivity, ref object result)
		{
			adxUtils.WriteLine("@@@IxnenexUDF.IxnenexRegexReplace2");
			bool ignoreCase = case_sensitivity != 0;
			result = processCell(reference, regular_expression, (string value, Regex regex) =>
			{
				return regex.Replace(value, replacement);
			}, ignoreCase);
		}

		/// <summary>
		/// Identical to the other overload except that ignoreCase goes to getRegex. A change to the
		/// rules in one has to be repeated in the other for the two sets of functions to behave
		/// alike.
		/// </summary>
		private object processCell(object range, string regular_expression, Func<string, Regex, object> action, bool ignoreCase)
		{
			adxUtils.WriteLine("@@@IxnenexUDF.processCell2 range: " + range.ToString());
			object objValue = null;
			if ((range is Range))
			{
				Range entireRange = (range as Range);
				if (!checkIsSingleCell(entireRange.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing)))
				{
					return CellValue.CVErr(ADXxlCVError.CvRef);
				}

				objValue = (entireRange as Range).Value2;
				if (objValue is object[,])
				{
					return CellValue.CVErr(ADXxlCVError.CvRef);
				}
			}
			else
			{
				objValue = range;
			}

			if (objValue == null)
			{
				return string.Empty;
			}

			string strValue = objValue is string ? (string)objValue : objValue.ToString();
			if (string.IsNullOrEmpty(strValue))
			{
				return objValue;
			}

			Regex regex = getRegex(regular_expression, ignoreCase);

			if (regex == null)
			{
				return CellValue.CVErr(ADXxlCVError.CvName);
			}

			return action(strValue, regex);
		}

		/// <summary>
		/// Returns a cached Regex for the pattern and flag, creating and caching one on a miss. For
		/// example, pattern 'ab' with ignoreCase true is stored under 'abTrue', so the
		/// case-sensitive 'abFalse' gets its own entry. An invalid pattern makes the constructor
		/// throw before anything is cached, and the catch returns null, which the callers turn into
		/// #NAME?.
		/// </summary>
		private Regex getRegex(string regex, bool ignoreCase = false)
		{
			try
			{
				Regex regEx = null;
				if (regexCache != null && !regexCache.TryGetValue(regex + ignoreCase.ToString(), out regEx))
				{
					// IgnoreCase is the only option ever set; patterns otherwise use default .NET
					// regex syntax and options.
					regEx = ignoreCase ? new Regex(regex, RegexOptions.IgnoreCase) : new Regex(regex);
					regexCache.Add(regex + ignoreCase.ToString(), regEx);
				}

				return regEx;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// '$A$1' passes, while '$A$1:$B$2' (colon), '$A$1,$C$3' (comma) and any address containing
		/// a semicolon fail; a null address counts as not a single cell.
		/// </summary>
		private bool checkIsSingleCell(string address)
		{
			if (address == null) return false;
			foreach (char c in address)
			{
				if (c == ':' || c == ',' || c == ';')
					return false;
			}
			return true;
		}

#region Component Designer generated code

		/// <summary>
		/// Component overrides dispose to clean up the component list.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Disposes the designer container only when called with disposing true, then lets the
			// base Component finish its own disposal.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
#endregion
    }
}
