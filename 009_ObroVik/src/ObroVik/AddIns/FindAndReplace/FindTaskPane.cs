using System.Windows.Forms;

namespace ObroVik.AddIns.FindAndReplace
{
	/// <summary>The task pane of Excel 2010 and earlier: it holds the find panel.</summary>
	internal class FindTaskPane : ObroVik.XL.ADXExcelTaskPane
	{
		internal FindPanel findAppForm;

		public FindTaskPane()
		{
			Text = Localization.strings.ProductNameShort;
			findAppForm = new FindPanel { Dock = DockStyle.Fill };
			Controls.Add(findAppForm);
		}
	}
}
