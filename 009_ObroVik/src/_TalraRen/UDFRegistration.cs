/*
 * Registers and unregisters a COM class as an Excel automation add-in served by a DLL from the
 * assembly's folder. It writes the class's InprocServer32 and TypeLib entries and an OPEN value
 * under each installed Excel version's Options key. Register and Unregister both detect whether
 * the process runs under WOW64 and probe the per-user CLSID key to choose between machine-wide and
 * per-user registration. They then make up to two passes, swapping their registry keys to the
 * other platform view between passes. Excel versions come from GetInstalledExcelVersions, and
 * RegKey and UnregKey maintain the OPEN, OPEN1, OPEN2 value sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using ObroVik.MSO; // the framework's registry helpers (ADXRegistry, ADXRegistryKey)
using ObroVik.AddIns.Common;
using ObroVik.XL;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;

namespace _TalraRen
{
    /// <summary>
    /// Every member is static and the class keeps no state, so each public call opens and disposes
    /// its own registry keys.
    /// </summary>
    class UDFRegistration
    {
		/// <summary>
		/// Type library identifier with two uses: it is written as the TypeLib default value of the
		/// class's CLSID key, and it names the subkey under TypeLib that Register fills and
		/// Unregister deletes.
		/// </summary>
		private const string UFD_LIB = "{AEECF786-7E80-402D-BC15-A180B3A74385}";

		/// <summary>
		/// Format string whose {0} receives an Excel major version, so version 16 yields
		/// Software\Microsoft\Office\16.0\Excel\Options; RegKey and UnregKey open it below the
		/// chosen current-user key.
		/// </summary>
		private const string adxExcelAutomationAddInRegKey
				  = @"Software\Microsoft\Office\{0}.0\Excel\Options";
    #region FILENAMES

		/// <summary>
		/// SetInprocServer combines one of these names with the assembly's folder: the -64 name
		/// when the CLSID key targets the 64-bit registry view, the other name otherwise.
		/// </summary>
		private const string filex64 = "ixnenex-udf-functions-64.dll";
		private const string filex32 = "ixnenex-udf-functions.dll";
    #endregion

		#region Modification access constants	
		/// <summary>
		/// Standard Win32 access-right bits from which the composite masks below are built.
		/// </summary>
		public const int DELETE = 0x10000;
		public const int READ_CONTROL = 0x20000;
		public const int WRITE_DAC = 0x40000;
		public const int WRITE_OWNER = 0x80000;
		public const int SYNCHRONIZE = 0x100000;

		public const int STANDARD_RIGHTS_REQUIRED = 0xF0000;
		public const int STANDARD_RIGHTS_READ = 0x20000;
		public const int STANDARD_RIGHTS_WRITE = 0x20000;
		public const int STANDARD_RIGHTS_EXECUTE = 0x20000;
		public const int STANDARD_RIGHTS_ALL = 0x1F0000;
		public const int SPECIFIC_RIGHTS_ALL = 0xFFFF;

		public const int KEY_QUERY_VALUE = 0x0001;
		public const int KEY_SET_VALUE = 0x0002;
		public const int KEY_CREATE_SUB_KEY = 0x0004;
		public const int KEY_ENUMERATE_SUB_KEYS = 0x0008;
		public const int KEY_NOTIFY = 0x0010;
		public const int KEY_CREATE_LINK = 0x0020;
		/// <summary>
		/// Flags that pick the 32-bit or 64-bit registry view inside a samDesired mask;
		/// KEY_WOW64_RES is the two combined.
		/// </summary>
		public const int KEY_WOW64_32KEY = 0x0200;
		public const int KEY_WOW64_64KEY = 0x0100;
		public const int KEY_WOW64_RES = 0x0300;


		/// <summary>
		/// The composite masks evaluate to the usual Win32 values: KEY_READ is 0x20000|0x1|0x8|0x10
		/// = 0x20019, KEY_WRITE is 0x20006, KEY_EXECUTE equals KEY_READ, and KEY_ALL_ACCESS is
		/// 0x1F003F with the SYNCHRONIZE bit cleared, giving 0xF003F.
		/// </summary>
		public const int KEY_READ = (STANDARD_RIGHTS_READ |
				KEY_QUERY_VALUE |
				KEY_ENUMERATE_SUB_KEYS |
				KEY_NOTIFY)
				& (~SYNCHRONIZE);

		public const int KEY_WRITE = (STANDARD_RIGHTS_WRITE |
				KEY_SET_VALUE |
				KEY_CREATE_SUB_KEY)
				& (~SYNCHRONIZE);

		public const int KEY_EXECUTE = ((KEY_READ)
				& (~SYNCHRONIZE));


		public const int KEY_ALL_ACCESS = ((STANDARD_RIGHTS_ALL |
				KEY_QUERY_VALUE |
				KEY_SET_VALUE |
				KEY_CREATE_SUB_KEY |
				KEY_ENUMERATE_SUB_KEYS |
				KEY_NOTIFY |
				KEY_CREATE_LINK)
				& (~SYNCHRONIZE));
		#endregion

		#region Registry value type definitions
		public const int REG_NONE = 0; // No value type
		public const int REG_SZ = 1; // Unicode nul terminated string
		public const int REG_EXPAND_SZ = 2; // Unicode nul terminated string
		// (with environment variable references)
		public const int REG_BINARY = 3; // Free form binary
		public const int REG_DWORD = 4; // 32-bit number
		public const int REG_DWORD_LITTLE_ENDIAN = 4; // 32-bit number (same as REG_DWORD)
		public const int REG_DWORD_BIG_ENDIAN = 5; // 32-bit number
		public const int REG_LINK = 6; // Symbolic Link (unicode)
		public const int REG_MULTI_SZ = 7; // Multiple Unicode strings
		public const int REG_RESOURCE_LIST = 8; // Resource list in the resource map
		public const int REG_FULL_RESOURCE_DESCRIPTOR = 9; // Resource list in the hardware description
		public const int REG_RESOURCE_REQUIREMENTS_LIST = 10;
		public const int REG_QWORD = 11; // 64-bit number
		public const int REG_QWORD_LITTLE_ENDIAN = 11; // 64-bit number (same as REG_QWORD)

		#endregion


		#region Structures
		/// <summary>
		/// Managed mirror of the structure that RtlGetVersion fills. Fields are marshalled in
		/// declaration order, so their order and types must match the native layout.
		/// OSVersionInfoSize must be set to Marshal.SizeOf of this struct before the call.
		/// </summary>
		public struct OSVERSIONINFOEX
		{
			internal int OSVersionInfoSize;
			internal int MajorVersion;
			internal int MinorVersion;
			internal int BuildNumber;
			internal int PlatformId;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			internal string CSDVersion;
			internal ushort ServicePackMajor;
			internal ushort ServicePackMinor;
			internal short SuiteMask;
			internal byte ProductType;
			internal byte Reserved;
		}
		#endregion

		/// <summary>
		/// Returns the number of characters written, or zero when the system has no WOW64
		/// directory, which CheckSystemWow64Support takes to mean 32-bit Windows.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetSystemWow64Directory")]
		public static extern uint GetSystemWow64Directory(StringBuilder lpBuffer, uint uSize);

		[DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId")]
		public static extern uint GetCurrentProcessId();

		[DllImport("kernel32.dll", EntryPoint = "GetCurrentProcess")]
		public static extern System.IntPtr GetCurrentProcess();

		/// <summary>
		/// Returns an NTSTATUS, zero on success, after filling the struct passed by reference.
		/// </summary>
		[DllImport("ntdll.dll", SetLastError = true)]
		[System.Security.SecurityCritical]
		public static extern int RtlGetVersion(ref OSVERSIONINFOEX versionInfo);

		/// <summary>
		/// Sets pProcessMachine to zero when the process is not running under WOW64, and to the
		/// emulated machine type when it is.
		/// </summary>
		[DllImport("Kernel32.dll")]
		public static extern bool IsWow64Process2(IntPtr hProcess, ref ushort pProcessMachine, ref ushort pNativeMachine);

		/// <summary>
		/// Sets wow64Process to true for a 32-bit process on 64-bit Windows;
		/// CheckSystemWow64Support calls it on builds before 17134.
		/// </summary>
		[DllImport("Kernel32.dll")]
		public static extern bool IsWow64Process(IntPtr hProcess, ref bool wow64Process);

		/// <summary>
		/// These advapi32 registry imports pass key handles as int and names as by-reference
		/// VB-style strings; each returns a Win32 error code, zero on success.
		/// </summary>
		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
		public static extern int RegOpenKeyEx(
			int hKey,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
				ref string lpSubKey,
			int ulOptions,
			int samDesired,
			ref int phkResult);

		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
		public static extern int RegCloseKey(int hKey);
    
		/// <summary>
		/// The two overloads differ in the data argument: one passes a raw pointer with its byte
		/// count, the other a string.
		/// </summary>
		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
		public static extern int RegSetValueEx(
			int hKey,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
				ref string lpValueName,
			int Reserved,
			int dwType,
			IntPtr lpData,
			int cbData);

		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
		public static extern int RegSetValueEx(
			int hKey,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
				ref string lpValueName,
			int Reserved,
			int dwType,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
				ref string lpData,
			int cbData);

		/// <summary>
		/// As with RegSetValueEx, one overload receives string data and the other writes into a
		/// caller-supplied buffer; lpcbData carries the buffer size in and the stored size out.
		/// </summary>
		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
		public static extern int RegQueryValueEx(
			int hKey,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
				ref string lpValueName,
			int lpReserved,
			ref int lpType,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
				ref string lpData,
			ref int lpcbData);

		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
		public static extern int RegQueryValueEx(
			int hKey,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
				ref string lpValueName,
			int lpReserved,
			ref int lpType,
			IntPtr lpData,
			ref int lpcbData);

		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
		public static extern int RegDeleteValue(
			int hKey,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
				ref string lpValueName);

		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
		public static extern int RegCreateKeyEx(
			int hKey,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
				ref string lpSubKey,
			int Reserved,
			IntPtr lpClass,
			int dwOptions,
			int samDesired,
			IntPtr lpSecurityAttributes,
			ref int phkResult,
			ref int lpdwDisposition);

		/// <summary>
		/// Enumeration takes an index and fills caller-owned buffers, with lpcName as an in/out
		/// character count.
		/// </summary>
		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
		public static extern int RegEnumKeyEx(
			int hKey,
			int dwIndex,
			IntPtr lpName,
			ref int lpcName,
			IntPtr lpReserved,
			IntPtr lpClass,
			IntPtr lpcClass,
			ref System.Runtime.InteropServices.ComTypes.FILETIME lpftLastWriteTime);

		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
		public static extern int RegDeleteKeyEx(
			int hKey,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
				ref string lpSubKey,
			int samDesired,
			int Reserved);

		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
		public static extern int RegDeleteKey(
			int hKey,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
				ref string lpSubKey);

		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
		public static extern int RegQueryInfoKey(
			int hKey,
			IntPtr lpClass,
			IntPtr lpcClass,
			IntPtr lpReserved,
			ref int lpcSubKeys,
			ref int lpcMaxSubKeyLen,
			IntPtr lpcMaxClassLen,
			ref int lpcValues,
			ref int lpcMaxValueNameLen,
			ref int lpcMaxValueLen,
			IntPtr lpcbSecurityDescriptor,
			IntPtr lpftLastWriteTime);

		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
		public static extern int RegSaveKeyEx(
			int hKey,
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
				ref string lpFile,
			IntPtr lpSecurityAttributes,
			uint Flags);

		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
		public static extern int RegEnumValue(
			int hKey,
			int dwIndex,
			IntPtr lpValueName,
			ref int lpcValueName,
			IntPtr lpReserved,
			IntPtr lpType,
			IntPtr lpData,
			IntPtr lpcbData);

		/// <summary>
		/// Loads a hive file as a private application key and returns its handle through phkResult.
		/// </summary>
		[DllImport("advapi32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode, SetLastError = true)]
		public static extern int RegLoadAppKey(
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.VBByRefStr)]
				ref string lpFile,
			out int phkResult,
			int samDesired,
			uint dwOptions,
			uint reserved);

		/// <summary>
		/// Fills binaryType with the executable kind of the named file and returns false when the
		/// file is not an executable; GetInstalledExcelVersions uses it to recognise a 64-bit
		/// excel.exe.
		/// </summary>
		[DllImport("Kernel32.dll", CharSet = CharSet.Auto)]
		// see http://msdn.microsoft.com/en-us/library/aa364819(VS.85).aspx
		// see http://msdn.microsoft.com/en-us/library/ms724851(v=VS.85).aspx
		static extern bool GetBinaryType(
			[MarshalAs(UnmanagedType.LPWStr)]
			string applicationName,
			ref uint binaryType);
        #region Public Methods
        /// <summary>
        /// Registers type t in up to two steps. When RegisterAutomationAddin is set, it first
        /// removes and then rewrites the add-in OPEN entries. When RegisterClass is set, it points
        /// InprocServer32 at the loader DLL and writes the TypeLib and Version values and the
        /// TypeLib tree. On 64-bit Windows the work is repeated once in the other registry view,
        /// after RegistrationUtilities.RegisterType handles that view. Nothing happens when t lacks
        /// a ProgIdAttribute or its instance is not a UDFModule.
        /// </summary>
        public static void Register(Type t
					, bool RegisterClass = true
					, bool RegisterAutomationAddin = true)
		{
			adxUtils.WriteLine("@@@");
			adxUtils.WriteLine("@@@ Ixnenex.UDFRegistration.Register" +
					" Class=" + RegisterClass.ToString() +
					", Addin=" + RegisterAutomationAddin.ToString());

			bool x64Support = false;
			string progID = string.Empty;
			bool admin = false;

			UDFModule myExtObject = null;

			ADXRegistryKey hkLocalMachine = null;
			ADXRegistryKey hkClassesRoot = null;
			ADXRegistryKey hkCurrentUser = null;

			try
			{
				// Overwritten by CheckSystemWow64Support: it is false only for a 64-bit process on
				// 64-bit Windows.
				bool x86Process = true;
				x64Support = CheckSystemWow64Support(ref x86Process);
				
				adxUtils.WriteLine("@@@ Ixnenex.UDFRegistration.Register x86Process = "
						+ x86Process.ToString());
				adxUtils.WriteLine("@@@ Ixnenex.UDFRegistration.Register x64Support = "
						+ x64Support.ToString());

				// If the class has no per-user CLSID entry, registration is treated as
				// machine-wide (admin) and uses the ClassesRoot views; otherwise the writable
				// per-user Software\Classes key stands in for ClassesRoot.
				ADXRegistry classKey = ADXRegistry.CurrentUser.OpenKey("Software\\Classes\\CLSID\\"
						+ t.GUID.ToString("B"), false);
				try
				{
					if (classKey.CurrentKey == null)
						admin = true;
				}
				finally
				{
					if (classKey != null)
						classKey.Dispose();
				}

				if (admin)
				{
					adxUtils.WriteLine("@@@ Ixnenex: Register Admin Registration");
					// The first pass uses the view that matches the process bitness; a second
					// pass, if any, reaches the other view through SwapPlatform.
					if (x86Process)
					{
						hkCurrentUser = ADXRegistry.CurrentUser32;
						hkClassesRoot = ADXRegistry.ClassesRoot32;
						hkLocalMachine = ADXRegistry.LocalMachine32;
					}
					else
					{
						hkCurrentUser = ADXRegistry.CurrentUser64;
						hkClassesRoot = ADXRegistry.ClassesRoot64;
						hkLocalMachine = ADXRegistry.LocalMachine64;
					}
				}
				else
				{
					adxUtils.WriteLine("@@@ Ixnenex: Register User Registration");
					if (x86Process)
					{
						hkCurrentUser = ADXRegistry.CurrentUser32;
						hkLocalMachine = ADXRegistry.LocalMachine32;
						hkClassesRoot = ADXRegistry.CurrentUser32.OpenSubKey(@"Software\Classes", true);
					}
					else
					{
						hkCurrentUser = ADXRegistry.CurrentUser64;
						hkLocalMachine = ADXRegistry.LocalMachine64;
						hkClassesRoot = ADXRegistry.CurrentUser64.OpenSubKey(@"Software\Classes", true);
					}
				}

				// Attributes are matched by full type name; if several matched, the last would
				// win, and an empty result skips all registration.
				foreach (Attribute attr in t.GetCustomAttributes(false))
				{
					if (attr.GetType().FullName == "System.Runtime.InteropServices.ProgIdAttribute")
						progID = ((ProgIdAttribute)attr).Value;
				}

				if (progID != string.Empty)
				{
					// The instance serves only as a gate: a null cast result skips registration,
					// and the instance is disposed in the finally block.
					myExtObject = Activator.CreateInstance(t) as UDFModule;
					if (myExtObject != null)
					{
						// repeat is false on the first pass and turns true only when x64Support
						// allows a second pass in the swapped view; that second pass then ends the
						// loop.
						bool repeat = false;
						do
						{
							// Unregistering first removes any OPEN entry that already names this
							// ProgID, so running Register again does not add a duplicate.
							if (RegisterAutomationAddin)
							{
								AutomationAddinUnregister(progID, hkCurrentUser);
								AutomationAddinRegister(progID, hkCurrentUser);
							}

							// Returning here skips the class, TypeLib and second-view work; the
							// finally block still disposes the keys.
							if (!RegisterClass)
								return;							

							string loaderPath = null;

							// Only an existing CLSID key is filled in; this method never creates
							// it, and a missing key is just logged.
							using (ADXRegistryKey key = hkClassesRoot.OpenSubKey("CLSID\\" + t.GUID.ToString("B"), true))
							{
								if (key != null)
								{
									// Sets loaderPath whenever InprocServer32 exists, even if the
									// DLL file is absent. The TypeLib step below therefore depends
									// on that key rather than on the file.
									SetInprocServer(key, t, x86Process, ref loaderPath);
									using (ADXRegistryKey subKey = key.CreateSubKey("TypeLib"))
									{
										if (subKey != null)
											subKey.SetValue("", UFD_LIB);
									}
									using (ADXRegistryKey subKey = key.CreateSubKey("Version"))
									{
										if (subKey != null)
											subKey.SetValue("", "1.0");
									}
								}
								else
									adxUtils.WriteLine("@@@ Ixnenex Key not found: CLSID\\" + t.GUID.ToString("B"));
							}

							// Builds TypeLib\{UFD_LIB}\1.0\0\win32 or \win64, with the loader path
							// as the default value.
							if (!string.IsNullOrEmpty(loaderPath))
							{
								// The TypeLib key is first opened read-only just to test that it
								// exists, and is created if missing. Whenever no writable handle
								// results, it is then reopened for writing.
								ADXRegistryKey trKey = hkClassesRoot.OpenSubKey("TypeLib", false);
								if (trKey != null)
								{
									adxUtils.WriteLine("@@@ Ixnenex: TypeLib readonly opened");
									trKey.Dispose();
									trKey = null;
								}
								else
								{
									adxUtils.WriteLine("@@@ Ixnenex: There is no TypeLib key");
									try
									{
										trKey = hkClassesRoot.CreateSubKey("TypeLib");
										if (trKey != null)
											adxUtils.WriteLine("@@@ Ixnenex: TypeLib key was created: " + trKey.Name);
									}
									catch (Exception ex)
									{
										adxUtils.WriteLine("@@@ Ixnenex: Create TypeLib key error: " + ex.Message);
									}
								}

								if (trKey == null)
									trKey = hkClassesRoot.OpenSubKey("TypeLib", true);

								if (trKey == null)
									adxUtils.WriteLine("@@@ Ixnenex: can not open TypeLib to change it");

								if (trKey != null)
								{
									adxUtils.WriteLine("@@@ Ixnenex: TypeLib opened");
									using (ADXRegistryKey key = trKey.CreateSubKey(UFD_LIB))
									{
										if (key != null)
										{
											using (ADXRegistryKey subKey = key.CreateSubKey("1.0"))
											{
												if (subKey != null)
												{
													using (ADXRegistryKey zeroKey = subKey.CreateSubKey("0"))
													{
														if (zeroKey != null)
														{
															// The target hive decides the platform subkey: the
															// enum's default value gets win32, and trh64Bits
															// gets win64.
															if (hkClassesRoot.TargetRegistryHive == default(ADXTargetRegistryHive))
															{
																using (ADXRegistryKey win32Key = zeroKey.CreateSubKey("win32"))
																{
																	if (win32Key != null)
																	{
																		win32Key.SetValue("", loaderPath);
																		adxUtils.WriteLine("@@@ Ixnenex: TypeLib win32 register: " + win32Key.Name);
																	}
																}
															}
															if (hkClassesRoot.TargetRegistryHive == ADXTargetRegistryHive.trh64Bits)
															{
																using (ADXRegistryKey win32Key = zeroKey.CreateSubKey("win64"))
																{
																	if (win32Key != null)
																	{
																		win32Key.SetValue("", loaderPath);
																		adxUtils.WriteLine("@@@ Ixnenex: TypeLib win64 register: " + win32Key.Name);
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}

							// After the first pass on 64-bit Windows, RegisterType handles the
							// view opposite the current hive, all three keys swap views, and the
							// loop runs once more. On that pass repeat is already true, so the
							// else branch ends the loop.
							if (x64Support && !repeat)
							{
								adxUtils.WriteLine("@@@ Ixnenex: Register x64Support");
								repeat = true;
								if (hkClassesRoot.TargetRegistryHive == ADXTargetRegistryHive.trh64Bits)
									RegistrationUtilities.RegisterType(t, true, admin, ADXTargetRegistryHive.trh32Bits, false);
								else
									RegistrationUtilities.RegisterType(t, true, admin, ADXTargetRegistryHive.trh64Bits, false);
								if (hkClassesRoot != null)
									hkClassesRoot.SwapPlatform();
								if (hkLocalMachine != null)
									hkLocalMachine.SwapPlatform();
								if (hkCurrentUser != null)
									hkCurrentUser.SwapPlatform();
							}
							else
							{
								adxUtils.WriteLine("@@@ Ixnenex: repeat = false");
								repeat = false;
							}
						} while (repeat);
					}
				}
			}
			finally
			{
				// The instance and the keys are disposed even after an exception or the early
				// return above.
				if (myExtObject != null)
					myExtObject.Dispose();
				if (hkClassesRoot != null)
					hkClassesRoot.Dispose();
				if (hkLocalMachine != null)
					hkLocalMachine.Dispose();
				if (hkCurrentUser != null)
					hkCurrentUser.Dispose();
			}
		}

		/// <summary>
		/// Writes only the automation add-in OPEN entries for t, under the current-user key of the
		/// process's view, after removing older entries for the same ProgID. Both admin branches
		/// select the same key, and the loop body runs once because repeat stays false.
		/// </summary>
		public static void RegisterAutomationAddin(Type t)
		{
			adxUtils.WriteLine("@@@");
			adxUtils.WriteLine("@@@ Ixnenex: RegisterAutomationAddin ");

			bool admin = false;
			bool x64Support = false;
			string progID = string.Empty;
			UDFModule myExtObject = null;

			ADXRegistryKey hkUser = null;

			try
			{
				bool x86Process = true;
				x64Support = CheckSystemWow64Support(ref x86Process);

				ADXRegistry classKey = ADXRegistry.CurrentUser.OpenKey("Software\\Classes\\CLSID\\"
						+ t.GUID.ToString("B"), false);
				try
				{
					if (classKey.CurrentKey == null)
						admin = true;
				}
				finally
				{
					if (classKey != null)
						classKey.Dispose();
				}

				if (admin)
				{
					adxUtils.WriteLine("@@@ Ixnenex: Register Admin Registration");
					if (x86Process)
						hkUser = ADXRegistry.CurrentUser32;
					else
						hkUser = ADXRegistry.CurrentUser64;
				}
				else
				{
					adxUtils.WriteLine("@@@ Ixnenex: Register User Registration");
					if (x86Process)
						hkUser = ADXRegistry.CurrentUser32;
					else
						hkUser = ADXRegistry.CurrentUser64;
				}

				foreach (Attribute attr in t.GetCustomAttributes(false))
				{
					if (attr.GetType().FullName == "System.Runtime.InteropServices.ProgIdAttribute")
						progID = ((ProgIdAttribute)attr).Value;
				}

				if (progID != string.Empty)
				{
					myExtObject = Activator.CreateInstance(t) as UDFModule;
					if (myExtObject != null)
					{
						bool repeat = false;
						do
						{
							
							AutomationAddinUnregister(progID, hkUser);
							AutomationAddinRegister(progID, hkUser);
						}
						while (repeat);
					}
				}
			}
			finally
			{
				if (myExtObject != null)
					myExtObject.Dispose();
				if (hkUser != null)
					hkUser.Dispose();
			}
		}

		/// <summary>
		/// Reverses Register in this order. It removes the add-in OPEN entries for t's ProgID, then
		/// deletes the TypeLib\{UFD_LIB} tree in the current view. On 64-bit Windows it swaps
		/// views, deletes that tree again, and then calls RegistrationUtilities.UnregisterType for
		/// the view the keys end on. This method does not delete the CLSID key itself.
		/// </summary>
		public static void Unregister(Type t
					, bool UnregisterClass = true
					, bool UnregisterAutomationAddin = true)
		{
			adxUtils.WriteLine("@@@ Ixnenex.UDFRegistration.Unregister" +
					" Class=" + UnregisterClass.ToString() +
					", Addin=" + UnregisterAutomationAddin.ToString());

			bool x64Support = false;
			string progID = string.Empty;
			bool admin = false;

			UDFModule myExtObject = null;

			ADXRegistryKey hkLocalMachine = null;
			ADXRegistryKey hkClassesRoot = null;
			ADXRegistryKey hkCurrentUser = null;

			try
			{
				bool x86Process = true;
				x64Support = CheckSystemWow64Support(ref x86Process);

				ADXRegistry classKey = ADXRegistry.CurrentUser.OpenKey("Software\\Classes\\CLSID\\"
						+ t.GUID.ToString("B"), false);
				try
				{
					if (classKey.CurrentKey == null)
						admin = true;
				}
				finally
				{
					if (classKey != null)
						classKey.Dispose();
				}

				if (admin)
				{
					if (x86Process)
					{
						hkCurrentUser = ADXRegistry.CurrentUser32;
						hkClassesRoot = ADXRegistry.ClassesRoot32;
						hkLocalMachine = ADXRegistry.LocalMachine32;
					}
					else
					{
						hkCurrentUser = ADXRegistry.CurrentUser64;
						hkClassesRoot = ADXRegistry.ClassesRoot64;
						hkLocalMachine = ADXRegistry.LocalMachine64;
					}
				}
				else
				{
					if (x86Process)
					{
						hkCurrentUser = ADXRegistry.CurrentUser32;
						hkLocalMachine = ADXRegistry.LocalMachine32;
						hkClassesRoot = ADXRegistry.CurrentUser32.OpenSubKey(@"Software\Classes", true);
					}
					else
					{
						hkCurrentUser = ADXRegistry.CurrentUser64;
						hkLocalMachine = ADXRegistry.LocalMachine64;
						hkClassesRoot = ADXRegistry.CurrentUser64.OpenSubKey(@"Software\Classes", true);
					}
				}

				foreach (Attribute attr in t.GetCustomAttributes(false))
				{
					if (attr.GetType().FullName == "System.Runtime.InteropServices.ProgIdAttribute")
						progID = ((ProgIdAttribute)attr).Value;
				}

				if (progID != string.Empty)
				{
					myExtObject = Activator.CreateInstance(t) as UDFModule;
					if (myExtObject != null)
					{
						bool repeat = false;
						do
						{
							// As in Register, returning here when UnregisterClass is false also
							// skips the second view.
							if (UnregisterAutomationAddin)
								AutomationAddinUnregister(progID, hkCurrentUser);

							if (!UnregisterClass)
								return;

							using (ADXRegistryKey trKey = hkClassesRoot.OpenSubKey("TypeLib", true))
							{
								if (trKey != null)
									trKey.DeleteSubKey(UFD_LIB, true);
							}

							// Unlike Register, the first pass only swaps views; UnregisterType is
							// called on the second pass, with the hive the keys then target.
							if (x64Support && !repeat)
							{
								repeat = true;
								if (hkClassesRoot != null)
									hkClassesRoot.SwapPlatform();
								if (hkLocalMachine != null)
									hkLocalMachine.SwapPlatform();
								if (hkCurrentUser != null)
									hkCurrentUser.SwapPlatform();
							}
							else
							{
								repeat = false;
								if (x64Support)
									RegistrationUtilities.UnregisterType(t, admin, hkClassesRoot.TargetRegistryHive, false, true);
							}
						} while (repeat);
					}
				}
			}
			finally
			{
				if (myExtObject != null)
					myExtObject.Dispose();
				if (hkClassesRoot != null)
					hkClassesRoot.Dispose();
				if (hkLocalMachine != null)
					hkLocalMachine.Dispose();
				if (hkCurrentUser != null)
					hkCurrentUser.Dispose();
			}
		}

		/// <summary>
		/// True for Windows XP (5.1) and later: 5.0 gives false, while 5.1 and 6.0 give true.
		/// </summary>
		public static bool IsXPAndAbove()
		{
			if (Environment.OSVersion.Version.Major >= 6 ||
							(Environment.OSVersion.Version.Major == 5 && 
							Environment.OSVersion.Version.Minor >= 1))
				return true;
			return false;
		}

		/// <summary>
		/// Returns true when the system has a WOW64 directory, that is on 64-bit Windows XP or
		/// later. It also sets x86Process to whether this process runs as 32-bit there. On 32-bit
		/// Windows the result is false and x86Process stays true.
		/// </summary>
		public static bool CheckSystemWow64Support(ref bool x86Process)
		{
			bool result = false;

			x86Process = true;

			if (Environment.OSVersion.Version.Major >= 6 ||
							(Environment.OSVersion.Version.Major == 5 && 
							Environment.OSVersion.Version.Minor >= 1))
			{
				StringBuilder sb = new StringBuilder(256);
				result = (GetSystemWow64Directory(sb, (uint)sb.Capacity) != 0);
				if (result)
				{
					// From build 17134 the process machine reported by IsWow64Process2 is used; it
					// is nonzero only for an emulated process. Earlier builds use IsWow64Process.
					if (IsWindows10StartedWith1803())
					{
						ushort pProcessMachine = 0;
						ushort pNativeMachine = 0;
						IsWow64Process2(GetCurrentProcess(), ref pProcessMachine, ref pNativeMachine);
						x86Process = pProcessMachine != 0;
					}
					else
					{
						IsWow64Process(GetCurrentProcess(), ref x86Process);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Returns true only for major version 10 or above with a build of at least 17134, as read
		/// through RtlGetVersion; a nonzero status also yields false.
		/// </summary>
		public static bool IsWindows10StartedWith1803()
		{
			if (Environment.OSVersion.Version.Major >= 10)
			{
				OSVERSIONINFOEX osvi = new OSVERSIONINFOEX();
				osvi.OSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
				if (RtlGetVersion(ref osvi) == 0) // STATUS_SUCCESS == 0
				{
					return osvi.BuildNumber >= 17134;
				}
			}
			return false;
		}


		#endregion

		#region Automation addin registration methods
		/// <summary>
		/// Adds an OPEN entry for each installed Excel version from 10 up. Versions not reported by
		/// GetInstalledExcelVersions get nothing, and RegKey skips versions whose Options key is
		/// missing.
		/// </summary>
		private static void AutomationAddinRegister(string pID, ADXRegistryKey HKKey)
		{
			ArrayList versions = GetInstalledExcelVersions(false);
			for (int i = 0; i < versions.Count; i++)
				if ((int)versions[i] >= 10)
					RegKey(pID, adxExcelAutomationAddInRegKey, (int)versions[i], HKKey);
		}

		/// <summary>
		/// Mirrors AutomationAddinRegister: for each version from 10 up, this ProgID's OPEN entries
		/// are removed and the others renumbered.
		/// </summary>
		private static void AutomationAddinUnregister(string pID, ADXRegistryKey HKKey)
		{
			ArrayList versions = GetInstalledExcelVersions(false);
			for (int i = 0; i < versions.Count; i++)
				if ((int)versions[i] >= 10)
					UnregKey(pID, adxExcelAutomationAddInRegKey, (int)versions[i], HKKey);
		}

		/// <summary>
		/// Collects installed Excel major versions from the Excel type library entries under
		/// HKCR\TypeLib and the package names under HKCR\ActivatableClasses\Package. With
		/// detectArchitecture, each entry packs the bitness above the version as (arch &lt;&lt; 16)
		/// | version. arch is 32 by default and 64 when detected, so version 16 on 64-bit gives
		/// 4194320. Both callers here pass false. Any exception stops collection and returns the
		/// versions found so far.
		/// </summary>
		private static ArrayList GetInstalledExcelVersions(bool detectArchitecture)
		{
			string dllPath = string.Empty;
			string DefaultExcelLib = string.Empty;

			ArrayList versions = new ArrayList();
			try
			{
				string ExcelLibGUID = "{00020813-0000-0000-C000-000000000046}"; //Excel Type Libraries
				// If the Excel type library is not registered, an empty list is returned and the
				// package names are never checked.
				using (ADXRegistry ExcelLib = ADXRegistry.ClassesRoot.OpenKey("TypeLib\\" + ExcelLibGUID, false))
				{
					if (ExcelLib.CurrentKey == null)
						return versions;
					bool fIs64Bit = (IntPtr.Size == 8);
					string[] subKeys = ExcelLib.CurrentKey.GetSubKeyNames();
					ADXRegistry subKey = null;
					string[] archSubKeys = new string[] { "win32", "win64" };
					for (int i = 0; i < subKeys.Length; i++)
					{
						// Tries win32 and then win64 under version\0. The first entry whose
						// default value names an existing file is used, and setting j to the array
						// length ends the inner loop after it.
						for (int j = 0; j < archSubKeys.Length; j++)
						{
							try
							{
								subKey = ADXRegistry.OpenSubKey(ExcelLib, subKeys[i] + "\\0\\" + archSubKeys[j], false);
								if (subKey.CurrentKey != null)
								{
									dllPath = (string)subKey.CurrentKey.GetValue("", string.Empty);
									if (dllPath != string.Empty)
									{
										// continue still runs the finally block that closes the
										// subkey.
										if (!System.IO.File.Exists(dllPath))
											continue;
										j = archSubKeys.Length;

										ADXRegistry lib = ADXRegistry.OpenSubKey(ExcelLib, subKeys[i], false);
										try
										{
											if (lib.CurrentKey != null)
											{
												// The library description is reduced to its number:
												// Microsoft Excel 16.0 Object Library becomes 16.0,
												// which splits into 16 and 0, giving version 16.
												// Version key 1.9 with an empty description is
												// treated as that same 16.0 name.
												DefaultExcelLib = (string)lib.CurrentKey.GetValue("", string.Empty);
												if (string.IsNullOrEmpty(DefaultExcelLib) && subKeys[i] == "1.9")
													DefaultExcelLib = "Microsoft Excel 16.0 Object Library";
												DefaultExcelLib = DefaultExcelLib.Replace("Microsoft Excel", string.Empty);
												DefaultExcelLib = DefaultExcelLib.Replace("Object Library", string.Empty);
												DefaultExcelLib = DefaultExcelLib.Trim();

												if (!string.IsNullOrEmpty(DefaultExcelLib))
												{
													int version = 0;
													// A number without a decimal separator gets .0
													// appended, so the split always yields a first
													// token. An unparsable token leaves version at 0,
													// which the check for 9 or above drops.
													if (DefaultExcelLib.IndexOf(System.Globalization.NumberFormatInfo.InvariantInfo.NumberDecimalSeparator) == -1)
														DefaultExcelLib = DefaultExcelLib + System.Globalization.NumberFormatInfo.InvariantInfo.NumberDecimalSeparator + "0";
													string[] tokens = DefaultExcelLib.Split(new char[] { System.Globalization.NumberFormatInfo.InvariantInfo.NumberDecimalSeparator[0] });
													try
													{
														version = Convert.ToInt32(tokens[0]);
													}
													catch (Exception exc)
													{
														System.Diagnostics.Debug.WriteLine(exc.Message);
													}
													if (version >= 9)
													{
														if (detectArchitecture)
														{
															// KEY_CREATE_LINK is 32 and KEY_NOTIFY is 16, so
															// arch starts at 32 and is shifted 16 bits, and
															// SPECIFIC_RIGHTS_ALL masks the version to its low
															// 16 bits. The 64-bit check looks for excel.exe in
															// the type library file's folder.
															int arch = KEY_CREATE_LINK;
															string operaFilename = Path.Combine(Path.GetDirectoryName(dllPath), "excel.exe");
															if (System.IO.File.Exists(operaFilename))
															{
																uint binaryType = 0;
																if (GetBinaryType(operaFilename, ref binaryType))
																	if (binaryType == 6) // SCS_64BIT_BINARY
																		arch = 64;
															}

															versions.Add((arch << KEY_NOTIFY) | (version & SPECIFIC_RIGHTS_ALL));
														}
														else
															versions.Add(version); 
													}
												}
											}
										}
										finally
										{
											if (lib != null)
												lib.Dispose();
										}
									}
								}
							}
							finally
							{
								if (subKey.CurrentKey != null)
									subKey.CurrentKey.Close();
							}
						}
					}
				}

				// Package names with the Excel desktop prefix are split on underscores. The first
				// two characters of the second token are parsed as the version, so a token
				// beginning with 16 adds 16. A third token of x64 marks 64-bit when architecture
				// is requested. Names with fewer than three tokens, or a second token shorter than
				// two characters, are skipped. A version found in both places appears twice in the
				// list.
				using (ADXRegistry key = ADXRegistry.ClassesRoot.OpenKey("ActivatableClasses\\Package", false))
				{
					if (key.CurrentKey != null)
					{
						foreach (string subKey in key.CurrentKey.GetSubKeyNames())
						{
							if (subKey.StartsWith("Microsoft.Office.Desktop.Excel_", StringComparison.InvariantCultureIgnoreCase))
							{
								string[] tokens = subKey.Split(new char[] { '_' });
								if (tokens.Length >= 3 && tokens[1].Length >= 2)
								{
									int version;
									if (detectArchitecture)
									{
										int arch = KEY_CREATE_LINK;
										if (tokens[2] == "x64")
											arch = 64;
										if (int.TryParse(tokens[1].Substring(0,2), out version))
											versions.Add((arch << KEY_NOTIFY) | (version & SPECIFIC_RIGHTS_ALL));
									}
									else if (int.TryParse(tokens[1].Substring(0, 2), out version))
										versions.Add(version);
								}
							}
						}
					}
				}

			}
			catch (Exception exc)
			{
				System.Diagnostics.Debug.WriteLine(exc.Message);
			}
			return versions;
		}

		/// <summary>
		/// Adds an OPEN value of the form /A "ProgID" after the highest existing one. Names are
		/// sorted and the last one starting with OPEN is taken. No such name gives OPEN, a lone
		/// OPEN gives OPEN1, and OPEN, OPEN1, OPEN2 give OPEN3, from the number after the
		/// four-letter prefix. A missing Options key for that version leaves the registry
		/// untouched.
		/// </summary>
		private static void RegKey(string pID, string keyName, int version,
				ADXRegistryKey HKKey)
		{
			using (ADXRegistryKey addinReg = HKKey.OpenSubKey(string.Format(keyName, version), true))
				if (addinReg != null)
				{
					string[] valuenames = addinReg.GetValueNames();
					Array.Sort(valuenames);
					int lastOpenIndex = -1;
					for (int j = 0; j < valuenames.Length; j++)
						if (valuenames[j].IndexOf("OPEN") == 0)
							lastOpenIndex = j;

					if (lastOpenIndex == -1)
						addinReg.SetValue("OPEN", "/A \"" + pID + "\"");
					else
					{
						if (valuenames[lastOpenIndex] == "OPEN")
							addinReg.SetValue("OPEN1", "/A \"" + pID + "\"");
						else
						{
							int lastOpen = Convert.ToInt32(valuenames[lastOpenIndex].Remove(0, 4));
							addinReg.SetValue("OPEN" + (lastOpen + 1), "/A \"" + pID + "\"");
						}
					}
				}

		}

		/// <summary>
		/// Removes every OPEN value, then writes back those whose data does not contain pID as
		/// OPEN, OPEN1, OPEN2 in sorted-name order, closing any gaps. For example, OPEN=/A "X",
		/// OPEN1 naming pID and OPEN2=/A "Y" become OPEN=/A "X" and OPEN1=/A "Y".
		/// </summary>
		private static void UnregKey(string pID, string keyName, int version,
				ADXRegistryKey HKKey)
		{
			using (ADXRegistryKey addinReg = HKKey.OpenSubKey(string.Format(keyName, version), true))
				if (addinReg != null)
				{

					string[] valuenames = addinReg.GetValueNames();
					Array.Sort(valuenames);
					ArrayList restoreOpenValues = new ArrayList();
					for (int j = 0; j < valuenames.Length; j++)
					{
						if (valuenames[j].IndexOf("OPEN") == 0)
						{
							object data = string.Empty;
							addinReg.GetValue(valuenames[j], ref data);

							// The match is a substring test on the value data, so any entry whose
							// text contains pID is dropped.
							if (data.ToString().IndexOf(pID) >= 0)
								addinReg.DeleteValue(valuenames[j]);
							else
							{
								restoreOpenValues.Add(data.ToString());
								addinReg.DeleteValue(valuenames[j]);
							}
						}
					}
					// Survivors are rewritten only after all deletions, so a renumbered entry
					// never collides with an old name still present.
					if (restoreOpenValues.Count > 0)
					{
						string keyValueName;
						for (int i = 0; i < restoreOpenValues.Count; i++)
						{
							if (i == 0)
								keyValueName = "OPEN";
							else
								keyValueName = "OPEN" + i.ToString();
							addinReg.SetValue(keyValueName, restoreOpenValues[i].ToString());
						}
					}
				}
		}

		#endregion
		/// <summary>
		/// Points the class's existing InprocServer32 key at the loader DLL beside the assembly.
		/// The folder comes from the key's CodeBase value, or from the assembly's CodeBase when
		/// that is empty. loaderPath is set before the file check, so the caller sees it even when
		/// the file is missing. The method returns whether the file exists, and a missing
		/// InprocServer32 key leaves loaderPath unchanged and returns false.
		/// </summary>
		private static bool SetInprocServer(ADXRegistryKey key, Type t, bool x86Process,
			ref string loaderPath)
		{
			adxUtils.WriteLine("@@@ Ixnenex.SetInprocServer");
			bool loaderFound = false;
			using (ADXRegistryKey subKey = key.OpenSubKey("InprocServer32", true))
			{
				if (subKey != null)
				{
					object keyValue = string.Empty;
					string path = string.Empty;
					subKey.GetValue("CodeBase", ref keyValue);
					path = (string)keyValue;
					if (path == string.Empty)
						path = t.Assembly.CodeBase;

					path = Path.GetDirectoryName(GetLocalPathFromCodeBase(path));
					if (key.TargetRegistryHive == ADXTargetRegistryHive.trh64Bits)
						loaderPath = Path.Combine(path, filex64);
					else
						loaderPath = Path.Combine(path, filex32);

					loaderFound = System.IO.File.Exists(loaderPath);
					adxUtils.WriteLine("@@@ Ixnenex.SetInprocServer loaderFound=" + loaderFound.ToString());
					if (loaderFound)
					{
						// With the DLL present, the default value becomes its path and
						// ThreadingModel becomes Apartment. The Assembly value names the assembly
						// with its public key token in uppercase hex, two digits per byte, so
						// bytes 0xB7 0x7A become B77A; an unsigned assembly gets its name alone.
						subKey.SetValue("", loaderPath);
						subKey.SetValue("ThreadingModel", "Apartment");

						string pubToken = string.Empty;
						byte[] addinTokens = t.Assembly.GetName().GetPublicKeyToken();
						if (addinTokens != null)
							for (int i = 0; i < addinTokens.GetLength(0); i++)
								pubToken += String.Format("{0:X2}", addinTokens[i]);

						if (pubToken != string.Empty)
							subKey.SetValue("Assembly", t.Assembly.GetName().Name
									+ ", PublicKeyToken=" + pubToken);
						else
							subKey.SetValue("Assembly", t.Assembly.GetName().Name);

						// Deletes the InprocServer32 subkey named by the four-part assembly
						// version, such as 1.0.0.0.
						subKey.DeleteSubKey(t.Assembly.GetName().Version.ToString(4), false);
					}
					else
					{
						adxUtils.WriteLine("@@@ Ixnenex.SetInprocServer loader not found: " + loaderPath);
						adxUtils.WriteLine("@@@ Ixnenex.loaderPath: " + loaderPath);
					}
				}
			}
			return loaderFound;
		}

		/// <summary>
		/// Helper method to read file path from assembly date.
		/// </summary>
		/// <param name="codebase">Value of assembly CodeBase property</param>
		/// <remarks>
		/// MSDN: http://msdn.microsoft.com/en-us/library/4csk263c(v=vs.85).aspx
		/// </remarks>
		/// <returns>String of file path</returns>
		public static string GetLocalPathFromCodeBase(string codebase)
		{
			// Check uri scheme
			if (codebase.StartsWith("file:///", StringComparison.OrdinalIgnoreCase))
				codebase = codebase.Substring("file:///".Length);
			// Convert string to uri
			Uri uri = new Uri(codebase);
			// Get complete file path
			if (!String.IsNullOrEmpty(uri.Fragment))
			{
				// if path contains fragment, combine fragment to uri's local one
				return uri.LocalPath + uri.Fragment.Replace('/', '\\');
			}
			// Else, use full path
			return uri.LocalPath;
		}
	}
}
