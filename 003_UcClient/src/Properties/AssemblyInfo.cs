using System.Reflection;
using Buildcnt;

[assembly: AssemblyTitle("UcClient")]
[assembly: AssemblyCompany(SBuildCnt.CYTEREN_ASSEMBLY_COMPANY)]
[assembly: AssemblyProduct(SBuildCnt.CYTEREN_ASSEMBLY_PRODUCT)]
[assembly: AssemblyCopyright(SBuildCnt.CYTEREN_ASSEMBLY_COPYRIGHT)]
[assembly: AssemblyVersion(SBuildCnt.CYTEREN_ASSEMBLYVERSION)]
[assembly: AssemblyFileVersion(SBuildCnt.CYTEREN_ASSEMBLYVERSION)]
