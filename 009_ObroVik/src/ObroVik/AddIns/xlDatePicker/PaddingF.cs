/*
 * Stores a padding with float sides. Horizontal, Vertical and Size are cached sums that Update
 * recomputes in every constructor and side setter, so they always match the current sides. Round
 * converts the padding to a WinForms Padding.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ObroVik.AddIns.xlDatePicker
{
	public class PaddingF
	{
		#region fields
		private float left, right, top, bottom;
		private float horizontal, vertical;
		#endregion

		#region properties
		public float Horizontal
		{
			get
			{
				return horizontal;
			}
		}

		public float Vertical
		{
			get
			{
				return vertical;
			}
		}

		/// <summary>
		/// Width holds the horizontal sum and Height the vertical sum.
		/// </summary>
		private SizeF size = SizeF.Empty;
		public SizeF Size
		{
			get
			{
				return size;
			}
		}

		public float Left
		{
			get { return left; }
			set { left = value; Update(); }
		}

		public float Right
		{
			get { return right; }
			set { right = value; Update(); }
		}

		public float Top
		{
			get { return top; }
			set { top = value; Update(); }
		}

		public float Bottom
		{
			get { return bottom; }
			set { bottom = value; Update(); }
		}
		#endregion

		#region methods
		#region constructor
		public PaddingF(float all)
		{
			left = right = top = bottom = all;
			Update();
		}

		/// <summary>
		/// The argument order is left, top, right, bottom, the same order as Padding.
		/// </summary>
		public PaddingF(float left, float top, float right, float bottom)
		{
			this.left = left; this.right = right;
			this.top = top; this.bottom = bottom;
			Update();
		}
		#endregion

		/// <summary>
		/// For example, left 2, right 3, top 1 and bottom 1 give Horizontal 5, Vertical 2 and a
		/// Size of 5×2.
		/// </summary>
		private void Update()
		{
			horizontal = left + right;
			vertical = top + bottom;
			size.Width = horizontal;
			size.Height = vertical;
		}
		#endregion

		/// <summary>
		/// Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5 becomes 4.
		/// </summary>
		public Padding Round()
		{
			return new Padding(
				(int)Math.Round(left),
				(int)Math.Round(top),
				(int)Math.Round(right),
				(int)Math.Round(bottom));
		}
	}
}
