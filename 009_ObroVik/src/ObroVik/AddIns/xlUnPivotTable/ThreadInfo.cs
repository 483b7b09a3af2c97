/*
 * Holds the same licensing snapshot as the transpose add-in's type, copied field by field from an
 * AdxThreadInfo. When the source is null, every field stays at its default: false flags, zero
 * trial days and empty strings.
 */
namespace ObroVik.AddIns.xlUnPivotTable
{
    using System;

    internal struct ThreadInfo
    {
        internal bool RegisteredVersion;
        internal bool ActivatedVersion;
        internal int TrialDays;
        internal string InfRec;
        internal string DataPtr;

        internal ThreadInfo(AdxThreadInfo info)
        {
            this.RegisteredVersion = false;
            this.ActivatedVersion = false;
            this.TrialDays = 0;
            this.InfRec = String.Empty;
            this.DataPtr = String.Empty;
            // The defaults above also keep the struct fully assigned on the null path.
            if (info != null)
            {
                this.RegisteredVersion = info.RegisteredVersion;
                this.ActivatedVersion = info.ActivatedVersion;
                this.TrialDays = info.TrialDays;
                this.InfRec = info.InfRec;
                this.DataPtr = info.DataPtr;
            }
        }
    }
}
