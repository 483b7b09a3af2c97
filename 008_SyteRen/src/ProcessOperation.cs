using System;
using System.IO;
using Microsoft.Win32;

namespace SyteRen
{
    /// <summary>
    /// A registrator operation. The class name tells the step: "Un..." removes the loader's COM
    /// registration, otherwise it is written; "...PERMACHINE" works under HKLM\Software\Classes,
    /// otherwise under HKCU\Software\Classes.
    /// Arguments: operation name, the folder holding IxnenexLoader.exe (default: this program's
    /// folder), the add-in (default: UltimateSuite).
    /// </summary>
    public class ProcessOperation
    {
        private readonly TextWriter output;

        public ProcessOperation(TextWriter output = null)
        {
            this.output = output ?? Console.Out;
        }

        public virtual void Do(string[] args)
        {
            // The runtime type name of the subclass picks the operation, so renaming a subclass
            // changes what it does.
            string name = GetType().Name;
            AddinCommandName addin = AddinCommandName.UltimateSuite;
            if (args.Length > 2)
                addin = (AddinCommandName)Enum.Parse(typeof(AddinCommandName), args[2]);
            AddinProtInfo info = GetAddinProtInfo(addin, args.Length > 1 ? args[1] : AppDomain.CurrentDomain.BaseDirectory);
            // Writing under HKLM generally needs elevated rights; without them CreateSubKey
            // throws.
            RegistryKey root = name.EndsWith("PERMACHINE") ? Registry.LocalMachine : Registry.CurrentUser;
            using (RegistryKey classes = root.CreateSubKey(@"Software\Classes"))
            {
                if (name.StartsWith("Un"))
                {
                    // The false argument lets a missing key pass, so unregistering twice succeeds.
                    classes.DeleteSubKeyTree(info.ProtID, false);
                    classes.DeleteSubKeyTree(@"CLSID\" + info.ProtClsID, false);
                    output.WriteLine("Unregistered " + info.ProtID + " " + info.ProtClsID + " from " + classes.Name);
                    return;
                }
                using (RegistryKey prot = classes.CreateSubKey(info.ProtID))
                {
                    prot.SetValue(string.Empty, info.ProtDesc);
                    prot.CreateSubKey("CLSID").SetValue(string.Empty, info.ProtClsID);
                }
                using (RegistryKey clsid = classes.CreateSubKey(@"CLSID\" + info.ProtClsID))
                {
                    clsid.SetValue(string.Empty, info.ProtDesc);
                    clsid.CreateSubKey("ProgID").SetValue(string.Empty, info.ProtID);
                    // LocalServer32 points COM at the loader executable for out-of-process
                    // activation.
                    clsid.CreateSubKey("LocalServer32").SetValue(string.Empty, info.Path);
                }
                output.WriteLine("Registered " + info.ProtID + " " + info.ProtClsID + " = " + info.Path + " in " + classes.Name);
            }
        }

        /// <summary>
        /// The loader registration and licence key of an add-in whose files are in targetDir.
        /// </summary>
        public AddinProtInfo GetAddinProtInfo(AddinCommandName addin, string targetDir)
        {
            bool business = addin == AddinCommandName.UltimateSuiteBusiness;
            AddinProtInfo info = new AddinProtInfo();
            info.Addin = addin;
            info.MarketingName = business ? "Ultimate Suite for Excel Business" : "Ultimate Suite for Excel";
            info.FullAddinName = "Ixnenex " + info.MarketingName;
            info.ProtID = business ? "AdxProColThread.ProColBusinessThread25" : "AdxProColThread.ProColPersonalThread25";
            info.ProtClsID = business ? "{3D617CE6-C7CF-4B1D-86B4-0000000000B5}" : "{3D617CE6-C7CF-4B1D-86B4-000000000025}";
            info.ProtDesc = info.FullAddinName + " loader";
            // A null targetDir gives the bare file name "IxnenexLoader.exe".
            info.Path = Path.Combine(targetDir ?? string.Empty, "IxnenexLoader.exe");
            info.ProductProtKey = business ? @"Ixnenex\Ultimate Suite for Microsoft Excel Business" : @"Ixnenex\Ultimate Suite for Microsoft Excel";
            return info;
        }
    }
}
