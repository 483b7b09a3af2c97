/*
 * Footer toolbar control for a wizard-style form: its About, Help, Support and Activation buttons
 * pass each click to the owner when the owner implements ICommonForm, and do nothing otherwise.
 * The constructor builds the bar, shows or hides Activation from the given ThreadInfo, then
 * applies Metro styling if that skin is the default. ShowAboutForm shows the about dialog and then
 * either closes the owner or refreshes the activation state in both this bar and the owner.
 */
namespace ObroVik.AddIns.xlSwop
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.LookAndFeel;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    
    public class pnlCommandBar : XtraUserControl
    {
        public BarManager addinBarManager;
        private Bar bar1;
        private BarButtonItem btnAbout;
        private BarButtonItem btnHelp;
        private BarButtonItem btnSupport;
        private BarButtonItem btnOptions;
        private BarButtonItem btnReg;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem barButtonItem5;
        private StandaloneBarDockControl footerBarDockControl;
        private IContainer components;
        /// <summary>
        /// Kept as object and cast to ICommonForm in every handler, so an owner without that
        /// interface makes the buttons silent.
        /// </summary>
        private object owner;

        internal pnlCommandBar(object wizard, ThreadInfo info)
        {
            this.owner = wizard;
            // Must run before UpdateState and ApplyDefaultSkinStyle, because they use btnReg and
            // addinBarManager, which are created here.
            this.InitializeComponent();
            this.UpdateState(info);
            this.ApplyDefaultSkinStyle();
        }

        internal void ApplyDefaultSkinStyle()
        {
            // Only this exact skin name switches to the Metro appearance; any other skin keeps the
            // designer appearance.
            if (UserLookAndFeel.Default.SkinName == "Ixnenex_MetroXL")
            {
                this.ApplyMetroSkinStyle();
            }
        }

        private void ApplyMetroSkinStyle()
        {
            ObroVik.AddIns.Common.XL.adxSkinXL.MetroSkin.ApplyWizardBarManagerApperance(this.addinBarManager);
        }

        private void btnAbout_ItemClick(object sender, ItemClickEventArgs e)
        {
            ICommonForm form = this.owner as ICommonForm;
            if (form != null)
            {
                form.ShowAboutForm();
            }
        }

        private void btnHelp_ItemClick(object sender, ItemClickEventArgs e)
        {
            ICommonForm form = this.owner as ICommonForm;
            if (form != null)
            {
                form.ShowHelp();
            }
        }

        private void btnReg_ItemClick(object sender, ItemClickEventArgs e)
        {
            ICommonForm form = this.owner as ICommonForm;
            if (form != null)
            {
                form.ActivateProduct();
            }
        }

        private void btnSupport_ItemClick(object sender, ItemClickEventArgs e)
        {
            ICommonForm form = this.owner as ICommonForm;
            if (form != null)
            {
                form.GenerateSupportMail();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(pnlCommandBar));
            this.addinBarManager = new BarManager(this.components);
            this.bar1 = new Bar();
            this.btnAbout = new BarButtonItem();
            this.btnHelp = new BarButtonItem();
            this.btnSupport = new BarButtonItem();
            this.btnOptions = new BarButtonItem();
            this.btnReg = new BarButtonItem();
            this.footerBarDockControl = new StandaloneBarDockControl();
            this.barDockControlBottom = new BarDockControl();
            this.barDockControlLeft = new BarDockControl();
            this.barDockControlRight = new BarDockControl();
            this.barButtonItem5 = new BarButtonItem();
            ((ISupportInitialize)this.addinBarManager).BeginInit();
            this.SuspendLayout();
            // 
            // addinBarManager
            // 
            this.addinBarManager.AllowCustomization = false;
            this.addinBarManager.AllowMoveBarOnToolbar = false;
            this.addinBarManager.AllowQuickCustomization = false;
            this.addinBarManager.Bars.AddRange(new Bar[] { this.bar1 });
            this.addinBarManager.DockControls.Add(this.footerBarDockControl);
            this.addinBarManager.DockControls.Add(this.barDockControlBottom);
            this.addinBarManager.DockControls.Add(this.barDockControlLeft);
            this.addinBarManager.DockControls.Add(this.barDockControlRight);
            this.addinBarManager.Form = this;
            this.addinBarManager.Items.AddRange(new BarItem[] { this.btnHelp, this.btnAbout, this.btnSupport, this.btnOptions, this.barButtonItem5, this.btnReg });
            this.addinBarManager.MaxItemId = 9;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = BarDockStyle.Standalone;
            this.bar1.FloatLocation = new Point(348, 348);
            this.bar1.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                new LinkPersistInfo(this.btnAbout),
                new LinkPersistInfo(this.btnHelp),
                new LinkPersistInfo(this.btnSupport),
                new LinkPersistInfo(this.btnOptions),
                new LinkPersistInfo(this.btnReg) });
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.StandaloneBarDockControl = this.footerBarDockControl;
            this.bar1.Text = "Tools";
            // 
            // btnAbout
            // 
            this.btnAbout.Caption = "About";
            this.btnAbout.Glyph = (Image)resources.GetObject("btnAbout.Glyph");
            this.btnAbout.Hint = "See the add-in version details";
            this.btnAbout.Id = 3;
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.ItemClick += new ItemClickEventHandler(this.btnAbout_ItemClick);
            // 
            // btnHelp
            // 
            this.btnHelp.Caption = "Help";
            this.btnHelp.Glyph = (Image)resources.GetObject("btnHelp.Glyph");
            this.btnHelp.Hint = "Open help file";
            this.btnHelp.Id = 2;
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.ItemClick += new ItemClickEventHandler(this.btnHelp_ItemClick);
            // 
            // btnSupport
            // 
            this.btnSupport.Caption = "Support";
            this.btnSupport.Glyph = (Image)resources.GetObject("btnSupport.Glyph");
            this.btnSupport.Hint = "Write an email to support";
            this.btnSupport.Id = 4;
            this.btnSupport.Name = "btnSupport";
            this.btnSupport.ItemClick += new ItemClickEventHandler(this.btnSupport_ItemClick);
            // 
            // btnOptions
            // 
            this.btnOptions.Caption = "Options";
            this.btnOptions.Glyph = (Image)resources.GetObject("btnOptions.Glyph");
            this.btnOptions.Hint = "Change the add-in's settings";
            this.btnOptions.Id = 5;
            this.btnOptions.Name = "btnOptions";
            this.btnOptions.Visibility = BarItemVisibility.Never;
            // 
            // btnReg
            // 
            this.btnReg.Caption = "Activation";
            this.btnReg.Glyph = (Image)resources.GetObject("btnReg.Glyph");
            this.btnReg.Hint = "Activate the add-in";
            this.btnReg.Id = 8;
            this.btnReg.Name = "btnReg";
            this.btnReg.ItemClick += new ItemClickEventHandler(this.btnReg_ItemClick);
            // 
            // footerBarDockControl
            // 
            this.footerBarDockControl.Appearance.BackColor = Color.Transparent;
            this.footerBarDockControl.Appearance.Options.UseBackColor = true;
            this.footerBarDockControl.CausesValidation = false;
            this.footerBarDockControl.Location = new Point(6, 3);
            this.footerBarDockControl.MinimumSize = new Size(133, 26);
            this.footerBarDockControl.Name = "footerBarDockControl";
            this.footerBarDockControl.Size = new Size(133, 26);
            this.footerBarDockControl.Text = "standaloneBarDockControl1";
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = DockStyle.Bottom;
            this.barDockControlBottom.Location = new Point(0, 42);
            this.barDockControlBottom.Size = new Size(160, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = DockStyle.Left;
            this.barDockControlLeft.Location = new Point(0, 0);
            this.barDockControlLeft.Size = new Size(0, 42);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = DockStyle.Right;
            this.barDockControlRight.Location = new Point(160, 0);
            this.barDockControlRight.Size = new Size(0, 42);
            // 
            // barButtonItem5
            // 
            this.barButtonItem5.Caption = "barButtonItem5";
            this.barButtonItem5.Id = 6;
            this.barButtonItem5.Name = "barButtonItem5";
            // 
            // pnlCommandBar
            // 
            this.Appearance.BackColor = Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.footerBarDockControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Name = "pnlCommandBar";
            this.Size = new Size(160, 42);
            ((ISupportInitialize)this.addinBarManager).EndInit();
            this.ResumeLayout(false);
        }

        internal void ShowAboutForm(string ProductFullName)
        {
            using (ObroVik.AddIns.Common.AdxThreadInfo info = new ObroVik.AddIns.Common.AdxThreadInfo())
            {
                // An Abort result closes the owning form and skips the state refresh.
                if (info.ShowAboutForm(false, ProductFullName) == DialogResult.Abort)
                {
                    (this.owner as XtraForm).Close();
                }
                else
                {
                    // Any other result rebuilds ThreadInfo from the dialog's info, so an
                    // activation made in the dialog hides the Activation button and also reaches
                    // the owner.
                    this.UpdateState(new ThreadInfo(info));
                    ICommonForm form = this.owner as ICommonForm;
                    if (form != null)
                    {
                        form.UpdateThreadInfo(info);
                    }
                }
            }
        }

        internal void UpdateState(ThreadInfo info)
        {
            // Hidden only when both flags are true; a registered but not activated copy still
            // shows Activation.
            if (info.RegisteredVersion && info.ActivatedVersion)
            {
                this.btnReg.Visibility = BarItemVisibility.Never;
            }
            else
            {
                this.btnReg.Visibility = BarItemVisibility.Always;
            }
        }
    }
}
