/*
 * A row control that shows a caption label and a value label, with a paste button that appears
 * while the mouse is over the row. Entering or hovering over the panel or either label shows the
 * button and bolds both labels. Leaving the row hides it again, and a click raises PasteClick and
 * then hides it. ShowPasteButton reports every show or hide through ButtonVisibleChanged.
 * changeSizes places the value label, the button and both bottom lines from the right edge, using
 * PasteBottonWidth and ItemValueIndend.
 */
namespace _TalraRen.Sum_By_Color {
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using ObroVik.AddIns.AdxControls;
	using ObroVik.AddIns.Common;

    public partial class CalculateItem : UserControl {

        #region DPI support

        /// <summary>
        /// -1 means no explicit DPI was set, so the getter falls back to the system DPI from
        /// DPIUtils.
        /// </summary>
        private int dpi = -1;
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int DPI {
			get {
				return (this.dpi == -1) ? Convert.ToInt32(DPIUtils.DPI) : this.dpi;
			}
			set {
				// An equal value returns early, so the layout and repaint run only on a real
				// change.
				if (this.dpi == value)
					return;
				this.dpi = value;
                changeSizes();
				this.Invalidate();
			}
		}

		private float dpiFactor = 1.0F;
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float DPIFactor {
			get {
				return this.dpiFactor;
			}
			set {
				if (this.dpiFactor == value)
					return;
				this.dpiFactor = value;
				this.Invalidate();
			}
		}

        #endregion

        /// <summary>
        /// Raised by ShowPasteButton with the requested visibility on every call, even when the
        /// button was already in that state.
        /// </summary>
        public delegate void ButtonVisibleChangedEventHandler(CalculateItem sender, bool show);
        public event ButtonVisibleChangedEventHandler ButtonVisibleChanged;
        public event EventHandler PasteClick;
        /// <summary>
        /// Raised from onButtonPaste_Click while the button is still visible; it is hidden only
        /// after handlers return.
        /// </summary>
        protected virtual void OnPasteClick(EventArgs e) {
            if (this.PasteClick != null)
                this.PasteClick(this, e);
        }

        public CalculateItem() {
            InitializeComponent();
        }

        private Color _itemColor;
        public Color ItemColor {
            get { return _itemColor; }
            set { _itemColor = value; }
        }

        private string _itemValue = string.Empty;
        public string ItemValue {
            get {
                return _itemValue;
            }
            set {
                _itemValue = value;
                labelValue.Text = value;
            }
        }

        private string _itemLabel = string.Empty;
        public string ItemLabel {
            get {
                return _itemLabel;
            }
            set {
                _itemLabel = value;
                labelItem.Text = value;
            }
        }

        private string _itemPasteLabel = string.Empty;
        public string ItemPasteLabel {
            get {
                return _itemPasteLabel;
            }
            set {
                _itemPasteLabel = value;
                buttonPaste.Text = value;
            }
        }

        private bool _itemBottomLineVisible = true;
        public bool ItemBottomLineVisible {
            get {
                return _itemBottomLineVisible;
            }
            // Both bottom lines are switched together, so the row never shows half its underline.
            set {
                _itemBottomLineVisible = value;
                lineBottomBorder.Visible = value;
                lineBottomBorder2.Visible = value;
            }
        }

        /// <summary>
        /// Has no backing field; it reads and writes the button's Enabled state directly.
        /// </summary>
        public bool ButtonPasteEnable {
            get {
                return buttonPaste.Enabled;
            }
            set {
                buttonPaste.Enabled = value;
            }
        }

        /// <summary>
        /// The default of 59 replaces the designer's 72-pixel button width the first time
        /// changeSizes runs. The setter lays the row out again immediately.
        /// </summary>
        private int _pasteButtonWidth = 59;
        public int PasteBottonWidth {
            get {
                return _pasteButtonWidth;
            }
            set {
                _pasteButtonWidth = value;
                changeSizes();
            }
        }

        private int _itemValueIndend = 5;
        public int ItemValueIndend {
            get {
                return _itemValueIndend;
            }
            // Unlike the button width, this setter does not call changeSizes, so a new indent
            // shows only after the next resize, DPI change or button-width change.
            set {
                _itemValueIndend = value;
            }
        }

        /// <summary>
        /// The panel is docked to fill, so this.Width and itemPanel.Width match. Example with a
        /// 297x29 row, button width 59, indent 5 and a 117-wide value label: the label x is
        /// 297-59-117-5=116, and the button is 59x25 at (238,2). The first line is 233 wide at
        /// (0,28), and the second is 59 wide at (238,28).
        /// </summary>
        private void changeSizes() {
            int buttonWidth = this.PasteBottonWidth;
            labelValue.Location = new Point(this.Width - buttonWidth - labelValue.Width - this.ItemValueIndend, labelValue.Top);
            buttonPaste.Size = new Size(buttonWidth, this.Height - 4);
            buttonPaste.Location = new Point(this.Width - buttonWidth, (this.Height - buttonPaste.Height) / 2);
            lineBottomBorder.Size = new Size(itemPanel.Width - buttonWidth - this.ItemValueIndend, 1);
            lineBottomBorder.Location = new Point(0, itemPanel.Height - lineBottomBorder.Height);
            lineBottomBorder2.Size = new Size(buttonWidth, 1);
            lineBottomBorder2.Location = new Point(this.Width - buttonWidth, itemPanel.Height - lineBottomBorder2.Height);
        }

        /// <summary>
        /// The panel fills the control, so its SizeChanged follows every resize of the row.
        /// </summary>
        private void onItemPanel_SizeChanged(object sender, EventArgs e) {
            changeSizes();
        }

        private void onItemPanel_MouseHover(object sender, EventArgs e) {
            ShowPasteButton(true);
        }

        private void onItemPanel_MouseEnter(object sender, EventArgs e) {
            ShowPasteButton(true);
        }

        /// <summary>
        /// MouseLeave also fires when the cursor moves from the panel onto a child label or the
        /// button. The row is hidden only if the cursor is really outside. Shrinking the rectangle
        /// by 1 pixel counts the outermost pixel ring as outside.
        /// </summary>
        private void onItemPanel_MouseLeave(object sender, EventArgs e) {
            Point p = this.PointToClient(Cursor.Position);
            Rectangle r = this.ClientRectangle;
            r.Inflate(-1, -1);
            if (!r.Contains(p))
            {
                ShowPasteButton(false);
            }
        }

        public void ShowPasteButton(bool show) {
            if (show) {
                buttonPaste.Visible = true;
                // The new Font is built from the current one, so it keeps family and size and
                // changes only the style.
                labelItem.Font = new Font(labelItem.Font, FontStyle.Bold);
                labelValue.Font = new Font(labelValue.Font, FontStyle.Bold);
            }
            else {
                buttonPaste.Visible = false;
                labelItem.Font = new Font(labelItem.Font, FontStyle.Regular);
                labelValue.Font = new Font(labelValue.Font, FontStyle.Regular);
            }
            if (this.ButtonVisibleChanged != null)
                this.ButtonVisibleChanged(this, show);
        }

        /// <summary>
        /// The event is raised first, so handlers run while the button is still shown.
        /// </summary>
        private void onButtonPaste_Click(object sender, EventArgs e) {
            OnPasteClick(new EventArgs());
            ShowPasteButton(false);
        }
    }
}
