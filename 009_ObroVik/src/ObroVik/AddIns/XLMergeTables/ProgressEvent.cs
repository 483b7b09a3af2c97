/*
 * Maps nested progress steps onto one progress bar of 100000 units. The root wraps
 * ProgressValueArgs and sets its MaxValue; GetChild makes a child whose range is one parent step,
 * and children forward text, cancel checks and increments to the root, which holds the position.
 * Set UpdateCount to the number of UpdateValue calls expected: with 4 at the root each step is
 * 25000, and a child given 10 then moves 2500 per call.
 */
using System;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Templates;

namespace ObroVik.AddIns.XLMergeTables
{
    [ComVisible(false)]
    class ProgressEvent
    {
        private int maxValue = 100000;

        private ProgressValueArgs pe;
        private ProgressEvent owner;

        private double position, step;

        internal ProgressEvent(ProgressValueArgs e)
        {
            pe = e;
            owner = null;
            e.MaxValue = maxValue;
        }

        internal ProgressEvent(ProgressEvent owner, int maxValue)
        {
            this.owner = owner;
            this.maxValue = maxValue;
            // Until UpdateCount is set, one UpdateValue call covers the child's whole range.
            step = maxValue;
        }

        internal int UpdateCount
        {
            set { step = (double)maxValue / value; }
        }

        internal bool Cancel
        {
            get { return owner != null ? owner.Cancel : pe.Cancel; }
        }

        internal void UpdateText(string text)
        {
            if (owner != null)
            {
                owner.UpdateText(text);
            }
            else
            {
                pe.Text = text;
            }
        }

        internal void UpdateValue()
        {
            updateValue(step);
        }

        private void updateValue(double value)
        {
            if (owner != null)
            {
                owner.updateValue(value);
            }
            else
            {
                // Position grows only while below maxValue, so it can overshoot by at most one
                // step; the value reported is rounded.
                if (position < maxValue) position += value;
                pe.UpdatePosition((int)Math.Round(position));
            }
        }

        internal ProgressEvent GetChild()
        {
            return new ProgressEvent(this, (int)Math.Round(step));
        }


    }
}
