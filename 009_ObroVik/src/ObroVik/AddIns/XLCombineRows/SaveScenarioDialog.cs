/*
 * A dialog asks for a scenario name, offers the names of saved scenarios in a combo box, and on OK
 * removes characters forbidden in file names before asking the owning wizard's action process to
 * save its current wizard scenario under that name. If the cleaned name is empty, the save returns
 * false or the save throws, DialogResult is reset to None so the form stays open for another try.
 * The owner wizard supplies the icon, the captions and the saving itself. F1 opens product help,
 * and DPI changes rescale the layout.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using ObroVik.AddIns.XLCombineRows.Classes;
using Microsoft.Office.Interop.Excel;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Panel = ObroVik.AddIns.AdxControls.Panel;
using Label = ObroVik.AddIns.AdxControls.Label;
using ComboBox = ObroVik.AddIns.AdxControls.ComboBox;

namespace ObroVik.AddIns.XLCombineRows
{
	[ComVisible(false)]
	public class SaveScenarioDialog : AdxHelper.FloatingForm
	{
		private crwWizard owner;
		private IContainer components;
		private OptionsTemplate mainTemplate;
		private Panel panelControls;
		private Label labelScenario;
		private ComboBox comboScenarioName;
		private IntPtr thisHandle = IntPtr.Zero;

		public SaveScenarioDialog(crwWizard wizard)
		{
			owner = wizard;
			// InitializeComponent creates mainTemplate, the label and the combo box, so it must
			// run before the lines below that set their properties.
			InitializeComponent();
			ShowIcon = true;
			Icon = owner.ActionProcess.GetIcon();
			mainTemplate.TextOkButton = ObroVik.AddIns.Templates.Localization.ui.buttonOK;
			mainTemplate.ThreadInfoProperties = ObroVik.AddIns.XLCombineRows.Consts.GetThreadInfoProperties();
			this.Text = AddinManager.CaptionProductNameShort;
			labelScenario.Text = Localization.ui.labelScenario;

			// This replaces the combo items that InitializeComponent loaded from resources.
			LoadScenarioNames();
			LoadSetings();
			DPIUtils.DecreaseFontSize4XP(this);
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			thisHandle = this.Handle;
			var dpi = NativeMethods.DPIAwareAPI.GetDpiForWindow(thisHandle);
			adxUtils.WriteLine("@@@" + string.Format("Ixnenex.SaveScenarioDialog.OnHandleCreated dpi={0}", dpi));
		}

		protected override void OnDPIChanged(int dpi, float dpiFactor)
		{
			base.OnDPIChanged(dpi, dpiFactor);

			try
			{
				// Layout is suspended so controls lay out once after rescaling, and finally
				// resumes it even if ResetDPI throws.
				this.SuspendLayout();
				this.ResetDPI(dpi, dpiFactor, true, false);
			}
			finally
			{
				this.ResumeLayout();
			}
		}

		protected override void DestroyHandle()
		{
			base.DestroyHandle();
		}

		internal void LoadScenarioNames()
		{
			comboScenarioName.Items.Clear();
			// Without a wizard scenario the list stays empty after Clear.
			if (owner.ActionProcess.WizardScenario != null)
			{
				foreach (MergeDuplicateScenario scen in mergeDuplicatesScenarioSettings.LoadAllJsonFiles())
					comboScenarioName.Items.Add(scen.Name);
			}
		}
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// F1 is caught at form level so it opens help whichever child control has focus, and
			// returning true stops further key handling.
			if (keyData == Keys.F1)
			{
				adxHtmlHelp.ShowHelpWithHostVersion(ObroVik.AddIns.XLCombineRows.Localization.strings.ProductHelpLink, string.Empty);
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}
		internal void SaveSetings()
		{
			// No implementation needed
		}
		private void LoadSetings()
		{
			// No implementation needed
		}

		private void onButtonOk_Click(object sender, EventArgs e)
		{
			// A name made only of characters the cleaner strips gives length 0, so a message is
			// shown and DialogResult None keeps the dialog open.
			if (CommonScenario.ClearFileNameForbiddenSymbols(comboScenarioName.Text).Length == 0)
			{
				Messages.ShowInformation(owner.ActionProcess.GetIcon(),
					string.Format(Localization.messages.msgScenarioFileNameCannotBeEmpty, comboScenarioName.Text.Trim()), owner.ActionProcess.GetCaption());
				this.DialogResult = DialogResult.None;
				return;
			}
			try
			{
				if (owner.ActionProcess.SaveWizardScenarioSettings(CommonScenario.ClearFileNameForbiddenSymbols(comboScenarioName.Text)))
				{
					// The message shows the FileName of the wizard scenario after saving, not the
					// raw text typed into the combo box.
					Messages.ShowInformation(owner.ActionProcess.GetIcon(),
						string.Format(Localization.messages.msgScenarioSucessfullySaved, owner.ActionProcess.WizardScenario.FileName), owner.ActionProcess.GetCaption());
				}
				else
				{
					this.DialogResult = DialogResult.None;
					return;
				}
			}
			catch (Exception ex)
			{
				// The exception text is shown and the dialog stays open for a retry.
				Messages.ShowInformation(owner.ActionProcess.GetIcon(),
				ex.Message, owner.ActionProcess.GetCaption());
				this.DialogResult = DialogResult.None;
				return;
			}

			SaveSetings();
		}

		private void onShown(object sender, EventArgs e)
		{
			if (adxExcelUtils.Application != null)
			{
				adxExcelUtils.Application.Cursor = XlMousePointer.xlDefault;
			}
			LoadSetings();
		}

		private void onLoad(object sender, EventArgs e)
		{
			LoadSetings();
		}

		private void onButtonCancel_Click(object sender, EventArgs e)
		{
			SaveSetings();
		}

		protected override void Dispose(bool disposing)
		{
			// The components container is released only on explicit disposal, not from the
			// finalizer path.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{ 
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SaveScenarioDialog));
			mainTemplate = new OptionsTemplate();
			this.panelControls = new Panel();
			comboScenarioName = new ComboBox();
			this.labelScenario = new Label();
			mainTemplate.InnerPanel.SuspendLayout();
			this.panelControls.SuspendLayout();
			SuspendLayout();
			this.Shown += new System.EventHandler(this.onShown);

			// 
			// mainTemplate
			// 
			mainTemplate.BackColor = System.Drawing.Color.FromArgb(250, 250, 250);
			mainTemplate.BottomPanel.AdditionalLeftIndent = 0;
			mainTemplate.BottomPanel.AutoCheckThreatInfo = true;
			mainTemplate.BottomPanel.Dock = DockStyle.Bottom;
			mainTemplate.BottomPanel.Location = new System.Drawing.Point(0, 98);
			mainTemplate.BottomPanel.Name = "panelControl";
			mainTemplate.BottomPanel.NeverShowActivateButton = false;
			mainTemplate.BottomPanel.ShowAboutButton = true;
			mainTemplate.BottomPanel.ShowActivateButton = true;
			mainTemplate.BottomPanel.ShowBarMenu = false;
			mainTemplate.BottomPanel.ShowCollectionHelp = false;
			mainTemplate.BottomPanel.ShowF1Button = true;
			mainTemplate.BottomPanel.ShowHelpButton = true;
			mainTemplate.BottomPanel.ShowHomeButton = false;
			mainTemplate.BottomPanel.ShowLogoButton = false;
			mainTemplate.BottomPanel.ShowNoticeButton = false;
			mainTemplate.BottomPanel.ShowOptionsButton = false;
			mainTemplate.BottomPanel.ShowSupportButton = true;
			mainTemplate.BottomPanel.Size = new System.Drawing.Size(356, 51);
			mainTemplate.BottomPanel.TabIndex = 5;
			mainTemplate.BottomPanel.ThreadInfoProperties = null;
			mainTemplate.Dock = DockStyle.Fill;
			mainTemplate.EnableOkButton = true;
			mainTemplate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			mainTemplate.InnerPanel.Controls.Add(this.panelControls);
			mainTemplate.InnerPanel.Dock = DockStyle.Fill;
			mainTemplate.InnerPanel.Location = new System.Drawing.Point(0, 0);
			mainTemplate.InnerPanel.Name = "Panel";
			mainTemplate.InnerPanel.PanelType = PanelType.BackgroundWhite;
			mainTemplate.InnerPanel.Size = new System.Drawing.Size(356, 98);
			mainTemplate.InnerPanel.TabIndex = 4;
			mainTemplate.Location = new System.Drawing.Point(0, 0);
			mainTemplate.Name = "mainTemplate";
			mainTemplate.ShowAboutButton = true;
			mainTemplate.ShowActivateButton = true;
			mainTemplate.ShowBarMenu = false;
			mainTemplate.ShowCancelButton = true;
			mainTemplate.ShowHelpButton = true;
			mainTemplate.ShowLogoButton = false;
			mainTemplate.ShowNoticeButton = false;
			mainTemplate.ShowOptionsButton = false;
			mainTemplate.ShowSupportButton = true;
			mainTemplate.Size = new System.Drawing.Size(356, 149);
			mainTemplate.TabIndex = 0;
			mainTemplate.TextOkButton = "OK";
			mainTemplate.ThreadInfoProperties = null;
			this.mainTemplate.AdxOkClick += new OptionsTemplate.ClickEventHandler(this.onButtonOk_Click);
			this.mainTemplate.AdxCancelClick += new OptionsTemplate.ClickEventHandler(this.onButtonCancel_Click);
			// 
			// panelControls
			// 
			this.panelControls.Controls.Add(this.comboScenarioName);
			this.panelControls.Controls.Add(this.labelScenario);
			this.panelControls.Dock = DockStyle.Fill;
			this.panelControls.Location = new System.Drawing.Point(0, 0);
			this.panelControls.Name = "panelControls";
			this.panelControls.Padding = new System.Windows.Forms.Padding(18, 0, 17, 27);
			this.panelControls.PanelType = PanelType.PanelTask;
			this.panelControls.Size = new System.Drawing.Size(356, 98);
			this.panelControls.TabIndex = 1;
			// 
			// labelScenario
			// 
			this.labelScenario.Anchor = AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Right;
			this.labelScenario.AutoSize = true;
			this.labelScenario.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.labelScenario.LabelType = LabelType.LinkLabel;
			this.labelScenario.Location = new System.Drawing.Point(18, 20);
			this.labelScenario.Name = "labelScenario";
			this.labelScenario.Size = new System.Drawing.Size(160, 15);
			this.labelScenario.TabIndex = 63;
			this.labelScenario.Text = "#Save scenario with the name:";

			// 
			// comboScenarioName
			// 
			this.comboScenarioName.AllowOnlyNumbers = false;
			this.comboScenarioName.AllowPopupWhenTextChanged = true;
			this.comboScenarioName.Anchor = AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Right;
			this.comboScenarioName.AutoResetErrorMode = true;
			this.comboScenarioName.DescriptionWidthPercent = 65;
			this.comboScenarioName.ErrorMode = TextBoxErrorMode.None;
			this.comboScenarioName.IsDropDown = false;
			this.comboScenarioName.IsSymbolsTyping = false;
			this.comboScenarioName.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("comboScenarioName.Items")));
			this.comboScenarioName.Location = new System.Drawing.Point(18, 45);
			this.comboScenarioName.Margin = new System.Windows.Forms.Padding(2);
			this.comboScenarioName.MaxLength = 32767;
			this.comboScenarioName.MaxPopupItemsCount = 10;
			this.comboScenarioName.Name = "comboScenarioName";
			this.comboScenarioName.PasswordChar = '\0';
			this.comboScenarioName.Placeholder = null;
			this.comboScenarioName.SelectedIndex = -1;
			this.comboScenarioName.ShowDropButton = true;
			this.comboScenarioName.Size = new System.Drawing.Size(321, 24);
			this.comboScenarioName.TabIndex = 23;
			this.comboScenarioName.UseDefaultStyle = true;
			this.comboScenarioName.Value = "";
			// 
			// SaveScenarioDialog
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new System.Drawing.Size(356, 149);
			Controls.Add(mainTemplate);
			MinimumSize = new System.Drawing.Size(372, 188);
			Name = "SaveScenarioDialog";
			ShowIcon = false;
			ShowInTaskbar = true;
			Text = "Ixnenex.com Ultimate Suite Options";
			Load += new System.EventHandler(onLoad);
			mainTemplate.InnerPanel.ResumeLayout(false);
			this.panelControls.ResumeLayout(false);
			this.panelControls.PerformLayout();
			ResumeLayout(false);

		}
	}
}
