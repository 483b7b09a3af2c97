/*
 * Declares the model-view-controller contracts for the all-colours sum by color task pane. The
 * controller takes requests such as recalculation, paste, clearing results and capturing the
 * totals range, and exposes the view and model it works with. The model holds the calculation
 * result and settings such as colour type, total type and automatic calculation, offers
 * RegistryLoad and RegistrySave, and reports changes to observers registered with attach and
 * removed with deattach. The view shows results in a DevExpress tree list.
 */
using System;
using System.Runtime.InteropServices;

using ObroVik.AddIns.xlSumByColor.SumOneColor;
namespace ObroVik.AddIns.xlSumByColor.SumAllColors
{
    /// <summary>
    /// View1 to View6 map to 0 through 5; ComVisible(false) keeps the type out of COM type
    /// information.
    /// </summary>
    [ComVisible(false)]
    public enum CurrentView : int
    {
        View1 = 0,
        View2 = 1,
        View3 = 2,
        View4 = 3,
        View5 = 4,
        View6 = 5,
    }

    [ComVisible(false)]
    public interface IsbcController
    {
        void RefreshCalcResult(string source);
        void Paste(ObroVik.AddIns.Templates.CustomControls.CustomButton btnPaste);
        /// <summary>
        /// Takes the concrete SumAllColorsTaskPane rather than an interface, so this contract is
        /// tied to that pane type.
        /// </summary>
        void GetRangeForTotals(SumAllColorsTaskPane taskPane);
        void ClearCalcResult();
        void FocusExcelSheet();
        ObroVik.XL.ADXExcelTaskPanePosition TaskPanePosition { get; set; }
        CurrentView TypeView { get; set; }
        IsbcView View { get; set; }
        IsbcModel Model { get; }
        bool AutoShowByManager { get; }
        bool UserWantToShowPanel { get; set; }
    }

    [ComVisible(false)]
    public interface IsbcModel
    {
        void RegistryLoad();
        void RegistrySave();
        bool NoData { get; }
        bool NoDataForCurrentTotalType { get; }
        bool AutoCalculation { get; set; }
        SumByColorArrayResult CalcResult { get; set; }
        void attach(IsbcModelObserver imo);
        void deattach(IsbcModelObserver imo);
        bool PasteEnable { get; set; }
        bool CalculateEnable { get; set; }
        ColorType CurrentColorType { get; set; }
        TotalType CurrentTotalType { get; set; }
    }

    /// <summary>
    /// Each change callback receives the model that changed and a ModelEventArgs; fullRefresh
    /// receives only the model.
    /// </summary>
    public interface IsbcModelObserver
    {
        void pasteEnableChanged(IsbcModel model, ModelEventArgs e);
        void autoCalculationChanged(IsbcModel model, ModelEventArgs e);
        void currentColorTypeChanged(IsbcModel model, ModelEventArgs e);
        void currentTotalTypeChanged(IsbcModel model, ModelEventArgs e);
        void fullRefresh(IsbcModel model);
    }

    /// <summary>
    /// Handle and XLDESK_Handle are window handles as IntPtr, and the results tree list and its
    /// colour column are exposed directly to callers.
    /// </summary>
    [ComVisible(false)]
    public interface IsbcView
    {
        void setController(IsbcController cont);
        void InitControlsState();
        void ResizeResultsTree();
        IntPtr Handle { get; }
        bool Enable { get; set; }
        bool Active { get; }
        DevExpress.XtraTreeList.TreeList TotalsTreeList { get; }
        DevExpress.XtraTreeList.Columns.TreeListColumn ColorColumn { get; }
        void SetCalcResult(SumByColorArrayResult CalcResult);
        IsbcModel Model { get; }
        string RangeText { get; }
        IntPtr XLDESK_Handle { get; set; }
    }
}
