/*
 * A heartbeat event with no payload, sent as a server connection event so that its delivery tests
 * whether a client callback still answers.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
  [DataContract(Name = "UccKeepAliveEvent")]
  public class UccKeepAliveEvent : UccEventBase
  {
    [DataMember]
    public override UccEventType EventType { get; set; } = UccEventType.UccKeepAliveEvent;

    [DataMember]
    public override UccEventTypeFilter EventFilter { get; set; } = UccEventTypeFilter.UccServerConnectionEvents;
  }
}
