using Ixnenex.NativeAPI;
using ObroVik.MSO;
using System;
using System.Runtime.InteropServices;
using ObroVik.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlQuickTools
{
    /// <summary>
    ///  Represents the entry point for the shared add-in functionality
    /// </summary>
    [ComVisible(false)]
    public class IxneNexModule
    {
        #region Properties
        /// <summary>
        /// Each access asks AddinManager.Getinstance() for the shared instance, so this class keeps
        /// no state of its own.
        /// </summary>
        internal static AddinManager ModuleInstance
        {
            get
            {
                return AddinManager.Getinstance();
            }
        }
        
        /// <summary>
        /// The cast uses as, so this is null when the host application is not an Excel
        /// _Application.
        /// </summary>
        public Excel._Application ExcelApp
        {
            get
            {
                return AddinManager.Getinstance().Module.HostApplication as Excel._Application;
            }
        }
        
        internal adxRegistry Reg
        {
            get
            {
                return AddinManager.Getinstance().Reg;
            }
        }

        /// <summary>
        /// Like the properties around it, this reads live from the shared manager on every call, so
        /// the value can change between two reads.
        /// </summary>
        internal bool RibbonnedGUI
        {
            get
            {
                return AddinManager.Getinstance().RibbonnedGUI;
            }
        }

        internal bool IsActivated
        {
            get
            {
                return AddinManager.Getinstance().IsActivated;
            }
        }

        internal bool SelectionHasFormulas
        {
            get
            {
                return AddinManager.Getinstance().SelectionHasFormulas;
            }
        }

        internal bool SelectionHasValues
        {
            get
            {
                return AddinManager.Getinstance().SelectionHasValues;
            }
        }

        /// <summary>
        /// Write-only here. Values set are kept by the shared manager, not by this class.
        /// </summary>
        internal bool SelectionFiltered
        {
            set
            {
                AddinManager.Getinstance().SelectionFiltered = value;
            }
        }
        #endregion Properties
        #region Events

        /// <summary>
        /// The handlers below are empty virtual hooks. A module overrides only the events it needs,
        /// and anything not overridden is ignored.
        /// </summary>
        public virtual void OnAddinModuleAddinBeginShutdown(object sender, EventArgs e)
        {
            // Occurs as the first step of shutting down an Excel add-in
        }

        public virtual void OnAddinModuleAddinFinalize(object sender, EventArgs e)
        {
            // Occurs as the last step of shutting down an Excel add-in
        }

        public virtual void OnAddinModuleAddinInitialize(object sender, EventArgs e)
        {
            // Occurs as the first step of the Excel add-in initialization process
        }
        
        public virtual void OnAddinModuleAddinStartupComplete(object sender, EventArgs e)
        {
            // Occurs after the add-in initialization is complete
        }

        /// <summary>
        /// Override to release components the derived module creates. The base version holds
        /// nothing to release.
        /// </summary>
        public virtual void DisposeAddinComponents()
        {
        }
        
        public virtual void OnAddinModuleOfficeColorSchemeChanged(object sender, OfficeColorScheme theme)
        {
            // The MS Office color scheme has changed
        }
        
        public virtual void OnAddinModuleOnError(ADXErrorEventArgs e)
        {
            // An unhandled add-in exception has occurred
        }
        
        public virtual void OnAddinModuleSendMessage(object sender, ADXSendMessageEventArgs e)
        {
        }

        public virtual void OnExcelEventsNewWorkbook(object sender, object hostObj)
        {
            // Occurs when a new workbook is created in the specified application
        }
        
        public virtual void OnExcelEventsSheetActivate(object sender, object hostObj)
        {
            // Occurs on an Excel worksheet chart sheet when it is activated
        }
        
        /// <summary>
        /// range is passed as object. Overrides cast it to the Excel type they need.
        /// </summary>
        public virtual void OnExcelEventsSheetChange(object sender, object sheet, object range)
        {
            // Occurs when cells on an Excel worksheet are changed by the user or by an external link
        }
        
        public virtual void OnExcelEventsSheetDeactivate(object sender, object hostObj)
        {
            // Occurs on an Excel worksheet chart sheet when it is deactivated
        }

        public virtual void OnExcelEventsSheetSelectionChange(object sender, object sheet, object range)
        {
            // Occurs when the selection on an Excel worksheet chart sheet changes
        }

        public virtual void OnExcelEventsWindowActivate(object sender, object hostObj, object window)
        {
            // Occurs when any workbook window is activated
        }
        
        public virtual void OnExcelEventsWindowDeactivate(object sender, object hostObj, object window)
        {
            // Occurs when any workbook window is deactivated
        }
        
        public virtual void OnExcelEventsWorkbookActivate(object sender, object hostObj)
        {
            // Occurs when any workbook is activated
        }
        
        public virtual void OnExcelEventsWorkbookAfterSave(object sender, object workbook, bool success)
        {
            // Occurs after any workbook is saved
        }
        
        /// <summary>
        /// The event arguments allow the close to be cancelled.
        /// </summary>
        public virtual void OnExcelEventsWorkbookBeforeClose(object sender, ADXHostBeforeActionEventArgs e)
        {
            //   Fires before an Excel workbook is closed
        }
        
        /// <summary>
        /// The event arguments allow the save to be cancelled.
        /// </summary>
        public virtual void OnExcelEventsWorkbookBeforeSave(object sender, ADXHostBeforeSaveEventArgs e)
        {
            //   Fires when an Excel workbook is about to be saved
        }
        
        public virtual void OnExcelEventsWorkbookDeactivate(object sender, object hostObj)
        {
            //   Occurs when a workbook is deactivated
        }
        
        public virtual void OnExcelEventsWorkbookNewSheet(object sender, object workbook, object sheet)
        {
            //   Occurs when a new sheet is created in any workbook
        }
        
        public virtual void OnExcelEventsWorkbookOpen(object sender, object hostObj)
        {
            //   Occurs after workbook opening to the top application window
        }

        public virtual void OnExcelEventsProtectedViewWindowActivate(object sender, object protectedViewWindow)
        {
            //   Occurs when the specified 'ProtectedViewWindow' is activated
        }

        public virtual void OnExcelEventsProtectedViewWindowDeactivate(object sender, object protectedViewWindow)
        {
            //   Occurs when the specified 'ProtectedViewWindow' is deactivated
        }
        
        public virtual void OnExcelEventsCommandBarsUpdate(object sender, object protectedViewWindow)
        {
        }
        
        public virtual void OnRibbonButtonClick(object sender, IRibbonControl control, bool pressed)
        {
            // Occurs when the Ribbon button is clicked
        }

        public virtual void OnRibbonControlPropertyChanging(object sender, ADXRibbonPropertyChangingEventArgs e)
        {
            /* Occurs when the Ribbon control is invalidated, or when the 
               IRibbonControlTemplate.ExecuteDirective(ADXRibbonCallback) method is called */
        }

        public virtual void OnRibbonControlChange(object sender, IRibbonControl Control, string text)
        {
            // Occurs when the content of the Ribbon control is changed
        }

        public virtual void OnRibbonControlAction(object sender, IRibbonControl Control, string selectedId, Int32 selectedIndex)
        {
            // Occurs when the Ribbon control is processed or ActionById/ActionByIndex is called
        }
        
        public virtual void OnCommandBarButtonClick(object sender)
        {
            // Occurs when a CommandBarButton is clicked
        }

        public virtual void OnCommandBarControlChange(object sender)
        {
            // Occurs when a custom command bar control is changed
        }

        public virtual void OnExcelTaskPanesManagerBeforeTaskPaneInstanceCreate(object sender, ADXBeforeTaskPaneInstanceCreateEventArgs e)
        {
            // Occurs before an application window is created.
        }

        public virtual void OnKeyShortcutAction(object sender)
        {
            // Occurs when the key shortcut action is executed.
        }

        /// <summary>
        /// Empty by default. Overrides react here when the selection-formula state changes, and
        /// likewise in the three hooks below.
        /// </summary>
        public virtual void OnSelectionHasFormulasChanged(bool value)
        {
        }

        public virtual void OnProtectedSelectionChanged(bool value)
        {
        }

        public virtual void OnSelectionHasValuesChanged(bool value)
        {
        }

        public virtual void OnSelectionFilteredChanged(bool value)
        {
        }
        #endregion Events
    }
}
