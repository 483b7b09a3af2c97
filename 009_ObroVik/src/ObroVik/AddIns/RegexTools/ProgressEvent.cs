using System;
using ObroVik.AddIns.Templates;

namespace ObroVik.AddIns.RegexTools
{
    /// <summary>
    /// The run's progress: its text, and a position that moves one step per UpdateValue over
    /// UpdateCount steps; Cancel tells when the user stopped the run.
    /// </summary>
    internal class ProgressEvent
    {
        private readonly ProgressValueArgs pe;
        private double position;
        private double step;

        internal ProgressEvent(ProgressValueArgs e)
        {
            pe = e;
            e.MaxValue = Consts.ProgressMaxValue;
        }

        internal int UpdateCount { set { step = (double)Consts.ProgressMaxValue / Math.Max(value, 1); } }

        internal bool Cancel { get { return pe.Cancel; } }

        internal void UpdateText(string text) { pe.Text = text; }

        internal void UpdateValue()
        {
            position = Math.Min(position + step, Consts.ProgressMaxValue);
            pe.UpdatePosition((int)Math.Round(position));
        }
    }

    /// <summary>Cell helpers of the tool.</summary>
    internal static class RegexToolsUtils
    {
        /// <summary>The format the results get: text, or General where they are formulas.</summary>
        internal static void SetNumberFormat(Microsoft.Office.Interop.Excel.Range range, string format)
        {
            range.NumberFormat = format;
        }
    }
}
