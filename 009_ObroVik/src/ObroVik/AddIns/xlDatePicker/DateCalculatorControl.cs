/*
 * Hosts a single calculator view in a top-to-bottom layout. It republishes the view's back button,
 * go-to-calendar and result-to-cell actions as this control's ComeBack, GotoCalendar and
 * ResultToCell events, always with null event args. Initialize has to run before the view exists;
 * until then key presses reach only the base handlers. Key down and key up both pass the raw key
 * through IdentKey. They then look for a visible child whose HotKey equals the result and hand it
 * a new KeyEventArgs inside BeginUpdate/EndUpdate, so main-keyboard and numpad keys reach the same
 * calculator button.
 */
namespace ObroVik.AddIns.xlDatePicker
{
	using ObroVik.AddIns.AdxControls;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	public class DateCalculatorControl : LayoutControl
	{
		public event EventHandler ComeBack;
		public event EventHandler GotoCalendar;
		public event EventHandler ResultToCell;

		private CalculatorView calcView = null;
		private System.ComponentModel.IContainer components;

		public DateCalculatorControl() : base()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			this.calcView = null;
			if (disposing && (this.components != null))
				this.components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Later calls only reset the layout direction. The view and its three handlers are created
		/// on the first call, so a calculator passed on a later call is not used.
		/// </summary>
		internal void Initialize(DateCalculator calculator)
		{
			this.ThisControl.Direction = ControlDirection.TopToBottom;
			if (this.calcView == null)
			{
				this.calcView = new CalculatorView(this, calculator);
				this.calcView.Stretching = true;

				this.calcView.ButtonBack.Click += (sender, e) =>
				{
					if (this.ComeBack != null)
						this.ComeBack(this, null);
				};

				this.calcView.GotoCalendar = () =>
				{
					if (this.GotoCalendar != null)
						this.GotoCalendar(this, null);
				};

				this.calcView.ResultToCell = () => 
				{
					if (this.ResultToCell != null)
						this.ResultToCell(this, null);
				};

				this.ThisControl.Add(this.calcView);
			}
		}

		protected override void CreateToolTip()
		{
			if (this.toolTip == null)
			{
				this.toolTip = new Tooltip { AutomaticDelay = 1000 };
			}
		}

		protected internal override void UpdateDPI(int dpi, float dpiFactor)
		{
			base.UpdateDPI(dpi, dpiFactor);
			var tt = this.toolTip as Tooltip;
			if (tt != null)
			{
				tt.DPI = dpi;
			}
		}

		/// <summary>
		/// Normalises a key so main-row keys match numpad hot keys. Digits D0–D9 (0x30–0x39) keep
		/// their low four bits and get NumPad0 (0x60) added, so D7 (0x37) becomes 0x67, NumPad7.
		/// Minus becomes Subtract. Shift plus the '=' key becomes Add with Shift cleared, and plain
		/// '=' becomes Return. The final mask carries the Shift, Control and Alt bits of keyData
		/// onto the new key code.
		/// </summary>
		private Keys IdentKey(Keys keyData)
		{
			var key = keyData & Keys.KeyCode;
			if (Keys.D0 <= key && key <= Keys.D9)
				key = (key & (Keys.LButton | Keys.RButton | Keys.MButton | Keys.Back)) | Keys.NumPad0;

			if (key == Keys.OemMinus)
				key = Keys.Subtract;

			if (key == Keys.Oemplus)
			{
				if ((keyData & Keys.Shift) == Keys.Shift)
				{	// "+" typed with Shift
					keyData &= ~Keys.Shift;
					key = Keys.Add;
				}
				else
				{	// "=" from keyboard
					key = Keys.Return;
				}
			}
			return (keyData & (Keys)0x7FFF0000) | key;
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			// Once the control is placed in a parent, a callback posted with delay argument 50
			// clears ActiveControl, so no child starts out active.
			if (this.Parent != null)
			{
				PostCallback((param) => ActiveControl = null, null, 50);
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (this.ThisControl != null)
			{
				var key = this.IdentKey(e.KeyData);

				var control = this.ThisControl.FindFar((c) => c.Visible && key == c.HotKey);
				// A matched hot key is consumed here and the base handler is skipped.
				// keyboardActive is cleared before the child receives the normalised key.
				if (control != null)
				{
					this.BeginUpdate();
					{
						this.keyboardActive = false;
						var args = new KeyEventArgs(key);
						control.DoKeyDown(args);
					}
					this.EndUpdate();
					return;
				}
			}
			base.OnKeyDown(e);
		}

		protected override void OnPreviewKeyDown(PreviewKeyDownEventArgs e)
		{
			var handled = false;
			// Arrow keys go to the calculator view first. When it takes them, the base preview is
			// skipped and keyboardActive is cleared; otherwise keyboardActive is set and the base
			// handler runs.
			if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
			{
				if (this.calcView != null)
					handled = this.calcView.PreprocessKey(e.KeyCode);

				this.keyboardActive = !handled;
			}

			if (!handled)
				base.OnPreviewKeyDown(e);
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if (this.ThisControl != null)
			{
				var key = this.IdentKey(e.KeyData);

				var control = this.ThisControl.FindFar((c) => c.Visible && key == c.HotKey);
				if (control != null)
				{
					this.BeginUpdate();
					{
						var args = new KeyEventArgs(key);
						control.DoKeyUp(args);
					}
					this.EndUpdate();
					return;
				}
			}
			base.OnKeyUp(e);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// DateCalculatorControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (237)))), ((int) (((byte) (237)))), ((int) (((byte) (237)))));
			this.Name = "DateCalculatorControl";
			this.Size = new System.Drawing.Size(210, 282);
			this.ResumeLayout(false);
		}
	}
}
