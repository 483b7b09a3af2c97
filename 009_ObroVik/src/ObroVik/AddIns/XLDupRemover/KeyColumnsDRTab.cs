/*
 * Drives the duplicate-remover wizard step where the user picks the key columns that rows are
 * compared on. It also sets the matching options: skip empty cells, ignore extra spaces and
 * case-sensitive match. FillColumns builds one checkable table row per entry of the source's
 * RangeColumns, and each row's Tag holds its ColumnData. When the panel gets a parent, or
 * InitializeFastStep runs, applyLanguage and doSelectedChange refresh captions, options, counts
 * and the header tooltip image. Validate checks the source range and writes the checked columns
 * into the wizard scenario, then checkSelectedCount enforces column limits and copies the checked
 * columns into SourceSSR.KeyColumns. Checkbox handlers write straight into the shared
 * owner.Options.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.Templates.CustomControls;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLDupRemover.Actions;
using ObroVik.AddIns.XLDupRemover.Localization;

namespace ObroVik.AddIns.XLDupRemover
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class KeyColumnsDRTab : CustomTab
	{
        private System.ComponentModel.IContainer components;
        private WizardStepControl wizardStepControl;
        private Table table;
        private TableColumn tableColumnName;
        private TableColumn tableColumnFirstRangeRowContent;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxIgnoreEmptyValues;
        internal CheckBoxHeaderRows checkBoxDataRangeHasHeader;
        private ObroVik.AddIns.AdxControls.Label labelSelectedCount;
        private ObroVik.AddIns.AdxControls.Button buttonUnselectAll;
        private ObroVik.AddIns.AdxControls.Button buttonAutoSelect;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxCaseSensitive;
        private ObroVik.AddIns.AdxControls.CheckBox checkBoxIgnoreExtraSpaces;
        
		/// <summary>
		/// Stays true until the first FillColumns, so only that first fill checks every column
		/// automatically.
		/// </summary>
		private bool firstColumnsFill = true;

		public KeyColumnsDRTab(DrwWizard wizard)
			: base(true, 3, 4)
		{
			owner = wizard;
			TabKindID = TabKind.KeyColumnsDRTab;

			InitializeComponent();
			this.wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites.Duplicate_remover_step_3;
            // The CheckedChanged handlers are already wired by InitializeComponent, so these
            // assignments may write the same values back into Options.
            this.checkBoxCaseSensitive.Checked = this.owner.Options.CaseSensitiveMatch;
            this.checkBoxIgnoreExtraSpaces.Checked = this.owner.Options.IgnoreExtraSpaces;
			this.Initialize();
			// On resize the table height is recapped and the option checkboxes are re-chained.
			this.Resize += new EventHandler(on_Resize);

			applyLanguage();
            this.relocateManually();
        }

        private void applyLanguage()
		{
			this.tableColumnName.Caption = ui.NamesColumnSSR;
			this.tableColumnFirstRangeRowContent.Caption = ui.FirstRowDataColumn;
			this.checkBoxIgnoreEmptyValues.Text = ui.cbIgnoreEmptyValuesSSR;
			this.checkBoxIgnoreExtraSpaces.Text = ui.cbIgnoreExtraSpacesSSR;
			this.checkBoxDataRangeHasHeader.Text = ui.cbDataRangeHasHeaderSSR;
			this.labelSelectedCount.Text = ui.lblSelectedCountSSR;
			// The three duplicate-finding modes get the duplicates caption, and every other mode
			// gets the uniques caption.
			if ((owner.Options.FindDataTypeSSR == FindDataTypeSSR.fdsDuplicates) || (owner.Options.FindDataTypeSSR == FindDataTypeSSR.fdsDuplicatesAnd1stOne) || (owner.Options.FindDataTypeSSR == FindDataTypeSSR.fds1stOneOfDuplicates))
				this.wizardStepControl.CaptionText = ui.txtKeyColumnsDRduplicates;
			else
				this.wizardStepControl.CaptionText = ui.txtKeyColumnsDRuniques;
			this.buttonAutoSelect.Text = ui.btnAutoSelect;
			this.buttonUnselectAll.Text = ui.btnUnselectAll;
			this.checkBoxCaseSensitive.Text = ui.cbCaseSensitive;
		}

        private void relocateManually()
        {
            // At 144 DPI the header checkbox is shifted one pixel left.
            if (DPI == 144)
            {
                this.checkBoxDataRangeHasHeader.Location = new System.Drawing.Point(this.checkBoxDataRangeHasHeader.Location.X - 1, this.checkBoxDataRangeHasHeader.Location.Y);
            }
        }

		private void resizeTree(Table treeList)
		{
			// Caps auto-height so the table's bottom stays a DPI-scaled offset above the parent's
			// bottom edge. For example, parent height 420 and top 132 give 288 minus the scaled
			// offset.
			treeList.AutoHeightMaxValue = treeList.Parent.Height - treeList.Top - DPIUtils.GetDPISize(adxUtils.TreeListBottomOffset89, this.DPI);
		}

		private void refreshItemsCountLabelsSSR()
		{
			// Shows the checked row count against the total row count.
			this.labelSelectedCount.Text = String.Format(Templates.Localization.ui.SelectedColumnsFormat, this.table.CheckedNodesCount, this.table.Nodes.Count);
		}

		internal void SetAllColumnsChecked(bool checkedValue)
		{
			if (checkedValue)
				table.CheckAllNodes();
			else
				table.UncheckAllNodes();
		}

		/// <summary>
		/// Throws a warning when no column is checked or too many are. The limit is 400 on Excel
		/// 2007 and later and 80 on earlier versions, halved when IgnoreExtraSpaces is on. For
		/// example, 250 checked with extra spaces ignored on Excel 2007 gives max 200, and the
		/// message reports 50 over.
		/// </summary>
		private void checkSelectedCount()
		{
			ActionProcess ap = this.owner.ActionProcess;
			int selectedCount = table.CheckedNodesCount;
			if (selectedCount < 1)
				throw new EAdxExcelAddinWarning(ObroVik.AddIns.XLDupRemover.Localization.messages.msgWarningNoKeyColumnsSelect);
			int maxColumns, maxColumnsIgnoreExtraSpaces;
			if (adxExcelUtils.Application.appVersion >= ExcelVersion.Excel2007)     // Excel 2007 and later
			{
				maxColumns = 400;
				maxColumnsIgnoreExtraSpaces = 200;
			}
			else    // Excel 2003 and earlier
			{
				maxColumns = 80;
				maxColumnsIgnoreExtraSpaces = 40;
			}
			int maxKeyColumns = this.owner.Options.IgnoreExtraSpaces ? maxColumnsIgnoreExtraSpaces : maxColumns;
			if (selectedCount > maxKeyColumns)
				throw new EDRETooManyKeyColumnsWarning(String.Format(ObroVik.AddIns.XLDupRemover.Localization.messages.msgTooManykeyColumnsWarning, selectedCount, AddinManager.CaptionProductNameShort, maxKeyColumns, selectedCount - maxKeyColumns));
			// KeyColumns is cleared only after both checks pass, so a thrown warning leaves the
			// previous key columns in place; refill follows table order.
			ap.SourceSSR.KeyColumns.Clear();
			foreach (TableNode node in table.Nodes)
			{
				// Tag was set to the column's ColumnData by FillColumns.
				ColumnData data = (ColumnData)node.Tag;
				if (node.Checked)
					ap.SourceSSR.KeyColumns.Add(data);
			}
		}

		private SpriteSet getHeaderTooltipImage()
		{
			// Without an owner or action process there is no image to choose.
			if (owner == null)
				return null;
			if (this.owner.ActionProcess == null)
				return null;
			switch (this.owner.ActionProcess.Options.FindDataTypeSSR)
			{
				case FindDataTypeSSR.fdsDuplicates:
					return AddinDPISprites.Duplicate_remover_dupl;
				case FindDataTypeSSR.fdsDuplicatesAnd1stOne:
					return AddinDPISprites.Duplicate_remover_dupl_1st_occur;
				case FindDataTypeSSR.fdsUniques:
					return AddinDPISprites.Duplicate_remover_uniques;
				case FindDataTypeSSR.fdsUniquesAnd1stOne:
					return AddinDPISprites.Duplicate_remover_uniques_1st_occur;
				case FindDataTypeSSR.fds1stOneOfDuplicates:
					return AddinDPISprites.Duplicate_remover_uniques_1st_occur;
				default:
					return null;
			}
		}

		/// <summary>
		/// Syncs the empty-cells checkbox from Options and selects the source range in Excel when
		/// it is not empty.
		/// </summary>
		private void doSelectedChange()
		{
			ActionProcess ap = this.owner.ActionProcess;
			checkBoxIgnoreEmptyValues.Checked = this.owner.Options.SkipEmptyCells;
			if (!ap.SourceSSR.Item.IsEmpty())
				ap.SourceSSR.Item.Select(false);
			refreshItemsCountLabelsSSR();
			// Prevents the step from showing with zero key columns: if none are checked, all get
			// checked.
			if (table.CheckedNodesCount == 0)
				SetAllColumnsChecked(true);
			if ((table.FocusedNode == null) && (table.Nodes.Count > 0))
				table.FocusedNode = table.FirstNode;
			this.wizardStepControl.CaptionSuperToolTipImageSprite = getHeaderTooltipImage();
		}

		internal void OnSelectedChanging()
		{
			checkSelectedCount();
		}

		/// <summary>
		/// With onlyRefreshText true and existing rows, check states are kept and only texts are
		/// rewritten; otherwise rows are rebuilt unchecked. The text loop indexes table.Nodes by
		/// RangeColumns.Count, so in refresh mode the row count must match the column count.
		/// </summary>
		internal void FillColumns(bool onlyRefreshText)
		{
			ActionProcess ap = this.owner.ActionProcess;
			this.table.BeginLoadNodes();
			try
			{
				if (!onlyRefreshText || table.Nodes.Count <= 0)
				{
					this.table.Nodes.Clear();
					for (int i = 0; i < ap.SourceSSR.RangeColumns.Count; i++)
						table.Nodes.Add(false, string.Empty, string.Empty).Tag = ap.SourceSSR.RangeColumns[i];
				}

				int j = 0;
				int displayIndex = 1;
				while (j < ap.SourceSSR.RangeColumns.Count)
				{
					TableNode node = table.Nodes[j];
					node.SetValue(tableColumnName, ap.SourceSSR.RangeColumns[j].Name);
					node.SetValue(tableColumnFirstRangeRowContent, ap.SourceSSR.RangeColumns[j].FirstCellContent);
					node.Tag = ap.SourceSSR.RangeColumns[j];
					j++;
					displayIndex++;
				}
			}
			finally
			{
				// EndLoadNodes runs in finally so a failure while filling still closes the
				// BeginLoadNodes batch.
				this.table.EndLoadNodes();
			}

			if (this.firstColumnsFill)
			{
				// Later rebuilds leave rows unchecked here; doSelectedChange re-checks all of them
				// if none are checked.
				firstColumnsFill = false;
				SetAllColumnsChecked(true);
			}
		}

		internal override void Initialize()
		{
			// Called from the constructor; the actual refresh waits until the panel is parented.
			this.ParentChanged += new EventHandler(on_ParentChanged);
		}

		/// <summary>
		/// Order matters. First the merged/inactive-cell launch check runs, where a cancel becomes
		/// a warning. Then at least two data rows are required, and the scenario is cleared and
		/// refilled. The key-column limits in OnSelectedChanging run only after that, and a throw
		/// there skips base.Validate.
		/// </summary>
		internal override bool Validate()
		{
			Range range = null;
			try
			{
				range = owner.ActionProcess.SourceSSR.Item.GetDataRange();
				if (LaunchConditions.Check(ActionProcess.Instance.GetIcon(), AddinManager.CaptionProductNameShort, new LaunchConditions.lcKind[] { LaunchConditions.lcKind.lcInactiveCells }, range, LaunchConditions.MessageType.mtMessageBox) == LaunchConditions.CheckResult.crCancel)
					throw new EAdxExcelAddinWarning(string.Format(ObroVik.AddIns.XLDupRemover.Localization.messages.msgWarningTable1ContainsMergedCells, AddinManager.CaptionProductNameShort));
				if (adxRangeUtils.RowsCount(range) < 2)
					throw new EAdxExcelAddinWarning(ObroVik.AddIns.XLDupRemover.Localization.messages.msgWarningRangeWithDataLeast2RowsWithoutHeader);
				ActionProcess.Instance.WizardScenario.Clear();

				// The callback records the workbook, sheet, whole range and header row count as
				// the scenario's table; the data and header ranges are not used.
				owner.ActionProcess.SourceSSR.Item.GetWorkbookSheetRange((wb, wsh, wholeRange, dataRangeW, headerRange, hdrCount) =>
				{
					SettingsBook book = new SettingsBook(wb);
					SettingsSheet sheetSk = new SettingsSheet(book, wsh, wholeRange);
					book.Sheets.Add(sheetSk);
					sheetSk.HeaderRowsCount = hdrCount;
					if (ActionProcess.Instance.DublicateRemoverWizardScenario != null)
						ActionProcess.Instance.DublicateRemoverWizardScenario.Table = book;
				});
				if(ActionProcess.Instance.DublicateRemoverWizardScenario != null)
				{
					ActionProcess.Instance.DublicateRemoverWizardScenario.DuplicateColumns.Clear();
					foreach (TableNode node in table.Nodes)
					{
						var temp = (ColumnData)node.Tag;
						if (node.Checked)
						{
							// Each checked column is stored by name and by its ColumnData index.
							var Column = new SettingsColumn
							{
								Name = temp.Name,
								NumberInOrder = temp.Index
							};
							ActionProcess.Instance.DublicateRemoverWizardScenario.DuplicateColumns.Add(Column);
						}
					}
				}
			}
			finally
			{
				// The COM range is released here even when a warning was thrown above.
				if (range != null)
					Marshal.ReleaseComObject(range);
				range = null;
			}
			this.OnSelectedChanging();
			return base.Validate();
		}
        
		private void on_Resize(object sender, EventArgs e)
		{
			resizeTree(this.table);
            this.RefreshCheckBoxeLocations(0);
        }

        private void on_ParentChanged(object sender, EventArgs e)
		{
			// ParentChanged also fires when the panel is removed; then there is nothing to
			// refresh.
			if (this.Parent == null)
				return;
			applyLanguage();
			doSelectedChange();
		}

		/// <summary>
		/// Does the same refresh as ParentChanged, for callers that need it without a parent
		/// change.
		/// </summary>
		internal void InitializeFastStep()
		{
			applyLanguage();
			doSelectedChange();
		}
        
		private void onButtonAutoSelect_Click(object sender, EventArgs e)
		{
			SetAllColumnsChecked(true);
		}

		private void onButtonUnselectAll_Click(object sender, EventArgs e)
		{
			SetAllColumnsChecked(false);
		}

		private void onTable_NodeCheckedChanged(object sender, TableCheckedChangedEventArgs e)
		{
			refreshItemsCountLabelsSSR();
		}

		private void onCheckBoxIgnoreEmptyValues_CheckedChanged(object sender, EventArgs e)
		{
			owner.Options.SkipEmptyCells = (sender as ObroVik.AddIns.AdxControls.CheckBox).Checked;
		}

		private void onCheckBoxDataRangeHasHeader_SizeChanged(object sender, System.EventArgs e)
		{
			// In edit mode the gap after the header checkbox shrinks to 5 units instead of the
			// default 16.
			if (this.checkBoxDataRangeHasHeader.IsEditMode)
			{
				this.RefreshCheckBoxeLocations(5);
				return;
			}
			this.RefreshCheckBoxeLocations(0);
		}
		/// <summary>
		/// Chains the three option checkboxes left to right after the header checkbox, each
		/// separated by a DPI-scaled gap, all on the empty-cells checkbox's Y. An indent of 0 or
		/// less means 16. For example, header Right 180 and a scaled gap of 16 put the empty-cells
		/// box at 196.
		/// </summary>
		private void RefreshCheckBoxeLocations(int indent = 0)
		{
            int curIndent = 16;
            if(indent > 0)
            {
                curIndent = indent;
            }
			this.checkBoxIgnoreEmptyValues.Location = new System.Drawing.Point(this.checkBoxDataRangeHasHeader.Right + DPIUtils.GetDPISize(curIndent, this.DPI), this.checkBoxIgnoreEmptyValues.Location.Y);
			this.checkBoxIgnoreExtraSpaces.Location = new System.Drawing.Point(this.checkBoxIgnoreEmptyValues.Right + DPIUtils.GetDPISize(curIndent, this.DPI), this.checkBoxIgnoreEmptyValues.Location.Y);
			this.checkBoxCaseSensitive.Location = new System.Drawing.Point(this.checkBoxIgnoreExtraSpaces.Right + DPIUtils.GetDPISize(curIndent, this.DPI), this.checkBoxIgnoreEmptyValues.Location.Y);
		}

		private void checkBoxCaseSensitive_CheckedChanged(object sender, EventArgs e)
		{
			// The option is written as soon as the box changes, not at Validate.
			this.owner.Options.CaseSensitiveMatch = this.checkBoxCaseSensitive.Checked;
		}

        private void chbIgnoreExtraSpaces_CheckedChanged(object sender, EventArgs e)
        {
			this.owner.Options.IgnoreExtraSpaces = this.checkBoxIgnoreExtraSpaces.Checked;
        }
		
		protected override void Dispose(bool disposing)
        {
            // components is only disposed when present.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
		/// <summary>
		/// Designer layout; captions are replaced by applyLanguage, and checkbox X positions by
		/// RefreshCheckBoxeLocations on resize or size change.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KeyColumnsDRTab));
			this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
			this.table = new ObroVik.AddIns.AdxControls.Table();
			this.tableColumnName = new ObroVik.AddIns.AdxControls.TableColumn();
			this.tableColumnFirstRangeRowContent = new ObroVik.AddIns.AdxControls.TableColumn();
			this.checkBoxIgnoreEmptyValues = new ObroVik.AddIns.AdxControls.CheckBox();
			this.checkBoxDataRangeHasHeader = new ObroVik.AddIns.AdxControls.CheckBoxHeaderRows();
			this.labelSelectedCount = new ObroVik.AddIns.AdxControls.Label();
			this.buttonUnselectAll = new ObroVik.AddIns.AdxControls.Button();
			this.buttonAutoSelect = new ObroVik.AddIns.AdxControls.Button();
			this.checkBoxCaseSensitive = new ObroVik.AddIns.AdxControls.CheckBox();
			this.checkBoxIgnoreExtraSpaces = new ObroVik.AddIns.AdxControls.CheckBox();
			this.SuspendLayout();
			// 
			// wizardStepControl
			// 
			this.wizardStepControl.CaptionSuperToolTipImage = AddinImages.duplicate_remover_step_3;
			this.wizardStepControl.CaptionText = "";
			this.wizardStepControl.CaptionToolTipVisible = true;
			this.wizardStepControl.Location = new System.Drawing.Point(18, 17);
			this.wizardStepControl.Name = "wizardStepControl";
			this.wizardStepControl.PanelType = ObroVik.AddIns.AdxControls.PanelType.workingPanel;
			this.wizardStepControl.Size = new System.Drawing.Size(568, 28);
			this.wizardStepControl.StepText = "";
			this.wizardStepControl.TabIndex = 2;
			this.wizardStepControl.TabStop = false;
			// 
			// table
			// 
			this.table.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.table.AutoHeight = true;
			this.table.AutoHeightMaxValue = 222;
			this.table.ColumnHeadersVisible = true;
			this.table.Columns.Add(this.tableColumnName);
			this.table.Columns.Add(this.tableColumnFirstRangeRowContent);
			this.table.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.forceEditor;
			this.table.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
			this.table.HighlightCheckedNode = false;
			this.table.HighlightedText = null;
			this.table.Location = new System.Drawing.Point(18, 132);
			this.table.MultiSelect = false;
			this.table.Name = "table";
			this.table.ShowCheckboxes = true;
			this.table.Size = new System.Drawing.Size(568, 26);
			this.table.TabIndex = 22;
			this.table.UseDefaultStyle = true;
			this.table.NodeCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler(this.onTable_NodeCheckedChanged);
			// 
			// tableColumnName
			// 
			this.tableColumnName.AllowHighlightText = true;
			this.tableColumnName.AllowSort = false;
			this.tableColumnName.Caption = "Columns";
			this.tableColumnName.Checked = false;
			this.tableColumnName.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnName.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.text;
			this.tableColumnName.FieldName = "Columns";
			this.tableColumnName.Fixed = false;
			this.tableColumnName.FullSizeButtons = false;
			this.tableColumnName.Image = null;
			this.tableColumnName.ImageSprite = null;
			this.tableColumnName.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnName.Items")));
			this.tableColumnName.MaxPopupItemsCount = 10;
			this.tableColumnName.MinimumWidth = 5;
			this.tableColumnName.NullValue = "";
			this.tableColumnName.ShowHeaderCheckBox = false;
			this.tableColumnName.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tableColumnName.Visible = true;
			this.tableColumnName.Width = 304;
			// 
			// tableColumnFirstRangeRowContent
			// 
			this.tableColumnFirstRangeRowContent.AllowHighlightText = true;
			this.tableColumnFirstRangeRowContent.AllowSort = false;
			this.tableColumnFirstRangeRowContent.Caption = "1st row content";
			this.tableColumnFirstRangeRowContent.Checked = false;
			this.tableColumnFirstRangeRowContent.CheckState = System.Windows.Forms.CheckState.Unchecked;
			this.tableColumnFirstRangeRowContent.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.text;
			this.tableColumnFirstRangeRowContent.FieldName = "1st row content";
			this.tableColumnFirstRangeRowContent.Fixed = false;
			this.tableColumnFirstRangeRowContent.FullSizeButtons = false;
			this.tableColumnFirstRangeRowContent.Image = null;
			this.tableColumnFirstRangeRowContent.ImageSprite = null;
			this.tableColumnFirstRangeRowContent.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("tableColumnFirstRangeRowContent.Items")));
			this.tableColumnFirstRangeRowContent.MaxPopupItemsCount = 10;
			this.tableColumnFirstRangeRowContent.MinimumWidth = 5;
			this.tableColumnFirstRangeRowContent.NullValue = "";
			this.tableColumnFirstRangeRowContent.ShowHeaderCheckBox = false;
			this.tableColumnFirstRangeRowContent.SortOrder = System.Windows.Forms.SortOrder.None;
			this.tableColumnFirstRangeRowContent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.tableColumnFirstRangeRowContent.Visible = true;
			this.tableColumnFirstRangeRowContent.Width = 235;
			// 
			// checkBoxIgnoreEmptyValues
			// 
			this.checkBoxIgnoreEmptyValues.AutoSize = true;
			this.checkBoxIgnoreEmptyValues.Location = new System.Drawing.Point(212, 90);
			this.checkBoxIgnoreEmptyValues.Name = "checkBoxIgnoreEmptyValues";
			this.checkBoxIgnoreEmptyValues.Size = new System.Drawing.Size(106, 19);
			this.checkBoxIgnoreEmptyValues.TabIndex = 21;
			this.checkBoxIgnoreEmptyValues.Text = "Skip empty cells";
			this.checkBoxIgnoreEmptyValues.UseDefaultStyle = true;
			this.checkBoxIgnoreEmptyValues.CheckedChanged += new System.EventHandler(this.onCheckBoxIgnoreEmptyValues_CheckedChanged);
			// 
			// checkBoxDataRangeHasHeader
			// 
			this.checkBoxDataRangeHasHeader.Location = new System.Drawing.Point(17, 88);
			this.checkBoxDataRangeHasHeader.MaxRowsCount = 2147483647;
			this.checkBoxDataRangeHasHeader.Name = "checkBoxDataRangeHasHeader";
			this.checkBoxDataRangeHasHeader.RowsCount = 0;
			this.checkBoxDataRangeHasHeader.Size = new System.Drawing.Size(163, 24);
			this.checkBoxDataRangeHasHeader.TabIndex = 20;
			this.checkBoxDataRangeHasHeader.TableName = null;
			this.checkBoxDataRangeHasHeader.Text = "&My table has headers";
			this.checkBoxDataRangeHasHeader.SizeChanged += new System.EventHandler(this.onCheckBoxDataRangeHasHeader_SizeChanged);
			// 
			// labelSelectedCount
			// 
			this.labelSelectedCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.labelSelectedCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSelectedCount.LabelType = ObroVik.AddIns.AdxControls.LabelType.caption;
			this.labelSelectedCount.Location = new System.Drawing.Point(415, 394);
			this.labelSelectedCount.MinimumSize = new System.Drawing.Size(22, 0);
			this.labelSelectedCount.Name = "labelSelectedCount";
			this.labelSelectedCount.Size = new System.Drawing.Size(171, 20);
			this.labelSelectedCount.TabIndex = 25;
			this.labelSelectedCount.Text = "Selected columns: 0";
			this.labelSelectedCount.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// buttonUnselectAll
			// 
			this.buttonUnselectAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonUnselectAll.Badge = -1;
			this.buttonUnselectAll.BadgeImage = null;
			this.buttonUnselectAll.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonUnselectAll.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.normal;
			this.buttonUnselectAll.DisabledBadgeImage = null;
			this.buttonUnselectAll.DisabledImage = null;
			this.buttonUnselectAll.DisabledImageSprite = null;
			this.buttonUnselectAll.DisableTableStyle = false;
			this.buttonUnselectAll.Image = null;
			this.buttonUnselectAll.ImageSprite = null;
			this.buttonUnselectAll.Location = new System.Drawing.Point(124, 390);
			this.buttonUnselectAll.Name = "buttonUnselectAll";
			this.buttonUnselectAll.Size = new System.Drawing.Size(100, 24);
			this.buttonUnselectAll.TabIndex = 24;
			this.buttonUnselectAll.Text = "Unselect All";
			this.buttonUnselectAll.WithArrow = false;
			this.buttonUnselectAll.Click += new System.EventHandler(this.onButtonUnselectAll_Click);
			// 
			// buttonAutoSelect
			// 
			this.buttonAutoSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonAutoSelect.Badge = -1;
			this.buttonAutoSelect.BadgeImage = null;
			this.buttonAutoSelect.BadgePaddings = new System.Windows.Forms.Padding(0);
			this.buttonAutoSelect.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.normal;
			this.buttonAutoSelect.DisabledBadgeImage = null;
			this.buttonAutoSelect.DisabledImage = null;
			this.buttonAutoSelect.DisabledImageSprite = null;
			this.buttonAutoSelect.DisableTableStyle = false;
			this.buttonAutoSelect.Image = null;
			this.buttonAutoSelect.ImageSprite = null;
			this.buttonAutoSelect.Location = new System.Drawing.Point(18, 390);
			this.buttonAutoSelect.Name = "buttonAutoSelect";
			this.buttonAutoSelect.Size = new System.Drawing.Size(100, 24);
			this.buttonAutoSelect.TabIndex = 23;
			this.buttonAutoSelect.Text = "Auto Select";
			this.buttonAutoSelect.WithArrow = false;
			this.buttonAutoSelect.Click += new System.EventHandler(this.onButtonAutoSelect_Click);
			// 
			// checkBoxCaseSensitive
			// 
			this.checkBoxCaseSensitive.AutoSize = true;
			this.checkBoxCaseSensitive.Location = new System.Drawing.Point(453, 90);
			this.checkBoxCaseSensitive.Name = "checkBoxCaseSensitive";
			this.checkBoxCaseSensitive.Size = new System.Drawing.Size(133, 19);
			this.checkBoxCaseSensitive.TabIndex = 26;
			this.checkBoxCaseSensitive.Text = "Case-sensitive match";
			this.checkBoxCaseSensitive.UseDefaultStyle = true;
            this.checkBoxCaseSensitive.CheckedChanged += new System.EventHandler(this.checkBoxCaseSensitive_CheckedChanged);
			// 
			// checkBoxIgnoreExtraSpaces
			// 
			this.checkBoxIgnoreExtraSpaces.AutoSize = true;
			this.checkBoxIgnoreExtraSpaces.Location = new System.Drawing.Point(324, 90);
			this.checkBoxIgnoreExtraSpaces.Name = "checkBoxIgnoreExtraSpaces";
			this.checkBoxIgnoreExtraSpaces.Size = new System.Drawing.Size(123, 19);
			this.checkBoxIgnoreExtraSpaces.TabIndex = 27;
			this.checkBoxIgnoreExtraSpaces.Text = "Ignore Extra Spaces";
			this.checkBoxIgnoreExtraSpaces.UseDefaultStyle = true;
            this.checkBoxIgnoreExtraSpaces.CheckedChanged += new System.EventHandler(this.chbIgnoreExtraSpaces_CheckedChanged);
			// 
			// KeyColumnsDRTab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.checkBoxIgnoreExtraSpaces);
			this.Controls.Add(this.checkBoxCaseSensitive);
			this.Controls.Add(this.buttonUnselectAll);
			this.Controls.Add(this.buttonAutoSelect);
			this.Controls.Add(this.table);
			this.Controls.Add(this.checkBoxIgnoreEmptyValues);
			this.Controls.Add(this.checkBoxDataRangeHasHeader);
			this.Controls.Add(this.wizardStepControl);
			this.Controls.Add(this.labelSelectedCount);
			this.Name = "KeyColumnsDRTab";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
