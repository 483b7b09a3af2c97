namespace ObroVik.AddIns.xlQuickTools
{
    // The parts that could be styled using the item skin separately
    public enum ColumnAssistantSkinParts
    {
        /// <summary>
        /// The unnamed members follow None, so NodeLeft is 1 and FocusedNodeRight is 6.
        /// </summary>
        None = 0,
        NodeLeft,
        NodeCenter,
        NodeRight,
        FocusedNodeLeft,
        FocusedNodeCenter,
        FocusedNodeRight,
    }
}
