/*
 * Event contracts for changes to the user's own state. The first carries telephony presence,
 * avatar hash, name, do-not-disturb and redirect-always flags. The second carries the primary
 * phone and the list of selectable phone IDs. Both report under the own-state-and-settings filter
 * category.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace UccAPI
{
  [DataContract(Name = "UccOwnPresenceEvent")]
  public class UccOwnPresenceEvent : UccEventBase
  {
    /// <summary>
    /// Only server code can create these. Clients receive them already filled in by
    /// deserialization.
    /// </summary>
    internal UccOwnPresenceEvent(UccTelephonyUserState ownTelephonyState, string ownAvatarHash, string ownName, Boolean doNotDisturb, Boolean redirectAlways)
    {
      OwnTelephonyState = ownTelephonyState;
      OwnAvatarHash = ownAvatarHash;
      OwnName = ownName;
      DoNotDisturb = doNotDisturb;
      RedirectAlways = redirectAlways;
    }

    [DataMember]
    public UccTelephonyUserState OwnTelephonyState { get; set; }

    [DataMember]
    public string OwnAvatarHash { get; set; }

    [DataMember]
    public string OwnName { get; set; }

    [DataMember]
    public bool DoNotDisturb { get; set; }

    [DataMember]
    public bool RedirectAlways { get; set; }

    /// <summary>
    /// The getter always returns the fixed type, and the empty setter discards any value assigned
    /// during deserialization.
    /// </summary>
    [DataMember]
    public override UccEventType EventType
    {
      get { return UccEventType.UccOwnPresenceEvent; }
      set { }
    }

    [DataMember]
    public override UccEventTypeFilter EventFilter
    {
      get { return UccEventTypeFilter.UccOwnStateAndSettingsEvents; }
      set { }
    }
  }

  [DataContract(Name = "UccPhoneSelectionChangedEvent")]
  public class UccPhoneSelectionChangedEvent : UccEventBase
  {
    internal UccPhoneSelectionChangedEvent(string primaryPhoneId, List<string> phoneIds)
    {
      PrimaryPhoneId = primaryPhoneId;
      // The list reference is stored as given, not copied.
      PhoneIds = phoneIds;
    }

    [DataMember]
    public string PrimaryPhoneId { get; set; }

    [DataMember]
    public List<string> PhoneIds { get; set; }

    [DataMember]
    public override UccEventType EventType
    {
      get { return UccEventType.UccPhoneSelectionChangedEvent; }
      set { }
    }

    [DataMember]
    public override UccEventTypeFilter EventFilter
    {
      get { return UccEventTypeFilter.UccOwnStateAndSettingsEvents; }
      set { }
    }
  }
}
