using System;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.XL;
using ObroVik.MSO;
using ObroVik.NativeMethods;
using ObroVik.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlSumByColor.SumOnlyOneColor
{
    /// <summary>
    /// Runs the one-colour pane: opens it, totals the chosen range by the picked cell's colour
    /// (UDFUtil.GetTotals) into the pane's model and pastes the totals into the sheet.
    /// </summary>
    [ComVisible(false)]
    internal class sbcController
    {
        /// <summary>
        /// This is the last constructed instance. The pane and the ribbon code reach the controller
        /// through it.
        /// </summary>
        internal static sbcController CurrentInstance { get; private set; }
        private readonly ADXAddinModule module;
        private readonly ADXExcelAppEvents events;
        private OnlyOneColorPanel view;
        internal bool enableTaskPane;
        internal bool RibbonClicked;
        internal string Warning = string.Empty;
        internal ObroVik.XL.ADXExcelTaskPanePosition TaskPanePosition { get; set; }

        internal sbcController(ADXAddinModule module, ADXExcelAppEvents events)
        {
            this.module = module;
            this.events = events;
            CurrentInstance = this;
            // The stored position is read once here and saved back on show.
            TaskPanePosition = (ObroVik.XL.ADXExcelTaskPanePosition)new adxRegistry().SumOneColorTaskPanePosition;
        }

        internal ADXExcelTaskPanesCollectionItem TaskPaneItem
        {
            get
            {
                return XlTaskPanesManager.GetItem(typeof(SumOnlyOneColorTaskPane), item =>
                {
                    item.Position = TaskPanePosition;
                    item.RestoreFromMinimizedState = true;
                    item.CloseButton = true;
                });
            }
        }

        internal void ShowPane(bool show)
        {
            XlTaskPanesManager.ShowTaskPane(TaskPaneItem, show);
            // The view is updated after the show, because the pane instance serving the active
            // window can change.
            UpdateIsbcView();
        }

        internal bool HasItem { get { return TaskPaneItem.TaskPaneInstance is SumOnlyOneColorTaskPane; } }

        /// <summary>The view is the panel of the pane shown for the active window.</summary>
        internal void UpdateIsbcView()
        {
            var pane = TaskPaneItem.TaskPaneInstance as SumOnlyOneColorTaskPane;
            // The view is reassigned only when the panel differs, so the stored colour type is not
            // re-read for the same panel.
            if (pane != null && pane.View != view)
                View = pane.View;
        }

        internal OnlyOneColorPanel View
        {
            get { return view; }
            set
            {
                if (view != null && view.Model != null)
                    view.Model.Changed -= onModelChanged;
                view = value;
                if (view == null)
                    return;
                view.setController(this);
                if (view.Model != null)
                {
                    // Removing the handler before adding it keeps it single when the same panel is
                    // set again.
                    view.Model.Changed -= onModelChanged;
                    view.Model.Changed += onModelChanged;
                    // Each newly attached panel takes the stored colour type.
                    view.Model.CurrentColorType = (ColorType)new adxRegistry().SumOneColorCurrentColorType;
                }
            }
        }

        internal SbcModel Model { get { return view == null ? null : view.Model; } }

        private void onModelChanged(SbcModel m, string change)
        {
            var e = new SumOneColor.ModelEventArgs();
            // The strings must match the change names the model raises. Other names are ignored.
            switch (change)
            {
                case "pasteEnableChanged": view.pasteEnableChanged(m, e); break;
                case "calculateEnableChanged": view.calculateEnableChanged(m, e); break;
                case "autoCalculationChanged": view.autoCalculationChanged(m, e); break;
                case "autoCalculateEnableChanged": view.autoCalculateEnableChanged(m, e); break;
                case "currentColorTypeChanged": view.currentColorTypeChanged(m, e); break;
                case "targetColorChanged": view.targetColorChanged(m, e); break;
            }
        }

        internal void RegistrySave(bool position)
        {
            var reg = new adxRegistry();
            // The position is written only when asked. The colour type and the formula flag need a
            // model.
            if (position)
                reg.SumOneColorTaskPanePosition = (int)TaskPanePosition;
            if (Model != null)
            {
                reg.SumOneColorCurrentColorType = (int)Model.CurrentColorType;
                reg.InsertResultAsFormula = Model.InsertResultAsFormula;
            }
        }

        internal void ClearCalcResult()
        {
            if (Model == null)
                return;
            Model.CalcResult = new SumByColorArrayResult(0);
            Model.PasteEnable = false;
        }

        internal void ShowCalcResult()
        {
            if (view != null && Model != null)
                view.SetTotalText();
        }

        internal void FocusExcelSheet()
        {
            // A zero handle means no sheet window is known, so focus is left as it is.
            if (view != null && view.XLDESK_Handle != IntPtr.Zero)
                WinAPI.SetFocus(view.XLDESK_Handle);
        }

        /// <summary>Auto calculation: the range item changed, its range is totalled.</summary>
        internal void CalculateCurrentSelection(SelectRangeControllerItem item)
        {
            // Nothing is totalled until a colour is picked.
            if (view == null || !Model.isColorSelected)
                return;
            Excel.Range range = item.GetDataRange();
            if (range == null)
                return;
            try
            {
                DoSumByColorWithProgress(CallSource.SelectionChange, range);
            }
            finally
            {
                // The range is released even when totalling throws.
                Marshal.ReleaseComObject(range);
            }
        }

        /// <summary>Totals every colour of the range; the pane shows the picked colour's row.</summary>
        internal void DoSumByColorWithProgress(CallSource callSource, Excel.Range range)
        {
            Warning = string.Empty;
            if (view == null || range == null)
                return;
            try
            {
                view.SetCalcResult(UDFUtil.GetTotals(range), range);
                // Paste is enabled only after SetCalcResult returns without throwing.
                Model.PasteEnable = true;
            }
            catch (Exception ex)
            {
                AddinManager.Logger.AddException("DoSumByColorWithProgress " + callSource, ex);
                Warning = ex.Message;
                // A failure is logged, keeps its message, empties the result and disables paste.
                ClearCalcResult();
            }
            // The total text is refreshed on every outcome, so a failure shows the cleared result.
            ShowCalcResult();
        }

        /// <summary>
        /// Writes the chosen total (ALL: every total, one under another) into the active cell, as
        /// a value or, with InsertResultAsFormula, as the suite's worksheet function.
        /// </summary>
        internal void Paste(ObroVik.AddIns.AdxControls.Button btnPaste, SumOneColorItem item)
        {
            if (Model == null || !Model.PasteEnable)
                return;
            Excel.Range cell = adxExcelUtils.Application.excelApp.ActiveCell;
            if (cell == null)
                return;
            ColorData data = Model.CurrentData;
            // ALL writes totals 0 through MIN into consecutive rows. A single item writes only its
            // own total. For example, with item 2, first = last = 2, and the total lands in the
            // active cell itself.
            int first = item == SumOneColorItem.ALL ? 0 : (int)item;
            int last = item == SumOneColorItem.ALL ? (int)SumOneColorItem.MIN : (int)item;
            string colorCell = view.textBoxCellColor.Text;
            for (int i = first; i <= last; i++)
            {
                Excel.Range target = adxRangeUtils.GetCells(cell, i - first + 1, 1);
                // This leaves CurrentData's total type set to the last total written.
                data.currentTotalType = (TotalType)i;
                // A formula needs a colour cell address in the box. Without one, the value is
                // written even with InsertResultAsFormula on.
                if (Model.InsertResultAsFormula && !string.IsNullOrEmpty(colorCell))
                    target.Formula = UDFUtil.GetFormula(Model.CurrentColorType, (TotalType)i, Model.CalculatedRange.LocalAddressAbsolute, colorCell);
                else
                    target.Value2 = data.CurentTotal();
            }
        }
    }
}
