/*
 * Shows a wizard step that lists requirements and limitations as bulleted rows, each row being a
 * two-column table with a bullet cell and a text cell. One of three wizard types can own the step,
 * and each owner's constructor hides rows that do not apply to it. On load, key words in each row
 * are coloured red by adding disabled links over them. The "don't show next time" check box takes
 * its initial state from the owner's options the first time controls are initialised.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Common = ObroVik.AddIns.Common;

namespace CompareWorksheets
{
    public class StepLimitation : StepBase
    {
        /// <summary>
        /// Each wizard constructor sets exactly one of these three owners; the parameterless
        /// constructor sets none.
        /// </summary>
        CompareTwoSheets owner;
        CompareMultipleSheets ownerBatch;
        CompareTwoWorkbooks ownerWorkbooks;
        /// <summary>
        /// When false, the next InitializeControls call copies the owner's option into the check
        /// box and then sets this to true, so that copy happens only once.
        /// </summary>
        bool initialized;
        /// <summary>
        /// Same as the designer's 15-pixel bullet column; scaled again whenever the DPI changes.
        /// </summary>
        int bulletColumnSize = 15;
        /// <summary>
        /// Same as the designer's 32-pixel height of row L3, which has no AutoSize and so must be
        /// resized by hand.
        /// </summary>
        int doubleLinePanelHeight = 32;
        /// <summary>
        /// Same colour as the designer's red link colours on labelLine1.
        /// </summary>
        Color _red = Color.FromArgb(0xdd, 0x2c, 0x00);

        /// <summary>
        /// With no owner, the check box is hidden and initialized starts true, so
        /// InitializeControls never reads any options.
        /// </summary>
        public StepLimitation()
        {
            InitializeComponent();
            checkBoxDontShowNextTime.Visible = false;
            SetRedIconVisible(false);

            lineSeparator.Top = Common.DPIUtils.GetDPISize(58, DPI);
            lineSeparator.UseDefaultStyle = false;
            lineSeparator.Style.Normal.BackColor = Consts.ColorSplitter;
            lineSeparator.Style.LineWidth = 1;
            lineSeparator.Style.LinePaddings = new Padding(6, 0, 1, 0);
            lineSeparator.Width = Common.DPIUtils.GetDPISize(585, DPI);

            applyLanguage();
            initialized = true;
        }

        protected override void OnDPIChanged()
        {
            base.OnDPIChanged();
            // Only the fixed bullet column is scaled; the text column is a 100% column and fills
            // the remaining width.
            panelLine1.ColumnStyles[0].Width =
                panelLine2.ColumnStyles[0].Width =
                panelLine3.ColumnStyles[0].Width =
                panelLine4.ColumnStyles[0].Width =
                panelLine5.ColumnStyles[0].Width =
                panelLimitations.ColumnStyles[0].Width =
                panelLineL1.ColumnStyles[0].Width =
                panelLineL2.ColumnStyles[0].Width =
                panelLineL3.ColumnStyles[0].Width =
                panelRequirements.ColumnStyles[0].Width = Common.DPIUtils.GetDPISize(bulletColumnSize, DPI);

            // Line L3 gets room for two text lines.
            panelLineL3.Height = Common.DPIUtils.GetDPISize(doubleLinePanelHeight, DPI);
            // The new size is taken from labelLine1's current font, so a 9-point font with a
            // DPIFactor of 1.5 becomes 13.5 points.
            labelLine1.Font = labelLine2.Font = labelLine3.Font = labelLine4.Font = labelLine5.Font =
                labelLineL1.Font = labelLineL2.Font = labelLineL3.Font = new Font(labelLine1.Font.FontFamily, labelLine1.Font.Size * DPIFactor, labelLine1.Font.Unit);
        }

        public StepLimitation(CompareTwoSheets wizard)
            : base(true, 0, 4)
        {
            this.owner = wizard;

            this.ID = 1;

            InitializeComponent();
            SetRedIconVisible(false);
            lineSeparator.Visible = false;

            applyLanguage();
            initialized = false;
        }

        /// <summary>
        /// Row L2 is hidden and L3 is moved to L2's designer location (21, 302), so the list has no
        /// gap.
        /// </summary>
        public StepLimitation(CompareMultipleSheets wizard) :
            base(true, 0, 2)
        {
            this.ownerBatch = wizard;

            this.ID = 1;

            InitializeComponent();
            SetRedIconVisible(false);
            lineSeparator.Visible = false;
            panelLineL2.Visible = false;
            panelLineL3.Location = panelLineL2.Location;

            applyLanguage();
            initialized = false;
        }

        public StepLimitation(CompareTwoWorkbooks wizard) :
            base(true, 0, 2)
        {
            this.ownerWorkbooks = wizard;

            this.ID = 1;

            InitializeComponent();
            SetRedIconVisible(false);
            lineSeparator.Visible = false;
            panelLine5.Visible = false;
            panelLineL2.Visible = false;
            panelLineL3.Location = panelLineL2.Location;

            applyLanguage();
            initialized = false;
        }

        /// <summary>
        /// Runs after the constructor's applyLanguage, so word offsets are found in the localized
        /// text.
        /// </summary>
        private void StepLimitation_Load(object sender, EventArgs e)
        {
            SetLinkLabelParams(labelLine1, _red, new[] { "Unprotect", "save" });
            SetLinkLabelParams(labelLine2, _red, new[] { "name", "layout" });
            SetLinkLabelParams(labelLine3, _red, new[] { "filter", "sort" });
            SetLinkLabelParams(labelLine4, _red, new[] { "xlsx" });
            SetLinkLabelParams(labelLine5, _red, new[] { "Merged" });
            SetLinkLabelParams(labelLineL1, _red, new[] { "formatting"});
            SetLinkLabelParams(labelLineL2, _red, new[] { "insertion", "deletion" });
            SetLinkLabelParams(labelLineL3, _red, new[] { " " });
        }

        /// <summary>
        /// A word that is not in the text is skipped, and only its first match is marked. For
        /// "Unprotect and save...", "Unprotect" gets a link at (0, 9) and "save" a link at (14, 4).
        /// The links are disabled, so DisabledLinkColor, which is set to the same red here, is the
        /// colour shown, and the words cannot be clicked.
        /// </summary>
        private void SetLinkLabelParams(LinkLabel label, Color color, string[] words)
        {
            label.VisitedLinkColor = label.DisabledLinkColor = label.ActiveLinkColor = label.LinkColor = color;
            label.TabStop = false;
            label.UseCompatibleTextRendering = true;
            label.LinkBehavior = LinkBehavior.NeverUnderline;

            foreach(string word in words)
            {
                int pos = label.Text.IndexOf(word);
                if (pos >= 0)
                    label.Links.Add(pos, word.Length).Enabled = false;
            }

        }
        /// <summary>
        /// Called from every constructor after InitializeComponent; it replaces the designer's
        /// English texts.
        /// </summary>
        internal void applyLanguage()
        {
            HeaderText = Localization.ui.stepLimitationHeader;
            labelRequirements.Text = Localization.ui.stepLimitationRequirements;

            labelLine1.Text = Localization.ui.stepLimitationLine1;
            labelLine2.Text = Localization.ui.stepLimitationLine2;
            labelLine3.Text = Localization.ui.stepLimitationLine3;
            labelLine4.Text = Localization.ui.stepLimitationLine4;
            labelLine5.Text = Localization.ui.stepLimitationLine5;
            labelLimitations.Text = Localization.ui.stepLimitationRecommendation;
            labelLineL1.Text = Localization.ui.stepLimitationR_Line1;
            labelLineL2.Text = Localization.ui.stepLimitationR_Line2;
            labelLineL3.Text = Localization.ui.stepLimitationR_Line3;
            checkBoxDontShowNextTime.Text = Localization.ui.cbDontShowNextTime;
        }

        /// <summary>
        /// If more than one owner were set, the last non-null one in this order would decide the
        /// value.
        /// </summary>
        internal override void InitializeControls()
        {
            if (!initialized)
            {
                if (owner != null)
                {
                    checkBoxDontShowNextTime.Checked = owner.Options.DontShowLimitations;
                }
                if (ownerBatch != null)
                {
                    checkBoxDontShowNextTime.Checked = ownerBatch.Options.DontShowLimitations;
                }
                if (ownerWorkbooks != null)
                {
                    checkBoxDontShowNextTime.Checked = ownerWorkbooks.Options.DontShowLimitations;
                }

                initialized = true;
            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions and sizes are given in pixels at 96 DPI, and AutoScaleMode.Dpi scales them.
        /// Moving each child to index 0 in turn reverses the order in which the children were
        /// added.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxDontShowNextTime = new ObroVik.AddIns.AdxControls.CheckBox();
            this.lineSeparator = new ObroVik.AddIns.AdxControls.LineSeparator();
            this.panelLine1 = new ObroVik.AddIns.AdxControls.TableLayoutPanel();
            this.labelLine1 = new System.Windows.Forms.LinkLabel();
            this.labelBullet1 = new ObroVik.AddIns.AdxControls.SimpleLabel();
            this.panelLine2 = new ObroVik.AddIns.AdxControls.TableLayoutPanel();
            this.labelLine2 = new System.Windows.Forms.LinkLabel();
            this.labelBullet2 = new ObroVik.AddIns.AdxControls.SimpleLabel();
            this.panelLine4 = new ObroVik.AddIns.AdxControls.TableLayoutPanel();
            this.labelLine4 = new System.Windows.Forms.LinkLabel();
            this.labelBullet4 = new ObroVik.AddIns.AdxControls.SimpleLabel();
            this.panelLine3 = new ObroVik.AddIns.AdxControls.TableLayoutPanel();
            this.labelLine3 = new System.Windows.Forms.LinkLabel();
            this.labelBullet3 = new ObroVik.AddIns.AdxControls.SimpleLabel();
            this.panelLine5 = new ObroVik.AddIns.AdxControls.TableLayoutPanel();
            this.labelLine5 = new System.Windows.Forms.LinkLabel();
            this.labelBullet5 = new ObroVik.AddIns.AdxControls.SimpleLabel();
            this.panelLimitations = new ObroVik.AddIns.AdxControls.TableLayoutPanel();
            this.labelLimitations = new ObroVik.AddIns.AdxControls.Label();
            this.panelLineL1 = new ObroVik.AddIns.AdxControls.TableLayoutPanel();
            this.labelLineL1 = new System.Windows.Forms.LinkLabel();
            this.labelBulletL1 = new ObroVik.AddIns.AdxControls.SimpleLabel();
            this.panelRequirements = new ObroVik.AddIns.AdxControls.TableLayoutPanel();
            this.labelRequirements = new ObroVik.AddIns.AdxControls.Label();
            this.panelLineL2 = new ObroVik.AddIns.AdxControls.TableLayoutPanel();
            this.labelLineL2 = new System.Windows.Forms.LinkLabel();
            this.labelBulletL2 = new ObroVik.AddIns.AdxControls.SimpleLabel();
            this.panelLineL3 = new ObroVik.AddIns.AdxControls.TableLayoutPanel();
            this.labelLineL3 = new System.Windows.Forms.LinkLabel();
            this.labelBulletL3 = new ObroVik.AddIns.AdxControls.SimpleLabel();
            this.panelLine1.SuspendLayout();
            this.panelLine2.SuspendLayout();
            this.panelLine4.SuspendLayout();
            this.panelLine3.SuspendLayout();
            this.panelLine5.SuspendLayout();
            this.panelLimitations.SuspendLayout();
            this.panelLineL1.SuspendLayout();
            this.panelRequirements.SuspendLayout();
            this.panelLineL2.SuspendLayout();
            this.panelLineL3.SuspendLayout();
            this.SuspendLayout();
            // 
            // checkBoxDontShowNextTime
            // 
            this.checkBoxDontShowNextTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxDontShowNextTime.AutoSize = true;
            this.checkBoxDontShowNextTime.Location = new System.Drawing.Point(18, 396);
            this.checkBoxDontShowNextTime.Name = "checkBoxDontShowNextTime";
            this.checkBoxDontShowNextTime.Size = new System.Drawing.Size(162, 19);
            this.checkBoxDontShowNextTime.TabIndex = 1;
            this.checkBoxDontShowNextTime.Text = "Do not show this next time";
            this.checkBoxDontShowNextTime.UseDefaultStyle = true;
            this.checkBoxDontShowNextTime.UseVisualStyleBackColor = true;
            // 
            // lineSeparator
            // 
            this.lineSeparator.Location = new System.Drawing.Point(0, 58);
            this.lineSeparator.Name = "lineSeparator";
            this.lineSeparator.Size = new System.Drawing.Size(565, 3);
            this.lineSeparator.TabIndex = 14;
            this.lineSeparator.TabStop = false;
            this.lineSeparator.UseDefaultStyle = true;
            // 
            // panelLine1
            // 
            this.panelLine1.AutoSize = true;
            this.panelLine1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLine1.ColumnCount = 2;
            this.panelLine1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.panelLine1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLine1.Controls.Add(this.labelLine1, 1, 0);
            this.panelLine1.Controls.Add(this.labelBullet1, 0, 0);
            this.panelLine1.Location = new System.Drawing.Point(21, 103);
            this.panelLine1.Margin = new System.Windows.Forms.Padding(0);
            this.panelLine1.Name = "panelLine1";
            this.panelLine1.RowCount = 1;
            this.panelLine1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLine1.Size = new System.Drawing.Size(324, 15);
            this.panelLine1.TabIndex = 17;
            // 
            // labelLine1
            // 
            this.labelLine1.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(44)))), ((int)(((byte)(0)))));
            this.labelLine1.AutoSize = true;
            this.labelLine1.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(44)))), ((int)(((byte)(0)))));
            this.labelLine1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLine1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelLine1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.labelLine1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.labelLine1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelLine1.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(44)))), ((int)(((byte)(0)))));
            this.labelLine1.Location = new System.Drawing.Point(18, 0);
            this.labelLine1.Name = "labelLine1";
            this.labelLine1.Size = new System.Drawing.Size(303, 15);
            this.labelLine1.TabIndex = 2;
            this.labelLine1.Text = "Unprotect and save your workbooks before comparison.";
            this.labelLine1.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(44)))), ((int)(((byte)(0)))));
            // 
            // labelBullet1
            // 
            this.labelBullet1.AutoSize = true;
            this.labelBullet1.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelBullet1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(123)))), ((int)(((byte)(196)))));
            this.labelBullet1.Location = new System.Drawing.Point(0, 0);
            this.labelBullet1.Margin = new System.Windows.Forms.Padding(0);
            this.labelBullet1.Name = "labelBullet1";
            this.labelBullet1.Size = new System.Drawing.Size(13, 15);
            this.labelBullet1.TabIndex = 1;
            this.labelBullet1.Text = "०";
            // 
            // panelLine2
            // 
            this.panelLine2.AutoSize = true;
            this.panelLine2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLine2.ColumnCount = 2;
            this.panelLine2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.panelLine2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLine2.Controls.Add(this.labelLine2, 1, 0);
            this.panelLine2.Controls.Add(this.labelBullet2, 0, 0);
            this.panelLine2.Location = new System.Drawing.Point(21, 128);
            this.panelLine2.Margin = new System.Windows.Forms.Padding(0);
            this.panelLine2.Name = "panelLine2";
            this.panelLine2.RowCount = 1;
            this.panelLine2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLine2.Size = new System.Drawing.Size(302, 15);
            this.panelLine2.TabIndex = 18;
            // 
            // labelLine2
            // 
            this.labelLine2.AutoSize = true;
            this.labelLine2.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.labelLine2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLine2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelLine2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.labelLine2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.labelLine2.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelLine2.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.labelLine2.Location = new System.Drawing.Point(18, 0);
            this.labelLine2.Name = "labelLine2";
            this.labelLine2.Size = new System.Drawing.Size(281, 15);
            this.labelLine2.TabIndex = 2;
            this.labelLine2.Text = "Compare sheets with the same layout and structure.";
            this.labelLine2.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            // 
            // labelBullet2
            // 
            this.labelBullet2.AutoSize = true;
            this.labelBullet2.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelBullet2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(123)))), ((int)(((byte)(196)))));
            this.labelBullet2.Location = new System.Drawing.Point(0, 0);
            this.labelBullet2.Margin = new System.Windows.Forms.Padding(0);
            this.labelBullet2.Name = "labelBullet2";
            this.labelBullet2.Size = new System.Drawing.Size(13, 15);
            this.labelBullet2.TabIndex = 1;
            this.labelBullet2.Text = "०";
            // 
            // panelLine4
            // 
            this.panelLine4.AutoSize = true;
            this.panelLine4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLine4.ColumnCount = 2;
            this.panelLine4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.panelLine4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLine4.Controls.Add(this.labelLine4, 1, 0);
            this.panelLine4.Controls.Add(this.labelBullet4, 0, 0);
            this.panelLine4.Location = new System.Drawing.Point(21, 178);
            this.panelLine4.Margin = new System.Windows.Forms.Padding(0);
            this.panelLine4.Name = "panelLine4";
            this.panelLine4.RowCount = 1;
            this.panelLine4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLine4.Size = new System.Drawing.Size(260, 15);
            this.panelLine4.TabIndex = 19;
            // 
            // labelLine4
            // 
            this.labelLine4.AutoSize = true;
            this.labelLine4.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.labelLine4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLine4.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelLine4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.labelLine4.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.labelLine4.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelLine4.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.labelLine4.Location = new System.Drawing.Point(18, 0);
            this.labelLine4.Name = "labelLine4";
            this.labelLine4.Size = new System.Drawing.Size(239, 15);
            this.labelLine4.TabIndex = 2;
            this.labelLine4.Text = "Supported workbook formats: xlsx and xlsm.";
            this.labelLine4.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            // 
            // labelBullet4
            // 
            this.labelBullet4.AutoSize = true;
            this.labelBullet4.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelBullet4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(123)))), ((int)(((byte)(196)))));
            this.labelBullet4.Location = new System.Drawing.Point(0, 0);
            this.labelBullet4.Margin = new System.Windows.Forms.Padding(0);
            this.labelBullet4.Name = "labelBullet4";
            this.labelBullet4.Size = new System.Drawing.Size(13, 15);
            this.labelBullet4.TabIndex = 1;
            this.labelBullet4.Text = "०";
            // 
            // panelLine3
            // 
            this.panelLine3.AutoSize = true;
            this.panelLine3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLine3.ColumnCount = 2;
            this.panelLine3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.panelLine3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLine3.Controls.Add(this.labelLine3, 1, 0);
            this.panelLine3.Controls.Add(this.labelBullet3, 0, 0);
            this.panelLine3.Location = new System.Drawing.Point(21, 153);
            this.panelLine3.Margin = new System.Windows.Forms.Padding(0);
            this.panelLine3.Name = "panelLine3";
            this.panelLine3.RowCount = 1;
            this.panelLine3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLine3.Size = new System.Drawing.Size(278, 15);
            this.panelLine3.TabIndex = 20;
            // 
            // labelLine3
            // 
            this.labelLine3.AutoSize = true;
            this.labelLine3.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.labelLine3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLine3.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelLine3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.labelLine3.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.labelLine3.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelLine3.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.labelLine3.Location = new System.Drawing.Point(18, 0);
            this.labelLine3.Name = "labelLine3";
            this.labelLine3.Size = new System.Drawing.Size(257, 15);
            this.labelLine3.TabIndex = 2;
            this.labelLine3.Text = "Group, filter and sort your sheets the same way.";
            this.labelLine3.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            // 
            // labelBullet3
            // 
            this.labelBullet3.AutoSize = true;
            this.labelBullet3.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelBullet3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(123)))), ((int)(((byte)(196)))));
            this.labelBullet3.Location = new System.Drawing.Point(0, 0);
            this.labelBullet3.Margin = new System.Windows.Forms.Padding(0);
            this.labelBullet3.Name = "labelBullet3";
            this.labelBullet3.Size = new System.Drawing.Size(13, 15);
            this.labelBullet3.TabIndex = 1;
            this.labelBullet3.Text = "०";
            // 
            // panelLine5
            // 
            this.panelLine5.AutoSize = true;
            this.panelLine5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLine5.ColumnCount = 2;
            this.panelLine5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.panelLine5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLine5.Controls.Add(this.labelLine5, 1, 0);
            this.panelLine5.Controls.Add(this.labelBullet5, 0, 0);
            this.panelLine5.Location = new System.Drawing.Point(21, 203);
            this.panelLine5.Margin = new System.Windows.Forms.Padding(0);
            this.panelLine5.Name = "panelLine5";
            this.panelLine5.RowCount = 1;
            this.panelLine5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLine5.Size = new System.Drawing.Size(195, 15);
            this.panelLine5.TabIndex = 21;
            // 
            // labelLine5
            // 
            this.labelLine5.AutoSize = true;
            this.labelLine5.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.labelLine5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLine5.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelLine5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.labelLine5.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.labelLine5.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelLine5.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.labelLine5.Location = new System.Drawing.Point(18, 0);
            this.labelLine5.Name = "labelLine5";
            this.labelLine5.Size = new System.Drawing.Size(174, 15);
            this.labelLine5.TabIndex = 2;
            this.labelLine5.Text = "Merged cells are not supported.";
            this.labelLine5.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            // 
            // labelBullet5
            // 
            this.labelBullet5.AutoSize = true;
            this.labelBullet5.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelBullet5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(123)))), ((int)(((byte)(196)))));
            this.labelBullet5.Location = new System.Drawing.Point(0, 0);
            this.labelBullet5.Margin = new System.Windows.Forms.Padding(0);
            this.labelBullet5.Name = "labelBullet5";
            this.labelBullet5.Size = new System.Drawing.Size(13, 15);
            this.labelBullet5.TabIndex = 1;
            this.labelBullet5.Text = "०";
            // 
            // panelLimitations
            // 
            this.panelLimitations.AutoSize = true;
            this.panelLimitations.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLimitations.ColumnCount = 2;
            this.panelLimitations.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.panelLimitations.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLimitations.Controls.Add(this.labelLimitations, 1, 0);
            this.panelLimitations.Location = new System.Drawing.Point(21, 253);
            this.panelLimitations.Margin = new System.Windows.Forms.Padding(0);
            this.panelLimitations.Name = "panelLimitations";
            this.panelLimitations.RowCount = 1;
            this.panelLimitations.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLimitations.Size = new System.Drawing.Size(91, 15);
            this.panelLimitations.TabIndex = 23;
            // 
            // labelLimitations
            // 
            this.labelLimitations.AutoSize = true;
            this.labelLimitations.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelLimitations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLimitations.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
            this.labelLimitations.Location = new System.Drawing.Point(18, 0);
            this.labelLimitations.Name = "labelLimitations";
            this.labelLimitations.Size = new System.Drawing.Size(70, 15);
            this.labelLimitations.TabIndex = 2;
            this.labelLimitations.Text = "LIMITATIONS";
            // 
            // panelLineL1
            // 
            this.panelLineL1.AutoSize = true;
            this.panelLineL1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLineL1.ColumnCount = 2;
            this.panelLineL1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.panelLineL1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLineL1.Controls.Add(this.labelLineL1, 1, 0);
            this.panelLineL1.Controls.Add(this.labelBulletL1, 0, 0);
            this.panelLineL1.Location = new System.Drawing.Point(21, 277);
            this.panelLineL1.Margin = new System.Windows.Forms.Padding(0);
            this.panelLineL1.Name = "panelLineL1";
            this.panelLineL1.RowCount = 1;
            this.panelLineL1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLineL1.Size = new System.Drawing.Size(334, 15);
            this.panelLineL1.TabIndex = 24;
            // 
            // labelLineL1
            // 
            this.labelLineL1.AutoSize = true;
            this.labelLineL1.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.labelLineL1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLineL1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelLineL1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.labelLineL1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.labelLineL1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelLineL1.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.labelLineL1.Location = new System.Drawing.Point(18, 0);
            this.labelLineL1.Name = "labelLineL1";
            this.labelLineL1.Size = new System.Drawing.Size(313, 15);
            this.labelLineL1.TabIndex = 2;
            this.labelLineL1.Text = "Your formatting may conflict with difference highlighting.";
            this.labelLineL1.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            // 
            // labelBulletL1
            // 
            this.labelBulletL1.AutoSize = true;
            this.labelBulletL1.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelBulletL1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(123)))), ((int)(((byte)(196)))));
            this.labelBulletL1.Location = new System.Drawing.Point(0, 0);
            this.labelBulletL1.Margin = new System.Windows.Forms.Padding(0);
            this.labelBulletL1.Name = "labelBulletL1";
            this.labelBulletL1.Size = new System.Drawing.Size(13, 15);
            this.labelBulletL1.TabIndex = 1;
            this.labelBulletL1.Text = "०";
            // 
            // panelRequirements
            // 
            this.panelRequirements.AutoSize = true;
            this.panelRequirements.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelRequirements.ColumnCount = 2;
            this.panelRequirements.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.panelRequirements.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelRequirements.Controls.Add(this.labelRequirements, 1, 0);
            this.panelRequirements.Location = new System.Drawing.Point(21, 78);
            this.panelRequirements.Margin = new System.Windows.Forms.Padding(0);
            this.panelRequirements.Name = "panelRequirements";
            this.panelRequirements.RowCount = 1;
            this.panelRequirements.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelRequirements.Size = new System.Drawing.Size(106, 15);
            this.panelRequirements.TabIndex = 25;
            // 
            // labelRequirements
            // 
            this.labelRequirements.AutoSize = true;
            this.labelRequirements.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.labelRequirements.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRequirements.LabelType = ObroVik.AddIns.AdxControls.LabelType.Header;
            this.labelRequirements.Location = new System.Drawing.Point(18, 0);
            this.labelRequirements.Name = "labelRequirements";
            this.labelRequirements.Size = new System.Drawing.Size(85, 15);
            this.labelRequirements.TabIndex = 2;
            this.labelRequirements.Text = "REQUIREMENTS";
            // 
            // panelLineL2
            // 
            this.panelLineL2.AutoSize = true;
            this.panelLineL2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLineL2.ColumnCount = 2;
            this.panelLineL2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.panelLineL2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLineL2.Controls.Add(this.labelLineL2, 1, 0);
            this.panelLineL2.Controls.Add(this.labelBulletL2, 0, 0);
            this.panelLineL2.Location = new System.Drawing.Point(21, 302);
            this.panelLineL2.Margin = new System.Windows.Forms.Padding(0);
            this.panelLineL2.Name = "panelLineL2";
            this.panelLineL2.RowCount = 1;
            this.panelLineL2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLineL2.Size = new System.Drawing.Size(487, 15);
            this.panelLineL2.TabIndex = 26;
            // 
            // labelLineL2
            // 
            this.labelLineL2.AutoSize = true;
            this.labelLineL2.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.labelLineL2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLineL2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelLineL2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.labelLineL2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.labelLineL2.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelLineL2.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.labelLineL2.Location = new System.Drawing.Point(18, 0);
            this.labelLineL2.Name = "labelLineL2";
            this.labelLineL2.Size = new System.Drawing.Size(466, 15);
            this.labelLineL2.TabIndex = 2;
            this.labelLineL2.Text = "Manual insertion/deletion of rows and columns is disabled when reviewing differences.";
            this.labelLineL2.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            // 
            // labelBulletL2
            // 
            this.labelBulletL2.AutoSize = true;
            this.labelBulletL2.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelBulletL2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(123)))), ((int)(((byte)(196)))));
            this.labelBulletL2.Location = new System.Drawing.Point(0, 0);
            this.labelBulletL2.Margin = new System.Windows.Forms.Padding(0);
            this.labelBulletL2.Name = "labelBulletL2";
            this.labelBulletL2.Size = new System.Drawing.Size(13, 15);
            this.labelBulletL2.TabIndex = 1;
            this.labelBulletL2.Text = "०";
            // 
            // panelLineL3
            // 
            this.panelLineL3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLineL3.ColumnCount = 2;
            this.panelLineL3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.panelLineL3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLineL3.Controls.Add(this.labelLineL3, 1, 0);
            this.panelLineL3.Controls.Add(this.labelBulletL3, 0, 0);
            this.panelLineL3.Location = new System.Drawing.Point(21, 327);
            this.panelLineL3.Margin = new System.Windows.Forms.Padding(0);
            this.panelLineL3.Name = "panelLineL3";
            this.panelLineL3.RowCount = 1;
            this.panelLineL3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLineL3.Size = new System.Drawing.Size(526, 32);
            this.panelLineL3.TabIndex = 27;
            // 
            // labelLineL3
            // 
            this.labelLineL3.AutoSize = true;
            this.labelLineL3.DisabledLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.labelLineL3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelLineL3.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.labelLineL3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.labelLineL3.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.labelLineL3.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelLineL3.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            this.labelLineL3.Location = new System.Drawing.Point(18, 0);
            this.labelLineL3.Name = "labelLineL3";
            this.labelLineL3.Size = new System.Drawing.Size(505, 32);
            this.labelLineL3.TabIndex = 2;
            this.labelLineL3.Text = "Some differences are ignored: row height, column width, sheet options, all embedded objects including charts, pivot tables, images, shapes, etc.";
            this.labelLineL3.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(102)))), ((int)(((byte)(153)))));
            // 
            // labelBulletL3
            // 
            this.labelBulletL3.AutoSize = true;
            this.labelBulletL3.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelBulletL3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(39)))), ((int)(((byte)(123)))), ((int)(((byte)(196)))));
            this.labelBulletL3.Location = new System.Drawing.Point(0, 0);
            this.labelBulletL3.Margin = new System.Windows.Forms.Padding(0);
            this.labelBulletL3.Name = "labelBulletL3";
            this.labelBulletL3.Size = new System.Drawing.Size(13, 32);
            this.labelBulletL3.TabIndex = 1;
            this.labelBulletL3.Text = "०";
            // 
            // StepLimitation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.panelLineL3);
            this.Controls.Add(this.panelLineL2);
            this.Controls.Add(this.panelRequirements);
            this.Controls.Add(this.panelLineL1);
            this.Controls.Add(this.panelLimitations);
            this.Controls.Add(this.panelLine5);
            this.Controls.Add(this.panelLine3);
            this.Controls.Add(this.panelLine4);
            this.Controls.Add(this.panelLine2);
            this.Controls.Add(this.panelLine1);
            this.Controls.Add(this.lineSeparator);
            this.Controls.Add(this.checkBoxDontShowNextTime);
            this.Name = "StepLimitation";
            this.Load += new System.EventHandler(this.StepLimitation_Load);
            this.Controls.SetChildIndex(this.checkBoxDontShowNextTime, 0);
            this.Controls.SetChildIndex(this.lineSeparator, 0);
            this.Controls.SetChildIndex(this.panelLine1, 0);
            this.Controls.SetChildIndex(this.panelLine2, 0);
            this.Controls.SetChildIndex(this.panelLine4, 0);
            this.Controls.SetChildIndex(this.panelLine3, 0);
            this.Controls.SetChildIndex(this.panelLine5, 0);
            this.Controls.SetChildIndex(this.panelLimitations, 0);
            this.Controls.SetChildIndex(this.panelLineL1, 0);
            this.Controls.SetChildIndex(this.panelRequirements, 0);
            this.Controls.SetChildIndex(this.panelLineL2, 0);
            this.Controls.SetChildIndex(this.panelLineL3, 0);
            this.panelLine1.ResumeLayout(false);
            this.panelLine1.PerformLayout();
            this.panelLine2.ResumeLayout(false);
            this.panelLine2.PerformLayout();
            this.panelLine4.ResumeLayout(false);
            this.panelLine4.PerformLayout();
            this.panelLine3.ResumeLayout(false);
            this.panelLine3.PerformLayout();
            this.panelLine5.ResumeLayout(false);
            this.panelLine5.PerformLayout();
            this.panelLimitations.ResumeLayout(false);
            this.panelLimitations.PerformLayout();
            this.panelLineL1.ResumeLayout(false);
            this.panelLineL1.PerformLayout();
            this.panelRequirements.ResumeLayout(false);
            this.panelRequirements.PerformLayout();
            this.panelLineL2.ResumeLayout(false);
            this.panelLineL2.PerformLayout();
            this.panelLineL3.ResumeLayout(false);
            this.panelLineL3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Internal, so the owning wizard can read the user's choice.
        /// </summary>
        internal ObroVik.AddIns.AdxControls.CheckBox checkBoxDontShowNextTime;
        private ObroVik.AddIns.AdxControls.LineSeparator lineSeparator;
        private ObroVik.AddIns.AdxControls.TableLayoutPanel panelLine1;
        private System.Windows.Forms.LinkLabel labelLine1;
        private ObroVik.AddIns.AdxControls.SimpleLabel labelBullet1;
        private ObroVik.AddIns.AdxControls.TableLayoutPanel panelLine2;
        private System.Windows.Forms.LinkLabel labelLine2;
        private ObroVik.AddIns.AdxControls.SimpleLabel labelBullet2;
        private ObroVik.AddIns.AdxControls.TableLayoutPanel panelLine4;
        private System.Windows.Forms.LinkLabel labelLine4;
        private ObroVik.AddIns.AdxControls.SimpleLabel labelBullet4;
        private ObroVik.AddIns.AdxControls.TableLayoutPanel panelLine3;
        private System.Windows.Forms.LinkLabel labelLine3;
        private ObroVik.AddIns.AdxControls.SimpleLabel labelBullet3;
        private ObroVik.AddIns.AdxControls.TableLayoutPanel panelLine5;
        private System.Windows.Forms.LinkLabel labelLine5;
        private ObroVik.AddIns.AdxControls.SimpleLabel labelBullet5;
        private ObroVik.AddIns.AdxControls.TableLayoutPanel panelLimitations;
        private ObroVik.AddIns.AdxControls.Label labelLimitations;
        private ObroVik.AddIns.AdxControls.TableLayoutPanel panelLineL1;
        private ObroVik.AddIns.AdxControls.SimpleLabel labelBulletL1;
        private System.Windows.Forms.LinkLabel labelLineL1;
        private ObroVik.AddIns.AdxControls.TableLayoutPanel panelRequirements;
        private ObroVik.AddIns.AdxControls.Label labelRequirements;
        private ObroVik.AddIns.AdxControls.TableLayoutPanel panelLineL2;
        private System.Windows.Forms.LinkLabel labelLineL2;
        private ObroVik.AddIns.AdxControls.SimpleLabel labelBulletL2;
        private ObroVik.AddIns.AdxControls.TableLayoutPanel panelLineL3;
        private System.Windows.Forms.LinkLabel labelLineL3;
        private ObroVik.AddIns.AdxControls.SimpleLabel labelBulletL3;
    }
}
