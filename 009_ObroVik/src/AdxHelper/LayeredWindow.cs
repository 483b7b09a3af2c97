using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace AdxHelper
{
	/// <summary>
	/// A borderless window over its owner whose whole picture Draw paints (transparent where it paints nothing);
	/// UpdateLayer repaints it.
	/// </summary>
	public class LayeredWindow : Form
	{
		public LayeredWindow()
		{
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
		}

		public IntPtr OwnerHandle { get; set; }

		protected override bool ShowWithoutActivation => true;

		protected virtual void Draw(Graphics canvas, Rectangle rect) { }

		public void UpdateLayer()
		{
			Bitmap layer = new Bitmap(Math.Max(1, Width), Math.Max(1, Height), PixelFormat.Format32bppArgb);
			using (Graphics g = Graphics.FromImage(layer))
				Draw(g, new Rectangle(Point.Empty, layer.Size));
			Image old = BackgroundImage;
			BackgroundImage = layer;
			old?.Dispose();
		}
	}
}
