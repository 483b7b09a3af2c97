namespace CompareWorksheets
{
    /// <summary>
    /// Holds a cell address with the formula found there.
    /// </summary>
    class DependentData
    {
        internal string Address { get; set; }
        internal object Formula { get; set; }
    }
}
