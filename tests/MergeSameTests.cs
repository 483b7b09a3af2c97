using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObroVik.AddIns.xlSwop;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

// Merge Same's dialogs, started behind the licence check (the manager's buttons meet the trial form: the licence
// stand-in always refuses) as the manager opens them: the selection's address and the licence snapshot; OK pressed.
public class MergeSameTests
{
	static _TalraRen.AddinModule module;
	static Excel.Application excel;
	const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;

	static Excel._Worksheet NewSheet(params string[] rows)
	{
		if (module == null)
		{
			excel = ObroVikHost.Program.CreateExcel("");
			module = new _TalraRen.AddinModule();
			module.ConnectToHost(excel);
		}
		excel.Workbooks.Add(Type.Missing);
		var sheet = (Excel._Worksheet)excel.ActiveSheet;
		for (int r = 0; r < rows.Length; r++)
		{
			string[] cells = rows[r].Split(',');
			for (int c = 0; c < cells.Length; c++)
				((Excel.Range)sheet.Cells[r + 1, c + 1]).Formula = cells[c];
		}
		return sheet;
	}

	static string Merged(Excel._Worksheet sheet)
	{
		return string.Join(" ", sheet.UsedRange.Cells.Cast<Excel.Range>().Where(c => (bool)c.MergeCells)
			.Select(c => c.MergeArea.get_Address(false, false, Excel.XlReferenceStyle.xlA1, Type.Missing, Type.Missing)).Distinct());
	}

	/// <summary>Presses the form's OK and closes the message boxes it shows; returns their texts.</summary>
	static string Ok(Form form)
	{
		var shown = new StringWriter();
		var timer = new Timer { Interval = 200 };
		timer.Tick += (s, e) =>
		{
			foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().GetField("msgbox_text", Flags) != null).ToArray())
			{
				shown.WriteLine(f.GetType().GetField("msgbox_text", Flags).GetValue(f));
				f.Close();
			}
		};
		timer.Start();
		try { form.GetType().GetMethod("dialogTemplate1_AdxOkClick", Flags).Invoke(form, new object[] { null, EventArgs.Empty }); }
		finally { timer.Stop(); }
		return shown.ToString();
	}

	// Merge: each column's runs of equal adjacent values in the range become one merged block
	[Fact]
	public void MergeSameForm_MergesRunsOfEqualValues()
	{
		var sheet = NewSheet("a,x", "a,x", "a,y", "b,y");
		using (var form = new MergeSameForm("$A$1:$B$4", new ThreadInfo()))
		{
			((CheckBox)typeof(MergeSameForm).GetField("chCreateBackup", Flags).GetValue(form)).Checked = true;
			Assert.Equal("", Ok(form));
			Assert.Equal(DialogResult.OK, form.DialogResult);
		}
		Assert.Equal("A1:A3 B1:B2 B3:B4", Merged(sheet));
	}

	// The dialog shown: its command bar (About, Help, Support, Activation) comes in from the form's posted start; the
	// bottom panel's controls (Help link, bar, OK, Cancel) each are the one found at their own place, none covered, and
	// so are the bar's four items (their glyphs, beside Merge); clicking Help and Activation there runs their handlers, and
	// Support hands the support mail to the browser (xdg-open starts $BROWSER) with the dialog staying open
	[Fact]
	public void MergeSameForm_ShowsItsCommandBar()
	{
		NewSheet("a", "a");
		var pages = Tests.Run.Browser();
		using (var form = new MergeSameForm("$A$1:$A$2", new ThreadInfo()))
		{
			bool shown = false, open = false;
			string items = "", clicked = "";
			int ticks = 0;
			var timer = new Timer { Interval = 200 };
			timer.Tick += (s, e) =>
			{
				if (++ticks < 5) return;
				timer.Stop();
				var bar = (Control)typeof(MergeSameForm).GetField("bar1", Flags).GetValue(form);
				shown = bar != null && bar.Visible;
				var panel = ((ObroVik.AddIns.Templates.OptionsTemplate)typeof(MergeSameForm).GetField("dialogTemplate1", Flags).GetValue(form)).ButtomPanel;
				foreach (Control c in panel.Controls)
					shown &= panel.GetChildAtPoint(c.Location + new System.Drawing.Size(1, 1)) == c;
				var strip = bar.Controls[0].Controls.OfType<ToolStrip>().Single();
				foreach (ToolStripItem i in strip.Items.Cast<ToolStripItem>().Where(i => i.Visible))
				{
					var at = panel.PointToClient(strip.PointToScreen(new System.Drawing.Point(i.Bounds.Right - 1, i.Bounds.Bottom - 1)));
					if (panel.ClientRectangle.Contains(at) && panel.GetChildAtPoint(at) == bar) items += i.Text + " ";
				}
				foreach (var name in new[] { "btnHelp", "btnReg" })
					((DevExpress.XtraBars.BarItem)typeof(pnlCommandBar).GetField(name, Flags).GetValue(bar)).ItemClick += (o, a) => clicked += name + " ";
				foreach (ToolStripItem i in strip.Items.Cast<ToolStripItem>().Where(i => i.Text == "Help" || i.Text == "Support" || i.Text == "Activation"))
					i.PerformClick();
				open = form.Visible;
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).Reverse().ToArray()) f.Close();
			};
			timer.Start();
			form.ShowDialog();
			Assert.True(shown);
			Assert.Equal("About Help Support Activation ", items);
			Assert.Equal("btnHelp btnReg ", clicked);
			Assert.True(open);
			Assert.Contains(pages(2), p => p.StartsWith("mailto:" + ObroVik.AddIns.Templates.Localization.strings.SupportMailAddress + "?subject="));
		}
	}

	// Unmerge: each merged block in the range is split and its cells get the block's value
	[Fact]
	public void UnmergeSameForm_SplitsBlocksAndFillsTheirCells()
	{
		var sheet = NewSheet("a,x", ",y", ",z");
		sheet.get_Range("A1:A3", Type.Missing).Merge(Type.Missing);
		using (var form = new UnmergeSameForm("$A$1:$B$3", new ThreadInfo()))
			Assert.Equal("", Ok(form));
		Assert.Equal("", Merged(sheet));
		Assert.Equal("a,a,a", string.Join(",", sheet.get_Range("A1:A3", Type.Missing).Cells.Cast<Excel.Range>().Select(c => Convert.ToString(c.Formula))));
	}

	// The mistakes the dialogs check before they start: no range, an address that is no range. The dialog stays open, nothing is merged.
	[Theory]
	[InlineData("", "Please select range")]
	[InlineData("A1:XYZ", "Please select a valid range!")]
	public void MergeSameForm_RefusesAMissingOrInvalidRange(string address, string message)
	{
		var sheet = NewSheet("a", "a");
		using (var form = new MergeSameForm(address, new ThreadInfo()))
		{
			Assert.Contains(message, Ok(form));
			Assert.NotEqual(DialogResult.OK, form.DialogResult);
		}
		Assert.Equal("", Merged(sheet));
	}
}
