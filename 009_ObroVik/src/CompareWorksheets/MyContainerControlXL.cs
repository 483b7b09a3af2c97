/*
 * Adjusts an Excel task pane container's painting, background color and padding. Refresh calls
 * non-public update methods of the base control by reflection around a synchronous repaint.
 * BackColor follows whether the pane's inner control is enabled, and Padding depends on which side
 * the pane is docked to.
 */
using ObroVik.Extensions;
using ObroVik.XL;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using System.Drawing;
using Ixnenex.Common;

namespace CompareWorksheets
{
    [ComVisible(false)]
    [ToolboxItem(false)]
    public class MyContainerControlXL : ADXContainerControlXL
    {
        public override void Refresh()
        {
            // The members are looked up by name on the runtime type; a missing name throws at call
            // time, not at compile time.
            GetType().InvokeMember("BeginUpdate", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.NonPublic, null, this, new object[] { });
            // Passing false invalidates only this control and not its children, and Update then
            // paints at once, inside the Begin/End pair.
            Invalidate(false);
            Update();
            GetType().InvokeMember("CanvasChanged", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.NonPublic, null, this, new object[] { });
            GetType().InvokeMember("EndUpdate", BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.NonPublic, null, this, new object[] { });
        }

        public override Color BackColor
        {
            get
            {
                ITaskPaneBase tp = Owner as ITaskPaneBase;
                if (tp != null && tp.InnerControl != null)
                {
                    if (tp.InnerControl.Enabled)
                    {
                        return Consts.PaneColorActive;
                    }
                    return Consts.PaneColorInactive;
                }
                return base.BackColor;
            }
            // Assignments are ignored, so the color always comes from the getter.
            set
            {
            }
        }

        public override Padding Padding
        {
            get
            {
                // A pane docked right gets -1 on its left edge and one docked left gets -1 on its
                // right, pulling the content over the edge next to the sheet. Any other position
                // uses the base padding.
                if ((Owner as ADXExcelTaskPane).Item.Position == ADXExcelTaskPanePosition.adxMsoCTPDockPositionRight)
                {
                    return new Padding(-1, 2, 2, 1);
                }
                else if ((Owner as ADXExcelTaskPane).Item.Position == ADXExcelTaskPanePosition.adxMsoCTPDockPositionLeft)
                {
                    return new Padding(2, 2, -1, 1);
                }
                return base.Padding;
            }
        }
    }
}
