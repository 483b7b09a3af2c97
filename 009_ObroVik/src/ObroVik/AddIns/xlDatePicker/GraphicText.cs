/*
 * A text element whose text comes from a GetText callback or a stored value, with grey placeholder
 * text when the text is empty. The font is cloned from the owner on first use, and the element
 * keeps its own StringFormat. Both are disposed by the element when replaced or at Dispose. Paint
 * picks the colour, lowers the text box by the font descent, and for bottom alignment sizes the
 * box to the measured text height.
 */
namespace ObroVik.AddIns.xlDatePicker {
  [System.Runtime.InteropServices.ComVisible(false)]
  public class GraphicText : GraphicControl {
    string text = string.Empty;
    string placeHolder;
    System.Drawing.Font font;
    System.Drawing.Color foreColor = System.Drawing.Color.Black;
    public System.Func<string> GetText;
    public string Text {
      get {
        // Each read overwrites the cached text directly from the callback. This path skips the
        // setter, so hotArea is not cleared and CanvasChanged is not called.
        if (GetText != null)
          text = GetText();
        return text;
      }
      set {
        if (text != value) {
          text = value;
          // Clearing hotArea makes GraphicLabel measure the new text on its next paint.
          hotArea = System.Drawing.Rectangle.Empty;
          CanvasChanged();
        }
      }
    }
    public override string Caption {
      get {
        if (!string.IsNullOrEmpty(caption))
          return caption;
        return Text;
      }
      set {
        base.Caption = value;
      }
    }
    /// <summary>
    /// Measures with the owner's Graphics when it has one and falls back to MeasureText otherwise.
    /// Returns Size.Empty when no font can be found.
    /// </summary>
    public System.Drawing.Size GetTextSize(string measureText, int defWidth) {
      if (Font != null) {
        System.Drawing.Graphics g = (Owner != null) ? Owner.GetGraphics() : null;
        if (g != null) {
          return g.MeasureString(measureText, Font, defWidth, TextFormat).ToSize();
        }
        else {
          return MeasureText(measureText, this.Font, defWidth, TextFormat).ToSize();
        }
      }
      return System.Drawing.Size.Empty;
    }
    public System.Drawing.Size GetTextSize(int defWidth) {
      return GetTextSize(Text, defWidth);
    }
    public string PlaceHolder {
      get { return placeHolder; }
      set {
        if (placeHolder != value) {
          placeHolder = value;
          CanvasChanged();
        }
      }
    }
    public override System.Windows.Forms.Cursor Cursor {
      get { return EnableState ? base.Cursor : System.Windows.Forms.Cursors.Default; }
      set { base.Cursor = value; }
    }
    public System.Drawing.Font Font {
      get {
        // Clones the owner's font and caches the copy, so later setters and Dispose dispose only
        // the element's copy.
        if (font == null && Owner != null) {
          System.Drawing.Font existFont = Owner.GetFont();
          if (existFont != null) {
            font = (System.Drawing.Font)existFont.Clone();
          }
        }
        return font;
      }
      set {
        if (font != null)
          font.Dispose();
        font = value;
        CanvasChanged();
      }
    }
    public System.Drawing.Color ForeColor {
      get { return foreColor; }
      set {
        foreColor = value;
        CanvasChanged();
      }
    }
    public System.Func<ControlState, System.Drawing.Color> GetColor;
    private System.Drawing.StringFormat textFormat;
    public System.Drawing.StringFormat TextFormat {
      get { return textFormat; }
      // The previous format is disposed, so the element takes ownership of the format it is given.
      set {
        if (textFormat != null)
          textFormat.Dispose();
        textFormat = value;
      }
    }
    public GraphicText() {
      ControlType = Common.UIAControlTypeIds.UIA_TextControlTypeId;
      var sf = System.Drawing.StringFormat.GenericTypographic;
      textFormat = new System.Drawing.StringFormat(sf);
      if (sf != null)
        sf.Dispose();
      // Turns off trailing-space measuring and sets vertical centring with word ellipsis.
      TextFormat.FormatFlags &= ~System.Drawing.StringFormatFlags.MeasureTrailingSpaces;
      TextFormat.LineAlignment = System.Drawing.StringAlignment.Center;
      TextFormat.Trimming = System.Drawing.StringTrimming.EllipsisWord;
    }
    protected override void DPIChanged(int dpi, float dpiFactor) {
      base.DPIChanged(dpi, dpiFactor);
      // Runs only when a font is stored, including one cloned from the owner; the font is replaced
      // by a rescaled one.
      if (this.font != null)
        this.Font = Utils.GetNewFont(this.font, dpiFactor);
    }
    internal override void Paint(PaintArgs e) {
      System.Drawing.Color foreColor = Enabled ? ForeColor : System.Drawing.SystemColors.ControlDarkDark;
      System.Drawing.Font font = Font;
      // GetColor is consulted only while the element is enabled.
      if (Enabled && GetColor != null)
        foreColor = GetColor(State);
      string text = Text;
      if (string.IsNullOrEmpty(text)) {
        text = PlaceHolder;
        foreColor = System.Drawing.SystemColors.ControlDarkDark;
      }
      System.Drawing.Rectangle itemRect = Bounds;
      itemRect.Offset(-e.ClipBounds.Location.X, -e.ClipBounds.Location.Y);
      if (font != null && !string.IsNullOrEmpty(text)) {
        var brush = new System.Drawing.SolidBrush(foreColor);
        // Moves the text box down by the font descent, computed for the horizontal DPI of the
        // Graphics.
        var offY = Utils.GetDescent(Font, e.Graphics.DpiX);
        var textRect = new System.Drawing.RectangleF(itemRect.Left + Margin.Left, itemRect.Top + Margin.Top + offY, itemRect.Width - Margin.Horizontal, itemRect.Height - Margin.Vertical);
        // For bottom alignment the box is as tall as the text measured at the item width plus
        // GetDPISize(2), and it sits on the bottom margin. Example: a measured height of 15.4
        // gives round(15.4) + GetDPISize(2).
        if (textFormat.LineAlignment == System.Drawing.StringAlignment.Far) {
          var backTextSize = e.Graphics.MeasureString(text, font, itemRect.Width, textFormat);
          var backTextSize1 = (int)System.Math.Round(backTextSize.Height) + GetDPISize(2);
          textRect = new System.Drawing.RectangleF(itemRect.Left + Margin.Left, itemRect.Bottom - Margin.Bottom - backTextSize1 + offY, itemRect.Width - Margin.Horizontal, backTextSize1);
        }
        e.Graphics.DrawString(text, font, brush, textRect, TextFormat);
        brush.Dispose();
      }
      if (Sides != 0 && BorderColor != System.Drawing.Color.Empty) {
        Painter.Instance.DrawFrame(e.Graphics, itemRect, BorderColor, Sides);
      }
    }

    public override void Dispose() {
      // Assigning null disposes the stored font, including one cloned from the owner.
      Font = null;
      if (textFormat != null)
        textFormat.Dispose();
      base.Dispose();
    }
  }
}
