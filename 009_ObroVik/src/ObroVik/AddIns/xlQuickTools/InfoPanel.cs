/*
 * Stacks InfoPanelItem messages, each identified by its exact title and message text, with
 * warnings docked to the top and other message types to the bottom. AddMessage creates an item or
 * re-shows the matching one, HideMessage hides it, RemoveMessage takes it out and Clear removes
 * all children. Check and close events from items are passed on as OnMsgCheckClicked and
 * OnMsgCloseClicked, while OnMsgUpdated fires on item visibility changes and on hide, remove or
 * clear, so a host can re-layout using MessagesHeight.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;
using ObroVik.XL;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlQuickTools {

    /// <summary>
    /// Carries the item whose check box changed and its new checked state.
    /// </summary>
    [ComVisible(false)]
    public class CheckEventArgs : EventArgs {
        public InfoPanelItem item { get; set; }
        public bool Checked { get; set; }
    }

    [ComVisible(false)]
    public class CloseEventArgs : EventArgs {
        public InfoPanelItem item { get; set; }
    }

    [ComVisible(false)]
    public class InfoPanel : UserControl {

        private IContainer components;

        /// <summary>
        /// -1 means no DPI was set, so the getter falls back to DPIUtils.DPI converted by
        /// Convert.ToInt32.
        /// </summary>
        int dpi = -1;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int DPI {
            get {
                return (dpi == -1) ? Convert.ToInt32(DPIUtils.DPI) : dpi;
            }
            set {
                // Only repaints this panel; items already added keep their DPI until AddMessage is
                // called for them again.
                if (dpi == value)
                    return;
                dpi = value;
                this.Invalidate();
            }
        }
        float dpiFactor = 1f;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float DPIFactor {
            get {
                return dpiFactor;
            }
            set {
                if (dpiFactor == value)
                    return;
                dpiFactor = value;
                this.Invalidate();
            }
        }

      public event EventHandler OnMsgUpdated;
      public event EventHandler<CheckEventArgs> OnMsgCheckClicked;
      public event EventHandler<CloseEventArgs> OnMsgCloseClicked;

        public InfoPanel() {
            InitializeComponent();
        }

        public void AddMessage(string title, string message, MessageType type = MessageType.Warning) {
          // A repeated title and message pair is never added twice; the existing item is rescaled
          // and made visible instead.
          InfoPanelItem panelItem = GetMessage(title, message);
          if (panelItem == null) {
            panelItem = new InfoPanelItem(title, message, type);
            panelItem.ResetDPI(DPI, DPIFactor, true, false);
            panelItem.VisibleChanged += newItem_VisibleChanged;
            panelItem.OnCheckClicked += item_OnCheckClicked;
            panelItem.OnCloseClicked += item_OnCloseClicked;
            Controls.Add(panelItem);
            // Information and Question items go to the bottom.
            if (type == MessageType.Warning)
              panelItem.Dock = DockStyle.Top;
            else
              panelItem.Dock = DockStyle.Bottom;
            // The item is built hidden, so showing it here raises VisibleChanged, and with it
            // OnMsgUpdated, after the handlers are attached.
            panelItem.Visible = true;
          }
          else {
            panelItem.ResetDPI(DPI, DPIFactor, true, false);
            if (!panelItem.Visible)
              panelItem.Visible = true;
          }          
        }

        /// <summary>
        /// Passes the item as sender, not this panel.
        /// </summary>
        private void item_OnCloseClicked(object sender, CloseEventArgs e) {
          if (OnMsgCloseClicked != null) {
            OnMsgCloseClicked(sender, e);
          }
        }

        private void item_OnCheckClicked(object sender, CheckEventArgs e) {
          if (OnMsgCheckClicked != null) {
            OnMsgCheckClicked(sender, e);
          }
        }

        protected override void Dispose(bool disposing) {
          if (disposing && (components != null)) {
              components.Dispose();
          }
          base.Dispose(disposing);
        }

        /// <summary>
        /// Fires for any item visibility change, including an item hiding itself from its Close
        /// button.
        /// </summary>
        private void newItem_VisibleChanged(object sender, EventArgs e) {
            if (OnMsgUpdated != null) {
                OnMsgUpdated(sender, e);
            }
        }

        public void Clear() {
            Controls.Clear();
            // Raises OnMsgUpdated once, even when there were no items.
            if (OnMsgUpdated != null) {
                OnMsgUpdated(this, new EventArgs());
            }
        }

        /// <summary>
        /// Sums visible items only, e.g. two shown items of height 71 and one hidden give 142;
        /// every child is expected to be an InfoPanelItem.
        /// </summary>
        public int MessagesHeight {
            get {
                int result = 0;
                foreach (InfoPanelItem item in this.Controls) {
                    if (item.Visible) {
                        result += item.Height;
                    }
                }
                return result;
            }
        }

        private InfoPanelItem GetMessage(string title, string message) {
            // Returns the first item matching both strings exactly, or null.
            foreach (InfoPanelItem item in this.Controls) {
                if (item.title == title && item.message == message) {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Hiding keeps the item so a later AddMessage re-shows it; OnMsgUpdated fires only when a
        /// match exists.
        /// </summary>
        public void HideMessage(string title, string message) {
            InfoPanelItem item = GetMessage(title, message);
            if (item != null) {
                item.Visible = false;
                if (OnMsgUpdated != null) {
                    OnMsgUpdated(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// The removed item is no longer found by GetMessage, so a later AddMessage builds a new
        /// one; OnMsgUpdated fires only when a match exists.
        /// </summary>
        public void RemoveMessage(string title, string message) {
            InfoPanelItem item = GetMessage(title, message);
            if (item != null) {
                Controls.Remove(item);
                if (OnMsgUpdated != null) {
                    OnMsgUpdated(this, new EventArgs());
                }
            }
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.Name = "InfoPanel";
            this.Size = new Size(150, 148);
            this.ResumeLayout(false);
        }
    }
}
