/*
 * Adds a ribbon menu to Excel that inserts the chosen image files into consecutive cells of the
 * selection, either down a column or across a row, sized to the cell, to the image, or to a size
 * the user enters. Each ribbon button calls Execute with a paste direction and a fit mode. Execute
 * checks the launch conditions, stores both values in the shared Options singleton and asks for
 * files. It then runs Run on a progress dialog, and Run calls InternalRun with Excel events,
 * alerts and screen updating switched off. InternalRun walks the selected cells and calls
 * InsertPicture for each file, which picks one of three sizing routines. It then resizes the first
 * column or row, can write HYPERLINK formulas beside the pictures, and shows a limit message when
 * the fit-to-image counters are nonzero. The in-cell checkbox is enabled only when
 * InCellPictureFeatureChecker reports the feature, and the itsMe flag keeps Pressed changes made
 * from code out of Options.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Office = Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;
using System.ComponentModel;
using System.Drawing;

using ObroVik.MSO;
using ObroVik.XL;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.NativeMethods;

using ObroVik.AddIns.Templates;
using ObroVik.AddIns.xlPictureToCells.Localization;

namespace ObroVik.AddIns.xlPictureToCells
{
    /// <summary>
    ///   Add-in Express Add-in Module Interface
    /// </summary>
    internal class AddinManager : IModule
    {
        #region ADX Managers

        /// <summary>
        /// Holds the files picked in Execute's dialog for the progress run, because Run's
        /// ProgressMethod signature passes only ProgressValueArgs; Execute resets it to null before
        /// each dialog so a cancelled pick never reuses an earlier list.
        /// </summary>
        string[] selectedFiles = null;

        #endregion

        /// <summary>
        /// The host add-in module taken from mainModule.Instance; the event handlers cast it to
        /// IMainModule to ask GetUserControl before touching ribbon controls.
        /// </summary>
        public ADXAddinModule module;

        /// <summary>
        /// Excel application object from adxExcelUtils; InternalRun reads the current Selection
        /// through it and CreateBackup receives it.
        /// </summary>
        internal Microsoft.Office.Interop.Excel._Application XlApp
        {
            get { return ObroVik.AddIns.XL.adxExcelUtils.Application.excelApp; }
        }

        /// <summary>
        /// Empty string means no error. InternalRun sets it to a localized warning inside the
        /// link-insertion branch when a row or column cannot be inserted, and Execute shows it once
        /// the progress dialog returns.
        /// </summary>
        string Error = string.Empty;
        /// <summary>
        /// Set to the most recently constructed manager and returned by Getinstance; null until the
        /// constructor has run.
        /// </summary>
        private static AddinManager instance;

        /// <summary>
        /// Fixed edition flags: IsCollection is passed to the Logger, and IsAutoBackupEnabled being
        /// false sends CreateBackup down the adxExcelUtils.BackupWorksheet path.
        /// </summary>
        internal static bool IsCollection { get { return true; } }
        internal static bool IsBusinessVersion { get { return false; } }
        internal static bool IsAutoBackupEnabled { get { return false; } }

        internal static AddinManager Getinstance() { return instance; }

        /// <summary>
        /// The culture is set on the three resource classes before any localized text is read.
        /// Registration with EnableButtonsManager and the subscriptions to AddinInitialize and
        /// FeatureAvailable happen here, but the ribbon controls do not exist yet; GetRibbonBox or
        /// GetRibbonGroup creates them later and hands the in-cell checkbox to the feature checker.
        /// </summary>
        internal AddinManager(IMainModule mainModule)
        {
            instance = this;

            ObroVik.AddIns.xlPictureToCells.Localization.strings.Culture = adxAddinUtils.AddinCulture;
            ObroVik.AddIns.xlPictureToCells.Localization.messages.Culture = adxAddinUtils.AddinCulture;
            ObroVik.AddIns.xlPictureToCells.Localization.ui.Culture = adxAddinUtils.AddinCulture;
            EnableButtonsManager.Add(this);

            module = mainModule.Instance;
            module.AddinInitialize += OnAddinInitialize;

            inCellPictureFeatureChecker = new InCellPictureFeatureChecker(module, mainModule.GetEvents());
            inCellPictureFeatureChecker.FeatureAvailable += InCellPictureFeatureChecker_FeatureAvailable;
        }

        /// <summary>
        /// Runs when the feature checker reports whether in-cell pictures are supported, and does
        /// nothing unless GetUserControl is true. When the feature is available it enables the
        /// checkbox and copies Options.PutPictureInCell into both the checkbox and
        /// isPictureInCellOption. Otherwise it disables and unpresses the checkbox, swaps its
        /// ScreenTip for the not-available text and leaves isPictureInCellOption as it is.
        /// </summary>
        void InCellPictureFeatureChecker_FeatureAvailable(object sender, FeatureAvailableEventArgs e)
        {
            IMainModule main = this.module as IMainModule;
            if (!main.GetUserControl())
                return;

            if (e.FeatureAvailable)
            {
                this.ribbonCheckboxPutPictureInCell.Enabled = true;

                // itsMe is true only while Pressed is set from code, so any OnClick raised by that
                // change returns early and does not overwrite Options.PutPictureInCell.
                this.itsMe = true;
                this.ribbonCheckboxPutPictureInCell.Pressed = Options.Instance.PutPictureInCell;
                this.itsMe = false;

                this.isPictureInCellOption = Options.Instance.PutPictureInCell;
            }
            else
            {
                this.ribbonCheckboxPutPictureInCell.Enabled = false;
                this.itsMe = true;
                this.ribbonCheckboxPutPictureInCell.Pressed = false;
                this.itsMe = false;

                this.ribbonCheckboxPutPictureInCell.ScreenTip = ui.txtPutPictureInCellFeatureNotAvailable;
            }

            // The " NOT" word is inserted only when the feature is unavailable; the Excel version
            // and build are appended for diagnosis in the log.
            string msg = String.Format("In-cell-pictures feature{0} available. Excel {1}.{2}", e.FeatureAvailable ? "" : " NOT", adxExcelUtils.Application.Version, adxExcelUtils.Application.Build);
            Logger.AddMessage(msg);
        }

        #region IModule Members
        /// <summary>
        /// Registry key for this add-in's settings, built from the product name and the shared
        /// user-settings registry name.
        /// </summary>
        public static string OptionsKey
        {
            get { return adxRegSettings.GetOptionsRegistryKey(ObroVik.AddIns.xlPictureToCells.Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName); }
        }

        private static Logger logger;
        /// <summary>
        /// Created lazily on first access with the product name, the executing assembly's version
        /// and IsCollection, then reused for all later calls.
        /// </summary>
        public static Logger Logger
        {
            get
            {
                if (logger == null)
                {
                    logger = new Logger(ObroVik.AddIns.xlPictureToCells.Localization.strings.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);
                }

                return logger;
            }
        }

        /// <summary>
        /// Run saves the user's EnableEvents value here before turning events off, and restores it
        /// in its finally block so the earlier setting comes back even after an exception.
        /// </summary>
        private bool oldEnableEvents;

        #region ObroVik event handlers

        /// <summary>
        /// Restores the backup and link checkboxes from Options; the null checks cover the case
        /// where no ribbon controls have been built yet. The in-cell checkbox starts disabled and
        /// unpressed until FeatureAvailable reports support.
        /// </summary>
        private void OnAddinInitialize(object sender, EventArgs e)
        {
            IMainModule main = this.module as IMainModule;
            if (!main.GetUserControl())
                return;

            if (this.ribbonCheckboxBackup != null)
                this.ribbonCheckboxBackup.Pressed = Options.Instance.CreateBackup;

            if (this.ribbonCheckboxInsertLink != null)
                this.ribbonCheckboxInsertLink.Pressed = Options.Instance.InsertLink;

            if(this.ribbonCheckboxPutPictureInCell != null)
            {
                this.ribbonCheckboxPutPictureInCell.Enabled = false;
                this.ribbonCheckboxPutPictureInCell.Pressed = false;
            }
        }
        #endregion ObroVik event handlers

        #endregion

        /// <summary>
        /// Returns without a message at each failed check or cancelled dialog. PasteBy and FitTo
        /// are written to Options before the run, because InternalRun, InsertPicture, the sizing
        /// routines and GetLinks all read the mode from Options rather than from parameters.
        /// </summary>
        private void Execute(PasteType pasteType, FitType fitType)
        {
            if (!LaunchConditions.CheckBeforeStartAnyAddin(AddinImages.insert_pictures_all_16_64,
                                                       strings.ProductNameShort))
                return;

            // The insertion continues only when the AdxThreadInfoCheck passes for the properties
            // Consts supplies.
            if (new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties()))
            {
                // The selection must be a range or on the drawing layer, and the sheet must not be
                // protected; any other result aborts.
                if (LaunchConditions.Check(AddinImages.insert_pictures_all_16_64,
                                       strings.ProductNameShort,
                                       LaunchConditions.lcKind.lcRangeOrDrawingLayer,
                                       LaunchConditions.lcKind.lcNotProtectedSheet
                                       ) != LaunchConditions.CheckResult.lcPassed)
                {
                    return;
                }

                Options.Instance.PasteBy = pasteType;
                Options.Instance.FitTo = fitType;

                // Only the specify-size mode opens the options dialog; cancelling it aborts before
                // any file dialog appears.
                if (fitType == FitType.SpecifySize)
                {
                    OptionsDialog dialog = new OptionsDialog();
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                }

                OpenFileDialog openFile = new OpenFileDialog();

                // GraphicFileTypes builds the OpenFileDialog filter, and Trim('|') strips
                // separators at the ends of the string, which would otherwise break the
                // name|pattern pairing. FilterIndex is 1-based, so 2 preselects the second pair.
                openFile.Filter = GraphicFileTypes.ToString(true, 1).Trim('|');
                openFile.FilterIndex = 2;
                openFile.Multiselect = true;
                openFile.Title = ObroVik.AddIns.xlPictureToCells.Localization.ui.txtSelectFiles;

                selectedFiles = null;

                // The dialog is shown under a system-aware DPI context.
                if (openFile.ShowDialogEx(ObroVik.NativeMethods.DPIAwareAPI.DPIAwarenessContext.SystemAware) == DialogResult.OK)
                {
                    selectedFiles = openFile.FileNames;
                    if ((selectedFiles != null) && (selectedFiles.Length > 0))
                    {
                        // The second argument is true only for more than five files, for example
                        // true for 6 and false for 5. Error is read after the call returns, so a
                        // message set during the run is shown on this thread.
                        ProgressForm.DialogExecuteThread(new ProgressMethod(Run), selectedFiles.Length > 5, null, strings.ProductNameShort);
                        if (this.Error != string.Empty)
                        {
                            Messages.ShowError(AddinImages.insert_pictures_all_16_64, Error, ObroVik.AddIns.xlPictureToCells.Localization.strings.ProductNameShort);
                        }
                    }
                }

                openFile.Dispose();

            }
        }

        #region Menu Build
        /// <summary>
        /// Top-level menu; EnableButtons toggles it as a whole.
        /// </summary>
        private ObroVik.MSO.ADXRibbonMenu ribbonMenu;
        private ObroVik.MSO.ADXRibbonCheckBox ribbonCheckboxBackup;
        private ObroVik.MSO.ADXRibbonCheckBox ribbonCheckboxInsertLink;
        /// <summary>
        /// Makes GetRibbonBox build the controls at most once.
        /// </summary>
        private bool ribbonCreated = false;
        /// <summary>
        /// Counters reset at the start of each InternalRun and incremented by
        /// InsertPictureFitToImage; a nonzero total after the run triggers ShowExceedsLimitWarning.
        /// </summary>
        private int exceedsHeight = 0;
        private int exceedsWidth = 0;
        private ObroVik.MSO.ADXRibbonCheckBox ribbonCheckboxPutPictureInCell;

        /// <summary>
        /// Reports whether Excel supports in-cell pictures and receives the in-cell checkbox once
        /// it exists.
        /// </summary>
        InCellPictureFeatureChecker inCellPictureFeatureChecker;
        /// <summary>
        /// Runtime copy of the in-cell checkbox state, read by PlacePictureInCell and by
        /// InternalRun to reselect the range; set from the feature handler and the checkbox click.
        /// </summary>
        bool isPictureInCellOption = false;

        #region ObroVik Ribbon Elements Management
        /// <summary>
        /// Reacts only to the box with the pictures id and only the first time, then connects the
        /// freshly created in-cell checkbox to the feature checker.
        /// </summary>
        public void GetRibbonBox(ObroVik.MSO.ADXRibbonBox box)
        {
          if (!this.ribbonCreated && box != null && box.Id == "TabIxnenexTools_GroupUtilities_BoxPictures")
          {
            this.CreateRibbonControls(box.Controls, box.Container);
            if (inCellPictureFeatureChecker != null)
            {
                inCellPictureFeatureChecker.ConnectRibbonControl(ribbonCheckboxPutPictureInCell);
            }
            this.ribbonCreated = true;
          }
        }
        /// <summary>
        /// True only while code sets the in-cell checkbox's Pressed value; the checkbox OnClick
        /// handler ignores events while it is set.
        /// </summary>
        private bool itsMe = false;

        public void PopulateRibbonContextMenus(ADXAddinModule addinModule) { }
        /// <summary>
        /// Builds a shared group inside the given tab, switches the tab caption to the short name
        /// when DPIUtils reports short tab names for the host window, and fills the group through
        /// GetRibbonGroup.
        /// </summary>
        public void GetRibbonTab(ObroVik.MSO.ADXRibbonTab tab)
        {
            ADXRibbonGroup grp = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(grp);
            if (ObroVik.AddIns.Common.DPIUtils.IsShortRibbonTabNames(this.module.NativeWindowHandle))
                tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleNameShort;
            grp.Shared = true;
            grp.ImageTransparentColor = System.Drawing.Color.Transparent;
            grp.Ribbons = ObroVik.MSO.ADXRibbons.msoRibbonGroupOnInspector;
            grp.Caption = ui.ribbonGroupCaption;
            grp.ScreenTip = ui.ribbonGroupCaption;
            grp.Id = "TabIxnenex_GroupRandomize";
            grp.Ribbons = ObroVik.MSO.ADXRibbons.msoRibbonGroupOnInspector;
            GetRibbonGroup(grp);
        }

        /// <summary>
        /// Builds the controls into the group and connects the in-cell checkbox to the feature
        /// checker, the same as GetRibbonBox but without the id match or the ribbonCreated check.
        /// </summary>
        public void GetRibbonGroup(ObroVik.MSO.ADXRibbonGroup group)
        {
            CreateRibbonControls(group.Controls, group.Container);
            if (inCellPictureFeatureChecker != null)
            {
                inCellPictureFeatureChecker.ConnectRibbonControl(ribbonCheckboxPutPictureInCell);
            }
        }

        /// <summary>
        /// Builds a large menu holding a vertical and a horizontal submenu (three buttons each), a
        /// separator and three checkboxes. The fields are overwritten on each call, so they always
        /// refer to the most recently built set of controls.
        /// </summary>
        private void CreateRibbonControls(ADXRibbonControlCollection controls, IContainer container)
        {
            this.ribbonMenu = new ADXRibbonMenu(container);
            this.ribbonMenu.Caption = ui.ribbonGroupCaption;
            this.ribbonMenu.Id = "ribbonMenu_555001";
            this.ribbonMenu.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.ribbonMenu.Ribbons = ObroVik.MSO.ADXRibbons.msoRibbonGroupOnInspector;
            this.ribbonMenu.Glyph = AddinImages.insert_pictures_all_16_64;
            this.ribbonMenu.Size = ObroVik.MSO.ADXRibbonXControlSize.xrcsLarge;
            this.ribbonMenu.ScreenTip = ui.ribbonMenuScreenTip;
            this.ribbonMenu.SuperTip = ui.ribbonMenuSuperTip;
            this.ribbonMenu.KeyTip = "IPT";
            ADXRibbonMenu ribbonMenuVertically = new ADXRibbonMenu(container);
            ADXRibbonMenu ribbonMenuHorizontally = new ADXRibbonMenu(container);
            ADXRibbonMenuSeparator ribbonMenuSeparator = new ADXRibbonMenuSeparator(container);
            // The checkboxes are kept in fields so that OnAddinInitialize, the feature handler and
            // the click handlers below can reach them after creation.
            this.ribbonCheckboxPutPictureInCell = new ObroVik.MSO.ADXRibbonCheckBox(container);
            this.ribbonCheckboxInsertLink = new ADXRibbonCheckBox(container);
            this.ribbonCheckboxBackup = new ADXRibbonCheckBox(container);

            controls.Add(ribbonMenu);


            ribbonMenuVertically.Caption = ui.txtVetically;
            ribbonMenuVertically.Id = "ribbonMenuVertically_555002";
            ribbonMenuVertically.ImageTransparentColor = System.Drawing.Color.Transparent;
            ribbonMenuVertically.Ribbons = ObroVik.MSO.ADXRibbons.msoRibbonGroupOnInspector;
            ribbonMenuVertically.Glyph = AddinImages.vertically_all_16_64;
            ribbonMenuVertically.ScreenTip = ui.ribbonMenuVertScreenTip;

            ribbonMenuHorizontally.Caption = ObroVik.AddIns.xlPictureToCells.Localization.ui.txtHorizontally;
            ribbonMenuHorizontally.Id = "ribbonMenuHorizontally_555002";
            ribbonMenuHorizontally.ImageTransparentColor = System.Drawing.Color.Transparent;
            ribbonMenuHorizontally.Ribbons = ObroVik.MSO.ADXRibbons.msoRibbonGroupOnInspector;
            ribbonMenuHorizontally.Glyph = AddinImages.horizontally_all_16_64;
            ribbonMenuHorizontally.ScreenTip = ui.ribbonMenuHorzScreenTip;

            ribbonMenuSeparator.Caption = string.Empty;
            ribbonMenuSeparator.Id = "ribbonMenuSeparator_555002";
            ribbonMenuSeparator.Ribbons = ObroVik.MSO.ADXRibbons.msoRibbonGroupOnInspector;

            this.ribbonCheckboxPutPictureInCell.Caption = ObroVik.AddIns.xlPictureToCells.Localization.ui.txtPutPictureInCell;
            this.ribbonCheckboxPutPictureInCell.Id = "ribbonCheckboxPutPictureInCell_555002";
            this.ribbonCheckboxPutPictureInCell.ScreenTip = ObroVik.AddIns.xlPictureToCells.Localization.ui.ribbonCheckboxPutPictureInCellScreenTip;
            this.ribbonCheckboxPutPictureInCell.Ribbons = ObroVik.MSO.ADXRibbons.msoRibbonGroupOnInspector;

            this.ribbonCheckboxInsertLink.Caption = ObroVik.AddIns.xlPictureToCells.Localization.ui.txtInsertLinksToFiles;
            this.ribbonCheckboxInsertLink.Id = "ribbonCheckboxInsertLink_555002";
            this.ribbonCheckboxInsertLink.ScreenTip = ObroVik.AddIns.xlPictureToCells.Localization.ui.ribbonCheckboxInsertLinksScreenTip;
            this.ribbonCheckboxInsertLink.Ribbons = ObroVik.MSO.ADXRibbons.msoRibbonGroupOnInspector;


            this.ribbonCheckboxBackup.Caption = ObroVik.AddIns.xlPictureToCells.Localization.ui.txtBackupWorkSheet;
            this.ribbonCheckboxBackup.Id = "ribbonCheckboxBackup_555002";
            this.ribbonCheckboxBackup.ScreenTip = ObroVik.AddIns.xlPictureToCells.Localization.ui.ribbonCheckboxBackupScreenTip;
            this.ribbonCheckboxBackup.Ribbons = ObroVik.MSO.ADXRibbons.msoRibbonGroupOnInspector;


            // Menu order: the two direction submenus, then the separator, then the in-cell, link
            // and backup checkboxes.
            ribbonMenu.Controls.Add(ribbonMenuVertically);
            ribbonMenu.Controls.Add(ribbonMenuHorizontally);
            ribbonMenu.Controls.Add(ribbonMenuSeparator);
            ribbonMenu.Controls.Add(ribbonCheckboxPutPictureInCell);
            ribbonMenu.Controls.Add(ribbonCheckboxInsertLink);
            ribbonMenu.Controls.Add(ribbonCheckboxBackup);

            // Buttons are local; only their click handlers, which capture nothing but this, keep
            // them in use.
            var ribbonButtonFitToCellVertically = new ADXRibbonButton(container);
            var ribbonButtonFitToImageVertically = new ADXRibbonButton(container);
            var ribbonButtonSpecifyHeight = new ADXRibbonButton(container);

            var ribbonButtonFitToCellHorizontally = new ADXRibbonButton(container);
            var ribbonButtonFitToImageHorizontally = new ADXRibbonButton(container);
            var ribbonButtonSpecifyWidth = new ADXRibbonButton(container);


            // Vertical submenu buttons: fit to cell height, fit to image, and a user-specified
            // height.
            ribbonButtonFitToCellVertically.Caption = ObroVik.AddIns.xlPictureToCells.Localization.ui.txtFitToCell;
            ribbonButtonFitToCellVertically.Id = "ribbonButtonFitToCell_555003";
            ribbonButtonFitToCellVertically.ImageTransparentColor = System.Drawing.Color.Transparent;
            ribbonButtonFitToCellVertically.Ribbons = ObroVik.MSO.ADXRibbons.msoRibbonGroupOnInspector;
            ribbonButtonFitToCellVertically.Glyph = AddinImages.fit_to_cell_height_all_16_64;
            ribbonButtonFitToCellVertically.ScreenTip = ui.ribbonButtonFitToCellScreenTip;

            ribbonButtonFitToImageVertically.Caption = ObroVik.AddIns.xlPictureToCells.Localization.ui.txtFitToImage;
            ribbonButtonFitToImageVertically.Id = "ribbonButtonFitToImage_555003";
            ribbonButtonFitToImageVertically.ImageTransparentColor = System.Drawing.Color.Transparent;
            ribbonButtonFitToImageVertically.Ribbons = ObroVik.MSO.ADXRibbons.msoRibbonGroupOnInspector;
            ribbonButtonFitToImageVertically.Glyph = AddinImages.fit_to_image_all_16_64;
            ribbonButtonFitToImageVertically.ScreenTip = ui.ribbonButtonFitToImageScreenTip;

            ribbonButtonSpecifyHeight.Caption = ObroVik.AddIns.xlPictureToCells.Localization.ui.txtSpecifyHeight;
            ribbonButtonSpecifyHeight.Id = "ribbonButtonSpecifyHeight_555003";
            ribbonButtonSpecifyHeight.ImageTransparentColor = System.Drawing.Color.Transparent;
            ribbonButtonSpecifyHeight.Ribbons = ObroVik.MSO.ADXRibbons.msoRibbonGroupOnInspector;
            ribbonButtonSpecifyHeight.Glyph = AddinImages.specify_height_all_16_64;
            ribbonButtonSpecifyHeight.ScreenTip = ui.ribbonButtonSpecifySizeHScreenTip;

            ribbonMenuVertically.Controls.Add(ribbonButtonFitToCellVertically);
            ribbonMenuVertically.Controls.Add(ribbonButtonFitToImageVertically);
            ribbonMenuVertically.Controls.Add(ribbonButtonSpecifyHeight);


            // Horizontal submenu buttons use the same captions with width-specific glyphs and ids
            // ending in 555004.
            ribbonButtonFitToCellHorizontally.Caption = ObroVik.AddIns.xlPictureToCells.Localization.ui.txtFitToCell;
            ribbonButtonFitToCellHorizontally.Id = "ribbonButtonFitToCell_555004";
            ribbonButtonFitToCellHorizontally.ImageTransparentColor = System.Drawing.Color.Transparent;
            ribbonButtonFitToCellHorizontally.Ribbons = ObroVik.MSO.ADXRibbons.msoRibbonGroupOnInspector;
            ribbonButtonFitToCellHorizontally.Glyph = AddinImages.fit_to_cell_width_all_16_64;
            ribbonButtonFitToCellHorizontally.ScreenTip = ui.ribbonButtonFitToCellScreenTip;

            ribbonButtonFitToImageHorizontally.Caption = ObroVik.AddIns.xlPictureToCells.Localization.ui.txtFitToImage;
            ribbonButtonFitToImageHorizontally.Id = "ribbonButtonFitToImage_555004";
            ribbonButtonFitToImageHorizontally.ImageTransparentColor = System.Drawing.Color.Transparent;
            ribbonButtonFitToImageHorizontally.Ribbons = ObroVik.MSO.ADXRibbons.msoRibbonGroupOnInspector;
            ribbonButtonFitToImageHorizontally.Glyph = AddinImages.fit_to_image_all_16_64;
            ribbonButtonFitToImageHorizontally.ScreenTip = ui.ribbonButtonFitToImageScreenTip;

            ribbonButtonSpecifyWidth.Caption = ObroVik.AddIns.xlPictureToCells.Localization.ui.txtSpecifyWidth;
            ribbonButtonSpecifyWidth.Id = "ribbonButtonSpecifyWidth_555004";
            ribbonButtonSpecifyWidth.ImageTransparentColor = System.Drawing.Color.Transparent;
            ribbonButtonSpecifyWidth.Ribbons = ObroVik.MSO.ADXRibbons.msoRibbonGroupOnInspector;
            ribbonButtonSpecifyWidth.Glyph = AddinImages.specify_widht_all_16_64;
            ribbonButtonSpecifyWidth.ScreenTip = ui.ribbonButtonSpecifySizeWScreenTip;

            ribbonMenuHorizontally.Controls.Add(ribbonButtonFitToCellHorizontally);
            ribbonMenuHorizontally.Controls.Add(ribbonButtonFitToImageHorizontally);
            ribbonMenuHorizontally.Controls.Add(ribbonButtonSpecifyWidth);

            // Each of the six buttons maps to one PasteType and FitType pair passed to Execute.
            ribbonButtonFitToCellVertically.OnClick += new ADXRibbonOnAction_EventHandler(delegate(object sender, IRibbonControl control, bool pressed)
                {
                    Execute(PasteType.Vertically, FitType.Cell);
                });
            ribbonButtonFitToImageVertically.OnClick += new ADXRibbonOnAction_EventHandler(delegate(object sender, IRibbonControl control, bool pressed)
                {
                    Execute(PasteType.Vertically, FitType.Image);
                });
            ribbonButtonSpecifyHeight.OnClick += new ADXRibbonOnAction_EventHandler(delegate(object sender, IRibbonControl control, bool pressed)
                {
                    Execute(PasteType.Vertically, FitType.SpecifySize);
                });

            ribbonButtonFitToCellHorizontally.OnClick += new ADXRibbonOnAction_EventHandler(delegate(object sender, IRibbonControl control, bool pressed)
                {
                    Execute(PasteType.Horizontally, FitType.Cell);
                });
            ribbonButtonFitToImageHorizontally.OnClick += new ADXRibbonOnAction_EventHandler(delegate(object sender, IRibbonControl control, bool pressed)
                {
                    Execute(PasteType.Horizontally, FitType.Image);
                });
            ribbonButtonSpecifyWidth.OnClick += new ADXRibbonOnAction_EventHandler(delegate(object sender, IRibbonControl control, bool pressed)
                {
                    Execute(PasteType.Horizontally, FitType.SpecifySize);
                });

            if (this.ribbonCheckboxPutPictureInCell != null)
            {
                // Ignores clicks raised while itsMe is set; otherwise it records the new state
                // both in Options and in isPictureInCellOption, which PlacePictureInCell checks
                // for each picture.
                this.ribbonCheckboxPutPictureInCell.OnClick += new ADXRibbonOnAction_EventHandler(delegate(object sender, IRibbonControl control, bool pressed)
                    {
                        if (itsMe)
                            return;
                        Options.Instance.PutPictureInCell = pressed;

                        this.isPictureInCellOption = pressed;
                    });
            }

            if (this.ribbonCheckboxInsertLink != null)
            {
                // Stores the link option in Options; InternalRun reads it after the pictures are
                // placed.
                this.ribbonCheckboxInsertLink.OnClick += new ADXRibbonOnAction_EventHandler(delegate(object sender, IRibbonControl control, bool pressed)
                    {
                        Options.Instance.InsertLink = pressed;
                    });
            }

            if (this.ribbonCheckboxBackup != null)
            {
                // Stores the backup option; InternalRun calls CreateBackup for each sheet only
                // while it is set.
                this.ribbonCheckboxBackup.OnClick += new ADXRibbonOnAction_EventHandler(delegate(object sender, IRibbonControl control, bool pressed)
                {
                    Options.Instance.CreateBackup = pressed;
                });
            }
        }

        /// <summary>
        /// Enables or disables the whole menu, including both submenus and the checkboxes.
        /// </summary>
        public void EnableButtons(bool enable)
        {
            ribbonMenu.Enabled = enable;
        }

        #endregion

        #endregion

        /// <summary>
        /// Runs under the progress dialog. Events, alerts and screen updating are switched off
        /// before InternalRun and restored in finally, so an exception cannot leave Excel with
        /// events off or the screen frozen; alerts and screen updating are always set back to true,
        /// events to the saved value.
        /// </summary>
        internal void Run(ProgressValueArgs e)
        {
            oldEnableEvents = adxExcelUtils.Application.EnableEvents;
            adxExcelUtils.Application.EnableEvents = false;
            adxExcelUtils.Application.DisplayAlerts = false;
            adxExcelUtils.Application.ScreenUpdating = false;
            try
            {
                InternalRun(e, selectedFiles);
            }
            finally
            {
                adxExcelUtils.Application.ScreenUpdating = true;
                adxExcelUtils.Application.DisplayAlerts = true;
                adxExcelUtils.Application.EnableEvents = oldEnableEvents;
            }
        }

        /// <summary>
        /// Fills cells with the pictures, resizes the first column or row, optionally adds links,
        /// then releases the selection and reports limit counts.
        /// </summary>
        private void InternalRun(ProgressValueArgs e, string[] fileNames)
        {

            // index is shared by the per-cell callbacks and points at the next file; count only
            // feeds the progress text, such as image 2 of 5.
            int index = 0;
            string fileName = null;
            int count = fileNames.Length;
            // Tracks the largest fitted width for vertical runs or height for horizontal runs,
            // which then sizes the first column or row.
            SizeF maxSize = Size.Empty;

            // The progress maximum equals the number of files, and each completed picture advances
            // it by one.
            e.MaxValue = fileNames.Length;
            e.Text = string.Empty;

            this.exceedsHeight = 0;
            this.exceedsWidth = 0;

            // A selection that is not a Range casts to null, and the run ends with nothing
            // inserted.
            Excel.Range selection = XlApp.Selection as Excel.Range;
            if (selection == null)
                return;

            // The callback receives the sheet and its Shapes. When backup is enabled and
            // CreateBackup returns false, the pictures are skipped for that sheet.
            selection.GetShapes((sheet, shapes) =>
            {
                bool enableBackup = true;
                if (Options.Instance.CreateBackup)
                    enableBackup = this.CreateBackup(this.XlApp, sheet);

                if (enableBackup)
                {
                    DateTime start = DateTime.Now;
                    switch (Options.Instance.PasteBy)
                    {
                        case PasteType.Vertically:
                            // Walks down the column for up to fileNames.Length cells; the callback
                            // returns true to stop. With 3 files, index reaches 3 after the third
                            // picture, and 3 > 2 ends the walk.
                            selection.EnumColumnCells(fileNames.Length, (cell) =>
                            {
                                SizeF size = SizeF.Empty;
                                fileName = fileNames[index++];
                                e.Text = string.Format(ObroVik.AddIns.xlPictureToCells.Localization.ui.txtLoadingImages, index, count);
                                // InsertPicture returns the fitted size in points through size; if
                                // the image size cannot be read, size stays empty and cannot raise
                                // the maximum.
                                this.InsertPicture(shapes, cell, fileName, ref size);
                                if (size.Width > maxSize.Width)
                                    maxSize.Width = size.Width;
                                // On cancel the walk stops before the progress position advances.
                                if (e.Cancel)
                                    return true;
                                e.UpdatePosition();
                                return index > fileNames.Length - 1 || e.Cancel;
                            });
                            // After all pictures, the selection's first column is widened to the
                            // widest inserted picture.
                            float maxWidth = maxSize.Width;
                            selection.GetFirstCellAxes((first, row, column) =>
                            {
                                column.SetColumnWidth(ref maxWidth, true);
                            });
                            break;
                        case PasteType.Horizontally:
                            // Same walk along the row; the tallest picture's height later sets the
                            // first row's height.
                            selection.EnumRowCells(fileNames.Length, (cell) =>
                            {
                                SizeF size = SizeF.Empty;
                                fileName = fileNames[index++];
                                e.Text = string.Format(ObroVik.AddIns.xlPictureToCells.Localization.ui.txtLoadingImages, index, count);
                                this.InsertPicture(shapes, cell, fileName, ref size);
                                if (size.Height > maxSize.Height)
                                    maxSize.Height = size.Height;
                                if (e.Cancel)
                                    return true;
                                e.UpdatePosition();
                                return index > fileNames.Length - 1 || e.Cancel;
                            });
                            float maxHeight = maxSize.Height;
                            selection.GetFirstCellAxes((first, row, column) =>
                            {
                                row.SetRowHeight(ref maxHeight, true);
                            });
                            break;
                    }
                    // PlacePictureInCell selects each shape, so the original range is selected
                    // again when in-cell placement is on.
                    if (this.isPictureInCellOption)
                    {
                        selection.Select();
                    }
                    // The elapsed time for the sheet is written to the debug output.
                    TimeSpan total = DateTime.Now.Subtract(start);
                    ObroVik.AddIns.Common.adxUtils.WriteLine("!!! TotalMilliseconds=" + total.TotalMilliseconds.ToString(), null);
                }
            });

            // Link formulas are written only after all pictures, into a new row below or a new
            // column to the right of the pictures.
            if (Options.Instance.InsertLink)
            {
                Excel.Range range = null;
                Excel.Range cell = null;
                Excel.Range resize = null;

				try
				{
                    this.Error = string.Empty;
					switch (Options.Instance.PasteBy)
					{
						case PasteType.Horizontally:
							try
							{
								// If Excel refuses to insert the rows, the COMException is turned
								// into a warning in Error and break leaves the switch with no
								// links written.
								cell = selection.GetFirstCell();
								cell.InsertRows(2);
							}
							catch (COMException)
							{
								this.Error = ObroVik.AddIns.xlPictureToCells.Localization.messages.msgWarningCannotAddNewRows;
								break;
							}
							// Starts one row below the selection and spans one row by N columns;
							// for 4 files and a selection starting at B2, the links fill B3:E3.
							range = selection.Offset[1, 0];
							cell = range.GetCells(1, 1);
							resize = cell.Resize[System.Type.Missing, fileNames.Length];
							var resHoriz = GetLinks(fileNames);
							resize.Formula = resHoriz;
							break;
						case PasteType.Vertically:
							try
							{
								selection.InsertColumns(1);
							}
							catch (COMException)
							{
								this.Error = ObroVik.AddIns.xlPictureToCells.Localization.messages.msgWarningCannotAddNewColumns;
								break;
							}
							// Starts one column right of the selection and spans N rows by one
							// column; for 3 files and a selection starting at B2, the links fill
							// C2:C4.
							range = selection.Offset[0, 1];
							cell = range.GetCells(1, 1);
							resize = cell.Resize[fileNames.Length, System.Type.Missing];
							var resVert = GetLinks(fileNames);
							resize.Formula = resVert;
							break;
					}
				}
				finally
				{
					// The intermediate Range objects are released in finally whether or not
					// insertion succeeded; the null checks cover a failure before they were
					// assigned.
					if (range != null) Marshal.ReleaseComObject(range); range = null;
					if (cell != null) Marshal.ReleaseComObject(cell); cell = null;
					if (resize != null) Marshal.ReleaseComObject(resize); resize = null;
				}
            }

            // The selection is released only after both the pictures and the links are done, since
            // both parts use it.
            Marshal.ReleaseComObject(selection);

            if (this.exceedsWidth > 0 || this.exceedsHeight > 0)
            {
                ShowExceedsLimitWarning();
            }
        }

        /// <summary>
        /// Builds a 1-based two-dimensional array shaped for Range.Formula: one row by N columns
        /// for horizontal runs, N rows by one column for vertical runs. For a file at pics\a.png
        /// the entry is =HYPERLINK("pics\a.png","a.png"). It returns null for a null list or any
        /// other PasteBy value.
        /// </summary>
        public static object[,] GetLinks(string[] fileNames)
        {
            object[,] res = null;
            if (fileNames != null)
            {
                switch (Options.Instance.PasteBy)
                {
                    case PasteType.Horizontally:
                        // Array.CreateInstance with lower bounds of 1 gives the 1-based indexing
                        // that Excel range arrays use, so res[1, i] holds file i-1.
                        res = (object[,])Array.CreateInstance(typeof(object), new int[] { 1, fileNames.Length }, new int[] { 1, 1 });
                        for (int i = 1; i <= fileNames.Length; i++)
                        {
                            res[1, i] = string.Format("=HYPERLINK(\"{0}\",\"{1}\")", fileNames[i - 1], new FileInfo(fileNames[i - 1]).Name);
                        }
                        break;
                    case PasteType.Vertically:
                        res = (object[,])Array.CreateInstance(typeof(object), new int[] { fileNames.Length, 1 }, new int[] { 1, 1 });
                        for (int i = 1; i <= fileNames.Length; i++)
                        {
                            res[i, 1] = string.Format("=HYPERLINK(\"{0}\",\"{1}\")", fileNames[i - 1], new FileInfo(fileNames[i - 1]).Name);
                        }
                        break;
                }
            }
            return res;
        }

        /// <summary>
        /// The singular or plural text is chosen from the combined counter: 1 width plus 0 height
        /// gives the single-limit message, and 2 plus 1 gives the many-limits one.
        /// </summary>
        private void ShowExceedsLimitWarning()
        {
            // show warning on main thread on exit from progress form
            Utils.PostCallback(() =>
                {
                    int total = this.exceedsWidth + this.exceedsHeight;
                    Messages.ShowInformation(
                        AddinImages.insert_pictures_all_16_64,
                        total > 1 ? messages.msgManyLimitExceeds : messages.msgOneLimitExceeds,
                        total > 1 ? messages.txtManyLimitExceeds : messages.txtOneLimitExceeds,
                        MessageBoxButtons.OK, "");
                }, 200);
        }

        /// <summary>
        /// Reads the image's pixel size and skips the file if that fails. Otherwise it converts the
        /// size to points, the unit Excel uses for shape size and position, and dispatches on
        /// Options.FitTo; each routine writes the final drawn size back into imageSize.
        /// </summary>
        private void InsertPicture(Excel.Shapes shapes, Excel.Range cell, string fileName, ref SizeF imageSize)
        {
            if (Utils.TryGetImageSize(fileName, ref imageSize))
            {
                DateTime start = DateTime.Now;

                imageSize = imageSize.PixelsToPoints();

                switch (Options.Instance.FitTo)
                {
                    case FitType.Cell:
                        this.InsertPictureFitToCell(shapes, cell, fileName, ref imageSize);
                        break;
                    case FitType.Image:
                        this.InsertPictureFitToImage(shapes, cell, fileName, ref imageSize);
                        break;
                    case FitType.SpecifySize:
                        this.InsertPictureSpecifySize(shapes, cell, fileName, ref imageSize);
                        break;
                }

                TimeSpan total = DateTime.Now.Subtract(start);
            }
        }

        /// <summary>
        /// Keeps the cell's height for vertical runs or its width for horizontal runs and scales
        /// the other side to keep the aspect ratio. For a 200×100 pt image in a 64×20 pt cell,
        /// vertical gives 40×20 and horizontal gives 64×32. The cell itself is not resized.
        /// </summary>
        private void InsertPictureFitToCell(Excel.Shapes shapes, Excel.Range cell, string fileName, ref SizeF imageSize)
        {
            bool isVertical = (Options.Instance.PasteBy == PasteType.Vertically);
            RectangleF rect = new RectangleF(
                Convert.ToSingle(cell.Left), Convert.ToSingle(cell.Top),
                Convert.ToSingle(cell.Width), Convert.ToSingle(cell.Height));

            float width = isVertical ? imageSize.Width * (rect.Height / imageSize.Height) : rect.Width;
            float height = isVertical ? rect.Height : imageSize.Height * (rect.Width / imageSize.Width);
            imageSize = new SizeF(width, height);
            if (shapes != null)
            {
                // AddPicture places the image at the cell's top-left corner with LinkToFile and
                // SaveWithDocument both true.
                Excel.Shape shape = shapes.AddPicture(
                    fileName, Office.MsoTriState.msoTrue, Office.MsoTriState.msoTrue,
                    rect.Left, rect.Top, width, height);
                if (shape != null)
                {
                    this.PlacePictureInCell(shape.Name);
                    Marshal.ReleaseComObject(shape);
                }
            }
        }

        /// <summary>
        /// Keeps the image's own size and grows the cell's row or column to fit it, within Excel's
        /// limits: a 255-character column width and a 409-point row height. SetRowHeight and
        /// SetColumnWidth take the value by ref, so the other side is rescaled from the value they
        /// leave behind.
        /// </summary>
        private void InsertPictureFitToImage(Excel.Shapes shapes, Excel.Range cell, string fileName, ref SizeF imageSize)
        {
            bool isVertical = (Options.Instance.PasteBy == PasteType.Vertically);

            RectangleF rect = new RectangleF(
                Convert.ToSingle(cell.Left), Convert.ToSingle(cell.Top),
                Convert.ToSingle(cell.Width), Convert.ToSingle(cell.Height));

            float width = imageSize.Width;
            float height = imageSize.Height;

            if (shapes != null)
            {
                cell.GetFirstCellAxes((first, row, column) =>
                {
                    // The original width and height are kept here before the row or column setters
                    // can change them.
                    float imgSaveWidth = width;
                    float imgSaveHeight = height;

                    if (Options.Instance.PasteBy == PasteType.Vertically)
                    {
                        row.SetRowHeight(ref imgSaveHeight, true);
                        // Counted for every picture inserted in this mode; the total decides
                        // whether the limit message appears.
                        this.exceedsHeight++;

                        // Rescales the width by the height SetRowHeight left in imgSaveHeight, so
                        // a changed height keeps the aspect ratio.
                        width = (width * imgSaveHeight) / height;
                    
                        // ColumnWidth is in characters and Width in points, so 255 / cellRatio is
                        // the point width of a 255-character column. For a 2000×500 pt picture and
                        // a limit of 1400 pt, the height becomes 500×1400/2000 = 350 and the width
                        // 2000×350/500 = 1400.
                        float cellRatio = Convert.ToSingle(column.ColumnWidth) / Convert.ToSingle(column.Width);
                        float column_width_toMaxImage = 255f / cellRatio;
                        if (width > column_width_toMaxImage)
                        {
                            imgSaveHeight = (height * column_width_toMaxImage) / imgSaveWidth;
                            row.SetRowHeight(ref imgSaveHeight, false);
                            width = (imgSaveWidth * imgSaveHeight) / height;
                        }
                        height = imgSaveHeight;
                    }

                    if (Options.Instance.PasteBy == PasteType.Horizontally)
                    {
                        column.SetColumnWidth(ref imgSaveWidth, true);
                        this.exceedsWidth++;

                        // Rescales the height by the width SetColumnWidth left in imgSaveWidth.
                        height = (height * imgSaveWidth) / width;

                        // 409 points is Excel's row-height limit. A 500×1000 pt picture gets width
                        // 500×409/1000 = 204.5 and then height 1000×204.5/500 = 409.
                        if (height > 409f)
                        {
                            imgSaveWidth = (width * 409f) / imgSaveHeight;
                            column.SetColumnWidth(ref imgSaveWidth, false);
                            height = (imgSaveHeight * imgSaveWidth) / width;
                        }
                        width = imgSaveWidth;
                    }
                });

                // Reports the final size back so InternalRun sizes the first column or row to the
                // adjusted value.
                imageSize = new SizeF(width, height);

                Excel.Shape shape = shapes.AddPicture(
                    fileName, Office.MsoTriState.msoTrue, Office.MsoTriState.msoTrue,
                    rect.Left, rect.Top, width, height);
                if (shape != null)
                {
                    this.PlacePictureInCell(shape.Name);
                    Marshal.ReleaseComObject(shape);
                }
            }
        }

        /// <summary>
        /// Fixes the height for vertical runs, or the width for horizontal runs, from the pixel
        /// value in Options, converted to points, and scales the other side to the image's ratio.
        /// For a 300×150 image and a 75 pt height, the width is 150.
        /// </summary>
        private void InsertPictureSpecifySize(Excel.Shapes shapes, Excel.Range cell, string fileName, ref SizeF imageSize)
        {
            bool isVertical = (Options.Instance.PasteBy == PasteType.Vertically);
            RectangleF rect = new RectangleF(
                Convert.ToSingle(cell.Left), Convert.ToSingle(cell.Top),
                Convert.ToSingle(cell.Width), Convert.ToSingle(cell.Height));

            float width = 0;
            float height = 0;

            if (isVertical)
            {
                height = Options.Instance.SpecifyHeight.PixelsToPoints();
                width = (imageSize.Width * height) / imageSize.Height;
            }
            else
            {
                width = Options.Instance.SpecifyWidth.PixelsToPoints();
                height = (imageSize.Height * width) / imageSize.Width;
            }

            imageSize = new SizeF(width, height);

            if (shapes != null)
            {
                Excel.Shape shape = shapes.AddPicture(
                    fileName, Office.MsoTriState.msoTrue, Office.MsoTriState.msoTrue,
                    rect.Left, rect.Top, width, height);
                if (shape != null)
                {
                    this.PlacePictureInCell(shape.Name);
                    Marshal.ReleaseComObject(shape);

                    // The row or column is resized to the picture only after a shape was actually
                    // added.
                    cell.GetFirstCellAxes((first, row, column) =>
                        {
                            if (isVertical)
                                row.SetRowHeight(ref height, true);
                            else
                                column.SetColumnWidth(ref width, true);
                        });
                }
            }
        }

        /// <summary>
        /// Does nothing unless in-cell placement is on. It looks up the new shape by name on the
        /// active sheet, selects it, then calls the shape's PlacePictureInCell by name through late
        /// binding. Any failure, including a missing member, is caught and logged rather than
        /// stopping the run.
        /// </summary>
        private void PlacePictureInCell(string shapeName)
        {
            if (!isPictureInCellOption)
                return;

            object worksheet = adxExcelUtils.Application.ActiveSheet;
            Excel.Worksheet xlSheet = null;
            Excel.Shapes xlShapes = null;
            Excel.Shape xlShape = null;
            try
            {
                xlSheet = worksheet as Excel.Worksheet;
                if (xlSheet == null)
                    return;
                xlShapes = xlSheet.Shapes;
                // Lookup is by name, because the caller's shape reference is released right after
                // this call returns.
                xlShape = xlShapes.Item(shapeName);
                if (xlShape == null)
                {
                    Logger.AddException(nameof(PlacePictureInCell), new Exception("Shape not found"));
                    return;
                }

                // this makes application responsive and shape selection works
                adxExcelUtils.Application.ScreenUpdating = true;
                adxExcelUtils.Application.ScreenUpdating = false;

                // The shape is selected before PlacePictureInCell is invoked on it.
                xlShape.Select(Type.Missing);
                xlShape.GetType().InvokeMember(
                    "PlacePictureInCell",
                    System.Reflection.BindingFlags.InvokeMethod,
                    null,
                    xlShape,
                    null);
            }
            catch (Exception ex)
            {
                Logger.AddException(nameof(PlacePictureInCell), ex);
            }
            finally
            {
                // The worksheet, shapes collection and shape COM references are released in
                // finally on every path, including the early returns.
                worksheet.ReleaseComObject();
                xlShapes.ReleaseComObject();
                xlShape.ReleaseComObject();
            }
        }

        /// <summary>
        /// With IsAutoBackupEnabled false, the BackupWorksheet path is used. If that backup fails,
        /// a warning with OK and Cancel appears: OK returns true, so pictures are inserted without
        /// a backup, and Cancel returns false, so the caller skips the sheet.
        /// </summary>
        internal bool CreateBackup(Excel._Application xlApp, Excel._Worksheet workSheet)
        {
            if (IsAutoBackupEnabled)
            {
                return Common.AutoBackup.CreateBackup(null, ObroVik.AddIns.xlPictureToCells.Localization.ui.ribbonGroupCaption,
                    workSheet as Excel.Worksheet, AddinImages.insert_pictures_all_16_64,
                    ObroVik.AddIns.xlPictureToCells.Localization.strings.ProductNameShort);
            }
            else
            {
                return
                    adxExcelUtils.BackupWorksheet(workSheet, true, (object newSheet, bool created) => { return false; }) ||
                    Messages.ShowWarning(AddinImages.insert_pictures_all_16_64,
                            ObroVik.AddIns.Templates.Localization.messages.ErrorCopyWorksheetFormat1,
                            ObroVik.AddIns.xlPictureToCells.Localization.strings.ProductNameShort,
                            MessageBoxButtons.OKCancel, "") == DialogResult.OK;
            }
        }

        public void Undo(string operationId)
        {
        }
    }
}
