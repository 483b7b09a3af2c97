namespace ObroVik.AddIns.xlPictureToCells
{
    /// <summary>
    /// How the pictures follow each other from the first cell (kept in the registry as its number).
    /// </summary>
    internal enum PasteType
    {
        Vertically,
        Horizontally
    }

    /// <summary>
    /// What gives way: the picture fits the cell, the cell fits the picture, or both take the size given.
    /// </summary>
    internal enum FitType
    {
        Cell,
        Image,
        SpecifySize
    }
}
