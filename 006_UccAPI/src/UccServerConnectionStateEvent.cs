/*
 * Event contract reporting the combined server connection state. It carries separate states for
 * the main, SIP and REST connections, the connected flags for UCI, SIP, REST and chat, and an
 * error message with a code. It is delivered under the server connection filter category.
 */
using System;
using System.Runtime.Serialization;

namespace UccAPI
{
  [DataContract(Name = "UccServerConnectionStateEvent")]
  public class UccServerConnectionStateEvent : UccEventBase
  {
    /// <summary>
    /// The parameter order differs from the property order: errorCode comes after the three
    /// connection flags and before chatConnected, so callers must pass the arguments in that exact
    /// order.
    /// </summary>
    internal UccServerConnectionStateEvent(UccServerConnectionState connectionState, UccSipConnectionState sipConnectionState,  UccRestConnectionState restConnectionState, String errorMessage, bool uciConnected, bool sipConnected, bool restConnected, int errorCode, bool chatConnected)
    {
      ConnectionState = connectionState;
      SipConnectionState = sipConnectionState;
      RestConnectionState = restConnectionState;
      ErrorMessage = errorMessage;
      ErrorCode = errorCode;
      UciConnected = uciConnected;
      SipConnected = sipConnected;
      RestConnected = restConnected;
      ChatConnected = chatConnected;
    }

    [DataMember]
    public UccServerConnectionState ConnectionState { get; set; }

    [DataMember]
    public UccSipConnectionState SipConnectionState { get; set; }

    [DataMember]
    public UccRestConnectionState RestConnectionState { get; set; }

    [DataMember]
    public string ErrorMessage { get; set; }

    [DataMember]
    public int ErrorCode { get; set; }

    [DataMember]
    public bool UciConnected { get; set; }

    [DataMember]
    public bool SipConnected { get; set; }

    [DataMember]
    public bool RestConnected { get; set; }

    [DataMember]
    public bool ChatConnected { get; set; }

    /// <summary>
    /// The getter is fixed and the empty setter discards any value assigned during deserialization,
    /// so a client always sees this event type.
    /// </summary>
    [DataMember]
    public override UccEventType EventType
    {
      get { return UccEventType.UccServerConnectionStateEvent; }
      set { }
    }

    [DataMember]
    public override UccEventTypeFilter EventFilter
    {
      get { return UccEventTypeFilter.UccServerConnectionEvents; }
      set { }
    }
  }
}
