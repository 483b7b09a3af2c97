using System;
using System.Drawing;
using ObroVik.MSO;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.XL;
using ObroVik.XL;
using ObroVik.AddIns.xlSelectSpecialCells.Localization;

namespace ObroVik.AddIns.xlSelectSpecialCells
{
    /// <summary>
    /// Select Special Cells in the suite: its button in the Search group's select box opens the
    /// task pane (after the licence check), whose controls select the cells.
    /// </summary>
    internal partial class AddinManager : IModule
    {
        private ADXAddinModule module;
        public ADXExcelAppEvents events;
        internal bool enableTaskPane;
        private ADXRibbonButton ribbonButton;

        private static AddinManager instance;
        internal static AddinManager Getinstance()
        {
            return instance;
        }

        internal AddinManager(IMainModule mainModule)
        {
            instance = this;
            events = mainModule.GetEvents();
            module = mainModule.Instance;
            EnableButtonsManager.Add(this);
        }

        public static string OptionsKey
        {
            get
            {
                return adxRegSettings.GetOptionsRegistryKey(strings.ProductName, _TalraRen.Localization.strings.UserSettingsRegistryName);
            }
        }

        internal ADXExcelTaskPanesCollectionItem TaskPaneItem
        {
            get
            {
                return XlTaskPanesManager.GetItem(typeof(SelectSpecialCellsTaskPane), item =>
                {
                    item.Position = ADXExcelTaskPanePosition.ADXTaskPanePosition_Right;
                    item.IsHiddenStateAllowed = false;
                    item.CloseButton = true;
                });
            }
        }

        /// <summary>The pane opens only when the licence check passes; it starts on the types (panel type 0).</summary>
        private void onRibbonButton_Click(object sender, IRibbonControl control, bool pressed)
        {
            if (!new AdxThreadInfoCheck(true).Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance()))
                return;
            enableTaskPane = true;
            XlTaskPanesManager.ShowTaskPane(TaskPaneItem, true);
            (TaskPaneItem.TaskPaneInstance as SelectSpecialCellsTaskPane)?.InitControls(0);
        }

        void IModule.EnableButtons(bool enable)
        {
            if (ribbonButton != null)
                ribbonButton.Enabled = enable;
        }

        public void GetRibbonTab(ADXRibbonTab tab)
        {
        }

        public void GetRibbonGroup(ADXRibbonGroup group)
        {
        }

        public void GetRibbonBox(ADXRibbonBox box)
        {
            if (ribbonButton == null && box != null && box.Id == "TabIxnenexTools_GroupSearch_BoxSelect")
            {
                ribbonButton = new ADXRibbonButton(module.GetContainer());
                box.Controls.Add(ribbonButton);
                ribbonButton.Caption = ui.RibbonButtonSelectSpecialCells;
                ribbonButton.Id = "TabIxnenexTools_GroupSearch_ButtonSelectSpecialCells";
                ribbonButton.Size = ADXRibbonXControlSize.RibbonControlSizeLarge;
                ribbonButton.ScreenTip = ui.RibbonButtonSelectSpecialCellsScreenTip;
                ribbonButton.SuperTip = ui.RibbonButtonSelectSpecialCellsSuperTipR2017;
                ribbonButton.ImageTransparentColor = Color.Transparent;
                ribbonButton.Glyph = AddinImages.select_special_cells_all_16_64.ToBitmap();
                ribbonButton.Ribbons = ADXRibbons.msrExcelWorkbook;
                ribbonButton.OnClick += new ADXRibbonOnAction_EventHandler(this.onRibbonButton_Click);
            }
        }

        public void PopulateRibbonContextMenus(ADXAddinModule addinModule)
        {
        }

        public void Undo(string operationId)
        {
        }
    }
}
