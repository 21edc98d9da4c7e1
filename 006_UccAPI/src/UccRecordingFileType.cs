/*
 * Names two recording file kinds and None. None is 2, so the default 0 reads as VoicemailFile, not
 * None.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccRecordingFileType")]
    public enum UccRecordingFileType : int
    {
        [EnumMember]
        VoicemailFile = 0,
        [EnumMember]
        MonitoringFile = 1,
        [EnumMember]
        None = 2,
    }
}
