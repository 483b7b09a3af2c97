/*
 * A small borderless form drawn beside a cell that never takes activation: ShowWithoutActivation
 * returns true and WM_MOUSEACTIVATE answers MA_NOACTIVATE. Show records the sheet window as parent
 * and makes its root window the owner, and it records the parent's rectangle. UpdatePosition then
 * moves the tag by however far that parent has moved since, and UpdateAlpha fades it by cursor
 * distance. Init or Show must run first because both updates read Context, ParentHandle and
 * ParentRect. Mouse movement toggles a highlight color and a tooltip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.NativeMethods;

namespace ObroVik.AddIns.xlDatePicker
{
	/// <summary>
	/// Smart tag panel.
	/// </summary>
	public partial class SmartTag : ObroVik.AddIns.Templates.CommonFormExcel
	{
		/// <summary>
		/// Set in OnHandleCreated; OwnerHandle reads and writes the window long through it, so it
		/// must exist before the owner is used.
		/// </summary>
		IntPtr thisHandle = IntPtr.Zero;
		private bool visible;

		private bool controlAlpha;

		/// <summary>
		/// Cursor distances in pixels: the tag is fully opaque within alphaDistance2 and fully
		/// transparent at alphaDistance1. Show rescales both values for DPI.
		/// </summary>
		private int alphaDistance1 = 300;
		private int alphaDistance2 = 150;
		private Color highlightColor = Color.FromArgb(211, 240, 224);
		private Color backColor = Color.White;
		private bool highlighted;
		/// <summary>
		/// Side length of the square tag in 96-DPI pixels, scaled through the context's GetDPISize.
		/// </summary>
		internal static int SideSize = 24;

		public SmartTag()
		{
			InitializeComponent();

			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
		}

		private int alpha = 100;

		/// <summary>
		/// Clamps values to the range 0 to 100 and maps them onto Opacity, so 150 gives 100 and
		/// Opacity 1.0. Opacity is only touched when the clamped value changes.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public int Alpha
		{
			get
			{
				return this.alpha;
			}
			set
			{
				int a = value;
				if (a < 0)
				{
					a = 0;
				}
				if (a > 100)
				{
					a = 100;
				}
				if (this.alpha != a)
				{
					this.alpha = a;
					this.Opacity = this.alpha / 100f;
				}
			}
		}
		private IntPtr parentHandle = IntPtr.Zero;

		internal IntPtr ParentHandle
		{
			get
			{
				return this.parentHandle;
			}
		}

		private IntPtr ownerHandle = IntPtr.Zero;
		/// <summary>
		/// The getter reads GWL_HWNDPARENT only while the cached value is zero. The setter writes
		/// it and calls SetWindowPos with SWP_FRAMECHANGED, without moving, sizing or activating,
		/// so the change takes effect. Setting zero detaches the owner.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public virtual IntPtr OwnerHandle
		{
			get
			{
				if (this.ownerHandle == IntPtr.Zero)
				{
					this.ownerHandle = WinAPI.GetWindowLongCheckUnicode(this.thisHandle, WinAPI.GWL_HWNDPARENT);
				}
				return this.ownerHandle;
			}
			set
			{
				this.ownerHandle = value;
				WinAPI.SetWindowLongCheckUnicode(this.thisHandle, WinAPI.GWL_HWNDPARENT, value);
				WinAPI.SetWindowPos(this.thisHandle, IntPtr.Zero, 0, 0, 0, 0, WinAPI.SWP_NOSIZE | WinAPI.SWP_NOMOVE | WinAPI.SWP_NOACTIVATE | WinAPI.SWP_FRAMECHANGED);
			}
		}
		/// <summary>
		/// The getter refreshes the cached flag from base.Visible; IsVisible returns the cached
		/// flag without querying.
		/// </summary>
		public bool Visible
		{
			get
			{
				this.visible = base.Visible;
				return this.visible;
			}
			set
			{
				this.visible = value;
				base.Visible = this.visible;
			}
		}
		/// <summary>
		/// Sets the parent and owner before base.Show so the tag appears owned by the sheet's
		/// top-level window. The ParentRect captured after showing is the baseline that
		/// UpdatePosition measures movement from.
		/// </summary>
		internal void Show(SmartTagContext context)
		{
			parentHandle = context.SheetWindow;
			OwnerHandle = WinAPI.GetAncestor(parentHandle, WinAPI.GetAncestorFlags.GetRoot);

			Context = context;
			backColor = this.BackColor;
			this.alphaDistance1 = Context.GetDPISize(300);
			this.alphaDistance2 = Context.GetDPISize(150);

			this.Size = new Size(Context.GetDPISize(SideSize), Context.GetDPISize(SideSize));

			base.Show();
			this.visible = Visible;
			this.ParentRect = WinAPI.GetWindowRect(this.ParentHandle).ToRectangle();
		}

		internal System.Drawing.Rectangle ParentRect { get; private set; }

		internal SmartTagContext Context { get; private set; }

		/// <summary>
		/// Clears the owner before hiding so the hidden tag is no longer tied to the Excel window.
		/// </summary>
		public void Hide()
		{
			OwnerHandle = IntPtr.Zero;
			base.Hide();
			this.visible = Visible;
		}

		/// <summary>
		/// Creates the handle without showing the form, so thisHandle is ready for OwnerHandle
		/// calls.
		/// </summary>
		public void Init(SmartTagContext context)
		{
			Context = context;

			if (!IsHandleCreated)
			{
				CreateHandle();
			}

			Size = new Size(Context.GetDPISize(SideSize), Context.GetDPISize(SideSize));
		}

		internal bool IsVisible()
		{
			return this.visible;
		}

		/// <summary>
		/// Moves the tag and the context's CellRect by the parent's shift since the last call, then
		/// stores the new parent rectangle. For example, if the parent moved from (100,50) to
		/// (120,40), then dx is 20 and dy is −10, and a tag at (300,200) goes to (320,190).
		/// </summary>
		internal void UpdatePosition()
		{
			DPIAwareAPI.SetThreadDPIContext(this.ParentHandle);

			WinAPI.RECT r = WinAPI.GetWindowRect(this.ParentHandle);

			Point p = this.Location;
			int dx = r.Left - this.ParentRect.Left;
			int dy = r.Top - this.ParentRect.Top;
			if (this.Context != null)
			{
				Rectangle rc = this.Context.CellRect;
				this.Context.CellRect = new Rectangle(rc.Left + dx, rc.Top + dy, rc.Width, rc.Height);
			}
			this.Location = new Point(p.X + dx, p.Y + dy);
			this.ParentRect = Rectangle.FromLTRB(r.Left, r.Top, r.Right, r.Bottom);
		}

		/// <summary>
		/// Measures from the tag's center to the cursor. The fade starts only after the cursor has
		/// once come within alphaDistance2, and that latch stays set until a reset call. The alpha
		/// is 100 minus (dist − d2)·100 / (d1 − d2), limited to the range 0 to 100. At 96 DPI, a
		/// distance of 225 gives alpha 50, 100 gives 100, and 350 gives 0. A reset restores full
		/// opacity and re-latches from the current distance.
		/// </summary>
		internal void UpdateAlpha(bool reset = false)
		{
			DPIAwareAPI.SetThreadDPIContext(this.ParentHandle);

			Point p = this.Location;
			double dist = ObroVik.AddIns.xlDatePicker.Utils.GetDistance(
				new Point(p.X + this.Width / 2, p.Y + this.Height / 2), Control.MousePosition);

			if (reset)
			{
				this.Alpha = 100;
				this.controlAlpha = dist < this.alphaDistance2;
				return;
			}

			if (dist < this.alphaDistance2)
			{
				this.controlAlpha = true;
			}
			if (this.controlAlpha)
			{
				double d = ((dist - alphaDistance2) * 100) / (alphaDistance1 - alphaDistance2);
				if (d < 0)
				{
					d = 0;
				}
				this.Alpha = (int)Math.Round((d < 100) ? (100 - d) : 0);
			}
		}

		/// <summary>
		/// On WM_DESTROY the tag detaches its owner and disposes itself before default processing.
		/// Returning MA_NOACTIVATE keeps a click from taking focus away from Excel.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case WinAPI.WM_DESTROY:
					this.OwnerHandle = IntPtr.Zero;
					this.Dispose();
					base.WndProc(ref m);
					break;
				case WinAPI.WM_MOUSEACTIVATE:
					m.Result = (IntPtr)WinAPI.MA_NOACTIVATE;
					break;
				default:
					base.WndProc(ref m);
					break;
			}
		}

		/// <summary>
		/// Centers the image for the current DPI. The border is drawn one pixel short so its right
		/// and bottom edges stay inside the client area.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle rect = this.ClientRectangle;

			Image image = DpiImages.SmartTag.GetImage(DPI);
			if (image != null)
			{
				e.Graphics.DrawImage(image, new Point(
					(rect.Width - image.Width) / 2, (rect.Height - image.Height) / 2));
			}

			using (Pen pen = new Pen(Color.FromArgb(33, 115, 70)))
			{
				e.Graphics.DrawRectangle(pen, rect.Left, rect.Top, rect.Width - 1, rect.Height - 1);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			this.Highlighted = true;
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.Highlighted = false;
		}

		/// <summary>
		/// The assignment inside the if both stores the new value and tests it; work is done only
		/// when the state actually changes.
		/// </summary>
		internal bool Highlighted
		{
			get
			{
				return this.highlighted;
			}
			set
			{
				if (this.highlighted != value)
				{
					if (this.highlighted = value)
					{
						// mouse is over...
						this.BackColor = this.highlightColor;
						ObroVik.AddIns.AdxControls.Utils.SetTooltip(this, Localization.strings.ProductNameShort, Localization.messages.ClickToSelect);
					}
					else
					{
						// mouse left...
						this.BackColor = this.backColor;
					}
				}
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			thisHandle = this.Handle;
		}

		protected override bool ShowWithoutActivation
		{
			get
			{
				return true;
			}
		}
	}
}
