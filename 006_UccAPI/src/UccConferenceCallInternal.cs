/*
 * Keeps the server-side state of one conference participant's call and refreshes it from each UCI
 * ConferenceCall update. Init sets defaults, then Update copies the values in. Update only runs
 * phone number conversion when the number actually changes, and it logs a summary only when a
 * tracked field changed. SetResolvedPeerName can later attach a looked-up name, but only while the
 * call still carries the canonical number that was looked up.
 */
using NLog;
using de.cyteren.integration.uci.java.v30.types;
using System;
using UccNlog;

namespace UccAPI
{
  internal class UccConferenceCallInternal
  {
    public bool IsAdmin { get; set; }
    public DateTime EnteredTimestamp { get; set; }
    public DateTime StartedTimestamp { get; set; }
    public string UciCallId { get; set; }
    public bool Listening { get; set; }
    public bool Muted { get; set; }
    public string Name { get; set; }
    public string ResolvedName { get; set; }
    public string Number { get; set; }
    public string NumberForDisplay { get; set; }
    public string CanonicalNumber { get; set; }
    public string PeerJabberId { get; set; }
    public string RoomId { get; set; }
    public string AvatarHash { get; set; }
    public UccCallState CallState { get; set; }
    public bool Talking { get; set; }
    public int WantToSpeak { get; set; }
    private static Logger m_logger = LogManager.GetCurrentClassLogger();    
    private UccPhoneNumberConverter m_phoneNumberConverter;    
    /// <summary>
    /// Hash of the last summary text written by Trace. It starts at 0 and is used to suppress
    /// identical consecutive log entries.
    /// </summary>
    private int m_lastLogMessageHash;

    internal UccConferenceCallInternal(ConferenceCall conferenceCall, UccPhoneNumberConverter phoneNumberConverter)
    {
      // Init runs before the first Update, so that Update compares against empty strings and
      // CallStateNone. With a UCI name of "Ann", for example, the first Update sees a change from
      // "" and logs a trace.
      CallState = UccCallState.CallStateNone;
      m_phoneNumberConverter = phoneNumberConverter;
      Init();
      Update(conferenceCall);
    }

    /// <summary>
    /// Admin flag, timestamps, room and call ID, listening, muted, talking and want-to-speak are
    /// always overwritten. Only state, name, avatar hash, number and Jabber ID count as changes
    /// that trigger Trace.
    /// </summary>
    internal void Update(ConferenceCall conferenceCall)
    {
      this.IsAdmin = conferenceCall.isAdmin().booleanValue();
      this.EnteredTimestamp = UccUtils.ConvertUciTimestampWithAdjustment(conferenceCall.getEnteredTimestamp());
      var duration = conferenceCall.getDuration();
      // The start time is derived backwards from the call duration. A duration of 90000 ms, for
      // example, gives now minus 90 s. A duration of zero or less keeps the previous value, which
      // at first is the time Init ran.
      if (duration > 0)
      {
        TimeSpan ts = TimeSpan.FromMilliseconds(duration);
        StartedTimestamp = DateTime.Now - ts;
      }
      this.RoomId = conferenceCall.getRoomId();
      this.UciCallId = conferenceCall.getId();

      var hasChanges = false;
      var callState = UccUtils.ConvertCallState(conferenceCall.getState());
      var number = conferenceCall.getNumber();
      var name = conferenceCall.getName();
      var avatarHash = conferenceCall.getAvatarHash();
      var peerJabberId = conferenceCall.getJabberId();

      if (callState != CallState)
      {
        hasChanges = true;
        CallState = callState;
      }

      if (!String.Equals(Name, name))
      {
        hasChanges = true;
        Name = name;
      }

      if (!String.Equals(AvatarHash, avatarHash))
      {
        hasChanges = true;
        AvatarHash = avatarHash;
      }

      // A new number makes any earlier resolved name and canonical form invalid, so both are reset
      // before the number is converted again. If the new number is null or empty, they stay empty.
      if (!String.Equals(Number, number))
      {
        hasChanges = true;
        Number = number;
        ResolvedName = String.Empty;
        CanonicalNumber = String.Empty;

        if (!String.IsNullOrEmpty(Number))
        {
          String canonicalNumber;
          String naturalNumber;
          String countrycode;
          // The canonical form is what SetResolvedPeerName later compares against. The natural
          // number and country code outputs are not used here.
          m_phoneNumberConverter.ConvertPhoneNumber(Number, UccPhoneNumberSource.IsUciCallerId, out naturalNumber, out countrycode, out canonicalNumber);
          CanonicalNumber = canonicalNumber;
          m_logger.Trace(Number + " -> " + CanonicalNumber);
          this.NumberForDisplay = m_phoneNumberConverter.StripOwnCountryCodeIfConfigured(Number, UccPhoneNumberSource.IsUciCallerId);
        }
      }

      if (!String.Equals(PeerJabberId, peerJabberId))
      {
        hasChanges = true;
        PeerJabberId = peerJabberId;
      }

      this.Listening = conferenceCall.isListening().booleanValue();
      this.Muted = conferenceCall.isMuted().booleanValue();
      this.Talking = conferenceCall.isTalking().booleanValue();
      // The Java value is cast to java.lang.Number and narrowed with intValue. A null value would
      // throw here rather than yield 0.
      var wantToSpeak = (java.lang.Number)conferenceCall.getWantToSpeak();
      this.WantToSpeak = wantToSpeak.intValue();

      if (hasChanges == false)
      {
        return;
      }

      // trace all changes
      Trace();
    }

    /// <summary>
    /// Builds the summary only when Info logging is enabled. If the text hashes the same as the
    /// last logged one, only "no change" is written under the call ID.
    /// </summary>
    private void Trace()
    {
      if (!m_logger.IsInfoEnabled)
      {
        return;
      }

      var traceMessage = new System.Text.StringBuilder();
      traceMessage.AppendLine();
      traceMessage.AppendLine();
      traceMessage.AppendLine("Conference Call ID: " + UciCallId);
      traceMessage.AppendLine("Room: " + RoomId);
      traceMessage.AppendLine(String.Format("State: {0}", CallState));
      traceMessage.AppendLine("Participant: " + Name + " / " + Number + " / " + CanonicalNumber);
      traceMessage.AppendLine(String.Format("Is conference admin: {0}", IsAdmin));
      traceMessage.AppendLine("Avatar hash: " + AvatarHash);
      traceMessage.AppendLine("JabberId: " + PeerJabberId);
      
      var traceMessageString = traceMessage.ToString();

      var currentLogMessageHash = traceMessageString.GetHashCode();
      if (currentLogMessageHash == m_lastLogMessageHash)
      {
        m_logger.LogWithUciCallId(LogLevel.Info, UciCallId, "no change");
        return;
      }
      m_lastLogMessageHash = currentLogMessageHash;

      m_logger.LogWithUciCallId(LogLevel.Info, UciCallId, traceMessageString);
    }

    private void Init()
    {
      IsAdmin = false;
      EnteredTimestamp = DateTime.Now;
      StartedTimestamp = DateTime.Now;
      UciCallId = String.Empty;
      AvatarHash = String.Empty;
      Listening = true;
      Muted = false;
      Name = String.Empty;
      Number = String.Empty;
      NumberForDisplay = String.Empty;
      PeerJabberId = String.Empty;
      RoomId = String.Empty;
      CallState = UccCallState.CallStateNone;
      Talking = false;
      WantToSpeak = 0;
    }

    /// <summary>
    /// A name resolved for an earlier number is ignored. The result is applied only if
    /// resolvedPeerNumber equals the current CanonicalNumber, and it is then merged with the UCI
    /// name into ResolvedName.
    /// </summary>
    internal void SetResolvedPeerName(string resolvedPeerNumber, string resolvedPeerName)
    {
      if(!String.Equals(CanonicalNumber, resolvedPeerNumber))
      {
        return;
      }
      
      ResolvedName = UccUtils.CombineNameString(Name, resolvedPeerName);
    }
  }
}
