using System.Drawing;

namespace ObroVik.AddIns.Styles
{
	/// <summary>The style of a plain control (a label): font and colours by state.</summary>
	public class BaseStyle : ControlStyle
	{
		public BaseStyle() { }
		public BaseStyle(Font font, Color foreColor, Color backColor) : base(font, foreColor, backColor) { }
	}
}
