/*
 * Keeps a tree of controls that are drawn rather than windowed, hosted by an IGraphicControl owner
 * that each node finds through its ancestors and caches. A parent places its visible, bound
 * children in a row or a column inside its bounds each time its own Bounds are set. Each node
 * paints itself, its children and its border into a bitmap cached until ReleaseImage, which also
 * clears every ancestor's cached image. Mouse, key and drag input enter at one node and pass to
 * its parent until a handler sets Handled. The same nodes also answer UI Automation queries for
 * names, ids, hit tests and tree navigation.
 */
using ObroVik.AddIns.Common;
using ObroVik.NativeMethods;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ObroVik.AddIns.xlDatePicker
{
    [ComVisible(false)]
    public class GraphicControl : IDisposable, IUIAutomationControl
    {
        /// <summary>
        /// Position and size as set by the parent's layout or by the Bounds setter. GetScreenRect
        /// maps its location through Owner.ToScreen, so it is in owner client coordinates.
        /// </summary>
        protected Rectangle bounds = Rectangle.Empty;
        /// <summary>
        /// Hit-test rectangle used by FindHotArea. It is reset to bounds whenever Bounds is
        /// assigned and whenever UpdateBounds finishes.
        /// </summary>
        protected Rectangle hotArea = Rectangle.Empty;
        protected ControlState state;
        protected ControlAlignment alignment;
        protected ControlAlignment lineAlignment;
        /// <summary>
        /// Cached host. It is null until the constructor supplies it or the Owner getter copies it
        /// from an ancestor, and the Parent setter clears it.
        /// </summary>
        private IGraphicControl owner;
        private List<GraphicControl> controls;
        protected GraphicControl parent;
        private System.Windows.Forms.Cursor cursor;
        private string toolTip;
        /// <summary>
        /// True only while VScroll or HScroll runs with barScrollEvent set; it keeps the
        /// ScrollOffset setter from raising FrameChanged.
        /// </summary>
        private bool barScrolling;
        private bool highlighted;
        private bool tabStop;
        private int tabIndex;
        protected bool selectable;
        private Color backColor = Color.Empty;
        protected PointF scrollOffset = PointF.Empty;
        /// <summary>
        /// Image rendered by GetImage, sized to Bounds, freed by ReleaseImage and Dispose.
        /// </summary>
        protected Bitmap bitmap;
        /// <summary>
        /// The base Initialize sets both default sizes to 0 during construction.
        /// </summary>
        protected int defaultWidth = 50;
        protected int defaultHeight = 24;
        protected int intervalOffset;
        /// <summary>
        /// A stretching child takes no fixed size in its parent's layout and gets an equal share of
        /// the space left over.
        /// </summary>
        protected bool stretching;
        protected bool enableState;
        /// <summary>
        /// When false, the parent's layout skips this child, which keeps whatever bounds it was
        /// given, and DPIChanged scales those bounds itself.
        /// </summary>
        protected bool binding = true;
        protected bool visible = true;
        protected bool enabled = true;
        protected BorderSide sides;
        protected Color borderColor = Color.Empty;
        protected string caption;
        protected Padding margin;
        protected ControlDirection direction;
        /// <summary>
        /// Gap between neighbouring children: X in a row layout, Y in a column layout.
        /// </summary>
        protected Point interval;
        /// <summary>
        /// Last fractional rectangle assigned; Bounds holds its rounded form.
        /// </summary>
        private RectangleF boundsF = RectangleF.Empty;
        /// <summary>
        /// Snapshot of the automation providers of the visible children, built on first read of
        /// UIElements.
        /// </summary>
        internal LinkedElements<UIAutomationProvider> uiElements;

        public event HandledMouseEventHandler Click;
        public event HandledMouseEventHandler MouseWheel;
        public event HandledMouseEventHandler MouseMove;
        public event HandledMouseEventHandler MouseDown;
        public event HandledMouseEventHandler MouseDoubleClick;
        public event HandledMouseEventHandler MouseUp;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event DragEventHandler DragOver;
        public event DragEventHandler DragDrop;
        /// <summary>
        /// When subscribed, it replaces this node's normal painting in Draw and Paint, and makes
        /// Paint draw the node even while it is hidden.
        /// </summary>
        public event Action<PaintArgs> DrawAnimation;

        public object Tag { get; set; }
        public UIAControlTypeIds ControlType { get; protected set; }
        public UIAutomationProvider UIElement { get; private set; }

        public virtual string Caption
        {
            get { return caption; }
            set
            {
                // A repaint is requested only when the text actually differs.
                if (value != caption)
                {
                    caption = value;
                    CanvasChanged();
                }
            }
        }

        /// <summary>
        /// Preferred width used by the parent's row layout for a child that does not stretch. In a
        /// column layout, 0 means use the full inner width. Changing it does not run layout.
        /// </summary>
        public int DefaultWidth
        {
            get { return defaultWidth; }
            set
            {
                if (defaultWidth != value)
                {
                    defaultWidth = value;
                }
            }
        }

        public int DefaultHeight
        {
            get { return defaultHeight; }
            set
            {
                if (defaultHeight != value)
                {
                    defaultHeight = value;
                }
            }
        }

        /// <summary>
        /// Receives the bounds size and the new offset whenever ScrollOffset changes, except during
        /// a bar-driven scroll.
        /// </summary>
        public Action<Size, PointF> FrameChanged;

        public bool TabStop
        {
            get { return tabStop; }
            set { tabStop = value; }
        }

        public int TabIndex
        {
            get { return tabIndex; }
            set { tabIndex = value; }
        }

        /// <summary>
        /// Key combination that DoKeyDown and DoKeyUp treat like Space or Return, compared against
        /// the full KeyData including modifiers.
        /// </summary>
        public Keys HotKey { get; set; }

        public BorderSide Sides
        {
            get { return sides; }
            set
            {
                // A repaint is requested on every assignment, even one that changes nothing.
                sides = value; CanvasChanged();
            }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set
            {
                borderColor = value; CanvasChanged();
            }
        }

        public bool Stretching
        {
            get { return stretching; }
            set
            {
                if (stretching != value)
                {
                    stretching = value;
                    // The parent must redistribute space, because a stretcher's share depends on
                    // how many stretchers there are.
                    if (parent != null)
                    {
                        parent.UpdateBounds();
                    }
                }
            }
        }

        public bool Binding
        {
            get { return binding; }
            set
            {
                if (binding != value)
                {
                    binding = value;
                    if (parent != null)
                    {
                        parent.UpdateBounds();
                    }
                }
            }
        }

        public virtual bool Visible
        {
            get { return visible; }
            set
            {
                if (visible != value)
                {
                    visible = value;
                    CanvasChanged();
                }
            }
        }

        public bool Selectable
        {
            get { return selectable; }
            set { selectable = value; }
        }

        public PointF ScrollOffset
        {
            get { return scrollOffset; }
            set
            {
                if (scrollOffset != value)
                {
                    scrollOffset = value;

                    // A scroll caused by the scroll bar itself skips the notification, so the bar
                    // is not told about a change it made.
                    if (FrameChanged != null && !barScrolling)
                    {
                        FrameChanged(Bounds.Size, value);
                    }
                }
            }
        }

        public virtual System.Windows.Forms.Cursor Cursor
        {
            get
            {
                // A disabled control, or one with any disabled ancestor, always shows the default
                // cursor whatever is stored.
                if (!Enabled)
                {
                    return System.Windows.Forms.Cursors.Default;
                }
                else
                {
                    return cursor;
                }
            }
            set
            {
                cursor = value;
            }
        }

        public bool Highlighted
        {
            // Highlighting is inherited: the result is true if this node or any ancestor was
            // highlighted through SetHighlighted.
            get
            {
                if (highlighted)
                {
                    return highlighted;
                }
                if (Parent == null)
                {
                    return false;
                }
                else
                {
                    return Parent.Highlighted;
                }
            }
        }

        public virtual bool EnableState
        {
            // Only when this is true does the State setter keep its own state; otherwise state
            // changes go to the parent.
            get { return Enabled && enableState; }
            set { enableState = value; }
        }

        /// <summary>
        /// True only when this node and every ancestor up to the root are Visible.
        /// </summary>
        public bool IsTopVisible()
        {
            if (Visible && Parent != null)
                return Parent.IsTopVisible();
            else
                return Visible;
        }

        public virtual bool Enabled
        {
            // Effective value: false if this node or any ancestor is disabled. The setter changes
            // only the local flag.
            get
            {
                if (enabled && Parent != null)
                {
                    return Parent.Enabled;
                }
                else
                {
                    return enabled;
                }
            }
            set
            {
                if (enabled != value)
                {
                    enabled = value;
                    CanvasChanged();
                }
            }
        }

        public Padding Margin
        {
            // Inset that UpdateBounds leaves between this control's area and the children it
            // arranges.
            get { return margin; }
            set
            {
                margin = value;
                if (parent != null)
                    parent.UpdateBounds();
            }
        }

        /// <summary>
        /// Set by DoActivate on activation to the control passed in.
        /// </summary>
        public GraphicControl PrevControl { get; set; }

        public ControlDirection Direction
        {
            get { return direction; }
            set
            {
                if (direction != value)
                {
                    direction = value;
                    if (parent != null)
                        parent.UpdateBounds();
                }
            }
        }

        public virtual Color BackColor
        {
            get
            {
                // Color.Empty means inherit: the colour comes from the nearest ancestor that has
                // one, or stays Empty at the root.
                if (backColor == Color.Empty && Parent != null)
                {
                    return Parent.BackColor;
                }
                else
                {
                    return backColor;
                }
            }
            set
            {
                if (backColor != value)
                {
                    backColor = value;
                    CanvasChanged();
                }
            }
        }

        public Point Interval
        {
            get { return interval; }
            set
            {
                if (interval != value)
                {
                    interval = value;
                }
            }
        }

        public virtual string ToolTip
        {
            get
            {
                return toolTip;
            }
            set
            {
                toolTip = value;
            }
        }

        internal IGraphicControl Owner
        {
            get
            {
                // Resolved lazily and cached, so a node added before its ancestors had an owner
                // picks it up on first use.
                if (owner == null && Parent != null)
                {
                    owner = Parent.Owner;
                }
                return owner;
            }
        }

        public GraphicControl Parent
        {
            get { return parent; }
            // Moves the node from the old parent's Controls list to the new one and resolves the
            // owner again. The new parent's layout does not run here, so the child keeps its
            // bounds until that parent's UpdateBounds runs.
            set
            {
                if (parent != null)
                {
                    parent.controls.Remove(this);
                }
                parent = value;
                owner = null;
                if (parent != null)
                {
                    parent.controls.Add(this);
                    owner = parent.Owner;
                    CanvasChanged();
                }
            }
        }

        public virtual ControlState State
        {
            get { return state; }
            set
            {
                // With EnableState off, the request goes to the parent, so a child without its own
                // states makes its container show pressed or focused.
                if (EnableState)
                {
                    if (state != value)
                    {
                        state = value;
                        // The look depends on state, so the cached image is dropped; ReleaseImage
                        // also clears the ancestors' images that contain this one.
                        ReleaseImage();
                        CanvasChanged();
                    }
                }
                else
                {
                    if (Parent != null)
                    {
                        Parent.State = value;
                    }
                }
            }
        }

        public ControlAlignment Alignment
        {
            // Read by UpdateBounds only in a row layout with no stretching children.
            get { return alignment; }
            set
            {
                if (alignment != value)
                {
                    alignment = value;
                    CanvasChanged();
                    if (parent != null)
                    {
                        UpdateBounds();
                    }
                }
            }
        }

        public ControlAlignment LineAlignment
        {
            get { return lineAlignment; }
            set
            {
                if (lineAlignment != value)
                {
                    lineAlignment = value;
                    CanvasChanged();
                    if (parent != null)
                    {
                        UpdateBounds();
                    }
                }
            }
        }

        public Rectangle Bounds
        {
            get { return bounds; }
            set
            {
                // The bitmap is sized to the bounds, so only a size change discards it and a plain
                // move keeps the cached image.
                if (bounds.Size != value.Size)
                {
                    ReleaseImage();
                }
                bounds = value;
                hotArea = bounds;
                // Re-arranges this node's own children inside the new bounds, which cascades down
                // the tree.
                UpdateBounds();
            }
        }

        public RectangleF BoundsF
        {
            get { return boundsF; }
            set
            {
                boundsF = value;
                // Each of X, Y, Width and Height is rounded separately, for example X 10.4 becomes
                // 10 and Y 5.6 becomes 6.
                Bounds = Rectangle.Round(boundsF);
            }
        }

        public Rectangle DisplayBounds
        {
            // Each ancestor gets a chance to adjust the rectangle through the overridable
            // GetDisplayBounds.
            get { return GetDisplayBounds(bounds); }
        }

        public Rectangle HotArea
        {
            get { return hotArea; }
        }

        public List<GraphicControl> Controls
        {
            get { return controls; }
        }

        protected virtual int IndexOf
        {
            // Position among the parent's children, or -1 at the root. GetAutomationId and the
            // runtime id use it.
            get
            {
                if (parent == null)
                {
                    return -1;
                }
                return parent.GetIndex(this);
            }
        }

        /// <summary>
        /// Creates a node with no owner; it gets one from the parent when attached. Add&lt;T&gt;
        /// reaches this constructor even though it is protected.
        /// </summary>
        protected GraphicControl()
        {
            Initialize();
        }

        public GraphicControl(IGraphicControl AOwner)
        {
            owner = AOwner;
            Initialize();
        }

        /// <summary>
        /// Runs from both constructors, before any derived constructor body. Parent is still null
        /// here, so setting Stretching triggers no layout. Visible is already true, so that
        /// assignment requests no repaint.
        /// </summary>
        protected virtual void Initialize()
        {
            controls = new List<GraphicControl>();
            defaultWidth = 0;
            defaultHeight = 0;
            intervalOffset = 0;
            Stretching = false;
            Visible = true;
            ControlType = UIAControlTypeIds.UIA_PaneControlTypeId;
            // Each control owns one automation provider that wraps it.
            UIElement = new UIAutomationProvider(this);
        }

        public virtual void Dispose()
        {
            // Children are disposed recursively first, then the list and the cached bitmap are
            // released.
            parent = null;
            foreach (GraphicControl child in controls)
            {
                child.Dispose();
            }
            controls.Clear();
            if (bitmap != null)
            {
                bitmap.Dispose();
                bitmap = null;
            }
        }

        public virtual void Add(GraphicControl control)
        {
            if (control != null)
            {
                control.Parent = this;
            }
        }

        public T Add<T>() where T : GraphicControl
        {
            // The true argument lets Activator use a non-public parameterless constructor. A T
            // without one makes CreateInstance throw MissingMethodException.
            T control = (T)Activator.CreateInstance(typeof(T), true);
            Add(control);
            return control;
        }

        public void Insert(GraphicControl control, int index)
        {
            // The index must lie between 0 and Controls.Count, or List.Insert throws
            // ArgumentOutOfRangeException. The owner is copied so that CanvasChanged from the
            // child reaches the host.
            if (control != null)
            {
                control.Parent = null;
                controls.Insert(index, control);
                control.owner = Owner;
                CanvasChanged();
            }
        }

        /// <summary>
        /// Pre-order walk: a tab-stop child is added before its own descendants, so the list
        /// follows tree order. The control the walk starts from is not itself considered.
        /// </summary>
        internal virtual void AddTabStops(List<GraphicControl> tabStops)
        {
            foreach (GraphicControl control in Controls)
            {
                if (control.TabStop)
                {
                    tabStops.Add(control);
                }
                control.AddTabStops(tabStops);
            }
        }

        /// <summary>
        /// Shifts the TabIndex of every descendant tab stop by increment, for example +10 turns 1,
        /// 2, 3 into 11, 12, 13. This control's own index is unchanged.
        /// </summary>
        internal void UpdateTabIndexes(int increment)
        {
            foreach (GraphicControl control in Controls)
            {
                if (control.TabStop)
                {
                    control.TabIndex = control.TabIndex + increment;
                }
                control.UpdateTabIndexes(increment);
            }
        }

        public virtual void CanvasChanged()
        {
            // Reads the field and not the Owner property, so nothing is signalled until the owner
            // has been resolved once.
            if (owner != null)
            {
                owner.CanvasChanged();
            }
        }

        /// <summary>
        /// Renders lazily into a bitmap cached until ReleaseImage. An empty size yields null, and
        /// PaintTo then draws nothing.
        /// </summary>
        public virtual Bitmap GetImage()
        {
            if (bitmap == null)
            {
                if (Bounds.Width > 0 && Bounds.Height > 0)
                {
                    // GDI+ cannot create a bitmap with a zero dimension, so an empty size is
                    // skipped and null is returned.
                    bitmap = new Bitmap(Bounds.Width, Bounds.Height);
                    Graphics g = Graphics.FromImage(bitmap);
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                    // Bounds is passed as the paint area, and Paint offsets the border by its
                    // location, so the border lands at the bitmap's origin.
                    Paint(new PaintArgs(g, Bounds));
                    g.Dispose();
                }
            }
            return bitmap;
        }

        public virtual void ReleaseImage()
        {
            // Each ancestor's image contains this one's pixels, so the whole chain up to the root
            // is cleared. The children's images are kept.
            if (bitmap != null)
            {
                bitmap.Dispose();
                bitmap = null;
            }
            if (Parent != null)
            {
                Parent.ReleaseImage();
            }
        }

        protected virtual Rectangle GetAreaBounds()
        {
            return Bounds;
        }

        /// <summary>
        /// Returns this node or the nearest ancestor that is T or derives from it, or null when no
        /// such node exists.
        /// </summary>
        internal T GetParent<T>() where T : GraphicControl
        {
            if (GetType() == typeof(T) || GetType().IsSubclassOf(typeof(T)))
                return (T)(object)this;
            if (Parent == null)
                return null;
            return Parent.GetParent<T>();

        }

        /// <summary>
        /// Invalidates this node, then recurses into visible children only, so hidden children keep
        /// their cached images. Each child's ReleaseImage walks up the ancestors again.
        /// </summary>
        public virtual void Refresh(bool childRefresh = true)
        {
            CanvasChanged();
			ReleaseImage();
			
            if (childRefresh)
            {
                foreach (GraphicControl child in controls)
                {
                    if (child.Visible)
                    {
                        child.Refresh(childRefresh);
                    }
                }
            }
        }

        /// <summary>
        /// The base passes the rectangle up unchanged, so at the root the display bounds equal the
        /// child bounds unless a subclass overrides this.
        /// </summary>
        protected virtual Rectangle GetDisplayBounds(Rectangle childBounds)
        {
            if (parent != null)
            {
                return parent.GetDisplayBounds(childBounds);
            }
            return childBounds;
        }

        /// <summary>
        /// Scales a 96-DPI size to the owner's DPI, for example 20 at 144 DPI gives 20 * 1.5 = 30.
        /// Without an owner, Utils.GetDPISize decides.
        /// </summary>
        public int GetDPISize(int source)
        {
            if (Owner != null)
            {
                if (Owner.DPI == 96)
                    return source;
                else
                    return (int)Math.Round(source * ((float)Owner.DPI / (float)96));
            }
            return Utils.GetDPISize(source);
        }

        protected virtual int GetIndex(GraphicControl control)
        {
            return Controls.IndexOf(control);
        }

        protected virtual string GetAutomationId()
        {
            int index = IndexOf;
            // For example, a control of class X at index 2 gets "X3", and a root gets just "X".
            return GetType().Name + (index >= 0 ? (index + 1).ToString() : string.Empty);
        }

        /// <summary>
        /// Scales all stored sizes by the factor, for example a default height of 24 at factor 1.25
        /// becomes 30. Bound children are sized by their parent's layout, so only unbound ones have
        /// their Bounds scaled here. Margin and interval are written to the fields so that no
        /// parent layout is triggered.
        /// </summary>
        protected virtual void DPIChanged(int dpi, float dpiFactor)
        {
            defaultWidth = (int)Math.Round(defaultWidth * dpiFactor);
            defaultHeight = (int)Math.Round(defaultHeight * dpiFactor);

            if (!Binding)
            {
                Bounds = new System.Drawing.Rectangle(
                    (int)Math.Round(bounds.Left * dpiFactor),
                    (int)Math.Round(bounds.Top * dpiFactor),
                    (int)Math.Round(bounds.Width * dpiFactor),
                    (int)Math.Round(bounds.Height * dpiFactor)
                );
            }

            margin = new Padding(
                (int)Math.Round(margin.Left * dpiFactor), 
                (int)Math.Round(margin.Top * dpiFactor), 
                (int)Math.Round(margin.Right * dpiFactor), 
                (int)Math.Round(margin.Bottom * dpiFactor)
            );

            interval = new Point(
                (int)Math.Round(interval.X * dpiFactor),
                (int)Math.Round(interval.Y * dpiFactor)
            );
        }


        /// <summary>
        /// Children are scaled before this node, so when this node's DPIChanged assigns Bounds and
        /// lays out again, the children already carry their scaled default sizes.
        /// </summary>
        internal void UpdateDPI(int dpi, float dpiFactor)
        {
            foreach (GraphicControl child in Controls)
            {
                child.UpdateDPI(dpi, dpiFactor);
            }

            DPIChanged(dpi, dpiFactor);
        }

        protected virtual void UpdateBounds()
        {
            if (controls.Count > 0)
            {
                // Lays out the visible, bound children one after another. For example, a row 200
                // wide with margin 5 on each side and interval X 4 holds children of widths 40,
                // stretch and 30. That gives intervalSize 8, freeArea 182, takenArea 70 and
                // availableArea 112. The children land at x 5, 49 (width 112) and 165, ending at
                // 195. Hidden or unbound children keep their old bounds.
                Rectangle areaBounds = GetAreaBounds();
                List<GraphicControl> visCtrls = Controls.Where(p => p.Visible && p.Binding).ToList();
                int stretchCount = visCtrls.Count(p => p.Stretching);
                if (direction == ControlDirection.LeftToRight)
                {
                    int intervalSize = visCtrls.Count > 1 && interval.X > 0 ? (visCtrls.Count - 1) * interval.X : 0;

                    int freeArea = areaBounds.Width - margin.Horizontal - intervalSize;
                    int takenArea = visCtrls.Sum(p => p.Stretching ? 0 : p.DefaultWidth); //стретчеры не должны влиять на занятое место при расчёте

                    int availableArea = freeArea - takenArea;
                    // Clamped so that when fixed children overflow, stretchers get zero size
                    // instead of a negative one.
                    if (availableArea < 0)
                        availableArea = 0;
                    int x = areaBounds.Left + margin.Left;
                    // Alignment applies only without stretchers, since otherwise the row already
                    // fills the width. Far puts the last child at the inner right edge. Center
                    // starts half the leftover width from the left edge.
                    if (stretchCount <= 0)
                    {
                        if (Alignment == ControlAlignment.Far)
                            x = areaBounds.Right - margin.Right - takenArea - intervalSize;
                        else if (Alignment == ControlAlignment.Center)
                            x = areaBounds.Left + (areaBounds.Width - margin.Horizontal - takenArea - intervalSize) / 2;
                    }
                    int y = areaBounds.Top + margin.Top;
                    foreach (GraphicControl child in visCtrls)
                    {
                        // A child with DefaultHeight 0 fills the inner height.
                        int h = child.DefaultHeight > 0 ? child.DefaultHeight : areaBounds.Height - margin.Vertical;
                        if (child.Stretching)
                        {
                            // Integer division leaves the remainder unused, for example 112 over 3
                            // stretchers gives 37 each and 1 pixel spare.
                            int width = availableArea / stretchCount;
                            child.Bounds = new Rectangle(x, y, width, h);
                            x += width + interval.X; //устанавливаем x для позиции следующего контрола
                        }
                        else //не стретчер
                        {
                            child.Bounds = new Rectangle(x, y, child.DefaultWidth, h);
                            x += child.DefaultWidth + interval.X; //устанавливаем x для позиции следующего контрола
                        }
                    }
                }
                else
                {
                    // Column layout: the same arithmetic on heights, always starting at the inner
                    // top and ignoring Alignment.
                    int intervalSize = visCtrls.Count > 1 && interval.Y > 0 ? (visCtrls.Count - 1) * interval.Y : 0;

                    int freeArea = areaBounds.Height - margin.Vertical - intervalSize;
                    int takenArea = visCtrls.Sum(p => p.Stretching ? 0 : p.DefaultHeight);

                    int availableArea = freeArea - takenArea;
                    if (availableArea < 0)
                        availableArea = 0;
                    int y = areaBounds.Top + margin.Top;
                    foreach (GraphicControl child in visCtrls)
                    {
                        int w = child.DefaultWidth > 0 ? child.DefaultWidth : areaBounds.Width - margin.Horizontal;
                        if (child.Stretching)
                        {
                            int height = availableArea / stretchCount;
                            child.Bounds = new Rectangle(areaBounds.Left + margin.Left, y, w, height);
                            y += height + interval.Y; //устанавливаем y для позиции следующего контрола
                        }
                        else //не стретчер
                        {
                            child.Bounds = new Rectangle(areaBounds.Left + margin.Left, y, w, child.DefaultHeight);
                            y += child.DefaultHeight + interval.Y; //устанавливаем y для позиции следующего контрола
                        }
                    }
                }
                CanvasChanged();
                visCtrls.Clear();

            }
            // The hit area follows the bounds even when there are no children to arrange.
            hotArea = bounds;
        }

        public virtual GraphicControl FindControl(Point mousePt)
        {
            GraphicControl result = null;
            // Returns the deepest visible control whose bounds contain the point. Children are
            // tried in list order and the first hit wins; otherwise this node answers if it is
            // visible.
            if (Bounds.Contains(mousePt))
            {
                foreach (GraphicControl child in controls)
                {
                    if (child.Visible)
                        result = child.FindControl(mousePt);
                    if (result != null)
                    {
                        break;
                    }
                }
                if (result == null && Visible)
                {
                    result = this;
                }
            }
            return result;
        }

        /// <summary>
        /// Like FindControl but tests HotArea. The descent stops at the first node whose exact
        /// runtime type equals searchType, and subclasses do not match.
        /// </summary>
        internal virtual GraphicControl FindHotArea(Point mousePt, Type searchType = null)
        {
            GraphicControl result = null;
            if (Visible)
            {
                if (HotArea.Contains(mousePt))
                {
                    if (GetType() == searchType)
                    {
                        result = this;
                    }
                    else
                    {
                        foreach (GraphicControl child in controls)
                        {
                            if (child.Visible)
                                result = child.FindHotArea(mousePt, searchType);
                            if (result != null)
                            {
                                break;
                            }
                        }
                    }
                    if (result == null && Visible)
                    {
                        result = this;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Tries children before this node, so the deepest match in post-order wins over its
        /// ancestors. Visibility is ignored.
        /// </summary>
        public virtual GraphicControl FindFar(Func<GraphicControl, bool> predicate)
        {
            GraphicControl result = null; 
            foreach (GraphicControl child in controls)
            {
                result = child.FindFar(predicate);
                if (result != null)
                {
                    break;
                }
            }
            if (result == null && predicate(this))
            {
                result = this;
            }
            return result;
        }

        /// <summary>
        /// Returns whether the rounded offset changed. For example, 10.3 plus 0.4 gives 10.7, which
        /// rounds to 11 instead of 10, so the result is true, while plus 0.1 gives false. The
        /// action runs after the offset is applied and before the owner repaints. Owner must be
        /// non-null.
        /// </summary>
        public bool VScroll(float value, Action action, bool barScrollEvent = false)
        {
            int oVal = (int)Math.Round(ScrollOffset.Y);
            barScrolling = barScrollEvent;
            ScrollOffset = new PointF(ScrollOffset.X, ScrollOffset.Y + value);
            if (action != null)
                action();
            Owner.CanvasChanged();
            barScrolling = false;
            return oVal != (int)Math.Round(ScrollOffset.Y);
        }

        public bool HScroll(float value, Action action, bool barScrollEvent = false)
        {
            int oVal = (int)Math.Round(ScrollOffset.X);
            barScrolling = barScrollEvent;
            ScrollOffset = new PointF(ScrollOffset.X + value, ScrollOffset.Y);
            if (action != null)
                action();
            Owner.CanvasChanged();
            barScrolling = false;
            return oVal != (int)Math.Round(ScrollOffset.X);
        }

        /// <summary>
        /// Empty in the base class; subclasses can override it.
        /// </summary>
        protected virtual void CheckScrollOffset()
        {
        }

        /// <summary>
        /// True when this node is selectable and is the owner's active control, or when any
        /// ancestor is active.
        /// </summary>
        internal virtual bool IsActive()
        {
            bool result = false;
            if (Selectable && Owner != null)
            {
                result = (Owner.ActiveControl == this);
            }
            if (!result && parent != null)
            {
                result = parent.IsActive();
            }
            return result;
        }


        internal void DrawFrame(Graphics gr, Color color)
        {
            DrawFrame(gr, Bounds, color);
        }

        internal void DrawFrame(Graphics gr, Rectangle rect, Color color)
        {
            Pen newPen = new Pen(color);
            // A one-pixel pen covers one pixel past Width and Height, so the sizes shrink by 1 to
            // keep the frame inside rect.
            gr.DrawRectangle(newPen, new Rectangle(rect.Left, rect.Top, rect.Width - 1, rect.Height - 1));
            newPen.Dispose();
        }

        internal virtual void DrawBackGround(Graphics gr)
        {
        }

        public void Draw(Graphics gr)
        {
            // Paints at the origin with this control's size, which suits a Graphics whose origin
            // is the control's top-left corner.
            var e = new PaintArgs(gr, new System.Drawing.Rectangle(Point.Empty, Bounds.Size));
            if (DrawAnimation != null)
            {
                DrawAnimation(e);
            }
            else
            {
                if (Visible)
                {
                    Paint(e);
                }
            }
        }

        internal virtual void Paint(PaintArgs e)
        {
            if (DrawAnimation != null)
            {
                DrawAnimation(e);

                return;
            }
            // Order matters: background, then children in list order, so later ones cover earlier
            // ones, then the border on top. A zero-size node paints no children.
            DrawBackGround(e.Graphics);
            if (controls.Count > 0)
            {
                if (!Bounds.Size.IsEmpty)
                {
                    foreach (GraphicControl child in controls)
                    {
                        if (child.Visible || child.DrawAnimation != null)
                        {
                            child.Paint(e);
                        }
                    }
                }
            }

            if (Sides != BorderSide.bsNone && BorderColor != Color.Empty)
            {
                var rect = Bounds;
                // The border is shifted by the paint area's location, so it is drawn relative to
                // the surface being painted.
                rect.Offset(-e.ClipBounds.Location.X, -e.ClipBounds.Location.Y);
                xlDatePicker.Painter.Instance.DrawFrame(e.Graphics, rect, BorderColor, this.sides);
            }
        }

        internal virtual void PaintTo(Graphics graphics, Rectangle rect)
        {
            Bitmap bmp = GetImage();

            // Draws the cached image at rect's top-left corner at its own size; rect's size is not
            // used for scaling.
            if (bmp != null)
                graphics.DrawImage(bmp, rect.Left, rect.Top);
        }

        protected internal virtual void DoActivate(bool activeState, GraphicControl nextControl)
        {
            // On activation every node in the subtree records nextControl; on deactivation the
            // call only recurses.
            if (activeState)
            {
                PrevControl = nextControl;
            }
            foreach (GraphicControl child in controls)
            {
                child.DoActivate(activeState, nextControl);
            }
        }

        protected internal virtual void DoMouseMove(System.Windows.Forms.MouseEventArgs e, bool focused = false)
        {
            // Focus, state and tooltip change only when focus moves to this control. The bubbled
            // call passes focused false, so ancestors never take focus from it. Owner must be
            // non-null when focused is true.
            if (focused && this != Owner.FocusedControl)
            {
                State = ControlState.isFocused;
                Owner.FocusedControl = this;
                Owner.SetToolTip(ToolTip);
            }
            bool handled = false;
            if (MouseMove != null)
            {
                HandledMouseEventArgs eMouseEventArgs = new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
                MouseMove(this, eMouseEventArgs);
                handled = eMouseEventArgs.Handled;
            }
            if (!handled && Parent != null)
            {
                Parent.DoMouseMove(e);
            }
        }

        protected internal virtual void DoMouseWheel(System.Windows.Forms.MouseEventArgs e, bool focused = false)
        {
            // Unlike DoMouseMove, focus and state are set again on every focused wheel event.
            if (focused)
            {
                Owner.FocusedControl = this;
                State = ControlState.isFocused;
            }
            bool handled = false;
            if (MouseWheel != null)
            {
                HandledMouseEventArgs eMouseEventArgs = new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
                MouseWheel(this, eMouseEventArgs);
                handled = eMouseEventArgs.Handled;
            }
            if (!handled && Parent != null)
            {
                Parent.DoMouseWheel(e);
            }
        }

        /// <summary>
        /// A press climbs to the nearest selectable node and makes it the owner's active control. A
        /// release is ignored.
        /// </summary>
        internal virtual void SetSelected(bool isPressed)
        {
            if (!isPressed)
                return;

            if (!Selectable && parent != null)
            {
                parent.SetSelected(isPressed);
                return;
            }

            if (Selectable)
                Owner.ActiveControl = this;
        }

        internal virtual void SetHighlighted(bool value)
        {
            highlighted = value;
        }

        protected internal virtual void DoMouseDown(System.Windows.Forms.MouseEventArgs e, bool focused = false)
        {
            if (focused)
            {
                Owner.FocusedControl = this;
                // Marks the press that DoMouseUp later needs before it raises Click.
                State = ControlState.isPressed;
            }
            bool handled = false;
            if (MouseDown != null)
            {
                HandledMouseEventArgs eMouseEventArgs = new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
                MouseDown(this, eMouseEventArgs);
                handled = eMouseEventArgs.Handled;
            }
            // Selection and bubbling happen only if no MouseDown handler set Handled.
            if (!handled)
            {
                if (focused)
                    SetSelected(true);
                if (Parent != null)
                {
                    Parent.DoMouseDown(e);
                }
            }
        }

        protected internal virtual void DoMouseDoubleClick(System.Windows.Forms.MouseEventArgs e, bool focused = false)
        {
            if (focused)
            {
                Owner.FocusedControl = this;
            }
            bool handled = false;
            if (MouseDoubleClick != null)
            {
                HandledMouseEventArgs eMouseEventArgs = new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
                MouseDoubleClick(this, eMouseEventArgs);
                handled = eMouseEventArgs.Handled;
            }
            if (!handled)
            {
                if (focused)
                    SetSelected(true);
                if (Parent != null)
                {
                    Parent.DoMouseDoubleClick(e);
                }
            }
        }

        protected internal virtual void DoMouseUp(System.Windows.Forms.MouseEventArgs e, bool focused = false)
        {
            HandledMouseEventArgs eMouseEventArgs = new HandledMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);

            // Releasing the left button raises Click only when this node's own state is still
            // isPressed. Click handlers run before MouseUp handlers and share the same args, so a
            // handled click also stops bubbling when no MouseUp handler resets Handled. After
            // bubbling, a focused control returns to isFocused.
            if (e.Button == MouseButtons.Left)
            {
                SetSelected(false);
            }
            if (State == ControlState.isPressed && e.Button == MouseButtons.Left)
            {
                DoMouseClick(eMouseEventArgs);
            }
            bool handled = eMouseEventArgs.Handled;
            if (MouseUp != null)
            {
                MouseUp(this, eMouseEventArgs);
                handled = eMouseEventArgs.Handled;
            }
            if (!handled)
            {
                if (Parent != null)
                {
                    Parent.DoMouseUp(e);
                }
            }
            if (focused)
                State = ControlState.isFocused;
        }

        protected internal virtual void DoMouseClick(HandledMouseEventArgs e)
        {
            // A disabled control drops the click without passing it on. Any Click subscriber marks
            // it handled and stops bubbling.
            if (Enabled)
            {
                if (Click != null)
                {
                    Click(this, e);
                    e.Handled = true;
                }
                if (!e.Handled && Parent != null)
                {
                    Parent.DoMouseClick(e);
                }
            }
        }

        protected internal virtual void DoDragOver(System.Windows.Forms.DragEventArgs e)
        {
            // A subscribed handler ends the routing whatever it does; otherwise the nearest
            // ancestor with a handler gets the event.
            if (DragOver != null)
            {
                DragOver(this, e);
            }
            else
            {
                if (Parent != null)
                {
                    Parent.DoDragOver(e);

                }
            }
        }

        protected internal virtual void DoDragDrop(System.Windows.Forms.DragEventArgs e)
        {
            if (DragDrop != null)
            {
                DragDrop(this, e);
            }
            else
            {
                if (Parent != null)
                {
                    Parent.DoDragDrop(e);
                }
            }
        }

        protected internal virtual void DoKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            bool handled = false;
            if (KeyDown != null)
            {
                KeyEventArgs eKeyEventArgs = new KeyEventArgs(e.KeyData);
                KeyDown(this, eKeyEventArgs);
                handled = eKeyEventArgs.Handled;
            }
            if (!handled)
            {
                // Space, Return or HotKey simulate a left-button press 2 pixels inside the
                // top-left corner between the owner's BeginUpdate and EndUpdate. The explicit
                // isPressed makes the matching key-up raise Click. Other unhandled keys go to the
                // parent.
                if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return || e.KeyData == HotKey)
                {
                    Owner.BeginUpdate();
                    HandledMouseEventArgs eMouseEventArgs = new HandledMouseEventArgs(MouseButtons.Left, 1, bounds.Left + 2, bounds.Top + 2, 0);
                    DoMouseDown(eMouseEventArgs);
                    State = ControlState.isPressed;
                    Owner.EndUpdate();
                }                
                else if (Parent != null)
                {
                    Parent.DoKeyDown(e);
                }
            }
        }

        protected internal virtual void DoKeyUp(System.Windows.Forms.KeyEventArgs e)
        {
            bool handled = false;
            if (KeyUp != null)
            {
                KeyEventArgs eKeyEventArgs = new KeyEventArgs(e.KeyData);
                KeyUp(this, eKeyEventArgs);
                handled = eKeyEventArgs.Handled;
            }
            if (!handled)
            {
                // The simulated release finds isPressed from the key-down and so raises Click; the
                // state then becomes isUp.
                if (e.KeyCode == Keys.Space || e.KeyCode == Keys.Return || e.KeyData == HotKey)
                {
                    Owner.BeginUpdate();
                    HandledMouseEventArgs eMouseEventArgs = new HandledMouseEventArgs(MouseButtons.Left, 1, bounds.Left + 2, bounds.Top + 2, 0);
                    DoMouseUp(eMouseEventArgs);
                    State = ControlState.isUp;
                    Owner.EndUpdate();
                }
                else if (Parent != null)
                {
                    Parent.DoKeyUp(e);
                }
            }
        }

        /// <summary>
        /// The base only forwards the change to every descendant.
        /// </summary>
        protected internal virtual void DoOwnerVisibleChanged(bool visible)
        {
            foreach (GraphicControl child in Controls)
            {
                child.DoOwnerVisibleChanged(visible);
            }
        }

        internal virtual LinkedElements<UIAutomationProvider> UIElements
        {
            get
            {
                // The list is a snapshot; it reflects child changes only after it is set to null,
                // which Navigate does for FirstChild and LastChild.
                if (uiElements == null)
                {
                    uiElements = new LinkedElements<UIAutomationProvider>();
                    foreach (GraphicControl control in controls)
                    {
                        if (control.Visible)
                        {
                            uiElements.AddLast(control.UIElement);
                        }
                    }
                }
                return uiElements;
            }
            set { uiElements = value; }
        }

        /// <summary>
        /// Measures against a screen device context, so no control Graphics is needed. It returns
        /// SizeF.Empty if the context cannot be obtained. This overload uses a layout box; the next
        /// one takes a maximum width.
        /// </summary>
        public static SizeF MeasureText(string text, Font font, SizeF layout, StringFormat sf)
        {
            SizeF result = SizeF.Empty;
            IntPtr hdc = WinAPI.GetDC(IntPtr.Zero);
            if (hdc != IntPtr.Zero)
            {
                Graphics tempGraphics = Graphics.FromHdc(hdc);
                result = tempGraphics.MeasureString(text, font, layout, sf);
                tempGraphics.Dispose();
                WinAPI.ReleaseDC(IntPtr.Zero, hdc);
            }
            return result;
        }

        public static SizeF MeasureText(string text, Font font, int width, StringFormat sf)
        {
            SizeF result = SizeF.Empty;
            IntPtr hdc = WinAPI.GetDC(IntPtr.Zero);
            if (hdc != IntPtr.Zero)
            {
                Graphics tempGraphics = Graphics.FromHdc(hdc);
                result = tempGraphics.MeasureString(text, font, width, sf);
                tempGraphics.Dispose();
                WinAPI.ReleaseDC(IntPtr.Zero, hdc);
            }
            return result;
        }

        object IUIAutomationControl.GetPropertyValue(int propId)
        {
            // Unsupported properties return null.
            switch (propId)
            {
                case TextPatternConsts.UIA_NamePropertyId:
                    return Caption;
                case TextPatternConsts.UIA_AutomationIdPropertyId:
                    return GetAutomationId();
                case TextPatternConsts.UIA_ControlTypePropertyId:
                    return ControlType;
                case TextPatternConsts.UIA_RuntimeIdPropertyId:
                    int index = IndexOf;
                    // The runtime id is a fixed leading value, the hash of the type name and the
                    // 1-based index, which is 0 for a root.
                    return new int[] { 42, GetType().Name.GetHashCode(), (index + 1) };
                case TextPatternConsts.UIA_IsControlElementPropertyId:
                case TextPatternConsts.UIA_IsContentElementPropertyId:
                    return true;
                default:
                    return null;
            }
        }

        UIAutomationProvider IUIAutomationControl.GetPatternProvider(int patternId)
        {
            return null;
        }

        public UIAutomationProvider Navigate(UIANavigateDirection direction)
        {
            // Child navigation rebuilds this node's list from its currently visible children.
            // Sibling navigation reads the parent's cached list. A root's parent is the owner's
            // own provider.
            switch (direction)
            {
                case UIANavigateDirection.UIA_NavigateDirection_FirstChild:
                    UIElements = null;
                    return UIElements.FirstValue;
                case UIANavigateDirection.UIA_NavigateDirection_LastChild:
                    UIElements = null;
                    return UIElements.LastValue;
                case UIANavigateDirection.UIA_NavigateDirection_NextSibling:
                    if (parent == null)
                        return null;
                    return parent.UIElements.NextValue;
                case UIANavigateDirection.UIA_NavigateDirection_PreviousSibling:
                    if (parent == null)
                        return null;
                    return parent.UIElements.PreviousValue;
                case UIANavigateDirection.UIA_NavigateDirection_Parent:
                    if (parent == null)
                        return owner.GetUIAutomationProvider();
                    return parent.UIElement;
                default:
                    return null;
            }
        }

        Rectangle IUIAutomationControl.GetScreenRect()
        {
            if (Owner == null) return Rectangle.Empty;
            // Owner client coordinates are turned into screen coordinates; the size is kept.
            return new Rectangle(Owner.ToScreen(bounds.Location), bounds.Size);
        }

        UIAutomationProvider IUIAutomationControl.GetFocus()
        {
            return null;
        }

        void IUIAutomationControl.SetFocus()
        {
        }

        UIAutomationProvider IUIAutomationControl.GetParent()
        {
            return null;
        }

        IntPtr IUIAutomationControl.GetControlHandle()
        {
            return IntPtr.Zero;
        }

        UIAutomationProvider IUIAutomationControl.GetElementFromPoint(int x, int y)
        {
            if (Owner != null)
            {
                // The screen point is converted to owner client coordinates, then hit-tested from
                // this node downward.
                GraphicControl control = FindControl(Owner.ToClient(new Point(x, y)));
                if (control == null)
                    return null;
                return control.UIElement;
            }
            return null;
        }

        int IUIAutomationControl.GetRuntimeId()
        {
            return 0;
        }

        /// <summary>
        /// Each output red, green and blue is the same weighted sum 0.299R + 0.587G + 0.114B, and
        /// alpha passes unchanged, so colours become grey. The weights sum to 1, so white stays
        /// white.
        /// </summary>
        protected static System.Drawing.Imaging.ColorMatrix wbMatrix = new System.Drawing.Imaging.ColorMatrix(new float[][]{
            new float[]{0.299f, 0.299f, 0.299f, 0, 0},
            new float[]{0.587f, 0.587f, 0.587f, 0, 0},
            new float[]{0.114f, 0.114f, 0.114f, 0, 0},
            new float[] {    0,     0,     0, 1, 0},
            new float[] {    0,     0,     0, 0, 1}
        });
    };
}
