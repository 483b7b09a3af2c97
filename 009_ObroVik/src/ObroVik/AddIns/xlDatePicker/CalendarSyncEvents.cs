/*
 * Singleton event hub for the date picker: components subscribe to the events on Instance and call
 * the internal Do* methods to raise them. Each raiser uses a null-conditional invoke, so raising
 * an event with no subscribers does nothing.
 */
using System;

namespace ObroVik.AddIns.xlDatePicker
{
    internal class CalendarSyncEvents : IDisposable
    {
        #region Singleton

        private CalendarSyncEvents()
        {
        }

        /// <summary>
        /// Built once when the type initializes; the private constructor keeps this the only
        /// instance, so every subscriber and raiser shares it.
        /// </summary>
        public static readonly CalendarSyncEvents Instance = new CalendarSyncEvents();

        /// <summary>
        /// Has nothing to release; subscriptions are not cleared here and stay on the shared
        /// instance.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion Singleton

        #region Events to subscribe and unsubscribe

        public event Action<object, DateTime> DateSelected;
        public event Action<object, DateTime> DateRestored;
        public event Action<object, CalendarPreviewMode, DateTime> PreviewChanged;
        public event Action<object, DateTime> UpdateControls;
        public event Action<object, bool> Expanded;
        public event EventHandler CloseQuery;

        #endregion Events to subscribe and unsubscribe

        #region Methods to raise events

        internal void DoExpanded(object sender, bool expanded)
        {
            Expanded?.Invoke(sender, expanded);
        }

        internal void DoDateRestored(object sender, DateTime date)
        {
            DateRestored?.Invoke(sender, date);
        }

        internal void DoDateSelected(object sender, DateTime selectedDate)
        {
            DateSelected?.Invoke(this, selectedDate);
        }

        internal void DoUpdateControls(object sender, DateTime date)
        {
            UpdateControls?.Invoke(sender, date);
        }

        internal void DoPreviewChanged(object sender, CalendarPreviewMode itemsType, DateTime currentDate)
        {
            PreviewChanged?.Invoke(sender, itemsType, currentDate);
        }

        internal void DoCloseQuery(object sender)
        {
            // Passes null as the EventArgs, so CloseQuery handlers must not dereference their
            // second argument.
            CloseQuery?.Invoke(sender, null);
        }

        #endregion Methods to raise events
    }
}
