namespace ObroVik.AddIns.xlSelectSpecialCells
{
    /// <summary>
    /// The value rules of Select by Value (SelectMethod.Method); each has its ValuesMethods* text in Localization.ui.
    /// </summary>
    public enum ValuesMethods
    {
        Equal, NotEqual, Greater, Less, IntheRange, Outoftherange, Maximum, Minimum, Uniques, Contain, NotContain, BeginWith, EndWith,
    }
}
