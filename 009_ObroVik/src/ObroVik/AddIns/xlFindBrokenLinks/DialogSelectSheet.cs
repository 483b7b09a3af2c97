/*
 * Shows the given sheet names in a one-column table and returns the chosen name through Result.
 * Choosing happens by the OK button, by Enter while a row is focused, or by double-clicking a row;
 * each path calls setResult, which reads the focused row's text. Cancel never calls setResult, so
 * Result keeps its earlier value, empty by default.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.xlFindBrokenLinks
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public partial class DialogSelectSheet : Templates.CommonFormExcel
  {
    public DialogSelectSheet(List<string> sheets, Styles.SpriteSet rowImage)
    {
      InitializeComponent();

      // Each row shows the same rowImage; its first value becomes the treeListColumn1 text that
      // setResult reads back.
      foreach (var sheet in sheets)
      {
        tree.Nodes.Add(rowImage, new object[] { sheet, 0 });
      }

      tree.Focus();
      // Guards an empty sheet list; focusing the first row lets Enter confirm at once.
      if (tree.Nodes.Count > 0)
      {
        tree.Nodes[0].Focused = true;
      }

      // Runs after InitializeComponent so localized texts replace the designer's, including the
      // label, so Description must be set after construction.
      applyLanguage();
    }

    #region Attrbutes

    public string Description
    {
      get { return labelSelectLocation.Text; }
      set { labelSelectLocation.Text = value; }
    }

    #endregion
    
    #region Methods

    protected override void OnDPIChanged(int dpi, float dpiFactor)
    {
      base.OnDPIChanged(dpi, dpiFactor);

      try
      {
        SuspendLayout();
        this.ResetDPI(DPI, DPIFactor, true, false);

        // After rescaling, the form snaps back to its minimum size.
        this.Width = this.MinimumSize.Width;
        this.Height = this.MinimumSize.Height;
      }
      finally
      {
        ResumeLayout();
      }
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      // Enter with no focused row skips the result and only gets the base handling.
      if (keyData == Keys.Enter && tree.FocusedNode != null)
      {
        setResult();

        DialogResult = DialogResult.OK;
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }

    private void applyLanguage()
    { 
      btnCancel.Text = Localization.ui.btnCancelText;
      btnOK.Text = Localization.ui.btnOKText;
      labelSelectLocation.Text = Localization.ui.labelSelectLocationText;

      Text = Localization.ui.FormNameSelectLocation;
    }

    private void registrySave()
    {
      adxRegistry reg = new adxRegistry();

      reg.Width = this.Width;
      reg.Height = this.Height;
    }

    private void registryLoad()
    {
      adxRegistry reg = new adxRegistry();

      this.Width = reg.Width;
      this.Height = reg.Height;
    }

    private void onBtnOK_Click(object sender, EventArgs e)
    {
      setResult();
    }

    public string Result = string.Empty;
    
    private void setResult()
    {
      // Gives an empty string when no row is focused, for example after pressing OK on an empty
      // list.
      Result = tree.FocusedNode != null ? tree.FocusedNode.GetText(treeListColumn1) : "";
    }

    private void onTree_NodeDoubleClick(object sender, AdxControls.TableNodeClickEventArgs e)
    {
      setResult();

      DialogResult = DialogResult.OK;
    }

    #endregion
  }
}
