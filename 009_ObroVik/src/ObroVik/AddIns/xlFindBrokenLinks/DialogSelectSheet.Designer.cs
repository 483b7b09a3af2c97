using System.Windows.Forms;

namespace ObroVik.AddIns.xlFindBrokenLinks
{
  public partial class DialogSelectSheet
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogSelectSheet));
      this.panelControl1 = new ObroVik.AddIns.AdxControls.Panel();
      this.panelControl4 = new ObroVik.AddIns.AdxControls.Panel();
      this.tree = new ObroVik.AddIns.AdxControls.Table();
      this.treeListColumn1 = new ObroVik.AddIns.AdxControls.TableColumn();
      this.panelControl3 = new ObroVik.AddIns.AdxControls.Panel();
      this.btnCancel = new ObroVik.AddIns.AdxControls.Button();
      this.btnOK = new ObroVik.AddIns.AdxControls.Button();
      this.panelControl2 = new ObroVik.AddIns.AdxControls.Panel();
      this.labelSelectLocation = new ObroVik.AddIns.AdxControls.Label();

      this.panelControl1.SuspendLayout();
      this.panelControl4.SuspendLayout();
      this.panelControl3.SuspendLayout();
      this.panelControl2.SuspendLayout();
      this.SuspendLayout();

      // 
      // panelControl1
      // 
      this.panelControl1.Controls.Add(this.panelControl4);
      this.panelControl1.Controls.Add(this.panelControl3);
      this.panelControl1.Controls.Add(this.panelControl2);
      this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelControl1.Location = new System.Drawing.Point(0, 0);
      this.panelControl1.Name = "panelControl1";
      this.panelControl1.PanelType = ObroVik.AddIns.AdxControls.PanelType.Fill;
      this.panelControl1.Size = new System.Drawing.Size(352, 287);
      this.panelControl1.TabIndex = 0;
      this.panelControl1.Text = null;
      // 
      // panelControl4
      // 
      this.panelControl4.Controls.Add(this.tree);
      this.panelControl4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelControl4.Location = new System.Drawing.Point(0, 50);
      this.panelControl4.Name = "panelControl4";
      this.panelControl4.Padding = new System.Windows.Forms.Padding(7, 0, 7, 0);
      this.panelControl4.PanelType = ObroVik.AddIns.AdxControls.PanelType.Fill;
      this.panelControl4.Size = new System.Drawing.Size(352, 193);
      this.panelControl4.TabIndex = 0;
      this.panelControl4.Text = null;
      // 
      // tree
      // 
      this.tree.AutoHeightMaxValue = 0;
      this.tree.ColumnHeadersVisible = false;
      this.tree.Columns.Add(this.treeListColumn1);
      this.tree.Cursor = System.Windows.Forms.Cursors.Default;
      this.tree.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tree.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.Mixed;
      this.tree.HeaderCheckState = System.Windows.Forms.CheckState.Unchecked;
      this.tree.HighlightedText = null;
      this.tree.Location = new System.Drawing.Point(7, 0);
      this.tree.MultiSelect = false;
      this.tree.Name = "tree";
      this.tree.Size = new System.Drawing.Size(338, 193);
      this.tree.TabIndex = 0;
      this.tree.UseDefaultStyle = true;
      this.tree.NodeDoubleClick += onTree_NodeDoubleClick;
      // 
      // treeListColumn1
      // 
      this.treeListColumn1.AllowHighlightText = true;
      this.treeListColumn1.AllowSort = false;
      this.treeListColumn1.Caption = "treeListColumn1";
      this.treeListColumn1.Checked = false;
      this.treeListColumn1.CheckState = System.Windows.Forms.CheckState.Unchecked;
      this.treeListColumn1.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Default;
      this.treeListColumn1.FieldName = "treeListColumn1";
      this.treeListColumn1.Fixed = false;
      this.treeListColumn1.FullSizeButtons = false;
      this.treeListColumn1.Image = null;
      this.treeListColumn1.ImageSprite = null;
      this.treeListColumn1.Items = ((System.Collections.Generic.List<object>)(resources.GetObject("treeListColumn1.Items")));
      this.treeListColumn1.MaxPopupItemsCount = 10;
      this.treeListColumn1.MinimumWidth = 5;
      this.treeListColumn1.NullValue = "";
      this.treeListColumn1.ShowHeaderCheckBox = false;
      this.treeListColumn1.SortOrder = System.Windows.Forms.SortOrder.None;
      this.treeListColumn1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.treeListColumn1.Visible = true;
      this.treeListColumn1.Width = 75;
      // 
      // panelControl3
      // 
      this.panelControl3.Controls.Add(this.btnCancel);
      this.panelControl3.Controls.Add(this.btnOK);
      this.panelControl3.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panelControl3.Location = new System.Drawing.Point(0, 243);
      this.panelControl3.Name = "panelControl3";
      this.panelControl3.PanelType = ObroVik.AddIns.AdxControls.PanelType.Fill;
      this.panelControl3.Size = new System.Drawing.Size(352, 44);
      this.panelControl3.TabIndex = 1;
      this.panelControl3.Text = null;
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.Badge = -1;
      this.btnCancel.BadgeImage = null;
      this.btnCancel.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.btnCancel.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Default;
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.DisabledBadgeImage = null;
      this.btnCancel.DisabledImage = null;
      this.btnCancel.DisableTableStyle = false;
      this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.btnCancel.Image = null;
      this.btnCancel.ImageSprite = null;
      this.btnCancel.Location = new System.Drawing.Point(258, 8);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(87, 27);
      this.btnCancel.TabIndex = 3;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.WithArrow = false;
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOK.Badge = -1;
      this.btnOK.BadgeImage = null;
      this.btnOK.BadgePaddings = new System.Windows.Forms.Padding(0);
      this.btnOK.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.Accent;
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.DisabledBadgeImage = null;
      this.btnOK.DisabledImage = null;
      this.btnOK.DisableTableStyle = false;
      this.btnOK.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.btnOK.Image = null;
      this.btnOK.ImageSprite = null;
      this.btnOK.Location = new System.Drawing.Point(165, 8);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(87, 27);
      this.btnOK.TabIndex = 2;
      this.btnOK.Text = "OK";
      this.btnOK.WithArrow = false;
      this.btnOK.Click += new System.EventHandler(this.onBtnOK_Click);
      // 
      // panelControl2
      // 
      this.panelControl2.Controls.Add(this.labelSelectLocation);
      this.panelControl2.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelControl2.Location = new System.Drawing.Point(0, 0);
      this.panelControl2.Name = "panelControl2";
      this.panelControl2.PanelType = ObroVik.AddIns.AdxControls.PanelType.Fill;
      this.panelControl2.Size = new System.Drawing.Size(352, 50);
      this.panelControl2.TabIndex = 0;
      this.panelControl2.Text = null;
      // 
      // labelSelectLocation
      // 
      this.labelSelectLocation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelSelectLocation.LabelType = ObroVik.AddIns.AdxControls.LabelType.Primary;
      this.labelSelectLocation.Location = new System.Drawing.Point(9, 9);
      this.labelSelectLocation.Name = "labelSelectLocation";
      this.labelSelectLocation.Size = new System.Drawing.Size(336, 35);
      this.labelSelectLocation.TabIndex = 3;
      this.labelSelectLocation.Text = "Select the location of the linked files";
      //
      // DialogSelectSheet
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(352, 287);
      this.Controls.Add(this.panelControl1);
      this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(368, 326);
      this.Name = "DialogSelectSheet";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Find Broken Links for Excel";

      // 
      // panelControl1
      // 
      this.panelControl1.ResumeLayout(false);

      // 
      // panelControl4
      // 
      this.panelControl4.ResumeLayout(false);

      // 
      // panelControl3
      // 
      this.panelControl3.ResumeLayout(false);

      // 
      // panelControl2
      // 
      this.panelControl2.ResumeLayout(false);

      this.ResumeLayout(false);
    }

    #endregion

    private ObroVik.AddIns.AdxControls.Panel panelControl1;
    public ObroVik.AddIns.AdxControls.TableColumn treeListColumn1;
    private ObroVik.AddIns.AdxControls.Panel panelControl3;
    private ObroVik.AddIns.AdxControls.Button btnCancel;
    private ObroVik.AddIns.AdxControls.Button btnOK;
    private ObroVik.AddIns.AdxControls.Panel panelControl2;
    private ObroVik.AddIns.AdxControls.Panel panelControl4;
    private ObroVik.AddIns.AdxControls.Label labelSelectLocation;
    private ObroVik.AddIns.AdxControls.Table tree;
  }
}
