/*
 * Draws a checkbox that has no window of its own onto an owning control, taking every frame from
 * one sprite image. The constructor sizes Bounds by screen DPI and hooks the owner's mouse events.
 * Those handlers move State between up, focused and pressed, and flip Checked when the button is
 * released inside Bounds. Each change that alters the look raises ControlUpdated, and a change of
 * Checked also raises CheckedChanged with the new value. The owner places Bounds and calls Paint
 * with its Graphics, and Paint draws only what the fields hold.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using ObroVik.AddIns.Common;
using ObroVik.AddIns.Common.XL;

namespace ObroVik.AddIns.XLMergeTables {
    class PaintCheckBox {
        #region Fields
        /// <summary>
        /// Holds owner client coordinates, because the owner's mouse locations are tested against
        /// it. The constructor replaces this default with a DPI-sized square at the origin.
        /// </summary>
        private Rectangle bounds = Rectangle.Empty;
        /// <summary>
        /// Sprite holding the up, focused, pressed and check-mark frames side by side; Paint picks
        /// one by state and DPI.
        /// </summary>
        private Image drawImage;
        private bool enabled = true;
        private EventHandler controlUpdated;
        private Action<bool> checkedChanged;
        private bool checkState;
        private bool visible;
        /// <summary>
        /// Visual state that Paint uses to choose a frame; it is kept at isUp whenever the box is
        /// disabled.
        /// </summary>
        private ControlState state;
        #endregion //Fields

        #region Events
        public event EventHandler ControlUpdated {
            // Lock-free add: it combines the handler into the current list and swaps the result in
            // only if no other thread changed the field meanwhile. Otherwise it retries, so
            // concurrent subscriptions are not lost.
            add {
                EventHandler prevHandler;
                EventHandler currHandler = this.controlUpdated;
                do {
                    prevHandler = currHandler;
                    EventHandler newHandler = (EventHandler)Delegate.Combine(prevHandler, value);
                    currHandler = System.Threading.Interlocked.CompareExchange(ref this.controlUpdated,
                        newHandler, prevHandler);
                }
                while(currHandler != prevHandler);
            }
            // Same compare-and-swap retry loop as add, using Delegate.Remove instead.
            remove {
                EventHandler prevHandler;
                EventHandler currHandler = this.controlUpdated;
                do {
                    prevHandler = currHandler;
                    EventHandler newHandler = (EventHandler)Delegate.Remove(prevHandler, value);
                    currHandler = System.Threading.Interlocked.CompareExchange(ref this.controlUpdated,
                        newHandler, prevHandler);
                }
                while(currHandler != prevHandler);
            }
        }
        public event Action<bool> CheckedChanged {
            // Uses the same retrying compare-and-swap pattern as ControlUpdated.
            add {
                Action<bool> prevHandler;
                Action<bool> currHandler = this.checkedChanged;
                do {
                    prevHandler = currHandler;
                    Action<bool> newHandler = (Action<bool>)Delegate.Combine(prevHandler, value);
                    currHandler = System.Threading.Interlocked.CompareExchange(ref this.checkedChanged,
                        newHandler, prevHandler);
                }
                while(currHandler != prevHandler);
            }
            remove {
                Action<bool> prevHandler;
                Action<bool> currHandler = this.checkedChanged;
                do {
                    prevHandler = currHandler;
                    Action<bool> newHandler = (Action<bool>)Delegate.Remove(prevHandler, value);
                    currHandler = System.Threading.Interlocked.CompareExchange(ref this.checkedChanged,
                        newHandler, prevHandler);
                }
                while(currHandler != prevHandler);
            }
        }
        #endregion //Events

        #region Properties
        internal Rectangle Bounds {
            get {
                return this.bounds;
            }
            set {
                this.bounds = value;
            }
        }
        internal bool Checked {
            get {
                return checkState;
            }
            // Both events fire only when the value actually changes, and ControlUpdated is raised
            // before CheckedChanged.
            set {
                if(this.checkState != value) {
                    this.checkState = value;
                    if(controlUpdated != null) {
                        controlUpdated(this, null);
                    }
                    if(checkedChanged != null) {
                        checkedChanged(checkState);
                    }
                }
            }
        }
        internal bool Visible {
            get {
                return this.visible;
            }
            set {
                if(this.visible != value) {
                    this.visible = value;
                    if(controlUpdated != null) {
                        controlUpdated(this, null);
                    }
                }
            }
        }
        internal bool Enabled {
            get {
                return this.enabled;
            }
            set {
                if(this.enabled != value) {
                    this.enabled = value;
                    // Enabling or disabling drops any hover or pressed look, so a box disabled
                    // mid-press is not drawn pressed.
                    this.state = ControlState.isUp;
                    if(controlUpdated != null) {
                        controlUpdated(this, null);
                    }
                }
            }
        }

        protected ControlState State {
            get {
                return this.state;
            }
            set {
                if(this.state != value) {
                    // A disabled box is forced to isUp. ControlUpdated is still raised whenever
                    // the requested value differs from the stored one, even if the stored value
                    // ends up the same.
                    this.state = Enabled ? value : ControlState.isUp;
                    if(this.controlUpdated != null) {
                        this.controlUpdated(this, null);
                    }
                }
            }
        }
        #endregion //Properties

        /// <summary>
        /// Unlike Checked, this skips the change test and never raises CheckedChanged. Only
        /// ControlUpdated fires, even when the value is unchanged.
        /// </summary>
        internal void SetCheckState(bool state) {
            this.checkState = state;
            if(controlUpdated != null) {
                controlUpdated(this, null);
            }
        }

        #region Constructors
        /// <summary>
        /// Fill bounds and initialize events  of mouse
        /// </summary>
        public PaintCheckBox(Control owner) {
            this.drawImage = DPIImages.exCheckbox;
            // Side length follows DPI: 192 and up gives 26 px, 144 and up 20, 120 and up 17,
            // anything lower 13. Paint uses the same thresholds, so source and target frames match
            // one to one.
            if(DPIUtils.DPI >= 192f) {                
                bounds = new Rectangle(0, 0, 26, 26);
            }
            else if(DPIUtils.DPI >= 144f) {                
                bounds = new Rectangle(0, 0, 20, 20);
            }
            else if(DPIUtils.DPI >= 120f) {                
                bounds = new Rectangle(0, 0, 17, 17);
            }
            else {                
                bounds = new Rectangle(0, 0, 13, 13);
            }
            // With a null owner no handlers are attached and the box never reacts to the mouse,
            // though Checked can still be set in code.
            if(owner != null) {
                owner.MouseDown += owner_MouseDown;
                owner.MouseUp += owner_MouseUp;
                owner.MouseMove += owner_MouseMove;
                owner.MouseLeave += owner_MouseLeave;
            }
        }
        #endregion //Constructors

        #region Methods
        #region OwnerEvents
        void owner_MouseMove(object sender, MouseEventArgs e) {
            // This is skipped while pressed, so moving the mouse out of the box during a press
            // keeps the pressed frame until release.
            if(this.Enabled && Visible && this.State != ControlState.isPressed) {
                if(this.bounds.Contains(e.Location)) {
                    this.State = ControlState.isFocused;
                }
                else {
                    this.State = ControlState.isUp;
                }
            }
        }
        void owner_MouseLeave(object sender, EventArgs e) {
            this.State = ControlState.isUp;
        }
        /// <summary>
        /// Toggling depends only on where the button is released, not on where the press began;
        /// State returns to isUp in every case.
        /// </summary>
        void owner_MouseUp(object sender, MouseEventArgs e) {
            if(this.Enabled && Visible && this.bounds.Contains(e.Location)) {
                Checked = !Checked;
            }
            this.State = ControlState.isUp;
        }
        void owner_MouseDown(object sender, MouseEventArgs e) {
            if(this.Enabled && Visible && this.bounds.Contains(e.Location)) {
                this.State = ControlState.isPressed;
            }
        }

        #endregion OwnerEvents

        public void Paint(Graphics dc) {
            if(!Visible) {
                return;
            }
            // Disabled drawing keeps the colors but sets the alpha scale to 0.5, so the box and
            // the check mark appear half transparent.
            ImageAttributes imgAttrDrawImage = new ImageAttributes();
            if(!Enabled) {
                ColorMatrix cm = new ColorMatrix();
                cm.Matrix33 = 0.5f;
                imgAttrDrawImage.SetColorMatrix(cm, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            }
            Rectangle srcRect = Rectangle.Empty;
            // Frames sit in a row starting at x = 1, y = 1, each as wide as Bounds and one pixel
            // apart. Below 120 DPI the up frame spans x 1 to 14 (13 px), focused 15 to 28, pressed
            // 29 to 42, and the check mark 43 to 56.
            switch(state) {
                case ControlState.isUp:
                    if(DPIUtils.DPI >= 192f) {
                        srcRect = Rectangle.FromLTRB(1, 1, 27, 27);                        
                    }
                    else if(DPIUtils.DPI >= 144f) {
                        srcRect = Rectangle.FromLTRB(1, 1, 21, 21);
                    }
                    else if(DPIUtils.DPI >= 120f) {
                        srcRect = Rectangle.FromLTRB(1, 1, 18, 18);
                    }
                    else {                        
                        srcRect = Rectangle.FromLTRB(1, 1, 14, 14);
                    }
                    break;
                case ControlState.isFocused:
                    if(DPIUtils.DPI >= 192f) {
                        srcRect = Rectangle.FromLTRB(28, 1, 54, 27);                        
                    }
                    else if(DPIUtils.DPI >= 144f) {
                        srcRect = Rectangle.FromLTRB(22, 1, 42, 21);
                    }
                    else if(DPIUtils.DPI >= 120f) {
                        srcRect = Rectangle.FromLTRB(19, 1, 36, 18);
                    }
                    else {                        
                        srcRect = Rectangle.FromLTRB(15, 1, 28, 14);
                    }
                    break;
                case ControlState.isPressed:
                    if(DPIUtils.DPI >= 192f) {
                        srcRect = Rectangle.FromLTRB(55, 1, 81, 27);                        
                    }
                    else if(DPIUtils.DPI >= 144f) {
                        srcRect = Rectangle.FromLTRB(43, 1, 63, 21);
                    }
                    else if(DPIUtils.DPI >= 120f) {
                        srcRect = Rectangle.FromLTRB(37, 1, 54, 18);
                    }
                    else {                        
                        srcRect = Rectangle.FromLTRB(29, 1, 42, 14);
                    }
                    break;
            }
            // The frame is scaled into Bounds; both share the DPI size, so this is a one-to-one
            // copy.
            dc.DrawImage(this.drawImage, this.bounds, srcRect.Left, srcRect.Top, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, imgAttrDrawImage);
            // The check mark is a second frame drawn over the box frame with the same image
            // attributes, so it is dimmed too when disabled.
            if(checkState) {
                if(DPIUtils.DPI >= 192f) {
                    srcRect = Rectangle.FromLTRB(82, 1, 108, 27);                    
                }
                else if(DPIUtils.DPI >= 144f) {
                    srcRect = Rectangle.FromLTRB(64, 1, 84, 21);
                }
                else if(DPIUtils.DPI >= 120f) {
                    srcRect = Rectangle.FromLTRB(55, 1, 72, 18);
                }
                else {                    
                    srcRect = Rectangle.FromLTRB(43, 1, 56, 14);
                }
                dc.DrawImage(this.drawImage, this.bounds, srcRect.Left, srcRect.Top, srcRect.Width, srcRect.Height, GraphicsUnit.Pixel, imgAttrDrawImage);
            }
        }
        #endregion //Methods
    }

}
