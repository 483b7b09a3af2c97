/*
 * Generic EventArgs that carries a sender and one typed payload, both fixed when it is
 * constructed.
 */
using System;

namespace ObroVik.AddIns.xlDatePicker
{
    internal class EventArgs<T> : EventArgs
    {
        public object Sender { get; private set; }
        public T Param { get; private set; }

        public EventArgs(object sender, T param)
        {
            Sender = sender;
            Param = param;
        }
    }
}
