/*
 * Lists cell formatting traits as powers of two, so values combine bitwise.
 */
namespace ObroVik.AddIns.xlSelectSpecialCells
{
    public enum FormatMethods : int
    {
        FontColor = 1,
        CellColor = 2,
        Bold = 4,
        Italic = 8,
        Underline = 16,
    }
}
