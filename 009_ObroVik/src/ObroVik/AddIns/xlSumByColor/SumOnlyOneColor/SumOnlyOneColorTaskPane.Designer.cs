namespace ObroVik.AddIns.xlSumByColor.SumOnlyOneColor
{
    partial class SumOnlyOneColorTaskPane
    {
        /// <summary>
        /// The pane: the template (header with the range box, inner panel for the totals panel,
        /// bottom panel), the range item of the data range and the item of the colour cell.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainTemplate = new ObroVik.AddIns.Templates.TaskPaneTemplate();
            this.textBoxRange = new ObroVik.AddIns.AdxControls.TextBox();
            this.selectRangeController = new ObroVik.AddIns.Controllers.SelectRangeController(this.components);
            this.selectRangeControllerItem = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.selectRangeControllerItemColor = new ObroVik.AddIns.Controllers.SelectRangeControllerItem(this.components);
            this.mainTemplate.HeaderPanel.SuspendLayout();
            this.SuspendLayout();
            this.mainTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.BackColor = System.Drawing.Color.White;
            this.mainTemplate.HeaderPanel.Controls.Add(this.textBoxRange);
            this.mainTemplate.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.mainTemplate.HeaderPanel.Size = new System.Drawing.Size(350, 48);
            this.mainTemplate.InnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTemplate.Name = "mainTemplate";
            this.mainTemplate.SizeChanged += new System.EventHandler(this.onMainTemplate_SizeChanged);
            this.textBoxRange.Location = new System.Drawing.Point(13, 12);
            this.textBoxRange.Name = "textBoxRange";
            this.textBoxRange.Size = new System.Drawing.Size(325, 24);
            this.textBoxRange.TabIndex = 0;
            this.selectRangeController.Items.Add(this.selectRangeControllerItem);
            this.selectRangeController.Items.Add(this.selectRangeControllerItemColor);
            this.selectRangeController.ParentForm = this;
            this.selectRangeController.ItemAddressChanged += new ObroVik.AddIns.Controllers.AddressChangedEventHandler(this.selectRangeController_ItemAddressChanged);
            this.selectRangeControllerItem.IsInitial = true;
            this.selectRangeControllerItem.RangeEditor = this.textBoxRange;
            this.selectRangeControllerItem.SelectOptions.AllowMultiareas = true;
            this.selectRangeControllerItem.SelectOptions.AutoSelect = true;
            this.selectRangeControllerItem.ShowSelectRangeButton = true;
            this.selectRangeControllerItemColor.SelectOptions.OneCell = true;
            this.selectRangeControllerItemColor.ShowSelectRangeButton = true;
            this.ClientSize = new System.Drawing.Size(350, 500);
            this.Controls.Add(this.mainTemplate);
            this.Name = "SumOnlyOneColorTaskPane";
            this.Load += new System.EventHandler(this.on_Load);
            this.Shown += new System.EventHandler(this.on_Shown);
            this.Activated += new System.EventHandler(this.on_Activated);
            this.Deactivate += new System.EventHandler(this.on_Deactivate);
            this.VisibleChanged += new System.EventHandler(this.on_VisibleChanged);
            this.ADXBeforeTaskPaneShow += new ObroVik.XL.ADXBeforeTaskPaneShowEventHandler(this.on_ADXBeforeTaskPaneShow);
            this.ADXAfterTaskPaneShow += new ObroVik.XL.ADXAfterTaskPaneShowEventHandler(this.on_ADXAfterTaskPaneShow);
            this.ADXAfterTaskPaneHide += new ObroVik.XL.ADXAfterTaskPaneHideEventHandler(this.on_ADXAfterTaskPaneHide);
            this.ADXPostMessageReceived += new ObroVik.XL.ADXPostMessageReceivedEventHandler(this.on_ADXPostMessageReceived);
            this.ADXSplitterMove += new ObroVik.XL.ADXExcelTaskPane.ADXSplitterMoveEventHandler(this.on_ADXSplitterMove);
            this.ADXCloseButtonClick += new ObroVik.XL.ADXCloseButtonClickEventHandler(this.on_ADXCloseButtonClick);
            this.ADXBeforeCellEdit += new ObroVik.XL.ADXBeforeCellEditEventHandler(this.SumOnlyOneColorTaskPane_ADXBeforeCellEdit);
            this.ADXAfterCellEdit += new ObroVik.XL.ADXAfterCellEditEventHandler(this.SumOnlyOneColorTaskPane_ADXAfterCellEdit);
            this.mainTemplate.HeaderPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
