using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Buildcnt;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyTitle(SBuildCnt.CYTEREN_ASSEMBLY_TITLE)]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany(SBuildCnt.CYTEREN_ASSEMBLY_COMPANY)]
[assembly: AssemblyProduct(SBuildCnt.CYTEREN_ASSEMBLY_PRODUCT)]
[assembly: AssemblyCopyright(SBuildCnt.CYTEREN_ASSEMBLY_COPYRIGHT)]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

// Setting ComVisible to false makes the types in this assembly not visible
// to COM components.  If you need to access a type in this assembly from
// COM, set the ComVisible attribute to true on that type.
[assembly: ComVisible(false)]

// The following GUID is for the ID of the typelib if this project is exposed to COM
[assembly: Guid("46b95efd-6ae1-47ee-bf8a-07eac066b5a6")]
[assembly: AssemblyVersion(SBuildCnt.CYTEREN_ASSEMBLYVERSION)]
[assembly: AssemblyFileVersion(SBuildCnt.CYTEREN_ASSEMBLYVERSION)]
