/*
 * Chooses the sort order. OrderDescending takes 1 by counting up from OrderAscending, which as 0
 * is the default.
 */
using System.Runtime.Serialization;
using UccAPI;

namespace UccAPI
{
    [DataContract(Name = "UccOrderDirection")]
    public enum UccOrderDirection : int
    {
        [EnumMember]
        OrderAscending = 0,
        [EnumMember]
        OrderDescending,        
    }

}
