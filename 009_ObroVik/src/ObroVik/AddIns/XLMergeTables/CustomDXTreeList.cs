/*
 * Reworks the DevExpress tree list layout so that rows with no state image do not keep an empty
 * slot for one. CustomDXTreeList only swaps in CustomDXTreeListViewInfo. Its two overrides pull
 * the state image left and shift second-level cell data left, then indent all data by eight
 * DPI-scaled pixels.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.StyleFormatConditions;
using DevExpress.XtraTreeList.ViewInfo;

namespace ObroVik.AddIns.XLMergeTables {
    [ComVisible(false)]
    public class CustomDXTreeListViewInfo :TreeListViewInfo {
        public CustomDXTreeListViewInfo(TreeList treeList) : base(treeList) { }

        protected override Point GetDataBoundsLocation(TreeListNode node, int top) {
            Point pt = base.GetDataBoundsLocation(node, top);
            // apply the following logic only for the second level nodes and not in the case StateImages are not set
            if(Size.Empty != RC.StateImageSize && -1 == node.StateImageIndex && node.Level == 1)
                pt.X -= RC.StateImageSize.Width;
            pt.X += ObroVik.AddIns.Common.DPIUtils.GetSizeFromDpiInt(8);
            return pt;
        }
        protected override void CalcStateImage(RowInfo ri) {
            base.CalcStateImage(ri);
            if (Size.Empty != RC.StateImageSize && -1 == ri.Node.StateImageIndex) {
                ri.StateImageLocation.X -= RC.StateImageSize.Width;
            }
        }
    }

    [ComVisible(false)]
    public class CustomDXTreeList : TreeList
    {	
        public CustomDXTreeList() {
        }	

        protected override TreeListViewInfo CreateViewInfo() {
            return new CustomDXTreeListViewInfo(this);
        }
    }
}
