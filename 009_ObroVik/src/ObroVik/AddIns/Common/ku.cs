/*
 * Internal enums for notification commands, trust-verification options, UI and union choices, and
 * two memory allocation kinds. Members without explicit values number on from the previous one, so
 * inserting or reordering members changes their numbers.
 */
using System.Runtime.InteropServices;

namespace ObroVik.AddIns.Common
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal enum NotifyCommand
    {
        Unknown,
        DocumentChanged,
        CustomListChanged,
        CloseWizard,
        EnableWizard,
    }

    internal enum RevocationCheckFlags
    {
        None,
        WholeChain
    }

    internal enum StateAction
    {
        Ignore,
        Verify,
        Close,
        AutoCache,
        AutoCacheFlush
    }

    internal enum TrustProviderFlags
    {
        /// <summary>
        /// Each member is a distinct bit so values can be OR-ed. The enum lacks [Flags], so
        /// ToString on a combination prints a number.
        /// </summary>
        UseIE4Trust = 0x00000001,
        NoIE4Chain = 0x00000002,
        NoPolicyUsage = 0x00000004,
        RevocationCheckNone = 0x00000010,
        RevocationCheckEndCert = 0x00000020,
        RevocationCheckChain = 0x00000040,
        RecovationCheckChainExcludeRoot = 0x00000080,
        Safer = 0x00000100,
        HashOnly = 0x00000200,
        UseDefaultOSVerCheck = 0x00000400,
        LifetimeSigning = 0x00000800
    }

    internal enum UIContext
    {
        Execute,
        Install
    }

    internal enum UiChoice
    {
        /// <summary>
        /// Counting starts at 1 (NoUI 2, NoBad 3, NoGood 4), so default(UiChoice), 0, is not a
        /// named member.
        /// </summary>
        All = 1,
        NoUI,
        NoBad,
        NoGood
    }

    internal enum UnionChoice
    {
        /// <summary>
        /// Counting starts at 1 (Catalog 2 through Cert 5), so 0 is not a named member.
        /// </summary>
        File = 1,
        Catalog,
        Blob,
        Signer,
        Cert
    }

    internal enum AllocMethod
    {
        HGlobal,
        CoTaskMem
    };
}
