/*
 * Derived link label that sets OverrideCursor to the arrow cursor in its constructor and again
 * after base handling of each mouse enter, move and leave, so the arrow is back in place after
 * every one of these events.
 */
using System;
using System.Windows.Forms;

namespace ObroVik.AddIns.SplitWorkbook
{
    class MyLinkLabel : AdxControls.LinkLabel
    {
        public MyLinkLabel () : base ()
        {
            OverrideCursor = Cursors.Arrow;
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            OverrideCursor = Cursors.Arrow;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            OverrideCursor = Cursors.Arrow;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            OverrideCursor = Cursors.Arrow;
        }
    }
}
