/*
 * Internal contract for a selected range: whether it is empty or has a header, its wrapper, and
 * separate header, data and whole-range Excel Range objects.
 */
using System;
using ObroVik.AddIns.Controllers;
using Microsoft.Office.Interop.Excel;
using toolbox = ObroVik.AddIns.Common;
using Ixnenex.Common.Components;

namespace ObroVik.AddIns.XLDupRemover.Actions
{
    [System.Runtime.InteropServices.ComVisible(false)]
    interface RangeOperations
    {
        bool IsEmptyRange { get; }
        bool HasHeader { get; }

        RangeWrapper SelectedRange { get; }

        Range GetHeaderRange();
        Range GetDataRange();
        Range GetRange();
    }
}
