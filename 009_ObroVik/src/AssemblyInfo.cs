using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.

[assembly: AssemblyTitle("WHERTICALABLBL_v1_1")]
[assembly: AssemblyDescription("Ixnenex Leading Zeros")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyProduct("RallaTec")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible 
// to COM components.  If you need to access a type in this assembly from 
// COM, set the ComVisible attribute to true on that type.

[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("5104d70b-25dd-4726-84b6-4edc08eaf70b")]

[assembly: AssemblyVersion("2026.1.3877.2566")]
[assembly: AssemblyFileVersion("2026.1.3877.2566")]
