/*
 * Names the single chat history import source, value 0, which is also the default of the type.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccChatHistoryImportType")]
    public enum UccChatHistoryImportType : int
    {
        [EnumMember]
        ImportFromPsi = 0
    };
}
