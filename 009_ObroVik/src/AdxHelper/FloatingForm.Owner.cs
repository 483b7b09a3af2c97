using System;
using System.Windows.Forms;

namespace AdxHelper
{
	public partial class FloatingForm
	{
		/// <summary>The host window the form shows over (ShowDialogEx sets it); zero for none.</summary>
		public IntPtr OwnerHandle { get; set; }

		/// <summary>The window casts a drop shadow (set before the window is created).</summary>
		public bool HasShadow { get; set; }

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cp = base.CreateParams;
				if (HasShadow)
					cp.ClassStyle |= 0x20000; // CS_DROPSHADOW
				return cp;
			}
		}
	}
}
