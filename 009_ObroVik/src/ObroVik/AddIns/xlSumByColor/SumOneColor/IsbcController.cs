/*
 * Defines the model-view-controller contracts for the single-color sum panel. The controller
 * exposes its view and model, runs the sum over an Excel selection, and pastes or clears the
 * result. The view receives its controller through setController and displays a
 * SumByColorArrayResult. The model holds the color choice, enable flags and computed totals, and
 * it reports changes to IsbcModelObserver instances registered with attach. Every type here except
 * the observer interface is marked hidden from COM.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

using ObroVik.AddIns.xlSumByColor.Actions;

using ObroVik.MSO;

using DevExpress.XtraEditors;
using ObroVik.XL;

using DevExpress.Utils.Win;

using ObroVik.AddIns.xlSumByColor.Classes;

namespace ObroVik.AddIns.xlSumByColor.SumOneColor
{
    [ComVisible(false)]
    public delegate void TotalTypeHandler(IsbcView sender, TotalTypeEventArgs e);
    [ComVisible(false)]
    public delegate void SelectionHandler(IsbcView sender, SelectionEventArgs e);
    [ComVisible(false)]
    public delegate void ColorTypeHandler(IsbcView sender, ColorTypeEventArgs e);
    [ComVisible(false)]
    public delegate void ViewHandler(IsbcView sender, ViewEventArgs e);

    [ComVisible(false)]
    public enum CurrentView
    {
        View1,
        View2,
        View3,
        View4,
        View5,
        View6
    }

    [ComVisible(false)]
    public interface IsbcController
    {
        void RefreshCalcResult(String source);
        void DoSumByColorWithProgress(CallSource callSource, Microsoft.Office.Interop.Excel.Range selection);
        void Paste(SimpleButton btnPaste);
        void GetRangeForTotals(Control AUnderControl);
        void ClearCalcResult();
        Microsoft.Office.Interop.Excel.Range GetSelectionUsedRange();

        Boolean isPickerMode { get; set; }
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
        Boolean AutoCalculation { get; set; }
        SumByColorArrayResult CalcResult { get; set; }

        /// <summary>
        /// attach and deattach add and remove observers whose callbacks are listed in
        /// IsbcModelObserver.
        /// </summary>
        void attach(IsbcModelObserver imo);
        void deattach(IsbcModelObserver imo);

        bool PasteEnable { get; set; }
        bool CalculateEnable { get; set; }
        ColorType CurrentColorType { get; set; }
        int CurrentExcelColor { get; set; }
        int CurrentExcelBackgroundIndex { get; set; }
        int CurrentExcelFontIndex { get; set; }

        /// <summary>
        /// Only a getter is declared here, unlike the settable color, background and font index
        /// properties above.
        /// </summary>
        int CurrentColorIndex { get; }
        
        void DoPickerModeChanged();
        /// <summary>
        /// The five statistics are read-only and all typed double, CurrentCount included.
        /// </summary>
        double CurrentSum { get; }
        double CurrentMin { get; }
        double CurrentMax { get; }
        double CurrentAvg { get; }
        double CurrentCount { get; }

    }

    [ComVisible(false)]
    public interface IsbcView
    {
        /// <summary>
        /// The view gets its controller here, so it must be called before the view forwards any
        /// user action to a controller.
        /// </summary>
        void setController(IsbcController cont);
        
        void InitControlsState();

        bool Active { get; }

        ComboBoxEdit ListColors { get; }
        void SelectionChange(Range selection);

        void SetCalcResult(SumByColorArrayResult CalcResult);
        IsbcModel Model { get; }
        String RangeText { get; }
    }

    /// <summary>
    /// Inside this delegate, IsbcModel is a generic type parameter that hides the interface of the
    /// same name, so sender's type is whatever the use site supplies.
    /// </summary>
    [ComVisible(false)]
    public delegate void ModelHandler<IsbcModel>(IsbcModel sender, ModelEventArgs e);

    /// <summary>
    /// This interface carries no ComVisible(false) attribute. Each method reports one kind of model
    /// change with event arguments, and fullRefresh takes only the model.
    /// </summary>
    public interface IsbcModelObserver
    {
        void pasteEnableChanged(IsbcModel model, ModelEventArgs e);
        void autoCalculationChanged(IsbcModel model, ModelEventArgs e);
        void currentColorTypeChanged(IsbcModel model, ModelEventArgs e);
        void currentColorIndexChanged(IsbcModel model, ModelEventArgs e);
        void pickerModeChanged(IsbcModel model, ModelEventArgs e);
        void fullRefresh(IsbcModel model);
    }
}
