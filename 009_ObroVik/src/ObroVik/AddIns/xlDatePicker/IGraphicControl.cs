using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlDatePicker
{
	/// <summary>The window that hosts drawn controls (LayoutControl): what its controls ask of it.</summary>
	public interface IGraphicControl
	{
		GraphicControl ActiveControl { get; set; }
		GraphicControl FocusedControl { get; set; }
		GraphicControl DropReceiver { get; set; }
		int DPI { get; }
		float DPIFactor { get; }
		bool DrawFocus { get; }
		bool IsFocused { get; }
		bool IsAnimationActive { get; }
		Point MousePos { get; }
		void BeginUpdate();
		void EndUpdate();
		void CanvasChanged();
		void Redraw(GraphicControl control, bool directly = false);
		Control GetControl();
		Font GetFont();
		Graphics GetGraphics();
		void PostCallback(Action<object> callback, object param, int delay);
		void ResetTabOrder();
		void SetToolTip(string text);
		Point ToClient(Point pt);
		Point ToScreen(Point pt);
		void AddAnimation(IAnimation animation);
		UIAutomationProvider GetUIAutomationProvider();
	}

	/// <summary>What a drawn control paints on: ClipBounds is the area the Graphics starts at; Opacity in percent.</summary>
	public class PaintArgs
	{
		public Graphics Graphics { get; private set; }
		public Rectangle ClipBounds { get; private set; }
		public int Opacity { get; set; } = 100;

		public PaintArgs(Graphics graphics, Rectangle clipBounds)
		{
			Graphics = graphics;
			ClipBounds = clipBounds;
		}
	}

	/// <summary>Window messages the layout handles.</summary>
	internal static class WinConst
	{
		internal const int WM_PAINT = 0x000F, WM_SETCURSOR = 0x0020, WM_GETOBJECT = 0x003D;
	}
}
