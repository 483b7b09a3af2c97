/*
 * Acts as the root element that sits over a WinForms control and routes that control's input
 * events to child graphic elements. Mouse input goes to the element found at the pointer position,
 * keyboard input goes to the owner's ActiveControl, and drag events are hit-tested at
 * Owner.MousePos. Most handlers wrap their dispatch between Owner.BeginUpdate and Owner.EndUpdate.
 * Dispose removes the same handlers that the constructor adds.
 */
namespace ObroVik.AddIns.xlDatePicker {
  [System.Runtime.InteropServices.ComVisible(false)]
  public class GraphicLayout : GraphicControl {
    System.Windows.Forms.Control winControl;
    public GraphicLayout(IGraphicControl AOwner) : base(AOwner) {
      // Takes the host control from the owner and subscribes to its mouse, drag, keyboard and
      // visibility events.
      this.winControl = Owner.GetControl();
      if (this.winControl != null) {
        this.winControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
        this.winControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
        this.winControl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
        this.winControl.MouseLeave += new System.EventHandler(this.OnMouseLeave);
        this.winControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OnMouseWheel);
        this.winControl.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
        this.winControl.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
        this.winControl.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
        this.winControl.DragLeave += new System.EventHandler(this.OnDragLeave);
        this.winControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
        this.winControl.KeyUp += new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
        this.winControl.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
        this.winControl.VisibleChanged += new System.EventHandler(this.OnVisibleChanged);
      }
      // The default size is the host's client size at construction time.
      this.defaultWidth = this.winControl.ClientSize.Width;
      this.defaultHeight = this.winControl.ClientSize.Height;
    }
    public override void Dispose() {
      base.Dispose();
      if (this.winControl != null) {
        this.winControl.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
        this.winControl.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
        this.winControl.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
        this.winControl.MouseLeave -= new System.EventHandler(this.OnMouseLeave);
        this.winControl.MouseWheel -= new System.Windows.Forms.MouseEventHandler(this.OnMouseWheel);
        this.winControl.MouseDoubleClick -= new System.Windows.Forms.MouseEventHandler(this.OnMouseDoubleClick);
        this.winControl.DragOver -= new System.Windows.Forms.DragEventHandler(this.OnDragOver);
        this.winControl.DragDrop -= new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
        this.winControl.DragLeave -= new System.EventHandler(this.OnDragLeave);
        this.winControl.KeyDown -= new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
        this.winControl.KeyUp -= new System.Windows.Forms.KeyEventHandler(this.OnKeyUp);
        this.winControl.PreviewKeyDown -= new System.Windows.Forms.PreviewKeyDownEventHandler(this.OnPreviewKeyDown);
        this.winControl.VisibleChanged -= new System.EventHandler(this.OnVisibleChanged);
      }
    }
    /// <summary>
    /// Adds the layout's own position to a child's bounds before passing them to the base
    /// calculation, so child coordinates are taken as relative to this layout.
    /// </summary>
    protected override System.Drawing.Rectangle GetDisplayBounds(System.Drawing.Rectangle childBounds) {
      childBounds.X = childBounds.X + Bounds.X;
      childBounds.Y = childBounds.Y + Bounds.Y;
      return base.GetDisplayBounds(childBounds);
    }

    /// <summary>
    /// The wheel uses FindControl, while the click handlers use FindHotArea.
    /// </summary>
    private void OnMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e) {
      Owner.BeginUpdate();
      var control = FindControl(e.Location);
      if (control != null)
        control.DoMouseWheel(e, true);
      Owner.EndUpdate();
    }

    private void OnMouseLeave(object sender, System.EventArgs e) {
      Owner.BeginUpdate();
      // Leaving the host clears the element under the pointer.
      Owner.FocusedControl = null;
      Owner.EndUpdate();
  }

    private void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
      Owner.BeginUpdate();
      var control = FindHotArea(e.Location, null);
      if (control != null)
        control.DoMouseUp(e, true);
      Owner.EndUpdate();
    }
    /// <summary>
    /// While the left button is held, moves keep going to the current FocusedControl, which keeps a
    /// drag with the element where it began. Otherwise the element under the pointer receives the
    /// move. If nothing receives it, FocusedControl is cleared.
    /// </summary>
    private void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
      Owner.BeginUpdate();
      bool needsClear = true;
      GraphicControl control = Owner.FocusedControl;
      if (e.Button != System.Windows.Forms.MouseButtons.Left)
        control = FindHotArea(e.Location, null);
      if (control != null) {
        control.DoMouseMove(e, true);
        needsClear = false;
      }
      if (needsClear)
        Owner.FocusedControl = null;
      Owner.EndUpdate();
    }

    private void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
      Owner.BeginUpdate();
      var control = FindHotArea(e.Location, null);
      if (control != null)
        control.DoMouseDown(e, true);
      Owner.EndUpdate();
    }
    private void OnMouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e) {
      Owner.BeginUpdate();
      var control = FindHotArea(e.Location, null);
      if (control != null)
        control.DoMouseDoubleClick(e, true);
      Owner.EndUpdate();
    }
    /// <summary>
    /// Hit-tests at Owner.MousePos rather than the event's coordinates. The drop receiver is
    /// cleared after the update block closes.
    /// </summary>
    private void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
      Owner.BeginUpdate();
      var control = FindControl(Owner.MousePos);
      if (control != null)
        control.DoDragDrop(e);
      Owner.EndUpdate();
      Owner.DropReceiver = null;
    }

    private void OnDragOver(object sender, System.Windows.Forms.DragEventArgs e) {
      Owner.BeginUpdate();
      // The effect is reset first, so a drop is refused unless some element sets it again.
      e.Effect = System.Windows.Forms.DragDropEffects.None;
      var control = FindControl(Owner.MousePos);
      if (control != null)
        control.DoDragOver(e);
      Owner.EndUpdate();
    }

    private void OnDragLeave(object sender, System.EventArgs e) {
      Owner.DropReceiver = null;
    }

    /// <summary>
    /// Arrow keys are sent on to OnKeyDown as a KeyEventArgs built from the same key data, so the
    /// active element receives them as key presses.
    /// </summary>
    private void OnPreviewKeyDown(object sender, System.Windows.Forms.PreviewKeyDownEventArgs e) {
      if (e.KeyCode == System.Windows.Forms.Keys.Up ||
        e.KeyCode == System.Windows.Forms.Keys.Down ||
        e.KeyCode == System.Windows.Forms.Keys.Left ||
        e.KeyCode == System.Windows.Forms.Keys.Right) {
        System.Windows.Forms.KeyEventArgs ev = new System.Windows.Forms.KeyEventArgs(e.KeyData);
        OnKeyDown(this, ev);
      }
    }
    /// <summary>
    /// Keys go only to the owner's ActiveControl. With no active control the key is ignored.
    /// </summary>
    private void OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
      Owner.BeginUpdate();
      var ctrl = Owner.ActiveControl;
      if (ctrl != null)
        ctrl.DoKeyDown(e);
      Owner.EndUpdate();
    }
    private void OnKeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
      Owner.BeginUpdate();
      var ctrl = Owner.ActiveControl;
      if (ctrl != null)
        ctrl.DoKeyUp(e);
      Owner.EndUpdate();
    }
    /// <summary>
    /// Passes the host's new visibility on to the element tree.
    /// </summary>
    private void OnVisibleChanged(object sender, System.EventArgs e) {
      var control = sender as System.Windows.Forms.Control;
      if (control != null)
        DoOwnerVisibleChanged(control.Visible);
    }
  }
}
