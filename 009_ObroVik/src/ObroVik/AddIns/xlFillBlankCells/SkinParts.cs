/*
 * Names the left, center and right pieces of a node skin in normal, focused and checked states,
 * plus None.
 */
using System.Windows.Forms;

namespace ObroVik.AddIns.xlFillBlankCells
{
  public enum SkinParts
  {
    None,
    NodeLeft,
    NodeCenter,
    NodeRight,
    FocusedNodeLeft,
    FocusedNodeCenter,
    FocusedNodeRight,
    CheckedNodeLeft,
    CheckedNodeCenter,
    CheckedNodeRight
  }

}
