using System;
using System.Windows.Forms;

namespace ObroVik.AddIns.AdxControls
{
	public partial class TabControl
	{
		/// <summary>True while a page change made with the arrow keys runs (during TabChanging/TabChanged).</summary>
		public bool KeyboardChange { get; private set; }

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			int step = e.KeyCode == Keys.Right ? 1 : e.KeyCode == Keys.Left ? -1 : 0;
			if (step == 0 || TabPages.Count == 0)
				return;
			KeyboardChange = true;
			try { ActiveTabIndex = (activeIndex + step + TabPages.Count) % TabPages.Count; }
			finally { KeyboardChange = false; }
		}
	}
}
