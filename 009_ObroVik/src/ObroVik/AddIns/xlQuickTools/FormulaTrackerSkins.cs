/*
 * Defines the twelve named parts of a formula tracker skin, numbered 1 to 12 with None at zero,
 * and the available skins, of which Black is the only one.
 */
namespace ObroVik.AddIns.xlQuickTools
{
    public enum FormulaTrackerSkinParts : int
    {
        None = 0,
        TopLeft = 1,
        CenterLeft = 2,
        Center2Left = 3,
        BottomLeft = 4,
        TopCenter = 5,
        CenterCenter = 6,
        Center2Center = 7,
        BottomCenter = 8,
        TopRight = 9,
        CenterRight = 10,
        Center2Right = 11,
        BottomRight = 12,
    }

    public enum FormulaTrackerSkins : int
    {
        Black = 0,
    }
}
