/*
 * Provides drawing helpers through a shared static Instance: frames, filled backgrounds, centred
 * or stretched images with alpha, and text with one highlighted substring. GetSkinColor returns
 * white for every color and state; it is virtual so a subclass can supply real colors. Each helper
 * creates and disposes its own pen, brush or image attributes, and DrawBackGround restores the
 * compositing mode it changes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace ObroVik.AddIns.xlDatePicker
{
    internal class Painter
	{
		public static Painter Instance = new Painter();
		public static int DefaultButtonWidth = 24;

		public virtual Color GetSkinColor(SkinColor skinColor, ControlState state = ControlState.isUp)
		{
			return Color.White;
		}

		/// <summary>
		/// The rectangle is shrunk by one pixel because GDI+ outlines cover one pixel past width
		/// and height. For example, 0,0,10,10 is outlined over pixels 0 to 9. bsAll draws one
		/// rectangle; any other flag mix draws one line per flag.
		/// </summary>
		public void DrawFrame(Graphics dc, Rectangle rect, Color borderColor, BorderSide sides = BorderSide.bsAll)
		{
			if (sides != BorderSide.bsNone)
			{
				Rectangle bounds = new Rectangle(rect.Left, rect.Top, rect.Width - 1, rect.Height - 1);
				Pen pen = new Pen(borderColor);
				if (sides == BorderSide.bsAll)
				{
					dc.DrawRectangle(pen, bounds);
				}
				else
				{
					if (sides.HasFlag(BorderSide.bsLeft))
						dc.DrawLine(pen, bounds.Left, bounds.Top, bounds.Left, bounds.Bottom);
					if (sides.HasFlag(BorderSide.bsTop))
						dc.DrawLine(pen, bounds.Left, bounds.Top, bounds.Right, bounds.Top);
					if (sides.HasFlag(BorderSide.bsRight))
						dc.DrawLine(pen, bounds.Right, bounds.Top, bounds.Right, bounds.Bottom);
					if (sides.HasFlag(BorderSide.bsBottom))
						dc.DrawLine(pen, bounds.Left, bounds.Bottom, bounds.Right, bounds.Bottom);
				}
				pen.Dispose();
			}
		}

		public void DrawBackGround(Graphics dc, Rectangle rect, Color backColor)
		{
			CompositingMode oldCompositingMode = dc.CompositingMode;
			dc.CompositingMode = CompositingMode.SourceOver;

			SolidBrush backBrush = new SolidBrush(backColor);
			dc.FillRectangle(backBrush, rect);
			backBrush.Dispose();

			dc.CompositingMode = oldCompositingMode;
		}

		/// <summary>
		/// Draws the image at its natural size, centred in rect, with Matrix33 scaling opacity.
		/// Example: rect width 40 and image width 16 give offset 12. A larger image gets a negative
		/// offset and spills past rect.
		/// </summary>
		public void DrawImage(Graphics dc, Rectangle rect, Image skin, float alpha = 1.0f)
		{
			ColorMatrix matrixItem = new ColorMatrix();
			matrixItem.Matrix33 = alpha;
			ImageAttributes imageAttributes = new ImageAttributes();
			imageAttributes.SetColorMatrix(matrixItem, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

			Size imageSize = skin.Size;
			int offsetX = (rect.Width - imageSize.Width) / 2;
			int offsetY = (rect.Height - imageSize.Height) / 2;
			Rectangle rectCopy = new Rectangle(rect.Left + offsetX, rect.Top + offsetY, imageSize.Width, imageSize.Height);

			dc.DrawImage(skin, rectCopy,
				0, 0, imageSize.Width, imageSize.Height,
				GraphicsUnit.Pixel, imageAttributes);

			imageAttributes.Dispose();
		}

		/// <summary>
		/// Stretches the whole image to fill rect, with the same alpha handling as DrawImage.
		/// </summary>
		public void DrawScaleImage(Graphics dc, Rectangle rect, Image image, float alpha = 1.0f)
		{
			ColorMatrix colorItem = new ColorMatrix();
			colorItem.Matrix33 = alpha;
			ImageAttributes imageAttributes = new ImageAttributes();
			imageAttributes.SetColorMatrix(colorItem, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

			Size imgSize = image.Size;
			dc.DrawImage(image, rect,
						 0, 0, imgSize.Width, imgSize.Height,
						 GraphicsUnit.Pixel, imageAttributes);
			imageAttributes.Dispose();
		}

		/// <summary>
		/// Finds the first case-insensitive match of keyText and underlines it, or hands its
		/// rectangle to drawKey, before drawing the text on top. The key rectangle starts at the
		/// measured width of the text before the match. The horizontal offset is applied only for
		/// centred alignment; any other alignment gets none, and the vertical offset applies only
		/// when vertically centred.
		/// </summary>
		public void DrawText(Graphics dc, RectangleF textRect, string text, string keyText, Font font, Color textColor, StringFormat sf, Action<RectangleF> drawKey = null)
		{
			SolidBrush textBrush = new SolidBrush(textColor);
			if (!string.IsNullOrEmpty(keyText))
			{
				int index = text.IndexOf(keyText, StringComparison.InvariantCultureIgnoreCase);
				if (index >= 0)
				{
					SizeF textSize = dc.MeasureString(text, font, 0, sf);
					string txtBefore = index > 0 ? text.Substring(0, index) : null;
					SizeF textBeforeSize = SizeF.Empty;
					if (!string.IsNullOrEmpty(txtBefore))
					{
						textBeforeSize = dc.MeasureString(txtBefore, font, 0, sf);
					}
					string keyString = text.Substring(index, keyText.Length);
					SizeF keyStringSize = SizeF.Empty;
					if (!string.IsNullOrEmpty(keyString))
					{
						keyStringSize = dc.MeasureString(keyString, font, 0, sf);
					}

					float offsetY = (sf.LineAlignment == StringAlignment.Center) ? (textRect.Height - keyStringSize.Height) / 2.0f : 0;
					float offsetX = (sf.Alignment == StringAlignment.Center) ? (textRect.Width - textSize.Width) / 2 : 0;
					RectangleF keyRect = new RectangleF(textRect.Left + offsetX + textBeforeSize.Width, textRect.Top + offsetY, keyStringSize.Width, keyStringSize.Height);

					if (drawKey != null)
					{
						drawKey(keyRect);
					}
					else
					{
						Pen keyPen = new Pen(textColor);
						dc.DrawLine(keyPen, keyRect.Left, keyRect.Bottom, keyRect.Right, keyRect.Bottom);
						keyPen.Dispose();
					}
				}
			}
			dc.DrawString(text, font, textBrush, textRect, sf);
			textBrush.Dispose();
		}
	}
}
