using Buildcnt;

namespace UccAPI
{
    /// <summary>Version of the library as the build counter sets it.</summary>
    public static class UccInformation
    {
        public static string VersionStringFull => SBuildCnt.CYTEREN_ASSEMBLYVERSION;
    }
}
