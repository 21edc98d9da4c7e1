/*
 * Base contract for every event the server publishes. EventType tells a client which event it
 * received, and EventFilter is the category bit that UccEventQueue matches against each client's
 * subscription mask.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
  // Each KnownType entry lets the data contract serializer send a derived event where the contract
  // declares the base type. An event class left out of this list cannot be serialized through the
  // base type, so every new subclass must be added here.
  [DataContract(Name = "UccEventBase")]
  [KnownType(typeof(UccServerConnectionStateEvent))]
  [KnownType(typeof(UccOwnPresenceEvent))]
  [KnownType(typeof(UccPhoneSelectionChangedEvent))]
  [KnownType(typeof(UccTlsStateChangedEvent))]
  [KnownType(typeof(UccNewCallEvent))]
  [KnownType(typeof(UccCallStateChangedEvent))]
  [KnownType(typeof(UccCallVideoWindowMouseButtonEvent))]
  [KnownType(typeof(UccCallRemovedEvent))]
  [KnownType(typeof(UccCallIdChangedEvent))]
  [KnownType(typeof(UccNewConferenceEvent))]
  [KnownType(typeof(UccConferenceRemovedEvent))]
  [KnownType(typeof(UccNewConferenceCallEvent))]
  [KnownType(typeof(UccConferenceCallStateChangedEvent))]
  [KnownType(typeof(UccConferenceCallRemovedEvent))]
  [KnownType(typeof(UccRedialListChangedEvent))]
  [KnownType(typeof(UccCdrListChangedEvent))]
  [KnownType(typeof(UccVoicemailListChangedEvent))]
  [KnownType(typeof(UccFaxListChangedEvent))]
  [KnownType(typeof(UccMonitorListChangedEvent))]
  [KnownType(typeof(UccFileTransmitEvent))]
  [KnownType(typeof(UccFileReceiveRequestEvent))]
  [KnownType(typeof(UccNewFaxEvent))]
  [KnownType(typeof(UccFaxStateChangedEvent))]
  [KnownType(typeof(UccFaxRemovedEvent))]
  [KnownType(typeof(UccRedirectionsChangedEvent))]
  [KnownType(typeof(UccMessageWaitingIndicationInfoEvent))]
  [KnownType(typeof(UccFunctionKeysChangedEvent))]
  [KnownType(typeof(UccFunctionKeyStateEvent))]
  [KnownType(typeof(UccGetRedirectionsForKeyAsyncEvent))]
  [KnownType(typeof(UccGetCallInfoForKeyAsyncEvent))]
  [KnownType(typeof(UccSearchFunctionKeyAsyncEvent))]
  [KnownType(typeof(UccChatMessageEvent))]
  [KnownType(typeof(UccChatSessionEvent))]
  [KnownType(typeof(UccWavePlaybackStateEvent))]
  [KnownType(typeof(UccClientSettingsChangedEvent))]
  [KnownType(typeof(UccLineConfigChangedEvent))]
  [KnownType(typeof(UccFmcPhonesChangedEvent))]
  [KnownType(typeof(UccKeepAliveEvent))]
  [KnownType(typeof(UccGenericErrorEvent))]
  [KnownType(typeof(UccIQueueAgentsInQueueEvent))]
  [KnownType(typeof(UccIQueueCallsInQueueEvent))]
  [KnownType(typeof(UccIQueueAgentStateChangedEvent))]
  [KnownType(typeof(UccIQueueAgentRemovedEvent))]
  [KnownType(typeof(UccIQueueCallEvent))]
  [KnownType(typeof(UccGroupSettingsChangedEvent))]
  public abstract class UccEventBase
  {
    /// <summary>
    /// Declared with a setter so it can be a data member. Subclasses that return a constant use an
    /// empty setter, so a value written during deserialization is dropped.
    /// </summary>
    [DataMember]
    public abstract UccEventType EventType { get; set; }

    /// <summary>
    /// Must be a single category bit (or bits) of UccEventTypeFilter, because delivery is decided
    /// by a bitwise AND with the registered filter.
    /// </summary>
    [DataMember]
    public abstract UccEventTypeFilter EventFilter { get; set; }
  }
}
