using System;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.AddIns.Controllers;
using ObroVik.AddIns.Templates;
using ObroVik.AddIns.XL;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

public class TemplatesTests
{
	static Excel._Worksheet NewSheet()
	{
		var app = new Excel.ApplicationClass();
		app.Workbooks.Add();
		adxExcelUtils.Initialize(app, null, null);
		var sheet = (Excel._Worksheet)app.ActiveSheet;
		// Cell (r, c) holds r * 10 + c, e.g. B3 = 32, so A1:C4 is one filled region.
		for (int r = 1; r <= 4; r++)
			for (int c = 1; c <= 3; c++)
				((Excel.Range)sheet.Cells[r, c]).Value2 = r * 10 + c;
		return sheet;
	}

	[Theory]
	[InlineData("A1:B3", true, "Range")]
	[InlineData("'Sheet1'!$A$1:$C$4", true, "Range")]
	[InlineData("", true, "None")]
	[InlineData("A1:ZZZZ9", true, "None")]
	[InlineData("NoSheet!A1", true, "None")]
	[InlineData("A1:A2,C1:C2", true, "Range")]
	[InlineData("A1:A2,C1:C2", false, "None")]
	public void ControllerAddressRules(string text, bool multiareas, string type)
	{
		NewSheet();
		var item = new SelectRangeControllerItem();
		item.SelectOptions.AllowMultiareas = multiareas;
		Excel.Range range;
		Assert.Equal(type, item.Validate(text, out range).ToString());
	}

	[Fact]
	public void ControllerOneCellOneColumnNumbersAndOtherSheets()
	{
		Excel._Worksheet sheet = NewSheet();
		Excel.Range range;
		var item = new SelectRangeControllerItem();
		item.SelectOptions.OneCell = true;
		Assert.Equal(SelectRangeContentType.None, item.Validate("A1:B1", out range));
		Assert.Equal(SelectRangeContentType.Range, item.Validate("B2", out range));
		item = new SelectRangeControllerItem();
		item.SelectOptions.OneColumn = true;
		Assert.Equal(SelectRangeContentType.None, item.Validate("A1:B4", out range));
		// A number counts only once integers are allowed, and then only up to MaxIntegerValue: 420
		// is over 100.
		Assert.Equal(SelectRangeContentType.None, item.Validate("42", out range));
		item.ValidateOptions.AllowIntegers = true;
		item.ValidateOptions.MaxIntegerValue = 100;
		Assert.Equal(SelectRangeContentType.Integer, item.Validate("42", out range));
		Assert.Equal(SelectRangeContentType.None, item.Validate("420", out range));
		Excel._Worksheet other = (Excel._Worksheet)((Excel._Workbook)sheet.Parent).Worksheets.Add();
		// Adding a sheet makes it active, so the first sheet is activated again and the other one
		// is not current.
		sheet.Activate();
		item.SelectOptions.OnlyCurrentSheet = true;
		Assert.Equal(SelectRangeContentType.None, item.Validate("'" + other.Name + "'!A1", out range));
	}

	[Fact]
	public void RangeSelectorPicksTheSelectedRange()
	{
		Excel._Worksheet sheet = NewSheet();
		sheet.get_Range("B2:C4", Type.Missing).Select();
		using (var box = new TextBox())
		{
			var controller = new SelectRangeController();
			var item = new SelectRangeControllerItem { RangeEditor = box };
			controller.Items.Add(item);
			AddressChangedEventArgs changed = null;
			controller.ItemAddressChanged += (s, e) => changed = e;
			item.ResetFromSelection();
			Assert.Equal("B2:C4", box.Text);
			Assert.True(item.Valid);
			Assert.Same(item, changed.Item);
			Assert.Equal("$B$2:$C$4", item.GetRange().get_Address(true, true, Excel.XlReferenceStyle.xlA1, false, Type.Missing));
			box.Text = "nothing here";
			Assert.False(item.Valid);
			Assert.Null(item.GetRange());
			box.Text = "A1";
			// Expand grows A1 to its filled region, A1:C4.
			item.Expand();
			Assert.Equal("A1:C4", box.Text);
		}
	}

	[Fact]
	public void LicenceCheckRefusesAndShowsTheTrialForm()
	{
		var props = new AdxThreadInfoProperties();
		props.Init(typeof(AdxProColThread.ProColPersonalThread25Class), null, null, typeof(AdxThreadInfoCheck).Assembly, null, IxnenexAddinBuyNowUrlCode.None);
		// Silent mode refuses without showing any form.
		Assert.False(new AdxThreadInfoCheck(true).Execute(props, AdxThreadInfoCheck.DialogueMode.Silent, DisplayModeParameters.Instance, true));
		Form shown = null;
		// A WinForms timer ticks on this thread while the form is up, so it can close the form
		// that Execute waits on.
		var timer = new Timer { Interval = 200 };
		timer.Tick += (s, e) =>
		{
			// Copied first, because closing a form changes OpenForms during the loop.
			foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
				if (f is trialForm) { shown = f; timer.Stop(); f.Close(); }
		};
		timer.Start();
		Assert.False(new AdxThreadInfoCheck(true).Execute(props, AdxThreadInfoCheck.DialogueMode.Normal, DisplayModeParameters.Instance, true));
		timer.Dispose();
		Assert.NotNull(shown);
	}
}
