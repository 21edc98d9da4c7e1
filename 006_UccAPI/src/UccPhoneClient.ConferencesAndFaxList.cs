/*
 * Keeps a local cache of conference rooms and their member calls in step with the UCI server, and
 * forwards conference and fax list commands to it. The cache is the list m_conferenceRooms plus
 * m_conferenceRoomDictionary keyed by room id, and every read and write of them happens while
 * m_activeCallsLock is held. GetRunningConferences rebuilds the cache from a full server query,
 * receiveConferenceCallState applies single call events on top of it, and RemoveTrashConferences
 * drops rooms with no matching UCI call. Conference commands and fax changes only pass a Do…
 * lambda to EnqueueSequentialAction, while fax list reads call the server directly on the caller's
 * thread.
 */
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.java.v30.values;
using java.util;
using NLog;
using System;
using System.Collections.Generic;
using UccNlog;

namespace UccAPI
{
    public partial class UccPhoneClient : UccSequentialActionProcessor, UciCallEvents, UciVoicemailListEvents, UciConferenceCallEvents, UciCallListEvents, UciCdrDataEvents, UciGroupEvents, UciFaxListEvents, UciFaxEvents, UciPhoneEvents, UciCcbsCallEvents, UciMonitorListEvents
    {
        /// <summary>
        /// Builds a fresh snapshot from two kinds of server query: first the list of room ids, then
        /// the calls in each room. All server calls run before the lock is taken, and only the
        /// final swap holds m_activeCallsLock, so readers see either the old cache or the complete
        /// new one, never a half-built list.
        /// </summary>
        private void GetRunningConferences()
        {
            m_logger.Trace("");
            // Without conference requests there is nothing to query. The existing state is kept as
            // it is.
            if (m_conferenceCallRequests == null)
                return;

            // The snapshot is collected in a local list so the shared fields stay untouched until
            // every room has been read.
            List<UccConferenceRoomInternal> conferenceRoomList = new List<UccConferenceRoomInternal>();
            // Any exception from a server call, a cast or a constructor ends the whole refresh
            // before the swap, so the previous cache stays in place.
            try
            {
                // Get all running conferences
                List allConferences = m_conferenceCallRequests.getAllConferences();
                // A null answer from the server counts as "no data", not as "no conferences". The
                // current rooms stay published.
                if (allConferences == null)
                    return;

                // The Java list is untyped, so each element is cast below. An element that is not
                // a string throws and ends the refresh through the catch.
                for (int i = 0; i < allConferences.size(); i++)
                {
                    String roomId = (String)allConferences.get(i);
                    // A null room id cannot be used for the follow-up query or as a dictionary
                    // key, so that entry is skipped.
                    if (roomId == null)
                        continue;

                    UccConferenceRoomInternal conferenceRoom = new UccConferenceRoomInternal(roomId);
                    // One server round trip is made per room, so the cost of a refresh grows with
                    // the number of running conferences.
                    List conferenceCalls = m_conferenceCallRequests.getAllConferenceCallsInRoom(roomId);
                    // If the call list for a room cannot be read, the room is dropped from this
                    // snapshot.
                    if (conferenceCalls == null)
                        continue;

                    // Null call entries are skipped, so a room whose list holds only nulls ends
                    // with no calls and is not published.
                    for (int j = 0; j < conferenceCalls.size(); j++)
                    {
                        ConferenceCall conferenceCall = (ConferenceCall)conferenceCalls.get(j);
                        if (conferenceCall == null)
                            continue;

                        // Each member is wrapped with m_phoneNumberConverter, the same converter
                        // receiveConferenceCallState uses, so members built here and members built
                        // from events carry numbers in the same form.
                        UccConferenceCallInternal tmpConfCall = new UccConferenceCallInternal(conferenceCall, m_phoneNumberConverter);
                        conferenceRoom.AddConferenceCall(tmpConfCall);
                    }

                    // Only rooms with at least one call are published. An empty room would
                    // otherwise show up in GetAllConferences with no members.
                    if (conferenceRoom.HasCalls)
                        conferenceRoomList.Add(conferenceRoom);
                }

                // Store the temporary values into the class variables
                lock (m_activeCallsLock)
                {
                    // The whole list is replaced at once. The dictionary is cleared and rebuilt
                    // by RoomId, so it holds the same rooms as the list.
                    m_conferenceRooms = conferenceRoomList;
                    // No events are enqueued in this swap, so clients are not told which rooms
                    // appeared or vanished through a refresh.
                    m_conferenceRoomDictionary.Clear();
                    foreach (UccConferenceRoomInternal conferenceRoom in conferenceRoomList)
                        m_conferenceRoomDictionary[conferenceRoom.RoomId] = conferenceRoom;
                }
            }
            catch (Exception ex)
            {
                // The log label names the per-room query even when the failure came from
                // getAllConferences or from a cast.
                m_logger.ErrorException("getAllConferenceCallsInRoom", ex);
            }
        }

        /// <summary>
        /// Drops every cached room in which none of the member calls has its UciCallId in
        /// m_uciCallIdDictionary. One match is enough to keep a room: a room with calls X and Y
        /// survives when only Y is a known UCI call. Unlike the hangup path in
        /// receiveConferenceCallState, this removal enqueues no events for clients.
        /// </summary>
        private void RemoveTrashConferences()
        {
            try
            {
                // The room list, the room dictionary and m_uciCallIdDictionary are all read and
                // changed while this lock is held.
                lock (m_activeCallsLock)
                {
                    // We need to iterate over all conferences
                    List<UccConferenceRoomInternal> conferencesToDelete = new List<UccConferenceRoomInternal>();
                    foreach (UccConferenceRoomInternal conferenceRoom in m_conferenceRooms)
                    {
                        // A room with no calls at all never sets this flag, so it is always
                        // removed.
                        bool found = false;

                        // Iterate over all calls in the conference
                        foreach (UccConferenceCallInternal conferenceCall in conferenceRoom.ConferenceCalls)
                        {
                            // Find a corresponding call with the same Uci-CallId
                            UccCallInternal uciCall = null;
                            // Only the presence of the key matters here; the out value is not
                            // used.
                            if (m_uciCallIdDictionary.TryGetValue(conferenceCall.UciCallId, out uciCall))
                            {
                                found = true;
                                break;
                            }
                        }

                        // No corresponding call found for conference
                        if (!found)
                        {
                            // We have a conference in memory where we do not have a related UCI call
                            conferencesToDelete.Add(conferenceRoom);
                        }
                    }

                    // Delete invalid conferences
                    foreach (UccConferenceRoomInternal conference in conferencesToDelete)
                    {
                        m_logger.Trace("Found conference room where we do not have a related UCI call: {0}", conference.RoomId);
                        // List and dictionary are updated together under the same lock, so both
                        // keep the same set of rooms.
                        m_conferenceRooms.Remove(conference);
                        m_conferenceRoomDictionary.Remove(conference.RoomId);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception logged here can leave the removal loop partway done, but each room
                // that was removed is gone from both the list and the dictionary.
                m_logger.ErrorException("", ex);
            }
        }


        /// <summary>
        /// Applies one server event for a single conference member to the cache and turns it into
        /// client events. There are three cases: a known room and a known call update or remove the
        /// member, a known room and a new call add it, and an unknown room is created with this
        /// call as its first member. A hangup for a call that is not cached is ignored in both
        /// new-call paths. A null conferenceCall throws on getId and is only logged.
        /// </summary>
        public void receiveConferenceCallState(ConferenceCall conferenceCall)
        {
            try
            {
                // Check if this is a new conference call
                String uciCallId = conferenceCall.getId();
                // A null room id makes the dictionary lookup below throw ArgumentNullException,
                // which the catch logs, so such an event changes nothing in the cache.
                String roomId = conferenceCall.getRoomId();

                // All cache changes and all enqueues below happen inside this lock, so events from
                // concurrent calls of this method reach the queue in the same order as their cache
                // changes.
                lock(m_activeCallsLock)
                {
                    // Check if we have an active conference at all
                    UccConferenceRoomInternal conferenceRoom;
                    // The room is looked up by the server room id. The call is then looked up
                    // inside that room by the UCI call id.
                    if (m_conferenceRoomDictionary.TryGetValue(roomId, out conferenceRoom))
                    {
                        // We have an active conference
                        UccConferenceCallInternal conferenceCallMember;
                        // A known member is updated in place rather than replaced, so the object
                        // held in the room stays the same.
                        if (conferenceRoom.DictionaryConfCalls.TryGetValue(uciCallId, out conferenceCallMember))
                        {
                            // We have an known conference call in the active conference
                            conferenceCallMember.Update(conferenceCall);

                            // Remove it if it is in Hangup-State
                            if (conferenceCallMember.CallState == UccCallState.CallStateHangup)
                            {
                                m_logger.Trace("Room: " + roomId + ", call " + uciCallId);
                                
                                // The member leaves the room at once on hangup; clients get the
                                // removal event, not a state change event with the hangup state.
                                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "ConferenceCall in state Hangup -> remove " + uciCallId + ", " + roomId);

                                // The call removed event is enqueued before any room removed
                                // event, so clients drop the member before the room.
                                conferenceRoom.RemoveConferenceCall(uciCallId);
                                // The removal event carries both ids, so a client can find the
                                // member without a lookup of its own.
                                ServerConnection.EventQueue.Enqueue(new UccConferenceCallRemovedEvent(uciCallId, roomId));

                                // Remove the conference-room if it is empty
                                if (conferenceRoom.HasCalls)
                                    return;

                                // The last member hung up. The room is removed from both the list
                                // and the dictionary, so a later event with the same room id
                                // creates a new room.
                                ServerConnection.EventQueue.Enqueue(new UccConferenceRemovedEvent(roomId));
                                // Both removals use the room object taken from the dictionary, so
                                // the list and the dictionary lose the same room.
                                if (m_conferenceRooms.Contains(conferenceRoom))
                                    m_conferenceRooms.Remove(conferenceRoom);
                                m_conferenceRoomDictionary.Remove(roomId);
                            }
                            else
                            {
                                // Notify the clients that the ConferenceCall was changed
                                ServerConnection.EventQueue.Enqueue(new UccConferenceCallStateChangedEvent(new UccConferenceCall(conferenceCallMember)));
                            }
                        }
                        else
                        {
                            // We have an unknown ConferenceCall

                            conferenceCallMember = new UccConferenceCallInternal(conferenceCall, m_phoneNumberConverter);

                            // Add call to room
                            if (conferenceCallMember.CallState == UccCallState.CallStateHangup)
                            {
                                // The member object built from the event is discarded, and the
                                // room keeps its current members.
                                m_logger.Trace("Unknown conference call in state hangup -> ignore");
                                return;
                            }

                            // A new member of a known room gets only a new call event, not a new
                            // room event.
                            m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "New ConferenceCall " + uciCallId + ", " + roomId);

                            // The member is in the room before its event is enqueued, so a client
                            // that reacts with GetAllConferenceCallsInRoom sees it once the lock
                            // is released. Name resolution starts only when the member has no name
                            // but has a canonical number.
                            conferenceRoom.AddConferenceCall(conferenceCallMember);

                            // Notify the clients
                            ServerConnection.EventQueue.Enqueue(new UccNewConferenceCallEvent(new UccConferenceCall(conferenceCallMember)));

                            // Resolve name
                            if (!UccUtils.HasName(conferenceCallMember.Name) && !string.IsNullOrEmpty(conferenceCallMember.CanonicalNumber))
                                ResolvePeerNameAsync(uciCallId, roomId, conferenceCallMember.CanonicalNumber);
                        }
                    }
                    else
                    {
                        // We do not have an active conference -> new room and new call
                        UccConferenceCallInternal conferenceCallMember = new UccConferenceCallInternal(conferenceCall, m_phoneNumberConverter);
                        // A hangup as the first event for an unknown room creates no room. This
                        // keeps empty rooms from appearing and being reported.
                        if (conferenceCallMember.CallState == UccCallState.CallStateHangup)
                        {
                            // No room is created, so the dictionary has no entry for this room id
                            // and a later non-hangup event for it starts a new room.
                            m_logger.Trace("Call for unknown conference call in state hangup -> ignore");
                            return;
                        }

                        // The log message names the call id first and the room id second, the same
                        // as the other conference logs in this method.
                        m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "New conference room " + uciCallId + ", " + roomId);

                        // Create a new room
                        conferenceRoom = new UccConferenceRoomInternal(roomId);
                        // The room is added to the list and the dictionary in the same locked
                        // section, so both always hold the same rooms.
                        m_conferenceRooms.Add(conferenceRoom);

                        // Add call to room
                        conferenceRoom.AddConferenceCall(conferenceCallMember);

                        // Add conferenceRoom to the dictionary
                        m_conferenceRoomDictionary[roomId] = conferenceRoom;

                        // Now create a public copy of the ConferenceCall
                        UccConferenceCall uccConferenceCall = new UccConferenceCall(conferenceCallMember);

                        // Notify the clients
                        ServerConnection.EventQueue.Enqueue(new UccNewConferenceEvent(uccConferenceCall));
                        // Both events share one public copy of the member. The new room event is
                        // enqueued first so clients create the room before they add its first
                        // member.
                        ServerConnection.EventQueue.Enqueue(new UccNewConferenceCallEvent(uccConferenceCall));

                        // Resolve name
                        if (!UccUtils.HasName(conferenceCallMember.Name) && !string.IsNullOrEmpty(conferenceCallMember.CanonicalNumber))
                            ResolvePeerNameAsync(uciCallId, roomId, conferenceCallMember.CanonicalNumber);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception leaves the cache as far as it got; for example, an exception in
                // the member constructor happens before any room or member is added.
                m_logger.ErrorException("receiveConferenceCallState", ex);
            }
        }

        /// <summary>
        /// The list is captured by reference in the lambda, so changes the caller makes to it
        /// before the action runs are seen by DoConference.
        /// </summary>
        internal void Conference(List<string> uciCallIds, string phoneId)
        {
            EnqueueSequentialAction(() => DoConference(uciCallIds, phoneId), "Conference");
        }
        /// <summary>
        /// Merges the given calls into one conference on phoneId with a single conference request.
        /// Video is removed from each call in list order first, so by the time the request is sent,
        /// or fails, every call has already been through RemoveVideoIfRequired.
        /// </summary>
        private void DoConference(List<string> uciCallIds, string phoneId)
        {
            m_logger.Info("()");
            // The field is copied once, so the null check and the request use the same object even
            // if the field is reset meanwhile.
            var callRequests = m_callRequests;
            if (callRequests == null)
                return;

            // A null or empty id list sends nothing and enqueues nothing.
            if (uciCallIds == null)
                return;

            if (uciCallIds.Count == 0)
                return;

            // The UCI request takes a java.util.List, so the ids are copied into a Java LinkedList
            // in the given order.
            LinkedList linkedList = new LinkedList();
            string uciCallIdsText = string.Empty;
            // RemoveVideoIfRequired is called outside the try below, so an exception from it ends
            // DoConference before any request is sent.
            foreach (string uciCallId in uciCallIds)
            {
                // Video is removed from each call before it is merged into the conference.
                RemoveVideoIfRequired(uciCallId);

                // Ids are copied as given: null or duplicate ids are not filtered and reach the
                // server request unchanged.
                linkedList.add(uciCallId);
                // Builds the log text only. For example, ids "a", "b", "c" become "a, b, c".
                if (string.IsNullOrEmpty(uciCallIdsText))
                    uciCallIdsText = uciCallId;
                else
                    uciCallIdsText = uciCallIdsText + ", " + uciCallId;
            }

            try
            {
                m_logger.Info("conference(" + uciCallIdsText + ", " + phoneId + ")");
                // The conference is not added to the local cache here; it appears only through
                // receiveConferenceCallState or a later refresh.
                callRequests.conference(linkedList, phoneId);
            }
            catch (Exception ex)
            {
                // The log label differs from the method name; it is the text to search for in the
                // logs.
                m_logger.ErrorException("StartConference", ex);
            }
        }

        internal void TransferToConference(string uciRoomId, string uciCallId)
        {
            EnqueueSequentialAction(() => DoTransferToConference(uciRoomId, uciCallId), "TransferToConference");
        }

        /// <summary>
        /// Moves one existing call into room uciRoomId. Unlike DoConference, video removal runs
        /// inside the try, so an exception there is logged and the transfer request is not sent.
        /// </summary>
        private void DoTransferToConference(string uciRoomId, string uciCallId)
        {
            m_logger.Trace("({0}, {1})", uciRoomId, uciCallId);
            // The field is read once into a local, the same pattern used by every Do… method in
            // this class.
            UciConferenceCallRequests conferenceCallRequests = m_conferenceCallRequests;

            if (conferenceCallRequests == null)
                return;

            try
            {
                RemoveVideoIfRequired(uciCallId);
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "TransferToConference(" + uciRoomId + ", " + uciCallId + ")");

                // No local state changes here; the moved call shows up as a conference member only
                // through later server events.
                conferenceCallRequests.transferToConference(uciRoomId, uciCallId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("transferToConference", ex);
            }
        }

        internal void JoinToConference(string uciRoomId, string phoneId)
        {
            EnqueueSequentialAction(() => DoJoinToConference(uciRoomId, phoneId), "JoinToConference");
        }

        /// <summary>
        /// Joins phoneId into room uciRoomId. The primary call on the phone is handled first,
        /// outside the try, so the join request is sent only after HoldOrDisconnectPrimaryCall has
        /// returned true.
        /// </summary>
        private void DoJoinToConference(string uciRoomId, string phoneId)
        {
            m_logger.Trace("({0}, {1})", uciRoomId, phoneId);

            UciConferenceCallRequests conferenceCallRequests = m_conferenceCallRequests;
            if (conferenceCallRequests == null)
                return;

            // If the primary call cannot be held or disconnected, no join is sent. This avoids two
            // active calls on the phone.
            if(!HoldOrDisconnectPrimaryCall())
                return;

            try
            {
                m_logger.Info("JoinToConference(" + uciRoomId + ", " + phoneId + ")");

                // The room id is passed as given; it is not checked against the local cache, so a
                // room unknown here can still be joined.
                conferenceCallRequests.joinToConference(uciRoomId, phoneId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("joinToConference", ex);
            }
        }

        internal void MuteToConference(string uciCallId, bool mute)
        {
            EnqueueSequentialAction(() => DoMuteToConference(uciCallId, mute), "MuteToConference");
        }

        /// <summary>
        /// Sends the mute flag for one member as given, so the same method mutes with true and
        /// unmutes with false.
        /// </summary>
        private void DoMuteToConference(string uciCallId, bool mute)
        {
            m_logger.Trace("({0}, {1})", uciCallId, mute);
            UciConferenceCallRequests conferenceCallRequests = m_conferenceCallRequests;
            if (conferenceCallRequests == null)
                return;

            try
            {
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, string.Format("MuteToConference({0}, {1})", uciCallId, mute));

                // The member's new state reaches the cache only when the server reports it through
                // receiveConferenceCallState.
                conferenceCallRequests.muteToConference(uciCallId, mute);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("muteToConference", ex);
            }
        }

        internal void ListenToConference(string uciCallId, bool listen)
        {
            EnqueueSequentialAction(() => DoListenToConference(uciCallId, listen), "ListenToConference");
        }

        /// <summary>
        /// Sends the listen flag for one member as given; true and false go to the same request.
        /// </summary>
        private void DoListenToConference(string uciCallId, bool listen)
        {
            m_logger.Trace("({0}, {1})", uciCallId, listen);
            UciConferenceCallRequests conferenceCallRequests = m_conferenceCallRequests;

            if (conferenceCallRequests == null)
                return;

            try
            {
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, string.Format("ListenToConference({0}, {1})", uciCallId, listen));

                conferenceCallRequests.listenToConference(uciCallId, listen);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("listenToConference", ex);
            }
        }

        internal void WantToTalkToConference(string uciCallId)
        {
            EnqueueSequentialAction(() => DoWantToTalkToConference(uciCallId), "WantToTalkToConference");
        }

        /// <summary>
        /// Takes a call id, not a room id, and sends it unchanged.
        /// </summary>
        private void DoWantToTalkToConference(string uciCallId)
        {
            m_logger.Trace("({0})", uciCallId);
            UciConferenceCallRequests conferenceCallRequests = m_conferenceCallRequests;

            if (conferenceCallRequests == null)
                return;

            try
            {
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "WantToTalkToConference(" + uciCallId + ")");

                conferenceCallRequests.wantToTalkToConference(uciCallId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("wantToTalkToConference", ex);
            }
        }

        internal void CallNumberToConference(string uciRoomId, string number)
        {
            EnqueueSequentialAction(() => DoCallNumberToConference(uciRoomId, number), "CallNumberToConference");
        }

        /// <summary>
        /// The number is passed unchanged; it is not run through m_phoneNumberConverter here.
        /// </summary>
        private void DoCallNumberToConference(string uciRoomId, string number)
        {
            m_logger.Trace("({0}, {1})", uciRoomId, number);
            UciConferenceCallRequests conferenceCallRequests = m_conferenceCallRequests;

            if (conferenceCallRequests == null)
                return;

            try
            {
                m_logger.Info("CallNumberToConference(" + uciRoomId + ", " + number + ")");

                // The new call joins the cache only when its first non-hangup state arrives
                // through receiveConferenceCallState.
                conferenceCallRequests.callNumberToConference(uciRoomId, number);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("callNumberToConference", ex);
            }
        }

        internal void HangupConferenceCall(string uciCallId)
        {
            EnqueueSequentialAction(() => DoHangupConferenceCall(uciCallId), "HangupConferenceCall");
        }

        /// <summary>
        /// Only the request is sent. The member stays in the cache until its hangup state arrives
        /// through receiveConferenceCallState.
        /// </summary>
        private void DoHangupConferenceCall(string uciCallId)
        {
            m_logger.Trace("({0})", uciCallId);
            UciConferenceCallRequests conferenceCallRequests = m_conferenceCallRequests;

            if (conferenceCallRequests == null)
                return;

            try
            {
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "Hangup ConferenceCall(" + uciCallId + ")");

                conferenceCallRequests.hangupCall(uciCallId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("hangupCall", ex);
            }
        }

        internal void LeaveConference(string uciRoomId)
        {
            EnqueueSequentialAction(() => DoLeaveConference(uciRoomId), "LeaveConference");
        }

        /// <summary>
        /// Sends only the room id and changes nothing in the local cache.
        /// </summary>
        private void DoLeaveConference(string uciRoomId)
        {
            m_logger.Trace("({0})", uciRoomId);
            UciConferenceCallRequests conferenceCallRequests = m_conferenceCallRequests;

            if (conferenceCallRequests == null)
                return;

            try
            {
                m_logger.Info("LeaveConference(" + uciRoomId + ")");

                conferenceCallRequests.leaveConference(uciRoomId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("leaveConference", ex);
            }
        }

        internal void QuitConference(string uciRoomId)
        {
            EnqueueSequentialAction(() => DoQuitConference(uciRoomId), "QuitConference");
        }

        /// <summary>
        /// Follows the same pattern as DoLeaveConference and differs only in the server request it
        /// sends.
        /// </summary>
        private void DoQuitConference(string uciRoomId)
        {
            m_logger.Trace("({0})", uciRoomId);
            UciConferenceCallRequests conferenceCallRequests = m_conferenceCallRequests;

            if (conferenceCallRequests == null)
                return;

            try
            {
                m_logger.Info("QuitConference(" + uciRoomId + ")");

                conferenceCallRequests.quitConference(uciRoomId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("quitConference", ex);
            }
        }

        /// <summary>
        /// Returns the room ids from the cache in the order of m_conferenceRooms, without
        /// contacting the server. Unlike GetAllConferenceCallsInRoom it does not check
        /// m_conferenceCallRequests, so cached rooms are listed even when that field is null.
        /// </summary>
        internal List<string> GetAllConferences()
        {
            // The caller gets a new list, so changing it does not touch the cache.
            List<string> roomIds = new List<string>();

            m_logger.Trace("");
            try
            {
                // Get all running conferences
                lock (m_activeCallsLock)
                {
                    foreach (UccConferenceRoomInternal conferenceRoom in m_conferenceRooms)
                        roomIds.Add(conferenceRoom.RoomId);
                }
            }
            catch (Exception ex)
            {
                // On an exception the ids gathered so far are still returned.
                m_logger.ErrorException("getAllConferenceCallsInRoom", ex);
            }

            return roomIds;
        }

        /// <summary>
        /// Returns public copies of the members of one cached room. It returns an empty list when
        /// the room id is unknown, the request object is missing or an exception occurs. The copies
        /// are made under the lock, so callers can use them without holding it.
        /// </summary>
        internal List<UccConferenceCall> GetAllConferenceCallsInRoom(string uciRoomId)
        {
            List<UccConferenceCall> confCallList = new List<UccConferenceCall>();

            m_logger.Trace("({0})", uciRoomId);
            // This checks for a server connection even though the data comes from the local cache.
            if (m_conferenceCallRequests == null)
                return confCallList;

            try
            {
                // Get all running conferences
                lock (m_activeCallsLock)
                {
                    foreach (UccConferenceRoomInternal conferenceRoom in m_conferenceRooms)
                    {
                        // The C# string != compares by value and is ordinal, so the room id must
                        // match in case as well.
                        if (conferenceRoom.RoomId != uciRoomId)
                            continue;

                        foreach (UccConferenceCallInternal conferenceCall in conferenceRoom.ConferenceCalls)
                        {
                            // Each member is returned as a new public UccConferenceCall, so
                            // callers never receive the internal object.
                            if (conferenceCall != null)
                                confCallList.Add(new UccConferenceCall(conferenceCall));
                        }

                        // Room ids are unique in the dictionary, so the search stops after the
                        // first match.
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception the members copied so far are still returned.
                m_logger.ErrorException("getAllConferenceCallsInRoom", ex);
            }

            return confCallList;
        }

        internal void AllHearInRoom(string uciRoomId)
        {
            EnqueueSequentialAction(() => DoAllHearInRoom(uciRoomId), "AllHearInRoom");
        }

        /// <summary>
        /// Sends the room id only; the resulting member states reach the cache through
        /// receiveConferenceCallState.
        /// </summary>
        private void DoAllHearInRoom(string uciRoomId)
        {
            m_logger.Trace("({0})", uciRoomId);
            UciConferenceCallRequests conferenceCallRequests = m_conferenceCallRequests;

            if (conferenceCallRequests == null)
                return;

            try
            {
                m_logger.Info("AllHearInRoom(" + uciRoomId + ")");

                conferenceCallRequests.allHearInRoom(uciRoomId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("allHearInRoom", ex);
            }
        }

        internal void AllCanSpeakInRoom(string uciRoomId)
        {
            EnqueueSequentialAction(() => DoAllCanSpeakInRoom(uciRoomId), "AllCanSpeakInRoom");
        }

        /// <summary>
        /// Sends the room id only, like DoAllHearInRoom, and differs only in the server request.
        /// </summary>
        private void DoAllCanSpeakInRoom(string uciRoomId)
        {
            m_logger.Trace("({0})", uciRoomId);
            UciConferenceCallRequests conferenceCallRequests = m_conferenceCallRequests;

            if (conferenceCallRequests == null)
                return;

            try
            {
                m_logger.Info("AllCanSpeakInRoom(" + uciRoomId + ")");

                conferenceCallRequests.allCanSpeakInRoom(uciRoomId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("allCanSpeakInRoom", ex);
            }
        }

        internal void OnlyOneCanSpeakInRoom(string uciCallId)
        {
            EnqueueSequentialAction(() => DoOnlyOneCanSpeakInRoom(uciCallId), "OnlyOneCanSpeakInRoom");
        }

        /// <summary>
        /// Unlike the two room-wide methods above, this one takes a call id, not a room id.
        /// </summary>
        private void DoOnlyOneCanSpeakInRoom(string uciCallId)
        {
            m_logger.Trace("({0})", uciCallId);
            UciConferenceCallRequests conferenceCallRequests = m_conferenceCallRequests;

            if (conferenceCallRequests == null)
                return;

            try
            {
                m_logger.LogWithUciCallId(LogLevel.Info, uciCallId, "OnlyOneCanSpeakInRoom(" + uciCallId + ")");

                conferenceCallRequests.onlyOneCanSpeakInRoom(uciCallId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("onlyOneCanSpeakInRoom", ex);
            }
        }

        internal void StartManagedConferenceById(string uciRoomId, string phoneId)
        {
            EnqueueSequentialAction(() => DoStartManagedConferenceById(uciRoomId, phoneId), "StartManagedConferenceById");
        }

        /// <summary>
        /// Sends the room id and phone id unchanged and changes nothing in the local cache.
        /// </summary>
        private void DoStartManagedConferenceById(string uciRoomId, string phoneId)
        {
            m_logger.Trace("({0}, {1})", uciRoomId, phoneId);
            UciConferenceCallRequests conferenceCallRequests = m_conferenceCallRequests;

            if (conferenceCallRequests == null)
                return;

            try
            {
                m_logger.Info("StartManagedConferenceById(" + uciRoomId + ", " + phoneId + ")");

                conferenceCallRequests.startManagedConferenceById(uciRoomId, phoneId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("startManagedConferenceById", ex);
            }
        }

        /// <summary>
        /// Reads one page of fax entries from the server on the caller's thread and maps them to
        /// UccFaxListEntry. The date range, folder, sort key and direction are translated to UCI
        /// types first, and endDate comes before startDate both here and in the server call. With
        /// no fax list request object, or on any exception, the result is an empty list, so an
        /// error and an empty folder give the same answer.
        /// </summary>
        internal List<UccFaxListEntry> GetFaxList(DateTime endDate, DateTime startDate, UccFaxFolder folder, string groupRestriction, UccFaxListEntryProperties orderBy, UccOrderDirection orderDirection, int startOffset, int requestCount)
        {
            List<UccFaxListEntry> faxList = new List<UccFaxListEntry>();

            try
            {
                if (m_faxListRequests != null)
                {
                    // Both bounds go through the same conversion, so they are adjusted in the same
                    // way.
                    java.util.Date endJavaDate = UccUtils.ConvertUciTimestampWithAdjustment(endDate);
                    java.util.Date startJavaDate = UccUtils.ConvertUciTimestampWithAdjustment(startDate);

                    FaxListEntryFolder uciFolder;
                    switch (folder)
                    {
                        case UccFaxFolder.FaxOld:
                            uciFolder = FaxListEntryFolder.OLD;
                            break;

                        case UccFaxFolder.FaxPrivate:
                            uciFolder = FaxListEntryFolder.PRIVATE;
                            break;

                        case UccFaxFolder.FaxSent:
                            uciFolder = FaxListEntryFolder.SENT;
                            break;

                        // Any folder value not listed here, including FaxNew, maps to NEW.
                        default: //FaxNew
                            uciFolder = FaxListEntryFolder.NEW;
                            break;
                    }

                    FaxListEntryProperties uciOrderBy;
                    // Each listed sort key maps to the UCI property of the same name.
                    switch (orderBy)
                    {
                        case UccFaxListEntryProperties.callDescription:
                            uciOrderBy = FaxListEntryProperties.callDescription;
                            break;
                        case UccFaxListEntryProperties.calledNumber:
                            uciOrderBy = FaxListEntryProperties.calledNumber;
                            break;
                        case UccFaxListEntryProperties.callerNumber:
                            uciOrderBy = FaxListEntryProperties.callerNumber;
                            break;
                        case UccFaxListEntryProperties.folder:
                            uciOrderBy = FaxListEntryProperties.folder;
                            break;
                        case UccFaxListEntryProperties.groupId:
                            uciOrderBy = FaxListEntryProperties.groupId;
                            break;
                        case UccFaxListEntryProperties.id:
                            uciOrderBy = FaxListEntryProperties.id;
                            break;
                        case UccFaxListEntryProperties.partial:
                            uciOrderBy = FaxListEntryProperties.partial;
                            break;
                        // Any other sort property maps to receptionTime.
                        default:
                            uciOrderBy = FaxListEntryProperties.receptionTime;
                            break;
                    }

                    OrderDirection uciOrderDirection;
                    switch (orderDirection)
                    {
                        case UccOrderDirection.OrderAscending:
                            uciOrderDirection = OrderDirection.ASCENDING;
                            break;
                        // Any value other than OrderAscending maps to descending.
                        default: //OrderDescending
                            uciOrderDirection = OrderDirection.DESCENDING;
                            break;
                    }

                    // First get all FAX lists
                    List faxListEntries = m_faxListRequests.getFaxList(endJavaDate, startJavaDate, uciFolder, groupRestriction, uciOrderBy, uciOrderDirection, startOffset, requestCount)?.getEntries();

                    // The convert the result to UccFaxListEntry list.
                    if (faxListEntries != null)
                    {
                        // A null reply from getFaxList and a reply with null entries both lead
                        // here with a null list and give an empty result.
                        for (int i = 0; i < faxListEntries.size(); i++)
                        {
                            // The Java list is untyped; an element that is not a FaxListEntry
                            // throws, and the catch returns only the entries mapped before it.
                            FaxListEntry faxListEntry = (FaxListEntry)faxListEntries.get(i);
                            // Null entries in the server list are skipped, so the result can be
                            // shorter than requestCount.
                            if (faxListEntry == null)
                                continue;

                            // Group ids are mapped to names with m_groupNameDictionary as it is at
                            // this moment.
                            UccFaxListEntry tmFaxListEntry = new UccFaxListEntry(faxListEntry, m_groupNameDictionary, PhoneNumberConverter);
                            // startOffset and requestCount go to the server unchanged and are not
                            // checked here.
                            faxList.Add(tmFaxListEntry);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The entries mapped before the exception are still returned.
                m_logger.ErrorException("getFaxList", ex);
            }

            return faxList;
        }

        internal void DeleteFaxListEntry(string faxEntryId)
        {
            EnqueueSequentialAction(() => DoDeleteFaxListEntry(faxEntryId), "DeleteFaxListEntry");
        }

        /// <summary>
        /// A null or empty id is rejected before the request field is read, so nothing is sent.
        /// </summary>
        private void DoDeleteFaxListEntry(string faxEntryId)
        {
            if (string.IsNullOrEmpty(faxEntryId))
                return;

            UciFaxListRequests faxListRequests = m_faxListRequests;
            if (faxListRequests == null)
                return;

            try
            {
                // The list changed event is enqueued only if the delete call returns without
                // throwing.
                faxListRequests.deleteFaxListEntry(faxEntryId);

                // Inform the GUI to reload the faxlist
                ServerConnection.EventQueue.Enqueue(new UccFaxListChangedEvent());
            }
            catch (Exception ex)
            {
                // On failure only the log entry is written and no changed event is queued.
                m_logger.ErrorException("deleteFaxListEntry", ex);
            }
        }

        internal void DeleteFaxListEntries(List<string> faxEntryIds)
        {
            EnqueueSequentialAction(() => DoDeleteFaxListEntries(faxEntryIds), "DeleteFaxListEntries");
        }

        /// <summary>
        /// Deletes many faxes with one request. Null and empty ids are filtered out first; for
        /// example ["a", "", null, "b"] sends a list of two ids, a and b.
        /// </summary>
        private void DoDeleteFaxListEntries(List<string> faxEntryIds)
        {
            // A null list sends nothing; an empty list ends at the size check below.
            if (faxEntryIds == null)
                return;

            UciFaxListRequests faxListRequests = m_faxListRequests;
            if (faxListRequests == null)
                return;

            LinkedList linkedList = new LinkedList();
            foreach (string faxEntryId in faxEntryIds)
            {
                if (!string.IsNullOrEmpty(faxEntryId))
                    linkedList.add(faxEntryId);
            }

            // If no valid id remains, no request is sent and no changed event is raised.
            if (linkedList.size() == 0)
                return;

            try
            {
                // One request covers all ids, and one changed event follows it, not one event per
                // entry.
                faxListRequests.deleteFaxListEntries(linkedList);
                
                // Inform the GUI to reload the faxlist
                ServerConnection.EventQueue.Enqueue(new UccFaxListChangedEvent());
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("deleteFaxListEntries", ex);
            }
        }

        internal void MoveFaxListEntry(string faxId, UccFaxFolder faxFolder)
        {
            EnqueueSequentialAction(() => DoMoveFaxListEntry(faxId, faxFolder), "MoveFaxListEntry");
        }

        /// <summary>
        /// Moves one fax to another folder. Unlike the folder switch in GetFaxList, this switch
        /// names FaxNew itself, and the preset NEW value takes the place of a default case.
        /// </summary>
        private void DoMoveFaxListEntry(string faxId, UccFaxFolder faxFolder)
        {
            if (string.IsNullOrEmpty(faxId))
                return;

            UciFaxListRequests faxListRequests = m_faxListRequests;
            if (faxListRequests == null)
                return;

            // The folder starts as NEW, so any enum value not listed below moves the fax to NEW.
            FaxListEntryFolder uciFolder = FaxListEntryFolder.NEW;
            switch (faxFolder)
            {
                case UccFaxFolder.FaxNew:
                    uciFolder = FaxListEntryFolder.NEW;
                    break;

                case UccFaxFolder.FaxPrivate:
                    uciFolder = FaxListEntryFolder.PRIVATE;
                    break;

                case UccFaxFolder.FaxOld:
                    uciFolder = FaxListEntryFolder.OLD;
                    break;

                case UccFaxFolder.FaxSent:
                    uciFolder = FaxListEntryFolder.SENT;
                    break;
            }

            try
            {
                // The changed event is queued only when the move returns without throwing.
                faxListRequests.moveFaxListEntry(faxId, uciFolder);

                // Inform the GUI to reload the faxlist
                ServerConnection.EventQueue.Enqueue(new UccFaxListChangedEvent());
            }
            catch (Exception ex)
            {
                // The same log label is used by DoMoveFaxListEntries, so the log entry alone does
                // not tell a single move from a bulk move.
                m_logger.ErrorException("MoveFax", ex);
            }
        }

        internal void MoveFaxListEntries(List<string> faxIds, UccFaxFolder faxFolder)
        {
            EnqueueSequentialAction(() => DoMoveFaxListEntries(faxIds, faxFolder), "MoveFaxListEntries");
        }

        /// <summary>
        /// Moves many faxes with one request. Ids are filtered before the folder is mapped, so a
        /// list that ends up empty returns before the switch.
        /// </summary>
        private void DoMoveFaxListEntries(List<string> faxIds, UccFaxFolder faxFolder)
        {
            if (faxIds == null)
                return;

            UciFaxListRequests faxListRequests = m_faxListRequests;
            if (faxListRequests == null)
                return;

            LinkedList linkedList = new LinkedList();

            foreach (string faxId in faxIds)
            {
                if (!string.IsNullOrEmpty(faxId))
                    linkedList.add(faxId);
            }

            // For example, a list holding only empty strings sends no request and queues no
            // changed event.
            if (linkedList.size() == 0)
                return;

            // The folder starts as NEW, so any enum value not listed below moves the faxes to NEW.
            FaxListEntryFolder uciFolder = FaxListEntryFolder.NEW;
            switch (faxFolder)
            {
                case UccFaxFolder.FaxNew:
                    uciFolder = FaxListEntryFolder.NEW;
                    break;

                case UccFaxFolder.FaxPrivate:
                    uciFolder = FaxListEntryFolder.PRIVATE;
                    break;

                case UccFaxFolder.FaxOld:
                    uciFolder = FaxListEntryFolder.OLD;
                    break;

                case UccFaxFolder.FaxSent:
                    uciFolder = FaxListEntryFolder.SENT;
                    break;
            }

            try
            {
                // The changed event is queued only when the move returns without throwing.
                faxListRequests.moveFaxListEntries(linkedList, uciFolder);

                // Inform the GUI to reload the faxlist
                ServerConnection.EventQueue.Enqueue(new UccFaxListChangedEvent());
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("MoveFax", ex);
            }
        }

        /// <summary>
        /// Calls the server on the caller's thread. It returns an empty string for an empty id, a
        /// missing request object or a failed call; otherwise the server's answer is returned as
        /// is.
        /// </summary>
        internal string GetFaxFileUrl(string faxId)
        {
            if (string.IsNullOrEmpty(faxId))
                return string.Empty;

            if (m_faxListRequests == null)
                return string.Empty;

            string result = string.Empty;

            try
            {
                // The field is read a second time here, unlike the local copy used in the Do…
                // methods.
                result = m_faxListRequests.getFaxFileUrl(faxId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("getFaxFileUrl", ex);
            }

            return result;
        }

        /// <summary>
        /// Asks the server for the fax as a Java file and opens a FileStream on its absolute path.
        /// The caller owns the returned stream and must dispose it. Null is returned for an empty
        /// id, a missing request object, a null file or path, or any exception, including one
        /// thrown while opening the file.
        /// </summary>
        internal System.IO.FileStream GetFaxFile(string faxId)
        {
            if (string.IsNullOrEmpty(faxId))
                return null;

            if (m_faxListRequests == null)
                return null;

            try
            {
                // The ?. turns a null file into a null path, which the check below treats like an
                // empty one.
                string fileName = m_faxListRequests.getFaxFile(faxId)?.getAbsolutePath();

                // FileMode.Open needs the file to exist; if it is missing, the constructor throws
                // and the catch leads to a null result.
                if (!string.IsNullOrEmpty(fileName))
                    return new System.IO.FileStream(fileName, System.IO.FileMode.Open);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("getFaxFile", ex);
            }

            return null;
        }

        /// <summary>
        /// Runs ShowFax on a pool task through Task.Factory.StartNew instead of
        /// EnqueueSequentialAction, so it does not go through that queue and the caller does not
        /// wait for it.
        /// </summary>
        internal void ShowFaxAsync(string faxId)
        {
            m_logger.Trace("");
            // The try inside the lambda catches every exception from ShowFax, so the task never
            // ends faulted.
            Action action = () =>
            {
                try
                {
                    ShowFax(faxId);
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("ShowFaxAsync", ex);
                }
            };

            // The returned Task is not kept, so nothing waits for the fax to be shown.
            System.Threading.Tasks.Task.Factory.StartNew(action);
        }
    }
}
