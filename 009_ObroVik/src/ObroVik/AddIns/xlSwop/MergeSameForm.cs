/*
 * Runs a modal dialog inside the Excel add-in where the user picks a worksheet range and a backup
 * option, then passes both to the merge action on a progress dialog. The nested RangeTextParser
 * parses the address that is typed or picked in the combo box into forms relative to the active
 * sheet. rangeAddress keeps that parse for GetExcelRange, validation and parameter building.
 * Picking a range uses Excel's own range InputBox, placed under the combo box, while a timer hides
 * this form so the workbook can be clicked. OK re-reads the text and validates it before merging;
 * a failed check keeps the form open through the SkipClosing flag, which FormClosing consumes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

using ObroVik.MSO;
using ObroVik.XL;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using ObroVik.AddIns;
using System.Diagnostics;
using ObroVik.AddIns.Common.Windows;
using System.Drawing;
using ObroVik.AddIns.Common.XL;
using ObroVik.AddIns.Common;
using System.Timers;
using System.Threading;
using ObroVik.AddIns.Templates;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Commands;
using ObroVik.AddIns.xlSwop;
using ObroVik.AddIns.xlSwop.MergeSame;
using adxExcelWarnings = ObroVik.AddIns.XL.adxExcelWarnings;
using adxListObjectUtils = ObroVik.AddIns.XL.adxListObjectUtils;
using EAdxExcelAddinException = ObroVik.AddIns.XL.EAdxExcelAddinException;
using EAdxExcelAddinWarning = ObroVik.AddIns.XL.EAdxExcelAddinWarning;
using EAdxExcelUtilsException = ObroVik.AddIns.XL.EAdxExcelUtilsException;

namespace ObroVik.AddIns.xlSwop {
    /// <summary>
    /// The ICommonForm members near the end answer help, activation, support mail and about
    /// requests, and replace the stored thread info.
    /// </summary>
    public class MergeSameForm : XtraForm, ICommonForm {
        /// <summary>
        /// Set when OK fails validation; the next FormClosing cancels the close and clears the
        /// flag, so it blocks one close at a time.
        /// </summary>
        bool SkipClosing;


        /// <summary>
        /// Created on the first call to GetCommandBar and added to the template's bottom panel;
        /// null until then.
        /// </summary>
        private pnlCommandBar bar1;
        /// <summary>
        /// Thread info passed to the command bar when it is created; replaced by UpdateThreadInfo
        /// and after activation.
        /// </summary>
        private ThreadInfo storeThreadInfo;

        /// <summary>
        /// Splits an address such as [Book]Sheet!A1:B2 into workbook, sheet and cell parts, then
        /// rebuilds the shortest text that still points at the same cells from the active sheet.
        /// </summary>
        internal class RangeTextParser {
            /// <summary>
            /// Adds single quotes only when the sheet name contains a space, e.g. 'My Sheet'!A1 but
            /// Data!A1; with no sheet part it returns the bare cell text.
            /// </summary>
            public string RangeTextWithSheet {
                get {
                    if (sheetName.Length == 0)
                        return RangeText;
                    else
                        return (sheetName.IndexOf(" ") > -1 ? string.Format("'{0}'!{1}", sheetName, RangeText) : string.Format("{0}!{1}", sheetName, RangeText));
                }
            }
            /// <summary>
            /// Falls back to the sheet form when no workbook was parsed; a space in either name
            /// quotes the whole book-and-sheet prefix, e.g. '[Book 1.xlsx]Data'!A1.
            /// </summary>
            public string RangeTextWithBookAndSheet {
                get {
                    if (workbookName.Length == 0)
                        return RangeTextWithSheet;
                    else
                        return (sheetName.IndexOf(" ") > -1 || workbookName.IndexOf(" ") > -1 ? string.Format("'[{0}]{1}'!{2}", workbookName, sheetName, RangeText) : string.Format("[{0}]{1}!{2}", workbookName, sheetName, RangeText));
                }
            }
            public string SheetNameForRange {
                get {
                    return sheetName.IndexOf(" ") > -1 ? string.Format("'{0}'", sheetName) : string.Format("{0}", sheetName);
                }
            }
            public string BookAndSheetNameForRange {
                get {
                    return sheetName.IndexOf(" ") > -1 || workbookName.IndexOf(" ") > -1 ? string.Format("'[{0}]{1}'", workbookName, sheetName) : string.Format("[{0}]{1}", workbookName, sheetName);
                }
            }
            public string FullRangeText {
                get { return fullRangeText; }
            }
            public string RangeTextForActiveSheet {
                get { return rangeTextForActiveSheet; }
            }
            private string RangeText {
                get { return rangeText; }
            }

            private string fullRangeText = string.Empty;
            private string rangeText = string.Empty;
            private string rangeTextForActiveSheet = string.Empty;
            private string workbookAndSheet = string.Empty;
            private string sheetName = string.Empty;
            private string workbookName = string.Empty;

            /// <summary>
            /// Keeps the raw address and parses it at once; the sheet and its parent workbook must
            /// be live objects, because Parse reads both names.
            /// </summary>
            internal RangeTextParser(string FullRangeText, _Worksheet activeSheet) {
                fullRangeText = FullRangeText;
                Parse(activeSheet);
            }

            /// <summary>
            /// Example: '[Book1.xlsx]My Sheet'!$A$1:$B$5 with active sheet Sheet1 of Book1.xlsx
            /// gives rangeText $A$1:$B$5, workbookName Book1.xlsx and sheetName My Sheet. The books
            /// match but the sheets differ, so rangeTextForActiveSheet becomes 'My
            /// Sheet'!$A$1:$B$5.
            /// </summary>
            private void Parse(_Worksheet activeSheet) {
                string actSheetName = activeSheet.Name;
                _Workbook actWb = activeSheet.Parent as _Workbook;
                string actWorkbookName = actWb.Name;

                // A '!' that is absent or at index 0 counts as no sheet part, so the whole text is
                // taken as the cell reference.
                int i1 = fullRangeText.IndexOf('!');
                if (i1 > 0)
                    rangeText = fullRangeText.Substring(i1 + 1);
                else
                    rangeText = fullRangeText;

                i1 = fullRangeText.IndexOf('!');
                if (i1 > 0)
                    workbookAndSheet = fullRangeText.Substring(0, i1);
                else
                    workbookAndSheet = string.Empty;

                // The book name is the text strictly between the first [ and the first ]; both
                // must exist in that order, otherwise it stays empty.
                int i3 = workbookAndSheet.IndexOf('[');
                int i2 = workbookAndSheet.IndexOf(']');
                if (i3 > -1 && i2 > -1 && i2 > i3)
                    workbookName = workbookAndSheet.Substring(i3+1, i2 - i3-1);
                else
                    workbookName = string.Empty;

                // The sheet name is whatever follows ], with quotes stripped. A prefix without ],
                // like Sheet2 in Sheet2!A1, leaves sheetName empty, so that address is shown as
                // A1.
                if (workbookAndSheet.Length > 0 && i2 > -1) {
                    sheetName = workbookAndSheet.Substring(i2 + 1);
                    sheetName = sheetName.Replace("'", "");
                }
                else
                    sheetName = string.Empty;

                // Names compare case-insensitively, and an empty part counts as matching the
                // active sheet or book.
                bool equalSheets = sheetName.Length == 0 || string.Compare(actSheetName, sheetName, true) == 0;
                bool equalWorkBooks = workbookName.Length == 0 || string.Compare(actWorkbookName, workbookName, true) == 0;

                // The workbook test comes first: a different book needs the full book-and-sheet
                // prefix, a different sheet in the same book needs only the sheet prefix, and
                // otherwise the bare cells are enough.
                if (!equalWorkBooks)
                    rangeTextForActiveSheet = RangeTextWithBookAndSheet;
                else if (!equalSheets)
                    rangeTextForActiveSheet = RangeTextWithSheet;
                else
                    rangeTextForActiveSheet = rangeText;
            }
        }

        /// <summary>
        /// Host application taken in the constructor; DoMerge reads the active workbook from it and
        /// switches its screen updating.
        /// </summary>
        private Excel._Application xlApp;
        /// <summary>
        /// Last parsed address, replaced by every SetFirstRangeAddress call, so text typed in the
        /// combo box only takes effect after it is re-parsed.
        /// </summary>
        private RangeTextParser rangeAddress;
        private FlipFormType formType;
        internal FlipFormType FormType {
            get { return formType; }
        }

        internal string RangeAddress {
            get { return rangeAddress.FullRangeText; }
        }

        /// <summary>
        /// Parses the address and writes the active-sheet form back into the combo box, so the
        /// shown text can be shorter than the stored full address.
        /// </summary>
        internal void SetFirstRangeAddress(string value, _Worksheet activeSheet) {
            rangeAddress = new RangeTextParser(value, activeSheet);
            cbFirstRange.Text = rangeAddress.RangeTextForActiveSheet;
        }

        internal void SetSecondRangeAddress(string value, _Worksheet activeSheet) {
        }

        /// <summary>
        /// Resolves the stored full address, not the shortened combo text, so it works whichever
        /// sheet is active.
        /// </summary>
        internal Range GetExcelRange() {
            Range r = adxRangeUtils.RangeByAddressLocal(RangeAddress);
            return r;
        }

        /// <summary>
        /// Order matters: the skin assembly is registered before InitializeComponent builds the
        /// controls, skin and registry state are applied next, and the initial address is parsed
        /// only once cbFirstRange exists.
        /// </summary>
        internal MergeSameForm(string FirstRangeLocalAddress, ThreadInfo info) {
            storeThreadInfo = info;
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.IxnenexSP).Assembly);
            InitializeComponent();
            this.SuspendLayout();
            SuperToolTip superToolTip1 = new SuperToolTip();
            DevExpress.Utils.ToolTipItem ti = new DevExpress.Utils.ToolTipItem();
            superToolTip1.Items.Add(ti);
            this.ResumeLayout();
            // Esc runs the template's Cancel button and Enter runs its OK button.
            this.CancelButton = dialogTemplate1.btnCancel;
            this.AcceptButton = dialogTemplate1.btnOk;

            ApplyDefaultSkinStyle();
            // Keeps the layout in step with later global skin changes.
            DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged += new EventHandler(DefaultLookAndFeel_StyleChanged);

            //Reading registry values      
            RegistryLoad();

            // The active sheet is fetched only to supply names to the parser, and it is released
            // right after, even when parsing throws.
            _Worksheet xlSheet = adxExcelUtils.Application.ActiveSheet as _Worksheet;
            try {
                SetFirstRangeAddress(FirstRangeLocalAddress, xlSheet);
            }
            finally { 
                if (xlSheet != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlSheet); 
            }

            xlApp = MergeSame.AddinManager.Getinstance().Module.HostApplication as Excel._Application;

            // With no dialog result on the OK button, pressing it does not close the form by
            // itself; dialogTemplate1_AdxOkClick sets DialogResult only after validation.
            this.AcceptButton.DialogResult = DialogResult.None;
            this.Text = "Merge Same";
        }

        //Setup Registry section

        private void RegistrySave(MergeSameParams param) {
            // Only the backup flag is persisted; the range is not stored.
            Reg.MergeSameCreateBackup = param.CreateBackup;
        }

        /// <summary>
        /// Created in RegistryLoad, so RegistrySave, DoMerge and the backup prompt rely on the
        /// constructor having run first.
        /// </summary>
        adxRegistry Reg;
        private void RegistryLoad() {
            // The MergeSame* values of xlSwop's settings (under the Swap tools' options key).
            Reg = new adxRegistry();
            // Restores the last saved backup choice into the check box.
            chCreateBackup.Checked = Reg.MergeSameCreateBackup;
        }

        private void DefaultLookAndFeel_StyleChanged(object sender, EventArgs e) {
            ApplyDefaultSkinStyle();
        }

        private void ApplyDefaultSkinStyle() {
            // Only "Ixnenex_MetroXL" changes the layout. This runs again on every change of the
            // global look and feel.
            switch (DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName) {
                case "Ixnenex_MetroXL":
                    System.Windows.Forms.Panel p = dialogTemplate1.InnerPanel;
                    p.BorderStyle = System.Windows.Forms.BorderStyle.None;
                    // Clears the side padding but keeps the top and bottom values.
                    p.Padding = new Padding(0, p.Padding.Top, 0, p.Padding.Bottom);
                    // Removing and re-adding the panel moves it to the end of the inner panel's
                    // control collection, which changes its z-order and so the order in which
                    // docking lays it out.
                    p.Controls.Remove(AllClientPanel);
                    p.Controls.Add(AllClientPanel);
                    break;
            }
        }

        /// <summary>
        /// RegisterWindowMessage returns the same id for the same string across processes, so every
        /// window that registers this name shares this message number.
        /// </summary>
        private uint WM_USERCOMMAND = WinAPI.RegisterWindowMessage("SWOP_ADDIN_RUNCOMMAND");
        /// <summary>
        /// Values sent as the WParam of that message.
        /// </summary>
        private enum AsyncCommand { acInitSelectRange = 101, acInitCommandBar = 102 }

        /// <summary>
        /// Only acInitCommandBar is acted on here; every message, handled or not, still reaches the
        /// base procedure.
        /// </summary>
        protected override void WndProc(ref Message msg) {
            if (msg.Msg == WM_USERCOMMAND) {
                if (msg.WParam == (IntPtr)(int)AsyncCommand.acInitCommandBar)
                    GetCommandBar();
            }
            base.WndProc(ref msg);
        }

        /// <summary>
        /// Copied on the UI thread, so the worker thread posts to a stored handle instead of
        /// reading the Handle property itself.
        /// </summary>
        IntPtr thisHandle = IntPtr.Zero;
        private void xutMainForm_Shown(object sender, EventArgs e) {
            thisHandle = this.Handle;
            // The background thread waits 300 ms, posts the range command, waits 100 ms more, then
            // posts the command-bar command. Posting queues both on this form's message loop, so
            // GetCommandBar runs on the UI thread after the form is shown.
            System.Threading.Thread t = new System.Threading.Thread(new System.Threading.ThreadStart(delegate {
                System.Threading.Thread.Sleep(300);
                WinAPI.PostMessage(thisHandle, (int)WM_USERCOMMAND, (IntPtr)(int)AsyncCommand.acInitSelectRange, IntPtr.Zero);
                System.Threading.Thread.Sleep(100);
                WinAPI.PostMessage(thisHandle, (int)WM_USERCOMMAND, (IntPtr)(int)AsyncCommand.acInitCommandBar, IntPtr.Zero);
            }));
            t.Start();
        }

        /// <summary>
        /// Lazy: the first call creates the bar and adds it to the bottom panel; later calls return
        /// the same instance.
        /// </summary>
        internal pnlCommandBar GetCommandBar() {
            if (bar1 == null) {
                bar1 = new pnlCommandBar(this, storeThreadInfo);
                this.dialogTemplate1.buttomPanel.Controls.Add(bar1);
            }
            return bar1;
        }

        /// <summary>
        /// Builds parameters from the stored address, not the combo text, plus the backup check
        /// box.
        /// </summary>
        private MergeSameParams GetParams() {
            MergeSameParams param = new MergeSameParams(GetExcelRange(), chCreateBackup.Checked);
            return param;
        }

        /// <summary>
        /// Does nothing when no workbook is active. Screen updating is off for the whole run and is
        /// restored in finally, also on the Cancel return, where the workbook reference is released
        /// too.
        /// </summary>
        private void DoMerge() {
            Workbook xlWorkbook = xlApp.ActiveWorkbook;
            if (xlWorkbook != null) {
                try {
                    xlApp.ScreenUpdating = false;
                    ActionProcess cls = new ActionProcess(xlApp);
                    MergeSameParams param = GetParams();
                    // The check box value is saved before the prompt can change
                    // param.CreateBackup.
                    RegistrySave(param);

                    // The prompt appears only when backup is off and the stored setting asks for
                    // it. Cancel aborts. Yes turns backup on for this run, and with the dialog's
                    // box ticked, for later runs too. Any answer other than Cancel stores the
                    // ticked box as "don't ask again".
                    if (!param.CreateBackup && Reg.MergeSameAlwaysAskAboutBackup) {
                        bool chkValue = false;
                        DialogResult result = adxExcelWarnings.ShowBackupWarning(this, "Merge cells with same values", ref chkValue);
                        if (result == DialogResult.Cancel)
                            return;
                        if (result == DialogResult.Yes) {
                            param.CreateBackup = true;
                            if (chkValue)
                                Reg.MergeSameCreateBackup = true;
                        }
                        Reg.MergeSameAlwaysAskAboutBackup = !chkValue;
                    }

                    // param is disposed after the progress run. The run starts only when the range
                    // resolved, and whether ProgressCount is above 1 is passed as the second
                    // argument.
                    using (param) {
                        if (param.range != null)
                            ProgressForm.DialogExecuteThread(cls.MergeSameExecute, param.ProgressCount > 1, param, DevExpress.LookAndFeel.UserLookAndFeel.Default.SkinName);
                    }
                }
                finally {
                    xlApp.ScreenUpdating = true;
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(xlWorkbook);
                }
            }
        }

        /// <summary>
        /// Re-parses whatever is typed in the combo box first, so manual edits count. Setting
        /// DialogResult closes a form shown with ShowDialog; on failed validation,
        /// xutMainForm_FormClosing cancels that close through SkipClosing. Errors thrown during the
        /// merge are shown and traced, and no result is set.
        /// </summary>
        private void dialogTemplate1_AdxOkClick(object sender, EventArgs e) {
            try {
                DoSetRangeManually();
                if (!ValidateRange()) {
                    SkipClosing = true;
                    this.DialogResult = DialogResult.Abort;
                    return;
                }
                else {
                    DoMerge();
                    this.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex) {
                XtraMessageBox.Show(ex.Message, "Merge cells with same values for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Trace.WriteLine("Merge cells with same values for Microsoft Excel: " + ex.Message);
            }
        }

        /// <summary>
        /// Three checks in order: a non-blank address, a resolvable range, then the protection
        /// check, whose exception message is shown as is. Returns true only when all three pass.
        /// </summary>
        private bool ValidateRange() {
            if (RangeAddress.Trim().Length == 0) {
                XtraMessageBox.Show(MergeSame.Consts.msgPleaseSelectRange, "Merge cells with same values for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            Microsoft.Office.Interop.Excel.Range r = null;
            try {
                r = GetExcelRange();
                // The suite's RangeByAddressLocal gives null, not an error, for an address that is no range.
                if (r == null) throw new EAdxExcelAddinException(MergeSame.Consts.msgInvalidRange);
            }
            catch {
                // A thrown error and a null range both end here with the same invalid-range
                // warning.
                XtraMessageBox.Show(MergeSame.Consts.msgInvalidRange, "Merge cells with same values for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            try {   // I mean OLE errors
                swpExcelUtils.FlipCheckWorksheetIsProtected(r);
            }
            catch (Exception ex) {
                XtraMessageBox.Show(ex.Message, "Merge cells with same values for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            if (r != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(r);
            return true;
        }

        private void dialogTemplate1_AdxCancelClick(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Consumes the one-shot flag: the first close after a failed validation is cancelled, and
        /// later closes proceed.
        /// </summary>
        private void xutMainForm_FormClosing(object sender, FormClosingEventArgs e) {
            if (SkipClosing) {
                e.Cancel = true;
                SkipClosing = false;
            }
        }

        private void cbFirstRange_EditValueChanged(object sender, EventArgs e) {
        }

        private void cbSecondRange_EditValueChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// Shared by range boxes through their Tag: "1" sets the first range and "2" the second,
        /// and the tag also picks the prompt text. Tag must be set, because ToString is called on
        /// it.
        /// </summary>
        private void cbRange_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) {
            ButtonEdit bc = sender as ButtonEdit;

            string rangeAddress = string.Empty;
            string rangeMessage = string.Empty;
            bool externalAddress = true;
            bool selectCurrentRegion = true;

            rangeAddress = bc.Text;
            if ((sender as Control).Tag.ToString() == "1") rangeMessage = "Select a range for flipping";
            if ((sender as Control).Tag.ToString() == "2") rangeMessage = "Select the second range for swapping.\nPlease make sure both ranges are the same size.";
            // Picked addresses come back with workbook and sheet, and an empty box is seeded from
            // the current selection.
            externalAddress = true;
            selectCurrentRegion = true;

            Microsoft.Office.Interop.Excel.Range cbRange = null;
            try {
                if (ShowRangeSelectDialog(ref rangeAddress, bc, rangeMessage, externalAddress, selectCurrentRegion)) {
                    // The resolved range is held only so finally can release it; the address text
                    // is what gets parsed.
                    cbRange = adxRangeUtils.RangeByAddressLocal(rangeAddress);
                    bc.SelectAll();
                    _Worksheet xlSheet = adxExcelUtils.Application.ActiveSheet as _Worksheet;
                    try {
                        if ((sender as Control).Tag.ToString() == "1")
                            SetFirstRangeAddress(rangeAddress, xlSheet);
                        if ((sender as Control).Tag.ToString() == "2")
                            SetSecondRangeAddress(rangeAddress, xlSheet);
                    }
                    finally { 
                        if (xlSheet != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlSheet); 
                    }
                }
            }
            catch (EAdxExcelAddinException ex) {
                // Warnings, such as the protected-sheet warning from ShowRangeSelectDialog, and
                // utils errors with code 3 are shown as messages; any other add-in exception is
                // rethrown to the caller.
                if (ex is EAdxExcelAddinWarning)
                    MessageBoxHtml.Show(ex.Message, "Merge cells with same values for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else if (ex is EAdxExcelUtilsException && (ex as EAdxExcelUtilsException).ErrorCode == 3)
                    MessageBoxHtml.Show("Please select the valid range.", "Merge cells with same values for Microsoft Excel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else
                    throw;
            }
            finally {
                adxUtils.ReleaseComObject(cbRange);
                cbRange = null;
            }
        }

        /// <summary>
        /// Shows Excel input box with optional auto-expansion of reference address. 
        /// Returns false when user cancels the dialog.
        /// </summary>
        private bool ShowRangeSelectDialog(ref string ARangeAddress, Control AUnderControl, 
            string AMessageText, bool AExternalAddress, bool ASelectCurrentRegion) {

            // Stays true unless the InputBox is cancelled.
            bool Result = true;   // not closed

            // Captured once, so the default text and the returned address both use the current A1
            // or R1C1 style.
            XlReferenceStyle refStyle = adxExcelUtils.Application.ReferenceStyle;
            // Only an empty box is seeded from the selection, as an absolute local address without
            // the workbook.
            if (ASelectCurrentRegion && string.IsNullOrEmpty(ARangeAddress))
                try {
                    ARangeAddress = (adxExcelUtils.Application.Selection as Microsoft.Office.Interop.Excel.Range).get_AddressLocal(
                        true, true, refStyle, false, Type.Missing);
                }
                catch {
                    // Any failure while reading the selection becomes this warning, including a
                    // non-range selection where the cast yields null; the message text depends on
                    // whether the host version is 12 or later.
                    throw new EAdxExcelAddinWarning((int)adxExcelUtils.Application.appVersion >= 12 ?
                        "Sorry, it's not possible to use the add-in on a protected sheet.\n\nTo unprotect the sheet go to\nReview tab -> Unprotect Sheet." :
                        "You can not use the Merge cells with same values on a protected sheet!\n\nTo unprotect the sheet go to Tools -> Protection -> Unprotect Sheet.\nYou may be prompted for a password.");
                }

            // Default cursor while the InputBox is up; finally switches it to the arrow cursor.
            adxExcelUtils.Application.Cursor = XlMousePointer.xlDefault;
            WinAPI.RECT R = new WinAPI.RECT();
            CalcPosition(AUnderControl, ref R);

            // Focus is remembered so it can be returned to the same control afterwards.
            IntPtr wndFocus = WinAPI.GetFocus();
            System.Timers.Timer hideFormTimer = null;
            object res = null;

            try {
                // Polls every 50 ms on the UI thread through SynchronizingObject until
                // hideFormTimer_Elapsed finds the expected window active and hides this form.
                hideFormTimer = new System.Timers.Timer(50);
                hideFormTimer.Elapsed += new ElapsedEventHandler(hideFormTimer_Elapsed);
                hideFormTimer.SynchronizingObject = this;
                hideFormTimer.Start();
                // InputBox must be shown in the modal state
                res = adxExcelUtils.Application.excelApp.InputBox(
                          Prompt: AMessageText,
                          Title: "Merge cells with same values for Microsoft Excel",
                          Default: ARangeAddress,
                          Left: R.Left,
                          Top: R.Top,
                          Type: 8 /* XlInputType.xlInputTypeRange */);
            }
            finally {
                if (hideFormTimer != null)
                    hideFormTimer.Dispose();
                // Runs even if InputBox throws: the form is shown again, focus is restored, and
                // Excel's main window is disabled again so the form keeps the input.
                Visible = true;
                WinAPI.SetFocus(wndFocus);

                WinAPI.EnableWindow(adxExcelUtils.Application.MainWindowHandle, false);
                adxExcelUtils.Application.Cursor = XlMousePointer.xlNorthwestArrow;
            }

            // With Type 8, InputBox returns a Range on OK or false on Cancel; any other result is
            // treated as an error.
            if (res is Microsoft.Office.Interop.Excel.Range) {
                Microsoft.Office.Interop.Excel.Range range = res as Microsoft.Office.Interop.Excel.Range;
                if (range != null)
                    try {
                        // A range with neither rows nor columns clears the address; otherwise the
                        // absolute local address is returned, including workbook and sheet when
                        // AExternalAddress is set.
                        if (range.Rows.Count == 0 && range.Columns.Count == 0)
                            ARangeAddress = string.Empty;
                        else
                            ARangeAddress = range.get_AddressLocal(true, true, refStyle, AExternalAddress, Type.Missing);
                    }
                    finally {
                        adxUtils.ReleaseComObject(range);
                    }
            }
            else if (res is bool && !(bool)res) {
                Result = false;
            }
            else
                throw new EAdxExcelAddinException(
                    "Application.InputBox has returned value of unexpected type.");
            return Result;
        }

        /// <summary>
        /// Gives the InputBox Left and Top in points, relative to Excel's desk window, just under
        /// the control. Example at 96 DPI (aspect 96/72 = 1.333): control left 500 px and desk left
        /// 100 px give (500-100)/1.333 = 300; control bottom 400 px and desk top 150 px give
        /// (400-150+5)/1.333 = 191 after truncation.
        /// </summary>
        private void CalcPosition(Control Ctrl, ref WinAPI.RECT R) {
            R.Left = 0;
            R.Right = 0;
            PointF DefAspect = new PointF(1, 1);

            // window with class "XLDESK" has the same sizes as Excel main window
            IntPtr CtrlExcel = IntPtr.Zero;
            // If the desk window is not found, R keeps its zero left and the caller's top, so the
            // positions are taken from screen coordinates.
            CtrlExcel = WinAPI.FindWindowEx(adxExcelUtils.Application.MainWindowHandle, IntPtr.Zero, "XLDESK", IntPtr.Zero);
            if (CtrlExcel != IntPtr.Zero)
                WinAPI.GetWindowRect(CtrlExcel, out R);

            Graphics grfx = Ctrl.CreateGraphics();
            try {
                // DpiX is a float, so this divides without rounding; dividing by 72 converts
                // pixels to points.
                DefAspect.X = (float)(grfx.DpiX / 72);
                DefAspect.Y = (float)(grfx.DpiY / 72);
            } finally {
                grfx.Dispose();
            }

            WinAPI.RECT C2;
            WinAPI.GetWindowRect(Ctrl.Handle, out C2);

            R.Left = (int)Math.Truncate((double)(C2.Left - R.Left) / DefAspect.X);
            R.Top = (int)Math.Truncate((double)(C2.Bottom - R.Top + 5) / DefAspect.Y);
        }

        /// <summary>
        /// Stops its own timer and hides the form once the active window has the compared class
        /// name, so it hides the form at most once per InputBox call.
        /// </summary>
        void hideFormTimer_Elapsed(object sender, ElapsedEventArgs e) {
            if (string.Equals(WinAPI.GetClassName(WinAPI.GetActiveWindow()), "bosa_sdm_XL9", StringComparison.InvariantCultureIgnoreCase)) {
                (sender as System.Timers.Timer).Stop();
                this.Visible = false;
            }
        }

        /// <summary>
        /// For a range inside a list object, returns the data body when it has rows, else the first
        /// cell of the given range. Otherwise it expands the range and trims it to used data,
        /// falling back to the input when that gives null. Temporary objects are released; the
        /// caller owns the returned one.
        /// </summary>
        private Excel.Range AutoExpandRange(Excel.Range ARange) {
            Excel.Range Result = null;
            Excel.Range ar = null;
            object lo = null;
            try {
                if (adxRangeUtils.HasListObject(ARange)) {
                    lo = adxRangeUtils.GetListObject(ARange);
                    if (adxListObjectUtils.GetListRowsCount(lo) > 0)
                        Result = adxListObjectUtils.Get_DataBodyRange(lo);
                    else {
                        ar = ARange.Cells;
                        if (ar != null)
                            Result = ar[1, 1] as Excel.Range;
                    }
                }
                else {
                    Result = adxRangeUtils.GetUsedDataRange(adxRangeUtils.ExpandRange(ARange, false));
                    if (Result == null)
                        Result = ARange;
                }
            }
            finally {
                adxUtils.ReleaseComObject(lo);
                lo = null;
                adxUtils.ReleaseComObject(ar);
                ar = null;
            }
            return Result;
        }

        /// <summary>
        /// Does not throw for a bad address: the error message goes to errorHandler when one is
        /// given, and the result is null.
        /// </summary>
        internal static Excel.Range GetRangeByAddress(Excel._Application xlApp, string address, Action<string> errorHandler) {
            Excel.Range r = null;
            try {
                r = adxRangeUtils.RangeByAddressLocal(address);
            } catch (Exception ex) {
                r = null;
                if(errorHandler != null)
                    errorHandler(ex.Message);
            }
            return r;
        }
        #region ICommonForm Members

        /// <summary>
        /// Only stores the wrapped info; the command bar is not updated here.
        /// </summary>
        void ICommonForm.UpdateThreadInfo(AdxThreadInfo thr) {
            storeThreadInfo = new ThreadInfo(thr);
        }

        void ICommonForm.ShowHelp() {
            adxHtmlHelp.ShowHelpWithHostVersion("http://www.vendor-site.example/merge-cells-same-value/howto.php");
        }

        /// <summary>
        /// Builds the help file path from the product directory. After the call, a bar that already
        /// exists gets fresh thread info from the same AdxThreadInfo before that object is
        /// disposed.
        /// </summary>
        void ICommonForm.ActivateProduct() {
            using (AdxThreadInfo cur = new AdxThreadInfo()) {
                string hlp = System.IO.Path.Combine(MergeSame.Consts.ProductDirectory,
                        System.IO.Path.GetFileName("help_cl.chm"));
                cur.AppObject.Method2(
                    @"IxneNex.com Ultimate Suite for Microsoft Excel",
                    hlp, @"Excel");
                if (bar1 != null) {
                    storeThreadInfo = new ThreadInfo(cur);
                    bar1.UpdateState(storeThreadInfo);
                }
            }
        }

        /// <summary>
        /// Opens the generated URL with the shell's default handler.
        /// </summary>
        void ICommonForm.GenerateSupportMail() {
            using (AdxThreadInfo cur = new AdxThreadInfo()) {
                string url = cur.GenerateSupportMail(MergeSame.Consts.ProductFullName);
                Process.Start(url);
            }
        }

        void ICommonForm.ShowAboutForm() {
            bar1.ShowAboutForm(MergeSame.Consts.ProductFullName);
        }

        #endregion

        private void dialogTemplate1_Load(object sender, EventArgs e)
        {

        }

        private void cbFirstRange_KeyDown(object sender, KeyEventArgs e)
        {
           
        }

        private void DoSetRangeManually()
        {
            _Worksheet xlSheet = adxExcelUtils.Application.ActiveSheet as _Worksheet;
            try {
                SetFirstRangeAddress(cbFirstRange.Text, xlSheet);
            }
            finally { 
                if (xlSheet != null) System.Runtime.InteropServices.Marshal.ReleaseComObject(xlSheet); 
            }

        }
        private void chCreateBackup_CheckedChanged(object sender, EventArgs e)
        {
            Reg.MergeSameCreateBackup = chCreateBackup.Checked;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private ObroVik.AddIns.Templates.OptionsTemplate dialogTemplate1;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraEditors.PanelControl AllClientPanel;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.ComboBoxEdit cbFirstRange;
        private DevExpress.XtraEditors.CheckEdit chCreateBackup;

        /// <summary>
        /// components owns toolTipController1, so disposing it also disposes the tooltip
        /// controller.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires OK, Cancel and Load on the template, the range button (F4 shortcut, Tag "1") on
        /// cbFirstRange, and Shown and FormClosing on the form; the Text set here is overwritten in
        /// the constructor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MergeSameForm));
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.dialogTemplate1 = new ObroVik.AddIns.Templates.OptionsTemplate();
            this.AllClientPanel = new DevExpress.XtraEditors.PanelControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.chCreateBackup = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cbFirstRange = new DevExpress.XtraEditors.ComboBoxEdit();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.dialogTemplate1.InnerPanel.SuspendLayout();
            this.dialogTemplate1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AllClientPanel)).BeginInit();
            this.AllClientPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chCreateBackup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFirstRange.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dialogTemplate1
            // 
            this.dialogTemplate1.Appearance.BackColor = System.Drawing.Color.White;
            this.dialogTemplate1.Appearance.Options.UseBackColor = true;
            this.dialogTemplate1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            // 
            // 
            // 
            this.dialogTemplate1.ButtomPanel.Location = new System.Drawing.Point(0, 0);
            this.dialogTemplate1.ButtomPanel.Name = "BPanel";
            this.dialogTemplate1.ButtomPanel.Size = new System.Drawing.Size(153, 32);
            this.dialogTemplate1.ButtomPanel.TabIndex = 7;
            this.dialogTemplate1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate1.EnableOkButton = true;
            // 
            // 
            // 
            this.dialogTemplate1.InnerPanel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dialogTemplate1.InnerPanel.Controls.Add(this.AllClientPanel);
            this.dialogTemplate1.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTemplate1.InnerPanel.Location = new System.Drawing.Point(6, 6);
            this.dialogTemplate1.InnerPanel.Margin = new System.Windows.Forms.Padding(4);
            this.dialogTemplate1.InnerPanel.Name = "Panel";
            this.dialogTemplate1.InnerPanel.Padding = new System.Windows.Forms.Padding(8);
            this.dialogTemplate1.InnerPanel.Size = new System.Drawing.Size(282, 93);
            this.dialogTemplate1.InnerPanel.TabIndex = 14;
            this.dialogTemplate1.Location = new System.Drawing.Point(0, 0);
            this.dialogTemplate1.Margin = new System.Windows.Forms.Padding(4);
            this.dialogTemplate1.MinimumSize = new System.Drawing.Size(250, 100);
            this.dialogTemplate1.Name = "dialogTemplate1";
            this.dialogTemplate1.Size = new System.Drawing.Size(294, 131);
            this.dialogTemplate1.TabIndex = 4;
            this.dialogTemplate1.Tag = "";
            this.dialogTemplate1.TextOkButton = "Merge";
            this.dialogTemplate1.AdxOkClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.dialogTemplate1_AdxOkClick);
            this.dialogTemplate1.AdxCancelClick += new ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.dialogTemplate1_AdxCancelClick);
            this.dialogTemplate1.Load += new System.EventHandler(this.dialogTemplate1_Load);
            // 
            // AllClientPanel
            // 
            this.AllClientPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.AllClientPanel.Appearance.Options.UseBackColor = true;
            this.AllClientPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.AllClientPanel.Controls.Add(this.panelControl2);
            this.AllClientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AllClientPanel.Location = new System.Drawing.Point(8, 8);
            this.AllClientPanel.Name = "AllClientPanel";
            this.AllClientPanel.Size = new System.Drawing.Size(266, 77);
            this.AllClientPanel.TabIndex = 10;
            // 
            // panelControl2
            // 
            this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.chCreateBackup);
            this.panelControl2.Controls.Add(this.labelControl1);
            this.panelControl2.Controls.Add(this.cbFirstRange);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Padding = new System.Windows.Forms.Padding(1);
            this.panelControl2.Size = new System.Drawing.Size(266, 77);
            this.panelControl2.TabIndex = 15;
            // 
            // chCreateBackup
            // 
            this.chCreateBackup.Location = new System.Drawing.Point(-2, 51);
            this.chCreateBackup.Name = "chCreateBackup";
            this.chCreateBackup.Properties.AutoWidth = true;
            this.chCreateBackup.Properties.Caption = "Create a backup copy of the worksheet";
            this.chCreateBackup.Size = new System.Drawing.Size(213, 19);
            this.chCreateBackup.TabIndex = 22;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(1, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(64, 13);
            this.labelControl1.TabIndex = 21;
            this.labelControl1.Text = "Select range:";
            // 
            // cbFirstRange
            // 
            this.cbFirstRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbFirstRange.EditValue = "";
            this.cbFirstRange.Location = new System.Drawing.Point(1, 23);
            this.cbFirstRange.Name = "cbFirstRange";
            this.cbFirstRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, ((System.Drawing.Image)(resources.GetObject("cbFirstRange.Properties.Buttons"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.F4), serializableAppearanceObject1, "Click to display a simple dialog box that will help you select the needed range.", null, null, true)});
            this.cbFirstRange.Size = new System.Drawing.Size(264, 22);
            this.cbFirstRange.TabIndex = 20;
            this.cbFirstRange.Tag = "1";
            this.cbFirstRange.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cbRange_ButtonClick);
            // 
            // toolTipController1
            // 
            this.toolTipController1.AutoPopDelay = 30000;
            this.toolTipController1.InitialDelay = 50;
            this.toolTipController1.ReshowDelay = 50;
            this.toolTipController1.ToolTipStyle = DevExpress.Utils.ToolTipStyle.Windows7;
            this.toolTipController1.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
            // 
            // MergeSameForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(294, 131);
            this.Controls.Add(this.dialogTemplate1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MergeSameForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Merge The Same";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.xutMainForm_FormClosing);
            this.Shown += new System.EventHandler(this.xutMainForm_Shown);
            this.dialogTemplate1.InnerPanel.ResumeLayout(false);
            this.dialogTemplate1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.AllClientPanel)).EndInit();
            this.AllClientPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chCreateBackup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbFirstRange.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
