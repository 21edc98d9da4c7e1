/*
 * Names the fields of a redirect setting, each sent by member name through the data contract.
 */
using System;
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name= "UccRedirectSettingsProperties")]
    public enum UccRedirectSettingsProperties : int
    {
        /// <summary>
        /// Only Type has a number, and the rest count up from it, CalledNumber at 1 through
        /// LastDestinationNumber at 9. Inserting a member renumbers every member after it.
        /// </summary>
        [EnumMember]
        Type = 0,
        [EnumMember]
        CalledNumber,
        [EnumMember]
        GroupId,
        [EnumMember]
        EWabled,
        [EnumMember]
        DestinationType,
        [EnumMember]
        Destination,
        [EnumMember]
        Mailboxes,
        [EnumMember]
        Timeout,
        [EnumMember]
        LastDestinationMailbox,
        [EnumMember]
        LastDestinationNumber
    }
}
