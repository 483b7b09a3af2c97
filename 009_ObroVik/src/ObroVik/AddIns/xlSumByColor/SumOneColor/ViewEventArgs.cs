#region Imports directives

using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

#endregion


namespace ObroVik.AddIns.xlSumByColor.SumOneColor
{
    /// <summary>
    /// Event arguments
    /// </summary>
    [ComVisible(false)]
    public class ViewEventArgs : EventArgs
    {
        /// <summary>
        /// Summary description for ViewEventArgs.
        /// </summary>
        public ViewEventArgs()
        {

        }
    }

    /// <summary>
    /// Event arguments for the ColorType
    /// </summary>
    [ComVisible(false)]
    public class ColorTypeEventArgs : EventArgs
    {
        /// <summary>
        /// Public field, so any handler that receives these args can overwrite the value.
        /// </summary>
        public ColorType colorType;

        public ColorTypeEventArgs(ColorType value)
        {
            colorType = value;
        }
    }

    /// <summary>
    /// Event arguments for the TotalType
    /// </summary>
    [ComVisible(false)]
    public class TotalTypeEventArgs : EventArgs
    {
        public TotalType totalType;

        public TotalTypeEventArgs(TotalType value)
        {
            totalType = value;
        }
    }

    /// <summary>
    /// Event arguments for the Selection
    /// </summary>
    [ComVisible(false)]
    public class SelectionEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the caller's Range reference as given; these args never release the COM object.
        /// </summary>
        public Range selection;

        public SelectionEventArgs(Range value)
        {
            selection = value;
        }
    }
}
