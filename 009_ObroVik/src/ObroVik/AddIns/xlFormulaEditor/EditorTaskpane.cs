/*
 * Hosts the formula editor in an Excel task pane and keeps it in step with the workbook. Excel
 * events (selection, sheet change, sheet activate, workbook open) decide which cell the editor is
 * bound to, and the Update and Undo buttons write the edited formula back or put the previous
 * content back. The bound cell is held in editContext, whose Changed flag drives the save prompts
 * in changeContent and OnCloseButtonClick, while BackupFormula holds the content last overwritten.
 * Work that has to run after the current event is queued with sendCommand and dispatched in
 * OnPostMessageReceived. The selectionChanging flag is raised around formula writes and around the
 * selections made by UpdateFormula and RestoreSelection, so the event handlers ignore those
 * echoes.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.xlFormulaEditor.Localization;
using ObroVik.NativeMethods;
using ObroVik.XL;
using Microsoft.Office.Interop.Excel;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using _Excel = Microsoft.Office.Interop.Excel;
using Button = ObroVik.AddIns.AdxControls.Button;
using CheckBox = ObroVik.AddIns.AdxControls.CheckBox;
using Panel = System.Windows.Forms.Panel;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Tooltip = ObroVik.AddIns.AdxControls.Tooltip;

namespace ObroVik.AddIns.xlFormulaEditor
{
    public partial class EditorTaskpane : ADXExcelTaskPane
    {
        /// <summary>
        /// HRESULT that Excel returns while it is busy, for example while a cell is being edited;
        /// the catch blocks use it to choose the "Excel in edit mode" message instead of the
        /// formula-error one.
        /// </summary>
        private const int RPC_E_SERVERCALL_RETRYLATER = unchecked((int)0x8001010A);
        /// <summary>
        /// Win32 SetWindowPos flags used by updateChromeWindow: keep the position, keep the z-order
        /// and don't activate, so only the size changes.
        /// </summary>
        private const int SWP_NOMOVE = 0x0002;
        private const int SWP_NOZORDER = 0x0004;
        private const int SWP_NOACTIVATE = 0x0010;

        /// <summary>
        /// Captures everything between "lambda(" and the last ")" (greedy, case-insensitive). For
        /// "=LAMBDA(x, y, x+y)" group 1 is "x, y, x+y", which splitLambdaParams then splits.
        /// </summary>
        Regex rxLambda = new Regex(@"=\s*lambda\((.+)\)", RegexOptions.IgnoreCase);
        Regex rxSplitArgs = new Regex(@"\s*,\s*");
        /// <summary>
        /// Greedy bracket match: it removes the workbook part of an external address, so
        /// "[Book.xlsx]Sheet1!$A$1" becomes "Sheet1!$A$1". This keeps references sheet-qualified
        /// but not tied to a workbook file name.
        /// </summary>
        Regex rxWorkbookRef = new Regex(@"\[.+\]");
        /// <summary>
        /// Minimum pane width in unscaled units; OnSplitterMove scales it with DPIUtils.GetDPISize
        /// before comparing.
        /// </summary>
        int minPanelWidth = 300;
        /// <summary>
        /// One-shot show flag shared by all instances: OnBeforeTaskPaneShow makes the pane visible
        /// only if it is true, and OnAfterTaskPaneShow clears it, so it must be set again before
        /// each show.
        /// </summary>
        internal static bool visibility = false;

        private EditorControl editor;
        private EditContext editContext;
        /// <summary>
        /// True while the pane itself writes a formula or moves the selection; OnSelectionChange,
        /// OnSheetChange and OnSheetActivate return at once while it is set.
        /// </summary>
        private bool selectionChanging;
        private BackupContext backupFormula;
        private bool autoReference;
        /// <summary>
        /// Content and number format of the cell as they were before the last Update. The setter
        /// only reacts to a different value and queues acShowUndo with arg 1, which enables btnUndo
        /// in OnPostMessageReceived. btnUndo_Click clears the backing field directly, so it does
        /// not go through this notification.
        /// </summary>
        internal BackupContext BackupFormula
        {
            get
            {
                return backupFormula;
            }
            set
            {
                if (backupFormula != value)
                {
                    backupFormula = value;
                    sendCommand(AsyncCommand.acShowUndo, 1, 0);
                }
            }
        }
        /// <summary>
        /// Capture mode: while on, selecting cells inserts references into the formula instead of
        /// loading another cell. The setter mirrors the state on btnCaptureMode and
        /// containerEditor.Ants, and both are null-checked because the property can be set before
        /// or while the designer controls exist.
        /// </summary>
        internal bool AutoReference
        {
            get
            {
                return autoReference;
            }
            set
            {
                if (autoReference != value)
                {
                    autoReference = value;
                    if (btnCaptureMode != null)
                    {
                        btnCaptureMode.Pressed = autoReference;
                    }
                    if (containerEditor != null)
                    {
                        containerEditor.Ants = autoReference;
                    }
                }
            }
        }

        /// <summary>
        /// Ctor
        /// </summary>
        public EditorTaskpane()
        {
            // The designer creates the controls first; initToolbar and applyLanguage overwrite the
            // placeholder texts it assigns.
            InitializeComponent();
            // Form icon
            this.Icon = Images.formula_editor;
            // Image sprites
            initToolbar();
            // Translations
            applyLanguage();
            // Help link
            this.bottomPanel.AdxHelpLinkNeeded += OnBottomPanelHelpLinkNeeded;
            // Product activation info
            this.bottomPanel.ThreadInfoProperties = Consts.GetThreadInfoProperties();
        }

        /// <summary>
        /// Binds the editor to the first cell of selection and, when fillFormula is set, loads that
        /// cell's formula into the editor and disables Update, since editor and cell now match.
        /// init applies the saved view settings first, even when selection is null. The cell goes
        /// through getFormulaCell, so choosing any cell of a spilled array binds to the cell that
        /// holds the formula.
        /// </summary>
        internal void UpdateEditor(Microsoft.Office.Interop.Excel.Range selection, bool fillFormula, bool init = false)
        {
            if (this.editor != null)
            {
                if (init)
                {
                    this.editor.UpdateSettings(Options.Instance.CompactView, Options.Instance.OperatorMode);

                }
                if (selection == null)
                {
                    return;
                }
                ObroVik.AddIns.Common.ExcelHelper.GetFirstCell(selection, (range, sheet) =>
                {
                    getFormulaCell(range, cell =>
                    {
                        // Plain local address used for the title and for the same-cell checks;
                        // "$D$35" becomes "D35".
                        string address = cell.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Replace("$", string.Empty);
                        // The second form is the external address with the workbook removed, for
                        // example "Sheet1!$D$35". UpdateFormula and RestoreSelection pass it to
                        // get_Range so the cell is found whichever sheet is active.
                        editContext = new EditContext(address, rxWorkbookRef.Replace(cell.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, true, Type.Missing), ""));
                        setTitle(editContext.CellAddress);
                        if (fillFormula)
                        {
                            editor.SetFormula(getFormula(cell));
                            this.btnUpdate.Enabled = false;
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Writes the editor's formula to the bound cell. The formula arrives through the editor's
        /// GetFormula callback, and all the work happens inside it. The current content and number
        /// format are saved into BackupFormula before the write, which makes Undo possible. Capture
        /// mode is switched off first so that selecting the cell afterwards is not read as a
        /// reference pick. afterUpdate runs only if the write and the optional selection succeeded.
        /// </summary>
        internal void UpdateFormula(Action afterUpdate = null, bool selectCell = false)
        {
            if (this.editor != null && editContext != null)
            {
                // Read before the callback, so the write goes to the cell that was bound when
                // Update was pressed.
                var cellAddress = editContext.CellReference;
                AutoReference = false;
                editor.GetFormula(formula =>
                {
                    var success = false;
                    var oRange = AddinManager.Instance.xlApp.get_Range(cellAddress);
                    if (oRange != null)
                    {
                        // Guards the write and the optional SelectRange so OnSelectionChange does
                        // not treat them as user moves.
                        this.selectionChanging = true;
                        try
                        {
                            this.BackupFormula = new BackupContext(cellAddress, getFormula(oRange), (string)oRange.NumberFormat);
                            setFormula(oRange, formula);
                            if (selectCell)
                            {
                                adxRangeUtils.SelectRange(oRange);
                            }
                            success = true;
                        }
                        catch (Exception ex)
                        {
                            // A busy Excel rethrows RPC_E_SERVERCALL_RETRYLATER out of setFormula;
                            // any other failure left after the Formula fallback is reported as a
                            // formula error.
                            var message = ex.HResult == RPC_E_SERVERCALL_RETRYLATER ?
                                messages.msgExcelInEditMode :
                                messages.msgFormulaContainsError;
                            Messages.ShowInformation(Images.formula_editor, message, strings.ProductNameShort);
                        }
                        finally
                        {
                            this.selectionChanging = false;
                        }
                        Marshal.ReleaseComObject(oRange);

                        if (success && afterUpdate != null)
                        {
                            afterUpdate();
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Undo: writes the saved content and number format back to the saved cell, not to the cell
        /// currently bound in editContext. Nothing is changed unless a backup exists, and
        /// afterUpdate runs only when the write succeeded. setFormula guards only its own write, so
        /// a selectCell of true would reach OnSelectionChange; btnUndo_Click passes false.
        /// </summary>
        internal void RestoreContent(Action afterUpdate = null, bool selectCell = false)
        {
            if (this.editor != null && BackupFormula != null)
            {
                var cellAddress = BackupFormula.CellReference;
                AutoReference = false;
                var success = false;
                Range range = AddinManager.Instance.xlApp.get_Range(cellAddress);
                if (range != null)
                {
                    try
                    {
                        setFormula(range, BackupFormula.Content);
                        if (selectCell)
                        {
                            adxRangeUtils.SelectRange(range);
                        }
                        // Restores the number format too, because writing a formula can make Excel
                        // change the cell's format on its own.
                        range.NumberFormat = backupFormula.NumberFormat;
                        success = true;
                    }
                    catch (Exception ex)
                    {
                        var message = ex.HResult == RPC_E_SERVERCALL_RETRYLATER ?
                            messages.msgExcelInEditMode :
                            messages.msgFormulaContainsError;
                        Messages.ShowInformation(Images.formula_editor, message, strings.ProductNameShort);
                    }
                    Marshal.ReleaseComObject(range);
                }

                if (success && afterUpdate != null)
                {
                    afterUpdate();
                }
            }
        }

        /// <summary>
        /// Moves the Excel selection back to the bound cell, with selectionChanging set so
        /// OnSelectionChange does not ask about unsaved changes again. changeContent calls it when
        /// the user cancels leaving the cell.
        /// </summary>
        internal void RestoreSelection()
        {
            if (this.editor != null && editContext != null)
            {
                string cellAddress = editContext.CellReference;
                Range oRange = AddinManager.Instance.xlApp.get_Range(cellAddress);
                if (oRange != null)
                {
                    try
                    {
                        this.selectionChanging = true;
                        adxRangeUtils.SelectRange(oRange);
                    }
                    finally
                    {
                        this.selectionChanging = false;
                    }
                    Marshal.ReleaseComObject(oRange);
                }
            }
        }

        /// <summary>
        /// Using of strings from strings.resx
        /// </summary>
        private void applyLanguage()
        {
            this.Text = strings.ProductNameShort;
            this.btnRead.SetTooltip(null, ui.tooltipGetFormula);
            this.btnFormat.SetTooltip(null, ui.tooltipFormat);
            this.btnClipboard.SetTooltip(null, ui.tooltipCopy);
            this.btnCaptureMode.SetTooltip(null, ui.tooltipCaptureMode);
            this.lbNotSupported.Text = messages.msgIsNotSupported;
            this.toolTip1.SetToolTip(this.lbCellAddress, messages.msgCellFormulaLocated);
        }

        /// <summary>
        /// Initialize toolbar icons
        /// </summary>
        private void initToolbar()
        {
            // Text is cleared so the image-only buttons show just their DPI sprite instead of the
            // designer's placeholder letters.
            btnRead.Text = null;
            btnRead.ImageSprite = DPISprites.GetFormula;

            btnFormat.Text = null;
            btnFormat.ImageSprite = DPISprites.Format;

            btnClipboard.Text = null;
            btnClipboard.ImageSprite = DPISprites.Copy;

            btnOptions.Text = null;
            btnOptions.ImageSprite = DPISprites.Options;

            btnCaptureMode.Text = null;
            btnCaptureMode.ImageSprite = DPISprites.Target;

            btnUndo.Text = null;
            btnUndo.ImageSprite = DPISprites.Undo;
        }

        /// <summary>
        /// Sends the workbook's visible defined names to the editor as {"names": [...]}. Each entry
        /// has shortName, category "Names", description, syntax, lambda and parameters. Hidden
        /// names are skipped.
        /// </summary>
        internal void updateNames()
        {
            if (editor == null)
            {
                return;
            }
            var item = new JObject();
            var jnames = new JArray();
            ExcelHelper.EnumNames(AddinManager.Instance.xlApp, name =>
            {
                if (name.Visible)
                {
                    string syntax = name.Name;
                    string lambda = null;
                    JArray parameters = null;
                    // For a name whose value is "=LAMBDA(x, y, x+y)", args becomes "x", "y" and
                    // the body. The syntax becomes "NAME(x, y)" and the parameters become
                    // x/"Argument 1" and y/"Argument 2". The last element is always treated as the
                    // body and left out.
                    var m = rxLambda.Match(name.Value);
                    if (m != null && m.Groups.Count > 1)
                    {
                        string str = m.Groups[1].Value;
                        // str is empty when the pattern did not match, and then syntax stays the
                        // plain name and parameters stay null.
                        if (!string.IsNullOrEmpty(str))
                        {
                            string[] args = splitLambdaParams(str, ',').ToArray();
                            if (args != null && args.Length > 1)
                            {
                                syntax = string.Format("{0}({1})",
                                    name.Name,
                                    string.Join(", ", args, 0, args.Length - 1));
                            }
                            if (args.Length > 1)
                            {
                                parameters = new JArray();
                                for (int i = 0; i < args.Length - 1; i++)
                                {
                                    parameters.Add(new JObject { new JProperty("name", args[i]),
                                    new JProperty("description", string.Format("Argument {0}",  (i + 1)))});
                                }
                            }
                        }
                        // Once lambda is set, the description below uses the name's comment
                        // instead of its value.
                        lambda = name.Value;
                    }

                    jnames.Add(new JObject {
                        new JProperty("shortName", name.Name),
                        new JProperty("category", "Names"),
                        new JProperty("description", lambda != null ? name.Comment : name.Value),
                        new JProperty("syntax", syntax),
                        new JProperty("lambda", lambda),
                        new JProperty("parameters", parameters)
                    });
                }
            });
            if (this.editor != null)
            {
                item.Add("names", jnames);
                this.editor.SetNames(item);
            }
        }

        /// <summary>
        /// Calls getCell with the spill parent when range lies in a spilled dynamic array,
        /// otherwise with range itself. SpillParent is read through late binding because the
        /// interop type may not declare it; any failure, such as an older Excel, falls back to
        /// range. Only the spill parent obtained here is released, and range stays owned by the
        /// caller.
        /// </summary>
        private void getFormulaCell(Microsoft.Office.Interop.Excel.Range range, Action<Range> getCell)
        {
            Range spilledRange = null;
            try
            {
                spilledRange = range.GetType().InvokeMember("SpillParent", BindingFlags.Instance | BindingFlags.GetProperty, null, range, null) as Range;
            }
            catch (Exception)
            {
                spilledRange = null;
            }
            if (spilledRange != null)
            {
                getCell(spilledRange);
                Marshal.ReleaseComObject(spilledRange);
            }
            else
            {
                getCell(range);
            }
        }

        /// <summary>
        /// Prefers the late-bound Formula2 property and falls back to Formula when that call fails.
        /// The busy-server HRESULT is rethrown instead, so the callers can tell the user Excel is
        /// in edit mode. The caller's selectionChanging value is restored afterwards instead of
        /// cleared, so a caller that already set it, like UpdateFormula, keeps its guard.
        /// </summary>
        private void setFormula(Microsoft.Office.Interop.Excel.Range cell, string formula)
        {
            var selChanging = this.selectionChanging;
            this.selectionChanging = true;
            try
            {
                cell.GetType().InvokeMember("Formula2", BindingFlags.Instance | BindingFlags.SetProperty, null, cell, new object[] { formula });
            }
            catch (Exception e)
            {
                if (e.HResult == RPC_E_SERVERCALL_RETRYLATER)
                { 
                    throw e;
                }
                cell.Formula = formula;
            }
            finally
            {
                this.selectionChanging = selChanging;
            }
        }

        /// <summary>
        /// Reads Formula2 through late binding, or Formula if that fails. Returns null when Excel
        /// returns null.
        /// </summary>
        private string getFormula(Microsoft.Office.Interop.Excel.Range cell)
        {
            object formula = null;
            try
            {
                formula = cell.GetType().InvokeMember("Formula2", BindingFlags.Instance | BindingFlags.GetProperty, null, cell, null);
            }
            catch (Exception)
            {
                formula = cell.Formula;
            }
            return formula == null ? null : formula.ToString();
        }

        /// <summary>
        /// Splits code at separator only at parenthesis depth zero, so "a, SUM(b,c), a+b" yields
        /// "a", "SUM(b,c)" and a last part. The last part is added when the loop reaches the final
        /// character, without that character. Returns null for null or empty input, and an empty
        /// list for a single character.
        /// </summary>
        private List<string> splitLambdaParams(string code, char separator)
        {
            if (string.IsNullOrEmpty(code))
            {
                return null;
            }


            List<string> vl = new List<string>();
            int index = 0; // last match
            int level = 0;
            for (int i = 0; i < code.Length; i++)
            {
                var c = code[i];
                // Runs before the switch, so the last segment is added even when the final
                // character is a separator or a parenthesis.
                if (i == code.Length - 1 && i != 0)
                {
                    vl.Add(code.Substring(index, i - index).Trim());;
                }
                switch (c)
                {
                    case '(':
                        level++;
                        break;
                    case ')':
                        level--;
                        break;
                    default:
                        if (c == separator && level <= 0)
                        {
                            vl.Add(code.Substring(index, i - index).Trim());
                            index = i + 1;
                        }
                        break;
                }
            }
            return vl;
        }

        private void setTitle(string text)
        {
            // Sets the thread DPI context to the host window before changing the label so its auto
            // size is measured at the pane's DPI.
            DPIAwareAPI.SetThreadDPIContext(HostHandle);
            this.lbCellAddress.Text = text;
            this.lbCellAddress.Visible = !string.IsNullOrEmpty(text);
            // Centers the label horizontally at the top of the editor container;
            // containerEditor_Resize keeps it centered later.
            this.lbCellAddress.Location = new Point((this.containerEditor.Width - this.lbCellAddress.Width) / 2, 0);
        }

        private void showOptionsContextMenu(Button button)
        {
            // Opens the menu just below the button, shifted left by a scaled 90 units.
            var p = button.PointToScreen(new Point(-DPIUtils.GetDPISize(90, DPI), button.Height));
            if (button == btnOptions)
            {
                this.contextMenuOptions.DPI = base.DPI;
                this.contextMenuOptions.Show(p);
                this.contextMenuOptions.Focus();
            }
        }

        /// <summary>
        /// Decides whether the editor may load other content and returns true if it may. With no
        /// unsaved edits it returns true at once. If the selection resolves to the edited cell
        /// itself, it asks whether to go back to the original, and Yes returns true so the caller
        /// reloads. Otherwise Yes saves through UpdateFormula and returns true, No discards the
        /// edits and returns true, and Cancel reselects the edited cell and returns false.
        /// </summary>
        private bool changeContent(Microsoft.Office.Interop.Excel.Range selection)
        {
            if (editContext != null && editContext.Changed)
            {
                var sameCell = false;
                if (selection != null)
                {
                    ExcelHelper.GetFirstCell(selection, (range, sheet) =>
                    {
                        getFormulaCell(range, cell =>
                        {
                            string cellAddress = cell.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Replace("$", string.Empty);
                            sameCell = editContext.CellAddress == cellAddress;
                        });
                    });
                }

                if (sameCell)
                {
                    return Messages.ShowQuestion(Images.formula_editor, string.Format(messages.msgBackToOriginalConfirm, editContext.CellAddress), strings.ProductNameShort) == DialogResult.Yes;
                }

                var res = Messages.ShowQuestion(Images.formula_editor, string.Format(messages.msgFormulaHasBeenChanged, editContext.CellAddress), strings.ProductNameShort);
                if (res == DialogResult.Yes)
                {
                    UpdateFormula(() =>
                    {
                        resetEditState();
                    });
                }
                else if (res == DialogResult.Cancel)
                {
                    if (!sameCell)
                    {
                        RestoreSelection();
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// By default the reset is queued and done later by the acResetEditState branch.
        /// UpdateFormula's callbacks use this to clear the Changed flag, disable Update and reset
        /// the editor's text-changed state after the current call returns.
        /// </summary>
        private void resetEditState(bool async = true)
        {
            if (async)
            {
                sendCommand(AsyncCommand.acResetEditState);
                return;
            }
            if (editContext != null)
            {
                editContext.Changed = false;
            }
            this.btnUpdate.Enabled = false;
            editor.ResetTextChanged();
        }

        /// <summary>
        /// Queues cmd with arg through ADXPostMessage; OnPostMessageReceived reads cmd from WParam
        /// and arg from LParam. A positive delay posts from a new thread after sleeping that many
        /// milliseconds. A call such as sendCommand(cmd, 100) sets arg, not the delay.
        /// </summary>
        private void sendCommand(AsyncCommand cmd, int arg = 0, int delay = 0)
        {
            if (delay <= 0)
            {
                this.ADXPostMessage((IntPtr)cmd, (IntPtr)arg);
            }
            else
            {
                new Thread(() =>
                {
                    Thread.Sleep(delay);
                    this.ADXPostMessage((IntPtr)cmd, (IntPtr)arg);
                }).Start(); 
            }
        }

        /// <summary>
        /// Runs action on Excel's active cell and then releases the COM object. Nothing runs when
        /// action is null or there is no active cell.
        /// </summary>
        private void getActiveCell(Action<Microsoft.Office.Interop.Excel.Range> action)
        {
            if (action == null)
            {
                return;
            }
            var oRange = AddinManager.Instance.xlApp.ActiveCell;
            if (oRange != null)
            {
                action(oRange);
                Marshal.ReleaseComObject(oRange);
            }
        }

        /// <summary>
        /// Unbinds the editor, then queues a names refresh and acSetFormula, which reloads the
        /// active cell when AutoFill is on and clears the editor otherwise.
        /// </summary>
        private void resetEditor()
        {
            editContext = null;
            this.btnUpdate.Enabled = false;
            setTitle(string.Empty);
            sendCommand(AsyncCommand.acUpdateNames);
            sendCommand(AsyncCommand.acSetFormula);
        }

        /// <summary>
        /// Looks up the editor's child window with class "Chrome_WidgetWin_0". If its size differs
        /// from its parent's, it is resized to exactly the parent's size. SWP_NOMOVE keeps it at
        /// its current position, so the passed left and top are not applied.
        /// </summary>
        private void updateChromeWindow()
        {
            if (editor != null && editor.IsHandleCreated)
            {
                var hndChrome = WinAPI.FindChildWindow(editor.Handle, string.Empty, "Chrome_WidgetWin_0", true);
                if (hndChrome != IntPtr.Zero)
                {
                    var rcChrome = WinAPI.GetWindowRect(hndChrome);
                    var rcParent = WinAPI.GetWindowRect(WinAPI.GetParent(hndChrome));
                    if (rcChrome.Width() != rcParent.Width() ||
                        rcChrome.Height() != rcParent.Height())
                    {
                        WinAPI.SetWindowPos(hndChrome, IntPtr.Zero,
                            rcChrome.Left,
                            rcChrome.Top,
                            rcParent.Width(),
                            rcParent.Height(),
                            SWP_NOMOVE | SWP_NOZORDER | SWP_NOACTIVATE);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true after showing the editor's error text, if it has one. The
        /// acCheckEditorError branch then queues acHideEditor.
        /// </summary>
        private bool checkEditorError()
        {
            if (!string.IsNullOrEmpty(editor.Error))
            {
                Messages.ShowInformation(Images.formula_editor, editor.Error, strings.ProductNameShort);
                return true;
            }
            return false;
        }

        /// <summary>
        /// To clarify which class should be used for Panel "Content". This method is intended for internal use
        /// </summary>
        /// <returns></returns>
        protected override Type GetContainerControlType()
        {
            return typeof(EditorTaskpaneControl);
        }

        protected override void OnADXDPIChanged(int dpi, float dpiFactor)
        {
            base.OnADXDPIChanged(dpi, dpiFactor);
            // Rescales this pane's own controls after the base class has handled the new DPI.
            this.ResetDPI(dpi, dpiFactor);
        }

        /// <summary>
        /// In capture mode the selection is turned into a reference for the formula instead of a
        /// new cell to edit. Its relative external address, with the workbook removed, goes through
        /// editContext.GetRelatedRef and is inserted with SetReference. Otherwise, with AutoFill
        /// on, changeContent may prompt first, and the new cell is loaded only if it returns true.
        /// </summary>
        internal void OnSelectionChange(_Worksheet sheet, Microsoft.Office.Interop.Excel.Range selection)
        {
            if (!this.Visible ||  selectionChanging)
            {
                return;
            }
            if (AutoReference)
            {
                if (editor != null && editContext != null)
                {
                    var cellReference = editContext.GetRelatedRef(rxWorkbookRef.Replace(selection.get_Address(false, false, XlReferenceStyle.xlA1, true, Type.Missing), ""));
                    editor.SetReference(cellReference);
                }
                return;
            }
            if (Options.Instance.AutoFill && changeContent(selection))
            {
                UpdateEditor(selection, Options.Instance.AutoFill);
            }
        }

        /// <summary>
        /// Reloads the editor only when the changed range starts at the bound cell and there are no
        /// unsaved edits, so edits made in the grid appear in the pane. The first cell is compared
        /// as given, without resolving a spill parent.
        /// </summary>
        internal void OnSheetChange(_Worksheet sheet, Microsoft.Office.Interop.Excel.Range selection)
        {
            if (!this.Visible ||  selectionChanging)
            {
                return;
            }
            if (Options.Instance.AutoFill && (editContext == null || !editContext.Changed))
            {
                if (selection != null)
                {
                    var sameCell = false;
                    ExcelHelper.GetFirstCell(selection, (range, sh) =>
                    {
                        string cellAddress = range.get_Address(Type.Missing, Type.Missing, XlReferenceStyle.xlA1, Type.Missing, Type.Missing).Replace("$", string.Empty);
                        sameCell = editContext != null && editContext.CellAddress == cellAddress;
                    });
                    if (sameCell)
                    {
                        UpdateEditor(selection, true);
                    }
                }
            }
        }

        /// <summary>
        /// On a sheet switch with AutoFill on, offers the active cell of the new sheet through the
        /// same changeContent gate as a selection change. Capture mode ignores sheet switches.
        /// </summary>
        internal void OnSheetActivate(_Worksheet sheet)
        {
            if (!this.Visible ||  selectionChanging || AutoReference)
            {
                return;
            }
            if (Options.Instance.AutoFill)
            {
                getActiveCell(activeCell =>
                {
                    if (changeContent(activeCell))
                    {
                        UpdateEditor(activeCell, Options.Instance.AutoFill);
                    }
                });
            }
        }

        internal void OnWorkbookOpen(_Workbook wb)
        {
            resetEditor();
        }

        #region For internal use

        private void OnBottomPanelHelpLinkNeeded(Object sender, HelpLinkNeededEventArgs e)
        {
            e.Link = strings.ProductHelpLink;
        }

        /// <summary>
        /// Shows the pane only when the static visibility flag allows it. Each show then reloads
        /// the options, syncs the AutoFill checkbox and style menu, and clears the bound cell and
        /// capture mode. The pane registers with AddinManager so it gets Excel events.
        /// </summary>
        private void OnBeforeTaskPaneShow(object sender, ADXBeforeTaskPaneShowEventArgs e)
        {
            this.Visible = visibility;
            if (this.Visible)
            {
                Options.Instance.Load(AddinManager.OptionsKey);
            
                this.cbAutoRefresh.Checked = Options.Instance.AutoFill;
                this.btnRead.Enabled = !Options.Instance.AutoFill;
            
                this.contextMenuOptions.ShowImageMargin = false;
                this.contextItemStyle1.Checked = !Options.Instance.CompactView;
                this.contextItemStyle2.Checked = Options.Instance.CompactView;
            
                this.lbNotSupported.Visible = false;
                this.lbCellAddress.Visible = false;
                editContext = null;
                AutoReference = false;
                this.btnUpdate.Enabled = false;

                AddinManager.Instance.RegisterTaskpane(this);
            }
        }

        /// <summary>
        /// On an unsupported host the pane shows the notice, disables its controls and never
        /// creates an editor. Otherwise the editor is created once per show, because
        /// OnAfterTaskPaneHide disposes it. Its number is this pane's 1-based index among the task
        /// pane instances.
        /// </summary>
        private void OnAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e)
        {
            visibility = false;

            if (!AddinManager.Instance.IsEditorSupported)
            {
                lbNotSupported.Visible = true;
                btnRead.Enabled = false;
                btnFormat.Enabled = false;
                btnClipboard.Enabled = false;
                btnCaptureMode.Enabled = false;
                btnOptions.Enabled = false;
                cbAutoRefresh.Enabled = false;
                return;
            }
            if (editor == null)
            {
                editor = new EditorControl(Item.TaskPaneInstances.IndexOf(this) + 1);
                editor.Load += OnEditorLoad;
                editor.Dock = DockStyle.Fill;
                editor.Parent = this.containerEditor;
                editor.EditorInit += OnEditorInit;
                editor.EditorTextChanged += OnEditorTextChanged;
                editor.EditorGotFocus += OnEditorGotFocus;
                editor.EditorEscape += OnEditorEscape;
            }
        }

        /// <summary>
        /// Checks for an editor error through the message queue instead of inside the Load event.
        /// The second argument is arg, which the acCheckEditorError branch does not read.
        /// </summary>
        private void OnEditorLoad(object sender, EventArgs e)
        {
            sendCommand(AsyncCommand.acCheckEditorError, 100);
        }

        private void OnEditorGotFocus(object sender, EventArgs e)
        {
            // Clicking into the editor closes an open options menu and gives focus back to the
            // editor.
            if (this.contextMenuOptions != null && this.contextMenuOptions.IsOpened)
            {
                this.contextMenuOptions.Close();
                editor.Focus();
            }
        }

        /// <summary>
        /// The first keystroke with no bound cell binds the active cell without reloading its
        /// formula, so the typed text is kept. Outside that case, a null changed leaves the Changed
        /// flag as it is, and Update follows the flag.
        /// </summary>
        private void OnEditorTextChanged(object sender, bool? changed)
        {
            if (!AutoReference && editContext == null)
            {
                getActiveCell(cell =>
                {
                    UpdateEditor(cell, false);
                });
            }
            if (editContext != null)
            {
                editContext.Changed = changed != null ? changed.Value : editContext.Changed;
                this.btnUpdate.Enabled = editContext.Changed;
            }
        }

        /// <summary>
        /// With AutoFill on, loads the current selection and passes init so the saved view settings
        /// are applied. If the selection is not a Range, the cast gives null and only the settings
        /// are applied. Names and the child window size are then refreshed through the queue.
        /// </summary>
        private void OnEditorInit(object sender, EventArgs e)
        {
            if (Options.Instance.AutoFill)
            {
                var selection = AddinManager.Instance.xlApp.Selection;
                if (selection != null)
                {
                    UpdateEditor(selection as Microsoft.Office.Interop.Excel.Range, Options.Instance.AutoFill, true);
                    Marshal.ReleaseComObject(selection);
                }
            }
            sendCommand(AsyncCommand.acUpdateNames);
            sendCommand(AsyncCommand.acUpdateChromeSize, 100);
        }

        private void OnEditorEscape(object sender, EventArgs e)
        {
            AutoReference = false;
        }

        /// <summary>
        /// Saves options and disposes the editor so the next show creates a fresh one.
        /// Unregistering stops Excel events from reaching the hidden pane.
        /// </summary>
        private void OnAfterTaskPaneHide(object sender, ADXAfterTaskPaneHideEventArgs e)
        {
            Options.Instance.Save();
            if (editor != null)
            {
                editor.Parent = null;
                editor.Dispose();
                editor = null;
            }
            AddinManager.Instance.UnregisterTaskpane(this);
        }

        /// <summary>
        /// With unsaved edits, Yes keeps the pane open for now, saves through UpdateFormula, and
        /// then clears the bound cell and hides the pane 20 ms later. The cell is cleared first so
        /// hiding does not prompt again. Cancel keeps the pane open and No closes it without
        /// saving.
        /// </summary>
        private void OnCloseButtonClick(object sender, ADXCloseButtonClickEventArgs e)
        {
            if (editContext != null && editContext.Changed)
            {
                var res = Messages.ShowQuestion(Images.formula_editor, string.Format(messages.msgFormulaHasBeenChanged, editContext.CellAddress), strings.ProductNameShort);
                if (res == DialogResult.Yes)
                {
                    UpdateFormula(() =>
                    {
                        if (editContext != null)
                        {
                            editContext.Changed = false;
                        }
                        editContext = null;
                        sendCommand(AsyncCommand.acHideEditor, 0, 20);
                    });
                    e.CloseForm = false;
                }
                else if (res == DialogResult.Cancel)
                {
                    e.CloseForm = false;
                }
            }
        }

        /// <summary>
        /// Single dispatcher for the commands queued by sendCommand. Unknown commands are ignored.
        /// </summary>
        private void OnPostMessageReceived(object sender, ADXPostMessageReceivedEventArgs e)
        {
            var cmd = e.WParam.ToInt32();
            var arg = e.LParam.ToInt32();
            if (cmd == (int)AsyncCommand.acUpdateNames)
            {
                updateNames();
            }
            else if (cmd == (int)AsyncCommand.acResetEditState)
            {
                resetEditState(false);
            }
            else if (cmd == (int)AsyncCommand.acSetFormula)
            {
                if (Options.Instance.AutoFill)
                {
                    getActiveCell(cell =>
                    {
                        UpdateEditor(cell, true);
                    });
                }
                else
                {
                    // Only reached with AutoFill off; it empties the editor because no cell is
                    // loaded automatically.
                    editor.SetFormula(string.Empty);
                }
            }
            else if (cmd == (int)AsyncCommand.acUpdateChromeSize)
            {
                updateChromeWindow();
            }
            else if (cmd == (int)AsyncCommand.acHideEditor)
            {
                this.Hide();
            }
            else if (cmd == (int)AsyncCommand.acEditorSetFocus)
            {
                if (editor != null)
                {
                    editor.Focus();
                }
            }
            else if (cmd == (int)AsyncCommand.acShowUndo)
            {
                // arg carries the state: BackupFormula's setter sends 1, which enables Undo.
                this.btnUndo.Enabled = arg != 0;
            }
            else if (cmd == (int)AsyncCommand.acCheckEditorError)
            {
                if (checkEditorError())
                {
                    sendCommand(AsyncCommand.acHideEditor, 100);
                }
            }
        }

        /// <summary>
        /// Cancels a resize that would make the pane narrower than the scaled minimum, but only
        /// when it shrinks the pane. A pane already below the minimum can still grow: with Width
        /// 280, minimum 300 and new width 290, 280 - 290 is negative, so the move is allowed.
        /// </summary>
        private void OnSplitterMove(object sender, ADXSplitterMoveEventArgs e)
        {
            if (e.NewRegionSize.Width < DPIUtils.GetDPISize(minPanelWidth, DPI))
            {
                if (this.Width - e.NewRegionSize.Width > 0)
                {
                    e.Cancel = true;
                }
            }
        }

        private void OnKeyFilter(object sender, ADXKeyFilterEventArgs e)
        {
            // Escape leaves capture mode and queues a focus request back to the editor.
            if (e.KeyCode == Keys.Escape)
            {
                AutoReference = false;
                sendCommand(AsyncCommand.acEditorSetFocus);
            }
            else if (e.KeyCode == Keys.Menu)
            {
                e.Action = ADXKeyFilterAction.CancelAndProcessData;
            }
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // Moves Update and Undo into the bottom panel; innerContainer_Resize then places them
            // at its right edge.
            this.btnUpdate.Parent = this.bottomPanel;
            this.btnUndo.Parent = this.bottomPanel;
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
            // Manual reading applies only with AutoFill off, and it still goes through
            // changeContent so unsaved edits are not lost.
            if (!Options.Instance.AutoFill)
            {
                getActiveCell(cell =>
                {
                    if (changeContent(cell))
                    {
                        UpdateEditor(cell, true);
                    }
                });
            }
        }

        private void btnAutoFill_Click(object sender, EventArgs e)
        {
            var btn = sender as Button;
            btn.Pressed = !btn.Pressed;
            Options.Instance.AutoFill = btn.Pressed;
            this.btnRead.Enabled = !btn.Pressed;
        }

        /// <summary>
        /// Turning AutoFill on loads the active cell at once, unless there are unsaved edits, which
        /// are left in the editor. The Get button is available only while AutoFill is off.
        /// </summary>
        private void cbAutoRefresh_CheckedChanged(object sender, EventArgs e)
        {
            var cbox = sender as CheckBox;
            Options.Instance.AutoFill = cbox.Checked;
            this.btnRead.Enabled = !cbox.Checked;
            if (Options.Instance.AutoFill)
            {
                if (editContext == null || !editContext.Changed)
                {
                    getActiveCell(cell =>
                    {
                        UpdateEditor(cell, true);
                    });
                }
            }
        }

        private void btnFormat_Click(object sender, EventArgs e)
        {
            if (editor != null)
            {
                editor.Format();
            }
        }

        private void btnClipboard_Click(object sender, EventArgs e)
        {
            editor.GetFormula(formula =>
            {
                // Clipboard.SetText must run on an STA thread, so the formula is copied from a new
                // thread set to STA. Empty text is not copied.
                var thread = new Thread(new ParameterizedThreadStart(arg =>
                {
                    var text = arg.ToString();
                    if (!string.IsNullOrEmpty(text))
                    {
                        Clipboard.SetText(text);
                    }
                }));
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start(formula);
            });
        }

        private void btnOptions_Click(object sender, System.EventArgs e)
        {
            var btn = sender as Button;
            this.showOptionsContextMenu(btn);
        }

        /// <summary>
        /// Draws a light grey line across the bottom of the clip rectangle, inset by a scaled 8
        /// units on each side, with a scaled width of 1.
        /// </summary>
        private void innerContainer_Paint(object sender, PaintEventArgs e)
        {
            int pad = DPIUtils.GetDPISize(8, DPI);
            Rectangle rc = e.ClipRectangle;
            Pen pen = new Pen(Color.FromArgb(221, 221, 221), DPIUtils.GetDPISize(1, DPI));
            e.Graphics.DrawLine(pen, pad, rc.Bottom - 1, rc.Right - pad, rc.Bottom - 1);
            pen.Dispose();
        }

        /// <summary>
        /// Writes the formula, selects the written cell, then resets the edit state and gives focus
        /// back to the editor through the queue.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            UpdateFormula(() =>
            {
                resetEditState();
                sendCommand(AsyncCommand.acEditorSetFocus);
            }, true);
        }

        /// <summary>
        /// After a successful restore the backup is used up, so Undo is disabled without the
        /// setter's notification. The editor still holds the newer formula while the cell holds the
        /// old one, so Changed is set and Update is enabled again to allow reapplying it.
        /// </summary>
        private void btnUndo_Click(object sender, EventArgs e)
        {
            RestoreContent(() =>
            {
                this.backupFormula = null;
                if (editContext != null)
                {
                    editContext.Changed = true;
                }
                this.btnUndo.Enabled = false;
                this.btnUpdate.Enabled = editContext != null;
                sendCommand(AsyncCommand.acEditorSetFocus);
            }, false);
        }

        private void containerEditor_Resize(object sender, EventArgs e)
        {
            var panel = sender as Panel;
            // Centers the address label; with a width of 552 and a label 82 wide, x is (552 - 82)
            // / 2 = 235.
            this.lbCellAddress.Location = new Point((panel.Width - this.lbCellAddress.Width) / 2, 0);
        }

        private void contextItemStyle_Click(object sender, EventArgs e)
        {
            // The first item is the cosy (non-compact) style and the second is compact. Both check
            // marks are reset from the option, so exactly one stays checked.
            if (sender == contextItemStyle1)
            {
                Options.Instance.CompactView = false;
            }
            else if (sender == contextItemStyle2)
            {
                Options.Instance.CompactView = true;
            }
            this.contextItemStyle1.Checked = !Options.Instance.CompactView;
            this.contextItemStyle2.Checked = Options.Instance.CompactView;

            if (editor != null)
            {
                editor.SetCompactView(Options.Instance.CompactView);
                editor.Focus();
            }
        }

        /// <summary>
        /// Toggles capture mode. Turning it on with no bound cell binds the active cell without
        /// loading its formula, so later picks have a cell that GetRelatedRef can relate references
        /// to.
        /// </summary>
        private void btnTarget_Click(object sender, EventArgs e)
        {
            AutoReference = !AutoReference;
            if (editor != null)
            {
                editor.Focus();
            }
            if (AutoReference && editContext == null)
            {
                getActiveCell(cell =>
                {
                    UpdateEditor(cell, false);
                });
            }
        }

        private void innerContainer_Resize(object sender, EventArgs e)
        {
            // Hides the bottom bar when the scaled height is at most 140 and the toolbar when it
            // is at most 80, so a short pane keeps its room for the editor.
            var height = this.innerContainer.Height;
            this.containerBottom.Visible = height > DPIUtils.GetDPISize(140, DPI);
            this.containerTop.Visible = height > DPIUtils.GetDPISize(80, DPI);

            // Update sits at the right edge of the bottom panel with a scaled 16-unit margin, and
            // Undo sits to its left with a scaled 8-unit gap (24 - 16). Both are centered
            // vertically.
            this.btnUpdate.Location = new Point(this.bottomPanel.Width - this.btnUpdate.Width - DPIUtils.GetDPISize(16, DPI), (this.bottomPanel.Height - this.btnUpdate.Height) / 2);
            this.btnUndo.Location = new Point(this.bottomPanel.Width - this.btnUpdate.Width - this.btnUndo.Width - DPIUtils.GetDPISize(24, DPI), (this.bottomPanel.Height - this.btnUndo.Height) / 2);
        }
        
        #endregion
    }
}
