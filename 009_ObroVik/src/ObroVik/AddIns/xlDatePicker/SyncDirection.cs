namespace ObroVik.AddIns.xlDatePicker
{
    /// <summary>Which linked calendar views follow a scroll: the previous, the next or both.</summary>
    internal enum SyncDirection { Both, Prev, Next }
}
