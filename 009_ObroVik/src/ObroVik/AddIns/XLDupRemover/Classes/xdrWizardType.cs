/*
 * Public wizard-type enum with explicit values 0 to 8 in declaration order; NotInit (0) is the
 * default, and FastStep1stOccurencesOfDuplicates takes 8, after CompareTwoTables.
 */
using System;
using Ixnenex.Common;

namespace ObroVik.AddIns.XLDupRemover.Classes
{
    /// <summary>
    /// Wizard Type
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum xdrWizardType
    {
        NotInit = 0,
        DuplicateRemover = 1,
        FastStepSearchForDuplicates = 2,
        FastStepDuplicatesAnd1stOccurences = 3,
        FastStepSearchForUniques = 4,
        FastStepUniquesAnd1stOccurences = 5,
        QuickDedupeTable = 6,
        CompareTwoTables = 7,
        FastStep1stOccurencesOfDuplicates = 8
    }
}
