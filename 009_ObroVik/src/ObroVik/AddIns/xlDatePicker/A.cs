/*
 * Draws and tracks the small graphic elements of the date picker. GraphicLabel extends the text
 * element with a measured clickable text area, state colours and underlining. GraphicIcon,
 * GraphicImage and GraphicImageButton draw pictures with opacity and state styling. LayoutManager
 * is a single shared instance that remembers which element is active, highlighted and receiving a
 * drop. Every Paint shifts Bounds by the negative clip origin, so drawing lands in the coordinates
 * of the Graphics in PaintArgs. LinkedElements adds a movable cursor to a linked list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace ObroVik.AddIns.xlDatePicker {
  public class GraphicLabel : GraphicText {
    /// <summary>
    /// Recomputes only while hotArea is empty or still equals Bounds, so an area already narrowed
    /// to the text is kept until something clears it. The text is measured wrapped to the rectangle
    /// width, placed at the rectangle origin, shifted for the alignment, and finally clipped to
    /// Bounds.
    /// </summary>
    protected void UpdateHotArea(Graphics dc, string text, Font font, Rectangle rect, StringFormat flags) {
      if (hotArea == Bounds || hotArea.IsEmpty) {
        var textSize = dc.MeasureString(text, font, rect.Width, flags);
        hotArea = new Rectangle(rect.Location, Size.Round(textSize));
        // Vertical centring example: rect.Height 20 and a text height of 14 give Y = Top + (20 -
        // 14) / 2 + 1 = Top + 4.
        if (flags.LineAlignment == StringAlignment.Center) {
          hotArea.Y = rect.Top + (rect.Height - (int)Math.Round(textSize.Height)) / 2 + 1;
        }
        // Horizontal centring example: rect.Width 100 and a text width of 40 give X = Left + 30 +
        // 1.
        if (flags.Alignment == StringAlignment.Center) {
          hotArea.X = rect.Left + (rect.Width - (int)Math.Round(textSize.Width)) / 2 + 1;
        }
        // Far alignment puts the right edge of the text on the right edge of the rectangle.
        if (flags.Alignment == StringAlignment.Far) {
          hotArea.X = rect.Right - (int)Math.Round(textSize.Width);
        }
        hotArea.Intersect(Bounds);
      }
    }
    /// <summary>
    /// Clearing hotArea makes the next UpdateHotArea call measure again at the new size, but only
    /// for elements that react to state.
    /// </summary>
    protected override void UpdateBounds() {
      base.UpdateBounds();
      if (EnableState) {
        hotArea = Rectangle.Empty;
      }
    }

    /// <summary>
    /// Used while pressed, and only when no GetColor callback is set.
    /// </summary>
    Color activeLinkColor = Color.DarkRed;
    public Color ActiveLinkColor {
      get { return activeLinkColor; }
      set {
        activeLinkColor = value;
        CanvasChanged();
      }
    }

    /// <summary>
    /// Read only during Paint when EnableState is set. The setter does not call CanvasChanged
    /// itself.
    /// </summary>
    bool underLine = false;
    public bool UnderLine {
      get { return underLine; }
      set { underLine = value; }
    }
    /// <summary>
    /// Colour priority is as follows. A disabled element starts grey. With EnableState, a GetColor
    /// callback decides, or else the pressed state uses ActiveLinkColor. Empty text draws
    /// PlaceHolder in grey. The hot area is updated before drawing so that the focus rectangle
    /// matches the text.
    /// </summary>
    internal override void Paint(PaintArgs e) {
      System.Drawing.Color foreColor = Enabled ? ForeColor : System.Drawing.SystemColors.ControlDarkDark;
      System.Drawing.Font contentFont = Font;
      System.Drawing.Font linkFont = null;

      if (EnableState) {
        if (GetColor != null)
          foreColor = GetColor(State);
        else if (State == ControlState.isPressed)
          foreColor = ActiveLinkColor;

        // Underline appears in every state except isUp. The font is created for this paint only
        // and is disposed after drawing.
        if (UnderLine && State != ControlState.isUp) {
          linkFont = new System.Drawing.Font(Font, Font.Style | FontStyle.Underline);
          contentFont = linkFont;
        }
      }

      string text = Text;
      if (string.IsNullOrEmpty(text)) {
        text = PlaceHolder;
        foreColor = System.Drawing.SystemColors.ControlDarkDark;
      }
      System.Drawing.Rectangle itemRect = Bounds;
      // Converts Bounds into the coordinate space of the Graphics being painted.
      itemRect.Offset(-e.ClipBounds.Location.X, -e.ClipBounds.Location.Y);
      if (contentFont != null && !string.IsNullOrEmpty(text)) {
        var brush = new System.Drawing.SolidBrush(foreColor);
        var textRect = new Rectangle(itemRect.Left + Margin.Left, itemRect.Top + Margin.Top, itemRect.Width - Margin.Horizontal, itemRect.Height - Margin.Vertical);
        UpdateHotArea(e.Graphics, text, contentFont, textRect, TextFormat);
        e.Graphics.DrawString(text, contentFont, brush, textRect, TextFormat);
        brush.Dispose();
      }
      if (linkFont != null) {
        linkFont.Dispose();
      }
      if (Sides != 0 && BorderColor != System.Drawing.Color.Empty) {
        Painter.Instance.DrawFrame(e.Graphics, itemRect, BorderColor, Sides);
      }
      // The focus rectangle surrounds the measured text area, not the full bounds.
      if (Owner.DrawFocus && Owner.ActiveControl == this) {
        ControlPaint.DrawFocusRectangle(e.Graphics, hotArea);
      }
    }
  }
  /// <summary>
  /// Draws the icon returned by GetIcon, centred in its bounds. If there is no callback, or it
  /// returns null, nothing is painted.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class GraphicIcon : GraphicControl {
    public System.Func<Icon> GetIcon;
    public GraphicIcon(IGraphicControl owner) : base(owner) {
      ControlType = Common.UIAControlTypeIds.UIA_ImageControlTypeId;
    }
    internal override void Paint(PaintArgs e) {
      Icon icon = null;
      if (GetIcon != null) {
        icon = GetIcon();
      }
      if (icon != null) {
        Rectangle itemRect = Bounds;
        itemRect.Offset(-e.ClipBounds.Location.X, -e.ClipBounds.Location.Y);
        Size iconSize = icon.Size;
        Rectangle contentRect = itemRect;
        // Keeps a 4-pixel inset. An icon wider or taller than the inset area is drawn at the full
        // inset size. Example: 20x20 bounds with a 16x16 icon give a 12x12 icon at offset (4, 4).
        contentRect.Inflate(-4, -4);
        if (iconSize.Width > contentRect.Width || iconSize.Height > contentRect.Height)
          iconSize = contentRect.Size;
        Rectangle picRect = new Rectangle(itemRect.Left + (itemRect.Width - iconSize.Width) / 2, itemRect.Top + (itemRect.Height - iconSize.Height) / 2, iconSize.Width, iconSize.Height);
        // Bounds of 8 pixels or less leave a zero or negative size, and then drawing is skipped.
        if (picRect.Width > 0 && picRect.Height > 0) {
          e.Graphics.DrawIcon(icon, picRect);
        }
      }
    }
  }
  /// <summary>
  /// A singleton created once per process. Each property setter does nothing when given the current
  /// value, updates the outgoing control first and then the incoming one.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class LayoutManager {
    static LayoutManager instance = new LayoutManager();
    public static LayoutManager Instance { get { return instance; } }
    private LayoutManager() { }
    GraphicControl activeControl;
    public GraphicControl ActiveControl {
      get { return activeControl; }
      set {
        // The old control is deactivated with the new one as its argument, and the new one is
        // activated with the old one. Each owner is redrawn after its control changes.
        if (activeControl != value) {
          if (activeControl != null) {
            activeControl.DoActivate(false, value);
            activeControl.Owner.Redraw(null, false);
          }
          var prevControl = activeControl;
          activeControl = value;
          if (activeControl != null) {
            activeControl.DoActivate(true, prevControl);
            activeControl.Owner.Redraw(null, false);
          }
        }
      }
    }
    GraphicControl highlightControl;
    public GraphicControl HighlightControl {
      get { return highlightControl; }
      set {
        // Only the outgoing control's changes are wrapped in its owner's BeginUpdate and
        // EndUpdate. For both controls the cached image is released and the canvas is marked
        // changed, so the highlight is repainted.
        if (highlightControl != value) {
          if (highlightControl != null) {
            var owner = highlightControl.Owner;
            owner.BeginUpdate();
            highlightControl.SetHighlighted(false);
            highlightControl.ReleaseImage();
            highlightControl.CanvasChanged();
            owner.EndUpdate();
          }
          highlightControl = value;
          if (highlightControl != null) {
            highlightControl.SetHighlighted(true);
            highlightControl.ReleaseImage();
            highlightControl.CanvasChanged();
          }
        }
      }
    }
    GraphicControl dropReceiver;
    public GraphicControl DropReceiver {
      get { return dropReceiver; }
      set {
        // Follows the same steps as HighlightControl without setting a highlight flag. The
        // element's appearance is rebuilt when it stops or starts being the drop target.
        if (dropReceiver != value) {
          if (dropReceiver != null) {
            var owner = dropReceiver.Owner;
            owner.BeginUpdate();
            dropReceiver.ReleaseImage();
            dropReceiver.CanvasChanged();
            owner.EndUpdate();
          }
          dropReceiver = value;
          if (dropReceiver != null) {
            dropReceiver.ReleaseImage();
            dropReceiver.CanvasChanged();
          }
        }
      }
    }
  }

  /// <summary>
  /// Draws a picture centred within its margins at its natural size. GetPicture, when set, takes
  /// precedence over Picture.
  /// </summary>
  public class GraphicImage : GraphicControl {
    internal Func<Image> GetPicture;
    Image picture;

    public GraphicImage(IGraphicControl owner) : base(owner) {
      ControlType = Common.UIAControlTypeIds.UIA_ImageControlTypeId;
    }
    public Image Picture { get { return picture; } set { picture = value;  } }

    /// <summary>
    /// Shared by all instances and overwritten on every paint. Only Matrix33, the alpha factor, is
    /// changed, so the other colour channels keep the identity values of a new ColorMatrix.
    /// </summary>
    private static System.Drawing.Imaging.ColorMatrix clMatrix = new System.Drawing.Imaging.ColorMatrix();
    internal override void Paint(PaintArgs e) {
      var img = (GetPicture != null) ? GetPicture() : Picture;
      if (img != null) {
        System.Drawing.Rectangle itemRect = Bounds;
        itemRect.Offset(-e.ClipBounds.Location.X, -e.ClipBounds.Location.Y);
        var imgSize = img.Size;
        // Centres the image inside the margins. An image larger than the space gives negative
        // offsets and overflows the bounds.
        System.Drawing.Point imgLocation = new System.Drawing.Point(itemRect.Left + Margin.Left + (itemRect.Width - imgSize.Width - Margin.Horizontal) / 2, itemRect.Top + Margin.Top + (itemRect.Height - imgSize.Height - Margin.Vertical) / 2);
        if (EnableState || e.Opacity < 100)
        {
          // Alpha example: in the isUp state with Opacity 80 the factor is 0.5 * 80 / 100 = 0.4.
          // Other states at Opacity 80 give 0.8.
          clMatrix.Matrix33 = ((State == ControlState.isUp) ? 0.5f : 1f) * e.Opacity / 100f;
          System.Drawing.Imaging.ImageAttributes imageAttributes = new System.Drawing.Imaging.ImageAttributes();
          imageAttributes.SetColorMatrix(clMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default, System.Drawing.Imaging.ColorAdjustType.Bitmap);
          e.Graphics.DrawImage(img, new System.Drawing.Rectangle(imgLocation, imgSize), 0, 0, imgSize.Width, imgSize.Height, GraphicsUnit.Pixel, imageAttributes);
          imageAttributes.Dispose();
        }
        else
        {
          // With no state styling and full opacity the image is drawn directly, without a colour
          // matrix.
          e.Graphics.DrawImage(img, imgLocation);
        }
      }
    }
  }

  /// <summary>
  /// A button drawn as an optional image plus centred text with an underlined key hint. Its
  /// background and opacity depend on the control state.
  /// </summary>
  public class GraphicImageButton : GraphicControl {
    Cursor defaultCursor = System.Windows.Forms.Cursors.Default;

    public override System.Windows.Forms.Cursor Cursor {
      get {
        // A disabled button always shows the default cursor, whatever Cursor was set to.
        if (!Enabled) return defaultCursor;
        return base.Cursor;
      }
      set { base.Cursor = value; }
    }
    private StringFormat textFormat;
    string text = string.Empty;
    IDpiImage image;
    Color foreColor = Color.Black;
    string keyText;
    Font font;
    public GraphicImageButton() {
      ControlType = Common.UIAControlTypeIds.UIA_ButtonControlTypeId;
      PaintBackground = false;
      HotKey = Keys.None;
      EnableState = true;
      // Builds its own StringFormat from the typographic default, centred both ways with an
      // ellipsis when the text overflows. The button disposes it.
      var sf = StringFormat.GenericTypographic;
      textFormat = new StringFormat(sf);
      textFormat.Alignment = StringAlignment.Center;
      textFormat.LineAlignment = StringAlignment.Center;
      textFormat.Trimming = StringTrimming.EllipsisCharacter;
      sf.Dispose();
    }
    
    protected override void DPIChanged(int dpi, float dpiFactor)
    {
        base.DPIChanged(dpi, dpiFactor);
        // The image is reset so it is fetched again for the new DPI. Only a font owned by the
        // button is rescaled; the owner's font is left alone.
        if (Image != null)
            Image.Reset();
        if (this.font != null)
            this.Font = Utils.GetNewFont(font, dpiFactor);
    }

    public virtual string Text {
      get {
        return text;
      }
      set {
        if (value != text) {
          text = value;
          CanvasChanged();
        }
      }
    }
    /// <summary>
    /// An explicitly set caption wins; otherwise the caption falls back to Text.
    /// </summary>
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
    public IDpiImage Image {
      get { return image; }
      set {
        image = value;
        if (image != null)
          image.Reset();
      }
    }
    public Color BackColorHover { get; set; }
    public Color BackColorPressed { get; set; }
    public bool PaintBackground { get; set; }
    public Color ForeColor {
      get { return foreColor; }
      set {
        if (foreColor != value) {
          foreColor = value;
          CanvasChanged();
        }
      }
    }
    public string KeyText {
      get { return keyText; }
      set {
        if (keyText != value) {
          keyText = value;
          CanvasChanged();
        }
      }
    }
    /// <summary>
    /// Without its own font the button borrows the owner's font but does not store it. The setter
    /// disposes only a font the button has taken ownership of, which makes the button the owner of
    /// the font it is given.
    /// </summary>
    public Font Font {
      get {
        if (font == null && Owner != null) {
          return Owner.GetFont();
        }
        return font;
      }
      set {
        if (font != null) font.Dispose();
        font = value;
        CanvasChanged();
      }
    }
    internal override void Paint(PaintArgs e) {
      System.Drawing.Rectangle itemRect = Bounds;
      itemRect.Offset(-e.ClipBounds.Location.X, -e.ClipBounds.Location.Y);
      // 0.7 is the image alpha for enabled states other than the three handled below.
      float alpha = 0.7f;

      if (Enabled) {
        switch (State) {
          case ControlState.isUp:
            {
              if (PaintBackground && BackColor != Color.Empty) {
                Painter.Instance.DrawBackGround(e.Graphics, itemRect, BackColor);
              }
              alpha = 1;
            }
            break;
          case ControlState.isFocused:
            {
              if (BackColorHover != Color.Empty) {
                Painter.Instance.DrawBackGround(e.Graphics, itemRect, BackColorHover);
              }
              alpha = 1;
            }
            break;
          case ControlState.isPressed:
            {
              if (BackColorPressed != Color.Empty) {
                Painter.Instance.DrawBackGround(e.Graphics, itemRect, BackColorPressed);
              }
              // A pressed button draws its image at half alpha.
              alpha = 0.5f;
            }
            break;
        }
      }
      var img = Image != null ? Image.GetImage(State, Owner.DPI) : null;
      if (img != null) {
        // The image is drawn into the element bounds, shifted by the clip origin.
        Painter.Instance.DrawImage(e.Graphics, itemRect, img, (Enabled ? alpha : 0.5f) * e.Opacity / 100f);
      }
      if (!string.IsNullOrEmpty(Text)) {
        var textRect = new System.Drawing.RectangleF(itemRect.Left + Margin.Left, itemRect.Top + Margin.Top, itemRect.Width - Margin.Horizontal, itemRect.Height - Margin.Vertical);
        // Text alpha example: enabled at Opacity 60 gives round(1 * 60 * 255 / 100) = 153.
        var textAlpha = (int)Math.Round((Enabled ? 1F : 0.5F) * e.Opacity * 255 / 100f);
        Painter.Instance.DrawText(e.Graphics, textRect, Text, keyText, Font, Color.FromArgb(textAlpha, ForeColor), textFormat, null);
      }
      if (Owner.DrawFocus && Owner.ActiveControl == this) {
        ControlPaint.DrawFocusRectangle(e.Graphics, itemRect);
      }
    }

    public override void Dispose() {
      // Assigning null disposes any font the button owns.
      Font = null;
      if (textFormat != null)
        textFormat.Dispose();
      base.Dispose();
    }
  }
  
  /// <summary>
  /// A LinkedList with a movable Current node. FirstValue and LastValue place the cursor; NextValue
  /// and PreviousValue move it. Each read returns default(T) when the cursor falls off an end.
  /// </summary>
  class LinkedElements<T> : LinkedList<T> {
    public T LastValue {
      get {
        Current = Last;
        return Current != null ? Current.Value : default(T);
      }
    }

    public LinkedListNode<T> Current { get; private set; }
    public T FirstValue {
      get {
        Current = First;
        return Current != null ? Current.Value : default(T);
      }
    }
    public T NextValue {
      get {
        // Once Current is null, every later NextValue or PreviousValue read returns default(T)
        // until FirstValue or LastValue sets the cursor again.
        Current = Current != null ? Current.Next : null;
        return Current != null ? Current.Value : default(T);
      }
    }
    public T PreviousValue {
      get {
        Current = Current != null ? Current.Previous : null;
        return Current != null ? Current.Value : default(T);
      }
    }
  }
}
