/*
 * Names calendar availability states, each sent by member name.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccOfficeCalendarState")]
    public enum UccOfficeCalendarState : int
    {
        [EnumMember]
        UccOfficeCalendarStateFree = 0,
        /// <summary>
        /// Busy and OutOfOffice take 1 and 2 by counting up from Free. Unknown is set back to 0, so
        /// it holds the same value as Free.
        /// </summary>
        [EnumMember]
        UccOfficeCalendarStateBusy,
        [EnumMember]
        UccOfficeCalendarStateOutOfOffice,
        [EnumMember]
        UccOfficeCalendarStateUnknown = 0,
    }
}
