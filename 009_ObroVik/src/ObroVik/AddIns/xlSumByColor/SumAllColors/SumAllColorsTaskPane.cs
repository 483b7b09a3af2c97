using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.MSO;
using ObroVik.XL;
using ui = ObroVik.AddIns.xlSumByColor.Localization.ui;

namespace ObroVik.AddIns.xlSumByColor.SumAllColors
{
    /// <summary>
    /// The all-colours pane: the range box on top, the totals panel (AllTotalsPanel) inside and
    /// the suite's bottom panel; its model keeps the last totals.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SumAllColorsTaskPane : ADXExcelTaskPane, ICommonTaskPane
    {
        internal SbcModel _sbcModel;
        internal AllTotalsPanel allTotalsPanel;
        private System.ComponentModel.IContainer components;
        public ObroVik.AddIns.AdxControls.TextBox textBoxRange;
        internal TaskPaneTemplate mainTemplate;
        private SelectRangeController selectRangeController;
        internal SelectRangeControllerItem selectRangeControllerItem;

        private sbcController Controller { get { return sbcController.CurrentInstance; } }

        public SumAllColorsTaskPane()
        {
            InitializeComponent();
            // Both sides are scaled for the current DPI, so the 16-pixel icon stays the same
            // physical size on high-DPI screens.
            Icon = new Icon(AddinImages.sum_all_colors_all_16_64, DPIUtils.GetDPISize(16, DPI), DPIUtils.GetDPISize(16, DPI));
            Text = ui.SumAllColorsTaskPaneCaption;
            textBoxRange.Placeholder = ObroVik.AddIns.Templates.Localization.ui.SelectRangePlaceholder;
            mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
            allTotalsPanel = new AllTotalsPanel();
            allTotalsPanel.Initialize(this);
            mainTemplate.InnerPanel.Controls.Add(allTotalsPanel);
            allTotalsPanel.Dock = DockStyle.Fill;
            _sbcModel = new SbcModel();
            // The model must exist, load its settings and restore the colour type before
            // InitControlsState, so the controls open in the saved state.
            _sbcModel.RegistryLoad();
            _sbcModel.CurrentColorType = (ColorType)new adxRegistry().SumAllColorsCurrentColorType;
            allTotalsPanel.InitControlsState();
            // The controller can be null when the pane is built before it; it then gets the panel
            // on the ribbon path instead.
            if (Controller != null)
                Controller.View = allTotalsPanel;
        }

        internal AllTotalsPanel View { get { return allTotalsPanel; } }

        public void changeSizes()
        {
            // The box stretches to the template's width minus its left offset and the right
            // indent. For example, 350 - 13 - 12 = 325.
            textBoxRange.Size = new Size(mainTemplate.ContentWidth - textBoxRange.Left - DPIUtils.GetDefaultPanelRightIndent(DPI), textBoxRange.Height);
        }

        private void onBeforeTaskPaneShow(object sender, ADXBeforeTaskPaneShowEventArgs e)
        {
            // The pane becomes visible only when the ribbon tagged the item or the controller set
            // enableTaskPane. Any other show request keeps it hidden.
            Visible = Item.Tag == XlTaskPanesManager.ShownFromRibbonTag || (Controller != null && Controller.enableTaskPane);
            if (Controller != null)
                Controller.enableTaskPane = false;
            // The tag and the flag are reset on every show, so each later show needs a new
            // request.
            Item.Tag = null;
            if (Visible)
                allTotalsPanel.InitControlsState();
        }

        private void onAfterTaskPaneShow(object sender, ADXAfterTaskPaneShowEventArgs e)
        {
            Controller.TaskPanePosition = Item.Position;
            Controller.RegistrySave(true);
        }

        private void onAfterTaskPaneHide(object sender, ADXAfterTaskPaneHideEventArgs e)
        {
            // Hiding turns off auto calculation and empties the totals. The settings are saved
            // without the position (false), so the last shown position stays stored.
            _sbcModel.AutoCalculation = false;
            Controller.ClearCalcResult();
            Controller.RegistrySave(false);
        }

        /// <summary>A new range: with auto calculation on it is totalled, else Calculate is enabled.</summary>
        private void onItemAddressChanged(object sender, AddressChangedEventArgs e)
        {
            // Only the pane's own range item counts, and only once a controller with a panel
            // exists.
            if (Controller == null || Controller.View == null || e.Item != selectRangeControllerItem)
                return;
            if (_sbcModel.AutoCalculation && e.Item.Valid)
            {
                var range = e.Item.GetDataRange();
                if (range != null)
                    Controller.DoSumByColorWithProgress(CallSource.SelectionChange, range);
            }
            // This runs even without auto calculation, so the panel can enable Calculate for the
            // new range.
            allTotalsPanel.JustCalculated(e.Item);
        }

        void ICommonTaskPane.ProcessUserClosesTaskPane()
        {
            // Clearing the flag keeps the closed pane from showing again until the ribbon asks for
            // it.
            Controller.enableTaskPane = false;
            Controller.ClearCalcResult();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainTemplate = new TaskPaneTemplate();
            this.textBoxRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.selectRangeController = new SelectRangeController(this.components);
            this.selectRangeControllerItem = new SelectRangeControllerItem(this.components);
            this.SuspendLayout();
            this.mainTemplate.Dock = DockStyle.Fill;
            this.mainTemplate.BackColor = Color.White;
            this.mainTemplate.HeaderPanel.Controls.Add(this.textBoxRange);
            this.mainTemplate.HeaderPanel.Dock = DockStyle.Top;
            this.mainTemplate.HeaderPanel.Size = new Size(350, 48);
            this.mainTemplate.InnerPanel.Dock = DockStyle.Fill;
            this.mainTemplate.SizeChanged += (s, e) => changeSizes();
            this.textBoxRange.Location = new Point(13, 12);
            this.textBoxRange.Size = new Size(325, 24);
            this.selectRangeController.Items.Add(this.selectRangeControllerItem);
            this.selectRangeController.ParentForm = this;
            this.selectRangeController.ItemAddressChanged += new AddressChangedEventHandler(this.onItemAddressChanged);
            this.selectRangeControllerItem.IsInitial = true;
            this.selectRangeControllerItem.RangeEditor = this.textBoxRange;
            this.selectRangeControllerItem.SelectOptions.AllowMultiareas = true;
            this.selectRangeControllerItem.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItem.ShowSelectRangeButton = true;
            this.ClientSize = new Size(350, 500);
            this.Controls.Add(this.mainTemplate);
            this.Name = "SumAllColorsTaskPane";
            this.ADXBeforeTaskPaneShow += new ADXBeforeTaskPaneShowEventHandler(this.onBeforeTaskPaneShow);
            this.ADXAfterTaskPaneShow += new ADXAfterTaskPaneShowEventHandler(this.onAfterTaskPaneShow);
            this.ADXAfterTaskPaneHide += new ADXAfterTaskPaneHideEventHandler(this.onAfterTaskPaneHide);
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the range controller and its item.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
