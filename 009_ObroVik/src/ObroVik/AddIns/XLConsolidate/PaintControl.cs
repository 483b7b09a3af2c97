/*
 * Draws lightweight checkbox-style widgets straight onto a host control's surface, without child
 * windows of their own. PaintControl subscribes to the owner's mouse events in its constructor and
 * turns them into an up, focused or pressed state. It raises ControlUpdated whenever visibility,
 * enabling or state changes, so the host knows to repaint. PaintCheckbox picks its size and sprite
 * in InitImage and changes its check state when the mouse is released inside it. Its Paint copies
 * tiles from one sprite strip, chosen by state and screen DPI. Nothing is drawn until the host
 * calls Paint with its Graphics.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObroVik.AddIns.XLConsolidate
{
    /// <summary>
    /// Base widget that keeps the hit area, the enabled and visible flags and the mouse state, and
    /// leaves the drawing to subclasses.
    /// </summary>
    internal class PaintControl
    {
        /// <summary>
        /// Area in the owner's client coordinates, tested against mouse locations; subclasses set
        /// it in InitImage.
        /// </summary>
        protected Rectangle bounds = Rectangle.Empty;
        protected Image drawImage;

        private EventHandler FControlUpdated;
        /// <summary>
        /// Starts false, so a new control ignores the mouse and paints nothing until Visible is set
        /// to true.
        /// </summary>
        private bool FVisible;
        private bool FEnabled = true;
        private ControlState FState = ControlState.isUp;

        public event EventHandler ControlUpdated
        {
            // Lock-free subscription: combine with the current list and publish only if no other
            // thread changed the field in the meantime.
            add
            {
                EventHandler evt = FControlUpdated;
                EventHandler deleg;
                do
                {
                    deleg = evt;
                    EventHandler comb = (EventHandler)Delegate.Combine(deleg, value);
                    // CompareExchange stores comb only while the field still holds deleg;
                    // otherwise the loop retries with the value just read, so concurrent
                    // subscribers are not lost.
                    evt = System.Threading.Interlocked.CompareExchange(ref FControlUpdated, comb, deleg);
                } while (evt != deleg);
            }
            // Same retry loop as add, with Delegate.Remove in place of Combine.
            remove
            {
                EventHandler evt = FControlUpdated;
                EventHandler deleg;
                do
                {
                    deleg = evt;
                    EventHandler rem = (EventHandler)Delegate.Remove(deleg, value);
                    evt = System.Threading.Interlocked.CompareExchange(ref FControlUpdated, rem, deleg);
                } while (evt != deleg);
            }

        }

        /// <summary>
        /// Setting the bounds raises no update, so the caller must repaint.
        /// </summary>
        internal Rectangle Bounds
        {
            get
            {
                return bounds;
            }
            set
            {
                bounds = value;
            }
        }

        internal bool Visible
        {
            get
            {
                return FVisible;
            }
            set
            {
                // Listeners are notified only on a real change.
                if (FVisible != value)
                {
                    FVisible = value;
                    if (FControlUpdated != null) FControlUpdated(this, null);
                }
            }
        }
        internal bool Enabled
        {
            get
            {
                return FEnabled;
            }
            set
            {
                if (FEnabled != value)
                {
                    FEnabled = value;
                    // Changing Enabled resets the state to isUp, so a control disabled while
                    // hovered or pressed does not keep that look.
                    FState = ControlState.isUp;
                    if (FControlUpdated != null) FControlUpdated(this, null);
                }
            }
        }
        protected ControlState State
        {
            get
            {
                return FState;
            }
            set
            {
                if (FState != value)
                {
                    // While disabled, any requested state is replaced by isUp, so hover and press
                    // have no effect; the update still fires because the test compares against the
                    // requested value.
                    FState = Enabled ? value : ControlState.isUp;
                    if (FControlUpdated != null) FControlUpdated(this, null);
                }
            }
        }

        public PaintControl(Control owner)
        {
            // InitImage is virtual and runs here, so a subclass override runs before the subclass
            // constructor body and can rely only on field initializers.
            InitImage();
            if (owner != null)
            {
                // MouseDown goes to a private handler; the other three handlers are virtual, so
                // subclasses can extend them.
                owner.MouseDown += new MouseEventHandler(owner_MouseDown);
                owner.MouseUp += new MouseEventHandler(OnMouseUp);
                owner.MouseMove += new MouseEventHandler(OnMouseMove);
                owner.MouseLeave += new EventHandler(OnMouseLeave);
            }
        }

        protected virtual void InitImage()
        {
            return;
        }

        /// <summary>
        /// Lets subclasses raise ControlUpdated, whose backing delegate is private.
        /// </summary>
        protected void DoControlUpdated()
        {
            if (FControlUpdated != null) FControlUpdated(this, null);
        }

        protected virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
            // A pressed control ignores moves, so the press persists even when the cursor drags
            // outside, until mouse up or leave.
            if ((Enabled) && (Visible) && (State != ControlState.isPressed))
            {
                if (bounds.Contains(e.Location))
                {
                    State = ControlState.isFocused;
                }
                else
                {
                    State = ControlState.isUp;
                }
            }
        }

        protected virtual void OnMouseLeave(object sender, EventArgs e)
        {
            // Leaving the owner clears both hover and press.
            State = ControlState.isUp;
        }

        protected virtual void OnMouseUp(object sender, MouseEventArgs e)
        {
            // A release anywhere on the owner ends a press; subclasses act on the release before
            // calling this.
            State = ControlState.isUp;
        }


        void owner_MouseDown(object sender, MouseEventArgs e)
        {
            // A press starts only inside the bounds of an enabled, visible control.
            if ((Enabled) && (Visible) && (bounds.Contains(e.Location)))
            {
                State = ControlState.isPressed;
            }
        }

        public virtual void Paint(Graphics dc)
        {

        }
    }

    /// <summary>
    /// Checkbox with three states, drawn from the DPIImages.exCheckbox sprite strip.
    /// </summary>
    internal class PaintCheckbox : PaintControl
    {
        internal PaintCheckbox(Control owner) : base (owner)
        {}
        private Action<CheckState> FCheckedChanged;
        public event Action<CheckState> CheckedChanged
        {
            add
            {
                var evt = FCheckedChanged;
                Action<CheckState> deleg;
                do
                {
                    deleg = evt;
                    var comb = (Action<CheckState>)Delegate.Combine(deleg, value);
                    evt = System.Threading.Interlocked.CompareExchange(ref FCheckedChanged, comb, deleg);
                } while (evt != deleg);
            }
            remove
            {
                var evt = FCheckedChanged;
                Action<CheckState> deleg;
                do
                {
                    deleg = evt;
                    Action<CheckState> rem = (Action<CheckState>)Delegate.Remove(deleg, value);
                    evt = System.Threading.Interlocked.CompareExchange(ref FCheckedChanged, rem, deleg);
                } while (evt != deleg);
            }
        }
        /// <summary>
        /// Starts Indeterminate; a click can leave this state but never return to it.
        /// </summary>
        CheckState FChecked = CheckState.Indeterminate;
        internal CheckState Checked
        {
            get
            {
                return FChecked;
            }
            set
            {
                if (FChecked != value)
                {
                    // Repaint is requested first, then CheckedChanged listeners receive the new
                    // value.
                    FChecked = value;
                    DoControlUpdated();
                    DoCheckedChanged();
                }
            }
        }
        private void DoCheckedChanged()
        {
            if (FCheckedChanged != null)
                FCheckedChanged(FChecked);
        }

        /// <summary>
        /// Sets the state without comparing it and without raising CheckedChanged, for syncing from
        /// code; it still requests a repaint.
        /// </summary>
        internal void SetCheckState(CheckState state)
        {
            FChecked = state;
            DoControlUpdated();
        }

        /// <summary>
        /// Bounds are sized to match one sprite tile per DPI band, so tiles are copied without
        /// scaling: 26, 20, 17 or 13 pixels square.
        /// </summary>
        protected override void InitImage()
        {
            drawImage = ObroVik.AddIns.Common.DPIImages.exCheckbox;
            if (Common.DPIUtils.DPI >= 192)
            { bounds = new Rectangle(0, 0, 26, 26); }
            else if (Common.DPIUtils.DPI >= 144)
            { bounds = new Rectangle(0, 0, 20, 20); }
            else if (Common.DPIUtils.DPI >= 120)
            { bounds = new Rectangle(0, 0, 17, 17); }
            else
            { bounds = new Rectangle(0, 0, 13, 13); }
        }

        /// <summary>
        /// A release inside the box advances the state: Indeterminate and Unchecked both go to
        /// Checked, and Checked goes to Unchecked.
        /// </summary>
        protected override void OnMouseUp(object sender, MouseEventArgs e)
        {
            if ((Enabled) && (Visible) && (bounds.Contains(e.Location)))
            {
                switch (FChecked)
                {
                    case CheckState.Indeterminate:
                        Checked = CheckState.Checked;
                        break;
                    case CheckState.Checked:
                        Checked = CheckState.Unchecked;
                        break;
                    case CheckState.Unchecked:
                        Checked = CheckState.Checked;
                        break;
                }
            }
            // Runs after the toggle so the pressed look is cleared as well.
            base.OnMouseUp(sender, e);
        }

        public override void Paint(Graphics dc)
        {
            // Hidden controls draw nothing.
            if (!Visible) return;
            System.Drawing.Imaging.ImageAttributes imageAtt = new System.Drawing.Imaging.ImageAttributes();
            if (!Enabled)
            {
                System.Drawing.Imaging.ColorMatrix grayMatrix = new System.Drawing.Imaging.ColorMatrix();
                // Matrix33 scales alpha, so at 0.5 a disabled box is drawn half transparent.
                grayMatrix.Matrix33 = 0.5f;
                imageAtt.SetColorMatrix(grayMatrix, System.Drawing.Imaging.ColorMatrixFlag.Default,
                    System.Drawing.Imaging.ColorAdjustType.Bitmap);
            }
            // Tiles sit left to right in the strip (up, focused, pressed, check mark), each
            // starting one pixel from the top with one-pixel gaps. Below 120 DPI, for example,
            // focused copies x 15..28 and y 1..14, a 13x13 tile, into the 13x13 bounds.
            Rectangle rct = Rectangle.Empty;
            switch (State)
            {
                case ControlState.isUp:
                    if (Common.DPIUtils.DPI >= 192)
                    { rct = Rectangle.FromLTRB(1, 1, 27, 27); }
                    else if (Common.DPIUtils.DPI >= 144)
                    { rct = Rectangle.FromLTRB(1, 1, 21, 21); }
                    else if (Common.DPIUtils.DPI >= 120)
                    { rct = Rectangle.FromLTRB(1, 1, 18, 18); }
                    else
                    { rct = Rectangle.FromLTRB(1, 1, 14, 14); }
                    break;
                case ControlState.isFocused:

                    if (Common.DPIUtils.DPI >= 192)
                    { rct = Rectangle.FromLTRB(28, 1, 54, 27); }
                    else if (Common.DPIUtils.DPI >= 144)
                    { rct = Rectangle.FromLTRB(22, 1, 42, 21); }
                    else if (Common.DPIUtils.DPI >= 120)
                    { rct = Rectangle.FromLTRB(19, 1, 36, 18); }
                    else
                    { rct = Rectangle.FromLTRB(15, 1, 28, 14); }
                    break;
                case ControlState.isPressed:
                    if (Common.DPIUtils.DPI >= 192)
                    { rct = Rectangle.FromLTRB(55, 1, 81, 27); }
                    else if (Common.DPIUtils.DPI >= 144)
                    { rct = Rectangle.FromLTRB(43, 1, 63, 21); }
                    else if (Common.DPIUtils.DPI >= 120)
                    { rct = Rectangle.FromLTRB(37, 1, 54, 18); }
                    else
                    { rct = Rectangle.FromLTRB(29, 1, 42, 14); }
                    break;
            }
            // The frame tile for the current mouse state is drawn first; the check mark is layered
            // over it.
            dc.DrawImage(drawImage, bounds, rct.Left, rct.Top, rct.Width, rct.Height, GraphicsUnit.Pixel, imageAtt);

            // Checked overlays the check-mark tile; Unchecked shows the frame alone.
            if (FChecked != CheckState.Indeterminate)
            {
                if (FChecked == CheckState.Checked)
                {
                    if (Common.DPIUtils.DPI >= 192)
                    { rct = Rectangle.FromLTRB(82, 1, 108, 27); }
                    else if (Common.DPIUtils.DPI >= 144)
                    { rct = Rectangle.FromLTRB(64, 1, 84, 21); }
                    else if (Common.DPIUtils.DPI >= 120)
                    { rct = Rectangle.FromLTRB(55, 1, 72, 18); }
                    else
                    { rct = Rectangle.FromLTRB(43, 1, 56, 14); }
                    dc.DrawImage(drawImage, bounds, rct.Left, rct.Top, rct.Width, rct.Height, GraphicsUnit.Pixel, imageAtt);
                }
            }
            else
            {
                // Indeterminate draws a filled gray square instead of a tile.
                Color clr = System.Drawing.Color.FromArgb(112, 112, 112);
                Rectangle rct1 = bounds;
                int dpiSize = Utils.GetDPISize(3);
                // A negative inflate shrinks each side, so the square loses twice this size per
                // dimension; if GetDPISize(3) returned 3, a 13x13 box would leave 7x7.
                rct1.Inflate(-dpiSize, -dpiSize);
                SolidBrush br = new SolidBrush(clr);
                dc.FillRectangle(br, rct1);
                br.Dispose();
            }

        }
    }
}
