/*
 * Compile-time string constants shared by the assembly attributes and by the cleanup form's log
 * header; because they are const, each value is built into every assembly that reads it.
 */
namespace Buildcnt
{
    internal struct SBuildCnt
    {
        public const string CYTEREN_ASSEMBLYVERSION        =  "7.3.1.181";
        public const string CYTEREN_ASSEMBLY_COMPANY      =  "CYTEREN GmbH";
        public const string CYTEREN_ASSEMBLY_COPYRIGHT    =  "Copyright CYTEREN GmbH";
        public const string CYTEREN_ASSEMBLY_PRODUCT      =  "CYTEREN";
        public const string CYTEREN_ASSEMBLY_TITLE        =  "CYTEREN";
        public const string CYTEREN_SIP_USERAGENT         =  "CYTEREN UCC (win) v{0}";
        public const string CYTEREN_APP_REGISTRY_KEYPATH  =  "SOFTWARE\\CYTEREN\\APP";
    }
}
