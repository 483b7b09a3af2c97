using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.FindAndReplace
{
	/// <summary>
	/// The floating find window of Excel 2013 and later: it holds the find panel and keeps its
	/// bounds in the tool's settings.
	/// </summary>
	internal class FindForm : AdxHelper.FloatingForm
	{
		internal FindPanel findAppForm;

		public FindForm()
		{
			Text = Localization.strings.ProductNameShort;
			findAppForm = new FindPanel { Dock = DockStyle.Fill };
			Controls.Add(findAppForm);
			ParamRestore += (ref Rectangle position, ref AdxHelper.FloatingDock dock) =>
			{
				adxRegistry reg = AddinManager.Getinstance() == null ? null : AddinManager.Getinstance().Reg;
				// A coordinate of -1 was never stored: the form keeps its own there.
				if (reg != null)
					position = new Rectangle(reg.frmPointX == -1 ? position.X : reg.frmPointX, reg.frmPointY == -1 ? position.Y : reg.frmPointY, reg.frmWidth, reg.frmHeight);
			};
			ParamStore += (ref Rectangle position, ref AdxHelper.FloatingDock dock) =>
			{
				adxRegistry reg = AddinManager.Getinstance() == null ? null : AddinManager.Getinstance().Reg;
				if (reg == null)
					return;
				reg.frmPointX = position.X;
				reg.frmPointY = position.Y;
				reg.frmWidth = position.Width;
				reg.frmHeight = position.Height;
			};
		}

		protected override void OnDPIChanged(int dpi, float dpiFactor)
		{
			findAppForm.DPI = dpi;
		}
	}
}
