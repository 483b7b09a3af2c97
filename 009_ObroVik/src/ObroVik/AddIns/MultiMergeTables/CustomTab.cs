/*
 * Base user control for the wizard pages. It holds the owning wizard, the tab id, a header step
 * control and a StepsPainter that OnPaint uses to draw step progress. Derived tabs override Step,
 * StepCaptionText, Skip, Initialize, Validate and the button caption and visibility properties. By
 * default every button and the bar are visible, Skip returns false and Validate returns true. DPI
 * falls back to the system DPI until it is set, and setting it rescales the header height,
 * refreshes the painter, calls the OnDPIChanged hook and repaints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using ObroVik.AddIns.Templates;
using ObroVik.AddIns.Templates.CustomControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.MultiMergeTables;
using ObroVik.AddIns.MultiMergeTables.Localization;

namespace ObroVik.AddIns.MultiMergeTables
{
  [System.Runtime.InteropServices.ComVisible( false ), ToolboxItem( false )]
  public class CustomTab : UserControl
  {
    /// <summary>
    /// Parameterless constructor for the designer: owner and stepsPainter stay null, which is why
    /// OnPaint checks the painter.
    /// </summary>
    public CustomTab()
    {
      InitializeComponent();
    }

    internal CustomTab( MtwWizard wizard, WizardTabId wizardTabId )
    {
      InitializeComponent();
      owner = wizard;
      ID = wizardTabId;

      // Default tooltip sprite; derived tabs may replace it for their scenario.
      wizardStepControl.CaptionSuperToolTipImageSprite = AddinDPISprites_MLs.Main_mockup;

      // Init step draw
      this.SetStyle( ControlStyles.ResizeRedraw, true );
      // Scales the header height to the current DPI before the painter is built.
      headerHeight = headerHeight.GetDPISize( DPI );

      // Replaces the field's default of 2 so the painter is created with a range of 0 to 7.
      intSteps = 7;

      stepsPainter = new StepsPainter( this, 0, intSteps, true );
    }

    #region ObroVik members

    [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    public int DPI
    {
      get
      {
        // A dpi of -1 means it was never set, so the system DPI is used, converted to int.
        if( this.dpi == -1 )
          return Convert.ToInt32( DPIUtils.DPI );
        else
          return this.dpi;
      }
      set
      {
        // Assigning an unchanged value does nothing, which avoids needless rescaling and repaints.
        if( this.dpi != value )
        {
          this.dpi = value;

          headerHeight = headerHeight.GetDPISize( DPI );

          if( stepsPainter != null )
          {
            stepsPainter.UpdateDPI();
          }
          this.OnDPIChanged();

          this.Invalidate();
        }
      }
    }

    /// <summary>
    /// The value is only stored here, and nothing in these files reads it.
    /// </summary>
    [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
    public float DPIFactor
    {
      get
      {
        return this.dpiFactor;
      }
      set
      {
        if( this.dpiFactor != value )
        {
          this.dpiFactor = value;
        }
      }
    }

    #endregion

    internal virtual string ButttonNextText()
    {
      return ui.btnNextText;
    }

    /// <summary>
    /// Hook for derived tabs; the DPI setter calls it after it rescales and before it repaints.
    /// </summary>
    protected virtual void OnDPIChanged()
    {
    }

    internal virtual void Initialize()
    {
    }
    internal virtual bool Validate()
    {
      return true;
    }

    internal virtual void SetRangeAddress( string address ) { }

    protected override void OnPaint( PaintEventArgs e )
    {
      base.OnPaint( e );

      // Skipped in the designer and for tabs built with the parameterless constructor.
      if( !this.DesignMode && stepsPainter != null )
      {
        stepsPainter.OnPaint( e );
      }
    }

    int headerHeight = 59;
    public int HeaderHeight
    {
      get { return headerHeight; }
      set
      {
        headerHeight = value;
        // Invalidate(false) repaints this control's header area without invalidating child
        // controls.
        this.Invalidate( false );
      }
    }

    [ToolboxItem( false )] public WizardTabId ID { get; set; }
    /// <summary>
    /// Returns 0 unless a derived tab overrides it; AddColumnsTab returns 5 and passes it to the
    /// painter as its LineStep.
    /// </summary>
    [ToolboxItem( false )] public virtual int Step { get; }

    public virtual string StepCaptionText { get; }

    public virtual bool Skip()
    {
      return false;
    }

    /// <summary>
    /// Not set in this class; the wizard can use it to link back to the previous tab.
    /// </summary>
    internal CustomTab PrevTab { get; set; }

    public virtual bool SelectionManagerEnabled
    {
      get { return true; }
    }
    public virtual string CaptionBackButton
    {
      get { return ui.btnBackText; }
    }
    public virtual string CaptionNextButton
    {
      get { return ui.btnNextText; }
    }
    public virtual string CaptionCancelButton
    {
      get { return ui.btnCancelText; }
    }

    public virtual bool BackButtonVisible
    {
      get { return true; }
    }

    public virtual bool NextButtonVisible
    {
      get { return true; }
    }

    public virtual bool CancelButtonVisible
    {
      get { return true; }
    }
    public virtual bool BarVisible
    {
      get { return true; }
    }

    #region Component Designer generated code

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

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.wizardStepControl = new ObroVik.AddIns.Templates.CustomControls.WizardStepControl();
      this.SuspendLayout();
      // 
      // headerToolTip
      // 
      this.wizardStepControl.Anchor = ( ( System.Windows.Forms.AnchorStyles )( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) | System.Windows.Forms.AnchorStyles.Right ) ) );
      this.wizardStepControl.CaptionSuperToolTipImage = ( (System.Drawing.Image)( AddinImages.mtw_single_table_sev_lookup_1 ) );
      this.wizardStepControl.CaptionText = "Text";
      this.wizardStepControl.CaptionToolTipVisible = false;
      this.wizardStepControl.Location = new System.Drawing.Point( 18, 17 );
      this.wizardStepControl.Name = "headerToolTip";
      this.wizardStepControl.Size = new System.Drawing.Size( 564, 28 );
      this.wizardStepControl.StepText = "Step 1 of 1:";
      this.wizardStepControl.TabIndex = 22;
      // 
      // CustomTab
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.Controls.Add( this.wizardStepControl );
      this.Name = "CustomTab";
      this.Size = new System.Drawing.Size( 604, 436 );
      this.ResumeLayout( false );
    }
    #endregion

    private System.ComponentModel.IContainer components;
    public ObroVik.AddIns.Templates.CustomControls.WizardStepControl wizardStepControl;

    protected ObroVik.AddIns.Common.StepsPainter stepsPainter;
    protected MtwWizard owner;

    /// <summary>
    /// The field default is 2, but the wizard constructor sets it to 7 before creating the painter.
    /// </summary>
    private int intSteps = 2;


    /// <summary>
    /// -1 is the sentinel for "not set" that the DPI getter checks.
    /// </summary>
    private int dpi = -1;
    private float dpiFactor = 1.0f;
  }
}
