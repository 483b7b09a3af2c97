/*
 * Copies five fields from an AdxThreadInfo into a struct, defaulting to false, zero and empty
 * strings when info is null.
 */
using System;

namespace ObroVik.AddIns.XLMergeTables.Forms {
  
  internal struct ThreadInfo {
    internal bool RegisteredVersion;
    internal bool ActivatedVersion;
    internal int TrialDays;
    internal string InfRec;
    internal string DataPtr;

    internal ThreadInfo(AdxThreadInfo info) {
      // Every field is set first because a struct constructor must assign all fields before it
      // returns.
      RegisteredVersion = false;
      ActivatedVersion = false;
      TrialDays = 0;
      InfRec = String.Empty;
      DataPtr = String.Empty;
      if (info != null) {
        RegisteredVersion = info.RegisteredVersion;
        ActivatedVersion = info.ActivatedVersion;
        TrialDays = info.TrialDays;
        InfRec = info.InfRec;
        DataPtr = info.DataPtr;
      }
    }
  }
}
