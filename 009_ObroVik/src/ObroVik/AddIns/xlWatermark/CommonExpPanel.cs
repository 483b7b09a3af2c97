/*
 * Base expandable panel for one watermark in a list that a ViewManager runs as an accordion. The
 * constructor docks the panel into the manager's panWatermarks container and records it in panels
 * and as LastPanel. Expanding collapses the other panels, makes this one current and scrolls it
 * into view. Collapsing saves the watermark and clears the current panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.AdxControls;

namespace ObroVik.AddIns.xlWatermark {
    [System.Runtime.InteropServices.ComVisible(false)]
    [System.ComponentModel.DesignerCategory("Code")]
    public class CommonExpPanel: ExpandablePanel {
        public ViewManager viewManager;
        public Watermark watermark;
        /// <summary>
        /// Stays empty when the panel is built without a watermark.
        /// </summary>
        public string WatermarkID = string.Empty;

        public CommonExpPanel(ViewManager viewManager, Watermark watermark) {
            this.watermark = watermark;
            this.viewManager = viewManager;

            if (this.watermark != null)
                this.WatermarkID = this.watermark.ID;

            this.BackColor = System.Drawing.Color.White;
            this.BottomLineVisible = false;
            this.Caption = "";
            this.DefaultHeight = 200;
            this.Description = "";
            this.Expanded = false;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.HeaderLineVisible = true;
            this.Location = new System.Drawing.Point(0, 0);
            // The count is read before this panel is added to panels, so with two panels already
            // present the name becomes watermark3.
            this.Name = "watermark" + System.Convert.ToString(viewManager.panels.Count + 1);

            this.BeforeChangeExpanded += new System.EventHandler(this.WatermarkExpPanel_BeforeChangeExpanded);
            this.ExpandedChanged += new System.EventHandler(this.PictureExpPanel_ExpandedChanged);

            viewManager.panWatermarks.Controls.Add(this);
            this.SendToBack();
            // WinForms docks controls from back to front, so a Top-docked panel brought to the
            // front sits below the panels added before it.
            this.BringToFront();
            this.Dock = DockStyle.Top;

            viewManager.panels.Add(this);
            viewManager.LastPanel = this;
        }

        private void WatermarkExpPanel_BeforeChangeExpanded(object sender, EventArgs e) {
            // Runs before the state changes, so a collapsed panel that is about to expand closes
            // the others first.
            if (!this.Expanded)
                viewManager.CollapseAllButThis(this);
        }

        public virtual void DoAfterExpand() {
        }

        private void PictureExpPanel_ExpandedChanged(object sender, EventArgs e) {
            if (this.Expanded) {
                viewManager.SetCurrentPanel(this);
                // Layout is suspended during scrolling and resizing, and it resumes in finally
                // even if either call throws.
                viewManager.panWatermarks.SuspendLayout();

                try {
                    viewManager.panWatermarks.ScrollControlIntoView(this);
                    viewManager.UpdateAutoScrollSize();
                }
                finally {
                    viewManager.panWatermarks.ResumeLayout();
                }
            }
            else {
                // Collapsing saves the watermark; a panel built with a null watermark has nothing
                // to save.
                if (watermark != null)
                    watermark.Save();
                viewManager.ForgetCurrentPanel(this);
            }
        }
    }
}
