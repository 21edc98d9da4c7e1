/*
 * Names the stages and outcomes of a file transfer, 0 to 8. Error is 0, so an unset value reads as
 * Error rather than Initial.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccFileTransferResult")]
    public enum UccFileTransferResult : int
    {
        [EnumMember]
        Error = 0,
        [EnumMember]
        Initial = 1,
        [EnumMember]
        NegotiatingTransfer = 2,
        [EnumMember]
        Refused = 3,
        [EnumMember]
        NegotiatingStream = 4,
        [EnumMember]
        Negotiated = 5,
        [EnumMember]
        InProgress = 6,
        [EnumMember]
        Complete = 7,
        [EnumMember]
        Cancelled = 8,
    }
}
