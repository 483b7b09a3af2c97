using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.AdxControls
{
	public partial class BottomPanel
	{
		/// <summary>The scaling a designer sets on a bottom bar (the Date Picker's footer); kept as set.</summary>
		public SizeF AutoScaleDimensions { get; set; }
		public AutoScaleMode AutoScaleMode { get; set; }
	}
}
