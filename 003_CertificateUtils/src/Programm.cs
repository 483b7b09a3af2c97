using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

using Microsoft.Win32;

namespace CertificateUtils
{
    public class Programm
    {
        static void Main(string[] args)
        {
            try
            {
                if (args.Length == 2)
                {
                    // Enum.Parse is case-sensitive here and also accepts numeric strings such as
                    // "1"; an unknown name throws and ends in the catch below, so nothing is
                    // changed.
                    var sl = (StoreLocation)Enum.Parse(typeof(StoreLocation), args[1]);

                    if ((sl == StoreLocation.CurrentUser) || (sl == StoreLocation.LocalMachine))
                    {
                        // ADD and REMOVE are matched ignoring case and surrounding spaces; any
                        // other action with a valid location does nothing and shows no message.
                        if (args[0].ToUpper().Trim() == "ADD")
                        {
                            AddToTrustedPublisher(sl);
                        }

                        if (args[0].ToUpper().Trim() == "REMOVE")
                        {
                            RemoveFromTrustedPublisher(sl);
                        }
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Params: [ADD | REMOVE] [CurrentUser | LocalMachine]");
                }
            }
            catch (Exception exc)
            {
                // Every failure, including a missing store or certificate that cannot be parsed,
                // is only traced, so the process exits normally either way.
                System.Diagnostics.Trace.WriteLine("CertificateUtils " + exc.Message);
            }
        }

        /// <summary>
        /// Adds the three bundled certificates one after another. If one fails, those already added
        /// stay in the store and the rest are skipped.
        /// </summary>
        public static void AddToTrustedPublisher(StoreLocation storelocation)
        {
            X509Store store = new X509Store("TrustedPublisher", storelocation);
            store.Open(OpenFlags.ReadWrite);

            try
            {
                System.Diagnostics.Trace.WriteLine("Ixnenex add trusted certificate: ObroVik");

                byte[] cert = Resources.ObroVikBase64X509;
                X509Certificate2 certObroVik = new X509Certificate2(cert);
                store.Add(certObroVik);

                System.Diagnostics.Trace.WriteLine("Ixnenex add trusted certificate: galraNix");

                byte[] cert1 = Resources._galraNixBase64X509;
                X509Certificate2 cert1X509Sertificate = new X509Certificate2(cert1);
                store.Add(cert1X509Sertificate);

                System.Diagnostics.Trace.WriteLine("Ixnenex add trusted certificate: Microsoft_W7");

                byte[] cert2 = Resources.MicrosoftWin7MscoreeBase64X509;
                X509Certificate2 cert2X509Sertificate = new X509Certificate2(cert2);
                store.Add(cert2X509Sertificate);

                System.Diagnostics.Trace.WriteLine("Ixnenex trusted certificate has been added");
            }
            finally
            {
                if (store != null)
                {
                    // store cannot be null here because it is assigned before the try; Close runs
                    // even when an Add throws.
                    store.Close();
                }
            }
        }

        /// <summary>
        /// Only the ObroVik certificate is removed; the other two certificates added by
        /// AddToTrustedPublisher stay in the store.
        /// </summary>
        public static void RemoveFromTrustedPublisher(StoreLocation storelocation)
        {
            X509Store store = new X509Store("TrustedPublisher", storelocation);
            store.Open(OpenFlags.ReadWrite);
            try
            {
                byte[] cert = Resources.ObroVikBase64X509;
                X509Certificate2 x509served = new X509Certificate2(cert);
                // Remove matches by certificate, so a fresh copy parsed from the same bytes finds
                // the stored one; when it is absent nothing is removed.
                store.Remove(x509served);

                // Traces every subject left in the store so the removal can be checked from the
                // trace output.
                X509Certificate2Collection xx = store.Certificates;
                foreach (X509Certificate2 c in xx)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("after remove. certificate name: {0}", c.Subject));
                }
            }
            finally
            {
                if (store != null)
                {
                    store.Close();
                }
            }
        }

        /// <summary>
        /// Prefers the 64-bit registry view and falls back to the 32-bit view only when nothing was
        /// found there; the setting itself is always written through the 32-bit view.
        /// </summary>
        private static void SetRequireAddinSig()
        {
            string excelver = GetInstalledExcelVersion(RegistryView.Registry64);
            System.Diagnostics.Trace.WriteLine("Ixnenex InstalledExcelVersionx64=" + excelver);

            // An empty string means no supported Excel version was found in that view.
            if (excelver.Length == 0)
            {
                excelver = GetInstalledExcelVersion(RegistryView.Registry32);
                System.Diagnostics.Trace.WriteLine("Ixnenex InstalledExcelVersionx32=" + excelver);
            }

            if (excelver.Length > 0)
            {
                _SetRequireAddinSig(RegistryView.Registry32, excelver);
            }
        }

        /// <summary>
        /// Returns the first subkey name between "14.0" and "19.0" that has Excel\InstallRoot under
        /// HKLM Office, in the order GetSubKeyNames gives them, or an empty string.
        /// </summary>
        private static string GetInstalledExcelVersion(RegistryView rv)
        {
            System.Diagnostics.Trace.WriteLine("GetInstalledExcelVersion");

            RegistryKey officeKey = null;

            try
            {
                RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, rv);
                officeKey = localKey.OpenSubKey(@"SOFTWARE\Microsoft\Office");
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.WriteLine("GetInstalledExcelVersion.error: " + exc.Message);
            }

            if (officeKey != null)
            {
                System.Diagnostics.Trace.WriteLine("officeKey != null ");

                string[] versions = officeKey.GetSubKeyNames();

                foreach (string ver in versions)
                {
                    System.Diagnostics.Trace.WriteLine("version = " + ver);

                    // Only versions 14.0 to 19.0 count; the bound 20 is exclusive, so 20.0 and
                    // later are never returned.
                    for (int exc_ver = 14; exc_ver < 20; exc_ver++)
                    {
                        string excelVer = Convert.ToString(exc_ver) + ".0";

                        if (ver == excelVer)
                        {
                            try
                            {
                                RegistryKey officeVersionKey = officeKey.OpenSubKey(excelVer);
                                if (officeVersionKey != null)
                                {
                                    RegistryKey excel = officeVersionKey.OpenSubKey("Excel");
                                    if (excel != null)
                                    {
                                        RegistryKey excelInstallRoot = excel.OpenSubKey("InstallRoot");
                                        if (excelInstallRoot != null)
                                        {
                                            System.Diagnostics.Trace.WriteLine("GetInstalledExcelVersion = " + ver);
                                            return ver;
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                }
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("GetInstalledExcelVersion Software\\Microsoft\\Office = null");
            }

            return string.Empty;
        }

        /// <summary>
        /// Writes RequireAddinSig = 1 under HKCU for the given version; when the Security key does
        /// not exist it is not created and nothing is written.
        /// </summary>
        private static void _SetRequireAddinSig(RegistryView rv, string version)
        {
            RegistryKey securityKey = null;

            try
            {
                RegistryKey localKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, rv);
                // ReadWriteSubTree opens the key writable, which SetValue below needs.
                securityKey = localKey.OpenSubKey(@"SOFTWARE\Microsoft\Office\" + version + @"\Excel\Security", RegistryKeyPermissionCheck.ReadWriteSubTree);

                if (securityKey != null)
                {
                    securityKey.SetValue("RequireAddinSig", 1);
                }
            }
            catch (Exception exc)
            {
                System.Diagnostics.Trace.WriteLine("Ixnenex _SetRequireAddinSig.error: " + exc.Message);
            }
        }

        public static void Test1()
        {
            Console.WriteLine("\r\nExists Certs Name and Location");
            Console.WriteLine("------ ----- -------------------------");

            // Lists every store that cannot be opened with OpenExistingOnly, for each location and
            // store name; stores that open are not printed.
            foreach (StoreLocation storelocation in (StoreLocation[])Enum.GetValues(typeof(StoreLocation)))
            {
                foreach (StoreName storename in (StoreName[])Enum.GetValues(typeof(StoreName)))
                {
                    X509Store store = new X509Store(storename, storelocation);
                    try
                    {
                        store.Open(OpenFlags.OpenExistingOnly);
                    }
                    catch (CryptographicException)
                    {
                        Console.WriteLine("No           {0}, {1}", store.Name,
                            store.Location);
                    }
                }
                Console.WriteLine();
            }
            Console.ReadLine();
        }

        /// <summary>
        /// Adds and then removes the ObroVik certificate in the CurrentUser store; the store
        /// is not closed if an exception is thrown.
        /// </summary>
        public static void Test2()
        {
            X509Store store = new X509Store("TrustedPublisher", StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);

            byte[] cert = Resources.ObroVikBase64X509;

            X509Certificate2 x509served = new X509Certificate2(cert);
            store.Add(x509served);

            X509Certificate2Collection xx = store.Certificates;
            foreach (X509Certificate2 c in xx) { }

            store.Remove(x509served);

            X509Certificate2Collection xx1 = store.Certificates;
            foreach (X509Certificate2 c in xx1) { }

            store.Close();
        }
    }
}
