/*
 * Declares the model-view-controller contracts for the single-colour sum by color task pane.
 * Compared with the all-colours contracts, the controller adds a picker mode, a left-click action
 * and a method that captures a cell colour range under a given control. The model adds separate
 * target background and font colours, current colour indexes and read-only sum, minimum, maximum,
 * average and count for the current colour. Observers registered with attach are told of picker
 * mode, target colour, colour index and enable-state changes as well.
 */
using System;
using System.Runtime.InteropServices;

using ObroVik.AddIns.xlSumByColor.SumOneColor;
namespace ObroVik.AddIns.xlSumByColor.SumOnlyOneColor
{
    [ComVisible(false)]
    public enum CurrentView : int
    {
        /// <summary>
        /// View1 to View6 map to 0 through 5, the same numbering as the all-colours view enum.
        /// </summary>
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
        void DoMouseLeftClick();
        void RefreshCalcResult(string source);
        void Paste(ObroVik.AddIns.Templates.CustomControls.CustomButton btnPaste);
        void GetRangeForTotals(SumOnlyOneColorTaskPane taskPane);
        /// <summary>
        /// Returns a Boolean, unlike the void GetRangeForTotals; AUnderControl is the WinForms
        /// control passed in.
        /// </summary>
        bool GetRangeForCellColor(System.Windows.Forms.Control AUnderControl);
        void ClearCalcResult();
        void FocusExcelSheet();
        /// <summary>
        /// Picker mode is a settable controller property, while the model's DoPickerModeChanged
        /// takes no argument.
        /// </summary>
        bool isPickerMode { get; set; }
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
        /// <summary>
        /// Read-only, so only the implementation decides when a colour counts as selected.
        /// </summary>
        bool isColorSelected { get; }
        bool AutoCalculation { get; set; }
        SumByColorArrayResult CalcResult { get; set; }
        void attach(IsbcModelObserver imo);
        void deattach(IsbcModelObserver imo);
        bool PasteEnable { get; set; }
        bool CalculateEnable { get; set; }
        bool AutoCalculateEnable { get; set; }
        ColorType CurrentColorType { get; set; }
        /// <summary>
        /// Colour values are plain int, kept apart for background and font targets, next to
        /// separate background and font index properties.
        /// </summary>
        int TargetBackgroundExcelColor { get; set; }
        int TargetFontExcelColor { get; set; }
        int CurrentExcelColor { get; set; }
        int CurrentExcelBackgroundIndex { get; set; }
        int CurrentExcelFontIndex { get; set; }
        int CurrentColorIndex { get; }
        void DoPickerModeChanged();
        double CurrentSum { get; }
        double CurrentMin { get; }
        double CurrentMax { get; }
        double CurrentAvg { get; }
        /// <summary>
        /// Count is a double like the other statistics rather than an integer.
        /// </summary>
        double CurrentCount { get; }
    }

    /// <summary>
    /// Eight change callbacks receive the model and a ModelEventArgs; fullRefresh receives only the
    /// model.
    /// </summary>
    public interface IsbcModelObserver
    {
        void pasteEnableChanged(IsbcModel model, ModelEventArgs e);
        void calculateEnableChanged(IsbcModel model, ModelEventArgs e);
        void autoCalculateEnableChanged(IsbcModel model, ModelEventArgs e);
        void autoCalculationChanged(IsbcModel model, ModelEventArgs e);
        void currentColorTypeChanged(IsbcModel model, ModelEventArgs e);
        void currentColorIndexChanged(IsbcModel model, ModelEventArgs e);
        void pickerModeChanged(IsbcModel model, ModelEventArgs e);
        void targetColorChanged(IsbcModel model, ModelEventArgs e);
        void fullRefresh(IsbcModel model);
    }

    [ComVisible(false)]
    public interface IsbcView
    {
        void SetFocusToFirstRangeControl();
        void setController(IsbcController cont);
        void InitControlsState();
        /// <summary>
        /// The model can be handed to the view through setModel, while the Model property itself is
        /// read-only here.
        /// </summary>
        void setModel(IsbcModel modl);
        IntPtr XLDESK_Handle { get; set; }
        IntPtr Handle { get; }
        bool Enable { get; set; }
        bool Active { get; }
        void SetCalcResult(SumByColorArrayResult CalcResult);
        IsbcModel Model { get; }
        string TargetColorRangeText { get; }
        string RangeText { get; }
        /// <summary>
        /// CellColorText is the only settable text; RangeText and TargetColorRangeText are
        /// read-only.
        /// </summary>
        string CellColorText { get; set; }
    }
}
