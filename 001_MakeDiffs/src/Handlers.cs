/*
 * Declares sender-plus-args delegates for the start and completion of a compare task.
 */
namespace MakeDiffs
{
    internal delegate void OnCompareTaskComplete_EventHandler(object sender, OnCompareTaskCompleteEventArgs e);

    internal delegate void OnCompareTaskStart_EventHandler(object sender, OnCompareTaskStartEventArgs e);
}
