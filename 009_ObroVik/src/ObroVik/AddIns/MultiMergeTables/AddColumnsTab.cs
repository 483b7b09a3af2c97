/*
 * Lists the merge settings' add items as a checkable table with one row per item, where a row is
 * checked exactly when its item has a master column set. The constructor hides the table and posts
 * Initialize through the wizard's async dispatcher. Initialize fills the table and hooks
 * ParentChanged, so each later attach refills it from ActionProcess.Instance.MergeSettings.
 * Checkbox clicks and the two buttons call SetMaster on items, redraw their rows and post a
 * recount to the label. Validate rebuilds the scenario's AddedColumns from checked items, and Skip
 * reports true when there are no add items.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.CustomControls;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.MultiMergeTables.Localization;

namespace ObroVik.AddIns.MultiMergeTables
{
  [System.Runtime.InteropServices.ComVisible( false )]
  public class AddColumnsTab : CustomTab
  {
    private System.ComponentModel.IContainer components;
    private AdxControls.Table table;
    private AdxControls.TableColumn tableColumnMaster;
    private AdxControls.TableColumn tableColumnAction;
    private AdxControls.TableColumn tableColumnLookup;
    private AdxControls.Button buttonUnselectAll;
    private AdxControls.Button buttonAutoSelect;
    private AdxControls.Label labelAddCount;

    public AddColumnsTab( MtwWizard wizard ) : base( wizard, WizardTabId.AddColumnsTab )
    {
      InitializeComponent();

      // Any other scenario keeps the tooltip sprite set by the base constructor.
      switch( owner.ScenarioType )
      {
        case ScenarioType.MergeMasterFromMultipleLookupTables:
          this.wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites_MLs.Select_columns_to_add;
          break;
        case ScenarioType.MergeSeveralTablesFromSingleLookupTable:
           this.wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites_MsL.Select_columns_to_add;
          break;
      }
      stepsPainter.LineStep = Step;

      this.SuspendLayout();

      this.table.Nodes.Clear();

      // Stays hidden until the finally block of initTreeList shows the filled table.
      table.Visible = false;

      applyLanguage();
      this.ResumeLayout();

      // The first fill is deferred 100 ms on the dispatcher, so the constructor returns before any
      // rows are built.
      owner.AsyncDispatcher.PostCallback( "UpdateColumnsTab.Initialize", delegate( object param )
        {
          Initialize();
        }, null, 100 );
    }


    void applyLanguage()
    {
      tableColumnMaster.Caption = ui.trColumnMasterCaption1;
      tableColumnLookup.Caption = ui.trColumnLookupCaption1;

      tableColumnAction.Caption = ui.trColumnMasterAction;

      wizardStepControl.CaptionText = StepCaptionText;
      wizardStepControl.StepText = string.Empty;

      buttonAutoSelect.Text = ui.btnSelectAll;
      buttonUnselectAll.Text = ui.btnUnselectAll;
    }


    internal override void Initialize()
    {
      initControls();
      // Subscribing only after the first fill means every later attach to a parent refills the
      // rows and moves focus to Next.
      ParentChanged += on_ParentChanged;
    }

    public override int Step
    {
      get
      {
        return 5;
      }
    }

    public override string StepCaptionText
    {
      get
      {
        return ui.txtSelectColumnsToAdd;
      }
    }

    /// <summary>
    /// With AddItems empty the step has nothing to offer, so it reports true.
    /// </summary>
    public override bool Skip()
    {
      return ActionProcess.Instance.MergeSettings.AddItems.Count <= 0;
    }

    private void initControls()
    {
      this.SuspendLayout();
      initTreeList();

      this.ResumeLayout();
      updateInfo();
    }

    private void initTreeList()
    {
      MergeSettings mergeSettings = ActionProcess.Instance.MergeSettings;
      try
      {
        table.BeginLoadNodes();
        table.Nodes.Clear();

        MergeSettingsItems items = mergeSettings.AddItems;

        // Sorts the shared AddItems list in place by lookup ID, treating a null lookup as 0; IDs
        // 3, null, 1 end up as null, 1, 3, and Validate later walks this same order.
        items.Sort( ( item1, item2 ) =>
        {
          return ( item1.Lookup != null ? item1.Lookup.ID : 0 ) - ( item2.Lookup != null ? item2.Lookup.ID : 0 );
        } );

        items.ForEach( item =>
        {
          // The node starts with one empty cell; updateNode fills the columns, and Tag keeps the
          // item for the check handler and buttons.
          TableNode node = table.Nodes.Add( new object[] { string.Empty } );
          updateNode( node, item );
          node.Tag = item;
        } );
      }
      finally
      {
        // Runs even if a node update throws, so loading always ends and the table becomes visible.
        table.EndLoadNodes();

        resizeTree( table );
        table.Visible = true;
      }
    }

    private void setAsyncFocus( Control control )
    {
      owner.AsyncDispatcher.PostCallback( "SetAsyncFocus", param => ( param as Control ).Focus(), control, 20 );
    }

    private void resizeTree( AdxControls.Table treeList )
    {
      // Caps auto-height so the table stops a DPI-scaled offset above the parent's bottom edge;
      // this needs Parent to be non-null.
      treeList.AutoHeightMaxValue = treeList.Parent.Height - treeList.Top - DPIUtils.GetDPISize( adxUtils.TreeListBottomOffset89, DPI );
    }

    private void updateInfo()
    {
      // Posted with a 50 ms delay so the count reads the nodes after the current changes finish.
      // With 5 rows, 3 of them with a master, the label gets 3 and 5.
      owner.AsyncDispatcher.PostCallback( "UpdateInfo", param =>
      {
        int addedColumns = 0;
        TableNodesList nodes = table.Nodes;
        foreach( TableNode node in nodes )
          if( node.Tag is MergeSettingsItem mergeSettingsItem )
            addedColumns += mergeSettingsItem.Master == null ? 0 : 1;

        labelAddCount.Text = string.Format( Templates.Localization.ui.SelectedColumnsFormat, addedColumns, nodes.Count );
      }, null, 50 );
    }
    private void updateNode( TableNode node, MergeSettingsItem item )
    {
      if( item != null )
      {
        // The checkbox and the action icon both follow Master, so the row always mirrors the
        // item's state.
        node.Checked = item.Master != null;
        node.SetValue( tableColumnMaster, new MasterFieldView( item ) );
        node.SetValue( tableColumnLookup, new LookupFieldView( item ) );

        node.SetImageSprite( tableColumnAction, item.Master != null ? DPISprites.Append : DPISprites.AppendWithAlpha );
      }
    }

    private void checkNode( MergeSettingsItem item, bool isChecked )
    {
      // Checking sets the master to the item's Lookup, and unchecking clears it.
      item.SetMaster( isChecked ? item.Lookup : null );
    }

    private void checkItems( bool selectAll )
    {
      table.BeginLoadNodes();
      try
      {
        foreach( TableNode node in table.Nodes )
        {
          if( node.Tag is MergeSettingsItem item )
          {
            // Select All assigns PreLookup rather than Lookup, and Unselect All clears every
            // master.
            item.SetMaster( selectAll ? item.PreLookup : null );
            updateNode( node, item );
          }
        }
        // Only posts the recount, which runs after EndLoadNodes in the finally block.
        updateInfo();
      }
      finally
      {
        table.EndLoadNodes();
      }
    }

    private void on_ParentChanged( object sender, EventArgs e )
    {
      // Detaching, where Parent becomes null, leaves the rows as they are.
      if( Parent != null )
      {
        initControls();
        setAsyncFocus( owner.buttonNext );
      }
    }

    private void onTable_NodeCheckedChanged( object sender, AdxControls.TableCheckedChangedEventArgs e )
    {
      // Rows without a MergeSettingsItem in Tag are ignored.
      if( e.Node == null )
        return;
      if( e.Node.Tag is not MergeSettingsItem item )
        return;

      checkNode( item, e.Node.Checked );
      updateNode( e.Node, item );

      updateInfo();

      // Raises the wizard's flag so it knows the other tables' nodes need updating.
      owner.UpdateNodesOtherTables = true;
    }

    private void onButtonSelectAll_Click( object sender, EventArgs e )
    {
      checkItems( true );
    }

    private void onButtonUnselectAll_Click( object sender, EventArgs e )
    {
      checkItems( false );
    }


    private void on_Resize( object sender, EventArgs e )
    {
      resizeTree( table );
    }

    internal override bool Validate()
    {
      // The list is cleared first, so running Validate again does not duplicate entries.
      ActionProcess.Instance.WizardScenario.AddedColumns.Clear();

      foreach( var item in ActionProcess.Instance.MergeSettings.AddItems )
      {
        if( item.Checked )
        {
          // The master's ID and Name become the added lookup column's NumberInOrder and Name.
          ActionProcess.Instance.WizardScenario.AddedColumns.Add( new AddColumn() { LookupTableColumn = new Column() { NumberInOrder = item.Master.ID, Name = item.Master.Name } } );
        }
      }

      return true;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
      {
        components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( AddColumnsTab ) );
      this.table = new ObroVik.AddIns.AdxControls.Table();
      this.tableColumnMaster = new ObroVik.AddIns.AdxControls.TableColumn();
      this.tableColumnAction = new ObroVik.AddIns.AdxControls.TableColumn();
      this.tableColumnLookup = new ObroVik.AddIns.AdxControls.TableColumn();
      this.buttonUnselectAll = new ObroVik.AddIns.AdxControls.Button();
      this.buttonAutoSelect = new ObroVik.AddIns.AdxControls.Button();
      this.labelAddCount = new ObroVik.AddIns.AdxControls.Label();
      this.SuspendLayout();
      // 
      // headerToolTip
      // 
      this.wizardStepControl.CaptionSuperToolTipImage = ( (System.Drawing.Image)( AddinImages.mtw_single_table_sev_lookup_5 ) );
      this.wizardStepControl.CaptionToolTipVisible = true;
      this.wizardStepControl.TabIndex = 0;
      this.wizardStepControl.StepText = " ";
      // 
      // table
      // 
      this.table.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.table.AutoHeight = true;
      this.table.AutoHeightMaxValue = 0;
      this.table.ColumnHeadersVisible = true;
      this.table.Columns.Add( this.tableColumnMaster );
      this.table.Columns.Add( this.tableColumnAction );
      this.table.Columns.Add( this.tableColumnLookup );
      this.table.EditorBehavior = ObroVik.AddIns.AdxControls.TableEditorBehavior.Default;
      this.table.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 204 ) ) );
      this.table.HighlightedText = null;
      this.table.Location = new System.Drawing.Point( 18, 86 );
      this.table.MultiSelect = false;
      this.table.Name = "trAddColumns";
      this.table.ShowCheckboxes = true;
      this.table.Size = new System.Drawing.Size( 568, 26 );
      this.table.TabIndex = 1;
      this.table.UseDefaultStyle = true;
      this.table.NodeCheckedChanged += new ObroVik.AddIns.AdxControls.TableCheckedChangedEventHandler( this.onTable_NodeCheckedChanged );
      // 
      // tableColumnMaster
      // 
      this.tableColumnMaster.AllowHighlightText = true;
      this.tableColumnMaster.AllowSort = false;
      this.tableColumnMaster.Caption = "Main table columns";
      this.tableColumnMaster.Checked = false;
      this.tableColumnMaster.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Default;
      this.tableColumnMaster.FieldName = "Master columns";
      this.tableColumnMaster.Fixed = false;
      this.tableColumnMaster.Items = ( ( System.Collections.Generic.List<object> )( resources.GetObject( "trColumnMaster.Items" ) ) );
      this.tableColumnMaster.MaxPopupItemsCount = 10;
      this.tableColumnMaster.MinimumWidth = 5;
      this.tableColumnMaster.NullValue = "";
      this.tableColumnMaster.ShowHeaderCheckBox = false;
      this.tableColumnMaster.SortOrder = System.Windows.Forms.SortOrder.None;
      this.tableColumnMaster.Visible = true;
      this.tableColumnMaster.Width = 129;
      // 
      // tableColumnAction
      // 
      this.tableColumnAction.AllowHighlightText = true;
      this.tableColumnAction.AllowSort = false;
      this.tableColumnAction.Caption = "Action";
      this.tableColumnAction.Checked = false;
      this.tableColumnAction.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Image;
      this.tableColumnAction.FieldName = "Action";
      this.tableColumnAction.Fixed = false;
      this.tableColumnAction.Items = ( ( System.Collections.Generic.List<object> )( resources.GetObject( "trColumnAction.Items" ) ) );
      this.tableColumnAction.MaxPopupItemsCount = 10;
      this.tableColumnAction.MinimumWidth = 5;
      this.tableColumnAction.NullValue = "";
      this.tableColumnAction.ShowHeaderCheckBox = false;
      this.tableColumnAction.SortOrder = System.Windows.Forms.SortOrder.None;
      this.tableColumnAction.Visible = true;
      this.tableColumnAction.Width = 50;
      // 
      // tableColumnLookup
      // 
      this.tableColumnLookup.AllowHighlightText = true;
      this.tableColumnLookup.AllowSort = false;
      this.tableColumnLookup.Caption = "Lookup table columns";
      this.tableColumnLookup.Checked = false;
      this.tableColumnLookup.ColumnType = ObroVik.AddIns.AdxControls.TableColumnType.Default;
      this.tableColumnLookup.FieldName = "Lookup columns";
      this.tableColumnLookup.Fixed = false;
      this.tableColumnLookup.Items = ( ( System.Collections.Generic.List<object> )( resources.GetObject( "trColumnLookup.Items" ) ) );
      this.tableColumnLookup.MaxPopupItemsCount = 10;
      this.tableColumnLookup.MinimumWidth = 5;
      this.tableColumnLookup.NullValue = "";
      this.tableColumnLookup.ShowHeaderCheckBox = false;
      this.tableColumnLookup.SortOrder = System.Windows.Forms.SortOrder.None;
      this.tableColumnLookup.Visible = true;
      this.tableColumnLookup.Width = 138;
      // 
      // buttonUnselectAll
      // 
      this.buttonUnselectAll.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
      this.buttonUnselectAll.Badge = -1;
      this.buttonUnselectAll.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.DownList;
      this.buttonUnselectAll.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 204 ) ) );
      this.buttonUnselectAll.Image = null;
      this.buttonUnselectAll.Location = new System.Drawing.Point( 124, 390 );
      this.buttonUnselectAll.Name = "btnUnselectAll";
      this.buttonUnselectAll.Size = new System.Drawing.Size( 100, 24 );
      this.buttonUnselectAll.TabIndex = 3;
      this.buttonUnselectAll.Text = "Unselect All";
      this.buttonUnselectAll.WithArrow = false;
      this.buttonUnselectAll.Click += new System.EventHandler( this.onButtonUnselectAll_Click );
      // 
      // buttonAutoSelect
      // 
      this.buttonAutoSelect.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
      this.buttonAutoSelect.Badge = -1;
      this.buttonAutoSelect.ButtonType = ObroVik.AddIns.AdxControls.ButtonType.DownList;
      this.buttonAutoSelect.Font = new System.Drawing.Font( "Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( System.Byte )( 204 ) ) );
      this.buttonAutoSelect.Image = null;
      this.buttonAutoSelect.Location = new System.Drawing.Point( 18, 390 );
      this.buttonAutoSelect.Name = "btnAutoSelect";
      this.buttonAutoSelect.Size = new System.Drawing.Size( 100, 24 );
      this.buttonAutoSelect.TabIndex = 2;
      this.buttonAutoSelect.Text = "Select All";
      this.buttonAutoSelect.WithArrow = false;
      this.buttonAutoSelect.Click += new System.EventHandler( this.onButtonSelectAll_Click );
      // 
      // labelAddCount
      // 
      this.labelAddCount.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.labelAddCount.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.labelAddCount.LabelType = ObroVik.AddIns.AdxControls.LabelType.Normal;
      this.labelAddCount.Location = new System.Drawing.Point( 372, 392 );
      this.labelAddCount.Name = "labelAddCount";
      this.labelAddCount.Size = new System.Drawing.Size( 214, 19 );
      this.labelAddCount.TabIndex = 8;
      this.labelAddCount.Text = "Add:";
      this.labelAddCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // AddColumnsTab
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add( this.buttonUnselectAll );
      this.Controls.Add( this.buttonAutoSelect );
      this.Controls.Add( this.table );
      this.Controls.Add( this.labelAddCount );
      this.Name = "AddColumnsTab";
      this.Resize += new System.EventHandler( this.on_Resize );
      this.Controls.SetChildIndex( this.labelAddCount, 0 );
      this.Controls.SetChildIndex( this.wizardStepControl, 0 );
      this.Controls.SetChildIndex( this.table, 0 );
      this.Controls.SetChildIndex( this.buttonAutoSelect, 0 );
      this.Controls.SetChildIndex( this.buttonUnselectAll, 0 );
      this.ResumeLayout( false );

    }
    #endregion

  }
}
