/*
 * Drives an on/off toggle for a formula tracker, shown as one ribbon button and two command bar
 * buttons kept in step. A click goes through DoClick to ChangeButtonsState, which sets all three
 * buttons. It saves the choice in Reg while the tab is visible and calls EnableTracking to create
 * or tear down a message hook and a popup form. The hook's events then show or hide the popup and
 * call SendMessageFT. When appVersion is ExcelVersion.None, startup and clicks reset the buttons
 * and warn instead; shutdown and hiding the tab turn tracking off.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;
using ObroVik.MSO;
using ObroVik.AddIns.Templates.Localization;
using ObroVik.AddIns.xlQuickTools.Localization;
using _TalraRen.Localization;

namespace ObroVik.AddIns.xlQuickTools {
    public partial class FormulaTrackerModule : IxneNexModule {
        private const int WM_USER = 0x0400;
        private CellInfo cinf;
        private fImportantPopup frm;
        private ADXMessageHook messageHook;

        /// <summary>
        /// The button properties are looked up from ModuleInstance on every access rather than
        /// cached.
        /// </summary>
        public ADXRibbonButton rbUseTracker {
            get {
                return ModuleInstance.rbUseTracker;
            }
        }

        public ADXRibbonTab adxRibbonTab {
            get {
                // The tab is looked up by id on each access; the as cast yields null if the found
                // control is not a ribbon tab.
                return ModuleInstance.Module.FindRibbonControl("TabIxnenexQuickTools") as ADXRibbonTab;
            }
        }

        public ADXCommandBarButton cbUseTracker {
            get {
                return ModuleInstance.cbUseTracker;
            }
        }

        public ADXCommandBarButton mbUseTracker {
            get {
                return ModuleInstance.mbUseTracker;
            }
        }

        public FormulaTrackerModule() {
            
        }

        public override void OnAddinModuleAddinInitialize(object sender, EventArgs e) {
            base.OnAddinModuleAddinInitialize(sender, e);
            FormulaTrackerResourcesManager.Initialize();
        }

        public override void OnAddinModuleAddinStartupComplete(object sender, EventArgs e) {
            base.OnAddinModuleAddinStartupComplete(sender, e);
            if(adxExcelUtils.Application.appVersion == ExcelVersion.None) {
                rbUseTracker.Pressed = false;
                cbUseTracker.State = ADXMsoButtonState.adxMsoButtonUp;
                mbUseTracker.State = ADXMsoButtonState.adxMsoButtonUp;

                // Opens the product key under HKCU for writing. A failure to open is swallowed and
                // treated like a missing key, which skips the warning.
                Microsoft.Win32.RegistryKey key = null;
                try {
                    key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\" + _TalraRen.Localization.strings.ProductProtKey, true);
                }
                catch {
                    key = null;
                }
                if(key != null) {
                    // The Started value acts as a once-only flag: the warning shows when it is
                    // missing or zero, then it is set to 1 as a DWORD so later starts stay silent.
                    if(key.GetValue("Started") == null || Convert.ToInt32(key.GetValue("Started")) == 0) {
                        string NotSupportedVersion = "2013.2.0";
                        Messages.ShowWarning(string.Format(Templates.Localization.messages.NotSupportVersionFormat,
                                _TalraRen.Localization.strings.ProductName, NotSupportedVersion), _TalraRen.Localization.strings.ProductNameShort);
                        key.SetValue("Started", 1, Microsoft.Win32.RegistryValueKind.DWord);
                    }
                    // Runs whenever the key opened, whether or not the warning was shown.
                    Reg.FirstStart = false;
                }
            }
        }

        public override void OnAddinModuleAddinBeginShutdown(object sender, EventArgs e) {
            base.OnAddinModuleAddinBeginShutdown(sender, e);
            // Tracking is stopped on shutdown so the hook and popup are disposed; the buttons and
            // the saved choice are left as they are.
            EnableTracking(false);
        }

        public override void OnRibbonButtonClick(object sender, IRibbonControl control, bool pressed) {
            if(sender == rbUseTracker) {
                DoClick(true);
            }
            base.OnRibbonButtonClick(sender, control, pressed);
        }

        public override void OnRibbonControlPropertyChanging(object sender, ADXRibbonPropertyChangingEventArgs e) {
            if(sender == adxRibbonTab && e.PropertyType == ADXRibbonControlPropertyType.rcptVisible) {
                // Hiding the tab turns tracking off and unpresses only the buttons of the current
                // interface, without touching Reg.TrackerActivated. Showing the tab again restores
                // tracking from that saved value.
                if((bool)e.Value == false) {
                    if(this.RibbonnedGUI) {
                        rbUseTracker.Pressed = false;
                    }
                    else {
                        cbUseTracker.State = ADXMsoButtonState.adxMsoButtonUp;
                        mbUseTracker.State = ADXMsoButtonState.adxMsoButtonUp;
                    }
                    EnableTracking(false);
                }
                else {
                    if(Reg != null)
                        ChangeButtonsState(Reg.TrackerActivated);
                }
            }
        }

        public override void OnCommandBarButtonClick(object sender) {
            if(sender == cbUseTracker || sender == mbUseTracker) {
                DoClick(false);
            }
            base.OnCommandBarButtonClick(sender);
        }

        /// <summary>
        /// RibbonClick tells which control fired. A ribbon toggle has already changed Pressed, so
        /// its value is the new state. The command bar buttons do not toggle themselves, so their
        /// new state is the opposite of cbUseTracker's current one.
        /// </summary>
        private void DoClick(bool RibbonClick) {
            if(adxExcelUtils.Application.appVersion == ExcelVersion.None) {
                rbUseTracker.Pressed = false;
                cbUseTracker.State = ADXMsoButtonState.adxMsoButtonUp;
                mbUseTracker.State = ADXMsoButtonState.adxMsoButtonUp;
                // The warning here reports this assembly's own version.
                Assembly assembly = Assembly.GetExecutingAssembly();
                string CurrentVersion = assembly.GetName().Version.ToString();
                Messages.ShowWarning(string.Format(Templates.Localization.messages.NotSupportVersionFormat,
                        _TalraRen.Localization.strings.ProductName, CurrentVersion), _TalraRen.Localization.strings.ProductNameShort);
                return;
            }
            bool pressed;
            if(RibbonClick)
                pressed = this.rbUseTracker.Pressed;
            else {
                if(cbUseTracker.State == ADXMsoButtonState.adxMsoButtonDown)
                    pressed = false;
                else {
                    pressed = true;
                }
            }
            ChangeButtonsState(pressed);

            // The notice appears only when turning tracking on and Reg.TrackerInformationMessage
            // is set; ticking the box stores false there so the notice is not shown again.
            if(pressed && Reg.TrackerInformationMessage) {
                bool isCheckedNeverShowAgain = false;
                Messages.ShowInformation(Localization.messages.TrackerNotification, Localization.strings.ProductNameShort, MessageBoxButtons.OK,
                    Templates.Localization.ui.DoNotShowThisMessageAgain, ref isCheckedNeverShowAgain);
                Reg.TrackerInformationMessage = !isCheckedNeverShowAgain;
            }

            // Counted on every supported click, whether tracking was turned on or off.
            global::AddIns.Templates.Statistic.Statistic.Increase(global::AddIns.Templates.Statistic.Addin.XLQuickTools, global::AddIns.Templates.Statistic.IncreaseType.Регистрация);
        }

        /// <summary>
        /// Returns the cell under the mouse pointer in the active window, or null when there is no
        /// active window, the lookup throws, or the result is not a Range. GetCursorPos gives
        /// screen coordinates, which RangeFromPoint takes. The window is released in finally, but
        /// the returned range stays with the caller.
        /// </summary>
        internal Microsoft.Office.Interop.Excel.Range GetCellByPoint() {
            WinAPI.POINT pntMouseCoords;
            pntMouseCoords = new WinAPI.POINT();
            // Fill the 2 fields in this structure with information of the mouse position
            WinAPI.GetCursorPos(out pntMouseCoords);
            Microsoft.Office.Interop.Excel.Window wnd = ExcelApp.ActiveWindow;
            if(wnd != null) {
                try {
                    object val = null;
                    try {
                        val = wnd.RangeFromPoint(pntMouseCoords.X, pntMouseCoords.Y);
                    }
                    catch {
                    }
                    if(val is Microsoft.Office.Interop.Excel.Range) {
                        return val as Microsoft.Office.Interop.Excel.Range;
                    }
                }
                finally {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(wnd);
                }
            }
            return null;
        }

        internal void ChangeButtonsState(bool APressed) {
            // With the tab hidden, tracking can only be off. The saved choice is written only
            // while the tab is visible, so forcing it off here never overwrites it.
            if(!adxRibbonTab.Visible)
                APressed = false;
            rbUseTracker.Pressed = APressed;
            if(APressed) {
                cbUseTracker.State = ADXMsoButtonState.adxMsoButtonDown;
                mbUseTracker.State = ADXMsoButtonState.adxMsoButtonDown;
            }
            else {
                cbUseTracker.State = ADXMsoButtonState.adxMsoButtonUp;
                mbUseTracker.State = ADXMsoButtonState.adxMsoButtonUp;
            }
            EnableTracking(APressed);
            if(adxRibbonTab.Visible) {
                Reg.TrackerActivated = APressed;
            }
        }

        private void EnableTracking(bool AEnabled) {
            if(AEnabled) {
                // The hook is created once and reused across enables, but a new popup form and
                // CellInfo are created on every enable.
                if (messageHook == null) {
                    this.messageHook = new ADXMessageHook();
                    this.messageHook.AdxMouseHover +=
                        new EventHandler(mouseHook_AdxMouseHover);
                    this.messageHook.AdxHintVisibleChanging +=
                        new EventHandler(messageHook_AdxHintVisibleChanging);
                }
                frm = new fImportantPopup();
                cinf = new CellInfo();
            }
            else {
                if(messageHook != null) {
                    // Removing a new delegate works because delegates compare equal by target and
                    // method, so this detaches the handlers added above.
                    messageHook.AdxMouseHover -=
                        new EventHandler(mouseHook_AdxMouseHover);
                    this.messageHook.AdxHintVisibleChanging -=
                        new EventHandler(messageHook_AdxHintVisibleChanging);
                    messageHook.Dispose();
                    messageHook = null;
                }
                if(frm != null)
                {
                    frm.Dispose();
                    frm = null;
                }
            }
        }

        void messageHook_AdxHintVisibleChanging(object sender, EventArgs e) {
            try {
                // The hook passes its flag as the sender: true shows the popup if it is hidden,
                // false hides it.
                if((bool)sender) {
                    if(!frm.Visible) {
                        string filePath = string.Empty;
                        // The popup is owned by the window found through that class path;
                        // exceptions from finding or showing it are swallowed.
                        IntPtr hWnd = WinAPI.FindWindowFromPath(IntPtr.Zero, @"XLMAIN\XLDESK\EXCEL7\", ref filePath, true);
                        IWin32Window iw32wind = Control.FromHandle(hWnd);
                        frm.Show(iw32wind);
                    }
                }
                else {
                    if(frm.Visible) {
                        frm.Hide();
                    }
                }

            }
            catch { }
        }

        void mouseHook_AdxMouseHover(object sender, EventArgs e) {
            // Here too the sender carries a bool: true calls SendMessageFT, false hides the popup.
            if((bool)sender) {
                SendMessageFT();
            }
            else {
                frm.Hide();
            }
        }
    }
}
