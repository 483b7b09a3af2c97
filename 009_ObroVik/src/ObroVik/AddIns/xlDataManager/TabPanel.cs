using System;
using System.Drawing;
using System.Windows.Forms;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.xlDataManager
{
    /// <summary>
    /// A page of the Data Manager pane. The pane's control shows one page at a time; the page runs one
    /// ProcessAction and keeps its settings in the tool's registry options. Pages override what they show.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TabPanel : UserControl
    {
        internal DataManagerControl owner;

        public TabPanel() { }

        public TabPanel(DataManagerControl template, ProcessAction processAction)
        {
            owner = template;
            ProcessAction = processAction;
        }

        internal ProcessAction ProcessAction { get; set; }
        /// <summary>Set while the page runs its operation, so a second click waits.</summary>
        internal bool inProgress;
        /// <summary>The message a page posts to the pane's window (thisHandle) when its run is over; the pane hands it to OnPostMessage, which lets the page run again.</summary>
        internal const uint msgId = 0x400 + 0x23E;
        internal IntPtr thisHandle { get { return owner.owner.Handle; } }
        /// <summary>The engine the page runs (the manager's, through the pane's control).</summary>
        internal DataManager dataManager { get { return owner.DataManager; } }
        internal int DPI { get { return owner != null ? owner.DPI : 96; } }
        internal virtual string TabName { get { return Common.GetMessageTitle(ProcessAction); } }
        internal virtual string HelpTopic { get { return string.Empty; } }
        internal virtual Icon TabIcon { get { return Common.GetCurrentIcon(ProcessAction); } }
        internal virtual Size DpiDefaultSize { get { return Size; } }

        internal virtual void ChangeSizes() { }
        internal virtual void ShownFocus() { }
        internal virtual void ValidatePane(AdxThreadInfo thr) { }
        internal virtual void UpdateControls(int value) { }
        internal virtual void SetActionButton() { }
        internal virtual void SaveSettings(adxRegistry regOptions) { }
        internal virtual void LoadSettings(adxRegistry regOptions) { }
        internal virtual void OnPostMessage(IntPtr wParam, IntPtr lParam) { inProgress = false; }
    }
}
