using System;
using System.Windows.Forms;
using ObroVik.AddIns.Common;
using ObroVik.XL;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// The Data Manager task pane: holds the DataManagerControl, shows the tool the ribbon chose and keeps
    /// the licence state of its buttons up to date.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DataManagerPane : ObroVik.XL.ADXExcelTaskPane
    {
        internal readonly adxRegistry regOptions = new adxRegistry();
        internal DataManagerControl MainControl { get; private set; }

        public DataManagerPane()
        {
            SuspendLayout();
            Text = " ";
            MainControl = new DataManagerControl(this);
            Controls.Add(MainControl);
            ClientSize = new System.Drawing.Size(DPIUtils.GetDefaultPanelWidth(DPI), 597);
            ADXPostMessageReceived += (s, e) => MainControl.OnPostMessage(e.WParam, e.LParam);
            ResumeLayout();
        }

        /// <summary>Shows the tool of the action and checks the licence state once the pane is up.</summary>
        internal void SetActiveTab(ProcessAction action)
        {
            MainControl.SetActiveTab(action);
            MainControl.Visible = true;
            MainControl.ShownFocus();
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == (int)TabPanel.msgId)
                MainControl.OnPostMessage(m.WParam, m.LParam);
            else
                base.WndProc(ref m);
        }

        internal void ValidatePane(bool async)
        {
            if (async && IsHandleCreated)
            {
                BeginInvoke(new Action(() => ValidatePane(false)));
                return;
            }
            AdxThreadInfo thr = new AdxThreadInfo(Consts.GetThreadInfoProperties(), null);
            MainControl.ShowActivateButton = !(thr.RegisteredVersion && thr.ActivatedVersion);
            MainControl.ValidatePane(thr);
        }
    }
}
