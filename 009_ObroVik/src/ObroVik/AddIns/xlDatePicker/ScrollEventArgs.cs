/*
 * Describes one scroll request. Direction, line count and duration are fixed at construction,
 * while the easing function can be set afterwards.
 */
using System;

namespace ObroVik.AddIns.xlDatePicker
{
    internal class ScrollEventArgs : EventArgs
    {
        public int Direction { get; private set; }
        public int LinesCount { get; private set; }
        public int Duration { get; private set; }
        public EaseFunction EaseFunc { get; set; }

        public ScrollEventArgs(int direction, int linesCount, int duration)
        {
            Direction = direction;
            LinesCount = linesCount;
            Duration = duration;
        }
    }
}
