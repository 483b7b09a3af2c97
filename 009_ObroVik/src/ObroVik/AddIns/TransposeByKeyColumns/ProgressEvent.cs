/*
 * Reports progress of nested work onto one ProgressValueArgs scaled to 0..100000. The root wraps
 * the args; GetChild gives a child whose range equals one of the parent's steps. Every child
 * forwards text, position updates and cancellation to the root, where the position is summed.
 * Example: root UpdateCount = 4 gives step 25000; a child gets max 25000, and UpdateCount = 10
 * gives it step 2500, so ten child UpdateValue calls advance the root by 25000.
 */
using System;
using System.Runtime.InteropServices;
using ObroVik.AddIns.Templates;

namespace ObroVik.AddIns.TransposeByKeyColumns
{
    [ComVisible(false)]
    class ProgressEvent
    {
        ProgressValueArgs pe;
        ProgressEvent owner;
        double position;
        double step;

        int maxValue = 100000;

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
            // Until UpdateCount is set, one UpdateValue on a child advances the root by the
            // child's whole range, while the root's own step stays 0.
            this.step = maxValue;
        }

        internal int UpdateCount
        {
            set
            {
                this.step = (double)this.maxValue / (double)value;
            }
        }

        internal bool Cancel
        {
            get
            {
                if (owner == null) return pe.Cancel;
                else return owner.Cancel;
            }
        }

        internal void UpdateText(String text)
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
            updateValue(this.step);
        }

        private void updateValue(double value)
        {
            if (owner != null)
            {
                owner.updateValue(value);
            }
            else
            {
                // Adding stops once the position reaches maxValue, but the last step may carry it
                // past; the rounded position is still sent.
                if (this.position < this.maxValue)
                {
                    this.position += value;
                }

                this.pe.UpdatePosition((int)Math.Round(this.position));
            }
        }
        internal ProgressEvent GetChild()
        {
            return new ProgressEvent(this, (int)Math.Round(step));
        }
    }
}
