/*
 * Declares the callback shape for event delivery and numbers the event kinds. It also defines a
 * bit mask for choosing which groups of events a client receives, and the property names of fax
 * list entries. The three enums carry data contract attributes, so their members travel by name.
 * UccEventType runs from 0 to 50 without gaps, while UccEventTypeFilter gives each group its own
 * bit.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Prototype method for handling an event
    /// </summary>
    public delegate void UccEventHandler(UccEventBase uccEvent);

    /// <summary>
    /// Every value from 0 to 50 is taken. The wire form is the member name, so
    /// VoicemailCallbackRequested and ResourceLevelChanged are sent without the Ucc prefix the
    /// other members carry.
    /// </summary>
    [DataContract(Name = "UccEventType")]
    public enum UccEventType : int
    {
        [EnumMember]
        UccServerConnectionStateEvent = 0,
        [EnumMember]
        UccOwnPresenceEvent = 1,
        [EnumMember]
        UccPhoneSelectionChangedEvent = 2,
        [EnumMember]
        UccNewCallEvent = 3,
        [EnumMember]
        UccCallStateChangedEvent = 4,
        [EnumMember]
        UccCallRemovedEvent = 5,
        [EnumMember]
        UccCallIdChangedEvent = 6,
        [EnumMember]
        UccRedialListChangedEvent = 7,
        [EnumMember]
        UccCdrListChangedEvent = 8,
        [EnumMember]
        UccVoicemailListChangedEvent = 9,
        [EnumMember]
        UccMonitorListChangedEvent = 10,
        [EnumMember]
        UccFaxListChangedEvent = 11,
        [EnumMember]
        UccFileTransmitEvent = 12,
        [EnumMember]
        UccFileReceiveRequestEvent = 13,
        [EnumMember]
        UccNewFaxEvent = 14,
        [EnumMember]
        UccFaxStateChangedEvent = 15,
        [EnumMember]
        UccFaxRemovedEvent = 16,
        [EnumMember]
        UccRedirectionsChangedEvent = 17,
        [EnumMember]
        UccMessageWaitingIndicationInfoEvent = 18,
        [EnumMember]
        UccFunctionKeysChangedEvent = 19,
        [EnumMember]
        UccFunctionKeyStateEvent = 20,
        [EnumMember]
        UccGetRedirectionsForKeyAsyncEvent = 21,
        [EnumMember]
        UccGetCallInfoForKeyAsyncEvent = 22,
        [EnumMember]
        UccSearchFunctionKeyAsyncEvent = 23,
        [EnumMember]
        UccChatSessionEvent = 24,
        [EnumMember]
        UccChatMessageEvent = 25,
        [EnumMember]
        UccNewConferenceEvent = 26,
        [EnumMember]
        UccConferenceRemovedEvent = 27,
        [EnumMember]
        UccNewConferenceCallEvent = 28,
        [EnumMember]
        UccConferenceCallStateChangedEvent = 29,
        [EnumMember]
        UccConferenceCallRemovedEvent = 30,
        [EnumMember]
        UccWavePlaybackStateEvent = 31,
        [EnumMember]
        UccTlsStateChangedEvent = 32,
        [EnumMember]
        UccClientSettingsChangedEvent = 33,
        [EnumMember]
        UccLineConfigChangedEvent = 34,
        [EnumMember]
        UccFmcPhonesChangedEvent = 35,
        [EnumMember]
        UccCallVideoWindowMouseButtonEvent = 36,
        [EnumMember]
        UccKeepAliveEvent = 37,
        [EnumMember]
        UccGenericErrorEvent = 38,
        [EnumMember]
        UccEventQueueTerminationEvent = 39,
        [EnumMember]
        UccIQueueAgentsInQueueEvent = 40,
        [EnumMember]
        UccIQueueAgentStateChangedEvent = 41,
        [EnumMember]
        UccIQueueAgentRemovedEvent = 42,
        [EnumMember]
        UccIQueueCallsInQueueEvent = 43,
        [EnumMember]
        UccIQueueCallEvent = 44,
        [EnumMember]
        UccIQueueGroupChangedEvent = 45,
        [EnumMember]
        UccIQueueStatisticsEvent = 46,
        [EnumMember]
        UccIQueueStatisticsChangedEvent = 47,
        [EnumMember]
        UccGroupSettingsChangedEvent = 48,
        [EnumMember]
        VoicemailCallbackRequested = 49,
        /// <summary>
        /// Every value here is written out, so a new member needs an unused number, 51 or above.
        /// </summary>
        [EnumMember]
        ResourceLevelChanged = 50
    }

    /// <summary>   
    /// These flags are used to activate and deactivate the events to be received by the client.
    /// </summary>
    [DataContract(Name = "UccEventTypeFilter")]
    public enum UccEventTypeFilter : int
    {
        /// <summary>
        /// Each member is a single distinct bit from 0x0001 up to 0x4000, fifteen in all, so masks
        /// can be joined with OR and tested with AND. For example, UccCallEvents | UccChatEvents is
        /// 0x0008 + 0x0200 = 0x0208, and (mask &amp; UccChatEvents) != 0 then holds.
        /// </summary>
        [EnumMember]
        UccEventsInternal = 0x0001,
        [EnumMember]
        UccServerConnectionEvents = 0x0002,
        [EnumMember]
        UccOwnStateAndSettingsEvents = 0x0004,
        [EnumMember]
        UccCallEvents = 0x0008,
        [EnumMember]
        UccListEvents = 0x0010,
        [EnumMember]
        UccFileTransferEvents = 0x0020,
        [EnumMember]
        UccFaxEvents = 0x0040,
        [EnumMember]
        UccRedirectionsEvents = 0x0080,
        [EnumMember]
        UccFunctionKeyEvents = 0x0100,
        [EnumMember]
        UccChatEvents = 0x0200,
        [EnumMember]
        UccConferenceEvents = 0x0400,
        [EnumMember]
        UccWavePlayerEvents = 0x0800,
        [EnumMember]
        UccKeepAliveEvents = 0x1000,
        [EnumMember]
        UccErrorEvents = 0x2000,
        /// <summary>
        /// UccIQueueEvents takes bit 14, so the next free bit for a new group is 0x8000.
        /// </summary>
        [EnumMember]
        UccIQueueEvents = 0x4000
    }

    /// <summary>
    /// Some events pass a list of list entries. This enum contains the names for all entries for each
    /// list type.
    /// </summary>
    [DataContract(Name = "UccFaxListEntryProperties")]
    public enum UccFaxListEntryProperties : int
    {
        /// <summary>
        /// No member sets a number, so they count up from id as 0 to groupId as 7. Moving or
        /// inserting a member renumbers those after it, though their wire names stay the same.
        /// </summary>
        [EnumMember]
        id,
        [EnumMember]
        calledNumber,
        [EnumMember]
        callerNumber,

        [EnumMember]
        callDescription,
        [EnumMember]
        folder,
        [EnumMember]
        receptionTime,
        /// <summary>
        /// The @ only lets the word partial stand as an identifier. The member's name, and so its
        /// wire name, is partial.
        /// </summary>
        [EnumMember]
        @partial,
        [EnumMember]
        groupId
    }
}
