/*
 * A serializable snapshot of one conference participant's call, copied field by field from the
 * internal record so it can cross a WCF data contract. It holds no logic and keeps no link back to
 * its source.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace UccAPI
{
  [DataContract(Name = "UccConferenceCall")]
  public struct UccConferenceCall
  {
    [DataMember] public string UciCallId;
    [DataMember] public string Name;
    [DataMember] public string Number;
    [DataMember] public string PeerJabberId;
    [DataMember] public string AvatarHash;
    [DataMember] public bool IsAdmin;
    [DataMember] public System.DateTime EnteredTimestamp;
    [DataMember] public System.DateTime StartedTimestamp;
    [DataMember] public bool Listening;
    [DataMember] public bool Muted;
    [DataMember] public string RoomId;
    [DataMember] public UccCallState CallState;
    [DataMember] public bool Talking;
    [DataMember] public int WantToSpeak;

    /// <summary>
    /// Takes the values as they stand at the moment of the call. Later updates to the internal
    /// record only reach clients through a new snapshot.
    /// </summary>
    internal UccConferenceCall(UccConferenceCallInternal conferenceCallInfo)
    {
      UciCallId = conferenceCallInfo.UciCallId;
      // Prefers the name UCI delivered. Only when that is null or empty does it fall back to
      // ResolvedName, which SetResolvedPeerName fills in and which is cleared whenever the number
      // changes.
      Name = !string.IsNullOrEmpty(conferenceCallInfo.Name) ? conferenceCallInfo.Name : conferenceCallInfo.ResolvedName;
      // Number gets the display form, with the own country code possibly stripped, rather than the
      // raw UCI number or the canonical one.
      Number = conferenceCallInfo.NumberForDisplay;
      PeerJabberId = conferenceCallInfo.PeerJabberId;
      AvatarHash = conferenceCallInfo.AvatarHash;
      IsAdmin = conferenceCallInfo.IsAdmin;
      EnteredTimestamp = conferenceCallInfo.EnteredTimestamp;
      StartedTimestamp = conferenceCallInfo.StartedTimestamp;
      Listening = conferenceCallInfo.Listening;
      Muted = conferenceCallInfo.Muted;
      RoomId = conferenceCallInfo.RoomId;
      CallState = conferenceCallInfo.CallState;
      Talking = conferenceCallInfo.Talking;
      WantToSpeak = conferenceCallInfo.WantToSpeak;
    }
  }
}
