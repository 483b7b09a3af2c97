/*
 * Wraps one writable HKCU key named by path and exposes two on/off flags stored as DWORD 0 or 1.
 * When the key cannot be opened, the getters return fixed defaults (statistics on, XLAM add-in
 * off) and the setters write nothing.
 */
using Microsoft.Win32;
using System;

namespace MsgSpecialOfferNET
{
    public class adxRegistry
    {
        private RegistryKey RegKey;

        public adxRegistry(string ARegistryPath)
        {
            if (RegKey == null)
            {
                RegKey = Registry.CurrentUser.OpenSubKey(ARegistryPath, true);
            }
        }

        public bool EnableStatistic
        {
            get
            {
                if (RegKey == null)
                    return true;
                else
                    return Convert.ToBoolean(RegKey.GetValue("enableStatistic", Convert.ToInt16(true)));
            }
            set
            {
                if (RegKey == null)
                    return;
                RegKey.SetValue("enableStatistic", Convert.ToInt16(value), RegistryValueKind.DWord);
            }
        }

        public bool EnableXlamAddin
        {
            get
            {
                // An absent value also reads as false, because the default passed to GetValue is
                // 0.
                if (RegKey == null)
                    return false;
                else
                    return Convert.ToBoolean(RegKey.GetValue("enableXlamAddin", Convert.ToInt16(false)));
            }
            set
            {
                if (RegKey == null)
                    return;
                RegKey.SetValue("enableXlamAddin", Convert.ToInt16(value), RegistryValueKind.DWord);
            }
        }
    }
}
