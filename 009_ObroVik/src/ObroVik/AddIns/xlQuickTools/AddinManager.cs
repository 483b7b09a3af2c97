/*
 * Connects a set of Excel quick tools to the add-in host. AddinManager attaches to the host
 * module's lifecycle events in its constructor and builds ribbon controls in one of two ways: as
 * its own tab of groups through GetRibbonTab and GetRibbonGroup, or inside boxes of other tabs
 * through GetRibbonBox. It forwards Excel, lifecycle and ribbon events by method name, through
 * reflection, to a list of feature modules. Ribbon clicks must pass an activation check and the
 * launch checks in doClick before they are forwarded. CheckSelection reads Excel's current
 * selection and publishes flags that the modules are told about. COM objects taken from Excel are
 * released in finally blocks.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.ActivationWizard;
using ObroVik.XL;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using ObroVik.AddIns.xlQuickTools;
using ObroVik.AddIns.XL;
using ObroVik.MSO;
using AddinImages = ObroVik.AddIns.xlQuickTools.Properties.Resources;

namespace ObroVik.AddIns.xlQuickTools
{
    internal class AddinManager : IModule
    {
        /// <summary>
        /// Host add-in module taken from IMainModule.Instance. It supplies the lifecycle events,
        /// the container for new ribbon controls, the host version, the native window handle and
        /// the Modules collection that RaiseModulesEvent checks before forwarding anything.
        /// </summary>
        private ADXAddinModule module;

        /// <summary>
        /// Excel application event source from mainModule.GetEvents(). Its handlers are attached
        /// only in onModule_AddinInitialize, after the feature modules exist, so no Excel event is
        /// forwarded before then.
        /// </summary>
        private ADXExcelAppEvents events;

        /// <summary>
        /// Backing field for Reg. It stays null until Reg is first read.
        /// </summary>
        private adxRegistry _reg;

        /// <summary>
        /// Set by ShowTrialForm after it has run. When onceShow is true, a later call returns
        /// early.
        /// </summary>
        private bool trialFormShown;

        /// <summary>
        /// Holds the AddinManager built most recently, set in the constructor and returned by
        /// Getinstance. It is null until a constructor has run.
        /// </summary>
        private static AddinManager instance;

        /// <summary>
        /// Tab groups created by GetRibbonGroup's caller, GetRibbonTab. Each group is passed to
        /// GetRibbonGroup, which fills it according to its Id.
        /// </summary>
        private ADXRibbonGroup ribbonGroup1;

        private ADXRibbonGroup ribbonGroup2;

        private ADXRibbonGroup ribbonGroup3;

        private ADXRibbonGroup ribbonGroup4;

        private ADXRibbonGroup ribbonGroup5;

        private ADXRibbonGroup ribbonGroup6;

        private ADXRibbonGroup ribbonGroup7;

        private ADXRibbonGroup ribbonGroup9;

        private ADXRibbonGroup ribbonGroup10;

        /// <summary>
        /// Feature controls are assigned either by GetRibbonGroup for the own-tab layout or by
        /// GetRibbonBox for the embedded layout, and both write these same fields. A control stays
        /// null when its layout case never ran, which is why enableRibbonButtons checks each one
        /// for null. getIcon and doClick identify the clicked control by comparing the sender with
        /// these fields by reference.
        /// </summary>
        internal ADXRibbonButton rbColumnAssistant;

        internal ADXRibbonButton rbAdd;

        internal ADXRibbonButton rbClearAll;

        internal ADXRibbonButton rbDeleteBlankRows;

        internal ADXRibbonButton rbDeleteBlankColumns;

        internal ADXRibbonButton rbDeleteEmptySheets;

        private ADXRibbonBox ribbonBox1;

        /// <summary>
        /// Operation drop-down that holds rbOperationItem1..7 in that order, so SelectedItemIndex 0
        /// is "+" and 6 is "-%". Its selection changes reach the modules through
        /// onRibbonControl_Action, not through the click checks.
        /// </summary>
        internal ADXRibbonDropDown rdOperation;

        internal ADXRibbonItem rbOperationItem1;

        internal ADXRibbonItem rbOperationItem2;

        internal ADXRibbonItem rbOperationItem3;

        internal ADXRibbonItem rbOperationItem4;

        internal ADXRibbonItem rbOperationItem5;

        internal ADXRibbonItem rbOperationItem6;

        internal ADXRibbonItem rbOperationItem7;

        /// <summary>
        /// Value edit box shown next to rdOperation. Its text edits reach the modules through
        /// onRibbonControl_Change, with no activation or launch checks.
        /// </summary>
        internal ADXRibbonEditBox reValue;

        internal ADXRibbonButton rbApply;

        /// <summary>
        /// Menu that holds rbRecentlyUsed1..10. A click on any child goes through
        /// onRibbonButton_Click like any other button and uses the calculate icon and name.
        /// </summary>
        internal ADXRibbonMenu rmRecentlyUsed;

        internal ADXRibbonButton rbRecentlyUsed1;

        internal ADXRibbonButton rbRecentlyUsed2;

        internal ADXRibbonButton rbRecentlyUsed3;

        internal ADXRibbonButton rbRecentlyUsed4;

        internal ADXRibbonButton rbRecentlyUsed5;

        internal ADXRibbonButton rbRecentlyUsed6;

        internal ADXRibbonButton rbRecentlyUsed7;

        internal ADXRibbonButton rbRecentlyUsed8;

        internal ADXRibbonButton rbRecentlyUsed9;

        internal ADXRibbonButton rbRecentlyUsed10;

        /// <summary>
        /// Check boxes in the own-tab copy-address group. doClick skips both the license dialog
        /// check and CheckBeforeStartAnyAddin for these two.
        /// </summary>
        internal ADXRibbonCheckBox rcbFullPath;

        internal ADXRibbonCheckBox rcbRelativeReference;

        internal ADXRibbonButton rbFullPath;

        internal ADXRibbonButton rbRelativeReference;

        internal ADXRibbonButton rbFullPathAndRelativeReference;

        private ADXRibbonBox ribbonBox2;

        internal ADXRibbonButton rbCopy;

        /// <summary>
        /// Split button of the embedded layout. ribbonMenu2 is its drop part and holds rbFullPath,
        /// rbRelativeReference, a separator and rbFullPathAndRelativeReference.
        /// </summary>
        internal ADXRibbonSplitButton rsbCopy;

        internal ADXRibbonButton rbConvertToValue;

        internal ADXRibbonButton rbAllToRelative;

        internal ADXRibbonButton rbAllToAbsolute;

        internal ADXRibbonButton rbUseTheSameSelection;

        internal ADXRibbonButton rbSelectBy;

        internal ADXRibbonButton rbAddComment;

        /// <summary>
        /// Gallery that reuses a built-in shape gallery through IdMso in both layouts. No click
        /// handler is attached to it.
        /// </summary>
        private ADXRibbonGallery ribbonGallery1;

        private ADXRibbonButton rbHelp;

        private ADXRibbonButton rbAbout;

        private ADXRibbonButton rbSupport;

        /// <summary>
        /// Created only while the product is not activated, so this field can stay null.
        /// onRibbonButton_Click handles it before any other check and hides it once activation is
        /// reported.
        /// </summary>
        private ADXRibbonButton rbActivate;

        private ADXRibbonMenuSeparator ribbonSeparator;

        /// <summary>
        /// Menus of the embedded layout. ribbonMenu holds the three delete-blank buttons,
        /// ribbonMenu1 the filter buttons, ribbonMenu2 the copy-address choices and ribbonMenu3 the
        /// formula conversions.
        /// </summary>
        private ADXRibbonMenu ribbonMenu;

        private ADXRibbonMenu ribbonMenu1;

        private ADXRibbonMenu ribbonMenu2;

        private ADXRibbonMenu ribbonMenu3;

        /// <summary>
        /// One flag for each tracked own-tab group, set at the end of that group's case in
        /// GetRibbonGroup. The columns group has no flag.
        /// </summary>
        private bool groupCreated2;

        private bool groupCreated3;

        private bool groupCreated4;

        private bool groupCreated5;

        private bool groupCreated6;

        private bool groupCreated7;

        private bool groupCreated9;

        private bool groupCreated10;

        /// <summary>
        /// True once all eight groupCreated flags are set. From then on, GetRibbonGroup ignores
        /// every call.
        /// </summary>
        private bool ribbonCreated;

        /// <summary>
        /// One flag for each embedded-box case in GetRibbonBox. While any of them is false,
        /// GetRibbonBox still builds controls for the box it receives.
        /// </summary>
        private bool ribbonCreatedBox1;

        private bool ribbonCreatedBox2;

        private bool ribbonCreatedBox3;

        private bool ribbonCreatedBox4;

        private bool ribbonCreatedBox5;

        private bool ribbonCreatedBox6;

        private bool ribbonCreatedBox7;

        private bool ribbonCreatedBox8;

        /// <summary>
        /// Feature modules that receive the forwarded events. The list is null until
        /// initializeAdditionalModules runs, and while it is null RaiseModulesEvent returns without
        /// doing anything.
        /// </summary>
        internal List<IxneNexModule> ixneNexModules;

        internal bool protectedSelection;

        /// <summary>
        /// Backing fields for the Selection* properties below. Writing a field directly skips the
        /// module notification that the property setter sends.
        /// </summary>
        internal bool selectionHasValues;

        internal bool selectionHasFormulas;

        internal bool selectionFiltered;

        internal bool enableTaskPane;

        internal bool taskColumnAssistantVisible;

        /// <summary>
        /// Set by CheckSelection. It is true when the current selection is not a Range; in that
        /// case the values, formulas and filtered flags keep their earlier values.
        /// </summary>
        internal bool SelectionIsNotRange;

        /// <summary>
        /// Created on first read and reused for every later read.
        /// </summary>
        internal adxRegistry Reg => _reg ?? (_reg = new adxRegistry());

        /// <summary>
        /// Runs a new activation check with the thread-info properties and the statistic instance
        /// on every read; nothing is cached here. It performs the same call as checkActivate.
        /// </summary>
        internal bool IsActivated => new AdxThreadInfoCheck(IsCollection).Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance());

        /// <summary>
        /// Returns the instance saved by the most recent constructor call, or null if no
        /// constructor has run.
        /// </summary>
        internal static AddinManager Getinstance()
        {
            return instance;
        }

        /// <summary>
        /// Registry key for storing options, rebuilt on every read from the product name and the
        /// user-settings registry name.
        /// </summary>
        public static string OptionsKey => adxRegSettings.GetOptionsRegistryKey(xlQuickTools.Localization.strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName);

        internal ADXAddinModule Module => module;

        /// <summary>
        /// Task pane item for the column assistant pane, obtained from XlTaskPanesManager together
        /// with a delegate that sets its layout. The delegate limits the drop positions, turns off
        /// drag and drop and the hidden state, restores the pane from minimized, shows a close
        /// button and sets the splitter size.
        /// </summary>
        internal ADXExcelTaskPanesCollectionItem TaskPaneItem
        {
            get
            {
                return XlTaskPanesManager.GetItem(typeof(xlQuickTools.Column.ColumnAssistantPane), delegate (ADXExcelTaskPanesCollectionItem item)
                {
                    item.AllowedDropPositions = (ADXExcelAllowedDropPositions)12;
                    item.IsDragDropAllowed = false;
                    item.IsHiddenStateAllowed = false;
                    item.Position = (ADXExcelTaskPanePosition)6;
                    item.RegionBorder = ADXRegionBorderStyle.None;
                    item.RestoreFromMinimizedState = true;
                    item.CloseButton = true;
                    item.SplitterSize = 6;
                }
                );
            }
        }

        /// <summary>
        /// The setter always stores the value and notifies the modules, even when the value has not
        /// changed. CheckSelection first resets this property to false and then writes the final
        /// value, so one check can deliver two notifications, for example false and then true.
        /// </summary>
        internal bool SelectionHasFormulas
        {
            get
            {
                return selectionHasFormulas;
            }
            set
            {
                selectionHasFormulas = value;
                // Each module needs an OnSelectionHasFormulasChanged method that accepts one boxed
                // bool. Otherwise the reflective call throws, and RaiseModulesEvent logs the
                // exception and stops delivering this event to the modules after it.
                RaiseModulesEvent("OnSelectionHasFormulasChanged", new object[1]
                {
                    value
                });
            }
        }

        internal bool SelectionHasValues
        {
            get
            {
                return selectionHasValues;
            }
            set
            {
                selectionHasValues = value;
                // Same rule as above: every module needs OnSelectionHasValuesChanged taking the
                // bool, or delivery stops at the first module that lacks it.
                RaiseModulesEvent("OnSelectionHasValuesChanged", new object[1]
                {
                    value
                });
            }
        }

        internal bool SelectionFiltered
        {
            get
            {
                return selectionFiltered;
            }
            set
            {
                selectionFiltered = value;
                // Notifies OnSelectionFilteredChanged on each module in list order, with the same
                // stop-on-error behaviour as the other setters.
                RaiseModulesEvent("OnSelectionFilteredChanged", new object[1]
                {
                    value
                });
            }
        }

        /// <summary>
        /// A constant true. Code guarded by !IsCollection does not run while this stays unchanged,
        /// which covers the startup version warning, task-pane disposal at finalize and
        /// property-change forwarding.
        /// </summary>
        internal static bool IsCollection => true;

        internal static bool IsBusinessVersion => false;

        internal static bool IsAutoBackupEnabled => false;

        /// <summary>
        /// Created on first read from the product name and the executing assembly's version string,
        /// then reused for every later read.
        /// </summary>
        public static ObroVik.AddIns.Common.Logger Logger
        {
            get
            {
                if (logger == null)
                {
                    logger = new ObroVik.AddIns.Common.Logger(xlQuickTools.Localization.strings.ProductName, System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(), IsCollection, true, false);
                }

                return logger;
            }
        }

        /// <summary>
        /// Product name that launch-condition messages show. doClick overwrites it with the clicked
        /// feature's name, and the field keeps that last value until another feature click replaces
        /// it.
        /// </summary>
        internal string productNameQuickTools = xlQuickTools.Localization.strings.ProductNameShort;

        internal bool RibbonnedGUI = true;

        private static ObroVik.AddIns.Common.Logger logger;

        /// <summary>
        /// Takes the host module and its event source from mainModule and attaches the lifecycle
        /// handlers. Excel event handlers are attached later, in onModule_AddinInitialize.
        /// </summary>
        internal AddinManager(IMainModule mainModule)
        {
            // Registers this object so that IModule.EnableButtons can reach enableRibbonButtons.
            // Every control field is still null at this point, and each null check in
            // enableRibbonButtons skips it.
            EnableButtonsManager.Add(this);
            // Replaces any earlier instance, so Getinstance returns the newest one.
            instance = this;
            events = mainModule.GetEvents();
            module = mainModule.Instance;
            // The handlers are attached to module, so module must be assigned first.
            module.AddinInitialize += onModule_AddinInitialize;
            module.AddinStartupComplete += onModule_AddinStartupComplete;
            module.AddinBeginShutdown += onModule_AddinBeginShutdown;
            module.AddinFinalize += onModule_AddinFinalize;
            module.OnSendMessage += onModule_SendMessage;
            module.OnRibbonBeforeCreate += onModule_OnRibbonBeforeCreate;
        }

        /// <summary>
        /// The Excel event handlers only pack their arguments into an object array and forward them
        /// by method name to every feature module. The argument order here must match each module's
        /// method signature.
        /// </summary>
        private void onExcel_WindowActivate(object sender, object hostObj, object window)
        {
            RaiseModulesEvent("OnExcelEventsWindowActivate", new[]
            {
                sender, hostObj, window
            });
        }

        private void onExcel_WorkbookActivate(object sender, object hostObj)
        {
            RaiseModulesEvent("OnExcelEventsWorkbookActivate", new[]
            {
                sender, hostObj
            });
        }

        private void onExcel_NewWorkbook(object sender, object hostObj)
        {
            RaiseModulesEvent("OnExcelEventsNewWorkbook", new[]
            {
                sender, hostObj
            });
        }

        private void onExcel_WindowDeactivate(object sender, object hostObj, object window)
        {
            RaiseModulesEvent("OnExcelEventsWindowDeactivate", new[]
            {
                sender, hostObj, window
            });
        }

        private void onExcel_SheetActivate(object sender, object hostObj)
        {
            RaiseModulesEvent("OnExcelEventsSheetActivate", new[]
            {
                sender, hostObj
            });
        }

        /// <summary>
        /// Selection changes are only forwarded. CheckSelection is not called from this handler.
        /// </summary>
        private void onExcel_SheetSelectionChange(object sender, object sheet, object range)
        {
            RaiseModulesEvent("OnExcelEventsSheetSelectionChange", new[]
            {
                sender, sheet, range
            });
        }

        /// <summary>
        /// Nothing is set up unless GetUserControl returns true, which leaves ixneNexModules null so
        /// that later forwarded events are dropped.
        /// </summary>
        private void onModule_AddinInitialize(object sender, EventArgs e)
        {
            if (!(module as IMainModule).GetUserControl())
                return;

            // Modules are created before the Excel handlers are attached, so the first forwarded
            // event already has a list to deliver to.
            initializeAdditionalModules();

            // Each handler forwards its event under the name OnExcelEvents plus the event name.
            // WorkbookDeactivate follows the same pattern even though its handler is named
            // onEvents_WorkbookDeactivate.
            events.WindowActivate += onExcel_WindowActivate;
            events.WindowDeactivate += onExcel_WindowDeactivate;
            events.NewWorkbook += onExcel_NewWorkbook;
            events.SheetActivate += onExcel_SheetActivate;
            events.WorkbookActivate += onExcel_WorkbookActivate;
            events.SheetSelectionChange += onExcel_SheetSelectionChange;
            events.WorkbookDeactivate += onEvents_WorkbookDeactivate;
        }

        /// <summary>
        /// Forwards a workbook deactivation with sender and the host object as two arguments.
        /// </summary>
        private void onEvents_WorkbookDeactivate(object sender, object hostObj)
        {
            RaiseModulesEvent("OnExcelEventsWorkbookDeactivate", new[]
            {
                sender, hostObj
            });
        }

        /// <summary>
        /// Runs only when the host module reports user control. It then forwards startup completion
        /// to the modules as sender and e.
        /// </summary>
        private void onModule_AddinStartupComplete(object sender, EventArgs e)
        {
            if (!(module as IMainModule).GetUserControl())
                return;

            // Needs a live Application, user control, IsCollection false and appVersion equal to
            // ExcelVersion.Auto. In that case it shows a not-supported warning with the assembly
            // version and returns before the modules hear about startup.
            if (adxExcelUtils.Application != null && adxExcelUtils.Application.excelApp.UserControl && !IsCollection && adxExcelUtils.Application.appVersion == ExcelVersion.Auto)
            {
                var currentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
                Messages.ShowWarning(AddinImages.quick_tools_all_16_64, string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, xlQuickTools.Localization.strings.ProductName, currentVersion), productNameQuickTools);
                return;
            }

            Microsoft.Office.Interop.Excel.Workbooks wbs = null;
            try
            {
                wbs = adxExcelUtils.Application.excelApp.Workbooks;
            }
            finally
            {
                if (wbs != null)
                {
                    Marshal.ReleaseComObject(wbs);
                }

                wbs = null;
            }

            // Modules receive sender and e as two separate arguments of
            // OnAddinModuleAddinStartupComplete.
            RaiseModulesEvent("OnAddinModuleAddinStartupComplete", new[]
            {
                sender, e
            });
        }

        /// <summary>
        /// Skipped when adxExcelUtils.Application is null. Otherwise the modules first receive the
        /// shutdown event and then DisposeAddinComponents, in that order.
        /// </summary>
        private void onModule_AddinBeginShutdown(object sender, EventArgs e)
        {
            if (adxExcelUtils.Application == null)
                return;

            RaiseModulesEvent("OnAddinModuleAddinBeginShutdown", new[]
            {
                sender, e
            });
            // Comes after the shutdown event, so modules can still use their components while
            // handling OnAddinModuleAddinBeginShutdown.
            disposeAddinComponents();
        }

        /// <summary>
        /// Skipped when there is no Application. Task-pane disposal happens only when IsCollection
        /// is false.
        /// </summary>
        private void onModule_AddinFinalize(object sender, EventArgs e)
        {
            if (adxExcelUtils.Application == null)
                return;

            if (!IsCollection)
                XlTaskPanesManager.Dispose();
        }

        /// <summary>
        /// Forwards messages sent to the add-in; each module's OnAddinModuleSendMessage receives
        /// the raw event args.
        /// </summary>
        private void onModule_SendMessage(object sender, ADXSendMessageEventArgs e)
        {
            RaiseModulesEvent("OnAddinModuleSendMessage", new[]
            {
                sender, e
            });
        }

        /// <summary>
        /// Attached in the constructor, but it takes no action for any ribbon id.
        /// </summary>
        private void onModule_OnRibbonBeforeCreate(object sender, string ribbonId)
        {
        }

        /// <summary>
        /// Central click handler for every button, check box, split button and recent-value entry.
        /// rbActivate is handled first and never reaches the license check or doClick. Any other
        /// sender must pass checkActivate and then doClick; only then is the click forwarded to the
        /// modules as OnRibbonButtonClick with sender, control and pressed state.
        /// </summary>
        private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
        {
            if (sender == rbActivate)
            {
                // Shows the activation wizard, then clears the cached data for that thread-info
                // object. After that, a new AdxThreadInfo is built to read ActivatedVersion.
                using (var tmpThreadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
                {
                    var acs = new ActivWizard(tmpThreadInfo);
                    acs.ShowDialogEx(null);
                    AdxThreadInfoCache.Clear(tmpThreadInfo);
                }

                using (var thInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
                {
                    // Hides the activate button only when the new object reports activation.
                    // Otherwise the button stays visible for another try.
                    if (thInfo.ActivatedVersion)
                    {
                        rbActivate.Visible = false;
                    }
                }

                return;
            }

            // A failed activation check ends the click here, so the modules never see it.
            if (!checkActivate())
                return;

            // doClick returns false when a launch condition fails or the user control check fails,
            // and the click is then dropped.
            if (!doClick(sender))
                return;

            // The pressed value lets toggle buttons such as rbUseTheSameSelection pass their new
            // state to the modules.
            RaiseModulesEvent("OnRibbonButtonClick", new[]
            {
                sender, control, pressed
            });
        }

        /// <summary>
        /// Performs the same check as IsActivated; its result decides whether a non-activate click
        /// continues.
        /// </summary>
        private bool checkActivate()
        {
            return new AdxThreadInfoCheck(IsCollection).Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance());
        }

        /// <summary>
        /// Forwards property changes of the operation drop-down, the value box and the recent menu
        /// only when IsCollection is false. It first calls initializeAdditionalModules, which does
        /// nothing once the list exists.
        /// </summary>
        private void onRibbonControl_PropertyChanging(object sender, ADXRibbonPropertyChangingEventArgs e)
        {
            if (!IsCollection)
            {
                initializeAdditionalModules();
                RaiseModulesEvent("OnRibbonControlPropertyChanging", new[]
                {
                    sender, e
                });
            }
        }

        /// <summary>
        /// Forwards edit-box text changes directly, with no activation or launch checks, so modules
        /// must validate the text themselves.
        /// </summary>
        private void onRibbonControl_Change(object sender, IRibbonControl control, string text)
        {
            RaiseModulesEvent("OnRibbonControlChange", new[]
            {
                sender, control, text
            });
        }

        /// <summary>
        /// Forwards a drop-down selection with both the item Id and its index. Indexes 0 to 6
        /// follow the order in which the items were added.
        /// </summary>
        private void onRibbonControl_Action(object sender, IRibbonControl control, string selectedId, int selectedIndex)
        {
            RaiseModulesEvent("OnRibbonControlAction", new[]
            {
                sender, control, selectedId, selectedIndex
            });
        }

        /// <summary>
        /// Explicit IModule implementation that passes the flag straight to enableRibbonButtons.
        /// </summary>
        void IModule.EnableButtons(bool enable)
        {
            enableRibbonButtons(enable);
        }

        /// <summary>
        /// Sets Enabled on each feature control that exists in whichever layout was built. Help,
        /// about, support, activate, the gallery and the delete-blank menu are left as they are.
        /// The null checks matter because each layout creates only some of these fields.
        /// </summary>
        private void enableRibbonButtons(bool AEnabled)
        {
            if (rcbFullPath != null)
                rcbFullPath.Enabled = AEnabled;

            if (rcbRelativeReference != null)
                rcbRelativeReference.Enabled = AEnabled;

            if (rbFullPath != null)
                rbFullPath.Enabled = AEnabled;

            if (rbRelativeReference != null)
                rbRelativeReference.Enabled = AEnabled;

            if (rbFullPathAndRelativeReference != null)
                rbFullPathAndRelativeReference.Enabled = AEnabled;

            if (rbCopy != null)
                rbCopy.Enabled = AEnabled;

            if (rbAdd != null)
                rbAdd.Enabled = AEnabled;

            if (rbClearAll != null)
                rbClearAll.Enabled = AEnabled;

            if (rbDeleteBlankRows != null)
                rbDeleteBlankRows.Enabled = AEnabled;

            if (rbDeleteBlankColumns != null)
                rbDeleteBlankColumns.Enabled = AEnabled;

            if (rbDeleteEmptySheets != null)
                rbDeleteEmptySheets.Enabled = AEnabled;

            if (rbConvertToValue != null)
                rbConvertToValue.Enabled = AEnabled;

            if (rbAllToRelative != null)
                rbAllToRelative.Enabled = AEnabled;

            if (rbAllToAbsolute != null)
                rbAllToAbsolute.Enabled = AEnabled;

            if (rbColumnAssistant != null)
                rbColumnAssistant.Enabled = AEnabled;

            if (rbAddComment != null)
                rbAddComment.Enabled = AEnabled;

            if (rbSelectBy != null)
                rbSelectBy.Enabled = AEnabled;

            if (rdOperation != null)
                rdOperation.Enabled = AEnabled;

            if (reValue != null)
                reValue.Enabled = AEnabled;

            if (rbApply != null)
                rbApply.Enabled = AEnabled;

            if (rmRecentlyUsed != null)
                rmRecentlyUsed.Enabled = AEnabled;

            if (rbUseTheSameSelection != null)
                rbUseTheSameSelection.Enabled = AEnabled;

            if (ribbonMenu1 != null)
                ribbonMenu1.Enabled = AEnabled;

            if (ribbonMenu2 != null)
                ribbonMenu2.Enabled = AEnabled;

            if (ribbonMenu3 != null)
                ribbonMenu3.Enabled = AEnabled;

            if (rsbCopy != null)
                rsbCopy.Enabled = AEnabled;
        }

        /// <summary>
        /// Builds the module list once; later calls leave it unchanged. The list order is the
        /// delivery order for every forwarded event.
        /// </summary>
        private void initializeAdditionalModules()
        {
            if (ixneNexModules == null)
            {
                ixneNexModules = new List<IxneNexModule>();
                // Nine modules are added. A module that throws during a forwarded event stops
                // delivery to the modules after it in this list.
                ixneNexModules.Add(new TheSameSelectionModule());
                ixneNexModules.Add(new AbsoluteToRelativeModule());
                ixneNexModules.Add(new ColumnAssistantModule());
                ixneNexModules.Add(new DeleteBlankModule());
                ixneNexModules.Add(new FilterByModule());
                ixneNexModules.Add(new FormulaToValueModule());
                ixneNexModules.Add(new SelectAddressToClipboardModule());
                ixneNexModules.Add(new PictureCommentsModule());
                ixneNexModules.Add(new RangeOperationsModule());
            }
        }

        /// <summary>
        /// Calls the method named eventName on each module in list order through late-bound
        /// reflection, passing the given parameters. Nothing happens when the host's Modules
        /// collection or the module list is null. A module that lacks a matching method, or that
        /// throws, ends the loop: the exception is logged and the remaining modules miss that
        /// event. For example, with nine modules, a throw in the third leaves the last six
        /// uncalled.
        /// </summary>
        public void RaiseModulesEvent(string eventName, object[] parameters)
        {
            if (module.Modules == null)
                return;

            if (ixneNexModules == null)
                return;

            try
            {
                foreach (IxneNexModule bit in ixneNexModules)
                {
                    // Methods are found by name and argument types at run time, so renaming a
                    // module method or changing its parameters breaks delivery without a compile
                    // error. Exceptions thrown inside a module arrive wrapped in
                    // TargetInvocationException.
                    bit.GetType().InvokeMember(eventName, System.Reflection.BindingFlags.InvokeMethod, null, bit, parameters);
                }
            }
            catch (Exception ex)
            {
                // Logging replaces the exception, so the caller of RaiseModulesEvent continues as
                // if delivery succeeded.
                Logger.AddException(" ####  AddinModule.RaiseModulesEvent ", ex);
            }
        }

        /// <summary>
        /// Asks each module to release its resources through a parameterless DisposeAddinComponents
        /// method.
        /// </summary>
        private void disposeAddinComponents()
        {
            RaiseModulesEvent("DisposeAddinComponents", new object[0]);
        }

        /// <summary>
        /// Maps a ribbon control to the icon of its feature, for use in launch-condition dialogs.
        /// It returns null for help, about, support, activate and any control not listed. For
        /// example, rbRecentlyUsed4 maps to the calculate icon.
        /// </summary>
        public System.Drawing.Icon getIcon(object sender)
        {
            if (sender == rbUseTheSameSelection)
                return ObroVik.AddIns.xlQuickTools.Properties.Resources.sync_selection_all_16_64;

            if (sender == rbDeleteBlankRows)
                return ObroVik.AddIns.xlQuickTools.Properties.Resources.empty_rows;

            if (sender == rbDeleteBlankColumns)
                return ObroVik.AddIns.xlQuickTools.Properties.Resources.empty_columns;

            if (sender == rbDeleteEmptySheets)
                return ObroVik.AddIns.xlQuickTools.Properties.Resources.empty_sheets;

            if (sender == rbColumnAssistant)
                return ObroVik.AddIns.xlQuickTools.Properties.Resources.column_manager_all_16_64;

            // The apply-filter and clear-filter buttons share one icon.
            if (sender == rbAdd || sender == rbClearAll)
                return ObroVik.AddIns.xlQuickTools.Properties.Resources.apply_all_16_64;

            // Every control of the calculation feature maps to the same icon, including the
            // drop-down items and the value box.
            if (sender == rbApply || sender == rmRecentlyUsed || sender == rbRecentlyUsed1 || sender == rbRecentlyUsed2 ||
                sender == rbRecentlyUsed3 || sender == rbRecentlyUsed4 || sender == rbRecentlyUsed5 ||
                sender == rbRecentlyUsed6 || sender == rbRecentlyUsed7 || sender == rbRecentlyUsed8 ||
                sender == rbRecentlyUsed9 || sender == rbRecentlyUsed10 || sender == rbOperationItem1 ||
                sender == rbOperationItem2 || sender == rbOperationItem3 ||
                sender == rbOperationItem4 || sender == rbOperationItem5 || sender == rbOperationItem6 ||
                sender == rbOperationItem7 || sender == reValue)
                return ObroVik.AddIns.xlQuickTools.Properties.Resources.calculate;

            // Both copy-address layouts map to one icon: the check boxes and rbCopy of the own
            // tab, and the split button and its menu buttons of the embedded layout.
            if (sender == rbCopy || sender == rcbFullPath || sender == rbFullPath || sender == rcbRelativeReference ||
                sender == rbRelativeReference || sender == rbFullPathAndRelativeReference || sender == rsbCopy)
                return ObroVik.AddIns.xlQuickTools.Properties.Resources.address_to_clipboard;

            if (sender == rbConvertToValue || sender == rbAllToRelative || sender == rbAllToAbsolute)
                return ObroVik.AddIns.xlQuickTools.Properties.Resources.to_absolute_all_16_64;

            if (sender == rbAddComment)
                return ObroVik.AddIns.xlQuickTools.Properties.Resources.insert_picture_all_16_64;
            return null;
        }

        /// <summary>
        /// Decides whether a click may go on. Feature buttons first run a license check with a
        /// dialog. Then productNameQuickTools is set for the clicked feature, and for feature
        /// buttons CheckBeforeStartAnyAddin must pass. After that come the user control, host
        /// version and active or protected sheet checks, and help, about, support or activate is
        /// run here. It returns true when every check passes, so the caller forwards the click.
        /// </summary>
        private bool doClick(object sender)
        {
            // Help, about, activate, support and the two check boxes skip this check. For all
            // other controls the check shows a dialog, and its last argument is true only for
            // rbColumnAssistant.
            if (sender != rbAbout && sender != rbHelp && sender != rbActivate && sender != rbSupport && sender != rcbFullPath && sender != rcbRelativeReference)
            {
                var column = false;
                if (sender == rbColumnAssistant)
                    column = true;
                new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), AdxThreadInfoCheck.DialogueMode.ShowDialog, DisplayModeParameters.Instance, column);
            }

            // The name chosen here appears in later LaunchConditions warnings. A sender that
            // matches none of these cases keeps the previous name.
            if (sender == rbUseTheSameSelection)
                productNameQuickTools = xlQuickTools.Localization.ui.rbUseTheSameSelection;

            if (sender == rbDeleteBlankRows)
                productNameQuickTools = xlQuickTools.Localization.strings.ProductNameEmptyRows;

            if (sender == rbDeleteBlankColumns)
                productNameQuickTools = xlQuickTools.Localization.strings.ProductNameEmptyColumns;

            if (sender == rbDeleteEmptySheets)
                productNameQuickTools = xlQuickTools.Localization.strings.ProductNameEmptySheets;

            if (sender == rbColumnAssistant)
                productNameQuickTools = xlQuickTools.Localization.strings.ProductNameColumnManager;

            if (sender == rbAdd || sender == rbClearAll)
                productNameQuickTools = xlQuickTools.Localization.strings.ProductNameFilterByValue;

            if (sender == rbApply || sender == rmRecentlyUsed || sender == rbRecentlyUsed1 || sender == rbRecentlyUsed2 ||
                sender == rbRecentlyUsed3 || sender == rbRecentlyUsed4 || sender == rbRecentlyUsed5 ||
                sender == rbRecentlyUsed6 || sender == rbRecentlyUsed7 || sender == rbRecentlyUsed8 ||
                sender == rbRecentlyUsed9 || sender == rbRecentlyUsed10 || sender == rbOperationItem1 ||
                sender == rbOperationItem2 || sender == rbOperationItem3 ||
                sender == rbOperationItem4 || sender == rbOperationItem5 || sender == rbOperationItem6 ||
                sender == rbOperationItem7 || sender == reValue)
                productNameQuickTools = xlQuickTools.Localization.strings.ProductNameCalculate;

            if (sender == rbCopy || sender == rcbFullPath || sender == rbFullPath || sender == rcbRelativeReference ||
                sender == rbRelativeReference || sender == rbFullPathAndRelativeReference || sender == rsbCopy)
                productNameQuickTools = xlQuickTools.Localization.strings.ProductNameAddressToClipboard;

            if (sender == rbConvertToValue || sender == rbAllToRelative || sender == rbAllToAbsolute)
                productNameQuickTools = xlQuickTools.Localization.strings.ProductNameConvertFormulas;

            if (sender == rbAddComment)
                productNameQuickTools = xlQuickTools.Localization.strings.ProductNameInsertPicture;

            // Short-circuit OR: for help, about, activate, support and the check boxes,
            // CheckBeforeStartAnyAddin is never called. For any other control, its result alone
            // decides, and a false result returns false at the end.
            if ((sender == rbAbout || sender == rbHelp || sender == rbActivate || sender == rbSupport || sender == rcbFullPath || sender == rcbRelativeReference || LaunchConditions.CheckBeforeStartAnyAddin(getIcon(sender), productNameQuickTools)))
            {
                // Returns false when Excel is not under user control at the time of the click.
                if (!LaunchConditions.IsUserControlWhenRibbonClick(productNameQuickTools))
                    return false;

                // When appVersion is ExcelVersion.Auto, every click stops here with a warning that
                // uses the short product name.
                if (adxExcelUtils.Application.appVersion == ExcelVersion.Auto)
                {
                    var strVersion = "2021.2.0";
                    Messages.ShowWarning(AddinImages.quick_tools_all_16_64, string.Format(ObroVik.AddIns.Templates.Localization.messages.NotSupportVersionFormat, _TalraRen.AddinModule.ProductNameShort, strVersion), _TalraRen.AddinModule.ProductNameShort);
                    return false;
                }

                // Only an Ambiguous result cancels; any other result lets the click go on. The
                // check covers the active sheet and a protected sheet.
                if (LaunchConditions.Check(getIcon(sender), productNameQuickTools, new[] { LaunchConditions.lcKind.ActiveSheet, LaunchConditions.lcKind.ProtectedSheet }) == LaunchConditions.CheckResult.Ambiguous)
                    return false;

                if (!IsActivated && sender != rbHelp && sender != rbAbout && sender != rbSupport)
                {
                }

                // Help, about and support are served here and still return true, so
                // onRibbonButton_Click also forwards them to the modules.
                if (sender == rbHelp)
                {
                    adxHtmlHelp.ShowHelpWithHostVersion(xlQuickTools.Localization.strings.ProductHelpLink, string.Empty);
                }
                else if (sender == rbAbout)
                {
                    // The thread-info object is disposed as soon as the about form call returns.
                    using (var t = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
                    {
                        t.ShowAboutForm(false);
                    }
                }
                else if (sender == rbSupport)
                {
                    // Builds process start info for a support mail and starts it. Any exception
                    // from Process.Start, such as when no handler is registered, reaches the
                    // ribbon click caller.
                    using (var tmpThreadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
                    {
                        var processStartInfo = tmpThreadInfo.GenerateSupportMail(null);
                        Process.Start(processStartInfo);
                    }
                }
                else if (sender == rbActivate)
                {
                    using (var tmpThreadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
                    {
                        var acs = new ActivWizard(tmpThreadInfo);
                        acs.ShowDialogEx(null);
                        AdxThreadInfoCache.Clear(tmpThreadInfo);
                    }
                }
                // True tells onRibbonButton_Click to forward the click as OnRibbonButtonClick.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the enabled state of the built-in SortClear command onto rbClearAll through a
        /// late-bound call to CommandBars.GetEnabledMso. It does nothing for host major versions
        /// below 12 or when there is no Application, and it changes rbClearAll only when that
        /// control exists.
        /// </summary>
        private void enableFilterButton()
        {
            if (module.HostMajorVersion < 12)
                return;

            if (adxExcelUtils.Application != null)
            {
                var com = adxExcelUtils.Application.excelApp.CommandBars;
                if (com != null)
                {
                    try
                    {
                        // The result is cast straight to bool, so a non-bool reply would throw.
                        bool enabled = (bool) com.GetType().InvokeMember("GetEnabledMso", System.Reflection.BindingFlags.InvokeMethod, null, com, new object[1] { "SortClear" });
                        if (rbClearAll != null)
                            rbClearAll.Enabled = enabled;
                    }
                    finally
                    {
                        // CommandBars is released even when the reflective call throws; the
                        // exception still reaches the caller.
                        Marshal.ReleaseComObject(com);
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes the selection flags from Excel's current selection. For a Range, it resets
        /// values and formulas to false, intersects the selection with the used data range and
        /// tests that part; filter state comes from the sheet's FilterMode. For anything else, only
        /// SelectionIsNotRange is set. Example: selecting A1:C3 where only B2 holds =1+1 gives
        /// formulas true and values true.
        /// </summary>
        internal void CheckSelection()
        {
            adxUtils.WriteLine("@@@ QuickTools.CheckSelection");
            object o = null;
            Microsoft.Office.Interop.Excel.Worksheet sh = null;
            Microsoft.Office.Interop.Excel.Range used = null;
            Microsoft.Office.Interop.Excel.Range cur = null;
            try
            {
                // Cleared first so that a Range selection always leaves it false.
                SelectionIsNotRange = false;
                o = adxExcelUtils.Application.excelApp.Selection;
                if (o != null && o is Microsoft.Office.Interop.Excel.Range) // selection is range
                {
                    // A Range with no worksheet skips every flag update except
                    // SelectionIsNotRange.
                    sh = (o as Microsoft.Office.Interop.Excel.Range).Worksheet;
                    if (sh != null)
                    {
                        // Both flags start false on every check, so a selection outside the data,
                        // or a failed lookup, reports neither values nor formulas.
                        SelectionHasValues = false; SelectionHasFormulas = false;
                        // Finds the used data range from the selection; a null result leaves both
                        // flags false.
                        used = adxRangeUtils.GetUsedDataRange(o as Microsoft.Office.Interop.Excel.Range);
                        if (used != null)
                        {
                            try
                            {
                                // Intersect failures are swallowed. A selection wholly outside the
                                // data produces no intersection, cur stays null and both flags
                                // stay false.
                                cur = adxExcelUtils.Application.excelApp.Intersect(o as Microsoft.Office.Interop.Excel.Range, used);
                            }
                            catch (Exception) { }
                            if (cur != null)
                            {
                                // Formulas are tested only inside the intersection, so formula
                                // cells outside the used data range are not counted.
                                if (hasFormulaCells(cur))
                                    SelectionHasFormulas = true;
                                else
                                    SelectionHasFormulas = false;

                                // Values come from COUNTA on the same intersection, so a range
                                // that holds only formulas still counts as having values.
                                if (!isEmptyValuesRange(cur))
                                    SelectionHasValues = true;
                                else
                                    SelectionHasValues = false;
                            }
                        }

                        // Filter state comes from the whole sheet, not from the selected cells.
                        if (sh.FilterMode)
                            SelectionFiltered = true;
                        else
                            SelectionFiltered = false;
                    }
                }
                else // selection is not a range
                {
                    // Only this flag changes for shapes, charts and other non-range selections.
                    SelectionIsNotRange = true;
                }
            }
            finally
            {
                // Every COM object taken here is released in finally, whether or not an exception
                // escapes. Exceptions other than the caught Intersect one still reach the caller.
                if (o != null)
                {
                    Marshal.ReleaseComObject(o);
                }

                o = null;

                if (sh != null)
                {
                    Marshal.ReleaseComObject(sh);
                }

                sh = null;

                if (used != null)
                {
                    Marshal.ReleaseComObject(used);
                }

                used = null;

                if (cur != null)
                {
                    Marshal.ReleaseComObject(cur);
                }

                cur = null;
            }
        }

        /// <summary>
        /// Finds the bounding box of non-empty cells with four wildcard Find calls: by rows forward
        /// for the top row, by columns forward for the left column, by rows backward for the bottom
        /// row and by columns backward for the right column. Example: with data only in C2 and E7,
        /// it returns C2:E7. It returns null when any search finds nothing, as on an empty sheet.
        /// </summary>
        private Microsoft.Office.Interop.Excel.Range GetUsedRange(Microsoft.Office.Interop.Excel.Worksheet aSheet)
        {
            Microsoft.Office.Interop.Excel.Range allCells = null;
            Microsoft.Office.Interop.Excel.Range topLeft = null;
            Microsoft.Office.Interop.Excel.Range topRight = null;
            Microsoft.Office.Interop.Excel.Range bottomLeft = null;
            Microsoft.Office.Interop.Excel.Range bottomRight = null;
            Microsoft.Office.Interop.Excel.Range range = null;
            Microsoft.Office.Interop.Excel.Range range2 = null;
            try
            {
                // All searches run over the sheet's full Cells range.
                allCells = aSheet.Cells as Microsoft.Office.Interop.Excel.Range;
                if (allCells != null)
                {
                    // note: if you don't specify the named arguments, the Find fails and
                    // returns null, though the Find dialog funcions from the UI with
                    // default arguments. odd, but true.
                    topLeft = allCells.Find(
                        What: "*",
                        After: Type.Missing,
                        LookIn: Type.Missing,
                        LookAt: Type.Missing,
                        SearchOrder: Microsoft.Office.Interop.Excel.XlSearchOrder.xlByRows,
                        SearchDirection: Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext,
                        MatchCase: false,
                        MatchByte: false,
                        SearchFormat: Type.Missing) as Microsoft.Office.Interop.Excel.Range;

                    // This search supplies the column of the first cell found column by column,
                    // which becomes the left edge of the result.
                    topRight = allCells.Find(
                        What: "*",
                        After: Type.Missing,
                        LookIn: Type.Missing,
                        LookAt: Type.Missing,
                        SearchOrder: Microsoft.Office.Interop.Excel.XlSearchOrder.xlByColumns,
                        SearchDirection: Microsoft.Office.Interop.Excel.XlSearchDirection.xlNext,
                        MatchCase: false,
                        MatchByte: false,
                        SearchFormat: Type.Missing) as Microsoft.Office.Interop.Excel.Range;

                    // A backward search wraps from the start to the last filled row.
                    bottomLeft = allCells.Find(
                        What: "*",
                        After: Type.Missing,
                        LookIn: Type.Missing,
                        LookAt: Type.Missing,
                        SearchOrder: Microsoft.Office.Interop.Excel.XlSearchOrder.xlByRows,
                        SearchDirection: Microsoft.Office.Interop.Excel.XlSearchDirection.xlPrevious,
                        MatchCase: false,
                        MatchByte: false,
                        SearchFormat: Type.Missing) as Microsoft.Office.Interop.Excel.Range;

                    // The backward column search supplies the right edge.
                    bottomRight = allCells.Find(
                        What: "*",
                        After: Type.Missing,
                        LookIn: Type.Missing,
                        LookAt: Type.Missing,
                        SearchOrder: Microsoft.Office.Interop.Excel.XlSearchOrder.xlByColumns,
                        SearchDirection: Microsoft.Office.Interop.Excel.XlSearchDirection.xlPrevious,
                        MatchCase: false,
                        MatchByte: false,
                        SearchFormat: Type.Missing) as Microsoft.Office.Interop.Excel.Range;

                    // All four hits are needed. If any is null, the method falls through to return
                    // null.
                    if (topLeft != null
                        && topRight != null
                        && bottomLeft != null
                        && bottomRight != null)
                    {
                        // The corner cells combine the row of one hit with the column of another,
                        // so they may be empty cells.
                        range = allCells[topLeft.Row, topRight.Column] as Microsoft.Office.Interop.Excel.Range;
                        range2 = allCells[bottomLeft.Row, bottomRight.Column] as Microsoft.Office.Interop.Excel.Range;
                        // The returned range is not released here and belongs to the caller. The
                        // corner cells used to build it are released in finally.
                        return aSheet.get_Range(range, range2);
                    }
                }
            }
            finally
            {
                if (allCells != null)
                {
                    Marshal.ReleaseComObject(allCells);
                }

                allCells = null;

                if (topLeft != null)
                {
                    Marshal.ReleaseComObject(topLeft);
                }

                topLeft = null;

                if (topRight != null)
                {
                    Marshal.ReleaseComObject(topRight);
                }

                topRight = null;

                if (bottomLeft != null)
                {
                    Marshal.ReleaseComObject(bottomLeft);
                }

                bottomLeft = null;

                if (bottomRight != null)
                {
                    Marshal.ReleaseComObject(bottomRight);
                }

                bottomRight = null;

                if (range != null)
                {
                    Marshal.ReleaseComObject(range);
                }

                range = null;

                if (range2 != null)
                {
                    Marshal.ReleaseComObject(range2);
                }

                range2 = null;
            }

            // Reached when the sheet has no Cells range or a Find call returned nothing.
            return null;
        }

        /// <summary>
        /// Tests whether a range contains any formula. A single cell is read through HasFormula,
        /// where DBNull or true counts as a formula. A larger range uses SpecialCells for formulas
        /// of any result type: a non-null result means yes, and any exception means no. Example:
        /// A1:B2 with =A1*2 in B2 returns true.
        /// </summary>
        private bool hasFormulaCells(Microsoft.Office.Interop.Excel.Range aRange)
        {
            object v;
            if (adxRangeUtils.IsSingleCellRange(aRange))
            {
                v = (object)aRange.HasFormula;
                if (v != null)
                {
                    // Null counts as no formula, DBNull counts as one, and any other value is
                    // converted to bool.
                    if (v == DBNull.Value || Convert.ToBoolean(v))
                        return true;
                }

                return false;
            }
            else
            {
                // EnableEvents is saved, switched off for the lookup and restored in finally, so
                // the earlier setting survives an exception too.
                Boolean enEv = adxExcelUtils.Application.excelApp.EnableEvents;
                Microsoft.Office.Interop.Excel.Range fr = null;
                try
                {
                    adxExcelUtils.Application.excelApp.EnableEvents = false;
                    // The four value kinds are combined so that formulas returning numbers, text,
                    // logicals or errors are all found.
                    fr = adxRangeUtils.SpecialCells(aRange, Microsoft.Office.Interop.Excel.XlCellType.xlCellTypeFormulas, Microsoft.Office.Interop.Excel.XlSpecialCellsValue.xlNumbers | Microsoft.Office.Interop.Excel.XlSpecialCellsValue.xlTextValues | Microsoft.Office.Interop.Excel.XlSpecialCellsValue.xlLogical | Microsoft.Office.Interop.Excel.XlSpecialCellsValue.xlErrors);
                    if (fr != null)
                        return true;
                    return false;
                }
                catch
                {
                    // Every exception from the lookup is read as having no formula cells.
                    return false;
                }
                finally
                {
                    if (fr != null)
                    {
                        Marshal.ReleaseComObject(fr);
                    }

                    fr = null;
                    adxExcelUtils.Application.excelApp.EnableEvents = enEv;
                }
            }
        }

        /// <summary>
        /// Uses COUNTA on the range: any count above zero means not empty. Example: one text cell
        /// gives 1, so the result is false. COUNTA also counts formulas that return empty text, so
        /// such a range does not count as empty.
        /// </summary>
        private bool isEmptyValuesRange(Microsoft.Office.Interop.Excel.Range aRange)
        {
            Microsoft.Office.Interop.Excel.WorksheetFunction wf = null;
            try
            {
                wf = adxExcelUtils.Application.excelApp.WorksheetFunction;
                if (wf.CountA(aRange) > 0d)
                {
                    return false;
                }

                return true;
            }
            finally
            {
                if (wf != null)
                {
                    // The WorksheetFunction object is released even when CountA throws.
                    Marshal.ReleaseComObject(wf);
                }

                wf = null;
            }
        }

        /// <summary>
        /// Runs the license check with a new thread-info object and sets trialFormShown. With
        /// onceShow true, a second call does nothing; with false, the check runs every time and
        /// still sets the flag.
        /// </summary>
        private void ShowTrialForm(bool onceShow)
        {
            if (onceShow)
            {
                if (this.trialFormShown) return;
            }

            using (var tmpThreadInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
            {
                var licChk = new AdxThreadInfoCheck(IsCollection);
                licChk.Execute(tmpThreadInfo);
                this.trialFormShown = true;
            }
        }

        /// <summary>
        /// Builds the own-tab layout. It may shorten the tab caption, then creates nine groups in
        /// display order, each with caption, screen tip, Id and, for all but the first, a glyph,
        /// and passes each to GetRibbonGroup. The Ids set here must match the case labels in
        /// GetRibbonGroup, or the group stays empty.
        /// </summary>
        public void GetRibbonTab(ADXRibbonTab tab)
        {
            // A short caption is used when the DPI check for the host's native window calls for
            // short tab names.
            if (DPIUtils.IsShortRibbonTabNames(module.NativeWindowHandle))
            {
                tab.Caption = ObroVik.AddIns.Templates.Localization.ui.RibbonTabSingleNameShort;
            }

            // Each group is added to tab.Controls before its properties are set and before
            // GetRibbonGroup fills it.
            ribbonGroup1 = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup1);
            ribbonGroup1.Shared = false;
            ribbonGroup1.ImageTransparentColor = Color.Transparent;
            ribbonGroup1.Ribbons = (ADXRibbons)524288L;
            ribbonGroup1.Caption = xlQuickTools.Localization.ui.rgColumnAssistant;
            ribbonGroup1.ScreenTip = xlQuickTools.Localization.ui.rgColumnAssistant;
            ribbonGroup1.Id = "TabIxnenexQuickTools_GroupColumns";
            // The Id must be set before this call, because GetRibbonGroup chooses its contents by
            // Id.
            GetRibbonGroup(ribbonGroup1);

            ribbonGroup2 = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup2);
            ribbonGroup2.Shared = false;
            ribbonGroup2.ImageTransparentColor = Color.Transparent;
            ribbonGroup2.Ribbons = (ADXRibbons)524288L;
            ribbonGroup2.Caption = xlQuickTools.Localization.ui.rgFilterBySelectedValues;
            ribbonGroup2.ScreenTip = xlQuickTools.Localization.ui.rgFilterBySelectedValues;
            ribbonGroup2.Id = "TabIxnenexQuickTools_GroupFilterby";
            ribbonGroup2.Glyph = AddinImages.filter_by_group;
            GetRibbonGroup(ribbonGroup2);

            ribbonGroup3 = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup3);
            ribbonGroup3.Shared = false;
            ribbonGroup3.ImageTransparentColor = Color.Transparent;
            ribbonGroup3.Ribbons = (ADXRibbons)524288L;
            ribbonGroup3.Caption = xlQuickTools.Localization.ui.rgDeleteBlank;
            ribbonGroup3.ScreenTip = xlQuickTools.Localization.ui.rgDeleteBlank;
            ribbonGroup3.Id = "TabIxnenexQuickTools_GroupClean";
            ribbonGroup3.Glyph = AddinImages.clean_group;
            GetRibbonGroup(ribbonGroup3);

            ribbonGroup4 = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup4);
            ribbonGroup4.Shared = false;
            ribbonGroup4.ImageTransparentColor = Color.Transparent;
            ribbonGroup4.Ribbons = (ADXRibbons)524288L;
            ribbonGroup4.Caption = xlQuickTools.Localization.ui.rgRangeOperations;
            ribbonGroup4.ScreenTip = xlQuickTools.Localization.ui.rgRangeOperations;
            ribbonGroup4.Id = "TabIxnenexQuickTools_GroupCalculate";
            ribbonGroup4.Glyph = AddinImages.calculate_group;
            GetRibbonGroup(ribbonGroup4);

            ribbonGroup5 = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup5);
            ribbonGroup5.Shared = false;
            ribbonGroup5.ImageTransparentColor = Color.Transparent;
            ribbonGroup5.Ribbons = (ADXRibbons)524288L;
            ribbonGroup5.Caption = xlQuickTools.Localization.ui.rgSelectionToClipboard;
            ribbonGroup5.ScreenTip = xlQuickTools.Localization.ui.rgSelectionToClipboard;
            ribbonGroup5.Id = "TabIxnenexQuickTools_GroupCopyAddress";
            ribbonGroup5.Glyph = AddinImages.copy_address_group;
            GetRibbonGroup(ribbonGroup5);

            ribbonGroup6 = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup6);
            ribbonGroup6.Shared = false;
            ribbonGroup6.ImageTransparentColor = Color.Transparent;
            ribbonGroup6.Ribbons = (ADXRibbons)524288L;
            ribbonGroup6.Caption = xlQuickTools.Localization.ui.rgFormulaToValue;
            ribbonGroup6.ScreenTip = xlQuickTools.Localization.ui.rgFormulaToValue;
            ribbonGroup6.Id = "TabIxnenexQuickTools_GroupConvertFormulas";
            ribbonGroup6.Glyph = AddinImages.convert_formulas_group;
            GetRibbonGroup(ribbonGroup6);

            ribbonGroup7 = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup7);
            ribbonGroup7.Shared = false;
            ribbonGroup7.ImageTransparentColor = Color.Transparent;
            ribbonGroup7.Ribbons = (ADXRibbons)524288L;
            ribbonGroup7.Caption = xlQuickTools.Localization.ui.rgTheSameSelection;
            ribbonGroup7.ScreenTip = xlQuickTools.Localization.ui.rgTheSameSelection;
            ribbonGroup7.Id = "TabIxnenexQuickTools_GroupManage";
            ribbonGroup7.Glyph = AddinImages.manage_group;
            GetRibbonGroup(ribbonGroup7);

            ribbonGroup9 = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup9);
            ribbonGroup9.Shared = false;
            ribbonGroup9.ImageTransparentColor = Color.Transparent;
            ribbonGroup9.Ribbons = (ADXRibbons)524288L;
            ribbonGroup9.Caption = xlQuickTools.Localization.ui.rgPictureComments;
            ribbonGroup9.ScreenTip = xlQuickTools.Localization.ui.rgPictureComments;
            ribbonGroup9.Id = "TabIxnenexQuickTools_GroupComment";
            ribbonGroup9.Glyph = AddinImages.comment_group;
            GetRibbonGroup(ribbonGroup9);

            ribbonGroup10 = new ADXRibbonGroup(tab.Container);
            tab.Controls.Add(ribbonGroup10);
            ribbonGroup10.Shared = false;
            ribbonGroup10.ImageTransparentColor = Color.Transparent;
            ribbonGroup10.Ribbons = (ADXRibbons)524288L;
            ribbonGroup10.Caption = xlQuickTools.Localization.ui.rgAbout;
            ribbonGroup10.ScreenTip = xlQuickTools.Localization.ui.rgAbout;
            ribbonGroup10.Id = "TabIxnenexQuickTools_GroupAbout";
            ribbonGroup10.Glyph = AddinImages.tools_group;
            GetRibbonGroup(ribbonGroup10);
        }

        /// <summary>
        /// Fills a tab group with controls according to group.Id. Each case creates controls from
        /// the module container, adds them, sets text and tips, attaches the click or change
        /// handlers and sets its groupCreated flag. After every call with a non-null group,
        /// ribbonCreated is recomputed. Once all eight tracked groups exist, further calls do
        /// nothing.
        /// </summary>
        public void GetRibbonGroup(ADXRibbonGroup group)
        {
            if (!ribbonCreated)
            {
                if (group != null)
                {
                    // An Id that matches no case adds nothing and leaves every flag unchanged.
                    switch (group.Id)
                    {
                        // A single large column assistant button; this case sets no flag.
                        case "TabIxnenexQuickTools_GroupColumns":
                            rbColumnAssistant = new ADXRibbonButton(module.GetContainer());
                            group.Controls.Add(rbColumnAssistant);
                            rbColumnAssistant.Caption = xlQuickTools.Localization.ui.rbColumnAssistant;
                            rbColumnAssistant.Id = "TabIxnenexQuickTools_GroupColumns_ButtonColumnManager";
                            rbColumnAssistant.Size = ADXRibbonXControlSize.ControlSizeLarge;
                            rbColumnAssistant.ScreenTip = xlQuickTools.Localization.ui.rbColumnAssistantScreenTip;
                            rbColumnAssistant.SuperTip = xlQuickTools.Localization.ui.rbColumnAssistantSuperTip;
                            rbColumnAssistant.ImageTransparentColor = Color.Transparent;
                            rbColumnAssistant.Ribbons = (ADXRibbons)524288L;
                            // Every button click goes to onRibbonButton_Click, which tells
                            // controls apart by reference.
                            rbColumnAssistant.OnClick += onRibbonButton_Click;
                            rbColumnAssistant.Glyph = AddinImages.column_manager_all_16_64;
                            rbColumnAssistant.KeyTip = "PLA";
                            break;
                        // Apply and clear buttons for filtering by the selected values. getIcon
                        // and doClick give both the same icon and product name.
                        case "TabIxnenexQuickTools_GroupFilterby":
                            rbAdd = new ADXRibbonButton(module.GetContainer());
                            group.Controls.Add(rbAdd);
                            rbAdd.Caption = xlQuickTools.Localization.ui.rbAdd;
                            rbAdd.Id = "TabIxnenexQuickTools_GroupFilterby_ButtonApply";
                            rbAdd.Size = ADXRibbonXControlSize.ControlSizeLarge;
                            rbAdd.ScreenTip = xlQuickTools.Localization.ui.rbAddScreenTip;
                            rbAdd.SuperTip = xlQuickTools.Localization.ui.rbAddSuperTip;
                            rbAdd.ImageTransparentColor = Color.Transparent;
                            rbAdd.Ribbons = (ADXRibbons)524288L;
                            rbAdd.OnClick += onRibbonButton_Click;
                            rbAdd.Glyph = AddinImages.apply_all_16_64;
                            rbAdd.KeyTip = "APL";
                            rbClearAll = new ADXRibbonButton(module.GetContainer());
                            group.Controls.Add(rbClearAll);
                            rbClearAll.Caption = xlQuickTools.Localization.ui.rbClearAll;
                            rbClearAll.Id = "TabIxnenexQuickTools_GroupFilterby_ButtonClear";
                            rbClearAll.Size = ADXRibbonXControlSize.ControlSizeLarge;
                            rbClearAll.ScreenTip = xlQuickTools.Localization.ui.rbClearAllScreenTip;
                            rbClearAll.SuperTip = xlQuickTools.Localization.ui.rbClearAllSuperTip;
                            rbClearAll.ImageTransparentColor = Color.Transparent;
                            rbClearAll.Ribbons = (ADXRibbons)524288L;
                            rbClearAll.OnClick += onRibbonButton_Click;
                            rbClearAll.Glyph = AddinImages.clear_all_16_64;
                            rbClearAll.KeyTip = "CLR";
                            groupCreated2 = true;
                            break;
                        // Three regular-size buttons for blank rows, blank columns and empty
                        // sheets, each with its own key tip.
                        case "TabIxnenexQuickTools_GroupClean":
                            rbDeleteBlankRows = new ADXRibbonButton(module.GetContainer());
                            group.Controls.Add(rbDeleteBlankRows);
                            rbDeleteBlankRows.Caption = xlQuickTools.Localization.ui.rbDeleteBlankRows;
                            rbDeleteBlankRows.Id = "TabIxnenexQuickTools_GroupClean_ButtonEmptyRows";
                            rbDeleteBlankRows.ScreenTip = xlQuickTools.Localization.ui.rbDeleteBlankRowsScreenTip;
                            rbDeleteBlankRows.SuperTip = xlQuickTools.Localization.ui.rbDeleteBlankRowsSuperTip;
                            rbDeleteBlankRows.ImageTransparentColor = Color.Transparent;
                            rbDeleteBlankRows.Ribbons = (ADXRibbons)524288L;
                            rbDeleteBlankRows.OnClick += onRibbonButton_Click;
                            rbDeleteBlankRows.Glyph = AddinImages.empty_rows;
                            rbDeleteBlankRows.KeyTip = "EMR";
                            rbDeleteBlankColumns = new ADXRibbonButton(module.GetContainer());
                            group.Controls.Add(rbDeleteBlankColumns);
                            rbDeleteBlankColumns.Caption = xlQuickTools.Localization.ui.rbDeleteBlankColumns;
                            rbDeleteBlankColumns.Id = "TabIxnenexQuickTools_GroupClean_ButtonEmptyColumns";
                            rbDeleteBlankColumns.ScreenTip = xlQuickTools.Localization.ui.rbDeleteBlankColumnsScreenTip;
                            rbDeleteBlankColumns.SuperTip = xlQuickTools.Localization.ui.rbDeleteBlankColumnsSuperTip;
                            rbDeleteBlankColumns.ImageTransparentColor = Color.Transparent;
                            rbDeleteBlankColumns.Ribbons = (ADXRibbons)524288L;
                            rbDeleteBlankColumns.OnClick += onRibbonButton_Click;
                            rbDeleteBlankColumns.Glyph = AddinImages.empty_columns;
                            rbDeleteBlankColumns.KeyTip = "EMC";
                            rbDeleteEmptySheets = new ADXRibbonButton(module.GetContainer());
                            group.Controls.Add(rbDeleteEmptySheets);
                            rbDeleteEmptySheets.Caption = xlQuickTools.Localization.ui.rbDeleteEmptySheets;
                            rbDeleteEmptySheets.Id = "TabIxnenexQuickTools_GroupClean_ButtonEmptySheets";
                            rbDeleteEmptySheets.ScreenTip = xlQuickTools.Localization.ui.rbDeleteEmptySheetsScreenTip;
                            rbDeleteEmptySheets.SuperTip = xlQuickTools.Localization.ui.rbDeleteEmptySheetsSuperTip;
                            rbDeleteEmptySheets.ImageTransparentColor = Color.Transparent;
                            rbDeleteEmptySheets.Ribbons = (ADXRibbons)524288L;
                            rbDeleteEmptySheets.OnClick += onRibbonButton_Click;
                            rbDeleteEmptySheets.Glyph = AddinImages.empty_sheets;
                            rbDeleteEmptySheets.KeyTip = "EMS";
                            groupCreated3 = true;
                            break;
                        // The items and the drop-down are created before the box that holds them.
                        // The drop-down and edit box join the group only through ribbonBox1.
                        case "TabIxnenexQuickTools_GroupCalculate":
                            rbOperationItem1 = new ADXRibbonItem(module.GetContainer());
                            rbOperationItem1.Caption = "+";
                            rbOperationItem1.Id = "adxRibbonItem_09d81329ef254e32bdca12f16f550c13";
                            rbOperationItem1.ImageTransparentColor = Color.Transparent;
                            rbOperationItem1.ScreenTip = xlQuickTools.Localization.ui.ribbonItem1ScreenTip;
                            rbOperationItem2 = new ADXRibbonItem(module.GetContainer());
                            rbOperationItem2.Caption = "-";
                            rbOperationItem2.Id = "adxRibbonItem_306585ba20624d20a9598723b90ca0ad";
                            rbOperationItem2.ImageTransparentColor = Color.Transparent;
                            rbOperationItem2.ScreenTip = xlQuickTools.Localization.ui.ribbonItem2ScreenTip;
                            rbOperationItem3 = new ADXRibbonItem(module.GetContainer());
                            rbOperationItem3.Caption = "*";
                            rbOperationItem3.Id = "adxRibbonItem_bcb11e79a64647adb1f6f18feceefd92";
                            rbOperationItem3.ImageTransparentColor = Color.Transparent;
                            rbOperationItem3.ScreenTip = xlQuickTools.Localization.ui.ribbonItem3ScreenTip;
                            rbOperationItem4 = new ADXRibbonItem(module.GetContainer());
                            rbOperationItem4.Caption = "/";
                            rbOperationItem4.Id = "adxRibbonItem_511b359482b64908bdc78b1420b42d9e";
                            rbOperationItem4.ImageTransparentColor = Color.Transparent;
                            rbOperationItem4.ScreenTip = xlQuickTools.Localization.ui.ribbonItem4ScreenTip;
                            rbOperationItem5 = new ADXRibbonItem(module.GetContainer());
                            rbOperationItem5.Caption = "%";
                            rbOperationItem5.Id = "adxRibbonItem_0d765672b02c4c0ba314ce3a8bebd79a";
                            rbOperationItem5.ImageTransparentColor = Color.Transparent;
                            rbOperationItem5.ScreenTip = xlQuickTools.Localization.ui.ribbonItem5ScreenTip;
                            rbOperationItem6 = new ADXRibbonItem(module.GetContainer());
                            rbOperationItem6.Caption = "+%";
                            rbOperationItem6.Id = "adxRibbonItem_8ae6a175cbad480fa2994ef20996455d";
                            rbOperationItem6.ImageTransparentColor = Color.Transparent;
                            rbOperationItem6.ScreenTip = xlQuickTools.Localization.ui.ribbonItem6ScreenTip;
                            rbOperationItem7 = new ADXRibbonItem(module.GetContainer());
                            rbOperationItem7.Caption = "-%";
                            rbOperationItem7.Id = "adxRibbonItem_2297b043eed74b4aa4c4d2ea3e5b1016";
                            rbOperationItem7.ImageTransparentColor = Color.Transparent;
                            rbOperationItem7.ScreenTip = xlQuickTools.Localization.ui.ribbonItem7ScreenTip;
                            rdOperation = new ADXRibbonDropDown(module.GetContainer());
                            rdOperation.Caption = xlQuickTools.Localization.ui.rdOperation;
                            rdOperation.Id = "TabIxnenexQuickTools_GroupCalculate_DropDowOperation";
                            rdOperation.ImageTransparentColor = Color.Transparent;
                            // The order of adding fixes the index reported by
                            // onRibbonControl_Action: + is 0, - is 1, * is 2, / is 3, % is 4, +%
                            // is 5 and -% is 6.
                            rdOperation.Items.Add(rbOperationItem1);
                            rdOperation.Items.Add(rbOperationItem2);
                            rdOperation.Items.Add(rbOperationItem3);
                            rdOperation.Items.Add(rbOperationItem4);
                            rdOperation.Items.Add(rbOperationItem5);
                            rdOperation.Items.Add(rbOperationItem6);
                            rdOperation.Items.Add(rbOperationItem7);
                            rdOperation.Ribbons = (ADXRibbons)524288L;
                            rdOperation.ScreenTip = xlQuickTools.Localization.ui.rdOperationScreenTip;
                            // Starts with the first item, +, selected.
                            rdOperation.SelectedItemIndex = 0;
                            rdOperation.ShowCaption = false;
                            // SizeString sets the control width from sample text; it is not the
                            // control's content.
                            rdOperation.SizeString = "12";
                            rdOperation.SuperTip = xlQuickTools.Localization.ui.rdOperationSuperTip;
                            rdOperation.OnAction += onRibbonControl_Action;
                            rdOperation.PropertyChanging += onRibbonControl_PropertyChanging;
                            rdOperation.KeyTip = "OPR";
                            reValue = new ADXRibbonEditBox(module.GetContainer());
                            reValue.Caption = xlQuickTools.Localization.ui.reValue;
                            reValue.Id = "TabIxnenexQuickTools_GroupCalculate_EditBoxValue";
                            reValue.ImageTransparentColor = Color.Transparent;
                            // Input is limited to eight characters and starts as 0. Edits go to
                            // onRibbonControl_Change.
                            reValue.MaxLength = 8;
                            reValue.Ribbons = (ADXRibbons)524288L;
                            reValue.ScreenTip = xlQuickTools.Localization.ui.reValueScreenTip;
                            reValue.ShowCaption = false;
                            reValue.SizeString = "1234567890";
                            reValue.SuperTip = xlQuickTools.Localization.ui.reValueSuperTip;
                            reValue.Text = "0";
                            reValue.OnChange += onRibbonControl_Change;
                            reValue.PropertyChanging += onRibbonControl_PropertyChanging;
                            reValue.KeyTip = "VLE";
                            // The box places the drop-down and the edit box together inside the
                            // group, ahead of the apply button.
                            ribbonBox1 = new ADXRibbonBox(module.GetContainer());
                            group.Controls.Add(ribbonBox1);
                            ribbonBox1.Controls.Add(rdOperation);
                            ribbonBox1.Controls.Add(reValue);
                            ribbonBox1.Id = "TabIxnenexQuickTools_GroupCalculate_BoxOperation";
                            ribbonBox1.Ribbons = (ADXRibbons)524288L;
                            rbApply = new ADXRibbonButton(module.GetContainer());
                            group.Controls.Add(rbApply);
                            rbApply.Caption = xlQuickTools.Localization.ui.rbApply;
                            rbApply.Id = "TabIxnenexQuickTools_GroupCalculate_ButtonApply";
                            rbApply.ScreenTip = xlQuickTools.Localization.ui.rbApplyScreenTip;
                            rbApply.SuperTip = xlQuickTools.Localization.ui.rbApplySuperTip;
                            rbApply.ImageTransparentColor = Color.Transparent;
                            rbApply.Ribbons = (ADXRibbons)524288L;
                            rbApply.OnClick += onRibbonButton_Click;
                            rbApply.Glyph = AddinImages.calculate;
                            rbApply.KeyTip = "NLM";
                            // The recent-value entries get fixed captions here. A click on any of
                            // them goes through the common click handler and gets the calculate
                            // icon and name from getIcon and doClick.
                            rbRecentlyUsed1 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed1.Caption = "2";
                            rbRecentlyUsed1.Id = "adxRibbonButton_90ef06c620854f6bb26acf2808d2a162";
                            rbRecentlyUsed1.Glyph = AddinImages.calculate;
                            rbRecentlyUsed1.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed1.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed1.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed2 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed2.Caption = "/23";
                            rbRecentlyUsed2.Id = "adxRibbonButton_a3c3e10bb0a2410c8807299267e12f7e";
                            rbRecentlyUsed2.Glyph = AddinImages.calculate;
                            rbRecentlyUsed2.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed2.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed2.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed3 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed3.Caption = "%50";
                            rbRecentlyUsed3.Id = "adxRibbonButton_155ecaa38d2a47278f2aba26436e39fa";
                            rbRecentlyUsed3.Glyph = AddinImages.calculate;
                            rbRecentlyUsed3.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed3.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed3.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed4 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed4.Caption = "%20";
                            rbRecentlyUsed4.Id = "adxRibbonButton_ee7e148458684ae38127df44454bb107";
                            rbRecentlyUsed4.Glyph = AddinImages.calculate;
                            rbRecentlyUsed4.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed4.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed4.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed5 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed5.Caption = "-300";
                            rbRecentlyUsed5.Id = "adxRibbonButton_54f35ea60123418c9bcfc3049f5215bd";
                            rbRecentlyUsed5.Glyph = AddinImages.calculate;
                            rbRecentlyUsed5.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed5.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed5.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed6 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed6.Caption = "+25";
                            rbRecentlyUsed6.Id = "adxRibbonButton_b650a18929c8419fabc7f0acd0f0f3a3";
                            rbRecentlyUsed6.Glyph = AddinImages.calculate;
                            rbRecentlyUsed6.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed6.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed6.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed7 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed7.Caption = "-70";
                            rbRecentlyUsed7.Id = "adxRibbonButton_b0b07c2f76e1408b8a4c3ef944a999cd";
                            rbRecentlyUsed7.Glyph = AddinImages.calculate;
                            rbRecentlyUsed7.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed7.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed7.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed8 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed8.Caption = "%15";
                            rbRecentlyUsed8.Id = "adxRibbonButton_b3448f953f524d478578cb5e1ce9fdb6";
                            rbRecentlyUsed8.Glyph = AddinImages.calculate;
                            rbRecentlyUsed8.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed8.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed8.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed9 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed9.Caption = "+%5";
                            rbRecentlyUsed9.Id = "adxRibbonButton_7539258c90b249d3b5d554575ff5f3f6";
                            rbRecentlyUsed9.Glyph = AddinImages.calculate;
                            rbRecentlyUsed9.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed9.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed9.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed10 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed10.Caption = "-%5";
                            rbRecentlyUsed10.Id = "adxRibbonButton_f3d7a86d5c594250992eac66ecd515e4";
                            rbRecentlyUsed10.Glyph = AddinImages.calculate;
                            rbRecentlyUsed10.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed10.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed10.OnClick += onRibbonButton_Click;
                            // The menu joins the group first, then takes the ten entries in order.
                            rmRecentlyUsed = new ADXRibbonMenu(module.GetContainer());
                            group.Controls.Add(rmRecentlyUsed);
                            rmRecentlyUsed.Caption = xlQuickTools.Localization.ui.rmRecentlyUsed;
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed1);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed2);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed3);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed4);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed5);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed6);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed7);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed8);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed9);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed10);
                            rmRecentlyUsed.Id = "TabIxnenexQuickTools_GroupCalculate_MenuApplyRecent";
                            rmRecentlyUsed.Glyph = AddinImages.apply_recent;
                            rmRecentlyUsed.ImageTransparentColor = Color.Transparent;
                            rmRecentlyUsed.Ribbons = (ADXRibbons)524288L;
                            rmRecentlyUsed.ScreenTip = xlQuickTools.Localization.ui.rmRecentlyUsedScreenTip;
                            rmRecentlyUsed.SuperTip = xlQuickTools.Localization.ui.rmRecentlyUsedSuperTip;
                            rmRecentlyUsed.PropertyChanging += onRibbonControl_PropertyChanging;
                            rmRecentlyUsed.KeyTip = "APR";
                            groupCreated4 = true;
                            break;
                        // The check boxes join the group directly, while rbCopy is placed inside
                        // ribbonBox2. Check-box clicks go through onRibbonButton_Click but skip
                        // the license and start checks in doClick.
                        case "TabIxnenexQuickTools_GroupCopyAddress":
                            rcbFullPath = new ADXRibbonCheckBox(module.GetContainer());
                            group.Controls.Add(rcbFullPath);
                            rcbFullPath.Caption = xlQuickTools.Localization.ui.rcbFullPath;
                            rcbFullPath.Id = "TabIxnenexQuickTools_GroupCopyAddress_CheckBoxExternalReference";
                            rcbFullPath.Ribbons = (ADXRibbons)524288L;
                            rcbFullPath.ScreenTip = xlQuickTools.Localization.ui.rcbFullPathScreenTip;
                            rcbFullPath.SuperTip = xlQuickTools.Localization.ui.rcbFullPathSuperTip;
                            rcbFullPath.OnClick += onRibbonButton_Click;
                            rcbRelativeReference = new ADXRibbonCheckBox(module.GetContainer());
                            group.Controls.Add(rcbRelativeReference);
                            rcbRelativeReference.Caption = xlQuickTools.Localization.ui.rcbRelativeReference;
                            rcbRelativeReference.Id = "TabIxnenexQuickTools_GroupCopyAddress_CheckBoxAbsoluteReference";
                            rcbRelativeReference.Ribbons = (ADXRibbons)524288L;
                            rcbRelativeReference.ScreenTip = xlQuickTools.Localization.ui.rcbRelativeReferenceScreenTip;
                            rcbRelativeReference.SuperTip = xlQuickTools.Localization.ui.rcbRelativeReferenceSuperTip;
                            rcbRelativeReference.OnClick += onRibbonButton_Click;
                            rbCopy = new ADXRibbonButton(module.GetContainer());
                            rbCopy.Caption = xlQuickTools.Localization.ui.rbCopy;
                            rbCopy.Id = "TabIxnenexQuickTools_GroupCopyAddress_ButtonAddresstoClipboard";
                            rbCopy.ScreenTip = xlQuickTools.Localization.ui.rbCopyScreenTip;
                            rbCopy.SuperTip = xlQuickTools.Localization.ui.rbCopySuperTip;
                            rbCopy.ImageTransparentColor = Color.Transparent;
                            rbCopy.Ribbons = (ADXRibbons)524288L;
                            rbCopy.OnClick += onRibbonButton_Click;
                            rbCopy.Glyph = AddinImages.address_to_clipboard;
                            ribbonBox2 = new ADXRibbonBox(module.GetContainer());
                            group.Controls.Add(ribbonBox2);
                            ribbonBox2.Controls.Add(rbCopy);
                            ribbonBox2.Id = "TabIxnenexQuickTools_GroupCopyAddress_BoxAddresstoClipboard";
                            ribbonBox2.Ribbons = (ADXRibbons)524288L;
                            groupCreated5 = true;
                            break;
                        // Three large buttons for converting formulas to values, to relative
                        // references and to absolute references.
                        case "TabIxnenexQuickTools_GroupConvertFormulas":
                            rbConvertToValue = new ADXRibbonButton(module.GetContainer());
                            group.Controls.Add(rbConvertToValue);
                            rbConvertToValue.Caption = xlQuickTools.Localization.ui.rbConvertToValue;
                            rbConvertToValue.Id = "TabIxnenexQuickTools_GroupConvertFormulas_ButtonToValue";
                            rbConvertToValue.Size = ADXRibbonXControlSize.ControlSizeLarge;
                            rbConvertToValue.ScreenTip = xlQuickTools.Localization.ui.rbConvertToValueScreenTip;
                            rbConvertToValue.SuperTip = xlQuickTools.Localization.ui.rbConvertToValueSuperTip;
                            rbConvertToValue.ImageTransparentColor = Color.Transparent;
                            rbConvertToValue.Ribbons = (ADXRibbons)524288L;
                            rbConvertToValue.OnClick += onRibbonButton_Click;
                            rbConvertToValue.Glyph = AddinImages.to_value_all_16_64;
                            rbAllToRelative = new ADXRibbonButton(module.GetContainer());
                            group.Controls.Add(rbAllToRelative);
                            rbAllToRelative.Caption = xlQuickTools.Localization.ui.rbAllToRelative;
                            rbAllToRelative.Id = "TabIxnenexQuickTools_GroupConvertFormulas_ButtonToRelative";
                            rbAllToRelative.Size = ADXRibbonXControlSize.ControlSizeLarge;
                            rbAllToRelative.ScreenTip = xlQuickTools.Localization.ui.rbAllToRelativeScreenTip;
                            rbAllToRelative.SuperTip = xlQuickTools.Localization.ui.rbAllToRelativeSuperTip;
                            rbAllToRelative.ImageTransparentColor = Color.Transparent;
                            rbAllToRelative.Ribbons = (ADXRibbons)524288L;
                            rbAllToRelative.OnClick += onRibbonButton_Click;
                            rbAllToRelative.Glyph = AddinImages.to_relative_all_16_64;
                            rbAllToAbsolute = new ADXRibbonButton(module.GetContainer());
                            group.Controls.Add(rbAllToAbsolute);
                            rbAllToAbsolute.Caption = xlQuickTools.Localization.ui.rbAllToAbsolute;
                            rbAllToAbsolute.Id = "TabIxnenexQuickTools_GroupConvertFormulas_ButtonToAbsolute";
                            rbAllToAbsolute.Size = ADXRibbonXControlSize.ControlSizeLarge;
                            rbAllToAbsolute.ScreenTip = xlQuickTools.Localization.ui.rbAllToAbsoluteScreenTip;
                            rbAllToAbsolute.SuperTip = xlQuickTools.Localization.ui.rbAllToAbsoluteSuperTip;
                            rbAllToAbsolute.ImageTransparentColor = Color.Transparent;
                            rbAllToAbsolute.Ribbons = (ADXRibbons)524288L;
                            rbAllToAbsolute.OnClick += onRibbonButton_Click;
                            rbAllToAbsolute.Glyph = AddinImages.to_absolute_all_16_64;
                            groupCreated6 = true;
                            break;
                        // A single large toggle button for using the same selection.
                        case "TabIxnenexQuickTools_GroupManage":
                            rbUseTheSameSelection = new ADXRibbonButton(module.GetContainer());
                            group.Controls.Add(rbUseTheSameSelection);
                            rbUseTheSameSelection.Caption = xlQuickTools.Localization.ui.rbUseTheSameSelection;
                            rbUseTheSameSelection.Id = "TabIxnenexQuickTools_GroupManage_ButtonSyncSelection";
                            rbUseTheSameSelection.Size = ADXRibbonXControlSize.ControlSizeLarge;
                            rbUseTheSameSelection.ScreenTip = xlQuickTools.Localization.ui.rbUseTheSameSelectionScreenTip;
                            rbUseTheSameSelection.SuperTip = xlQuickTools.Localization.ui.rbUseTheSameSelectionSuperTip;
                            rbUseTheSameSelection.ImageTransparentColor = Color.Transparent;
                            rbUseTheSameSelection.Ribbons = (ADXRibbons)524288L;
                            // ToggleButton makes the button keep a pressed state, which
                            // onRibbonButton_Click forwards as the pressed argument.
                            rbUseTheSameSelection.ToggleButton = true;
                            rbUseTheSameSelection.OnClick += onRibbonButton_Click;
                            rbUseTheSameSelection.Glyph = AddinImages.sync_selection_all_16_64;
                            groupCreated7 = true;
                            break;
                        case "TabIxnenexQuickTools_GroupComment":
                            rbAddComment = new ADXRibbonButton(module.GetContainer());
                            group.Controls.Add(rbAddComment);
                            rbAddComment.Caption = xlQuickTools.Localization.ui.rbAddComment;
                            rbAddComment.Id = "TabIxnenexQuickTools_GroupComment_ButtonInsertPicture";
                            rbAddComment.Size = ADXRibbonXControlSize.ControlSizeLarge;
                            rbAddComment.ScreenTip = xlQuickTools.Localization.ui.rbAddCommentScreenTip;
                            rbAddComment.SuperTip = xlQuickTools.Localization.ui.rbAddCommentSuperTip;
                            rbAddComment.ImageTransparentColor = Color.Transparent;
                            rbAddComment.Ribbons = (ADXRibbons)524288L;
                            rbAddComment.OnClick += onRibbonButton_Click;
                            rbAddComment.Glyph = AddinImages.insert_picture_all_16_64;
                            // IdMso reuses the built-in shape gallery; no click handler is
                            // attached to it here.
                            ribbonGallery1 = new ADXRibbonGallery(module.GetContainer());
                            group.Controls.Add(ribbonGallery1);
                            ribbonGallery1.Caption = xlQuickTools.Localization.ui.adxRibbonGalleryShape;
                            ribbonGallery1.Id = "TabIxnenexQuickTools_GroupComment_GalleryChangeShape";
                            ribbonGallery1.IdMso = "ShapeChangeShapeGallery";
                            ribbonGallery1.ImageTransparentColor = Color.Transparent;
                            ribbonGallery1.Ribbons = (ADXRibbons)524288L;
                            ribbonGallery1.Size = ADXRibbonXControlSize.ControlSizeLarge;
                            groupCreated9 = true;
                            break;
                        // Help, about and support are always created. doClick handles them itself
                        // and exempts them from the feature checks.
                        case "TabIxnenexQuickTools_GroupAbout":
                            rbHelp = new ADXRibbonButton(module.GetContainer());
                            group.Controls.Add(rbHelp);
                            rbHelp.Caption = xlQuickTools.Localization.ui.rbHelp;
                            rbHelp.Id = "TabIxnenexQuickTools_GroupAbout_ButtonHelp";
                            rbHelp.ScreenTip = xlQuickTools.Localization.ui.rbHelpScreenTip;
                            rbHelp.SuperTip = xlQuickTools.Localization.ui.rbHelpSuperTip;
                            rbHelp.ImageTransparentColor = Color.Transparent;
                            rbHelp.Ribbons = (ADXRibbons)524288L;
                            rbHelp.OnClick += onRibbonButton_Click;
                            rbHelp.Glyph = AddinImages.help_all_16_32;
                            rbAbout = new ADXRibbonButton(module.GetContainer());
                            group.Controls.Add(rbAbout);
                            rbAbout.Caption = xlQuickTools.Localization.ui.rbAbout;
                            rbAbout.Id = "TabIxnenexQuickTools_GroupAbout_ButtonAbout";
                            rbAbout.ScreenTip = xlQuickTools.Localization.ui.rbAboutScreenTip;
                            rbAbout.SuperTip = xlQuickTools.Localization.ui.rbAboutSuperTip;
                            rbAbout.ImageTransparentColor = Color.Transparent;
                            rbAbout.Ribbons = (ADXRibbons)524288L;
                            rbAbout.OnClick += onRibbonButton_Click;
                            rbAbout.Glyph = AddinImages.about_all_16_64;
                            rbSupport = new ADXRibbonButton(module.GetContainer());
                            group.Controls.Add(rbSupport);
                            rbSupport.Caption = xlQuickTools.Localization.ui.rbSupport;
                            rbSupport.Id = "TabIxnenexQuickTools_GroupAbout_ButtonSupport";
                            rbSupport.ScreenTip = xlQuickTools.Localization.ui.rbSupportScreenTip;
                            rbSupport.SuperTip = xlQuickTools.Localization.ui.rbSupportSuperTip;
                            rbSupport.ImageTransparentColor = Color.Transparent;
                            rbSupport.Ribbons = (ADXRibbons)524288L;
                            rbSupport.OnClick += onRibbonButton_Click;
                            rbSupport.Glyph = AddinImages.support_all_16_32;
                            // The activate button is added only while ActivatedVersion is false,
                            // so on an activated copy rbActivate stays null.
                            using (var thInfo = new AdxThreadInfo(Consts.GetThreadInfoProperties()))
                            {
                                if (!thInfo.ActivatedVersion)
                                {
                                    rbActivate = new ADXRibbonButton(module.GetContainer());
                                    group.Controls.Add(rbActivate);
                                    rbActivate.Caption = xlQuickTools.Localization.ui.rbActivate;
                                    rbActivate.Id = "TabIxnenexQuickTools_GroupAbout_ButtonActivate";
                                    rbActivate.Size = ADXRibbonXControlSize.ControlSizeLarge;
                                    rbActivate.ScreenTip = xlQuickTools.Localization.ui.rbActivateScreenTip;
                                    rbActivate.SuperTip = xlQuickTools.Localization.ui.rbActivateSuperTip;
                                    rbActivate.ImageTransparentColor = Color.Transparent;
                                    rbActivate.Ribbons = (ADXRibbons)524288L;
                                    rbActivate.OnClick += onRibbonButton_Click;
                                    rbActivate.Glyph = AddinImages.activate_all_16_64;
                                }
                            }
                            groupCreated10 = true;
                            break;
                    }
                    // Recomputed after each non-null group. The columns group does not take part,
                    // so it can be filled again on a later call.
                    ribbonCreated = groupCreated2 && groupCreated3 && groupCreated4 && groupCreated5 &&
                                    groupCreated6 && groupCreated7 && groupCreated9 && groupCreated10;
                }
            }
        }

        /// <summary>
        /// Builds the embedded layout, placing controls into boxes of other tabs chosen by box.Id.
        /// It works while any of the eight box flags is false, and each case sets its flag when
        /// done. It assigns the same fields as GetRibbonGroup, so whichever builder runs last owns
        /// those fields.
        /// </summary>
        public void GetRibbonBox(ADXRibbonBox box)
        {
            if (!ribbonCreatedBox1 || !ribbonCreatedBox2 || !ribbonCreatedBox3 ||
                !ribbonCreatedBox4 || !ribbonCreatedBox5 || !ribbonCreatedBox6 ||
                !ribbonCreatedBox7 || !ribbonCreatedBox8)
            {
                if (box != null)
                {
                    // A box Id that matches no case adds nothing.
                    switch (box.Id)
                    {
                        // A regular-size column assistant button placed straight into the box.
                        case "TabIxnenexData_GroupManage_Box2":
                            rbColumnAssistant = new ADXRibbonButton(module.GetContainer());
                            box.Controls.Add(rbColumnAssistant);
                            rbColumnAssistant.Caption = xlQuickTools.Localization.ui.rbColumnAssistant;
                            rbColumnAssistant.Id = "TabIxnenexData_GroupManage_ButtonColumnManager";
                            rbColumnAssistant.Size = ADXRibbonXControlSize.ControlSizeRegular;
                            rbColumnAssistant.ScreenTip = xlQuickTools.Localization.ui.rbColumnAssistantScreenTip;
                            rbColumnAssistant.SuperTip = xlQuickTools.Localization.ui.rbColumnAssistantSuperTip;
                            rbColumnAssistant.ImageTransparentColor = Color.Transparent;
                            rbColumnAssistant.Ribbons = (ADXRibbons)524288L;
                            rbColumnAssistant.OnClick += onRibbonButton_Click;
                            rbColumnAssistant.Glyph = AddinImages.column_manager_all_16_64;
                            rbColumnAssistant.KeyTip = "PLA";
                            ribbonCreatedBox1 = true;
                            break;
                        // A menu in the box holds the three delete-blank buttons. The menu itself
                        // has no click handler, so only its buttons reach onRibbonButton_Click.
                        case "TabIxnenexTools_GroupTransform_Box3":
                            ribbonMenu = new ADXRibbonMenu(module.GetContainer());
                            box.Controls.Add(ribbonMenu);
                            ribbonMenu.Id = "TabIxnenexTools_GroupTransform_MenuRemove";
                            ribbonMenu.ItemSize = ADXRibbonXItemSize.ItemSizeNormal;
                            ribbonMenu.Ribbons = (ADXRibbons)524288L;
                            ribbonMenu.Glyph = AddinImages.empty_sheets;
                            ribbonMenu.Caption = xlQuickTools.Localization.ui.rbRemoveEmptyR2017;
                            ribbonMenu.ScreenTip = xlQuickTools.Localization.ui.rbRemoveEmptyScreenTipR2017;
                            ribbonMenu.SuperTip = xlQuickTools.Localization.ui.rbRemoveEmptySuperTipR2017;
                            ribbonMenu.KeyTip = "RME";

                            rbDeleteBlankRows = new ADXRibbonButton(module.GetContainer());
                            ribbonMenu.Controls.Add(rbDeleteBlankRows);
                            rbDeleteBlankRows.Caption = xlQuickTools.Localization.ui.rbDeleteBlankRows;
                            rbDeleteBlankRows.Id = "TabIxnenexTools_GroupTransform_ButtonEmptyRows";
                            rbDeleteBlankRows.ScreenTip = xlQuickTools.Localization.ui.rbDeleteBlankRowsScreenTip;
                            rbDeleteBlankRows.SuperTip = xlQuickTools.Localization.ui.rbDeleteBlankRowsSuperTip;
                            rbDeleteBlankRows.ImageTransparentColor = Color.Transparent;
                            rbDeleteBlankRows.Ribbons = (ADXRibbons)524288L;
                            rbDeleteBlankRows.OnClick += onRibbonButton_Click;
                            rbDeleteBlankRows.Glyph = AddinImages.empty_rows;
                            rbDeleteBlankRows.KeyTip = "EMR";

                            rbDeleteBlankColumns = new ADXRibbonButton(module.GetContainer());
                            ribbonMenu.Controls.Add(rbDeleteBlankColumns);
                            rbDeleteBlankColumns.Caption = xlQuickTools.Localization.ui.rbDeleteBlankColumns;
                            rbDeleteBlankColumns.Id = "TabIxnenexTools_GroupTransform_ButtonEmptyColumns";
                            rbDeleteBlankColumns.ScreenTip = xlQuickTools.Localization.ui.rbDeleteBlankColumnsScreenTip;
                            rbDeleteBlankColumns.SuperTip = xlQuickTools.Localization.ui.rbDeleteBlankColumnsSuperTip;
                            rbDeleteBlankColumns.ImageTransparentColor = Color.Transparent;
                            rbDeleteBlankColumns.Ribbons = (ADXRibbons)524288L;
                            rbDeleteBlankColumns.OnClick += onRibbonButton_Click;
                            rbDeleteBlankColumns.Glyph = AddinImages.empty_columns;
                            rbDeleteBlankColumns.KeyTip = "EMC";

                            rbDeleteEmptySheets = new ADXRibbonButton(module.GetContainer());
                            ribbonMenu.Controls.Add(rbDeleteEmptySheets);
                            rbDeleteEmptySheets.Caption = xlQuickTools.Localization.ui.rbDeleteEmptySheets;
                            rbDeleteEmptySheets.Id = "TabIxnenexTools_GroupTransform_ButtonEmptySheets";
                            rbDeleteEmptySheets.ScreenTip = xlQuickTools.Localization.ui.rbDeleteEmptySheetsScreenTip;
                            rbDeleteEmptySheets.SuperTip = xlQuickTools.Localization.ui.rbDeleteEmptySheetsSuperTip;
                            rbDeleteEmptySheets.ImageTransparentColor = Color.Transparent;
                            rbDeleteEmptySheets.Ribbons = (ADXRibbons)524288L;
                            rbDeleteEmptySheets.OnClick += onRibbonButton_Click;
                            rbDeleteEmptySheets.Glyph = AddinImages.empty_sheets;
                            rbDeleteEmptySheets.KeyTip = "EMS";
                            ribbonCreatedBox2 = true;
                            break;
                        // A filter menu with apply and clear buttons, using the R2017 captions and
                        // their own key tips.
                        case "TabIxnenexTools_GroupSearch_Box2_BoxFilter":
                            ribbonMenu1 = new ADXRibbonMenu(module.GetContainer());
                            box.Controls.Add(ribbonMenu1);
                            ribbonMenu1.Id = "TabIxnenexTools_GroupSearch_MenuFilter";
                            ribbonMenu1.ItemSize = ADXRibbonXItemSize.ItemSizeNormal;
                            ribbonMenu1.Ribbons = (ADXRibbons)524288L;
                            ribbonMenu1.Glyph = AddinImages.filter_all_16_64;
                            ribbonMenu1.Caption = xlQuickTools.Localization.ui.rbFilterCaption;
                            ribbonMenu1.ScreenTip = xlQuickTools.Localization.ui.rbAddScreenTip;
                            ribbonMenu1.SuperTip = xlQuickTools.Localization.ui.rbAddSuperTip;
                            ribbonMenu1.KeyTip = "FLT";

                            rbAdd = new ADXRibbonButton(module.GetContainer());
                            ribbonMenu1.Controls.Add(rbAdd);
                            rbAdd.Caption = xlQuickTools.Localization.ui.rbAddR2017;
                            rbAdd.Id = "TabIxnenexTools_GroupSearch_ButtonApplyFilter";
                            rbAdd.ScreenTip = xlQuickTools.Localization.ui.rbAddScreenTip;
                            rbAdd.SuperTip = xlQuickTools.Localization.ui.rbAddSuperTip;
                            rbAdd.ImageTransparentColor = Color.Transparent;
                            rbAdd.Ribbons = (ADXRibbons)524288L;
                            rbAdd.OnClick += onRibbonButton_Click;
                            rbAdd.Glyph = AddinImages.apply_all_16_64;
                            rbAdd.KeyTip = "APF";
                            rbClearAll = new ADXRibbonButton(module.GetContainer());
                            ribbonMenu1.Controls.Add(rbClearAll);
                            rbClearAll.Caption = xlQuickTools.Localization.ui.rbClearAllR2017;
                            rbClearAll.Id = "TabIxnenexTools_GroupSearch_ButtonClearFilter";
                            rbClearAll.ScreenTip = xlQuickTools.Localization.ui.rbClearAllScreenTip;
                            rbClearAll.SuperTip = xlQuickTools.Localization.ui.rbClearAllSuperTip;
                            rbClearAll.ImageTransparentColor = Color.Transparent;
                            rbClearAll.Ribbons = (ADXRibbons)524288L;
                            rbClearAll.OnClick += onRibbonButton_Click;
                            rbClearAll.Glyph = AddinImages.clear_all_16_64;
                            rbClearAll.KeyTip = "CLF";
                            ribbonCreatedBox3 = true;
                            break;
                        // A toggle button with the key tip SYN; it sets ribbonCreatedBox7.
                        case "TabIxnenexTools_GroupSearch_Box2_BoxSync":
                            rbUseTheSameSelection = new ADXRibbonButton(module.GetContainer());
                            box.Controls.Add(rbUseTheSameSelection);
                            rbUseTheSameSelection.Caption = xlQuickTools.Localization.ui.rbUseTheSameSelection;
                            rbUseTheSameSelection.Id = "TabIxnenexTools_GroupSearch_ButtonSyncSelection";
                            rbUseTheSameSelection.ScreenTip = xlQuickTools.Localization.ui.rbUseTheSameSelectionScreenTip;
                            rbUseTheSameSelection.SuperTip = xlQuickTools.Localization.ui.rbUseTheSameSelectionSuperTip;
                            rbUseTheSameSelection.ImageTransparentColor = Color.Transparent;
                            rbUseTheSameSelection.Ribbons = (ADXRibbons)524288L;
                            rbUseTheSameSelection.ToggleButton = true;
                            rbUseTheSameSelection.OnClick += onRibbonButton_Click;
                            rbUseTheSameSelection.Glyph = AddinImages.sync_selection_all_16_64;
                            rbUseTheSameSelection.KeyTip = "SYN";
                            ribbonCreatedBox7 = true;
                            break;
                        // The same calculation controls as the own-tab case, with different Ids
                        // and SizeString, all placed in the passed box.
                        case "TabIxnenexTools_GroupCalculate_Box3":
                            rbOperationItem1 = new ADXRibbonItem(module.GetContainer());
                            rbOperationItem1.Caption = "+";
                            rbOperationItem1.ScreenTip = "+";
                            rbOperationItem1.Id = "adxRibbonItem_09d81329ef254e32bdca12f16f550c13";
                            rbOperationItem1.ImageTransparentColor = Color.Transparent;
                            rbOperationItem1.ScreenTip = xlQuickTools.Localization.ui.ribbonItem1ScreenTip;
                            rbOperationItem2 = new ADXRibbonItem(module.GetContainer());
                            rbOperationItem2.Caption = "-";
                            rbOperationItem2.ScreenTip = "-";
                            rbOperationItem2.Id = "adxRibbonItem_306585ba20624d20a9598723b90ca0ad";
                            rbOperationItem2.ImageTransparentColor = Color.Transparent;
                            rbOperationItem2.ScreenTip = xlQuickTools.Localization.ui.ribbonItem2ScreenTip;
                            rbOperationItem3 = new ADXRibbonItem(module.GetContainer());
                            rbOperationItem3.Caption = "*";
                            rbOperationItem3.ScreenTip = "*";
                            rbOperationItem3.Id = "adxRibbonItem_bcb11e79a64647adb1f6f18feceefd92";
                            rbOperationItem3.ImageTransparentColor = Color.Transparent;
                            rbOperationItem3.ScreenTip = xlQuickTools.Localization.ui.ribbonItem3ScreenTip;
                            rbOperationItem4 = new ADXRibbonItem(module.GetContainer());
                            rbOperationItem4.Caption = "/";
                            rbOperationItem4.ScreenTip = "/";
                            rbOperationItem4.Id = "adxRibbonItem_511b359482b64908bdc78b1420b42d9e";
                            rbOperationItem4.ImageTransparentColor = Color.Transparent;
                            rbOperationItem4.ScreenTip = xlQuickTools.Localization.ui.ribbonItem4ScreenTip;
                            rbOperationItem5 = new ADXRibbonItem(module.GetContainer());
                            rbOperationItem5.Caption = "%";
                            rbOperationItem5.ScreenTip = "%";
                            rbOperationItem5.Id = "adxRibbonItem_0d765672b02c4c0ba314ce3a8bebd79a";
                            rbOperationItem5.ImageTransparentColor = Color.Transparent;
                            rbOperationItem5.ScreenTip = xlQuickTools.Localization.ui.ribbonItem5ScreenTip;
                            rbOperationItem6 = new ADXRibbonItem(module.GetContainer());
                            rbOperationItem6.Caption = "+%";
                            rbOperationItem6.ScreenTip = "+%";
                            rbOperationItem6.Id = "adxRibbonItem_8ae6a175cbad480fa2994ef20996455d";
                            rbOperationItem6.ImageTransparentColor = Color.Transparent;
                            rbOperationItem6.ScreenTip = xlQuickTools.Localization.ui.ribbonItem6ScreenTip;
                            rbOperationItem7 = new ADXRibbonItem(module.GetContainer());
                            rbOperationItem7.Caption = "-%";
                            rbOperationItem7.ScreenTip = "-%";
                            rbOperationItem7.Id = "adxRibbonItem_2297b043eed74b4aa4c4d2ea3e5b1016";
                            rbOperationItem7.ImageTransparentColor = Color.Transparent;
                            rbOperationItem7.ScreenTip = xlQuickTools.Localization.ui.ribbonItem7ScreenTip;
                            rdOperation = new ADXRibbonDropDown(module.GetContainer());
                            rdOperation.Caption = xlQuickTools.Localization.ui.rdOperation;
                            rdOperation.Id = "TabIxnenexTools_GroupCalculate_DropDownOperation";
                            rdOperation.ImageTransparentColor = Color.Transparent;
                            rdOperation.Items.Add(rbOperationItem1);
                            rdOperation.Items.Add(rbOperationItem2);
                            rdOperation.Items.Add(rbOperationItem3);
                            rdOperation.Items.Add(rbOperationItem4);
                            rdOperation.Items.Add(rbOperationItem5);
                            rdOperation.Items.Add(rbOperationItem6);
                            rdOperation.Items.Add(rbOperationItem7);
                            rdOperation.Ribbons = (ADXRibbons)524288L;
                            rdOperation.ScreenTip = xlQuickTools.Localization.ui.rdOperationScreenTip;
                            rdOperation.SelectedItemIndex = 0;
                            rdOperation.ShowCaption = false;
                            rdOperation.SizeString = "+%0";
                            rdOperation.SuperTip = xlQuickTools.Localization.ui.rdOperationSuperTip;
                            rdOperation.OnAction += onRibbonControl_Action;
                            rdOperation.PropertyChanging += onRibbonControl_PropertyChanging;
                            rdOperation.KeyTip = "OPR";
                            reValue = new ADXRibbonEditBox(module.GetContainer());
                            reValue.Caption = xlQuickTools.Localization.ui.reValue;
                            reValue.Id = "TabIxnenexTools_GroupCalculate_EditBoxValue";
                            reValue.ImageTransparentColor = Color.Transparent;
                            reValue.MaxLength = 8;
                            reValue.Ribbons = (ADXRibbons)524288L;
                            reValue.ScreenTip = xlQuickTools.Localization.ui.reValueScreenTip;
                            reValue.ShowCaption = false;
                            reValue.SizeString = "1234567890";
                            reValue.SuperTip = xlQuickTools.Localization.ui.reValueSuperTip;
                            reValue.Text = "0";
                            reValue.OnChange += onRibbonControl_Change;
                            reValue.PropertyChanging += onRibbonControl_PropertyChanging;
                            reValue.KeyTip = "VLE";
                            // The box again holds the drop-down and edit box, while the apply
                            // button and recent menu sit beside it in the passed box.
                            ribbonBox1 = new ADXRibbonBox(module.GetContainer());
                            box.Controls.Add(ribbonBox1);
                            ribbonBox1.Controls.Add(rdOperation);
                            ribbonBox1.Controls.Add(reValue);
                            ribbonBox1.Id = "TabIxnenexTools_GroupCalculate_BoxOperation";
                            ribbonBox1.Ribbons = (ADXRibbons)524288L;
                            rbApply = new ADXRibbonButton(module.GetContainer());
                            box.Controls.Add(rbApply);
                            rbApply.Caption = xlQuickTools.Localization.ui.rbApply;
                            rbApply.Id = "TabIxnenexTools_GroupCalculate_ButtonCalculate";
                            rbApply.ScreenTip = xlQuickTools.Localization.ui.rbApplyScreenTip;
                            rbApply.SuperTip = xlQuickTools.Localization.ui.rbApplySuperTip;
                            rbApply.ImageTransparentColor = Color.Transparent;
                            rbApply.Ribbons = (ADXRibbons)524288L;
                            rbApply.OnClick += onRibbonButton_Click;
                            rbApply.Glyph = AddinImages.calculate;
                            rbApply.KeyTip = "NLM";
                            // The recent entries here get screen tips equal to their captions and
                            // Ids numbered 1 to 10.
                            rbRecentlyUsed1 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed1.Caption = "2";
                            rbRecentlyUsed1.ScreenTip = "2";
                            rbRecentlyUsed1.Id = "TabIxnenexTools_GroupCalculate_MenuApply_ApplyRecent1";
                            rbRecentlyUsed1.Glyph = AddinImages.calculate;
                            rbRecentlyUsed1.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed1.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed1.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed2 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed2.Caption = "/23";
                            rbRecentlyUsed2.ScreenTip = "/23";
                            rbRecentlyUsed2.Id = "TabIxnenexTools_GroupCalculate_MenuApply_ApplyRecent2";
                            rbRecentlyUsed2.Glyph = AddinImages.calculate;
                            rbRecentlyUsed2.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed2.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed2.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed3 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed3.Caption = "%50";
                            rbRecentlyUsed3.ScreenTip = "%50";
                            rbRecentlyUsed3.Id = "TabIxnenexTools_GroupCalculate_MenuApply_ApplyRecent3";
                            rbRecentlyUsed3.Glyph = AddinImages.calculate;
                            rbRecentlyUsed3.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed3.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed3.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed4 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed4.Caption = "%20";
                            rbRecentlyUsed4.ScreenTip = "%20";
                            rbRecentlyUsed4.Id = "TabIxnenexTools_GroupCalculate_MenuApply_ApplyRecent4";
                            rbRecentlyUsed4.Glyph = AddinImages.calculate;
                            rbRecentlyUsed4.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed4.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed4.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed5 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed5.Caption = "-300";
                            rbRecentlyUsed5.ScreenTip = "-300";
                            rbRecentlyUsed5.Id = "TabIxnenexTools_GroupCalculate_MenuApply_ApplyRecent5";
                            rbRecentlyUsed5.Glyph = AddinImages.calculate;
                            rbRecentlyUsed5.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed5.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed5.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed6 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed6.Caption = "+25";
                            rbRecentlyUsed6.ScreenTip = "+25";
                            rbRecentlyUsed6.Id = "TabIxnenexTools_GroupCalculate_MenuApply_ApplyRecent6";
                            rbRecentlyUsed6.Glyph = AddinImages.calculate;
                            rbRecentlyUsed6.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed6.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed6.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed7 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed7.Caption = "-70";
                            rbRecentlyUsed7.ScreenTip = "-70";
                            rbRecentlyUsed7.Id = "TabIxnenexTools_GroupCalculate_MenuApply_ApplyRecent7";
                            rbRecentlyUsed7.Glyph = AddinImages.calculate;
                            rbRecentlyUsed7.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed7.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed7.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed8 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed8.Caption = "%15";
                            rbRecentlyUsed8.ScreenTip = "%15";
                            rbRecentlyUsed8.Id = "TabIxnenexTools_GroupCalculate_MenuApply_ApplyRecent8";
                            rbRecentlyUsed8.Glyph = AddinImages.calculate;
                            rbRecentlyUsed8.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed8.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed8.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed9 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed9.Caption = "+%5";
                            rbRecentlyUsed9.ScreenTip = "+%5";
                            rbRecentlyUsed9.Id = "TabIxnenexTools_GroupCalculate_MenuApply_ApplyRecent9";
                            rbRecentlyUsed9.Glyph = AddinImages.calculate;
                            rbRecentlyUsed9.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed9.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed9.OnClick += onRibbonButton_Click;
                            rbRecentlyUsed10 = new ADXRibbonButton(module.GetContainer());
                            rbRecentlyUsed10.Caption = "-%5";
                            rbRecentlyUsed10.ScreenTip = "-%5";
                            rbRecentlyUsed10.Id = "TabIxnenexTools_GroupCalculate_MenuApply_ApplyRecent10";
                            rbRecentlyUsed10.Glyph = AddinImages.calculate;
                            rbRecentlyUsed10.ImageTransparentColor = Color.Transparent;
                            rbRecentlyUsed10.Ribbons = (ADXRibbons)524288L;
                            rbRecentlyUsed10.OnClick += onRibbonButton_Click;
                            rmRecentlyUsed = new ADXRibbonMenu(module.GetContainer());
                            box.Controls.Add(rmRecentlyUsed);
                            rmRecentlyUsed.Caption = xlQuickTools.Localization.ui.rmRecentlyUsed;
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed1);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed2);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed3);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed4);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed5);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed6);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed7);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed8);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed9);
                            rmRecentlyUsed.Controls.Add(rbRecentlyUsed10);
                            rmRecentlyUsed.Id = "TabIxnenexTools_GroupCalculate_MenuApply";
                            rmRecentlyUsed.Glyph = AddinImages.apply_recent;
                            rmRecentlyUsed.ImageTransparentColor = Color.Transparent;
                            rmRecentlyUsed.Ribbons = (ADXRibbons)524288L;
                            rmRecentlyUsed.ScreenTip = xlQuickTools.Localization.ui.rmRecentlyUsedScreenTip;
                            rmRecentlyUsed.SuperTip = xlQuickTools.Localization.ui.rmRecentlyUsedSuperTip;
                            rmRecentlyUsed.PropertyChanging += onRibbonControl_PropertyChanging;
                            rmRecentlyUsed.KeyTip = "APR";
                            ribbonCreatedBox4 = true;
                            break;
                        // Copy address as a split button. Its main part is rsbCopy, and its menu
                        // ribbonMenu2 holds full path, relative reference, a separator and the
                        // combined option. ribbonMenu2 enters the box only through rsbCopy.
                        case "TabIxnenexTools_GroupUtilities_Box2_BoxCopy":
                            ribbonMenu2 = new ADXRibbonMenu(module.GetContainer());
                            ribbonMenu2.Id = "TabIxnenexTools_GroupUtilities_MenuAddress";
                            ribbonMenu2.ItemSize = ADXRibbonXItemSize.ItemSizeNormal;
                            ribbonMenu2.Ribbons = (ADXRibbons)524288L;
                            ribbonMenu2.ScreenTip = xlQuickTools.Localization.ui.rbCopyScreenTip;
                            ribbonMenu2.SuperTip = xlQuickTools.Localization.ui.rbCopySuperTip;

                            rsbCopy = new ADXRibbonSplitButton(module.GetContainer());
                            box.Controls.Add(rsbCopy);
                            rsbCopy.Caption = xlQuickTools.Localization.ui.copyAddressCaption;
                            rsbCopy.Id = "TabIxnenexTools_GroupUtilities_ButtonCopyAddress";
                            rsbCopy.Controls.Add(ribbonMenu2);
                            rsbCopy.ScreenTip = xlQuickTools.Localization.ui.rbCopyScreenTip;
                            rsbCopy.SuperTip = xlQuickTools.Localization.ui.rbCopySuperTip;
                            rsbCopy.Glyph = AddinImages.address_to_clipboard;
                            rsbCopy.ImageTransparentColor = Color.Transparent;
                            rsbCopy.Ribbons = (ADXRibbons)524288L;
                            // A click on the main part of the split button goes through the common
                            // handler, like the menu buttons below.
                            rsbCopy.OnClick += onRibbonButton_Click;
                            rsbCopy.KeyTip = "CPA";
                            rbFullPath = new ADXRibbonButton(module.GetContainer());
                            ribbonMenu2.Controls.Add(rbFullPath);
                            rbFullPath.Caption = xlQuickTools.Localization.ui.fullPathCaption;
                            rbFullPath.Id = "TabIxnenexTools_GroupUtilities_MenuAddress_ButtonAddressFullPath";
                            rbFullPath.Ribbons = (ADXRibbons)524288L;
                            rbFullPath.ScreenTip = xlQuickTools.Localization.ui.rbCopyScreenTip;
                            rbFullPath.SuperTip = xlQuickTools.Localization.ui.rcbFullPathSuperTip;
                            rbFullPath.Glyph = AddinImages.as_external_reference_all_16_32;
                            rbFullPath.ImageTransparentColor = Color.Transparent;
                            rbFullPath.OnClick += onRibbonButton_Click;
                            rbRelativeReference = new ADXRibbonButton(module.GetContainer());
                            ribbonMenu2.Controls.Add(rbRelativeReference);
                            rbRelativeReference.Caption = xlQuickTools.Localization.ui.relativeReferenceCaption;
                            rbRelativeReference.Id = "TabIxnenexTools_GroupUtilities_MenuAddress_ButtonAddressRelativeReference";
                            rbRelativeReference.Ribbons = (ADXRibbons)524288L;
                            rbRelativeReference.ScreenTip = xlQuickTools.Localization.ui.rbCopyScreenTip;
                            rbRelativeReference.SuperTip = xlQuickTools.Localization.ui.rcbRelativeReferenceSuperTip;
                            rbRelativeReference.Glyph = AddinImages.as_absolute_reference_all_16_32;
                            rbRelativeReference.ImageTransparentColor = Color.Transparent;
                            rbRelativeReference.OnClick += onRibbonButton_Click;
                            ribbonSeparator = new ADXRibbonMenuSeparator(module.GetContainer());
                            ribbonMenu2.Controls.Add(ribbonSeparator);
                            ribbonSeparator.Id = "TabIxnenexTools_GroupUtilities_SeparatorCopyAddress";
                            ribbonSeparator.Ribbons = (ADXRibbons)524288L;
                            rbFullPathAndRelativeReference = new ADXRibbonButton(module.GetContainer());
                            ribbonMenu2.Controls.Add(rbFullPathAndRelativeReference);
                            rbFullPathAndRelativeReference.Caption = xlQuickTools.Localization.ui.rbFullPathRelativeReference;
                            rbFullPathAndRelativeReference.Id = "TabIxnenexTools_GroupUtilities_MenuAddress_ButtonAddressFullPathRelativeReference";
                            rbFullPathAndRelativeReference.Ribbons = (ADXRibbons)524288L;
                            rbFullPathAndRelativeReference.ScreenTip = xlQuickTools.Localization.ui.rbCopyScreenTip;
                            rbFullPathAndRelativeReference.SuperTip = xlQuickTools.Localization.ui.rbFullPathAndRelativeReferenceSuperTip;
                            rbFullPathAndRelativeReference.Glyph = AddinImages.as_external_and_absolute_reference_all_16_32;
                            rbFullPathAndRelativeReference.ImageTransparentColor = Color.Transparent;
                            rbFullPathAndRelativeReference.OnClick += onRibbonButton_Click;
                            ribbonCreatedBox5 = true;
                            break;
                        // A menu with the three conversion buttons, using the 16_32 glyphs.
                        case "TabIxnenexTools_GroupUtilities_Box2_BoxConvert":
                            ribbonMenu3 = new ADXRibbonMenu(module.GetContainer());
                            box.Controls.Add(ribbonMenu3);
                            ribbonMenu3.Id = "TabIxnenexTools_GroupUtilities_MenuConvert";
                            ribbonMenu3.ItemSize = ADXRibbonXItemSize.ItemSizeNormal;
                            ribbonMenu3.Ribbons = (ADXRibbons)524288L;
                            ribbonMenu3.Glyph = AddinImages.to_value_all_16_64;
                            ribbonMenu3.Caption = xlQuickTools.Localization.ui.ribbonMenu3Caption;
                            ribbonMenu3.ScreenTip = xlQuickTools.Localization.ui.ribbonMenu3ScreenTip;
                            ribbonMenu3.SuperTip = xlQuickTools.Localization.ui.ribbonMenu3SuperTip;
                            ribbonMenu3.KeyTip = "CNF";
                            rbConvertToValue = new ADXRibbonButton(module.GetContainer());
                            ribbonMenu3.Controls.Add(rbConvertToValue);
                            rbConvertToValue.Caption = xlQuickTools.Localization.ui.rbConvertToValue;
                            rbConvertToValue.Id = "TabIxnenexTools_GroupUtilities_MenuConvert_ButtonConvertToValue";
                            rbConvertToValue.ScreenTip = xlQuickTools.Localization.ui.rbConvertToValueScreenTip;
                            rbConvertToValue.SuperTip = xlQuickTools.Localization.ui.rbConvertToValueSuperTip;
                            rbConvertToValue.ImageTransparentColor = Color.Transparent;
                            rbConvertToValue.Ribbons = (ADXRibbons)524288L;
                            rbConvertToValue.OnClick += onRibbonButton_Click;
                            rbConvertToValue.Glyph = AddinImages.to_value_all_16_32;
                            rbAllToRelative = new ADXRibbonButton(module.GetContainer());
                            ribbonMenu3.Controls.Add(rbAllToRelative);
                            rbAllToRelative.Caption = xlQuickTools.Localization.ui.rbAllToRelative;
                            rbAllToRelative.Id = "TabIxnenexTools_GroupUtilities_MenuConvert_ButtonConvertToRelative";
                            rbAllToRelative.ScreenTip = xlQuickTools.Localization.ui.rbAllToRelativeScreenTip;
                            rbAllToRelative.SuperTip = xlQuickTools.Localization.ui.rbAllToRelativeSuperTip;
                            rbAllToRelative.ImageTransparentColor = Color.Transparent;
                            rbAllToRelative.Ribbons = (ADXRibbons)524288L;
                            rbAllToRelative.OnClick += onRibbonButton_Click;
                            rbAllToRelative.Glyph = AddinImages.to_relative_all_16_32;
                            rbAllToAbsolute = new ADXRibbonButton(module.GetContainer());
                            ribbonMenu3.Controls.Add(rbAllToAbsolute);
                            rbAllToAbsolute.Caption = xlQuickTools.Localization.ui.rbAllToAbsolute;
                            rbAllToAbsolute.Id = "TabIxnenexTools_GroupUtilities_MenuConvert_ButtonConvertToAbsolute";
                            rbAllToAbsolute.ScreenTip = xlQuickTools.Localization.ui.rbAllToAbsoluteScreenTip;
                            rbAllToAbsolute.SuperTip = xlQuickTools.Localization.ui.rbAllToAbsoluteSuperTip;
                            rbAllToAbsolute.ImageTransparentColor = Color.Transparent;
                            rbAllToAbsolute.Ribbons = (ADXRibbons)524288L;
                            rbAllToAbsolute.OnClick += onRibbonButton_Click;
                            rbAllToAbsolute.Glyph = AddinImages.to_absolute_all_16_32;
                            ribbonCreatedBox6 = true;
                            break;
                        // Creates no box of its own. It looks in the box for a split button with
                        // the comments-manager Id, then inside it for a menu with the comments Id,
                        // and adds rbAddComment and the gallery there. If either is missing,
                        // nothing is added and ribbonCreatedBox8 stays false.
                        case "TabIxnenexTools_GroupUtilities_Box2_BoxComments":
                            // Scans only the direct children of the box and, for each match, only
                            // the direct children of that split button.
                            for (int i = 0; i < box.Controls.Count; i++)
                            {
                                if (box.Controls[i] is ADXRibbonSplitButton && (box.Controls[i] as ADXRibbonSplitButton).Id == "TabIxnenexTools_GroupUtilities_ButtonCommentsManager")
                                {
                                    for (int j = 0; j < (box.Controls[i] as ADXRibbonSplitButton).Controls.Count; j++)
                                    {
                                        if ((box.Controls[i] as ADXRibbonSplitButton).Controls[j] is ADXRibbonMenu && ((box.Controls[i] as ADXRibbonSplitButton).Controls[j] as ADXRibbonMenu).Id == "TabIxnenexTools_GroupUtilities_MenuComments")
                                        {
                                            rbAddComment = new ADXRibbonButton(module.GetContainer());
                                            ((box.Controls[i] as ADXRibbonSplitButton).Controls[j] as ADXRibbonMenu).Controls.Add(rbAddComment);
                                            rbAddComment.Caption = xlQuickTools.Localization.ui.rbAddComment;
                                            rbAddComment.Id = "TabIxnenexTools_GroupUtilities_MenuComments_ButtonCommentsInsertPicture";
                                            rbAddComment.ScreenTip = xlQuickTools.Localization.ui.rbAddCommentScreenTip;
                                            rbAddComment.SuperTip = xlQuickTools.Localization.ui.rbAddCommentSuperTip;
                                            rbAddComment.ImageTransparentColor = Color.Transparent;
                                            rbAddComment.Ribbons = (ADXRibbons)524288L;
                                            rbAddComment.OnClick += onRibbonButton_Click;
                                            rbAddComment.Glyph = AddinImages.insert_picture_all_16_64;
                                            ribbonGallery1 = new ADXRibbonGallery(module.GetContainer());
                                            ribbonGallery1.Caption = xlQuickTools.Localization.ui.adxRibbonGalleryShape;
                                            ribbonGallery1.Id = "TabIxnenexTools_GroupUtilities_MenuComments_ButtonCommentsChangeShape";
                                            ribbonGallery1.IdMso = "ShapeChangeShapeGallery";
                                            ribbonGallery1.ImageTransparentColor = Color.Transparent;
                                            ribbonGallery1.Ribbons = (ADXRibbons)524288L;
                                            ((box.Controls[i] as ADXRibbonSplitButton).Controls[j] as ADXRibbonMenu).Controls.Add(ribbonGallery1);
                                            // Set only after a match. If several menus matched,
                                            // each would get a new button and rbAddComment would
                                            // refer to the last one.
                                            ribbonCreatedBox8 = true;
                                        }
                                    }
                                }
                            }

                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the passed module unchanged; this class adds no context-menu controls.
        /// </summary>
        public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
        {
        }

        /// <summary>
        /// Ignores operationId; no undo step is kept here.
        /// </summary>
        public void Undo(string operationId)
        {
        }
    }
}
