using System.Windows.Forms;
using ObroVik.MSO;
using ObroVik.XL;

namespace ObroVik.AddIns.xlCommentsManager
{
    internal partial class CommentsManagerTaskPane
    {
        private ADXExcelAppEvents excelEvents;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.excelEvents = new ADXExcelAppEvents(this.components);
            this.SuspendLayout();
            this.excelEvents.SheetSelectionChange += new ADXExcelSheet_EventHandler(this.onEvents_SheetSelectionChange);
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(330, 300);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.Name = "CommentsManagerTaskPane";
            this.Text = "Comments Manager";
            this.ADXAfterTaskPaneShow += new ADXAfterTaskPaneShowEventHandler(this.on_ADXAfterTaskPaneShow);
            this.ADXSplitterMove += new ADXExcelTaskPane.ADXSplitterMoveEventHandler(this.on_ADXSplitterMove);
            this.ADXKeyFilter += new ADXKeyFilterEventHandler(this.on_ADXKeyFilter);
            this.ADXCloseButtonClick += new ADXCloseButtonClickEventHandler(this.on_ADXCloseButtonClick);
            this.ADXPostMessageReceived += new ADXPostMessageReceivedEventHandler(this.on_ADXPostMessageReceived);
            this.Load += new System.EventHandler(this.on_Load);
            this.Shown += new System.EventHandler(this.on_Shown);
            this.Activated += new System.EventHandler(this.on_Activated);
            this.VisibleChanged += new System.EventHandler(this.on_VisibleChanged);
            this.SizeChanged += new System.EventHandler(this.onCommentsManagerTaskPane_SizeChanged);
            this.Deactivate += (s, e) => on_ADXLeave(s, new ADXLeaveEventArgs());
            this.ResumeLayout(false);
        }
    }
}
