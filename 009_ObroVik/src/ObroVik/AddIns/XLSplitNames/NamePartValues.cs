using System;

namespace ObroVik.AddIns.XLSplitNames
{
   /// <summary>
   /// Enumerates possible name part values that added flags together
   /// </summary>
   [Flags]
   internal enum NamePartValues
   {
      /// <summary>
      /// Each part has its own bit, so Prefix | LastName is 9.
      /// </summary>
      None = 0,
      Prefix = 1,
      FirstName = 2,
      MiddleName = 4,
      LastName = 8,
      Suffix = 16
   }
}
