using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using ObroVik.AddIns.Controllers;
using ui = ObroVik.AddIns.XLConsolidate.Localization.ui;

namespace ObroVik.AddIns.XLConsolidate
{
	/// <summary>The wizard window of Consolidate, Combine and Copy Several: holds the pages, the options of the run and the buttons.</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class CwwWizard : AdxHelper.FloatingForm
	{
		internal readonly AddinManager manager;
		internal WizardType _wizardType;
		internal Options Options = new Options();
		internal LocalOptions localOptions = new LocalOptions();
		internal SelectRangeOptions SelectRangeOptions = new SelectRangeOptions();
		internal event Action<Range> RangeSelected;
		internal AdxControls.Button buttonNext, buttonBack, buttonCancel;
		private readonly Panel tabPanel = new Panel { Dock = DockStyle.Fill };
		private CustomTab activeTab;
		protected CustomTab finishTab;
		private SelectSheetsTab selectSheetsTab;
		private DestinationTab destinationTab;
		private SelectColumnsTab selectColumnsTab;
		private AdvCopyOptionsTab advCopyOptionsTab;
		private CopySeveralTypeTab copySeveralTypeTab;
		private ConsolidateOptionsTab consolidateOptionsTab;

		internal CwwWizard(AddinManager manager, WizardType wizardType)
		{
			this.manager = manager;
			_wizardType = wizardType;
			AddinManager.CurrentWizardType = wizardType;
			ClientSize = new Size(620, 480);
			var bottom = new Panel { Dock = DockStyle.Bottom, Height = 44 };
			buttonCancel = new AdxControls.Button { Anchor = AnchorStyles.Right | AnchorStyles.Top, Location = new Point(528, 10) };
			buttonNext = new AdxControls.Button { Anchor = AnchorStyles.Right | AnchorStyles.Top, Location = new Point(440, 10) };
			buttonBack = new AdxControls.Button { Anchor = AnchorStyles.Right | AnchorStyles.Top, Location = new Point(352, 10) };
			buttonCancel.Click += (s, e) => CancelClick();
			buttonNext.Click += (s, e) => { NextClick(); UpdateState(); };
			buttonBack.Click += (s, e) => { BackClick(); UpdateState(); };
			bottom.Controls.AddRange(new Control[] { buttonBack, buttonNext, buttonCancel });
			Controls.Add(tabPanel);
			Controls.Add(bottom);
			AcceptButton = buttonNext;
			Initialize();
			UpdateState();
		}

		internal WizardType WizardType { get { return _wizardType; } set { _wizardType = value; AddinManager.CurrentWizardType = value; } }
		internal string CellA1LocalAddress { get { return "A1"; } }
		internal int CurrentStep { get { return ActiveTab != null ? Step(ActiveTab.Id) : 1; } }

		internal CustomTab ActiveTab
		{
			get { return activeTab; }
			set
			{
				if (activeTab == value) return;
				if (activeTab != null) tabPanel.Controls.Remove(activeTab);
				activeTab = value;
				activeTab.Dock = DockStyle.Fill;
				tabPanel.Controls.Add(activeTab);
				UpdateState();
			}
		}

		private void UpdateState()
		{
			if (activeTab == null) return;
			Text = CaptionWizard();
			buttonBack.Text = activeTab.CaptionBackButton;
			buttonNext.Text = activeTab.CaptionNextButton;
			buttonCancel.Text = activeTab.CaptionCancelButton;
			buttonBack.Visible = activeTab.BackButtonVisible && CurrentStep > 1;
			buttonNext.Visible = activeTab.NextButtonVisible;
			buttonCancel.Visible = activeTab.CancelButtonVisible;
		}

		protected virtual void Initialize() { }
		public abstract string CaptionWizard();
		public abstract string CaptionText(WizardTabId wizardTabId);
		public abstract int Steps { get; }
		public abstract int Step(WizardTabId wizardTabId);
		public abstract void BackClick();
		public abstract void NextClick();
		public abstract void CancelClick();

		/// <summary>Selects the range in Excel (its sheet and book first).</summary>
		public virtual void SelectRange(Range range) { ExcelHelper.ActivateRange(range, true, false); }

		internal void SetConsolidationMode(ConsolidationMode mode) { Options.DataConsolidationMode = mode; }

		/// <summary>Keeps the user's selection so the first page can start from it.</summary>
		internal void PrepareSelection()
		{
			var app = manager != null ? manager.ExcelApp : null;
			localOptions.savedSelectedRange = app != null ? app.Selection as Range : null;
		}

		internal void EnabledSelectionManager(bool enabled) { if (SelectionManager != null) SelectionManager.Enabled = enabled; }

		internal void DoRangeSelected(Range range) { if (RangeSelected != null) RangeSelected(range); }

		/// <summary>Asks for a range (starting from address) and hands it to callback.</summary>
		internal void ShowSelectRangeDialog(string address, Func<Range, bool> callback)
		{
			var app = manager != null ? manager.ExcelApp : null;
			Range initial = null;
			try { if (app != null && address.Length > 0) initial = app.Range[address]; } catch (Exception) { }
			var range = XL.SelectRangeDialog.Show(initial, ui.selectDestinationCell, AddinManager.CurrentMessageCaption, Handle, XL.SelectRangeDialog.Options.LocalAddress);
			if (range != null) callback(range);
		}

		public Icon getIcon() { return Icon; }
		internal global::AddIns.Templates.Statistic.Addin GetStatisticAddin() { return global::AddIns.Templates.Statistic.Addin.XLCollection; }

		internal SelectSheetsTab GetSelectSheetsTab() { return selectSheetsTab ?? (selectSheetsTab = new SelectSheetsTab(this)); }
		internal DestinationTab GetDestinationTab() { return destinationTab ?? (destinationTab = new DestinationTab(this)); }
		internal SelectColumnsTab GetSelectColumnsTab() { return selectColumnsTab ?? (selectColumnsTab = new SelectColumnsTab(this)); }
		internal AdvCopyOptionsTab GetAdvCopyOptionsTab() { return advCopyOptionsTab ?? (advCopyOptionsTab = new AdvCopyOptionsTab(this)); }
		internal CopySeveralTypeTab GetCopySeveralTypeTab() { return copySeveralTypeTab ?? (copySeveralTypeTab = new CopySeveralTypeTab(this)); }
		internal ConsolidateOptionsTab GetConsolidateOptionsTab() { return consolidateOptionsTab ?? (consolidateOptionsTab = new ConsolidateOptionsTab(this)); }
	}
}
