/*
 * Supports a workbook-manager pane in Excel, with several helpers. One activates a workbook and
 * moves keyboard focus to its window through a late-bound Hwnd lookup. ExcelHelper's wrappers each
 * fetch an Excel COM object, hand it to a callback and release it afterwards. Two small types hold
 * export results. InputDialog is a modal form that asks for a sheet name, offers up to ten
 * recently used names kept in adxRegistry, and checks the entered name when the form closes before
 * exposing it as NewName.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Reflection;
using AdxHelper;

using ObroVik.MSO;
using ObroVik.NativeMethods;
using ObroVik.XL;

using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.XL.Enums;

using Helpers.Excel;
using ObroVik.AddIns.ThreatControl;

namespace ObroVik.AddIns.xlWorkbookManager
{
    partial class WBManagerMainForm : UserControl
    {
        #region SetFocus to workbook
        /// <summary>
        /// Takes an untyped event argument; anything that is not a Workbook becomes null, which
        /// ActivateWorkbook ignores.
        /// </summary>
        void workbook_workbookActivate(object param)
        {
            ActivateWorkbook(param as Microsoft.Office.Interop.Excel.Workbook);
        }
        /// <summary>
        /// Activates the workbook, gives keyboard focus to its first window, then brings the pane's
        /// parent form back to the front. The parent form is reactivated only when the workbook has
        /// at least one window.
        /// </summary>
        void ActivateWorkbook(Microsoft.Office.Interop.Excel.Workbook aWorkbook)
        {
            if (aWorkbook != null)
            {
                adxWorkbookUtils.ActivateIfNotActive(aWorkbook);
                Microsoft.Office.Interop.Excel.Windows wins = aWorkbook.Windows;
                if (wins != null && wins.Count > 0)
                {
                    // Excel collections are 1-based, so index 1 is the first window.
                    Microsoft.Office.Interop.Excel.Window appWnd = wins[1];
                    if (appWnd != null)
                    {
                        IntPtr handle = GetWindowHandle(appWnd);
                        if (handle != IntPtr.Zero)
                            WinAPI.SetFocus(handle);
                        // GetWindowHandle has already released the window object.
                        appWnd = null;
                    }
                    Marshal.ReleaseComObject(wins);
                    ParentForm.Activate();
                }
            }
        }

        /// <summary>
        /// Reads Hwnd by late-bound reflection and turns an int or long result into an IntPtr. Any
        /// other type, or any exception, leaves IntPtr.Zero. For example, an int 6600 becomes new
        /// IntPtr(6600).
        /// </summary>
        internal static IntPtr GetWindowHandle(Microsoft.Office.Interop.Excel.Window window)
        {
            var hwnd = IntPtr.Zero;
            if (window != null)
            {
                try
                {
                    if (window != null)
                    {
                        var xlHwnd = window.GetType().InvokeMember("Hwnd", BindingFlags.Instance | BindingFlags.GetProperty, null, window, null);
                        if(xlHwnd != null)
                        {
                            if (xlHwnd is int)
                                hwnd = new IntPtr((int)xlHwnd);
                            else if (xlHwnd is long)
                                hwnd = new IntPtr((long)xlHwnd);
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The callee owns the window here: it is released even on failure, so callers
                    // must not touch their reference afterwards.
                    if (window != null)
                        Marshal.ReleaseComObject(window);
                    window = null;
                }
            }
            return hwnd;
        }
        #endregion

        public enum Operation
        {
            NewWorksheet = 200,
            NewChart = 201,
            NewMacros = 202,
            NewMacrosSheet = 203,
            NewDialogBox = 204
        }
    }


    /// <summary>
    /// Each helper gets COM objects, passes them to a callback and then releases them, so a
    /// callback must not keep these references after it returns.
    /// </summary>
    class ExcelHelper
    {
        /// <summary>
        /// Looks the workbook up by name through Workbooks[name]. An exception from the lookup or
        /// from the callback is swallowed, and the Workbooks collection is released afterwards.
        /// </summary>
        internal static void GetWorkbook(Microsoft.Office.Interop.Excel._Application xlApp, string name, Action<Microsoft.Office.Interop.Excel._Workbook> action)
        {
            var workbooks = xlApp.Workbooks;
            if ( workbooks != null)
            {
                Microsoft.Office.Interop.Excel._Workbook wb = null;
                try
                {
                    wb = workbooks[name];
                    if (wb != null)
                    {
                        if (action != null)
                        {
                            action(wb);
                        }
                        Marshal.ReleaseComObject(wb);
                    }
                }
                catch (Exception)
                {
                }
                Marshal.ReleaseComObject(workbooks);
            }
        }

        /// <summary>
        /// Does nothing when xlApp or action is null, when there is no active workbook, or when
        /// there is no active sheet. The sheet is passed as object because ActiveSheet can be a
        /// worksheet or a chart. The sheet is released before the workbook.
        /// </summary>
        internal static void GetActiveContext(Microsoft.Office.Interop.Excel._Application xlApp, 
            Action<Microsoft.Office.Interop.Excel._Workbook, object> action)
        {
            if (xlApp == null ||  action == null)
                return;
            var activeWorkbook = xlApp.ActiveWorkbook;
            if (activeWorkbook != null)
            {
                var activeSheet = xlApp.ActiveSheet;
                if (activeSheet != null)
                {
                    action(activeWorkbook, activeSheet);
                    Marshal.ReleaseComObject(activeSheet);
                }
                Marshal.ReleaseComObject(activeWorkbook);
            }
        }

        /// <summary>
        /// Returns before touching xlApp when action is null; the dialog and the Dialogs collection
        /// are both released after the callback runs.
        /// </summary>
        internal static void GetExcelDialog(Microsoft.Office.Interop.Excel._Application xlApp, Microsoft.Office.Interop.Excel.XlBuiltInDialog xlDialog, Action<Microsoft.Office.Interop.Excel.Dialog> action)
        {
            if (action == null)
                return;
            var dlgs = xlApp.Dialogs;
            if (dlgs != null)
            {
                var dlg = dlgs[xlDialog];
                if (dlg != null)
                {
                    action(dlg);
                    Marshal.ReleaseComObject(dlg);
                }
                Marshal.ReleaseComObject(dlgs);
            }
        }
    }

    [ComVisible(false)]
    public struct ExportResult
    {
        public string WorkbookName;
        public string SheetName;
        public string Description;
        
        public ExportResult(string workbookName, string sheetName, string description)
        {
            WorkbookName = workbookName;
            SheetName    = sheetName;
            Description  = description;
        }
    }

    /// <summary>
    /// Stores boxed ExportResult values in an ArrayList. Items added through the untyped base Add
    /// must also be ExportResult, or the typed getter's cast throws InvalidCastException.
    /// </summary>
    [ComVisible(false)]
    public class ExportResults : ArrayList
    {
        public new ExportResult this[int index]
        {
            get { return ((ExportResult)base[index]); }
            set { base[index] = value; }
        }

        public void AddResult(ExportResult value)
        {
            Add(value);
        }
    }

    [ComVisible(false)]
    public class InputDialog :FloatingForm
    {
        private adxRegistry reg;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// A name containing any of these is rejected in FormClosing, and each occurrence is
        /// replaced with an underscore.
        /// </summary>
        private readonly string[] forbiddenWorkSheetSymbols = new string[] { "?", "/", "\\", "*", ":", "[", "]", "'" };
        private IntPtr thisHandle = IntPtr.Zero;

        /// <summary>
        /// reg must exist before LoadNames reads from it. The stored names are added to the list
        /// before the default text is placed in the combo box.
        /// </summary>
        internal InputDialog(string defaultValue, string labelText, string title, Icon icon)
        {
            InitializeComponent();

            this.ShowIcon = true;
            this.Icon = icon;
            mainTemplate.TextOkButton = ObroVik.AddIns.Templates.Localization.ui.buttonOK;
            mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            this.Text = title;

            this.label.Text = labelText;

            this.AcceptButton = mainTemplate.ButtonOK;
            this.CancelButton = mainTemplate.ButtonCancel; 
                
            reg = new adxRegistry();
            LoadNames();

            comboName.Text = defaultValue;
            LoadSetings();
            this.DecreaseFontSize4XP();
        }

        public string NewName { get; private set; }

        /// <summary>
        /// Caches the window handle and logs the DPI of the new window.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            thisHandle = this.Handle;
            var dpi = DPIAwareAPI.GetDpiForWindow(thisHandle);
            adxUtils.WriteLine("@@@" + string.Format("Ixnenex.SaveScenarioDialog.OnHandleCreated dpi={0}", dpi), (string)null);
        }

        /// <summary>
        /// Layout is suspended while controls are rescaled; the finally block resumes layout even
        /// if ResetDPI throws.
        /// </summary>
        protected override void OnDPIChanged(Int32 dpi, Single dpiFactor)
        {
            base.OnDPIChanged(dpi, dpiFactor);
            try
            {
                this.SuspendLayout();
                this.ResetDPI(dpi, dpiFactor, true, false);
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        protected override void DestroyHandle()
        {
            base.DestroyHandle();
        }

       
        /// <summary>
        /// Returning true consumes F1 so the key goes no further once help is shown.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.F1)
            {
                adxHtmlHelp.ShowHelpWithHostVersion(Localization.strings.ProductHelpLink, string.Empty);
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        internal void LoadNames()
        {
            if (reg.sheetNames != null)
            {
                this.comboName.Items.AddRange(reg.sheetNames);
            }
        }

        /// <summary>
        /// Keeps the history most-recent-first, without duplicates and capped at ten. Example:
        /// stored [A,B,C] and name B gives reversed C,B,A, then C,A after removal, then C,A,B, and
        /// [B,A,C] after the final reverse. A new eleventh name pushes out the oldest at index 10.
        /// Matching is case-sensitive.
        /// </summary>
        internal void SaveNames()
        {
            string name = comboName.Text;
            List<string> newNames = new List<string>();
            if (reg.sheetNames != null)
            {
                var ar = reg.sheetNames;
                newNames.AddRange(ar);
                newNames.Reverse();
            }
            if (newNames.Contains(name))
                newNames.Remove(name);
            newNames.Add(name);
            newNames.Reverse();
            if (newNames.Count > 10)
                newNames.RemoveAt(10);
            reg.sheetNames = newNames.ToArray();
        }

        internal void SaveSetings()
        {
        }

        void LoadSetings()
        {
        }

        /// <summary>
        /// Records the typed text in the history when OK is clicked; validation of the name happens
        /// separately in FormClosing.
        /// </summary>
        void onButtonOk_Click(object sender, EventArgs e)
        {
            SaveNames();
            SaveSetings();
        }

        /// <summary>
        /// Resets Excel's mouse pointer to the default and puts focus on the name box so the user
        /// can type at once.
        /// </summary>
        void onShown(object sender, EventArgs e)
        {
            if(adxExcelUtils.Application != null)
                adxExcelUtils.Application.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;            

            LoadSetings();
            comboName.Focus();
        }


        void onLoad(object sender, EventArgs e)
        {
            LoadSetings();
        }

        /// <summary>
        /// With DialogResult set to Cancel, FormClosing returns early and NewName stays null.
        /// </summary>
        void onButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// NewName is cleared first, so every path except an accepted OK leaves it null. Closing
        /// from the title bar or a Windows shutdown counts as cancel. Each failed check shows a
        /// message, corrects the text where it can and sets e.Cancel, keeping the dialog open until
        /// OK is pressed again. For example, "Q1/Q2" becomes "Q1_Q2", and a 40-character name is
        /// cut to its first 31 characters.
        /// </summary>
        private void InputDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            NewName = null;
            if (e.CloseReason == CloseReason.UserClosing || e.CloseReason == CloseReason.WindowsShutDown)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }
            if (DialogResult == DialogResult.Cancel)
                return;
            
            var newName = comboName.Text;
            if (string.IsNullOrEmpty(newName))
            {
                MessageBox.Show(Localization.messages.msgNoNameSpecified, this.Text);
                e.Cancel = true;
                return;
            }
            if (forbiddenWorkSheetSymbols.Any(s => newName.Contains(s)))
            {
                MessageBox.Show(Localization.messages.msgForbideenSymbols + string.Join(", ", forbiddenWorkSheetSymbols), this.Text);
                foreach (var s in forbiddenWorkSheetSymbols)
                    newName = newName.Replace(s, "_");
                comboName.Text = newName;
                e.Cancel = true;
                return;
            }
            if (newName.Length > 31)
            {
                MessageBox.Show(Localization.messages.msgNameTooLong, this.Text);
                comboName.Text = newName.Substring(0, 31);
                e.Cancel = true;
                return;
            }
            if (DialogResult == DialogResult.OK)
                NewName = newName;
            else
                NewName = null;
        }

        #region Controls
        private OptionsTemplate mainTemplate;
        private ObroVik.AddIns.AdxControls.Panel panelControls;
        private ObroVik.AddIns.AdxControls.Label label;
        private ObroVik.AddIns.AdxControls.ComboBox comboName;
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Disposes the designer container only on an explicit dispose, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } 

        /// <summary>
        /// Designer layout for the dialog. The combo box's initial items come from the form
        /// resources, and LoadNames appends the stored names after them. The title, label text, OK
        /// text and icon visibility set here are overwritten by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = (new global::System.ComponentModel.ComponentResourceManager(typeof(InputDialog)));
            this.mainTemplate = (new global::ObroVik.AddIns.Templates.OptionsTemplate());
            mainTemplate.InnerPanel.SuspendLayout();
            this.panelControls = (new global::ObroVik.AddIns.AdxControls.Panel());
            this.panelControls.SuspendLayout();
            this.comboName = new ObroVik.AddIns.AdxControls.ComboBox();
            this.label = new ObroVik.AddIns.AdxControls.Label();
            this.SuspendLayout();
            // 
            // mainTemplate
            // 
            this.mainTemplate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            // 
            // mainTemplate.CheckThreatBottomPanel
            // 
            this.mainTemplate.BottomPanel.AdditionalLeftIndent = 0;
            this.mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
            this.mainTemplate.BottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 98);
            this.mainTemplate.BottomPanel.Name = "panelControl";
            this.mainTemplate.BottomPanel.NeverShowActivateButton = false;
            this.mainTemplate.BottomPanel.ShowAboutButton = true;
            this.mainTemplate.BottomPanel.ShowActivateButton = true;
            this.mainTemplate.BottomPanel.ShowBarMenu = false;
            this.mainTemplate.BottomPanel.ShowCollectionHelp = false;
            this.mainTemplate.BottomPanel.ShowF1Button = true;
            this.mainTemplate.BottomPanel.ShowHelpButton = true;
            this.mainTemplate.BottomPanel.ShowHomeButton = false;
            this.mainTemplate.BottomPanel.ShowLogoButton = false;
            this.mainTemplate.BottomPanel.ShowNoticeButton = false;
            this.mainTemplate.BottomPanel.ShowOptionsButton = false;
            this.mainTemplate.BottomPanel.ShowSupportButton = true;
            this.mainTemplate.BottomPanel.Size = new System.Drawing.Size(356, 51);
            this.mainTemplate.BottomPanel.TabIndex = 5;
            this.mainTemplate.BottomPanel.ThreadInfoProperties = null;
            this.mainTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.EnableOkButton = true;
            this.mainTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            // 
            // mainTemplate.Panel
            // 
                        this.mainTemplate.InnerPanel.Controls.Add(this.panelControls);
            this.mainTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.InnerPanel.Name = "Panel";
            this.mainTemplate.InnerPanel.PanelType = ObroVik.AddIns.AdxControls.PanelType.RegularHeight;
            this.mainTemplate.InnerPanel.Size = new System.Drawing.Size(356, 98);
            this.mainTemplate.InnerPanel.TabIndex = 4;
            this.mainTemplate.Location = new System.Drawing.Point(0, 0);
            this.mainTemplate.Name = "mainTemplate";
            this.mainTemplate.ShowAboutButton = true;
            this.mainTemplate.ShowActivateButton = true;
            this.mainTemplate.ShowBarMenu = false;
            this.mainTemplate.ShowCancelButton = true;
            this.mainTemplate.ShowHelpButton = true;
            this.mainTemplate.ShowLogoButton = false;
            this.mainTemplate.ShowNoticeButton = false;
            this.mainTemplate.ShowOptionsButton = false;
            this.mainTemplate.ShowSupportButton = true;
            this.mainTemplate.Size = new System.Drawing.Size(356, 149);
            this.mainTemplate.TabIndex = 0;
            this.mainTemplate.TextOkButton = "OK";
            this.mainTemplate.ThreadInfoProperties = null;
            this.mainTemplate.AdxOkClick += new global::ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.onButtonOk_Click);
            this.mainTemplate.AdxCancelClick += new global::ObroVik.AddIns.Templates.OptionsTemplate.ClickEventHandler(this.onButtonCancel_Click);
           
            // 
            // panelControls
            // 
            this.panelControls.Controls.Add(this.comboName);
            this.panelControls.Controls.Add(this.label);
            this.panelControls.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControls.Location = new System.Drawing.Point(0, 0);
            this.panelControls.Name = "panelControls";
            this.panelControls.Padding = new System.Windows.Forms.Padding(18, 0, 17, 27);
            this.panelControls.PanelType = ObroVik.AddIns.AdxControls.PanelType.ToolBox;
            this.panelControls.Size = new System.Drawing.Size(356, 98);
            this.panelControls.TabIndex = 1;
            // 
            // comboName
            // 
            this.comboName.AllowOnlyNumbers = false;
            this.comboName.AllowPopupWhenTextChanged = true;
            this.comboName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.comboName.AutoResetErrorMode = true;
            this.comboName.DescriptionWidthPercent = 65;
            this.comboName.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.Black;
            this.comboName.IsDropDown = false;
            this.comboName.IsSymbolsTyping = false;
            this.comboName.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboName.Items")));
            this.comboName.Location = new System.Drawing.Point(18, 45);
            this.comboName.Margin = new System.Windows.Forms.Padding(2);
            this.comboName.MaxLength = 32767;
            this.comboName.MaxPopupItemsCount = 10;
            this.comboName.Name = "comboName";
            this.comboName.PasswordChar = '\0';
            this.comboName.Placeholder = null;
            this.comboName.SelectedIndex = -1;
            this.comboName.ShowDropButton = true;
            this.comboName.Size = new System.Drawing.Size(321, 24);
            this.comboName.TabIndex = 23;
            this.comboName.UseDefaultStyle = true;      
            this.comboName.Value = "";
            // 
            // label
            // 
            this.label.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label.AutoSize = true;
            this.label.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.label.LabelType = ObroVik.AddIns.AdxControls.LabelType.Regular;
            this.label.Location = new System.Drawing.Point(18, 20);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(135, 15);
            this.label.TabIndex = 63;
            this.label.Text = "#Enter a new sheet name:";
            // 
            // InputDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(356, 149);
            this.Controls.Add(this.mainTemplate);
            this.MinimumSize = new System.Drawing.Size(372, 188);
            this.Name = "InputDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = true;
            this.Text = "Ixnenex.com Ultimate Suite Options";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InputDialog_FormClosing);
            this.Load += new System.EventHandler(this.onLoad);
            this.Shown += new System.EventHandler(this.onShown);
            mainTemplate.InnerPanel.ResumeLayout(false);
            this.panelControls.ResumeLayout(false);
            this.panelControls.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion InitializeComponent
    }
}
