/*
 * Hooks a formula-editor feature into an Excel add-in. The constructor subscribes to the host
 * module's lifecycle events, and GetRibbonBox adds the single ribbon button that opens the editor.
 * The initialize handler records whether the Windows and Excel builds meet the editor's minimum.
 * Editor task panes register through RegisterTaskpane and UnregisterTaskpane: the first
 * registration sets XlConnected, which attaches the sheet, workbook and key handlers, and removing
 * the last pane detaches them. Each Excel event handler forwards to the editor pane only while
 * that pane exists and is visible. A separate routine keeps an unpacked copy of monaco.zip in the
 * user data folder, refreshed when the assembly version changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using AddIns.Templates.Statistic;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.XL;
using ObroVik.MSO;
using ObroVik.XL;
using Microsoft.Office.Interop.Excel;
using Name = Microsoft.Office.Interop.Excel.Name;

namespace ObroVik.AddIns.xlFormulaEditor
{
    public partial class AddinManager : IModule
    {
        
        /// <summary>
        /// Created by GetRibbonBox and stays null until then, so EnableButtons does nothing before
        /// the ribbon is built.
        /// </summary>
        ADXRibbonButton ribbonButton = null;
        /// <summary>
        /// Set after the button is added, so later GetRibbonBox calls for the same box don't add a
        /// second button.
        /// </summary>
        bool ribbonCreated = false;
        ADXAddinModule module = null;
        /// <summary>
        /// Excel application events taken from the main module; connectEvents and disconnectEvents
        /// attach and remove the handlers on it.
        /// </summary>
        ADXExcelAppEvents events = null;
        /// <summary>
        /// Set in onModuleAddinInitialize from the OS and Excel build check; stays false if that
        /// handler returns early.
        /// </summary>
        internal bool IsEditorSupported { get; private set; }
        /// <summary>
        /// Assigned in onModuleAddinInitialize; getNames reads it, so it must not run before
        /// initialization.
        /// </summary>
        internal Microsoft.Office.Interop.Excel._Application xlApp;

        #region " ! Code placed in this region is needed for nwe Add-in manager."
        private static AddinManager instance = null;

        /// <summary>
        /// Returns the manager most recently constructed, which the constructor stores; it is null
        /// until one exists.
        /// </summary>
        internal static AddinManager Instance
        {
            get { return instance; }
        }
        #endregion

        ADXExcelTaskPanesCollectionItem taskPaneItem = null;

        /// <summary>
        /// Fetches the editor pane entry from XlTaskPanesManager on first read and caches it. The
        /// callback docks it on the left, allows only left or right drop positions, disables
        /// drag-and-drop and the hidden state, and shows a close button. Every Excel event handler
        /// below reads this property, so the first event performs the lookup.
        /// </summary>
        internal ADXExcelTaskPanesCollectionItem TaskPaneItem
        {
            get
            {
                if (taskPaneItem == null)
                {
                   taskPaneItem = XlTaskPanesManager.GetItem(typeof(EditorTaskpane), item =>
                        {
                            item.AllowedDropPositions = ADXExcelAllowedDropPositions.adxExcelAllowedDropPositionLeft | ADXExcelAllowedDropPositions.adxExcelAllowedDropPositionRight;
                            item.IsDragDropAllowed = false;
                            item.IsHiddenStateAllowed = false;
                            item.Position = ADXExcelTaskPanePosition.adxExcelTaskPanePositionLeft;
                            item.RegionBorder = ADXRegionBorderStyle.adxNoRegionBorder;
                            item.RestoreFromMinimizedState = true;
                            item.CloseButton = true;
                            item.SplitterSize = 6;
                            item.UseOfficeThemeForBackground = false;
                        });
                }
                return taskPaneItem;
            }
        }

        bool firstShowFlag = true;
        bool xlConnected = false;
        /// <summary>
        /// Task panes currently registered; its count decides XlConnected.
        /// </summary>
        List<EditorTaskpane> editorTaskpanes = new List<EditorTaskpane>();

        /// <summary>
        /// Assigning the current value again does nothing, so handlers are never attached twice. A
        /// change from false to true attaches them, and a change from true to false detaches them.
        /// </summary>
        internal bool XlConnected
        {
            get { return  xlConnected; }
            set
            {
                if (xlConnected != value)
                {
                    xlConnected = value;
                    if (xlConnected)
                    {
                        connectEvents();
                    }
                    else
                    {
                        disconnectEvents();
                    }
                }
            }
        }

        internal AddinManager(IMainModule mainModule)
        {
            if (!isCollection)
            {
                DisplayModeParameters.Instance = new DisplayModeParameters(
                    adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, String.Empty));
            }
            // Registers with EnableButtonsManager so that IModule.EnableButtons can toggle the
            // ribbon button.
            EnableButtonsManager.Add(this);
            
            events = mainModule.GetEvents();
            
            module = mainModule.Instance;
            // Lifecycle order matters: AddinInitialize sets xlApp and support flags,
            // StartupComplete initializes task panes, Finalize disposes them.
            module.AddinStartupComplete += new ADXEvents_EventHandler(onModuleAddinStartupComplete);
            module.AddinFinalize += new ADXEvents_EventHandler(onModuleAddinFinalize);
            module.AddinInitialize += new ADXEvents_EventHandler(onModuleAddinInitialize);
            
            #region " ! Code placed in this region is needed for nwe Add-in manager."
            instance = this;
            System.Threading.Thread t = new System.Threading.Thread(() => { });
            t.Start();
            #endregion

        }
        #region " ! IModule Members"
        /// <summary>
        /// Does nothing until GetRibbonBox has created the button.
        /// </summary>
        void IModule.EnableButtons(bool enable)
        {
            if (ribbonButton != null)
            {
                ribbonButton.Enabled = enable;
            }
        }

        void IModule.GetRibbonBox(ADXRibbonBox box)
        {
            // Only the box with this id receives the button, and only once; a null box or any
            // other box is ignored.
            if (ribbonCreated || box == null || box.Id != "TabIxnenexTools_GroupFormulas_Box1") return;

            ribbonButton = new ADXRibbonButton(module.GetContainer());
            box.Controls.Add(ribbonButton);
            ribbonButton.Caption = Localization.ui.ribbonButtonText;
            ribbonButton.Visible = true;
            ribbonButton.Id = "TabIxnenexTools_GroupFormulas_ButtonFormulaEditor";
            ribbonButton.Size = ADXRibbonXControlSize.adxRibbonXControlSizeLarge;
            ribbonButton.ScreenTip = Localization.ui.ribbonButtonScreenTip;
            ribbonButton.SuperTip = Localization.ui.ribbonButtonSuperTip;
            ribbonButton.ImageTransparentColor = Color.Transparent;
            ribbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
            // A click runs onRibbonButtonClick, which calls showForm.
            ribbonButton.OnClick += onRibbonButtonClick;
            ribbonButton.Glyph = Images.formula_editor;
            ribbonButton.KeyTip = "FED";            
            ribbonCreated = true;
        }
        #endregion
        #region " Unused methods "
        void IModule.PopulateRibbonContextMenus(ADXAddinModule addinModule) { }
        void IModule.GetRibbonGroup(ADXRibbonGroup group) { }
        void IModule.GetRibbonTab(ADXRibbonTab tab) { }
        void IModule.Undo(string operationId) { }
        #endregion

        public static string OptionsKey
        {
            get { return adxRegSettings.GetOptionsRegistryKey(Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName); }
        }

        /// <summary>
        /// Collects Excel names whose Visible is true into a dictionary keyed by Name, with Value
        /// stored as text; hidden names are skipped. Dictionary.Add throws on a repeated key, so
        /// two visible names with the same Name text end the method with an exception.
        /// </summary>
        Dictionary<string, string> getNames()
        {
            Dictionary<string, string> names = new Dictionary<string, string>();
            ExcelHelper.EnumNames(xlApp, (Name name) =>
                {
                    if (name.Visible == true)
                    {
                        names.Add(name.Name, name.Value);
                    }
                });
            return names;
        }

        /// <summary>
        /// Keeps the extracted editor files in the user data folder in step with this assembly,
        /// using version.txt to record the assembly version at extraction. If version.txt is
        /// missing, unreadable, unparsable or different, or index.html is missing, the folder is
        /// deleted, recreated and refilled from monaco.zip next to the assembly, then version.txt
        /// is rewritten. Any exception is logged and not rethrown.
        /// </summary>
        void exrtactMonaco()
        {
            try
            {
                string monacoLocation = Utils.GetUserDataLocation("Ixnenex", Localization.strings.ProductNameShort, Localization.strings.MonacoFolder);
                Assembly asm = Assembly.GetExecutingAssembly();
                bool isUpToDate = false;
                if (File.Exists(Path.Combine(monacoLocation, "version.txt")))
                {
                    try
                    {
                        isUpToDate = new Version(File.ReadAllText(Path.Combine(monacoLocation, "version.txt"))) == asm.GetName().Version;
                    }
                    catch (Exception)
                    {
                        isUpToDate = false;
                    }
                }
                if (!isUpToDate || !File.Exists(Path.Combine(monacoLocation, "index.html")))
                {
                    if (Directory.Exists(monacoLocation))
                    {
                        Directory.Delete(monacoLocation, true);
                    }
                    Directory.CreateDirectory(monacoLocation);
                    string monacoArchiveFile = Path.Combine(Path.GetDirectoryName(asm.Location), "monaco.zip");
                    // With no archive the folder stays empty but version.txt is still written, and
                    // the missing index.html causes another extraction on the next call.
                    if (File.Exists(monacoArchiveFile))
                    {
                        var zip = ZipStorer.Open(monacoArchiveFile, FileAccess.Read);
                        foreach (ZipStorer.ZipFileEntry entry in zip.ReadCentralDir())
                        {
                            zip.ExtractFile(entry, Path.Combine(monacoLocation, entry.FilenameInZip));
                        }
                    }
                    File.WriteAllText(Path.Combine(monacoLocation, "version.txt"), asm.GetName().Version.ToString());
                }
            }
            catch (Exception e)
            {
                Logger.Instance.AddException("xlFormulaEditor.AddinManager.extractMonaco() error. ", e);
            }
        }

        internal void RegisterTaskpane(EditorTaskpane item)
        {
            // A pane already in the list is not added twice; after this the count is at least one,
            // so the Excel handlers get attached.
            if (editorTaskpanes.IndexOf(item) < 0) editorTaskpanes.Add(item);
            if (editorTaskpanes.Count > 0) XlConnected = true;
        }

        internal void UnregisterTaskpane(EditorTaskpane item)
        {
            // Removing a pane that is not in the list leaves it unchanged; once the list is empty
            // the Excel handlers are detached.
            editorTaskpanes.Remove(item);
            if (editorTaskpanes.Count <= 0) XlConnected = false;
        }

        bool checkActivate()
        {
            return new AdxThreadInfoCheck(isCollection)
                .Execute(Consts.GetThreadInfoProperties(), Statistic.GetInstance());
        }

        #region " module events"
        void onModuleAddinInitialize(object sender, EventArgs e)
        {
            // When GetUserControl returns false, all setup is skipped, leaving xlApp null and
            // IsEditorSupported false.
            if (!(module as IMainModule).GetUserControl()) return;

            #region " ! "
            xlApp = module.HostApplication as _Application;
            
            if (!isCollection)
            {
                adxExcelUtils.Initialize(xlApp, module, Logger.Instance);

                ExcelHelper.SetCurrentCultureToExcelCulture();
            }
            #endregion

            Version ver = Environment.OSVersion.Version;
            Version xlVer = new Version(xlApp.Version);
            Version xlVerFull = new Version(xlVer.Major, xlVer.Minor, xlApp.Build);
            // The editor is supported only if the OS build is at least 18362, Excel's major
            // version is at least 16 and Excel's Build is at least 11629. For example, Version
            // "16.0" with Build 11601 gives 16.0.11601, which fails the build test.
            bool edSupported = ver.Build >= 18362 && xlVerFull.Major >= 16 && xlVerFull.Build >= 11629;
            IsEditorSupported = edSupported;
        }

        void onModuleAddinFinalize(object sender, EventArgs e)
        {
            // Returns early if the Excel utilities were never initialized.
            if (adxExcelUtils.Application == null)
                return;

            #region " ! "
            if (!isCollection) XlTaskPanesManager.Dispose();
            #endregion
        }

        private void onModuleKeyDown(object sender, ADXKeyDownEventArgs e)
        {
            // Only virtual key 27 is handled, and only to clear AutoReference on a visible editor;
            // other keys pass through untouched.
            if (e.VirtualKey == 27)
            {
                EditorTaskpane etp = TaskPaneItem.TaskPaneInstance as EditorTaskpane;
                if (etp != null && etp.Visible)
                {
                    etp.AutoReference = false;
                }
            }
        }

        void onModuleAddinStartupComplete(object sender, EventArgs e)
        {
            if (!(module as IMainModule).GetUserControl()) return;

            #region " ! "
            if (!isCollection) XlTaskPanesManager.Initialize();
            #endregion
        }
        #endregion
        void onBeforeTaskPaneInstanceCreate(object sender, ADXBeforeTaskPaneInstanceCreateEventArgs e)
        {
            // Cancels creation of the editor pane while EditorTaskpane.visibility is false. Panes
            // of other classes are never cancelled, and nothing is cancelled before TaskPaneItem
            // has been fetched.
            if (taskPaneItem != null && e.Item.TaskPaneClassName == taskPaneItem.TaskPaneClassName &&
                EditorTaskpane.visibility == false)
            {
                e.Cancel = true;
                return;
            }
        }

        private bool isCollection
        {
            get
            {
                return true;
            }
        }

        #region Excel events
        /// <summary>
        /// Each subscription here has a matching removal in disconnectEvents; the XlConnected
        /// setter makes the two calls alternate.
        /// </summary>
        private void connectEvents()
        {
            events.SheetSelectionChange += onSheetSelectionChange;
            events.SheetChange += onSheetChange;
            events.WorkbookOpen += onWorkbookOpen;
            events.SheetActivate += onSheetActivate;
            module.OnKeyDown += onModuleKeyDown;
        }

        private void disconnectEvents()
        {
            events.SheetSelectionChange -= onSheetSelectionChange;
            events.SheetChange -= onSheetChange;
            events.WorkbookOpen -= onWorkbookOpen;
            events.SheetActivate -= onSheetActivate;
            module.OnKeyDown -= onModuleKeyDown;
        }

        private void onSheetSelectionChange(object sender, object sheet, object range)
        {
            // Sheet and range arrive as object and are cast with as, so values of another type
            // reach the pane as null.
            EditorTaskpane etp = TaskPaneItem.TaskPaneInstance as EditorTaskpane;
            if (etp != null && etp.Visible)
            {
                etp.OnSelectionChange(sheet as _Worksheet, range as Range);
            }
        }

        private void onSheetChange(object sender, object sheet, object range)
        {
            EditorTaskpane etp = TaskPaneItem.TaskPaneInstance as EditorTaskpane;
            if (etp != null && etp.Visible)
            {
                etp.OnSheetChange(sheet as _Worksheet, range as Range);
            }
        }

        private void onSheetActivate(object sender, object hostObj)
        {
            EditorTaskpane etp = TaskPaneItem.TaskPaneInstance as EditorTaskpane;
            if (etp != null && etp.Visible)
            {
                etp.OnSheetActivate(hostObj as _Worksheet);
            }
        }

        private void onWorkbookOpen(object sender, object hostObj)
        {
            EditorTaskpane etp = TaskPaneItem.TaskPaneInstance as EditorTaskpane;
            if (etp != null && etp.Visible)
            {
                etp.OnWorkbookOpen(hostObj as _Workbook);
            }
        }
        #endregion

        void onRibbonButtonClick(object sender, IRibbonControl control, bool pressed)
        {
            showForm();
        }
    }
}
