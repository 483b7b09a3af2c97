using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Painter;

namespace ObroVik.AddIns.XLCombineRows
{
    // There were some problems with State images in older DevExpress assemblies - they were visible for each node;
    // so we have to create a mock image to prevent the issue in old and present assemblies
    [ComVisible(false)]
    public class CustomDXTreeList : TreeList
    {
        public CustomDXTreeList() : base()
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
            Point p = base.GetDataBoundsLocation(node, top);
            // Only child nodes at level 1 with no state image are shifted left by the width of the
            // state image slot, so no blank gap is left.
            if (Size.Empty != this.RC.StateImageSize && -1 == node.StateImageIndex && node.Level == 1)
            {
                p.X = p.X - this.RC.StateImageSize.Width;
            }
            return p;
        }
        protected override void CalcStateImage(RowInfo ri)
        {
            base.CalcStateImage(ri);
            if (Size.Empty != this.RC.StateImageSize && -1 == ri.Node.StateImageIndex)
            {
                // The state image spot moves left by the same width, so nodes with no image
                // reserve no space.
                ri.StateImageLocation.X = ri.StateImageLocation.X - this.RC.StateImageSize.Width;
            }
        } // CalcStateImage      
    }

}
