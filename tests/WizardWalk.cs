using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Tests
{
	/// <summary>
	/// Walks a wizard as a user does, while it is shown: a step runs once no other modal window is up and is done when it
	/// returns true; message boxes are read into Shown and closed, as is the licence's trial window; after 60 s the wizard closes.
	/// An exception out of the message loop while the walk lasts is read into Shown too.
	/// </summary>
	sealed class WizardWalk : IDisposable
	{
		const System.Reflection.BindingFlags Flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
		readonly Timer timer = new Timer { Interval = 150 };
		readonly System.Threading.ThreadExceptionEventHandler onError;
		public string Shown = "";

		public WizardWalk(Form wizard, params Func<bool>[] steps)
		{
			var queue = new Queue<Func<bool>>(steps);
			bool busy = false;
			DateTime until = DateTime.Now.AddSeconds(60);
			timer.Tick += (s, e) =>
			{
				if (DateTime.Now > until) wizard.Close();
				foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().GetField("msgbox_text", Flags) != null || f is ObroVik.AddIns.Templates.trialForm).ToArray())
				{
					if (!(f is ObroVik.AddIns.Templates.trialForm)) Shown += f.GetType().GetField("msgbox_text", Flags).GetValue(f) + "|";
					f.Close();
				}
				if (busy || queue.Count == 0 || !wizard.Visible || Application.OpenForms.Cast<Form>().Any(f => f.Modal && f != wizard)) return;
				busy = true;
				wizard.BeginInvoke(new Action(() => { try { if (queue.Peek()()) queue.Dequeue(); } catch (Exception ex) { Shown += ex; wizard.Close(); } finally { busy = false; } }));
			};
			timer.Start();
			Application.ThreadException += onError = (s, e) => Shown += e.Exception + "|";
		}

		public void Dispose() { timer.Dispose(); Application.ThreadException -= onError; }
	}
}
