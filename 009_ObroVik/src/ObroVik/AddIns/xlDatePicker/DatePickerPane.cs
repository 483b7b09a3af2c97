using System.Windows.Forms;
using ObroVik.XL;

namespace ObroVik.AddIns.xlDatePicker
{
	/// <summary>The Date Picker's task pane: the calendar.</summary>
	internal class DatePickerPane : ADXExcelTaskPane
	{
		public DatePickerPane()
		{
			Text = Localization.strings.ProductName;
			Controls.Add(new DatePickerControl { Dock = DockStyle.Fill });
		}
	}
}
