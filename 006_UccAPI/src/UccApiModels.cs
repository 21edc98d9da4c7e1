/*
 * Defines the data-contract types that the UCC API exchanges with its clients: chat history
 * messages and sessions, live chat messages, chat room entries, phone numbers, resolved contacts
 * and FMC phone settings with their schedules. It also defines UccContactResolver, which handles
 * number-to-name lookups and contact searches through WCF callbacks that clients register. Several
 * model types are built internally from Java-side types such as RoomInfo, FmcPhone and
 * FmcScheduleEntry. UccContactResolver keeps the registered callbacks, the subset that reported
 * ready, and a queue of closed or faulted callbacks, all under one lock. It applies queued
 * removals before and after each lookup and calls into client code outside the lock. It also
 * merges per-source office calendar states into one cumulated state and raises an event when that
 * state changes.
 */
using de.cyteren.integration.uci.java.v30.types;
using java.text;
using java.util;
using NLog;
using org.jivesoftware.smack;
using org.jivesoftware.smackx.muc;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Threading.Tasks;

namespace UccAPI
{
    /// <summary>
    /// Stored chat message, filled by the internal constructor. SessionKey ties it to its
    /// UccChatHistorySession and BuddyKey to the buddy involved.
    /// </summary>
    [DataContract(Name = "UccChatHistoryMessage")]
    public class UccChatHistoryMessage
    {
        [DataMember]
        public long MessageKey { get; set; }
        [DataMember]
        public long SessionKey { get; set; }
        [DataMember]
        public long BuddyKey { get; set; }
        [DataMember]
        public DateTime Timestamp { get; set; }
        [DataMember]
        public bool Outbound { get; set; }
        [DataMember]
        public string PacketId { get; set; }
        [DataMember]
        public string MessageText { get; set; }

        internal UccChatHistoryMessage(long messageKey, long sessionKey, long buddyKey, DateTime timestamp, bool isOutbound, string packetId, string messageText)
        {
            MessageKey = messageKey;
            SessionKey = sessionKey;
            BuddyKey = buddyKey;
            Timestamp = timestamp;
            Outbound = isOutbound;
            MessageText = messageText;
            PacketId = packetId;
        }

        /// <summary>
        /// Returns only the message text, so a null MessageText yields null.
        /// </summary>
        public override string ToString()
        {
            return MessageText;
        }

        /// <summary>
        /// Evaluated from the current MessageText on every call, unlike UccChatMessage, which
        /// computes the flag once at construction.
        /// </summary>
        public bool IsMessageBig()
        {
            return UccUtils.IsChatMessageBig(MessageText);
        }
    }

    /// <summary>
    /// Stored chat session whose constructor also derives the display string ParticipantsString
    /// from the participant list.
    /// </summary>
    [DataContract(Name = "UccChatHistorySession")]
    public class UccChatHistorySession
    {
        [DataMember]
        public long SessionKey { get; set; }
        [DataMember]
        public string Subject { get; set; }
        [DataMember]
        public DateTime Timestamp { get; set; }
        [DataMember]
        public bool IsGroupChat { get; set; }
        [DataMember]
        public List<UccChatHistoryBuddy> Participants { get; set; }
        [DataMember]
        public string ParticipantsString { get; set;}

        /// <summary>
        /// Stores the given list itself rather than a copy and derives ParticipantsString from it
        /// once, so later changes to Participants do not refresh the string.
        /// </summary>
        internal UccChatHistorySession(long sessionKey, string subject, DateTime timestamp, bool isGroupChat, List<UccChatHistoryBuddy> participants)
        {
            SessionKey = sessionKey;
            Subject = subject;
            Timestamp = timestamp;
            IsGroupChat = isGroupChat;
            Participants = participants;

            string participantsString = string.Empty;
            List<string> roomPartners = new List<string>();
            string groupChatName = string.Empty;

            foreach (UccChatHistoryBuddy buddyItem in Participants)
            {
                // Own entries are skipped. Any entry whose JabberId contains "@chatrooms." is
                // taken as the room name, and if several match, the last one wins.
                if (!buddyItem.IsSelf)
                {
                    if (buddyItem.JabberId.Contains("@chatrooms."))
                        groupChatName = buddyItem.ToString();
                    else
                        roomPartners.Add(buddyItem.ToString());
                }
            }
            
            // Uses the default string comparer, which is culture-sensitive, so partners appear in
            // alphabetical order whatever their order in Participants.
            roomPartners.Sort();
            // The room prefix is used only for group chats. Example: a self entry, "beta", "alpha"
            // and a room entry "Team" give "Team: alpha, beta" when isGroupChat is true, and
            // "alpha, beta" when it is false.
            if (IsGroupChat && !string.IsNullOrEmpty(groupChatName))
                participantsString = groupChatName + ": ";
            // The first flag avoids a leading separator: "alpha" then "beta" produce "alpha", then
            // "alpha, beta", appended after any room prefix.
            bool first = true;
            foreach (string item in roomPartners)
            {
                if (first)
                {
                    participantsString += item;
                    first = false;
                }
                else
                    participantsString = participantsString + ", " + item;
            }

            ParticipantsString = participantsString;
        }

        /// <summary>
        /// Returns the precomputed participant string, so a session displays as its participants.
        /// </summary>
        public override string ToString()
        {
            return ParticipantsString;
        }
    }

    /// <summary>
    /// Live chat message exchanged with UCC API clients. It sorts by Timestamp and carries a
    /// derived ChatMessageKey built from its direction, time, peer and text.
    /// </summary>
    [DataContract(Name = "UccChatMessage")]
    public class UccChatMessage : IComparable
    {
        /// <summary>
        /// Not a data member. It is set once in the constructor and is not recomputed if
        /// MessageText is assigned later. A deserialized copy does not carry it, because
        /// DataContractSerializer ignores members without DataMember and does not run field
        /// initializers.
        /// </summary>
        private bool m_isChatMessageBig = false;
        /// <summary>
        /// Like the big flag, it is derived only in the constructor and is not serialized, so on a
        /// deserialized instance it is null.
        /// </summary>
        public string ChatMessageKey { get; private set; } = string.Empty;

        [DataMember]
        public string JabberIdPeer; // peer responsible for message (sender if from peer, recipient if outbound to peer)
        [DataMember]
        public string DisplayName;
        [DataMember]
        public string PacketId;
        [DataMember]
        public string SessionId; // "on client": null if 'Main Chat' with Peer, else peer from 'invitation' . Not used on UCC API Client.
        [DataMember]
        public string MessageText;
        [DataMember]
        public bool Outbound;
        [DataMember]
        public DateTime Timestamp;
        /// <summary>
        /// Has no DataMember attribute, so it is not serialized and is false on a deserialized
        /// copy.
        /// </summary>
        public bool ShowPopUp = false; // inbound['do_not_show_on_new_message'] means popup

        /// <summary>
        /// All fields are assigned before UpdateFlagsAndHashValues runs, because the key and the
        /// flag are derived from MessageText, Outbound, Timestamp and JabberIdPeer.
        /// </summary>
        internal UccChatMessage(string jabberIdPeer, string packetId, string sessionId, string messageText, bool outbound, DateTime timestamp, string displayName, bool showPopUp)
        {
            JabberIdPeer = jabberIdPeer;
            PacketId = packetId;
            SessionId = sessionId;
            MessageText = messageText;
            Outbound = outbound;
            Timestamp = timestamp;
            DisplayName = displayName;
            ShowPopUp = showPopUp;
            UpdateFlagsAndHashValues();
        }

        /// <summary>
        /// The key has the form Outbound/{time}/{hash} or Inbound/{peer}/{time}/{hash}. Time is
        /// Timestamp formatted to the second, and hash is the string hash of the text after CRLF is
        /// turned into LF, so "hi\r\n" and "hi\n" get the same key. Two outbound messages with
        /// equal text in the same second share a key, while inbound keys also differ by peer.
        /// </summary>
        private void UpdateFlagsAndHashValues()
        {
            m_isChatMessageBig = UccUtils.IsChatMessageBig(MessageText);

            if (Outbound)
            {
                // StableHash is not available, but unique outbound key not too required
                ChatMessageKey = string.Format("Outbound/{0}/{1}", Timestamp.ToString("yyyy-MM-dd-HH-mm-ss"), MessageText.Replace("\r\n", "\n")?.GetHashCode());
            }
            else
            {
                ChatMessageKey = string.Format("Inbound/{0}/{1}/{2}", JabberIdPeer, Timestamp.ToString("yyyy-MM-dd-HH-mm-ss"), MessageText.Replace("\r\n", "\n")?.GetHashCode());
            }
        }

        public bool IsMessageBig()
        {
            return m_isChatMessageBig;
        }

        /// <summary>
        /// Orders by Timestamp only. Any object that is not a UccChatMessage, including null,
        /// compares as equal (0).
        /// </summary>
        public int CompareTo(object obj)
        {
            UccChatMessage ucm = obj as UccChatMessage;
            if (ucm == null)
                return 0;

            return this.Timestamp.CompareTo(ucm.Timestamp);
        }
    }

    /// <summary>
    /// Entry in a chat room list. It either wraps a real room taken from a RoomInfo or is a
    /// placeholder for a roster group, marked by IsDummyForRosterGroup.
    /// </summary>
    [DataContract(Name = "UccChatRoomInfo")]
    public class UccChatRoomInfo
    {
        [DataMember]
        public string Jid { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsDummyForRosterGroup { get; set; }
        [DataMember]
        public string RosterGroupName { get; set; }

        /// <summary>
        /// Real room: Jid and Description come from the RoomInfo, while the display name is passed
        /// in separately. The roster-group fields are cleared.
        /// </summary>
        internal UccChatRoomInfo(RoomInfo roomInfo, string name)
        {
            Jid = roomInfo.getRoom();
            Name = name;
            Description = roomInfo.getDescription();
            
            IsDummyForRosterGroup = false;
            RosterGroupName = string.Empty;
        }

        /// <summary>
        /// Roster-group placeholder: the group name doubles as Description, and the flag marks the
        /// entry as not backed by a RoomInfo.
        /// </summary>
        internal UccChatRoomInfo(string jid, string name, string rosterGroupName)
        {
            Jid = jid;
            Name = name;
            RosterGroupName = rosterGroupName;
            Description = rosterGroupName;

            IsDummyForRosterGroup = true;
        }

        /// <summary>
        /// Leaves every property at its default: null strings and false.
        /// </summary>
        public UccChatRoomInfo()
        {

        }
    }

    [DataContract(Name = "UccPhoneNumber")]
    public class UccPhoneNumber
    {
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public UccPhoneNumberType NumberType { get; set; }
        [DataMember]
        public string Description { get; set; }

        public UccPhoneNumber()
        {

        }
    }

    /// <summary>
    /// Contact returned by resolver callbacks. ResolveNumberToName builds its display name from
    /// FirstName, LastName, Name and Company.
    /// </summary>
    [DataContract(Name = "UccResolvedContact")]
    public class UccResolvedContact : ICloneable
    {
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string Company { get; set; }
        [DataMember]
        public string PhoneNumber { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public List<string> EMailAddresses { get; set; }
        [DataMember]
        public List<UccPhoneNumber> PhoneNumbers { get; set; }
        [DataMember]
        public List<UccPhoneNumber> FaxNumbers { get; set; }
        [DataMember]
        public string PicturePath { get; set; }

        /// <summary>
        /// MemberwiseClone is shallow. The clone shares the EMailAddresses, PhoneNumbers and
        /// FaxNumbers lists with the original, so adding to a list through one object affects both.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
    
    /// <summary>
    /// Server-side registry of client resolver callbacks. A callback must be registered and then
    /// reported ready before any lookup uses it. Unregistering takes it out of the ready set at
    /// once, but it is removed from registration only at the next lookup.
    /// </summary>
    public class UccContactResolver
    {
        /// <summary>
        /// Raised by ResolverReady after the lock is released. It fires only when a callback is
        /// added to the ready set, so its argument is always true.
        /// </summary>
        internal event Action<bool> ExternalResolverReady;
        /// <summary>
        /// Raised by OfficeCalendarStateChanged with the old and new cumulated states, and only
        /// when they differ.
        /// </summary>
        internal event OfficeCalendarStateChangedHandler CumulatedOfficeCalendarStateChanged;

        internal bool IsHeadlessClient { get; }
        /// <summary>
        /// Guards m_wcfCallbacks, m_faultedOrClosedCallbacks, m_readyResolvers and writes to
        /// m_hasReadyResolvers. Client callbacks are always invoked outside it.
        /// </summary>
        private readonly object m_wcfCallbacksLock = new object();
        /// <summary>
        /// Maps each registered callback to the resolver name used in log output. An entry stays
        /// until RemoveFaultedOrClosedCallbacks removes it.
        /// </summary>
        private Dictionary<IUccContactResolverCallback, string> m_wcfCallbacks = new Dictionary<IUccContactResolverCallback, string>();
        /// <summary>
        /// Callbacks whose channel closed or faulted, or that unregistered. Lookups skip them, and
        /// the next RemoveFaultedOrClosedCallbacks purges them from m_wcfCallbacks.
        /// </summary>
        private List<IUccContactResolverCallback> m_faultedOrClosedCallbacks = new List<IUccContactResolverCallback>();

        /// <summary>
        /// Both caches are keyed by the trimmed number and are only added to with TryAdd, never
        /// removed or replaced. The first successful lookup for a number is therefore kept for the
        /// lifetime of this object.
        /// </summary>
        private ConcurrentDictionary<string, string> m_resolvedNumbersCache = new ConcurrentDictionary<string, string>();
        private ConcurrentDictionary<string, UccResolvedContact> m_resolvedContactsCache = new ConcurrentDictionary<string, UccResolvedContact>();
        /// <summary>
        /// Callbacks that reported ready. Only these are asked to resolve or search.
        /// m_hasReadyResolvers mirrors whether the set is non-empty, so early exits can check it
        /// without the lock.
        /// </summary>
        private HashSet<IUccContactResolverCallback> m_readyResolvers = new HashSet<IUccContactResolverCallback>();
        private bool m_hasReadyResolvers = false;

        /// <summary>
        /// Last state reported per calendar source name. Sources are never removed; a source that
        /// reports Free simply stops affecting the cumulated state.
        /// </summary>
        private ConcurrentDictionary<string, UccOfficeCalendarState> m_officeCalendarStateDictionary = new ConcurrentDictionary<string, UccOfficeCalendarState>();

        private readonly Logger m_logger;

        /// <summary>
        /// A headless client logs under the given name; otherwise the class logger is used.
        /// </summary>
        internal UccContactResolver(bool isHeadlessClient, string loggerName)
        {
            IsHeadlessClient = isHeadlessClient;
            if (IsHeadlessClient)
                m_logger = LogManager.GetLogger(loggerName);
            else
                m_logger = LogManager.GetCurrentClassLogger();
        }

        /* must be private, used on UCC API server side */

        internal void RegisterResolverCallback(string resolverName)
        {
            // Must run inside a WCF operation, because the client's callback channel is taken from
            // OperationContext.Current. The Closing and Faulted handlers are attached before the
            // duplicate check. A new callback starts registered but not ready and is used only
            // after ResolverReady(true). Errors are logged and not returned to the client.
            try
            {
                m_logger.Info("{0}", resolverName);

                var callback = OperationContext.Current.GetCallbackChannel<IUccContactResolverCallback>();
                if (callback == null)
                    return;

                OperationContext.Current.Channel.Closing += this.Channel_Closing;
                OperationContext.Current.Channel.Faulted += this.Channel_Faulted;

                lock (m_wcfCallbacksLock)
                {
                    if (m_wcfCallbacks.ContainsKey(callback))
                    {
                        m_logger.Trace("is duplicate");
                        return;
                    }

                    m_logger.Info("Add to callback list.");
                    m_wcfCallbacks.Add(callback, resolverName);
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// Adds the calling client's callback to the ready set or removes it, and recomputes
        /// m_hasReadyResolvers. Example: the first ResolverReady(true) raises
        /// ExternalResolverReady(true), a second one raises nothing, and ResolverReady(false)
        /// removes the callback without an event. Unlike the register methods, this one does not
        /// catch exceptions.
        /// </summary>
        internal void ResolverReady(bool isReady)
        {
            m_logger.Info("");

            var callback = OperationContext.Current.GetCallbackChannel<IUccContactResolverCallback>();
            if (callback == null)
                return;

            bool wasReadyBefore = false;

            lock (m_wcfCallbacksLock)
            {
                if (isReady)
                {
                    // wasReadyBefore is true only when the callback was not yet in the set, so the
                    // event means that this call made the callback ready.
                    wasReadyBefore = !m_readyResolvers.Contains(callback);
                    m_readyResolvers.Add(callback);
                    m_hasReadyResolvers = true;
                }
                else
                {
                    if (m_readyResolvers.Contains(callback))
                    {
                        m_readyResolvers.Remove(callback);
                        m_hasReadyResolvers = m_readyResolvers.Count != 0;
                    }
                }
            }

            if (wasReadyBefore)
                ExternalResolverReady?.Invoke(isReady);
        }

        /// <summary>
        /// A plain settable flag; nothing in this class reads it.
        /// </summary>
        public bool IsClientInterestedInCalendarState { get; set; }

        private UccOfficeCalendarState GetCumulatedOfficeCalendarState()
         {
            var states = m_officeCalendarStateDictionary.Values;

            // only return UccOfficeCalendarStateFree

            // if there is no other state
            // --> nothing supplied any state other than UccOfficeCalendarState.UccOfficeCalendarStateFree

            // if there are other states
            // --> only return none free state

            var cumState = UccOfficeCalendarState.UccOfficeCalendarStateFree;

            // An empty dictionary, or one holding only Free, leaves the result at Free.
            foreach (var state in states)
            {
                if (state == UccOfficeCalendarState.UccOfficeCalendarStateFree)
                    continue;

                if (cumState == UccOfficeCalendarState.UccOfficeCalendarStateFree)
                {
                    cumState = state;
                }
                else
                {
                    // Among non-free states, the one with the larger underlying enum value wins,
                    // so declaration order acts as priority. For example, A then B with B > A
                    // yields B, in whatever order the sources reported.
                    if (state > cumState)
                        cumState = state;
                }
            }

            return cumState;
        }

        /// <summary>
        /// The oldOfficeCalendarState argument and the cached old state are only logged. The
        /// decision rests on the cumulated state computed before and after the new state is stored.
        /// Example: with S1 = Free and S2 = X, S2 reporting X again, or S1 reporting any state
        /// below X, leaves X unchanged and raises nothing.
        /// </summary>
        internal void OfficeCalendarStateChanged(UccOfficeCalendarState oldOfficeCalendarState, UccOfficeCalendarState newOfficeCalendarState, string calendarSourceName)
        {
            m_logger.Info("{0}: Changed from {1} to {2}", calendarSourceName, oldOfficeCalendarState, newOfficeCalendarState);

            UccOfficeCalendarState oldMsState = UccOfficeCalendarState.UccOfficeCalendarStateFree;
            if (m_officeCalendarStateDictionary.TryGetValue(calendarSourceName, out oldMsState))
                m_logger.Info("Old cached state: {0}", oldMsState);

            // Computed before the write, so that the comparison sees the merged state without this
            // source's update.
            UccOfficeCalendarState oldCummulatedState = GetCumulatedOfficeCalendarState();
            m_officeCalendarStateDictionary[calendarSourceName] = newOfficeCalendarState;
            UccOfficeCalendarState newCummulatedState = GetCumulatedOfficeCalendarState();

            if (oldCummulatedState == newCummulatedState)
            {
                m_logger.Info("Cumulated state not changed: {0}", oldCummulatedState);
            }
            else
            {
                m_logger.Info("Cumulated state changed from {0} to {1}", oldCummulatedState, newCummulatedState);
                CumulatedOfficeCalendarStateChanged?.Invoke(oldCummulatedState, newCummulatedState);
            }
        }

        /// <summary>
        /// Detaches the handlers from the calling client's channel and queues its callback. The
        /// callback leaves the ready set at once but stays in m_wcfCallbacks until the next lookup
        /// purges it.
        /// </summary>
        internal void UnRegisterResolverCallback()
        {
            try
            {
                m_logger.Info("");

                var callback = OperationContext.Current.GetCallbackChannel<IUccContactResolverCallback>();
                if (callback == null)
                    return;

                OperationContext.Current.Channel.Closing -= this.Channel_Closing;
                OperationContext.Current.Channel.Faulted -= this.Channel_Faulted;

                UnRegisterCallback(callback);
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// Returns true when the calling client's callback is registered, whether or not it is
        /// ready, and then starts a fire-and-forget IsResolverReady call to that client. Any
        /// exception is logged and gives false.
        /// </summary>
        internal bool IsResolverCallbackRegistered()
        {
            try
            {
                var callback = OperationContext.Current.GetCallbackChannel<IUccContactResolverCallback>();
                if (callback == null)
                    return false;

                lock (m_wcfCallbacksLock)
                {
                    if (!m_wcfCallbacks.ContainsKey(callback))
                        return false;
                }

                // needed here? multiple implementations should not oppose each other at all 
                // if this breaks, each interface call could also have separate try/catch in place
                // but, it is very unlikely that the callback service is not available here and can become available in the mean time
                AsyncKeepAlivePingBack(callback);

                return true;
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
    }

            return false;
        }

        /// <summary>
        /// The sender is cast to the callback type and queued for removal. Any exception, including
        /// a failed cast, is logged rather than thrown.
        /// </summary>
        private void Channel_Faulted(object sender, EventArgs e)
        {
            try
            {
                m_logger.Warn("Callback channel faulted, UCC API client is gone");
                UnRegisterCallback((IUccContactResolverCallback)sender);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Same path as Channel_Faulted, but for an orderly close; both end in UnRegisterCallback.
        /// </summary>
        private void Channel_Closing(object sender, EventArgs e)
        {
            try
            {
                m_logger.Info("Callback channel closing, UCC API client is closing the connection");
                UnRegisterCallback((IUccContactResolverCallback)sender);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Removes the callback from the ready set first, even if it is not registered, and then
        /// queues it at most once. It does not change m_wcfCallbacks and raises no
        /// ExternalResolverReady; the actual removal waits for RemoveFaultedOrClosedCallbacks.
        /// </summary>
        private void UnRegisterCallback(IUccContactResolverCallback callback)
        {
            if (callback == null)
                return;

            try
            {
                lock (m_wcfCallbacksLock)
                {
                    // client is going away, never isready before
                    if (m_readyResolvers.Contains(callback))
                    {
                        m_readyResolvers.Remove(callback);
                        m_hasReadyResolvers = m_readyResolvers.Count != 0;
                    }

                    // A callback that has already been purged is not queued again, so the removal
                    // list does not collect stale entries.
                    if (!m_wcfCallbacks.ContainsKey(callback))
                    {
                        m_logger.Trace("Not in registered list anymore, ignore");
                        return;
                    }

                    if (m_faultedOrClosedCallbacks.Contains(callback))
                    {
                        m_logger.Trace("Already in 'removal' list");
                        return;
                    }

                    m_logger.Info("Add to 'removal' list");
                    m_faultedOrClosedCallbacks.Add(callback);
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// Lookups call this with null first, which only applies queued removals, and with the
        /// callbacks that threw at the end. Queued callbacks leave both the registration and the
        /// ready set.
        /// </summary>
        private void RemoveFaultedOrClosedCallbacks(List<IUccContactResolverCallback> brokenCallbacks)
        {
            lock (m_wcfCallbacksLock)
            {
                if (brokenCallbacks != null)
                {
                    m_logger.Warn("Remove all broken callbacks");
                    // Callbacks that threw during the current lookup are dropped from registration
                    // directly, without going through the queue.
                    foreach (var bakenCallback in brokenCallbacks)
                    {
                        if (m_wcfCallbacks.ContainsKey(bakenCallback))
                            m_wcfCallbacks.Remove(bakenCallback);
                    }
                }

                if (m_faultedOrClosedCallbacks.Count > 0)
                {
                    m_logger.Warn("Remove all closed or faulted callbacks");
                    foreach (var callback in m_faultedOrClosedCallbacks)
                    {
                        if (m_wcfCallbacks.ContainsKey(callback))
                        {
                            m_wcfCallbacks.Remove(callback);

                            if (m_readyResolvers.Contains(callback))
                            {
                                m_readyResolvers.Remove(callback);
                                m_hasReadyResolvers = m_readyResolvers.Count != 0;
                            }
                        }
                    }

                    // Cleared after the loop, including queued callbacks that were no longer
                    // registered.
                    m_faultedOrClosedCallbacks.Clear();
                }

            }
        }

        /// <summary>
        /// Returns false with an empty name and a null contact when the number is null, empty or
        /// only whitespace, or when no resolver is ready. A cache hit returns the cached name, and
        /// the contact if one is cached, without calling any client. Otherwise ready, non-queued
        /// callbacks are asked in dictionary order until one returns true with a non-null contact.
        /// </summary>
        public bool ResolveNumberToName(string number, out string resolvedName, out UccResolvedContact resolvedContact)
        {
            resolvedName = string.Empty;
            resolvedContact = null;

            if (string.IsNullOrEmpty(number))
                return false;
            
            number = number.Trim();

            if (string.IsNullOrEmpty(number))
                return false;

            if (!m_hasReadyResolvers)
                return false;

            // Only successful lookups are cached, so a number that no resolver could resolve is
            // asked again on the next call.
            if (m_resolvedNumbersCache.TryGetValue(number, out resolvedName))
            {
                m_resolvedContactsCache.TryGetValue(number, out resolvedContact);
                return true;
            }

            bool resolved = false;
            List<IUccContactResolverCallback> brokenCallbacks = null;
                    
            // remove all unused callbacks first
            RemoveFaultedOrClosedCallbacks(brokenCallbacks);

            // now try resolving by using all registered callbacks
            List<KeyValuePair<IUccContactResolverCallback, string>> callbacks = new List<KeyValuePair<IUccContactResolverCallback, string>>();
            // The snapshot is taken under the lock, so the client calls below run unlocked, and a
            // concurrent registration or removal cannot change the list being enumerated.
            lock (m_wcfCallbacksLock)
            {
                if (m_wcfCallbacks.Count > 0)
                {
                    foreach (var callback in m_wcfCallbacks)
                    {
                        if((m_faultedOrClosedCallbacks.Count > 0 &&  m_faultedOrClosedCallbacks.Contains(callback.Key)))
                        {
                            m_logger.Warn("Do not resolve number via closed / faulted callback");
                            continue;
                        }

                        if (!m_readyResolvers.Contains(callback.Key))
                        {
                            continue;
                        }

                        callbacks.Add(callback);
                    }
                }
            }

            // do not lock here!  
            // these callers are custom code, possibly long running, that could slow down contact management
            try
            {
                foreach (var callback in callbacks)
                {
                    try
                    {   
                        if (callback.Key.ResolveNumberToName(number, out resolvedName, out resolvedContact))
                        {
                            // A resolver that returns true with a null contact does not count, and
                            // the next one is asked.
                            if (resolvedContact == null)
                                continue;

                            resolved = true;
                            // The name the resolver returned is replaced by one built from the
                            // contact's fields.
                            resolvedName = UccUtils.MakeDisplayName(resolvedContact.FirstName, resolvedContact.LastName, resolvedContact.Name, resolvedContact.Company);
                            m_logger.Trace("Resolved number {0} to {1} using {2}", number, resolvedName, callback.Value);

                            // TryAdd keeps an entry that another thread added first, while this
                            // call still returns the name it built itself.
                            m_resolvedNumbersCache.TryAdd(number, resolvedName);
                            m_resolvedContactsCache.TryAdd(number, resolvedContact);
                            break;
                        }
                    }
                    catch (Exception e)
                    {
                        // A throwing callback is collected and dropped after the loop, so one
                        // failing client does not stop the others from being asked.
                        m_logger.WarnException("Calling resolver callback failed", e);

                        if (brokenCallbacks == null)
                            brokenCallbacks = new List<IUccContactResolverCallback>();
                        brokenCallbacks.Add(callback.Key);
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("Enumerating through resolver callbacks", e);
            }

            // remove all unusable callbacks again
            RemoveFaultedOrClosedCallbacks(brokenCallbacks);

            return resolved;
        }

        /// <summary>
        /// Returns without calling callback when no resolver is ready or callback is null.
        /// Otherwise the search runs as a thread-pool task and merges results from every ready
        /// resolver. The original, untrimmed searchString is passed to callback. An exception, such
        /// as a null searchString at Trim, is logged and callback is not called.
        /// </summary>
        internal void FindContactsByNameAsync(string searchString, FindContactsByNameCallback callback)
        {
            // multiple callbacks supported and searched through
            // fall back on client to filter duplicates

            // used by Outlook to provide contact list to ucc api clients

            // therefore, it is asynchronous
            // if this ever should not remain asynchronous, ResolveNumberToName has to stay replaced, too

            // ResolveNumberToName is replaced, too
            // because Outlook add-in has to resolve itself -> lead to "duplicate results problem"

            m_logger.Trace("");

            if (!HasReadyResolvers())
                return;

            List<UccResolvedContact> resolvedContacts = new List<UccResolvedContact>();

            if (callback == null)
                return;

            Task.Factory.StartNew(() =>
            {
                try
                {
                    FindContactsByName(searchString.Trim(), resolvedContacts);
                    callback(searchString, resolvedContacts);
                }
                catch (Exception e)
                {
                    m_logger.ErrorException("FindContactsByNameAsync", e);
                }
            });
        }

        /// <summary>
        /// Unlike ResolveNumberToName, this asks every ready resolver and appends all their
        /// contacts to resolvedContacts, so duplicates across resolvers stay in the list. Nothing
        /// is cached. It returns true when at least one resolver gave a non-empty list.
        /// </summary>
        internal bool FindContactsByName(string searchString, List<UccResolvedContact> resolvedContacts)
        {
            /* only used in conjunction with LDAP search implementations which not all are made obsolete yet  */

            List<IUccContactResolverCallback> brokenCallbacks = null;
            bool resolved = false;

            if (!m_hasReadyResolvers)
                return false;

            // remove all unused callbacks first
            RemoveFaultedOrClosedCallbacks(brokenCallbacks);

            // now try finding by using all registered callbacks
            List<KeyValuePair<IUccContactResolverCallback, string>> callbacks = new List<KeyValuePair<IUccContactResolverCallback, string>>();
            lock (m_wcfCallbacksLock)
            {
                if (m_wcfCallbacks.Count > 0)
                {
                    foreach (var callback in m_wcfCallbacks)
                    {
                        if ((m_faultedOrClosedCallbacks.Count > 0 && m_faultedOrClosedCallbacks.Contains(callback.Key)))
                        {
                            m_logger.Warn("Do not resolve number via closed / faulted callback");
                            continue;
                        }

                        if (!m_readyResolvers.Contains(callback.Key))
                        {
                            continue;
                        }

                        callbacks.Add(callback);
                    }
                }
            }

            // do not lock here!  
            // these callers are custom code, possibly long running, that could slow down contact management
            try
            {
                foreach (var callback in callbacks)
                {
                    try
                    {
                        List<UccResolvedContact> resolvedCallbackContacts = null;
                        // A resolver counts only if it returns true with a non-empty list; true
                        // with a null or empty list adds nothing.
                        if (callback.Key.FindContactsByName(searchString, out resolvedCallbackContacts) && resolvedCallbackContacts != null && resolvedCallbackContacts.Count > 0)
                        {
                            resolved = true;
                            resolvedContacts.AddRange(resolvedCallbackContacts);
                        }
                    }
                    catch (Exception e)
                    {
                        m_logger.WarnException("Calling resolver callback failed", e);

                        if (brokenCallbacks == null)
                            brokenCallbacks = new List<IUccContactResolverCallback>();
                        brokenCallbacks.Add(callback.Key);
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("Enumerating through resolver callbacks", e);
            }

            // remove all unusable callbacks again
            RemoveFaultedOrClosedCallbacks(brokenCallbacks);

            return resolved;
        }

        /// <summary>
        /// Reads the flag without the lock, so the answer can be out of date by the time a lookup
        /// runs. Lookups check membership in m_readyResolvers again under the lock.
        /// </summary>
        public bool HasReadyResolvers()
        {
            return m_hasReadyResolvers;
        }

        /// <summary>
        /// Fire-and-forget: the result of IsResolverReady is discarded, and a failure is only
        /// logged without unregistering the callback. Nothing else uses this call; it only reaches
        /// the client over its callback channel.
        /// </summary>
        internal void AsyncKeepAlivePingBack(IUccContactResolverCallback callback)
        {
            if (callback == null)
                return;

            // multiple implementations should not oppose each other at all 
            // if this ever break a fault handler has to be called

            // if this breaks, each interface call should also have separate try/catch in place

            Task.Factory.StartNew(() =>
            {
                try
                {
                    callback.IsResolverReady();
                }
                catch (Exception e)
                {
                    m_logger.ErrorException("IsResolverReady AsyncKeepAlivePingBack", e);
                }
            });
                    
        }
    }

    /// <summary>
    /// Immutable set of parameters for sending one file: recipient, local path, description and a
    /// DeleteTempFile flag, all fixed at construction.
    /// </summary>
    internal class UccFileTransmitInfo
    {

        internal UccFileTransmitInfo(string recipient, string localFileFullPath, string description, bool deleteTempFile)
        {
            Recipient = recipient;
            LocalFileFullPath = localFileFullPath;
            Description = description;
            DeleteTempFile = deleteTempFile;

        }

        internal string Recipient { get; }
        internal string LocalFileFullPath { get; }
        internal string Description { get; }
        internal bool DeleteTempFile { get; }
    }

    /// <summary>
    /// FMC phone settings with a list of schedule entries. The Schedules setter stores a copy of
    /// the list it is given.
    /// </summary>
    [DataContract(Name = "UccFmcPhone")]
    public class UccFmcPhone
    {
        /// <summary>
        /// A new phone starts with one default schedule entry that covers every day from 00:00 to
        /// 23:59.
        /// </summary>
        public UccFmcPhone()
        {
            FmcId = 0;
            TelephoneId = 0;
            Number = string.Empty;
            Delay = 0;
            ConfirmByDtmf = false;
            Active = false;
            m_scheduleEntries.Add(new UccFmcPhoneScheduleEntry());
        }

        /// <summary>
        /// Copies the scalar settings from the Java FmcPhone and converts each list item that is an
        /// FmcScheduleEntry; other items are skipped. No default entry is added, so a phone without
        /// schedules gets an empty list. The java.util.List is read by index with size() and get().
        /// </summary>
        internal UccFmcPhone(FmcPhone fmcPhone)
        {
            FmcId = fmcPhone.getFmcId();
            TelephoneId = fmcPhone.getTelephoneId();
            Number = fmcPhone.getNumber();
            Delay = fmcPhone.getDelay();
            ConfirmByDtmf = fmcPhone.isConfirm();
            Active = fmcPhone.isActive();

            List schedules = fmcPhone.getSchedules();

            lock (m_scheduleEntries)
            {
                for (int i = 0; i < schedules.size(); i++)
                {
                    FmcScheduleEntry fse = schedules.get(i) as FmcScheduleEntry;
                    if (fse != null)
                    {
                        var usFse = new UccFmcPhoneScheduleEntry(fse);
                        m_scheduleEntries.Add(usFse);
                    }
                }
            }
        }

        [DataMember]
        public int FmcId { get; set; }
        [DataMember]
        public int TelephoneId { get; set; }
        [DataMember]
        public string Number { get; set; }
        [DataMember]
        public int Delay { get; set; }
        [DataMember]
        public bool ConfirmByDtmf { get; set; }
        [DataMember]
        public bool Active { get; set; }

        /// <summary>
        /// The initializer covers constructed objects only. DataContractSerializer creates
        /// instances without running constructors or field initializers, so on a deserialized
        /// object this field is null until the Schedules setter runs.
        /// </summary>
        private List<UccFmcPhoneScheduleEntry> m_scheduleEntries = new List<UccFmcPhoneScheduleEntry>();
        [DataMember]
        public List<UccFmcPhoneScheduleEntry> Schedules
        {
            // Returns the stored list itself, not a copy, so callers can change it directly.
            get
            {
                lock (m_scheduleEntries)
                    return m_scheduleEntries;
            }
            // Creates a list when the field is null, as after deserialization, so that lock has an
            // object. It then replaces the field with a copy of value, so the caller's list and
            // the stored list stay separate.
            set
            {
                if (m_scheduleEntries == null)
                    m_scheduleEntries = new List<UccFmcPhoneScheduleEntry>();
                lock (m_scheduleEntries)
                    m_scheduleEntries = new List<UccFmcPhoneScheduleEntry>(value);
            }
        }
    }

    // to readonly, always
    [DataContract(Name = "UccFmcPhoneScheduleEntry")]
    public class UccFmcPhoneScheduleEntry
    {
        /// <summary>
        /// Default entry: active on all seven days for the whole day, from 00:00 to 23:59.
        /// </summary>
        public UccFmcPhoneScheduleEntry()
        {            
            Monday = true;
            Tuesday = true;
            Wednesday = true;
            Thursday = true;
            Friday = true;
            Saturday = true;
            Sunday = true;
            TimeBegin = "00:00";
            TimeEnd = "23:59";
        }

        /// <summary>
        /// Copies each weekday flag and the begin and end time strings from the Java entry
        /// unchanged.
        /// </summary>
        internal UccFmcPhoneScheduleEntry(FmcScheduleEntry scheduleEntry)
        {
            Monday = scheduleEntry.isMonday();
            Tuesday = scheduleEntry.isTuesday();
            Wednesday = scheduleEntry.isWednesday();
            Thursday = scheduleEntry.isThursday();
            Friday = scheduleEntry.isFriday();
            Saturday = scheduleEntry.isSaturday();
            Sunday = scheduleEntry.isSunday();
            TimeBegin = scheduleEntry.getTimeBegin();
            TimeEnd = scheduleEntry.getTimeEnd();
        }

        [DataMember]
        public bool Monday { get; set; }
        [DataMember]
        public bool Tuesday { get; set; }
        [DataMember]
        public bool Wednesday { get; set; }
        [DataMember]
        public bool Thursday { get; set; }
        [DataMember]
        public bool Friday { get; set; }
        [DataMember]
        public bool Saturday { get; set; }
        [DataMember]
        public bool Sunday { get; set; }
        [DataMember]
        public string TimeBegin { get; set; }
        [DataMember]
        public string TimeEnd { get; set; }
        
    }
}
