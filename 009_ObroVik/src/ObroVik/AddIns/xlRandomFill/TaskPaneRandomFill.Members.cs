using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;

namespace ObroVik.AddIns.xlRandomFill
{
    /// <summary>
    /// The pane's start, its state and the button's job: the members its other pieces
    /// (TaskPaneRandomFill.cs, .ListsAndInputs.cs, .WndProcAndKeys.cs) call.
    /// </summary>
    public partial class TaskPaneRandomFill
    {
        /// <summary>The values generated for one area; fillRange writes them column by column.</summary>
        private readonly List<object> valuesList = new List<object>();
        private IntPtr shownForHost = IntPtr.Zero;
        private readonly IntPtr msg_set_menu_visible = new IntPtr(0x0047), strIntPtr = new IntPtr(0x0048);
        private readonly int msgId = 0x0400 + 0x0049;
        private bool inProgress, enabledBtnDelete, rangeCustomList;

        public TaskPaneRandomFill()
        {
            InitializeComponent();
            Localization.ui.Culture = adxAddinUtils.AddinCulture;
            selectRangeControllerItem1.RangeEditor = textBoxRange;
            registryLoad();
            updateButtonState();
        }

        /// <summary>The host, late-bound as the pane calls it (InputBox with object arguments, the custom lists).</summary>
        private dynamic ExcelApp { get { return adxExcelUtils.Application.excelApp; } }

        /// <summary>The range the range dialogs fill (the pane's range box).</summary>
        private Control editRangeControl { get { return textBoxRange; } }

        private static readonly Dictionary<string, RandomKind> kinds = new Dictionary<string, RandomKind>
        {
            { "101", RandomKind.RandomInteger }, { "102", RandomKind.RandomReal }, { "103", RandomKind.RandomDate },
            { "104", RandomKind.RandomBoolean }, { "105", RandomKind.RandomCustom }, { "106", RandomKind.RandomString },
        };

        private ExpandablePanel[] kindPanels { get { return new[] { expandablePanelnteger, expandablePanelReal, expandablePanelDate, expandablePanelBoolean, expandablePanelCustom, expandablePanelString }; } }

        private bool anyPanelExpanded()
        {
            return kindPanels.Any(p => p.Expanded);
        }

        /// <summary>The kind of values the open option group makes (its Tag), or null when all are closed.</summary>
        internal RandomKind? SelectedKind
        {
            get
            {
                ExpandablePanel panel = kindPanels.FirstOrDefault(p => p.Expanded);
                return panel == null ? (RandomKind?)null : kinds[(string)panel.Tag];
            }
        }

        /// <summary>The option groups take the pane's width, so their controls stay inside it.</summary>
        private void changeSizes()
        {
            foreach (ExpandablePanel panel in kindPanels)
                panel.Width = panelAllControls.ClientSize.Width;
        }

        private void onMainPanel_SizeChanged(object sender, EventArgs e)
        {
            changeSizes();
        }

        private void setActiveControlAsync()
        {
            ADXPostMessage(strIntPtr, IntPtr.Zero);
        }

        /// <summary>Stores the controls' values for the next session (the reverse of registryLoad).</summary>
        void registrySave()
        {
            adxRegistry reg = new adxRegistry();
            reg.fromInt = spinnerFromInt.Value;
            reg.toInt = spinnerToInt.Value;
            reg.toFloat = (double)spinnerToReal.Value;
            reg.fromFloat = (double)spinnerFromReal.Value;
            reg.fromDate = dateFrom.Value;
            reg.toDate = dateTo.Value;
            reg.isWeekend = checkBoxWeekend.Checked;
            reg.isWorkday = checkBoxWorkday.Checked;
            reg.isUniqueValuesInteger = checkBoxUniqueValuesInt.Checked;
            reg.isUniqueValuesCustom = checkBoxUniqueValuesCustomList.Checked;
            reg.isUniqueValuesReal = checkBoxUniqueValuesReal.Checked;
            reg.isUniqueValuesDate = checkBoxUniqueValuesDate.Checked;
            reg.isUniqueValuesBool = checkBoxUniqueValuesBool.Checked;
            reg.IntegerContainer = expandablePanelnteger.Expanded;
            reg.RealContainer = expandablePanelReal.Expanded;
            reg.DateContainer = expandablePanelDate.Expanded;
            reg.BooleanContainer = expandablePanelBoolean.Expanded;
            reg.CustomListContainer = expandablePanelCustom.Expanded;
            reg.StringsContainer = expandablePanelString.Expanded;
            reg.chbAZ = checkBoxAZ.Checked;
            reg.chbAZ_Shift = checkBoxAZShift.Checked;
            reg.rbLength = radioLength.Checked;
            reg.rbMask = radioMask.Checked;
            reg.edLengthValue = spinnerLength.Value;
            reg.edMaskValue = comboBoxMask.Text;
            reg.edMaskList = comboBoxMask.Items.Cast<object>().Select(Convert.ToString).ToArray();
            reg.edCustomCharSetList = comboBoxCustomCharSet.Items.Cast<object>().Select(Convert.ToString).ToArray();
            reg.edCustomCharSetValue = comboBoxCustomCharSet.Text;
            reg.chbCustom = checkBoxCustom.Checked;
            reg.chbHexadecimal = checkBoxHexadecimal.Checked;
            reg.chbDigits = checkBoxDigits.Checked;
            reg.chbSpace = checkBoxSpace.Checked;
            reg.chbSymbol = checkBoxSymbol.Checked;
            reg.comboBoxEdit1Index = comboBoxBoolean.SelectedIndex;
        }

        /// <summary>
        /// The button: behind the licence check, fills the range of the range box with values of
        /// the open option group, under the progress window (fillRange), after asking before it
        /// overwrites data.
        /// </summary>
        private void onButtonGenerate_Click(object sender, EventArgs e)
        {
            if (inProgress || !SelectedKind.HasValue)
                return;
            if (!new AdxThreadInfoCheck(AddinManager.IsCollection).Execute(Consts.GetThreadInfoProperties(), global::AddIns.Templates.Statistic.Statistic.GetInstance()))
                return;
            Excel.Range range = selectRangeControllerItem1.GetDataRange();
            if (range == null)
                return;
            if (adxExcelUtils.Application.excelApp.WorksheetFunction.CountA(range) > 0
                && Messages.ShowQuestion(AddinImages.random_generator_all_16_64, Localization.messages.msgOverwriteDestinationData, Localization.strings.ProductNameShort, MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            inProgress = true;
            try
            {
                ProgressForm.DialogExecuteThread(fillRange, true, SelectedKind.Value, Localization.strings.ProductNameShort);
                registrySave();
            }
            finally
            {
                ADXPostMessage((IntPtr)msgId, IntPtr.Zero);
            }
        }
    }

    /// <summary>An address the range dialog gave back ("[Book]Sheet!A1:B2" or "A1:B2"): selects it in Excel.</summary>
    internal class RangeTextParser
    {
        private readonly string address;

        public RangeTextParser(string address)
        {
            this.address = address;
        }

        public void SelectRange()
        {
            Excel.Range range = adxExcelUtils.Application.excelApp.Range[address];
            ((Excel._Worksheet)range.Worksheet).Activate();
            range.Select();
        }
    }
}
