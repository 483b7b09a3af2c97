using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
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

			/// <summary>A wizard lies flat on white: the form and the panels on it; its content column (from contentLeft,
			/// contentWidth wide) stays where its designer put it.</summary>
			public static void ApplyWizardAppearance(Form wizard, int contentLeft, int contentWidth)
			{
				wizard.BackColor = Color.White;
				foreach (Control control in wizard.Controls)
					if (control is Panel || control is DevExpress.XtraEditors.PanelControl)
						control.BackColor = Color.White;
			}
		}
	}
}
