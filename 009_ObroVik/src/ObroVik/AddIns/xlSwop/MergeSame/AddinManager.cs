/*
 * Adds "merge same" and "unmerge same" commands to Excel's ribbon and classic command bars, and
 * opens the matching modal dialog when one is clicked. The constructor subscribes to host-module
 * and Excel events. AddinInitialize captures the Excel application object that later steps read,
 * and AddinStartupComplete installs a window-message hook. The host calls GetRibbonTab,
 * GetRibbonBox, GetCommandBar and GetCommandBarPopup to build controls, which share lazily built
 * image lists where index 0 is the merge icon and index 1 the unmerge icon. A click runs version,
 * edit-mode, Protected View and trial checks in that order, then hands the selection's first area
 * to the dialog and releases COM references afterwards.
 */
using System;
using System.Runtime.InteropServices;
using ObroVik.MSO;
using System.Security.Cryptography;
using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;
using System.Windows.Forms;
using System.Reflection;
using ObroVik.XL;
using System.Globalization;
using DevExpress.XtraEditors;
using System.ComponentModel;
using ObroVik.AddIns.xlSwop;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using System.Linq;
using Excel_Template;
using System.Drawing;
using Swop.Merge_Same;
using Swop;
using _TalraRen.Swop;
using ObroVik.AddIns.Common.Windows;
using Templates;

namespace ObroVik.AddIns.xlSwop.MergeSame
{
    using AddinImages = _TalraRen.Swop.AddinImages;

    /// <summary>
    /// Keeps one static instance reachable through Getinstance. Each constructor call overwrites
    /// it, so it refers to the most recently constructed manager.
    /// </summary>
    internal class AddinManager : IModule
    {
        /// <summary>
        /// Stays null until the constructor runs, so Getinstance returns null before then.
        /// </summary>
        private static AddinManager instance;

        /// <summary>
        /// Both references come from the main module in the constructor; every event subscription
        /// below goes through them.
        /// </summary>
        private ADXAddinModule module;
        private ADXExcelAppEvents events;

        /// <summary>
        /// Each list stays null until its property is first read, so only the sizes actually
        /// requested get built.
        /// </summary>
        private ImageList mergeSameImageList16bmp = null;
        private ImageList mergeSameImageList16 = null;
        private ImageList mergeSameImageList24 = null;
        private ImageList mergeSameImageList32 = null;
        private ImageList mergeSameImageList48 = null;

        private ADXRibbonGroup ribbonGroupMerge;
        private ADXRibbonMenu MergeUnmergeRootRibbonMenu;
        private ADXRibbonButton mergeSameRibbonButton;
        private ADXRibbonButton unmergeSameRibbonButton;

        private ADXCommandBarButton mergeSameCommandBarButton;
        private ADXCommandBarButton mergeSameCommandBarPopupButton;
        private ADXCommandBarButton unmergeSameCommandBarButton;
        private ADXCommandBarButton unmergeSameCommandBarPopupButton;

        /// <summary>
        /// Set once the ribbon menu has been built, so later GetRibbonBox calls for the same box do
        /// not add a second copy of the menu and its buttons.
        /// </summary>
        private bool ribbonMergeCreated;

        /// <summary>
        /// Message id that messageHook_OnMessage sends through module.SendMessage and
        /// module_OnSendMessage compares against; the two methods stay in step only while both read
        /// this same field.
        /// </summary>
        private int WM_USERCOMMAND = 0x4C1;

        /// <summary>
        /// Created in module_AddinStartupComplete and disposed in module_AddinFinalize; null before
        /// startup completes.
        /// </summary>
        private ObroVik.NativeMethods.CallWndProcHook messageHook;
        /// <summary>
        /// Null until module_AddinInitialize runs, which is why the window and sheet handlers
        /// return early while it is null.
        /// </summary>
        private Excel._Application xlApp = null;
        /// <summary>
        /// Internal, so other code in the assembly can set it. When it is non-null after a dialog
        /// closes, that workbook is activated again and its COM reference is released and cleared.
        /// </summary>
        internal Excel._Workbook xlWorkbook = null;

        /// <summary>
        /// Replaced on every command launch and then passed to the dialog constructor.
        /// </summary>
        private ThreadInfo storeThreadInfo = new ThreadInfo();

        internal ADXAddinModule Module
        {
            get { return module; }
        }

        internal static AddinManager Getinstance()
        {
            return instance;
        }

        /// <summary>
        /// The 8-bit, 16-pixel list used by the command-bar and popup buttons; it is built on first
        /// read.
        /// </summary>
        internal ImageList MergeSameImageList16bmp
        {
            get
            {
                if (mergeSameImageList16bmp == null)
                {
                    // Creating the list with the module's container adds it to that container, so
                    // it is disposed together with the module's components.
                    mergeSameImageList16bmp = new ImageList(module.GetContainer());

                    mergeSameImageList16bmp.ColorDepth = ColorDepth.Depth8Bit;
                    mergeSameImageList16bmp.ImageSize = new Size(16, 16);
                    mergeSameImageList16bmp.TransparentColor = System.Drawing.Color.Transparent;

                    // The order of these two Add calls fixes index 0 as merge and index 1 as
                    // unmerge. Every control's Image property depends on that order.
                    mergeSameImageList16bmp.Images.Add(AddinImages.MergeSame16x16256);
                    mergeSameImageList16bmp.Images.Add(AddinImages.UnmergeSame16x16256);
                }
                return mergeSameImageList16bmp;
            }
        }

        internal ImageList MergeSameImageList16png
        {
            get
            {
                if (mergeSameImageList16 == null)
                {
                    mergeSameImageList16 = new ImageList(module.GetContainer());

                    mergeSameImageList16.ColorDepth = ColorDepth.Depth8Bit;
                    mergeSameImageList16.ImageSize = new Size(16, 16);
                    mergeSameImageList16.TransparentColor = System.Drawing.Color.Transparent;

                    mergeSameImageList16.Images.Add(AddinImages.MergeSame16x16);
                    mergeSameImageList16.Images.Add(AddinImages.UnmergeSame16x16);
                }
                return mergeSameImageList16;
            }
        }

        internal ImageList MergeSameImageList24
        {
            get
            {
                if (mergeSameImageList24 == null)
                {
                    mergeSameImageList24 = new ImageList(module.GetContainer());

                    // 32-bit depth keeps the alpha channel of the larger ribbon icons; no
                    // transparent colour is needed here.
                    mergeSameImageList24.ColorDepth = ColorDepth.Depth32Bit;
                    mergeSameImageList24.ImageSize = new Size(24, 24);

                    mergeSameImageList24.Images.Add(AddinImages.MergeSame24x24);
                    mergeSameImageList24.Images.Add(AddinImages.UnmergeSame24x24);
                }
                return mergeSameImageList24;
            }
        }

        internal ImageList MergeSameImageList32
        {
            get
            {
                if (mergeSameImageList32 == null)
                {
                    mergeSameImageList32 = new ImageList(module.GetContainer());

                    mergeSameImageList32.ColorDepth = ColorDepth.Depth32Bit;
                    mergeSameImageList32.ImageSize = new Size(32, 32);

                    mergeSameImageList32.Images.Add(AddinImages.MergeSame32x32);
                    mergeSameImageList32.Images.Add(AddinImages.UnmergeSame32x32);
                }
                return mergeSameImageList32;
            }
        }

        internal ImageList MergeSameImageList48
        {
            get
            {
                if (mergeSameImageList48 == null)
                {
                    mergeSameImageList48 = new ImageList(module.GetContainer());

                    mergeSameImageList48.ColorDepth = ColorDepth.Depth32Bit;
                    mergeSameImageList48.ImageSize = new Size(48, 48);

                    mergeSameImageList48.Images.Add(AddinImages.MergeSame48x48);
                    mergeSameImageList48.Images.Add(AddinImages.UnmergeSame48x48);
                }
                return mergeSameImageList48;
            }
        }

        /// <summary>
        /// Takes the shared module and its Excel event source from the main module and subscribes
        /// every handler the manager needs. No control is built here.
        /// </summary>
        internal AddinManager(IMainModule mainModule)
        {
            instance = this;
            events = mainModule.GetEvents();
            module = mainModule.Instance;

            this.module.AddinInitialize += new ADXEvents_EventHandler(module_AddinInitialize);
            this.module.AddinFinalize += new ADXEvents_EventHandler(module_AddinFinalize);
            this.module.AddinStartupComplete += new ADXEvents_EventHandler(module_AddinStartupComplete);
            this.module.OfficeColorSchemeChanged += new OfficeColorSchemeChanged_EventHandler(module_OfficeColorSchemeChanged);

            // Makes the module raise OnKeyDown for keyboard shortcuts.
            this.module.HandleShortcuts = true;

            this.module.OnKeyDown += new ADXKeyDown_EventHandler(module_OnKeyDown);

            // Window and sheet activation events drive EnableButtons, so the buttons follow
            // whether the active sheet is a worksheet.
            events.WindowActivate += new ADXHostWindow_EventHandler(ExcelEvents_WindowActivate);
            events.WindowDeactivate += new ADXHostWindow_EventHandler(ExcelEvents_WindowDeactivate);

            events.SheetActivate += new ADXHostActiveObject_EventHandler(ExcelEvents_SheetActivate);
            events.SheetDeactivate += new ADXHostActiveObject_EventHandler(ExcelEvents_SheetDeactivate);
        }

        private void SumAllColorsInitModelAndController()
        {

        }

        private void SumOnlyOneColorInitModelAndController()
        {

        }
 

        /// <summary>
        /// Guards in order: unsupported Excel version, a cell in edit mode, Protected View, then
        /// the trial check. The merge dialog opens only if every guard passes and the trial check
        /// yields OK.
        /// </summary>
        public void StartMergeSameForm()
        {
            // For an unrecognised Excel version, the ribbon button's pressed state is cleared and
            // a message naming the constant version text is shown before returning.
            if (adxExcelUtils.Application.appVersion == ExcelVersion.Unknown)
            {
                mergeSameRibbonButton.Pressed = false;
                const string lastav = "2013.2.0";

                XtraMessageBox.Show(
                    string.Format(
                        " Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r"
                        + "\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.", lastav),
                    "Flip Range for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // IsEditingCell shows its own message, so this branch only returns.
            if (IsEditingCell)
            {
                return;
            }

            if (IsProtectedView())
            {
                XtraMessageBox.Show("This command is not available in Protected View.", "Merge cells with same values for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Starts as Cancel; only an OK result from the block below lets the dialog open.
            DialogResult res = DialogResult.Cancel;

            using (AdxThreadInfo thr = new AdxThreadInfo())
            {
                // Refreshed on every launch, so the dialog always receives thread info built from
                // the AdxThreadInfo created here.
                storeThreadInfo = new ThreadInfo(thr);

                // Only a non-activated copy with at most 30 trial days left goes through
                // ShowTrialOrSpecialOffer. For example, an activated copy, or a copy with 45 days
                // left, goes straight to OK.
                if (!thr.ActivatedVersion && thr.TrialDays <= 30)
                {
                    RegistryKey key = null;
                    // CreateSubKey opens the key under the current user or creates it. Any failure
                    // becomes null, and ShowTrialOrSpecialOffer then falls back to showing the
                    // trial form.
                    try { key = Registry.CurrentUser.CreateSubKey("Software\\Add-in Express\\Ultimate Suite for Microsoft Excel"); }
                    catch { key = null; }


                    if (ShowTrialOrSpecialOffer(thr, key, Consts.ProductFullName))
                        res = DialogResult.OK;
                    else
                        res = DialogResult.Cancel;
                }
                else
                    res = DialogResult.OK;
            }

            if (res == DialogResult.OK)
            {
                string selectionAddress = String.Empty;
                Excel.Range selection = null;
                MergeSameForm f = null;

                try
                {
                    // Nothing opens if the application object is missing or the selection is not a
                    // Range. For example, a selected shape makes the "as" cast yield null.
                    if (xlApp != null)
                    {
                        selection = xlApp.Selection as Excel.Range;
                        if (selection != null)
                        {
                            // Only the first area's address is kept; the loop breaks when it
                            // reaches a second area. For example, a selection of A1:B3 and D5
                            // gives "$A$1:$B$3".
                            for (int i = 1; i <= selection.Areas.Count; i++)
                            {
                                Excel.Range r = selection.Areas[i];

                                if (i == 1)
                                {
                                    // Requests an absolute row and column, a non-external
                                    // reference, in the application's current reference style and
                                    // local syntax, so the dialog receives text matching the
                                    // user's settings.
                                    selectionAddress = r.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, false, Type.Missing);
                                }

                                if (i > 1) { break; }
                            }

                            // The cursor is read before the modal dialog and written back after it
                            // closes, so Excel's pointer returns to its earlier state.
                            Excel.XlMousePointer mouseState = xlApp.Cursor;

                            f = new MergeSameForm(selectionAddress, storeThreadInfo);
                            f.ShowDialog();

                            xlApp.Cursor = mouseState;
                        }
                    }
                }
                finally
                {
                    // The finally block runs even if the dialog throws: it releases the selection,
                    // disposes the form, and activates and releases any workbook left in
                    // xlWorkbook.
                    adxUtils.ReleaseComObject(selection);
                    selection = null;
                    if (f != null)
                    {
                        f.Dispose();
                        f = null;
                    }
                    if (xlWorkbook != null)
                    {
                        xlWorkbook.Activate();
                        Marshal.ReleaseComObject(xlWorkbook);
                        xlWorkbook = null;
                    }
                }
            }
        }

        /// <summary>
        /// Same guards, trial check and selection handling as StartMergeSameForm, but opens
        /// UnmergeSameForm.
        /// </summary>
        public void StartUnmergeSameForm()
        {
            if (adxExcelUtils.Application.appVersion == ExcelVersion.Unknown)
            {
                mergeSameRibbonButton.Pressed = false;
                const string lastav = "2013.2.0";

                XtraMessageBox.Show(
                    string.Format(
                        " Sorry, Excel Add-ins Collection version {0} does not support your Microsoft Office version.\n\r"
                        + "\n\rPlease go to vendor.example website to check for updates or email to support@vendor.example.", lastav),
                    "Flip Range for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (IsEditingCell)
            {
                return;
            }

            if (IsProtectedView())
            {
                XtraMessageBox.Show("This command is not available in Protected View.", "Merge cells with same values for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            DialogResult res = DialogResult.Cancel;

            using (AdxThreadInfo thr = new AdxThreadInfo())
            {
                storeThreadInfo = new ThreadInfo(thr);

                if (!thr.ActivatedVersion && thr.TrialDays <= 30)
                {
                    RegistryKey key = null;
                    try { key = Registry.CurrentUser.CreateSubKey("Software\\Add-in Express\\Ultimate Suite for Microsoft Excel"); }
                    catch { key = null; }


                    if (ShowTrialOrSpecialOffer(thr, key, Consts.ProductFullName))
                        res = DialogResult.OK;
                    else
                        res = DialogResult.Cancel;
                }
                else
                    res = DialogResult.OK;
            }

            if (res == DialogResult.OK)
            {
                string selectionAddress = String.Empty;
                Excel.Range selection = null;
                UnmergeSameForm f = null;

                try
                {
                    if (xlApp != null)
                    {
                        selection = xlApp.Selection as Excel.Range;
                        if (selection != null)
                        {
                            for (int i = 1; i <= selection.Areas.Count; i++)
                            {
                                Excel.Range r = selection.Areas[i];

                                if (i == 1)
                                {
                                    selectionAddress = r.get_AddressLocal(true, true, adxExcelUtils.Application.ReferenceStyle, false, Type.Missing);
                                }

                                if (i > 1) { break; }
                            }

                            Excel.XlMousePointer mouseState = xlApp.Cursor;

                            f = new UnmergeSameForm(selectionAddress, storeThreadInfo);
                            f.ShowDialog();

                            xlApp.Cursor = mouseState;
                        }
                    }
                }
                finally
                {
                    adxUtils.ReleaseComObject(selection);
                    selection = null;
                    if (f != null)
                    {
                        f.Dispose();
                        f = null;
                    }
                    if (xlWorkbook != null)
                    {
                        xlWorkbook.Activate();
                        Marshal.ReleaseComObject(xlWorkbook);
                        xlWorkbook = null;
                    }
                }
            }
				}

				/// <summary>
				/// Returns whether the command may go on. With a key and 1–3 trial days, it runs
				/// the special offer and returns true. With 4–5 days, it returns the trial form's
				/// OK result. With 6–10 days, it counts starts and returns true. With 11–30 days,
				/// it shows the trial form at most once per accepted day. With no key, or 0 or
				/// fewer days, it returns the trial form's result.
				/// </summary>
				private bool ShowTrialOrSpecialOffer(AdxThreadInfo thr, RegistryKey key, string ProductFullName)
				{
					// A null key or a non-positive day count skips all registry bookkeeping and
					// drops to the final line.
					if (key != null && thr.TrialDays > 0)
					{
						if (thr.TrialDays <= 10)
						{
							if (thr.TrialDays <= 3)
							{
								ObroVik.AddIns.Templates.specialOffer.Execute();
							}
							else
								if (thr.TrialDays > 5)
								{
									// The stored counter defaults to 0 and is written back each
									// call. Starting from 0 it goes 1, 2, 3, 4, and on the fifth
									// call (value 4) the offer runs and the counter resets to 0.
									int iStartsCount = Convert.ToInt32(key.GetValue("StartsCount", 0));
									if (iStartsCount >= 4)
									{
										ObroVik.AddIns.Templates.specialOffer.Execute();
										iStartsCount = 0;
									}
									else
										iStartsCount++;

									key.SetValue("StartsCount", iStartsCount, RegistryValueKind.DWord);
								}
								else
								{
									// Reached for exactly 4 or 5 trial days; no registry value is
									// touched.
									return (thr.ShowTrialForm(ProductFullName) == DialogResult.OK) ? true : false;
								}
						}
						else
							if (key.GetValue("StartedDate") == null || Convert.ToDateTime(key.GetValue("StartedDate", DateTime.Today), CultureInfo.InvariantCulture.DateTimeFormat) != DateTime.Today)
							{
								// Reached for 11–30 days when no start date is stored or the
								// stored date is not today. A cancelled form stores nothing, so it
								// appears again next time.
								if (thr.ShowTrialForm(ProductFullName) == System.Windows.Forms.DialogResult.OK)
								{
									// Writes today's date with invariant formatting so the
									// comparison above parses it the same way whatever the user's
									// locale.
									key.SetValue("StartedDate", DateTime.Today.ToString(CultureInfo.InvariantCulture.DateTimeFormat), RegistryValueKind.String);
									return true;
								}
								return false;
							}
						// Reached for 1–3 days, 6–10 days, and 11–30 days when the form was
						// already accepted today.
						return true;
					}
					return (thr.ShowTrialForm(ProductFullName) == DialogResult.OK) ? true : false;
				}

				/// <summary>
				/// Each null check lets this run before the host has built the ribbon or
				/// command-bar controls.
				/// </summary>
				public void EnableButtons(bool enabled)
				{
					if (mergeSameRibbonButton != null)
						mergeSameRibbonButton.Enabled = enabled;
					if (mergeSameCommandBarButton != null)
						mergeSameCommandBarButton.Enabled = enabled;
					if (mergeSameCommandBarPopupButton != null)
						mergeSameCommandBarPopupButton.Enabled = enabled;
				}

        private bool IsEditingCell
        {
            get
            {
                // determine if a cell is in edit mode
                // and we are unable to manipulate the range
                // if we are, let the user know and exit the routine
                try
                {
                    // Toggling twice leaves Interactive at its original value. It is the exception
                    // thrown by either assignment that marks the cell as being edited.
                    xlApp.Interactive = !xlApp.Interactive;
                    xlApp.Interactive = !xlApp.Interactive;
                }
                catch
                {
                    MessageBox.Show("Please make sure you are not editing a cell before starting the add-in.",
                        "Swap Ranges for Microsoft Excel",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Determines if the current excel application is opened in Protected View
        /// </summary>
        /// <returns>True if opened in Protected View, else False</returns>
        internal bool IsProtectedView()
        {
            bool inProtectedView = false;
            try
            {
                // Reads ActiveProtectedViewWindow late-bound through reflection rather than
                // through the interop type. Any failure is swallowed, so the method then reports
                // false.
                object app = this.xlApp.GetType().InvokeMember("ActiveProtectedViewWindow", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.GetProperty, null, this.xlApp, null);
                if (app != null)
                {
                    inProtectedView = true;
                    // The returned window object is a COM reference, so it is released once its
                    // presence has been noted.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(app);
                }
            }
            catch { }

            return inProtectedView;
        }

        private void module_AddinInitialize(object sender, EventArgs e)
        {
            // The cast yields null if the host is not an Excel application, and the handlers below
            // then do nothing.
            xlApp = this.module.HostApplication as Excel._Application;
        }

        private void module_AddinStartupComplete(object sender, EventArgs e)
        {
            // The hook reports window messages through messageHook_OnMessage for as long as it
            // lives.
            messageHook = new ObroVik.NativeMethods.CallWndProcHook();
            messageHook.OnMessage += messageHook_OnMessage;
        }

        private void ExcelEvents_WindowActivate(object sender, object hostObj, object window)
        {
            if (xlApp == null)
                return;

            // A chart sheet or other non-worksheet active sheet disables the buttons.
            this.EnableButtons(adxWorksheetUtils.IsWorksheet(xlApp.ActiveSheet));
        }

        private void ExcelEvents_WindowDeactivate(object sender, object hostObj, object window)
        {
            if (xlApp == null)
                return;

            // With one workbook or none open, the buttons are disabled when a window loses focus.
            // With two or more open, the state is left to the next activation event.
            Excel.Workbooks wbs = xlApp.Workbooks;

            if (wbs != null)
            {
                if (wbs.Count <= 1)
                {
                    this.EnableButtons(false);
                }
                // Workbooks is a COM collection, so it is released here after the count is read.
                Marshal.ReleaseComObject(wbs);
            }
        }

        private void ExcelEvents_SheetActivate(object sender, object hostObj)
        {
            if (xlApp == null || hostObj == null)
                return;

            // Uses the newly activated sheet passed as hostObj rather than querying the
            // application again.
            this.EnableButtons(adxWorksheetUtils.IsWorksheet(hostObj));
        }

        private void ExcelEvents_SheetDeactivate(object sender, object hostObj)
        {
            if (xlApp == null)
                return;

            // After a deactivation, ActiveSheet is the sheet that takes over, and its type decides
            // the button state before the reference is released.
            object sh = xlApp.ActiveSheet;
            if (sh != null)
            {
                this.EnableButtons(adxWorksheetUtils.IsWorksheet(sh));
                adxUtils.ReleaseComObject(sh);
            }
        }

        /// <summary>
        /// Acts only on WM_USERCOMMAND, with lParam 0xf0 or 0x0f, the two codes that
        /// messageHook_OnMessage sends.
        /// </summary>
        private void module_OnSendMessage(object sender, ADXSendMessageEventArgs e)
        {
            if (e.Message == WM_USERCOMMAND)
            {
                if (e.LParam == (IntPtr)0xf0) //Minimized
                {
                    // Under code 0xf0, buttons are disabled only when no sheet is active;
                    // otherwise the sheet reference is released and the state is left unchanged.
                    object sh = xlApp.ActiveSheet;
                    if (sh == null)
                    {
                        this.EnableButtons(false);
                        return;
                    }

                    Marshal.ReleaseComObject(sh);

                    return;
                }

                if (e.LParam == (IntPtr)0x0f) //Restore
                {
                    this.EnableButtons(true);
                }
            }
        }

        private void module_AddinFinalize(object sender, EventArgs e)
        {
            // Buttons are re-enabled before the hook is disposed. The null check covers shutdown
            // before startup has completed.
            this.EnableButtons(true);

            if (messageHook != null)
                messageHook.Dispose();
        }

        /// <summary>
        /// Message numbers 1 and 2 are WM_CREATE and WM_DESTROY in Win32 numbering. For a window
        /// whose class name is "EXCEL7", each is relayed through module.SendMessage as
        /// WM_USERCOMMAND with lParam 0x0f or 0xf0. Other windows and messages are ignored, and
        /// zero is always returned.
        /// </summary>
        IntPtr messageHook_OnMessage(Message msg)
        {
            if (msg.Msg == 2)
            {
                var excClass = WinAPI.GetWindowClassName(msg.HWnd);
                if (excClass != null)
                {
                    if (excClass == "EXCEL7") //EXCEL.EXE <= 2003, Excel 2004, EXCEL.EXE >= 2007   
                    {
                        module.SendMessage(this.WM_USERCOMMAND, IntPtr.Zero, (IntPtr)0xf0);//minimized
                    }
                }
            }
            else if (msg.Msg == 1)//restore
            {
                var excClass = WinAPI.GetWindowClassName(msg.HWnd);
                if (excClass != null)
                {
                    if (excClass == "EXCEL7") //EXCEL.EXE <= 2003, Excel 2004, EXCEL.EXE >= 2007   
                    {
                        module.SendMessage(this.WM_USERCOMMAND, IntPtr.Zero, (IntPtr)0x0f);//restore
                    }
                }
            }

            return IntPtr.Zero;
        }

        private void module_OfficeColorSchemeChanged(object sender, OfficeColorScheme theme)
        {
            // Keeps the add-in's skin in step with the Office colour scheme.
            adxSkinUtils.SetSkinStyle(theme);
        }

        private void module_OnKeyDown(object sender, ADXKeyDownEventArgs e)
        {
        }       

        /// <summary>
        /// Ribbon and command-bar click handlers all end in StartMergeSameForm or
        /// StartUnmergeSameForm, so every entry point passes the same guards.
        /// </summary>
        private void MergeSame_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            StartMergeSameForm();
        }

        private void MergeSame_CommandBarButton_Click(object sender)
        {
            StartMergeSameForm();
        }

        private void UnmergeSame_OnClick(object sender, IRibbonControl control, bool pressed)
        {
            StartUnmergeSameForm();
        }

        private void UnmergeSame_CommandBarButton_Click(object sender)
        {
            StartUnmergeSameForm();
        }

        /// <summary>
        /// Adds a non-shared Merge group to the given tab for the workbook ribbon and then passes
        /// it to GetRibbonGroup, which adds nothing.
        /// </summary>
        public void GetRibbonTab(ADXRibbonTab tab)
        {
            ribbonGroupMerge = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroupMerge);
            ribbonGroupMerge.Caption = "Merge";
            ribbonGroupMerge.Shared = false;
            ribbonGroupMerge.Id = "TabIxnenex.GroupMerge";
            ribbonGroupMerge.ImageTransparentColor = System.Drawing.Color.Transparent;
            ribbonGroupMerge.Ribbons = ADXRibbons.msrExcelWorkbook;

            this.GetRibbonGroup(ribbonGroupMerge);
        }

        public void GetRibbonGroup(ADXRibbonGroup group)
        {
        }

        /// <summary>
        /// The module hands its ribbon boxes to every tool: the menu goes once into the second box of its Merge group.
        /// </summary>
        public void GetRibbonBox(ADXRibbonBox box)
        {
            // The module offers its ribbon boxes one by one. The menu is built only for the box
            // with this id, and only once, as recorded by ribbonMergeCreated.
            if (!this.ribbonMergeCreated && (box != null) && box.Id == "TabIxnenexData_GroupMerge_Box2")
            {
                int DPI = WinAPI.GetSystemDpi;

                MergeUnmergeRootRibbonMenu = new ADXRibbonMenu(module.GetContainer());
                box.Controls.Add(MergeUnmergeRootRibbonMenu);
                MergeUnmergeRootRibbonMenu.Id = "TabIxnenex.GroupMerge.MergeUnmergeSameButton";
                MergeUnmergeRootRibbonMenu.ItemSize = ADXRibbonXItemSize.Large;
                MergeUnmergeRootRibbonMenu.Size = ADXRibbonXControlSize.Large;
                MergeUnmergeRootRibbonMenu.Ribbons = ADXRibbons.msrExcelWorkbook;
                // 144 DPI is 150% of 96, so at 144 or more the 48-pixel icons are used; at 120 DPI
                // (125%) the 32-pixel list is used.
                MergeUnmergeRootRibbonMenu.ImageList = (DPI >= 144) ? this.MergeSameImageList48 : this.MergeSameImageList32;
                // Index 0 is the merge icon, as fixed by the Add order in the image-list
                // properties.
                MergeUnmergeRootRibbonMenu.Image = 0;
                string str = "Merge Unmerge Same";
                MergeUnmergeRootRibbonMenu.Caption = str;
                this.mergeSameRibbonButton = new ADXRibbonButton(module.GetContainer());
                MergeUnmergeRootRibbonMenu.Controls.Add(mergeSameRibbonButton);
                str = "Merge Same";
                mergeSameRibbonButton.Caption = str;
                mergeSameRibbonButton.Id = "TabIxnenex.GroupMerge.MergeSameButton";
                mergeSameRibbonButton.Size = ADXRibbonXControlSize.Large;
                str = "Merge cells with same values";
                mergeSameRibbonButton.ScreenTip = str;
                str = "Merge cells with same values";
                mergeSameRibbonButton.SuperTip = str;
                mergeSameRibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
                mergeSameRibbonButton.ImageList = (DPI >= 144) ? this.MergeSameImageList48 : this.MergeSameImageList32;
                mergeSameRibbonButton.Image = 0;
                mergeSameRibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                // Both ribbon buttons sit inside the menu and share the DPI-chosen list, differing
                // only in caption, id, image index and click handler.
                mergeSameRibbonButton.OnClick += new ADXRibbonOnAction_EventHandler(this.MergeSame_OnClick);

                this.unmergeSameRibbonButton = new ADXRibbonButton(module.GetContainer());               
                MergeUnmergeRootRibbonMenu.Controls.Add(unmergeSameRibbonButton);
                str = "Unmerge Same";
                unmergeSameRibbonButton.Caption = str;
                unmergeSameRibbonButton.Id = "TabIxnenex.GroupMerge.UnmergeSameButton";
                unmergeSameRibbonButton.Size = ADXRibbonXControlSize.Large;
                str = "Unmerge cells with same values";
                unmergeSameRibbonButton.ScreenTip = str;
                str = "Unmerge cells with same values";
                unmergeSameRibbonButton.SuperTip = str;
                unmergeSameRibbonButton.ImageTransparentColor = System.Drawing.Color.Transparent;
                unmergeSameRibbonButton.ImageList = (DPI >= 144) ? this.MergeSameImageList48 : this.MergeSameImageList32;
                // Index 1 is the unmerge icon in the same list.
                unmergeSameRibbonButton.Image = 1;
                unmergeSameRibbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                unmergeSameRibbonButton.OnClick += new ADXRibbonOnAction_EventHandler(this.UnmergeSame_OnClick);

                // Set only after both buttons are attached, so a later call for this box skips
                // building.
                this.ribbonMergeCreated = true;
            }
        }

        public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
        {
        }

        public void Undo(string operationId)
        {
        }

        /// <summary>
        /// Every call creates two new buttons and overwrites the fields, so EnableButtons then
        /// reaches only the newest merge button.
        /// </summary>
        public void GetCommandBar(ADXCommandBar bar)
        {
            mergeSameCommandBarButton = new ADXCommandBarButton(module.GetContainer());
            bar.Controls.Add(mergeSameCommandBarButton);
            mergeSameCommandBarButton.Caption = "Merge Same";
            // Each button has its own tag; the popup versions add a "-POPUP" suffix, so the four
            // tags never collide.
            mergeSameCommandBarButton.ControlTag = "IXNENEX.ADDINS.SBC.MENU.MERGESAME-BUTTON";
            mergeSameCommandBarButton.ImageList = this.MergeSameImageList16bmp;
            mergeSameCommandBarButton.Image = 0;
            mergeSameCommandBarButton.TooltipText = "Merge cells with same values";
            // The 16-pixel bitmap list is paired with magenta as the transparent colour for
            // command-bar rendering.
            mergeSameCommandBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            mergeSameCommandBarButton.Style = ADXMsoButtonStyle.adxMsoButtonAutomatic;
            mergeSameCommandBarButton.Click += new ADXClick_EventHandler(this.MergeSame_CommandBarButton_Click);

            unmergeSameCommandBarButton = new ADXCommandBarButton(module.GetContainer());
            bar.Controls.Add(unmergeSameCommandBarButton);
            unmergeSameCommandBarButton.Caption = "Unmerge Same";
            unmergeSameCommandBarButton.ControlTag = "IXNENEX.ADDINS.SBC.MENU.UNMERGESAME-BUTTON";
            unmergeSameCommandBarButton.ImageList = this.MergeSameImageList16bmp;
            unmergeSameCommandBarButton.Image = 1;
            unmergeSameCommandBarButton.TooltipText = "Unmerge cells with same values";
            unmergeSameCommandBarButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            unmergeSameCommandBarButton.Style = ADXMsoButtonStyle.adxMsoButtonAutomatic;
            unmergeSameCommandBarButton.Click += new ADXClick_EventHandler(this.UnmergeSame_CommandBarButton_Click);
        }

        public void GetCommandBarPopup(ADXCommandBarPopup popup)
        {
            // Popup buttons are created in the popup's own container rather than the module's, but
            // share the same bitmap list and click handlers as the toolbar buttons.
            this.mergeSameCommandBarPopupButton = new ADXCommandBarButton(popup.Container);
            popup.Controls.Add(mergeSameCommandBarPopupButton);
            mergeSameCommandBarPopupButton.Caption = "Merge Same";
            mergeSameCommandBarPopupButton.ControlTag = "IXNENEX.ADDINS.SBC.MENU.MERGESAME-BUTTON-POPUP";
            mergeSameCommandBarPopupButton.Image = 0;
            mergeSameCommandBarPopupButton.ImageList = this.MergeSameImageList16bmp;
            mergeSameCommandBarPopupButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            mergeSameCommandBarPopupButton.Style = ADXMsoButtonStyle.adxMsoButtonAutomatic;
            mergeSameCommandBarPopupButton.Click += new ADXClick_EventHandler(this.MergeSame_CommandBarButton_Click);

            this.unmergeSameCommandBarPopupButton = new ADXCommandBarButton(popup.Container);
            popup.Controls.Add(unmergeSameCommandBarPopupButton);
            unmergeSameCommandBarPopupButton.Caption = "Unmerge Same";
            unmergeSameCommandBarPopupButton.ControlTag = "IXNENEX.ADDINS.SBC.MENU.UNMERGESAME-BUTTON-POPUP";
            unmergeSameCommandBarPopupButton.Image = 1;
            unmergeSameCommandBarPopupButton.ImageList = this.MergeSameImageList16bmp;
            unmergeSameCommandBarPopupButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            unmergeSameCommandBarPopupButton.Style = ADXMsoButtonStyle.adxMsoButtonAutomatic;
            unmergeSameCommandBarPopupButton.Click += new ADXClick_EventHandler(this.UnmergeSame_CommandBarButton_Click);
        }
    }
}
