/*
 * A floating results dialog shown at the end of a run: it lists the issues collected during
 * execution in a multiline text box and lets the user copy them to the clipboard. The constructor
 * picks the heading from whether ActionProcess.Instance's execution statistics hold any issues.
 * The text itself arrives separately, through SetIssues or the ShowDialog(string) overload, so
 * heading and body come from different sources. DPI changes rescale the layout and refresh the
 * text box scrolling, and F1 opens product help.
 */
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XLDupRemover.Actions;
using ObroVik.AddIns.XLDupRemover.Options;
using ObroVik.NativeMethods;
using AdxHelper;
using System;
using System.Windows.Forms;

namespace ObroVik.AddIns.XLDupRemover
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public partial class FinalDialog : FloatingForm
  {
    DrwWizard wizard;
    /// <summary>
    /// Window handle, cached in OnHandleCreated; it stays IntPtr.Zero until the handle exists.
    /// </summary>
    IntPtr thisHandle = System.IntPtr.Zero;

    public FinalDialog(DrwWizard wizard)
    {
      this.wizard = wizard;

      InitializeComponent();

      // Wrapping is off and both scroll bars are shown, so long issue lines scroll sideways
      // instead of breaking.
      textBoxIssues.InnerTextBox.WordWrap = false;
      textBoxIssues.InnerTextBox.ScrollBars = ScrollBars.Both;
      textBoxIssues.AutoScroll = true;

      this.mainTemplate.TextOkButton = Templates.Localization.ui.buttonOK;
      this.mainTemplate.ThreadInfoProperties = Consts.GetThreadInfoProperties();
      // Esc maps to the template's cancel button, even though the designer hides that button.
      this.CancelButton = mainTemplate.ButtonCancel;
      this.Icon = ActionProcess.Instance.GetIcon();

      this.Text = ObroVik.AddIns.XLDupRemover.AddinManager.CaptionProductNameShort;

      // The heading depends only on the statistics count, not on the text passed in later. With
      // zero issues, the no-issues label is used.
      if ( ActionProcess.Instance.ExecutionStatistic.AllIssues.Count > 0 )
      {
        labelIssues.Text = XLDupRemover.Localization.ui.lablelIssuesFinalDialog;
      }
      else
      {
        labelIssues.Text = XLDupRemover.Localization.ui.lablelNoIssuesFinalDialog;
      }

      LoadSetings();

      DPIUtils.DecreaseFontSize4XP(this);
    }

    public void SetIssues(string issues)
    {
      textBoxIssues.Text = issues;

    }

    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);

      // The handle is cached before the DPI query because GetDpiForWindow needs a real window
      // handle.
      this.thisHandle = this.Handle;
      var dpi = DPIAwareAPI.GetDpiForWindow(this.thisHandle);
      adxUtils.WriteLine("@@@" + string.Format("Ixnenex.FinalDialog.OnHandleCreated dpi={0}", dpi));
    }
    public DialogResult ShowDialog(string issues)
    {
      // The text is filled before the modal loop starts, so it is already present when Load and
      // Shown fire.
      textBoxIssues.Text = issues;

      return ShowDialog();
    }
    protected override void OnDPIChanged(int dpi, float dpiFactor)
    {
      adxUtils.WriteLine("@@@" + string.Format("Ixnenex.FinalDialog.OnDPIChanged dpi={0}, dpiFactor={1}", dpi, dpiFactor));

      // The base handler runs first. Layout is then suspended while ResetDPI rescales the
      // controls, and the finally block resumes it even if rescaling throws.
      base.OnDPIChanged(dpi, dpiFactor);
      try
      {
        this.SuspendLayout();
        this.ResetDPI(dpi, dpiFactor, true);
      }
      finally
      {
        this.ResumeLayout();

        // Turning AutoScroll off and on again makes the text box recompute its scroll area for the
        // new size.
        textBoxIssues.AutoScroll = false;
        textBoxIssues.AutoScroll = true;
      }
    }
    protected override void DestroyHandle()
    {
      base.DestroyHandle();
    }
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      if(keyData == Keys.F1)
      {
        // Returning true consumes F1 so it is not passed on to the base handling.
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
    }
    private void onShown(object sender, EventArgs e)
    {
      // Application can be null, so it is checked first. When present, Excel's mouse pointer is
      // reset to the default once the dialog is visible.
      if(ObroVik.AddIns.XL.adxExcelUtils.Application != null)
        ObroVik.AddIns.XL.adxExcelUtils.Application.Cursor = Microsoft.Office.Interop.Excel.XlMousePointer.xlDefault;
    }
    private void onLoad(object sender, System.EventArgs e)
    {
    }
    private void onButtonCancel_Click(object sender, EventArgs e)
    {
    }

    private void buttonCopyToClipboard_Click(object sender, EventArgs e)
    {
      // Clipboard.SetText throws on a null or empty string, so an empty box clears the clipboard
      // instead. The confirmation message is shown in both cases.
      if (string.IsNullOrEmpty(textBoxIssues.Text))
        Clipboard.Clear();
      else
        Clipboard.SetText(textBoxIssues.Text);
      Messages.ShowInformation(ActionProcess.Instance.GetIcon(), XLDupRemover.Localization.messages.msgIssuesIsCopiedToClipboard, ObroVik.AddIns.XLDupRemover.AddinManager.CaptionProductNameShort, "");

    }
  }
}
