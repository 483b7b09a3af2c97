/*
 * Layout and state enums for the date picker: border sides as combinable flags, calendar preview
 * levels, rendering state, alignment, direction, and the control state passed to
 * IDpiImage.GetImage.
 */
using System;
using System.Windows.Forms;
using Ixnenex.Common;
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.xlDatePicker
{
    #region Nested type: BorderSide

    [System.Runtime.InteropServices.ComVisible(false)]
    [Flags]
    public enum BorderSide
    {
        /// <summary>
        /// bsNone is 0, so (value &amp; side) is zero for every side.
        /// </summary>
        bsNone = 0,
        /// <summary>
        /// bsAll ORs bits 0 to 3: 1|2|4|8 = 15, the union of the four side flags below, so (bsAll
        /// &amp; bsTop) equals bsTop.
        /// </summary>
        bsAll = (1 << 0) | (1 << 1) | (1 << 2) | (1 << 3),
        bsLeft = (1 << 0),
        bsTop = (1 << 1),
        bsRight = (1 << 2),
        bsBottom = (1 << 3),
    }

    #endregion

    #region Nested type: CalendarPreviewMode

    public enum CalendarPreviewMode
    {
        Days,
        Months,
        Years
    }

    #endregion

    #region Nested type: CalendarRenderingState

    internal enum CalendarRenderingState
    {
        Available,
        Animation
    }

    #endregion

    #region Nested type: ControlAlignment

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum ControlAlignment
    {
        Near,
        Center,
        Far,
    }

    #endregion

    #region Nested type: ControlDirection

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum ControlDirection
    {
        LeftToRight,
        TopToBottom,
    }

    #endregion

    #region Nested type: ControlState

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum ControlState
    {
        /// <summary>
        /// isUp is 0 and therefore the default state.
        /// </summary>
        isUp,
        isFocused,
        isPressed,
        Hidden,
    }

    #endregion
}
