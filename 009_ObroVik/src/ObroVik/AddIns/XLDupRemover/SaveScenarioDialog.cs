/*
 * A modal dialog that asks for a scenario name and saves the wizard's current scenario under it.
 * Construction fills the combo with the names of all saved scenario JSON files, then OK cleans the
 * typed name of forbidden file-name characters and passes it to the owner's
 * ActionProcess.SaveWizardScenarioSettings. Each failure path (empty cleaned name, a false result,
 * or an exception) sets DialogResult to None so the dialog stays open for another try. The owner's
 * ActionProcess also supplies the icon and caption.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XLDupRemover.Actions;
using ObroVik.AddIns.XLDupRemover.Options;
using AdxHelper;
using System;
using System.Windows.Forms;

namespace ObroVik.AddIns.XLDupRemover
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public partial class SaveScenarioDialog : FloatingForm
  {
    /// <summary>
    /// The wizard whose ActionProcess provides the scenario, icon, caption and save call.
    /// </summary>
    DrwWizard owner;

    IntPtr thisHandle = System.IntPtr.Zero;

    public SaveScenarioDialog(DrwWizard wizard)
    {
      this.owner = wizard;

      InitializeComponent();
      // The designer turns ShowIcon off; it is switched back on here so the ActionProcess icon
      // shows.
      this.ShowIcon = true;
      this.Icon = wizard.ActionProcess.GetIcon();
      this.mainTemplate.TextOkButton = Templates.Localization.ui.buttonOK;
      this.mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();

      this.Text = ObroVik.AddIns.XLDupRemover.AddinManager.CaptionProductNameShort;
      labelScenario.Text = XLDupRemover.Localization.ui.labelScenario;

      LoadScenarioNames();

      LoadSetings();

      DPIUtils.DecreaseFontSize4XP(this);
    }
    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);

      this.thisHandle = this.Handle;
      var dpi = NativeMethods.DPIAwareAPI.GetDpiForWindow(this.thisHandle);
      adxUtils.WriteLine("@@@" + string.Format("Ixnenex.SaveScenarioDialog.OnHandleCreated dpi={0}", dpi));
    }
    protected override void OnDPIChanged(int dpi, float dpiFactor)
    {
      // The base runs first, then rescaling happens inside suspended layout; the finally block
      // resumes layout even if ResetDPI throws.
      base.OnDPIChanged(dpi, dpiFactor);
      try
      {
        this.SuspendLayout();
        this.ResetDPI(dpi, dpiFactor, true );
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
      // The list is cleared first, so repeated calls do not duplicate names.
      comboScenarioName.Items.Clear();
      // Names are listed only when a wizard scenario exists. Otherwise the list stays empty, but a
      // name can still be typed.
      if(owner.ActionProcess.WizardScenario != null)
      {
        foreach(var sc in DuplicateRemoverScenarioSettings.LoadAllJsonFiles())
        {
          comboScenarioName.Items.Add(sc.Name);
        }
      }

    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if(keyData == Keys.F1)
      {
        adxHtmlHelp.ShowHelpWithHostVersion(XLDupRemover.Localization.strings.ProductHelpLink, string.Empty);

        return true;
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }

    internal void SaveSetings()
    {
    }
    private void LoadSetings()
    {
    }
    private void onButtonOk_Click(object sender, EventArgs e)
    {
      // The check is made on the cleaned text, so a name made only of forbidden characters counts
      // as empty.
      if(CommonScenario.ClearFileNameForbiddenSymbols(comboScenarioName.Text).Length == 0)
      {
        Messages.ShowInformation(owner.ActionProcess.GetIcon(), string.Format(XLDupRemover.Localization.messages.msgScenarioFileNameCannotBeEmpty, comboScenarioName.Text.Trim()), owner.ActionProcess.GetCaption(), "");
        // Setting None after the OK click keeps the modal dialog from closing, so the user can fix
        // the name.
        this.DialogResult = DialogResult.None;
        return;
      }

      try
      {
        // The success message shows the scenario's FileName as it stands after the save.
        if(owner.ActionProcess.SaveWizardScenarioSettings(CommonScenario.ClearFileNameForbiddenSymbols(comboScenarioName.Text)))
          Messages.ShowInformation(owner.ActionProcess.GetIcon(), string.Format(XLDupRemover.Localization.messages.msgScenarioSucessfullySaved, owner.ActionProcess.WizardScenario.FileName), owner.ActionProcess.GetCaption(), "");
        else
        {
          // A false result shows no message here; the dialog simply stays open.
          this.DialogResult = DialogResult.None;
          return;
        }
      }
      catch(Exception ex)
      {
        // Any exception from saving is shown as its message and not rethrown.
        Messages.ShowInformation(owner.ActionProcess.GetIcon(), ex.Message, owner.ActionProcess.GetCaption(), "");
        this.DialogResult = DialogResult.None;
        return;
      }

      // Reached only after a successful save.
      SaveSetings();
    }
    private void onShown(object sender, EventArgs e)
    {
      if(ObroVik.AddIns.XL.adxExcelUtils.Application != null)
        ObroVik.AddIns.XL.adxExcelUtils.Application.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
      // LoadSetings runs from the constructor, Load and Shown, so it is called up to three times
      // per display.
      LoadSetings();
    }
    private void onLoad(object sender, EventArgs e)
    {
      this.LoadSetings();
    }
    private void onButtonCancel_Click(object sender, EventArgs e)
    {
      // Cancel stores the settings too, the same as a successful OK.
      this.SaveSetings();
    }
  }
}
