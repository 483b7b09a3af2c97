using System.Windows.Forms;

namespace ObroVik.AddIns.Common
{
	public partial class StepsPainter
	{
		/// <summary>The page the step marks are drawn on (a wizard moves it to the page it shows).</summary>
		public Control PaintControl { get { return owner; } set { owner = value; } }
	}
}
