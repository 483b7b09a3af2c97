/*
 * Holds two one-character string constants built from character codes 0 and 1, and the private
 * constructor prevents creating instances.
 */
namespace WindowsInstaller
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Microsoft.Win32.SafeHandles;

    using MSIHANDLE = System.UInt32;

    internal sealed class MsiAdvertiseProductFlag
    {
        private MsiAdvertiseProductFlag()
        {
        }

        public static readonly string MachineAssign = ((char)0x00).ToString();
        public static readonly string UserAssign = ((char)0x01).ToString();
    }
}
