using System.Drawing;

namespace ObroVik.Extensions
{
	/// <summary>The window side of a task pane: what the panes call on themselves through this view.</summary>
	public interface ADXForm
	{
		string Text { get; set; }
		bool Visible { get; }
		Icon Icon { get; set; }
		void Hide();
		void Activate();
	}
}
