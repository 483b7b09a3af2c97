/*
 * A TreeList subclass plugs in its own view info, which moves each row's data area and check box a
 * little to the right of where the base layout puts them. The base class asks CreateViewInfo for
 * its layout calculator, so every node it lays out gets both offsets.
 */
using System.Drawing;
using System.Runtime.InteropServices;

using DevExpress.XtraTreeList.Design;
using DevExpress.XtraTreeList.Drawing;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Handler;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.ScrollHelpers;
using DevExpress.XtraEditors.ViewInfo;
using ObroVik.AddIns.Common;

namespace ObroVik.AddIns.XLConsolidate
{
    [ComVisible(false)]
    public class CustomDXTreeList : TreeList
    {
        public CustomDXTreeList()
            : base()
        {
        }

        protected override TreeListViewInfo CreateViewInfo()
        {
            return new CustomDXTreeListViewInfo(this);
        }
    }

    [ComVisible(false)]
    public class CustomDXTreeListViewInfo : TreeListViewInfo
    {
        public CustomDXTreeListViewInfo(TreeList treeList)
            : base(treeList)
        {
        }

        protected override Point GetDataBoundsLocation(TreeListNode node, int top)
        {
            Point pt = base.GetDataBoundsLocation(node, top);
            // Only X changes: the base position moves right by DPIUtils.GetSizeFromDpiInt(4), and
            // Y stays as computed.
            pt.X += DPIUtils.GetSizeFromDpiInt(4);
            return pt;
        }

        protected override void CalcRowIndentInfo(RowInfo ri)
        {
            base.CalcRowIndentInfo(ri);
            // The base indent is computed first, then the check box moves right by
            // DPIUtils.GetSizeFromDpiInt(3) with its Y kept.
            ri.CheckBounds.Location = new Point(ri.CheckBounds.Location.X + DPIUtils.GetSizeFromDpiInt(3), ri.CheckBounds.Location.Y);
        }
    }
}
