using System;

namespace MakeDiffs
{
    /// <summary>
    /// Each delegate takes the EventArgs class of the same name below, so handlers get typed fields
    /// without a cast.
    /// </summary>
    internal delegate void OnCompareProgress_EventHandler(object sender, OnCompareProgressEventArgs e);
    internal delegate void OnCompareResultsReady_EventHandler(object sender, OnCompareResultsReadyEventArgs e);
    internal delegate void OnCompareCancelled_EventHandler(object sender, OnCompareCancelledEventArgs e);
    internal delegate void OnError_EventHandler(object sender, OnErrorEventArgs e);
    internal delegate void OnRollbackDone_EventHandler(object sender, OnRollbackDoneEventArgs e);

    internal class OnCompareProgressEventArgs : EventArgs
    {
        public MakeDifsProgressMessages Task;
        public MakeDifsTaskState TaskState;
    }

    internal class OnCompareResultsReadyEventArgs : EventArgs
    {
        public int FileIndex;
        public int InsertedCounter;
        public int DeletedCounter;
        public int ModifiedCounter;
    }

    internal class OnCompareCancelledEventArgs : EventArgs
    {
        public bool IsAppCrashed;
    }

    internal class OnErrorEventArgs : EventArgs
    {
        public Exception Error;
    }

    internal class OnRollbackDoneEventArgs : EventArgs
    {
        public int FileIndex;
    }

    /// <summary>
    /// Carries no data; raising the event is the whole message.
    /// </summary>
    internal class OnCompareTaskStartEventArgs : EventArgs
    {
    }

    internal class OnCompareTaskCompleteEventArgs : EventArgs
    {
    }

    public class CalculatePrimeCompletedEventArgs : EventArgs
    {
    }
}
