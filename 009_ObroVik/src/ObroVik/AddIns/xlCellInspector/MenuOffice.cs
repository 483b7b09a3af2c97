/*
 * Provides a small paste toolbar with five buttons and a header label. Each click raises
 * MenuButtonClick with the direction fixed at construction and an integer paste type. The DPI
 * setter rescales the control from its designer sizes and then calls ResetDPI with the stored
 * DPIFactor. MenuEventArgs carries these two values to subscribers. adxRegistry keeps no state of
 * its own: every property reads or writes a named value under AddinManager.OptionsKey, passing a
 * fixed default on reads.
 */
using ObroVik.AddIns.AdxControls;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Extensions;
using ObroVik.AddIns.Styles;
using ObroVik.AddIns.xlCellInspector;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Button = ObroVik.AddIns.AdxControls.Button;
using Label = ObroVik.AddIns.AdxControls.Label;
using Panel = ObroVik.AddIns.AdxControls.Panel;
using XlPasteType = Microsoft.Office.Interop.Excel.XlPasteType;

namespace ObroVik.AddIns.xlCellInspector
{
    public class MenuOffice : UserControl
    {
        /// <summary>
        /// Subscribers receive the clicked button as sender and the paste request in MenuEventArgs.
        /// </summary>
        public delegate void MenuEventHandler(object sender, MenuEventArgs e);

        public event MenuEventHandler MenuButtonClick;

        //DPI
        private float dpiFactor = 1.0f;

        /// <summary>
        /// -1 means unset, so the DPI getter falls back to the system value from DPIUtils.
        /// </summary>
        private int dpi = -1;
        /// <summary>
        /// Set once in the constructor and copied into every MenuEventArgs this control raises.
        /// </summary>
        private ContentView.PasteDirection Direction;
        private IContainer components;
        private Label labelPaste;
        private Panel panelToolBar;
        private Button buttonPaste;
        private Button buttonPasteNoBorders;
        private Button buttonPasteLink;
        private Button buttonPasteFormula;
        private Button buttonPasteValue;

        /// <summary>
        /// InitializeComponent must run first because initImages and applyLanguage configure
        /// buttons it creates. The localized label text then replaces the designer's default.
        /// </summary>
        public MenuOffice(ContentView.PasteDirection direction)
        {
            InitializeComponent();
            initImages();
            applyLanguage();
            Direction = direction;

            labelPaste.Text = Localization.ui.labelPasteText;
            this.labelPaste.LabelType = LabelType.Header;
            this.labelPaste.Style.Normal.Font = StyleSet.Instance.BoldLabel.Normal.Font;
            this.labelPaste.Style.Normal.ForeColor = Color.FromArgb(114, 114, 114);
        }

        #region DPI
        /// <summary>
        /// Gets/sets the DPI factor.
        /// </summary>
        /// <value>DPI factor.</value>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float DPIFactor
        {
            get { return this.dpiFactor; }
            set
            {
                // Storing a new factor does not rescale anything; only the DPI setter applies it,
                // so set DPIFactor before DPI.
                if (dpiFactor == value)
                    return;

                this.dpiFactor = value;
            }
        }


        /// <summary>
        /// Logical pixels per inch used to scale the control sizes.
        /// </summary>
        /// <value>DPI.</value>
        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DPI
        {
            get
            {
                // While no DPI has been assigned, each read converts the current DPIUtils.DPI
                // value to an int.
                if (this.dpi == -1)
                {
                    return Convert.ToInt32(DPIUtils.DPI);
                }
                return this.dpi;
            }
            set
            {
                // An unchanged value returns early, so resizing runs only on a real change.
                // ResetDPI receives this.DPI, which turns an assigned -1 back into the system DPI.
                if (this.dpi == value)
                    return;

                this.dpi = value;

                this.changeSize();
                this.ResetDPI(this.DPI, this.DPIFactor, true, false);
            }
        }
        #endregion

        private void changeSize()
        {
            // Scales the designer sizes of 169×58, 167×32 and 24×24 for each button; labelPaste
            // keeps its auto-sized bounds.
            this.Size = new Size(DPIUtils.GetDPISize(169, DPI), DPIUtils.GetDPISize(58, DPI));
            this.panelToolBar.Size = new Size(DPIUtils.GetDPISize(167, DPI), DPIUtils.GetDPISize(32, DPI));
            this.buttonPaste.Size = new Size(DPIUtils.GetDPISize(24, DPI), DPIUtils.GetDPISize(24, DPI));
            this.buttonPasteValue.Size = new Size(DPIUtils.GetDPISize(24, DPI), DPIUtils.GetDPISize(24, DPI));
            this.buttonPasteFormula.Size = new Size(DPIUtils.GetDPISize(24, DPI), DPIUtils.GetDPISize(24, DPI));
            this.buttonPasteNoBorders.Size = new Size(DPIUtils.GetDPISize(24, DPI), DPIUtils.GetDPISize(24, DPI));
            this.buttonPasteLink.Size = new Size(DPIUtils.GetDPISize(24, DPI), DPIUtils.GetDPISize(24, DPI));
        }

        private void initImages()
        {
            buttonPaste.ImageSprite = DPISprites.Paste;
            buttonPasteValue.ImageSprite = DPISprites.Paste_values;
            buttonPasteFormula.ImageSprite = DPISprites.Paste_formulas;
            buttonPasteLink.ImageSprite = DPISprites.Paste_link;
            buttonPasteNoBorders.ImageSprite = DPISprites.Paste_no_borders;
        }

        private void applyLanguage()
        {
            buttonPaste.SetTooltip(Localization.ui.buttonPaste);
            buttonPasteValue.SetTooltip(Localization.ui.buttonPasteValues);
            buttonPasteFormula.SetTooltip(Localization.ui.buttonPasteFormulas);
            buttonPasteLink.SetTooltip(Localization.ui.buttonPasteLink);
            buttonPasteNoBorders.SetTooltip(Localization.ui.buttonPasteNoBorders);
        }

        private void onCommonButton_Click(object sender, EventArgs e)
        {
            // Compares sender by reference against the five buttons; with no subscriber, or any
            // other sender, nothing is raised.
            if (MenuButtonClick != null && sender is Button)
            {
                if (sender == this.buttonPaste)
                {
                    MenuButtonClick(sender, new MenuEventArgs(Direction, (int)XlPasteType.xlPasteAll));
                }
                else if (sender == this.buttonPasteValue)
                {
                    MenuButtonClick(sender, new MenuEventArgs(Direction, (int)XlPasteType.xlPasteValues));
                }
                else if (sender == this.buttonPasteFormula)
                {
                    MenuButtonClick(sender, new MenuEventArgs(Direction, (int)XlPasteType.xlPasteFormulas));
                }
                else if (sender == this.buttonPasteLink)
                {
                    // The link button sends the literal 1024, not an XlPasteType member, so
                    // receivers must accept that value.
                    MenuButtonClick(sender, new MenuEventArgs(Direction, 1024));
                }
                else if (sender == this.buttonPasteNoBorders)
                {
                    MenuButtonClick(sender, new MenuEventArgs(Direction, (int)XlPasteType.xlPasteAllExceptBorders));
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the components container is disposed here; child controls are left to
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelPaste = new Label();
            this.panelToolBar = new Panel();
            this.buttonPasteNoBorders = new Button();
            this.buttonPasteLink = new Button();
            this.buttonPasteFormula = new Button();
            this.buttonPasteValue = new Button();
            this.buttonPaste = new Button();
            this.panelToolBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelPaste
            // 
            this.labelPaste.AutoSize = true;
            this.labelPaste.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.labelPaste.ForeColor = Color.FromArgb(114, 114, 114);
            this.labelPaste.LabelType = LabelType.Normal;
            this.labelPaste.Location = new Point(8, 5);
            this.labelPaste.Name = "labelPaste";
            this.labelPaste.Size = new Size(84, 15);
            this.labelPaste.TabIndex = 0;
            this.labelPaste.Text = "Paste options:";
            // 
            // panelToolBar
            // 
            this.panelToolBar.Controls.Add(this.buttonPasteNoBorders);
            this.panelToolBar.Controls.Add(this.buttonPasteLink);
            this.panelToolBar.Controls.Add(this.buttonPasteFormula);
            this.panelToolBar.Controls.Add(this.buttonPasteValue);
            this.panelToolBar.Controls.Add(this.buttonPaste);
            this.panelToolBar.Dock = DockStyle.Bottom;
            this.panelToolBar.Location = new Point(1, 25);
            this.panelToolBar.Name = "panelToolBar";
            this.panelToolBar.Padding = new Padding(4);
            this.panelToolBar.PanelType = PanelType.Toolbar;
            this.panelToolBar.Size = new Size(167, 32);
            this.panelToolBar.TabIndex = 1;
            this.panelToolBar.Text = null;
            // 
            // buttonPasteNoBorders
            // 
            this.buttonPasteNoBorders.Badge = -1;
            this.buttonPasteNoBorders.BadgeImage = null;
            this.buttonPasteNoBorders.BadgePaddings = new Padding(0);
            this.buttonPasteNoBorders.ButtonType = ButtonType.Toolbar;
            this.buttonPasteNoBorders.DisabledBadgeImage = null;
            this.buttonPasteNoBorders.DisabledImage = null;
            this.buttonPasteNoBorders.DisableTableStyle = false;
            this.buttonPasteNoBorders.Dock = DockStyle.Left;
            this.buttonPasteNoBorders.Image = null;
            this.buttonPasteNoBorders.ImageSprite = null;
            this.buttonPasteNoBorders.Location = new Point(100, 4);
            this.buttonPasteNoBorders.Name = "buttonPasteNoBorders";
            this.buttonPasteNoBorders.Size = new Size(24, 24);
            this.buttonPasteNoBorders.TabIndex = 4;
            this.buttonPasteNoBorders.Text = "button1";
            this.buttonPasteNoBorders.UseVisualStyleBackColor = true;
            this.buttonPasteNoBorders.WithArrow = false;
            this.buttonPasteNoBorders.Click += new EventHandler(this.onCommonButton_Click);
            // 
            // buttonPasteLink
            // 
            this.buttonPasteLink.Badge = -1;
            this.buttonPasteLink.BadgeImage = null;
            this.buttonPasteLink.BadgePaddings = new Padding(0);
            this.buttonPasteLink.ButtonType = ButtonType.Toolbar;
            this.buttonPasteLink.DisabledBadgeImage = null;
            this.buttonPasteLink.DisabledImage = null;
            this.buttonPasteLink.DisableTableStyle = false;
            this.buttonPasteLink.Dock = DockStyle.Left;
            this.buttonPasteLink.Image = null;
            this.buttonPasteLink.ImageSprite = null;
            this.buttonPasteLink.Location = new Point(76, 4);
            this.buttonPasteLink.Name = "buttonPasteLink";
            this.buttonPasteLink.Size = new Size(24, 24);
            this.buttonPasteLink.TabIndex = 3;
            this.buttonPasteLink.Text = "button1";
            this.buttonPasteLink.UseVisualStyleBackColor = true;
            this.buttonPasteLink.WithArrow = false;
            this.buttonPasteLink.Click += new EventHandler(this.onCommonButton_Click);
            // 
            // buttonPasteFormula
            // 
            this.buttonPasteFormula.Badge = -1;
            this.buttonPasteFormula.BadgeImage = null;
            this.buttonPasteFormula.BadgePaddings = new Padding(0);
            this.buttonPasteFormula.ButtonType = ButtonType.Toolbar;
            this.buttonPasteFormula.DisabledBadgeImage = null;
            this.buttonPasteFormula.DisabledImage = null;
            this.buttonPasteFormula.DisableTableStyle = false;
            this.buttonPasteFormula.Dock = DockStyle.Left;
            this.buttonPasteFormula.Image = null;
            this.buttonPasteFormula.ImageSprite = null;
            this.buttonPasteFormula.Location = new Point(52, 4);
            this.buttonPasteFormula.Name = "buttonPasteFormula";
            this.buttonPasteFormula.Size = new Size(24, 24);
            this.buttonPasteFormula.TabIndex = 2;
            this.buttonPasteFormula.Text = "button1";
            this.buttonPasteFormula.UseVisualStyleBackColor = true;
            this.buttonPasteFormula.WithArrow = false;
            this.buttonPasteFormula.Click += new EventHandler(this.onCommonButton_Click);
            // 
            // buttonPasteValue
            // 
            this.buttonPasteValue.Badge = -1;
            this.buttonPasteValue.BadgeImage = null;
            this.buttonPasteValue.BadgePaddings = new Padding(0);
            this.buttonPasteValue.ButtonType = ButtonType.Toolbar;
            this.buttonPasteValue.DisabledBadgeImage = null;
            this.buttonPasteValue.DisabledImage = null;
            this.buttonPasteValue.DisableTableStyle = false;
            this.buttonPasteValue.Dock = DockStyle.Left;
            this.buttonPasteValue.Image = null;
            this.buttonPasteValue.ImageSprite = null;
            this.buttonPasteValue.Location = new Point(28, 4);
            this.buttonPasteValue.Name = "buttonPasteValue";
            this.buttonPasteValue.Size = new Size(24, 24);
            this.buttonPasteValue.TabIndex = 1;
            this.buttonPasteValue.Text = "button1";
            this.buttonPasteValue.UseVisualStyleBackColor = true;
            this.buttonPasteValue.WithArrow = false;
            this.buttonPasteValue.Click += new EventHandler(this.onCommonButton_Click);
            // 
            // buttonPaste
            // 
            this.buttonPaste.Badge = -1;
            this.buttonPaste.BadgeImage = null;
            this.buttonPaste.BadgePaddings = new Padding(0);
            this.buttonPaste.ButtonType = ButtonType.Toolbar;
            this.buttonPaste.DisabledBadgeImage = null;
            this.buttonPaste.DisabledImage = null;
            this.buttonPaste.DisableTableStyle = false;
            this.buttonPaste.Dock = DockStyle.Left;
            this.buttonPaste.Image = null;
            this.buttonPaste.ImageSprite = null;
            this.buttonPaste.Location = new Point(4, 4);
            this.buttonPaste.Name = "buttonPaste";
            this.buttonPaste.Size = new Size(24, 24);
            this.buttonPaste.TabIndex = 0;
            this.buttonPaste.Text = "button1";
            this.buttonPaste.UseVisualStyleBackColor = true;
            this.buttonPaste.WithArrow = false;
            this.buttonPaste.Click += new EventHandler(this.onCommonButton_Click);
            // 
            // MenuOffice
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = Color.FromArgb(235, 235, 235);
            this.Controls.Add(this.panelToolBar);
            this.Controls.Add(this.labelPaste);
            this.Name = "MenuOffice";
            this.Padding = new Padding(1);
            this.Size = new Size(169, 58);
            this.panelToolBar.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }

    #region Tools

    /// <summary>
    /// Immutable; both values are fixed by the constructor and exposed through getters only.
    /// </summary>
    public class MenuEventArgs : EventArgs
    {
        /// <summary>
        /// Stored as an int so that the 1024 sent by the link button fits alongside the XlPasteType
        /// values.
        /// </summary>
        private int _pasteType;
        private ContentView.PasteDirection _direction;

        public MenuEventArgs(ContentView.PasteDirection direction, int pasteType)
        {
            this._pasteType = pasteType;
            this._direction = direction;
        }

        public int PasteType
        {
            get { return this._pasteType; }
        }

        public ContentView.PasteDirection Direction
        {
            get { return _direction; }
        }
    }

    #endregion Tools

    [System.Runtime.InteropServices.ComVisible(false)]
    public class adxRegistry
    {
        /// <summary>
        /// Defaults to true when the value has not been stored; setting writes through immediately.
        /// </summary>
        public bool chFirstStart
        {
            get
            { return (bool)adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "chFirstStart", true); }
            set
            { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "chFirstStart", value); }
        }

        public bool FirstStart
        {
            get
            { return (bool)adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "FirstStart", true); }
            set
            { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "FirstStart", value); }
        }

        public adxRegistry()
        {
        }

        public bool CheckForUpdatesAtStartup
        {
            get
            { return (bool)adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", true); }
            set
            { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckForUpdatesAtStartup", value); }
        }

        /// <summary>
        /// Unlike the other flags here, this one defaults to false.
        /// </summary>
        public bool UpdateWhenOkClicked
        {
            get
            { return (bool)adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", false); }
            set
            { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "UpdateWhenOkClicked", value); }
        }

        public bool CheckOnlyRelease
        {
            get
            { return (bool)adxRegSettings.RegGetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", true); }
            set
            { adxRegSettings.RegSetBoolValue(AddinManager.OptionsKey, "CheckOnlyRelease", value); }
        }

        public int frmWidth
        {
            get
            { return (int)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmWidth", 340); }
            set
            { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmWidth", value); }
        }

        public int frmHeight
        {
            get
            { return (int)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmHeight", 500); }
            set
            { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmHeight", value); }
        }

        /// <summary>
        /// -1 is the default for both frmPointX and frmPointY, while width and height default to
        /// 340 and 500.
        /// </summary>
        public int frmPointX
        {
            get
            { return (int)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmPointX", -1); }
            set
            { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmPointX", value); }
        }

        public int frmPointY
        {
            get
            { return (int)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmPointY", -1); }
            set
            { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmPointY", value); }
        }

        /// <summary>
        /// Read and written as a raw int; any meaning of its default of 1 is left to the callers.
        /// </summary>
        public int frmDock
        {
            get
            { return (int)adxRegSettings.RegGetIntValue(AddinManager.OptionsKey, "frmDock", 1); }
            set
            { adxRegSettings.RegSetIntValue(AddinManager.OptionsKey, "frmDock", value); }
        }
    }
}
