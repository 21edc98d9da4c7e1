/////////////////////////////////////////////////////////
// This File is auto generated, don't touch manually!! //
/////////////////////////////////////////////////////////
namespace Buildcnt {
    /// <summary>
    /// Holds build-stamped constants used across the program; as const strings they are copied into
    /// each calling assembly when it is compiled.
    /// </summary>
    internal struct SBuildCnt {
        public const string CYTEREN_ASSEMBLYVERSION = "7.3.1.181";
        public const string CYTEREN_ASSEMBLY_COMPANY = "CYTEREN GmbH";
        public const string CYTEREN_ASSEMBLY_COPYRIGHT = "Copyright CYTEREN GmbH";
        public const string CYTEREN_ASSEMBLY_PRODUCT = "CYTEREN";
        public const string CYTEREN_ASSEMBLY_TITLE = "CYTEREN";
        /// <summary>
        /// The {0} placeholder is filled in by a caller through string.Format.
        /// </summary>
        public const string CYTEREN_SIP_USERAGENT = "CYTEREN UCC (win) v{0}";
        /// <summary>
        /// Registry subkey path; it names no hive, so the caller picks the root key.
        /// </summary>
        public const string CYTEREN_APP_REGISTRY_KEYPATH = @"SOFTWARE\CYTEREN\APP";
    }
}
