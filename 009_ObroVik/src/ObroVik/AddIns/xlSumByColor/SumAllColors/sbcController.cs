using System;
using System.Linq;
using System.Runtime.InteropServices;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.MSO;
using ObroVik.NativeMethods;
using ObroVik.XL;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.xlSumByColor.SumAllColors
{
    /// <summary>
    /// Runs the all-colours pane: opens it on the selection, totals the range per font or fill
    /// colour (UDFUtil.GetTotals) into the pane's model and table, and pastes the totals.
    /// </summary>
    [ComVisible(false)]
    internal class sbcController
    {
        /// <summary>
        /// This is the last constructed instance. The pane reaches the controller only through it.
        /// </summary>
        internal static sbcController CurrentInstance { get; private set; }
        private readonly ADXAddinModule module;
        private readonly ADXExcelAppEvents events;
        private AllTotalsPanel view;
        internal bool enableTaskPane;
        internal string Warning = string.Empty;
        internal ObroVik.XL.ADXExcelTaskPanePosition TaskPanePosition { get; set; }

        internal sbcController(ADXAddinModule module, ADXExcelAppEvents events)
        {
            this.module = module;
            this.events = events;
            CurrentInstance = this;
            // The position is read once here and written back on each show.
            TaskPanePosition = (ObroVik.XL.ADXExcelTaskPanePosition)new adxRegistry().SumAllColorsTaskPanePosition;
        }

        internal ADXExcelTaskPanesCollectionItem TaskPaneItem
        {
            get
            {
                // The callback sets up the item with the stored position, restore-from-minimised
                // and a close button.
                return XlTaskPanesManager.GetItem(typeof(SumAllColorsTaskPane), item =>
                {
                    item.Position = TaskPanePosition;
                    item.RestoreFromMinimizedState = true;
                    item.CloseButton = true;
                });
            }
        }

        internal SumAllColorsTaskPane Pane { get { return TaskPaneItem.TaskPaneInstance as SumAllColorsTaskPane; } }

        internal void DoSumAllColorsViaRibbon()
        {
            DoSumAllColorsViaRibbon(SelectColorOptions.All);
        }

        /// <summary>Opens the pane, takes the selection as the range and totals it; Font/Background pick the tab.</summary>
        internal void DoSumAllColorsViaRibbon(SelectColorOptions options)
        {
            // The pane instance is read only after the show, and the method stops if it is null.
            // With All, the colour type restored from the registry stays as it is.
            XlTaskPanesManager.ShowTaskPane(TaskPaneItem, true);
            var pane = Pane;
            if (pane == null)
                return;
            View = pane.View;
            if (options == SelectColorOptions.Font)
                Model.CurrentColorType = ColorType.Font;
            else if (options == SelectColorOptions.Background)
                Model.CurrentColorType = ColorType.Background;
            View.InitControlsState();
            // The selection becomes the range before GetDataRange reads it.
            GetRangeForTotals(pane);
            Excel.Range range = pane.selectRangeControllerItem.GetDataRange();
            if (range == null)
                return;
            try
            {
                DoSumByColorWithProgress(CallSource.Ribbon, range);
            }
            finally
            {
                // The range is released even when totalling throws.
                Marshal.ReleaseComObject(range);
            }
        }

        internal AllTotalsPanel View
        {
            get { return view; }
            set
            {
                // The old model loses the handler before the panel is swapped.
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
                case "autoCalculationChanged": view.autoCalculationChanged(m, e); break;
                case "currentColorTypeChanged": view.currentColorTypeChanged(m, e); break;
                case "currentTotalTypeChanged": view.currentTotalTypeChanged(m, e); break;
            }
        }

        internal void RegistrySave(bool position)
        {
            var reg = new adxRegistry();
            // Only the show passes true, so a hide never overwrites the stored position. When
            // there is no model, only the position is saved.
            if (position)
                reg.SumAllColorsTaskPanePosition = (int)TaskPanePosition;
            if (Model != null)
            {
                reg.SumAllColorsCurrentColorType = (int)Model.CurrentColorType;
                reg.showTheTotalSelectedIndex = (int)Model.CurrentTotalType;
                reg.InsertResultAsFormula = Model.InsertResultAsFormula;
            }
        }

        /// <summary>The range box takes the selection of the sheet.</summary>
        internal void GetRangeForTotals(SumAllColorsTaskPane taskPane)
        {
            Excel.Range selection = sbcExcelUtils.GetSelectionRange();
            if (selection != null)
                taskPane.selectRangeControllerItem.SetRange(selection, true);
        }

        internal void DoSumByColorWithProgress(CallSource callSource, Excel.Range range)
        {
            // The warning is cleared first, so it describes only this run.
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
                // A failure is logged and keeps its message, then empties the result and disables
                // paste.
                ClearCalcResult();
            }
            // The table is redrawn on every outcome, so a failed run shows an empty table.
            RefreshCalcResult("DoSumByColorWithProgress");
        }

        internal void ClearCalcResult()
        {
            if (Model == null)
                return;
            Model.CalcResult = new SumByColorArrayResult(0);
            Model.PasteEnable = false;
        }

        /// <summary>Fills the table: one row per colour of the current colour type, showing the current total.</summary>
        internal void RefreshCalcResult(string source)
        {
            if (view == null || Model == null)
                return;
            Table table = view.TotalsTreeList;
            // EndLoadNodes in finally keeps the table from staying in loading mode if adding a
            // node throws.
            table.BeginLoadNodes();
            try
            {
                table.Nodes.Clear();
                // Font rows get the sample text "Aa". Background rows get none.
                foreach (ColorData data in Model.GetColorDatas())
                    table.Nodes.Add(new TableNode(data, string.Empty, Model.CurrentColorType == ColorType.Font ? "Aa" : string.Empty, string.Empty));
            }
            finally
            {
                table.EndLoadNodes();
            }
        }

        /// <summary>Writes the current total of one row (node) or of every row, one under another, into the active cell.</summary>
        internal void Paste(Button btnPaste, TableNode node)
        {
            if (view == null || Model == null || !Model.PasteEnable)
                return;
            Excel.Range cell = adxExcelUtils.Application.excelApp.ActiveCell;
            if (cell == null)
                return;
            // A null node means every row of the table.
            var rows = node != null ? new[] { node } : view.TotalsTreeList.Nodes.ToArray();
            for (int i = 0; i < rows.Length; i++)
            {
                ColorData data = (ColorData)rows[i].GetValue(view.ValueColumn);
                data.currentTotalType = Model.CurrentTotalType;
                // Row i goes i cells below the active cell. For example, 3 rows fill the active
                // cell and the 2 cells under it. Each row's total type is set to the current one
                // first.
                adxRangeUtils.GetCells(cell, i + 1, 1).Value2 = data.CurentTotal();
            }
        }
    }
}
