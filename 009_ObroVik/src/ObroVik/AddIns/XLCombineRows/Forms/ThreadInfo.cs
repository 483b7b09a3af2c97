/*
 * Copies the five fields of an AdxThreadInfo into a value-type struct that keeps no reference to
 * the source object.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace ObroVik.AddIns.XLCombineRows.Forms
{
    internal struct ThreadInfo
    {
        internal Boolean RegisteredVersion;
        internal Boolean ActivatedVersion;
        internal Int32 TrialDays;
        internal String InfRec;
        internal String DataPtr;

        /// <summary>
        /// Every field is set to false, zero or empty first, because a struct constructor must
        /// assign all fields. A null info therefore yields a record that is unregistered, not
        /// activated and has zero trial days.
        /// </summary>
        internal ThreadInfo(AdxThreadInfo info)
        {
            RegisteredVersion = false;
            ActivatedVersion = false;
            TrialDays = 0;
            InfRec = string.Empty;
            DataPtr = string.Empty;

            if (info != null)
            {
                RegisteredVersion = info.RegisteredVersion;
                ActivatedVersion = info.ActivatedVersion;
                TrialDays = info.TrialDays;
                InfRec = info.InfRec;
                DataPtr = info.DataPtr;
            }
        }

    }
}
