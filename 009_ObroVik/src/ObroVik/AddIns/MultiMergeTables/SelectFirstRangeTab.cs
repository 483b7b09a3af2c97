/*
 * Builds the first wizard page, where the user picks the main table for a multi-table merge; it
 * also holds a backup checkbox and a notice that only visible rows are processed. The constructor
 * builds the controls, restores the backup choices from the shared Options singleton, picks a
 * tooltip image by scenario, then applies text and DPI nudges. Initialize hooks ParentChanged, so
 * the tab listens to ActionProcess selection changes while it has a parent and stops when it is
 * removed. Each selection change rechecks the first master table for hidden rows to show or hide
 * the notice, and every backup-checkbox change is written back to Options.
 */
using System.CodeDom.Compiler;
using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using static ObroVik.AddIns.Common.AutoBackup;

namespace ObroVik.AddIns.MultiMergeTables
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class SelectFirstRangeTab : CustomTab
	{
		private System.ComponentModel.IContainer components;
		private ObroVik.AddIns.AdxControls.Label labelSelectMainTable;
		private ObroVik.AddIns.AdxControls.CheckBoxBackup checkBoxBackup;
		private ObroVik.AddIns.AdxControls.Panel panelGroup;
		private ObroVik.AddIns.AdxControls.Label labelProcessFilteredOnly;
		public ObroVik.AddIns.AdxControls.TextBox textBoxRange;
		private ObroVik.AddIns.AdxControls.Panel panelBottomBeta;
		private ObroVik.AddIns.AdxControls.Panel panelBeta;
		private ObroVik.AddIns.AdxControls.Label labelBeta;

		public SelectFirstRangeTab(MtwWizard wizard)
			: base(wizard, WizardTabId.SelectFirstRangeTab)
		{
			owner = wizard;

			// Takes the step number from the Step override, which is 1 for this tab.
			stepsPainter.LineStep = this.Step;

			InitializeComponent();
			labelBeta.LabelType = LabelType.RegularLabel;
			labelBeta.Style.Normal.ForeColor = Color.Red;
			// Replaces the designer's 24-point font with a bold font at the backup checkbox's
			// size, so this must run after InitializeComponent.
			labelBeta.Style.Normal.Font = new System.Drawing.Font(this.Font.SystemFontName, checkBoxBackup.Font.Size, FontStyle.Bold);

			this.SuspendLayout();

			// Workbook auto-backup is offered only when both the add-in manager and the AutoBackup
			// settings allow it.
			this.checkBoxBackup.EnableWorkbookAutoBackup = AddinManager.IsAutoBackupEnabled && ObroVik.AddIns.Common.AutoBackup.Settings.Enabled;
			this.checkBoxBackup.Checked = Options.Instance.BackupChecked;
			this.checkBoxBackup.Action = Options.Instance.BackupAction;

			// Scenario types not listed here keep the tooltip image loaded from resources in
			// InitializeComponent.
			switch (owner.ScenarioType)
			{
				case ScenarioType.MergeMasterFromMultipleLookupTables:
					wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites_MLs.Main_mockup;
					break;
				case ScenarioType.MergeSeveralTablesFromSingleLookupTable:
					wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites_MsL.Main_mockup;
					break;
			}

			wizardStepControl.CaptionToolTipVisible = true;

			this.ResumeLayout();

			applyLanguage();
			updateDPI();

		}

		void applyLanguage()
		{
			this.labelSelectMainTable.Text = Localization.ui.labelControl1Text;

			this.checkBoxBackup.Text = ObroVik.AddIns.Templates.Localization.ui.CheckBoxBackup;
			this.panelGroup.Text = Localization.ui.groupBoxText1;
			this.labelProcessFilteredOnly.Text = Localization.ui.labelProcessVisibleOnlyText1;

			wizardStepControl.CaptionText = this.StepCaptionText;
			wizardStepControl.StepText = string.Empty;


		}

		private void updateDPI()
		{
			labelProcessFilteredOnly.AutoSizeMode = AutoSizeMode.GrowOnly;

			// Only the range from 120 to 143 DPI moves the checkbox right by 1px, and 144 to 191
			// moves it left by 1px; for example, DPI 150 gives X-1, while 96, 110 or 192 leave it
			// unchanged.
			if (DPI > 96 && DPI < 192)
			{
				{
					if (DPI >= 120 && DPI < 144)
					{
						checkBoxBackup.Location = new Point(checkBoxBackup.Location.X + 1, checkBoxBackup.Location.Y);
					}

					if (DPI >= 144)
					{
						checkBoxBackup.Location = new Point(checkBoxBackup.Location.X - 1, checkBoxBackup.Location.Y);
					}


				}


			}

		}

		/// <summary>
		/// The step number that wizard will highlight during showing this tab
		/// </summary>
		public override int Step => 1;

		public override string StepCaptionText => Localization.ui.txtSelectFirstRangeTab;

		/// <summary>
		/// SelectFirstRangeTab initialization
		/// </summary>
		internal override void Initialize()
		{
			panelGroup.Visible = CheckHiddenRows();

			this.ParentChanged += on_ParentChanged;
			// Called once directly because the tab may already have a parent, and then no
			// ParentChanged event would fire.
			on_ParentChanged(null, null);
		}

		internal override void SetRangeAddress(string address)
		{
		}

		private bool CheckHiddenRows()
		{
			// Only the first master table is checked; with none selected the notice stays hidden.
			var master = ActionProcess.Instance.MasterTables.Count > 0 ? ActionProcess.Instance.MasterTables[0] : null;

			if (master == null)
				return false;

			return master.CheckHiddenRows();
		}

		private void setBackupSettings()
		{
			Options.Instance.BackupChecked = checkBoxBackup.Checked;
			Options.Instance.BackupAction = checkBoxBackup.Action;
		}

		private void on_ParentChanged(object sender, EventArgs e)
		{
			var process = ActionProcess.Instance;
			// Subscribes while attached and unsubscribes on detach, so the ActionProcess singleton
			// stops calling into a tab that is not shown.
			if (this.Parent != null)
			{
				process.SelectionChanged += onActionProcess_SelectionChanged;

				// Re-selects the stored master range in the worksheet through a deferred callback,
				// and skips this when the range is empty.
				owner.AsyncDispatcher.PostCallback(nameof(SelectFirstRangeTab) + ".OnParentChanged", x =>
				{
					if (!owner.selectRangeControllerItemMaster.IsEmptyRange())
						owner.selectRangeControllerItemMaster.SelectedRange.Select(false);
				}, null, 20);
			}
			else
			{
				process.SelectionChanged -= onActionProcess_SelectionChanged;
			}
		}

		private void onActionProcess_SelectionChanged(MergeTable table)
		{
			panelGroup.Visible = CheckHiddenRows();
		}

		private void onCheckBoxBackup_SettingsChanged(object sender, EventArgs e)
		{
			this.setBackupSettings();
		}

		private void labelBeta_Paint(object sender, PaintEventArgs e)
		{

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Each SetChildIndex call moves a control to index 0, so panelBottomBeta, which is set
		/// last, ends up frontmost.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFirstRangeTab));
			this.textBoxRange = new ObroVik.AddIns.AdxControls.TextBox();
			this.labelSelectMainTable = new ObroVik.AddIns.AdxControls.Label();
			this.checkBoxBackup = new ObroVik.AddIns.AdxControls.CheckBoxBackup();
			this.panelGroup = new ObroVik.AddIns.AdxControls.Panel();
			this.labelProcessFilteredOnly = new ObroVik.AddIns.AdxControls.Label();
			this.panelBottomBeta = new ObroVik.AddIns.AdxControls.Panel();
			this.panelBeta = new ObroVik.AddIns.AdxControls.Panel();
			this.labelBeta = new ObroVik.AddIns.AdxControls.Label();
			this.panelGroup.SuspendLayout();
			this.panelBottomBeta.SuspendLayout();
			this.SuspendLayout();
			//
			// wizardStepControl
			//
			this.wizardStepControl.CaptionSuperToolTipImage = ((System.Drawing.Image)(resources.GetObject("wizardStepControl.CaptionSuperToolTipImage")));
			this.wizardStepControl.CaptionToolTipVisible = true;
			this.wizardStepControl.StepText = " ";
			//
			// textBoxRange
			//
			this.textBoxRange.AllowOnlyNumbers = false;
			this.textBoxRange.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxRange.AutoResetErrorMode = true;
			this.textBoxRange.AutoScroll = false;
			this.textBoxRange.ErrorMode = ObroVik.AddIns.AdxControls.TextBoxErrorMode.None;
			this.textBoxRange.Location = new System.Drawing.Point(127, 184);
			this.textBoxRange.MaxLength = 32767;
			this.textBoxRange.Multiline = false;
			this.textBoxRange.Name = "textBoxRange";
			this.textBoxRange.NullValue = null;
			this.textBoxRange.PasswordChar = '\0';
			this.textBoxRange.Placeholder = null;
			this.textBoxRange.ReadOnly = false;
			this.textBoxRange.ShortcutsEnabled = true;
			this.textBoxRange.ShowButtonsOnlyFocused = false;
			this.textBoxRange.Size = new System.Drawing.Size(350, 24);
			this.textBoxRange.TabIndex = 3;
			this.textBoxRange.UseDefaultStyle = true;
			//
			// labelSelectMainTable
			//
			this.labelSelectMainTable.AutoSize = true;
			this.labelSelectMainTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelSelectMainTable.LabelType = ObroVik.AddIns.AdxControls.LabelType.SecondaryLabel;
			this.labelSelectMainTable.Location = new System.Drawing.Point(127, 156);
			this.labelSelectMainTable.Name = "labelSelectMainTable";
			this.labelSelectMainTable.Size = new System.Drawing.Size(121, 15);
			this.labelSelectMainTable.TabIndex = 2;
			this.labelSelectMainTable.Text = "Select your Main Table:";
			//
			// checkBoxBackup
			//
			this.checkBoxBackup.Action = ObroVik.AddIns.AdxControls.AutoBackupActions.BackupWorksheet;
			this.checkBoxBackup.Checked = false;
			this.checkBoxBackup.EnableWorkbookAutoBackup = true;
			this.checkBoxBackup.Location = new System.Drawing.Point(126, 222);
			this.checkBoxBackup.Name = "checkBoxBackup";
			this.checkBoxBackup.Size = new System.Drawing.Size(167, 19);
			this.checkBoxBackup.TabIndex = 5;
			this.checkBoxBackup.Text = "Create a backup copy of the worksheet";
			this.checkBoxBackup.SettingsChanged += new System.EventHandler(this.onCheckBoxBackup_SettingsChanged);
			//
			// panelGroup
			//
			this.panelGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panelGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelGroup.Controls.Add(this.labelProcessFilteredOnly);
			this.panelGroup.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.panelGroup.ForeColor = System.Drawing.Color.Gray;
			this.panelGroup.Location = new System.Drawing.Point(127, 266);
			this.panelGroup.Name = "panelGroup";
			this.panelGroup.PanelType = ObroVik.AddIns.AdxControls.PanelType.GroupBox;
			this.panelGroup.Size = new System.Drawing.Size(336, 71);
			this.panelGroup.TabIndex = 6;
			this.panelGroup.Visible = false;
			//
			// labelProcessFilteredOnly
			//
			this.labelProcessFilteredOnly.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelProcessFilteredOnly.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelProcessFilteredOnly.LabelType = ObroVik.AddIns.AdxControls.LabelType.SecondaryLabel;
			this.labelProcessFilteredOnly.Location = new System.Drawing.Point(0, 0);
			this.labelProcessFilteredOnly.Name = "labelProcessFilteredOnly";
			this.labelProcessFilteredOnly.Padding = new System.Windows.Forms.Padding(6, 18, 6, 0);
			this.labelProcessFilteredOnly.Size = new System.Drawing.Size(336, 71);
			this.labelProcessFilteredOnly.TabIndex = 0;
			this.labelProcessFilteredOnly.Text = "Only visible rows of your Master Table will be processed. If you want to have all rows processed, please close this wizard, clear the filter in your table and try again.";
			//
			// panelBottomBeta
			//
			this.panelBottomBeta.Controls.Add(this.panelBeta);
			this.panelBottomBeta.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottomBeta.Location = new System.Drawing.Point(0, 385);
			this.panelBottomBeta.Name = "panelBottomBeta";
			this.panelBottomBeta.PanelType = ObroVik.AddIns.AdxControls.PanelType.Simple;
			this.panelBottomBeta.Size = new System.Drawing.Size(604, 51);
			this.panelBottomBeta.TabIndex = 23;
			//
			// panelBeta
			//
			this.panelBeta.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelBeta.Location = new System.Drawing.Point(424, 0);
			this.panelBeta.Name = "panelBeta";
			this.panelBeta.PanelType = ObroVik.AddIns.AdxControls.PanelType.Simple;
			this.panelBeta.Size = new System.Drawing.Size(180, 51);
			this.panelBeta.TabIndex = 0;
			//
			// labelBeta
			//
			this.labelBeta.AutoSize = true;
			this.labelBeta.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.labelBeta.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.labelBeta.ForeColor = System.Drawing.Color.Red;
			this.labelBeta.LabelType = ObroVik.AddIns.AdxControls.LabelType.RegularLabel;
			this.labelBeta.Location = new System.Drawing.Point(126, 250);
			this.labelBeta.Name = "labelBeta";
			this.labelBeta.Size = new System.Drawing.Size(64, 15);
			this.labelBeta.TabIndex = 0;
			this.labelBeta.Text = "Beta version";
			//
			// SelectFirstRangeTab
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.panelBottomBeta);
			this.Controls.Add(this.panelGroup);
			this.Controls.Add(this.labelBeta);
			this.Controls.Add(this.checkBoxBackup);
			this.Controls.Add(this.labelSelectMainTable);
			this.Controls.Add(this.textBoxRange);
			this.Name = "SelectFirstRangeTab";
			this.Controls.SetChildIndex(this.wizardStepControl, 0);
			this.Controls.SetChildIndex(this.textBoxRange, 0);
			this.Controls.SetChildIndex(this.labelSelectMainTable, 0);
			this.Controls.SetChildIndex(this.checkBoxBackup, 0);
			this.Controls.SetChildIndex(this.labelBeta, 0);
			this.Controls.SetChildIndex(this.panelGroup, 0);
			this.Controls.SetChildIndex(this.panelBottomBeta, 0);
			this.panelGroup.ResumeLayout(false);
			this.panelBottomBeta.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
