using System;
using System.IO;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using ObroVik.MSO;

namespace ObroVikHost
{
	/// <summary>
	/// The host's part, as Excel would do it: an application with one workbook (from a CSV file or from
	/// values "a,b;c,d") and the suite's worksheet-function add-in loaded, the suite's module created and connected,
	/// the ribbon printed, the shown and enabled buttons named by --click (caption or id) clicked, the active sheet printed.
	/// Usage: ObroVikHost [--csv file.csv | --values "a,b;c,d"] [--click "caption or id" ...]
	/// </summary>
	public static class Program
	{
		[STAThread]
		public static int Main(string[] args)
		{
			string rows = "";
			var clicks = new System.Collections.Generic.List<string>();
			for (int i = 0; i + 1 < args.Length; i += 2)
				if (args[i] == "--csv") rows = string.Join(";", File.ReadAllLines(args[i + 1]).Where(l => l.Length > 0));
				else if (args[i] == "--values") rows = args[i + 1];
				else if (args[i] == "--click") clicks.Add(args[i + 1]);
				else { Console.Error.WriteLine("Usage: ObroVikHost [--csv file.csv | --values \"a,b;c,d\"] [--click \"caption or id\" ...]"); return 2; }

			Application excel = CreateExcel(rows);
			excel.UserControl = true; // Excel started by the user
			var module = new _TalraRen.AddinModule();
			module.ConnectToHost(excel);
			PrintRibbon(module, Console.Out);
			// No user here: a dialog that a click opens is printed and closed.
			var answer = new System.Windows.Forms.Timer { Interval = 300 };
			answer.Tick += (s, e) => CloseDialogs(Console.Out);
			answer.Start();
			foreach (string name in clicks)
				Click(module, name, Console.Out);
			PrintSheet((Worksheet)excel.ActiveSheet, Console.Out);
			module.Disconnect();
			return 0;
		}

		static readonly System.Collections.Generic.HashSet<System.Windows.Forms.Form> printed = new System.Collections.Generic.HashSet<System.Windows.Forms.Form>();

		/// <summary>Prints each open modal dialog (caption and texts) once and closes it; a progress window closes itself when its work is done.</summary>
		public static void CloseDialogs(TextWriter w)
		{
			foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToArray())
			{
				bool progress = form is ObroVik.AddIns.Templates.ProgressForm;
				if (!printed.Add(form) && progress) continue;
				// Mono's message box draws its text itself: it is read from the box's field.
				var boxText = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
				w.WriteLine("Dialog: " + form.Text + string.Concat(Texts(form).Select(t => " | " + t)) + (boxText != null ? " | " + boxText.GetValue(form) : ""));
				if (!progress) form.Close();
			}
		}

		static System.Collections.Generic.IEnumerable<string> Texts(System.Windows.Forms.Control c)
		{
			foreach (System.Windows.Forms.Control child in c.Controls)
				if (child is System.Windows.Forms.Label && child.Text.Length > 0) yield return child.Text.Replace(Environment.NewLine, " ");
				else foreach (string t in Texts(child)) yield return t;
		}

		public static Application CreateExcel(string rows)
		{
			Application excel = new ApplicationClass();
			// Started by a program, as Excel reports it (no user prompts at workbook activation); Main marks it the user's.
			excel.UserControl = false;
			// Excel loads the suite's worksheet-function add-in, which the install puts beside the add-in.
			excel.RegisterXLL(Path.Combine(ObroVik.AddIns.Common.adxUtils.GetAssemblyDirectory(typeof(_TalraRen.AddinModule).Assembly), "IxnenexUDF" + (IntPtr.Size == 8 ? "64" : "32") + ".xll"));
			var sheet = (Worksheet)excel.Workbooks.Add().ActiveSheet;
			string[] lines = rows.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			for (int r = 0; r < lines.Length; r++)
			{
				string[] cells = lines[r].Split(',');
				for (int c = 0; c < cells.Length; c++)
				{
					double d;
					((Range)sheet.Cells[r + 1, c + 1]).Value2 = double.TryParse(cells[c], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? (object)d : cells[c];
				}
			}
			return excel;
		}

		/// <summary>Tabs, groups and their controls, one per line, indented by depth.</summary>
		public static void PrintRibbon(ADXAddinModule module, TextWriter w)
		{
			foreach (ADXRibbonTab tab in module.RibbonTabs)
				Print(tab, 0, w);
		}

		static void Print(ADXRibbonCustomControl c, int depth, TextWriter w)
		{
			if (!c.Visible) return;
			if (!string.IsNullOrEmpty(c.Caption))
				w.WriteLine("{0}{1}: {2}", new string(' ', 2 * depth), c.GetType().Name.Replace("ADXRibbon", ""), c.Caption);
			foreach (ADXRibbonCustomControl child in c.Controls)
				Print(child, string.IsNullOrEmpty(c.Caption) ? depth : depth + 1, w);
		}

		/// <summary>Clicks the control as a user can: only when it is shown (it and the tab, group or menu it sits in) and enabled.</summary>
		public static void Click(ADXAddinModule module, string name, TextWriter w)
		{
			ADXRibbonCustomControl control = Find(module, name);
			bool shown = control != null && control.Enabled;
			for (ADXRibbonCustomControl c = control; c != null; c = c.Parent) shown &= c.Visible;
			w.WriteLine(control == null ? "No button: " + name : (shown ? "Click: " : "Not shown or disabled, not clicked: ") + control.Caption);
			if (shown) control.DoAction();
		}

		public static ADXRibbonCustomControl Find(ADXAddinModule module, string name)
		{
			ADXRibbonCustomControl found = module.FindRibbonControl(name);
			if (found != null) return found;
			foreach (System.ComponentModel.IComponent item in module.GetContainer().Components)
				if (item is ADXRibbonCustomControl c && c.Caption == name) return c;
			return null;
		}

		public static void PrintSheet(Worksheet sheet, TextWriter w)
		{
			Range used = sheet.UsedRange;
			w.WriteLine("Sheet " + sheet.Name + ":");
			for (int r = 1; r <= used.Rows.Count; r++)
			{
				var line = new System.Collections.Generic.List<string>();
				for (int c = 1; c <= used.Columns.Count; c++)
					line.Add(Convert.ToString(((Range)used.Cells[r, c]).Text));
				w.WriteLine(string.Join("\t", line));
			}
		}
	}
}
