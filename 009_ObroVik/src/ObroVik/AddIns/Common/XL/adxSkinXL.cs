using System.Drawing;
using System.Runtime.InteropServices;
using DevExpress.XtraBars;

namespace ObroVik.AddIns.Common.XL
{
	/// <summary>The suite's own skins.</summary>
	[ComVisible(false)]
	public static class adxSkinXL
	{
		/// <summary>The Metro skin (Ixnenex_MetroXL): flat white surfaces.</summary>
		public static class MetroSkin
		{
			/// <summary>The bars of a wizard's or dialog's footer lie flat on white.</summary>
			public static void ApplyWizardBarManagerApperance(BarManager manager)
			{
				foreach (BarDockControl dock in manager.DockControls)
					dock.Appearance.BackColor = Color.White;
			}
		}
	}
}
