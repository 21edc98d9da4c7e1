// Stand-in for the UC server's UCI v30 request services: each answer is computed from the server's
// state (Directory, Telephony) and the request; changes go out as UCI events.
using System;
using System.Collections.Generic;
using System.Linq;
using de.cyteren.integration.uci.java.v30.exceptions;
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.java.v30.values;
using ikvm.@internal;
using JList = java.util.List;

namespace UcServer
{
    public static class UciRequests
    {
        public static IEnumerable<Tuple<object, java.lang.Class>> Create(Telephony t)
        {
            yield return Tuple.Create<object, java.lang.Class>(new SystemInfo(t), ClassLiteral<UciSystemRequests>.Value);
            yield return Tuple.Create<object, java.lang.Class>(new Account(t), ClassLiteral<UciAccountRequests>.Value);
            yield return Tuple.Create<object, java.lang.Class>(new UserStates(t), ClassLiteral<UciUserStateRequests>.Value);
            yield return Tuple.Create<object, java.lang.Class>(new Phones(t), ClassLiteral<UciPhoneRequests>.Value);
            yield return Tuple.Create<object, java.lang.Class>(new Calls(t), ClassLiteral<UciCallRequests>.Value);
            yield return Tuple.Create<object, java.lang.Class>(new Ccbs(t), ClassLiteral<UciCcbsCallRequests>.Value);
            yield return Tuple.Create<object, java.lang.Class>(new Conferences(t), ClassLiteral<UciConferenceCallRequests>.Value);
            yield return Tuple.Create<object, java.lang.Class>(new CallLists(t), ClassLiteral<UciCallListRequests>.Value);
            yield return Tuple.Create<object, java.lang.Class>(new VoicemailLists(t), ClassLiteral<UciVoicemailListRequests>.Value);
            yield return Tuple.Create<object, java.lang.Class>(new FaxLists(t), ClassLiteral<UciFaxListRequests>.Value);
            yield return Tuple.Create<object, java.lang.Class>(new Faxes(t), ClassLiteral<UciFaxRequests>.Value);
            yield return Tuple.Create<object, java.lang.Class>(new MonitorLists(t), ClassLiteral<UciMonitorListRequests>.Value);
            yield return Tuple.Create<object, java.lang.Class>(new FunctionKeys(t), ClassLiteral<UciFunctionKeyRequests>.Value);
            yield return Tuple.Create<object, java.lang.Class>(new Redirects(t), ClassLiteral<UciRedirectRequests>.Value);
            yield return Tuple.Create<object, java.lang.Class>(new FmcPhones(t), ClassLiteral<UciFmcPhoneRequests>.Value);
            yield return Tuple.Create<object, java.lang.Class>(new Groups(t), ClassLiteral<UciGroupRequests>.Value);
            yield return Tuple.Create<object, java.lang.Class>(new Queues(t), ClassLiteral<UciQueueRequests>.Value);
        }

        /// <summary>The entries in a time range, ordered by a field (default: newest first), one page of them.</summary>
        public static List<Entry> Page(IEnumerable<Entry> entries, string timeField, java.util.Date start, java.util.Date end, java.lang.Enum orderBy, OrderDirection direction, int offset, int count)
        {
            var from = Beans.Time(start);
            var to = Beans.Time(end);
            var selected = entries.Where(e => (from == null || e.Get<DateTime>(timeField) >= from) && (to == null || e.Get<DateTime>(timeField) <= to));
            var field = orderBy?.name() ?? timeField;
            Func<Entry, string> key = e => e.TryGetValue(field, out var v) ? v is DateTime d ? d.ToString("o") : v is int i ? i.ToString("D10") : v?.ToString() : "";
            var ordered = (direction == null ? orderBy == null : direction == OrderDirection.DESCENDING) ? selected.OrderByDescending(key, StringComparer.Ordinal) : selected.OrderBy(key, StringComparer.Ordinal);
            return ordered.Skip(Math.Max(0, offset)).Take(count > 0 ? count : int.MaxValue).ToList();
        }

        // A group restriction: "NON_GROUP" keeps the user's own entries, a group id that group's, none all.
        public static bool InGroup(Entry entry, string groupId) => Telephony.N(groupId) == null || (groupId == "NON_GROUP" ? !entry.Get<bool>("groupCall") && !entry.Get<bool>("groupFax") : entry.Get<string>("groupId") == groupId);

        public static Entry Find(List<Entry> entries, string id) => entries.FirstOrDefault(e => e.Id == id) ?? throw Telephony.Unknown("entry", id);
        // A moved list entry gets a new id; it is still found under its former ids (movedTo: former id -> new id).
        public static Entry Find(List<Entry> entries, string id, Dictionary<string, string> movedTo)
        {
            while (movedTo.TryGetValue(id, out var newId))
                id = newId;
            return Find(entries, id);
        }

        public static Entry Copy(Entry entry, string id)
        {
            var copy = new Entry();
            foreach (var field in entry)
                copy[field.Key] = field.Value;
            copy["id"] = id;
            return copy;
        }

        // A fax entry without the server's file path.
        public static Entry PublicFax(Entry entry) { var copy = Copy(entry, entry.Id); copy.Remove("file"); return copy; }

        public abstract class Requests : java.lang.Object
        {
            protected readonly Telephony T;
            protected Requests(Telephony telephony) { T = telephony; }
            protected User Me => Caller.Current.User;
            protected UciServer Server => T.Server;
        }

        public sealed class SystemInfo : Requests, UciSystemRequests
        {
            public SystemInfo(Telephony t) : base(t) { }
            public string getServerVersion() => "6.0.0.0";
            public string getTimeZoneId() => TimeZoneInfo.Local.Id == "Local" || TimeZoneInfo.Local.Id.Contains(" ") ? "UTC" : TimeZoneInfo.Local.Id;
            public GlobalLineConfiguration getGlobalLineConfiguration()
            {
                var numbers = T.Directory.Users.Select(u => u.Number).Concat(T.Directory.Queues.Select(q => q.Number)).OrderBy(n => n).ToList();
                return Beans.Make<GlobalLineConfiguration>("country", "DE", "countryCode", T.Directory.CountryCode, "areaCode", T.Directory.AreaCode, "externalPrefix", "0", "serviceNumbers", new string[0],
                    "localInternalNumberBlocks", new[] { Beans.Make<InternalNumberBlock>("prefix", "", "internalNumberRangeStart", numbers.First(), "internalNumberRangeEnd", numbers.Last()) });
            }
            public WebServerConfiguration getWebServerConfiguration() => Beans.Make<WebServerConfiguration>("httpPort", Program.HttpPort, "httpsPort", 0, "httpActive", true, "httpsActive", false, "redirectHttpToHttpsActive", false);
            public JList getPermissions(string filter) => Beans.List(T.Directory.Permissions.Where(p => Telephony.N(filter) == null || p.Contains(filter)).OrderBy(p => p));
            public bool requestPermission(string permission) => T.Directory.Permissions.Contains(permission);
        }

        public sealed class Account : Requests, UciAccountRequests
        {
            public Account(Telephony t) : base(t) { }
            public bool getPasswordChangeRequired() => false;
        }

        public sealed class UserStates : Requests, UciUserStateRequests
        {
            public UserStates(Telephony t) : base(t) { }
            public UserState getUserState() { lock (T.Lock) return T.UserStateOf(Me); }
            public string getUserName() => Me.Name;
            public void setDoNotDisturbSetting(bool doNotDisturb) { lock (T.Lock) { Me.DoNotDisturb = doNotDisturb; T.PublishUserState(Me); } }
            public void setChatPresenceMessage(string message) { lock (T.Lock) { Me.PresenceMessage = message; T.PublishUserState(Me); } }
        }

        public sealed class Phones : Requests, UciPhoneRequests
        {
            public Phones(Telephony t) : base(t) { }
            public JList getPhoneIds() { lock (T.Lock) return Beans.List(Me.PhoneIds); }
            public string getPrimaryPhoneId() { lock (T.Lock) return Me.PhoneIds[0]; }
            public void setPrimaryPhoneId(string phoneId)
            {
                lock (T.Lock)
                {
                    if (!Me.PhoneIds.Remove(phoneId))
                        throw Telephony.Unknown("phone", phoneId);
                    Me.PhoneIds.Insert(0, phoneId);
                    Server.Send<UciPhoneEvents>(Me, e => e.primaryPhoneChangedEvent(phoneId));
                }
            }
            public JList getAvailableServerAddresses() => Beans.List(new[] { Server.Host });
            public SoftPhoneConfig registerSipPhone(SoftPhoneSetting setting)
            {
                lock (T.Lock)
                {
                    var phoneId = Me.Login + "-" + (Telephony.N(setting?.getSoftPhoneId()) ?? "soft");
                    if (!Me.PhoneIds.Contains(phoneId))
                    {
                        Me.PhoneIds.Add(phoneId);
                        Server.Send<UciPhoneEvents>(Me, e => e.phonesChangedEvent(Beans.List(Me.PhoneIds)));
                    }
                    var info = Beans.Make<SoftPhoneRegistrationInfo>("sipUserId", phoneId);
                    Server.Send<UciPhoneEvents>(Me, e => e.newSoftPhoneRegisteredEvent(info));
                    // There is no SIP registrar behind the stand-in: the account data names this machine.
                    return Beans.Make<SoftPhoneConfig>("sipUserId", phoneId, "sipPassword", Me.Password, "sipIP", Server.Host, "sipPort", 5060);
                }
            }
        }

        public sealed class Calls : Requests, UciCallRequests
        {
            public Calls(Telephony t) : base(t) { }
            public JList getCallIds() { lock (T.Lock) return Beans.List(T.Legs.Values.Where(l => l.Owner == Me && !l.Member).Select(l => l.Id)); }
            public Call getCallState(string callId) { lock (T.Lock) return T.CallOf(T.Own(Me, callId)); }
            public string placeCallWithPhone(string destination, string phoneId, string callId) { lock (T.Lock) return T.Place(Me, destination, phoneId, callId); }
            public string placeCallWithNumber(string destination, string originatingNumber, string callId) { lock (T.Lock) return T.Place(Me, destination, null, callId); }
            public string placeConsultationCallWithPhone(string destination, string phoneId, string callId, string referenceCallId)
            {
                lock (T.Lock)
                {
                    var held = T.Own(Me, referenceCallId);
                    if (held.State == CallState.CONNECTED)
                        hold(held.Id);
                    return T.Place(Me, destination, phoneId, callId, true, held.Id);
                }
            }
            public void hangupCall(string callId) { lock (T.Lock) T.Hangup(T.Own(Me, callId)); }
            public void hold(string callId)
            {
                lock (T.Lock)
                {
                    var leg = T.Own(Me, callId);
                    if (leg.State != CallState.CONNECTED)
                        throw new UciIllegalArgumentException("The call " + callId + " is not connected.");
                    leg.State = CallState.PARKED;
                    T.Publish(leg);
                }
            }
            // Picks up a ringing call at the phone, or takes a held call back.
            public void resume(string callId, string phoneId)
            {
                lock (T.Lock)
                {
                    var leg = T.Own(Me, callId);
                    if (leg.State == CallState.RINGING)
                        T.Answer(leg, phoneId);
                    else if (leg.State == CallState.PARKED)
                    {
                        leg.State = CallState.CONNECTED;
                        leg.PhoneId = Telephony.N(phoneId) ?? leg.PhoneId;
                        T.Publish(leg);
                    }
                    else
                        throw new UciIllegalArgumentException("The call " + callId + " is neither ringing nor held.");
                }
            }
            // The two far ends are joined; the user's own two calls end.
            public void transfer(string activeCallId, string heldCallId)
            {
                lock (T.Lock)
                {
                    var active = T.Own(Me, activeCallId);
                    var held = T.Own(Me, heldCallId);
                    Leg a = active.Peer, b = held.Peer;
                    active.Peer = held.Peer = null;
                    T.End(active);
                    T.End(held);
                    if (a != null) { a.Peer = b; a.PeerNumber = b?.Owner.Number ?? held.PeerNumber; a.PeerName = b?.Owner.Name ?? held.PeerName; }
                    if (b != null) { b.Peer = a; b.PeerNumber = a?.Owner.Number ?? active.PeerNumber; b.PeerName = a?.Owner.Name ?? active.PeerName; }
                    T.Connect(a, b);
                }
            }
            public void transferConsultationCall(string callId)
            {
                lock (T.Lock)
                {
                    var leg = T.Own(Me, callId);
                    transfer(leg.Id, leg.ReferenceOfConsultation ?? throw new UciIllegalArgumentException("The call " + callId + " is no consultation call."));
                }
            }
            public void transferToConferenceConsultationCall(string callId)
            {
                lock (T.Lock)
                {
                    var leg = T.Own(Me, callId);
                    conference(Beans.List(new[] { leg.ReferenceOfConsultation ?? throw new UciIllegalArgumentException("The call " + callId + " is no consultation call."), leg.Id }), leg.PhoneId);
                }
            }
            // The caller at the other end leaves a message in the mailbox.
            public void transferToVoicemailBox(string callId, string mailboxId)
            {
                lock (T.Lock)
                {
                    var leg = T.Own(Me, callId);
                    var mailbox = T.Directory.Users.FirstOrDefault(u => u.MailboxId == mailboxId) ?? throw Telephony.Unknown("mailbox", mailboxId);
                    var far = leg.Peer;
                    leg.Peer = null;
                    T.End(leg);
                    if (far != null)
                    {
                        far.Peer = null;
                        far.VoicemailFor = mailbox;
                        far.State = CallState.VOICEMAIL_LINKED;
                        T.Publish(far);
                    }
                }
            }
            public void forward(string callId, string destination)
            {
                lock (T.Lock)
                {
                    var leg = T.Own(Me, callId);
                    if (leg.State != CallState.RINGING)
                        throw new UciIllegalArgumentException("Only a ringing call can be forwarded.");
                    var from = leg.Peer;
                    leg.Peer = null;
                    T.End(leg, false);
                    if (from != null)
                    {
                        from.Peer = null;
                        T.Route(from, destination, 0);
                    }
                }
            }
            // The calls become members of a conference room of the user: "login@n".
            public void conference(JList callIds, string phoneId)
            {
                lock (T.Lock)
                {
                    var legs = Beans.Strings(callIds).Select(id => T.Own(Me, id)).ToList();
                    var room = legs.Select(l => l.RoomId).FirstOrDefault(r => r != null) ?? Me.Login + "@" + T.NextId("room");
                    foreach (var leg in legs)
                    {
                        leg.RoomId = room;
                        leg.State = CallState.CONFERENCE_ACTIVE;
                        T.Publish(leg);
                        T.PublishConference(leg);
                    }
                }
            }
            public void parkAndOrbit(string callId, string orbitNumber, string phoneId)
            {
                lock (T.Lock)
                {
                    var leg = T.Own(Me, callId);
                    leg.State = CallState.PARKED;
                    leg.ReferenceOfConsultation = orbitNumber;
                    T.Publish(leg);
                }
            }
            public void playDtmf(string callId, string digits)
            {
                lock (T.Lock)
                {
                    var leg = T.Own(Me, callId);
                    if (string.IsNullOrEmpty(digits) || digits.Any(c => !"0123456789*#ABCD".Contains(c)))
                        throw new UciIllegalArgumentException("Not DTMF digits: " + digits);
                    if (leg.State != CallState.CONNECTED)
                        throw new UciIllegalArgumentException("The call " + callId + " is not connected.");
                }
            }
            public void monitor(string callId) { lock (T.Lock) { var leg = T.Own(Me, callId); leg.Recorder = true; T.Publish(leg); } }
            public void switchPhone(string callId)
            {
                lock (T.Lock)
                {
                    var leg = T.Own(Me, callId);
                    leg.PhoneId = Me.PhoneIds.FirstOrDefault(p => p != leg.PhoneId) ?? leg.PhoneId;
                    T.Publish(leg);
                }
            }
            public string callVoicemailBox(string phoneId)
            {
                lock (T.Lock)
                {
                    var leg = new Leg { Id = T.NextId("call"), Owner = Me, Caller = true, PhoneId = Telephony.N(phoneId) ?? Me.PhoneIds[0], PeerNumber = Me.MailboxId, PeerName = Me.Name, State = CallState.VOICEMAIL_MAIN, Connected = DateTime.UtcNow };
                    T.Legs[leg.Id] = leg;
                    T.Publish(leg);
                    return leg.Id;
                }
            }
            // Takes over a caller who is leaving a message in the user's mailbox.
            public void grabVoicemailBoxCallerWithPhone(string callId, string phoneId)
            {
                lock (T.Lock)
                {
                    var caller = T.Legs.Values.FirstOrDefault(l => l.Id == callId && l.VoicemailFor == Me) ?? throw Telephony.Unknown("call", callId);
                    caller.VoicemailFor = null;
                    var leg = new Leg { Id = T.NextId("call"), Owner = Me, Peer = caller, PeerNumber = caller.Owner.Number, PeerName = caller.Owner.Name, PhoneId = Telephony.N(phoneId) ?? Me.PhoneIds[0] };
                    caller.Peer = leg;
                    T.Legs[leg.Id] = leg;
                    T.Connect(caller, leg);
                }
            }
            public void getCurrentMessageWaitingState() { lock (T.Lock) T.SendMessageWaiting(Me); }
            public Image getImageOfHash(string hash)
            {
                lock (T.Lock)
                {
                    var user = T.Directory.Users.FirstOrDefault(u => u.AvatarHash != null && u.AvatarHash == hash) ?? throw Telephony.Unknown("image", hash);
                    return Beans.Make<Image>("hash", hash, "mimeType", Rest.MimeType(user.Avatar), "data", user.Avatar);
                }
            }
        }

        public sealed class Ccbs : Requests, UciCcbsCallRequests
        {
            public Ccbs(Telephony t) : base(t) { }
            // Completion of calls to a busy subscriber: a call that met a busy user and offers the callback waits,
            // parked, until that user is free; then it rings the caller's phone. Asked again while it waits, it is given up.
            public bool ccbs(string callId)
            {
                lock (T.Lock)
                {
                    if (!Me.Ccbs.TryGetValue(callId ?? "", out var entry))
                        return false;
                    var target = Me.CcbsTargets[callId];
                    if (entry.Get<CcbsCallState>("ccbsCallState") == CcbsCallState.ACTIVE)
                    {
                        if (T.Legs.TryGetValue(callId, out var waiting))
                            T.End(waiting, false);
                        T.SendCcbs(Me, callId, target, CcbsCallState.INACTIVE);
                        return true;
                    }
                    var leg = new Leg { Id = callId, Owner = Me, Caller = true, PhoneId = T.Ended.TryGetValue(callId, out var ended) ? ended.PhoneId : Me.PhoneIds[0], PeerNumber = target.Number, PeerName = target.Name, State = CallState.PARKED };
                    T.Legs[callId] = leg;
                    T.SendCcbs(Me, callId, target, CcbsCallState.ACTIVE);
                    T.Publish(leg);
                    if (T.TelephonyStateOf(target) == TelephonyState.AVAILABLE)
                        T.RingCallbacks(target);
                    return true;
                }
            }
            public void removeAvailableCcbs(string callId)
            {
                lock (T.Lock)
                {
                    if (!Me.Ccbs.TryGetValue(callId ?? "", out var entry))
                        throw Telephony.Unknown("ccbs call", callId);
                    Me.Ccbs.Remove(callId);
                    Me.CcbsTargets.Remove(callId);
                    entry["ccbsCallState"] = CcbsCallState.INACTIVE;
                    Server.Send<UciCcbsCallEvents>(Me, e => e.receiveCcbsCallState(Beans.Make<CcbsCall>(entry)));
                }
            }
        }

        public sealed class Conferences : Requests, UciConferenceCallRequests
        {
            public Conferences(Telephony t) : base(t) { }
            private List<Leg> Room(string roomId) => T.Legs.Values.Where(l => l.RoomId == roomId && l.Owner == Me).ToList();
            private Leg Member(string callId) => T.Own(Me, callId).RoomId != null ? T.Own(Me, callId) : throw new UciIllegalArgumentException("The call " + callId + " is in no conference.");
            private void Change(IEnumerable<Leg> legs, Action<Leg> change) { foreach (var leg in legs.ToList()) { change(leg); T.PublishConference(leg); } }
            public JList getAllConferences() { lock (T.Lock) return Beans.List(T.Legs.Values.Where(l => l.Owner == Me && l.RoomId != null).Select(l => l.RoomId).Distinct()); }
            public JList getAllConferenceCallsInRoom(string roomId) { lock (T.Lock) return Beans.List(Room(roomId).Select(T.ConferenceCallOf)); }
            public void transferToConference(string roomId, string callId)
            {
                lock (T.Lock)
                {
                    if (Room(roomId).Count == 0)
                        throw Telephony.Unknown("conference room", roomId);
                    var leg = T.Own(Me, callId);
                    leg.RoomId = roomId;
                    leg.State = CallState.CONFERENCE_ACTIVE;
                    T.Publish(leg);
                    T.PublishConference(leg);
                }
            }
            // The user's phone takes part in the room again (after leaveConference).
            public void joinToConference(string roomId, string phoneId)
            {
                lock (T.Lock)
                {
                    var legs = Room(roomId);
                    if (legs.Count == 0)
                        throw Telephony.Unknown("conference room", roomId);
                    foreach (var leg in legs)
                    {
                        leg.State = CallState.CONFERENCE_ACTIVE;
                        leg.PhoneId = Telephony.N(phoneId) ?? leg.PhoneId;
                        T.Publish(leg);
                    }
                }
            }
            public void callNumberToConference(string roomId, string number)
            {
                lock (T.Lock)
                {
                    if (Room(roomId).Count == 0)
                        throw Telephony.Unknown("conference room", roomId);
                    T.CallIntoRoom(Me, roomId, number);
                }
            }
            public void startManagedConferenceById(string conferenceId, string phoneId) { lock (T.Lock) T.StartConference(Me, conferenceId, phoneId); }
            // The user's phone leaves the room; the others stay in it.
            public void leaveConference(string roomId) { lock (T.Lock) foreach (var leg in Room(roomId)) { leg.State = CallState.CONFERENCE_INACTIVE; T.Publish(leg); } }
            public void quitConference(string roomId) { lock (T.Lock) foreach (var leg in Room(roomId)) T.Hangup(leg); }
            public void hangupCall(string callId) { lock (T.Lock) T.Hangup(Member(callId)); }
            public void muteToConference(string callId, bool mute) { lock (T.Lock) Change(new[] { Member(callId) }, l => l.Muted = mute); }
            public void listenToConference(string callId, bool listen) { lock (T.Lock) Change(new[] { Member(callId) }, l => l.Listening = listen); }
            public void wantToTalkToConference(string callId) { lock (T.Lock) Change(new[] { Member(callId) }, l => l.WantToSpeak = true); }
            public void allCanSpeakInRoom(string roomId) { lock (T.Lock) Change(Room(roomId), l => { l.Talking = true; l.Muted = false; }); }
            public void allHearInRoom(string roomId) { lock (T.Lock) Change(Room(roomId), l => l.Listening = true); }
            public void onlyOneCanSpeakInRoom(string callId)
            {
                lock (T.Lock)
                {
                    var speaker = Member(callId);
                    Change(Room(speaker.RoomId), l => { l.Talking = l == speaker; l.WantToSpeak = false; });
                }
            }
        }

        public sealed class CallLists : Requests, UciCallListRequests
        {
            public CallLists(Telephony t) : base(t) { }
            public CallList getCallList(java.util.Date endDate, java.util.Date startDate, CallListEntryDirection direction, CallListEntryResult result, string groupId, CallListEntryProperties orderBy, OrderDirection orderDirection, int startOffset, int requestCount)
            {
                lock (T.Lock)
                {
                    var entries = Me.CallList.Where(e => InGroup(e, groupId)).Where(e => direction == null || direction == CallListEntryDirection.BOTH || e.Get<CallListEntryDirection>("direction") == direction)
                        .Where(e => result == null || result == CallListEntryResult.BOTH || e.Get<CallListEntryResult>("result") == result
                            || result == CallListEntryResult.CALLED_BACK && e.Get<bool>("calledBack") || result == CallListEntryResult.NOT_CALLED_BACK && !e.Get<bool>("calledBack")
                            || result == CallListEntryResult.WITH_COMMENT && e.Get<string>("comment") != null || result == CallListEntryResult.WITHOUT_COMMENT && e.Get<string>("comment") == null);
                    return Beans.Make<CallList>("entries", Page(entries, "startTime", startDate, endDate, orderBy, orderDirection, startOffset, requestCount).Select(e => Beans.Make<CallListEntry>(e)).ToList());
                }
            }
            public void deleteCallListEntry(string id) => deleteCallListEntries(Beans.List(new[] { id }));
            public void deleteCallListEntries(JList ids)
            {
                lock (T.Lock)
                {
                    var gone = Beans.Strings(ids).Where(id => Me.CallList.RemoveAll(e => e.Id == id) > 0).ToList();
                    Server.Send<UciCallListEvents>(Me, e => e.deletedCallListEntries(Beans.List(gone)));
                }
            }
            private void Update(string id, Action<Entry> change)
            {
                lock (T.Lock)
                {
                    var entry = Find(Me.CallList, id);
                    change(entry);
                    var bean = Beans.Make<CallListEntry>(entry);
                    Server.Send<UciCallListEvents>(Me, e => e.updatedCallListEntry(bean));
                }
            }
            public void setCallListEntryComment(string id, string comment) => Update(id, e => { e["comment"] = comment; e["commentAuthor"] = Me.Name; e["commentModified"] = DateTime.UtcNow; });
            public void clearCallListEntryComment(string id) => Update(id, e => { e.Remove("comment"); e.Remove("commentAuthor"); e["commentModified"] = DateTime.UtcNow; });
            public void setCallListEntryCalledBack(string id, bool calledBack) => Update(id, e => { e["calledBack"] = calledBack; e["calledBackAuthor"] = Me.Name; e["calledBackModified"] = DateTime.UtcNow; });
            public string placeCallbackCallWithPhone(string id, string phoneId, string callId)
            {
                lock (T.Lock)
                {
                    var entry = Find(Me.CallList, id);
                    var number = entry.Get<CallListEntryDirection>("direction") == CallListEntryDirection.OUTBOUND ? entry.Get<string>("calledNumber") : entry.Get<string>("callerNumber");
                    var call = T.Place(Me, number, phoneId, callId);
                    setCallListEntryCalledBack(id, true);
                    return call;
                }
            }
        }

        public sealed class VoicemailLists : Requests, UciVoicemailListRequests
        {
            public VoicemailLists(Telephony t) : base(t) { }
            public JList getMailboxes() => Beans.List(new[] { Beans.Make<Mailbox>("id", Me.MailboxId, "name", Me.Name) });
            public VoicemailList getVoicemailList(java.util.Date endDate, java.util.Date startDate, string mailboxId, VoicemailListEntryFolder folder, VoicemailListEntryProperties orderBy, OrderDirection orderDirection, int startOffset, int requestCount)
            {
                lock (T.Lock)
                {
                    var entries = Me.Voicemails.Where(e => (Telephony.N(mailboxId) == null || e.Get<string>("mailboxId") == mailboxId) && (folder == null || e.Get<VoicemailListEntryFolder>("folder") == folder));
                    return Beans.Make<VoicemailList>("entries", Page(entries, "startTime", startDate, endDate, orderBy, orderDirection, startOffset, requestCount).Select(e => Beans.Make<VoicemailListEntry>(e)).ToList());
                }
            }
            // The client plays a message and moves it at once, so a moved message's recording is still served under its former id.
            private readonly Dictionary<string, string> movedTo = new Dictionary<string, string>();
            public java.io.File getVoicemailFile(string id)
            {
                lock (T.Lock)
                {
                    var file = Find(Me.Voicemails, id, movedTo).Get<string>("file");
                    return file == null ? null : new java.io.File(file);
                }
            }
            // The recording goes to the client by file transfer (getVoicemailFile); the stand-in serves no URL for it.
            public string getVoicemailFileUrl(string id) { lock (T.Lock) Find(Me.Voicemails, id); return null; }
            public void deleteVoicemailListEntry(string id) => deleteVoicemailListEntries(Beans.List(new[] { id }));
            public void deleteVoicemailListEntries(JList ids)
            {
                lock (T.Lock)
                {
                    var gone = Beans.Strings(ids).Where(id => Me.Voicemails.RemoveAll(e => e.Id == id) > 0).ToList();
                    Server.Send<UciVoicemailListEvents>(Me, e => e.deletedVoicemailListEntries(Beans.List(gone)));
                    T.SendMessageWaiting(Me);
                }
            }
            public string moveVoicemailListEntry(string id, VoicemailListEntryFolder folder) => (string)moveVoicemailListEntries(Beans.List(new[] { id }), folder).get(0);
            // A moved message gets a new id; the event tells the old one with the entry.
            public JList moveVoicemailListEntries(JList ids, VoicemailListEntryFolder folder)
            {
                lock (T.Lock)
                {
                    var moved = new List<VoicemailListEntryMovedData>();
                    var newIds = new List<string>();
                    foreach (var id in Beans.Strings(ids))
                    {
                        var entry = Find(Me.Voicemails, id);
                        var copy = Copy(entry, T.NextId("vm"));
                        copy["folder"] = folder;
                        Me.Voicemails[Me.Voicemails.IndexOf(entry)] = copy;
                        newIds.Add(copy.Id);
                        movedTo[id] = copy.Id;
                        moved.Add(Beans.Make<VoicemailListEntryMovedData>("oldVoicemailId", id, "voicemailListEntry", Beans.Make<VoicemailListEntry>(copy)));
                    }
                    Server.Send<UciVoicemailListEvents>(Me, e => e.movedVoicemailListEntries(Beans.List(moved)));
                    T.SendMessageWaiting(Me);
                    return Beans.List(newIds);
                }
            }
            private void Listen(string mailboxId, string voicemailId, string phoneId, string number)
            {
                lock (T.Lock)
                {
                    if (Telephony.N(mailboxId) != null && mailboxId != Me.MailboxId)
                        throw Telephony.Unknown("mailbox", mailboxId);
                    if (Telephony.N(voicemailId) != null)
                        Find(Me.Voicemails, voicemailId);
                    var id = Telephony.N(number) == null ? new Calls(T).callVoicemailBox(phoneId) : T.Place(Me, number, null, null);
                    var leg = T.Own(Me, id);
                    leg.State = CallState.VOICEMAIL_MAIN;
                    leg.PeerName = Me.Name;
                    T.Publish(leg);
                }
            }
            public void callMailboxWithPhone(string mailboxId, string phoneId) => Listen(mailboxId, null, phoneId, null);
            public void callMailboxWithNumber(string mailboxId, string number) => Listen(mailboxId, null, null, number);
            public void callVoicemailWithPhone(string voicemailId, string phoneId) => Listen(null, voicemailId, phoneId, null);
            public void callVoicemailWithNumber(string voicemailId, string number) => Listen(null, voicemailId, null, number);
        }

        public sealed class FaxLists : Requests, UciFaxListRequests
        {
            public FaxLists(Telephony t) : base(t) { }
            public FaxList getFaxList(java.util.Date endDate, java.util.Date startDate, FaxListEntryFolder folder, string groupId, FaxListEntryProperties orderBy, OrderDirection orderDirection, int startOffset, int requestCount)
            {
                lock (T.Lock)
                {
                    var entries = Me.Faxes.Where(e => (folder == null || e.Get<FaxListEntryFolder>("folder") == folder) && InGroup(e, groupId));
                    return Beans.Make<FaxList>("entries", Page(entries, "receptionTime", startDate, endDate, orderBy, orderDirection, startOffset, requestCount).Select(e => Beans.Make<FaxListEntry>(PublicFax(e))).ToList());
                }
            }
            // Opening a fax from the inbox moves it at once, so a moved fax's document is still served under its former id.
            private readonly Dictionary<string, string> movedTo = new Dictionary<string, string>();
            public java.io.File getFaxFile(string id)
            {
                lock (T.Lock)
                {
                    var file = Find(Me.Faxes, id, movedTo).Get<string>("file");
                    return file == null ? null : new java.io.File(file);
                }
            }
            public string getFaxFileUrl(string id) { lock (T.Lock) return Find(Me.Faxes, id).Get<string>("file") == null ? null : "http://" + Server.Host + ":" + Program.HttpPort + "/files/fax/" + id; }
            public void deleteFaxListEntry(string id) => deleteFaxListEntries(Beans.List(new[] { id }));
            public void deleteFaxListEntries(JList ids)
            {
                lock (T.Lock)
                {
                    var gone = Beans.Strings(ids).Where(id => Me.Faxes.RemoveAll(e => e.Id == id) > 0).ToList();
                    Server.Send<UciFaxListEvents>(Me, e => e.deletedFaxListEntries(Beans.List(gone)));
                }
            }
            public string moveFaxListEntry(string id, FaxListEntryFolder folder) => (string)moveFaxListEntries(Beans.List(new[] { id }), folder).get(0);
            public JList moveFaxListEntries(JList ids, FaxListEntryFolder folder)
            {
                lock (T.Lock)
                {
                    var moved = new List<FaxListEntryMovedData>();
                    var newIds = new List<string>();
                    foreach (var id in Beans.Strings(ids))
                    {
                        var entry = Find(Me.Faxes, id);
                        var copy = Copy(entry, T.NextId("fax"));
                        copy["folder"] = folder;
                        Me.Faxes[Me.Faxes.IndexOf(entry)] = copy;
                        newIds.Add(copy.Id);
                        movedTo[id] = copy.Id;
                        moved.Add(Beans.Make<FaxListEntryMovedData>("oldFaxId", id, "faxListEntry", Beans.Make<FaxListEntry>(PublicFax(copy))));
                    }
                    Server.Send<UciFaxListEvents>(Me, e => e.movedFaxListEntries(Beans.List(moved)));
                    return Beans.List(newIds);
                }
            }
        }

        public sealed class Faxes : Requests, UciFaxRequests
        {
            public Faxes(Telephony t) : base(t) { }
            public JList getFaxIds() { lock (T.Lock) return Beans.List(Me.SentFaxes.Select(f => f.Id)); }
            public Fax getFaxState(string faxId) { lock (T.Lock) return Beans.Make<Fax>(Find(Me.SentFaxes, faxId)); }
            // A fax to a user lands in that user's fax list; one to an outside number has no line to go out on.
            // Its states come as a fax server's do: sending at once, then sent (or no answer) a second later.
            public string sendFax(string number, string faxId, java.io.File text, java.io.File pdf)
            {
                lock (T.Lock)
                {
                    if (pdf == null && text == null)
                        throw new UciIllegalArgumentException("No document to send.");
                    var target = T.Directory.FindByNumber(number ?? "");
                    var fax = new Entry { ["id"] = string.IsNullOrEmpty(faxId) ? T.NextId("fax") : faxId, ["calledNumber"] = number, ["timestamp"] = DateTime.UtcNow,
                        ["state"] = FaxState.SENDING, ["sentPages"] = 0, ["totalPages"] = 1 };
                    Me.SentFaxes.Add(fax);
                    if (target != null)
                    {
                        // The server keeps its own copy of the document it was sent.
                        var path = System.IO.Path.Combine(Telephony.FileStore, fax.Id + ".pdf");
                        System.IO.File.Copy((pdf ?? text).getAbsolutePath(), path, true);
                        var received = new Entry { ["id"] = T.NextId("fax"), ["receptionTime"] = DateTime.UtcNow, ["callerNumber"] = Me.Number, ["calledNumber"] = number, ["callDescription"] = Me.Name,
                            ["folder"] = FaxListEntryFolder.NEW, ["groupFax"] = false, ["incomingFax"] = true, ["partial"] = false, ["file"] = path };
                        target.Faxes.Add(received);
                        Server.Send<UciFaxListEvents>(target, e => e.newFaxListEntry(Beans.Make<FaxListEntry>(PublicFax(received))));
                        var sent = Copy(received, T.NextId("fax"));
                        sent["folder"] = FaxListEntryFolder.SENT;
                        sent["incomingFax"] = false;
                        sent["callDescription"] = target.Name;
                        Me.Faxes.Add(sent);
                        Server.Send<UciFaxListEvents>(Me, e => e.newFaxListEntry(Beans.Make<FaxListEntry>(PublicFax(sent))));
                    }
                    var bean = Beans.Make<Fax>(fax);
                    Server.Send<UciFaxEvents>(Me, e => e.receiveFaxState(bean));
                    var sender = Me;
                    T.After(1, () =>
                    {
                        fax["state"] = target == null ? FaxState.NOANSWER : FaxState.SENT;
                        fax["sentPages"] = target == null ? 0 : 1;
                        var done = Beans.Make<Fax>(fax);
                        Server.Send<UciFaxEvents>(sender, e => e.receiveFaxState(done));
                    });
                    return fax.Id;
                }
            }
            public void sendFaxAsync(string number, string faxId, java.io.File text, java.io.File pdf) => sendFax(number, faxId, text, pdf);
        }

        public sealed class MonitorLists : Requests, UciMonitorListRequests
        {
            public MonitorLists(Telephony t) : base(t) { }
            public MonitorList getMonitorList(java.util.Date startDate, java.util.Date endDate, MonitorListEntryProperties orderBy, OrderDirection orderDirection, int startOffset, int requestCount)
            {
                lock (T.Lock)
                    return Beans.Make<MonitorList>("entries", Page(Me.Monitors, "monitortimestart", startDate, endDate, orderBy, orderDirection, startOffset, requestCount).Select(e => Beans.Make<MonitorListEntry>(e)).ToList());
            }
            // The stand-in records no sound: an entry has no file.
            public java.io.File getMonitorFile(string id) { lock (T.Lock) Find(Me.Monitors, id); return null; }
            public string getMonitorFileUrl(string id) { lock (T.Lock) Find(Me.Monitors, id); return null; }
            public void deleteMonitorListEntry(string id) => deleteMonitorListEntries(Beans.List(new[] { id }));
            public void deleteMonitorListEntries(JList ids)
            {
                lock (T.Lock)
                {
                    var gone = Beans.Strings(ids).Where(id => Me.Monitors.RemoveAll(e => e.Id == id) > 0).ToList();
                    Server.Send<UciMonitorListEvents>(Me, e => e.deletedMonitorListEntries(Beans.List(gone)));
                }
            }
        }

        public sealed class FunctionKeys : Requests, UciFunctionKeyRequests
        {
            public FunctionKeys(Telephony t) : base(t) { }
            public JList getFunctionKeys() { lock (T.Lock) return Beans.List(Me.FunctionKeys.OrderBy(k => k.Get<int>("position")).Select(T.KeyOf)); }
            public void pressKey(string keyId) => pressKey(keyId, null);
            // The client passes its primary phone as the parameter: the call starts at that phone.
            public void pressKey(string keyId, string parameter)
            {
                lock (T.Lock)
                {
                    var key = Find(Me.FunctionKeys, keyId);
                    var type = key.Get<FunctionKeyType>("type");
                    // A group login key logs the user off from its groups, or on again.
                    if (type == FunctionKeyType.GROUP_LOGIN)
                        foreach (var queue in T.Directory.Queues.Where(q => q.Agents.Contains(Me) && (key.Get<List<int>>("groupIds") ?? new List<int>()).Contains(q.Id)))
                            T.SetLoggedOn(Me, queue, Me.LoggedOffQueues.Contains(queue.Id));
                    else if (type == FunctionKeyType.DO_NOT_DISTURB)
                        new UserStates(T).setDoNotDisturbSetting(!Me.DoNotDisturb);
                    // A park key parks the user's connected call in its orbit, or takes the call parked there back.
                    else if (type == FunctionKeyType.PARK_AND_ORBIT)
                    {
                        var orbit = key.Get<string>("poNumber");
                        var parked = T.Legs.Values.FirstOrDefault(l => l.Owner == Me && l.State == CallState.PARKED && l.ReferenceOfConsultation == orbit);
                        var connected = T.Legs.Values.FirstOrDefault(l => l.Owner == Me && l.State == CallState.CONNECTED);
                        if (parked != null)
                            new Calls(T).resume(parked.Id, parameter);
                        else if (connected != null)
                            new Calls(T).parkAndOrbit(connected.Id, orbit, parameter);
                        else
                            throw new UciIllegalArgumentException("No call to park in or take from orbit " + orbit + ".");
                        var bean = T.KeyOf(key);
                        Server.Send<UciFunctionKeyEvents>(Me, e => e.receiveFunctionKeyState(bean));
                    }
                    // A forward key switches the user's redirection on, to its last destination (a forward to target key: to its target), or off.
                    else if (key.Get<RedirectSettingType>("redirectType") != null)
                    {
                        var redirect = Me.Redirects.First(r => r.Get<RedirectSettingType>("type") == key.Get<RedirectSettingType>("redirectType"));
                        var setting = new Entry();
                        foreach (var field in redirect)
                            setting[field.Key] = field.Value;
                        setting["enabled"] = !redirect.Get<bool>("enabled");
                        if (key.Get<string>("destination") != null)
                        {
                            setting["destination"] = key.Get<string>("destination");
                            setting["destinationType"] = key.Get<bool>("toMailbox") ? RedirectSettingDestinationType.VOICEMAIL : RedirectSettingDestinationType.PHONENUMBER;
                        }
                        else if (string.IsNullOrEmpty(redirect.Get<string>("destination")))
                            setting["destination"] = redirect.Get<string>("lastDestinationNumber");
                        new Redirects(T).setRedirectSetting(Beans.Make<RedirectSetting>(setting));
                        key["active"] = redirect.Get<bool>("enabled");
                        var bean = T.KeyOf(key);
                        Server.Send<UciFunctionKeyEvents>(Me, e => e.receiveFunctionKeyState(bean));
                    }
                    // A signal number key shows its number to those the user calls (the other signal keys go off); pressed again, it goes off.
                    else if (type == FunctionKeyType.SIGNAL_NUMBER)
                        foreach (var signal in Me.FunctionKeys.Where(k => k == key || k.Get<FunctionKeyType>("type") == FunctionKeyType.SIGNAL_NUMBER && k.Get<bool>("active")).ToList())
                        {
                            signal["active"] = signal == key && !signal.Get<bool>("active");
                            var bean = T.KeyOf(signal);
                            Server.Send<UciFunctionKeyEvents>(Me, e => e.receiveFunctionKeyState(bean));
                        }
                    else if (key.Get<string>("phoneNumber") != null)
                        T.Place(Me, key.Get<string>("phoneNumber"), parameter, null);
                    else
                        throw new UciIllegalArgumentException("The key " + keyId + " has no action.");
                }
            }
            private User Watched(string keyId) => T.Directory.FindByNumber(Find(Me.FunctionKeys, keyId).Get<string>("phoneNumber") ?? "");
            public JList getCallInfoForKey(string keyId)
            {
                lock (T.Lock)
                {
                    var user = Watched(keyId);
                    return Beans.List(T.Legs.Values.Where(l => l.Owner == user).Select(l => Beans.Make<CallInfo>("number", l.PeerNumber, "description", l.PeerName,
                        "state", l.State == CallState.RINGING ? CallInfoState.RINGING : l.State == CallState.PARKED ? CallInfoState.ON_HOLD : CallInfoState.ACTIVE,
                        "duration", l.Connected.HasValue ? (int)(DateTime.UtcNow - l.Connected.Value).TotalSeconds : 0)));
                }
            }
            public Image getImageForKey(string keyId)
            {
                lock (T.Lock)
                {
                    var user = Watched(keyId);
                    return user?.Avatar == null ? null : Beans.Make<Image>("hash", user.AvatarHash, "mimeType", Rest.MimeType(user.Avatar), "data", user.Avatar);
                }
            }
            public JList getRedirectSettingsForKey(string keyId) { lock (T.Lock) return Beans.List((Watched(keyId)?.Redirects ?? new List<Entry>()).Select(r => Beans.Make<RedirectSetting>(r))); }
            // Searches find the other users; a search by account id also finds the caller (the queue panel looks up its own agent),
            // and so does one by jabber id (the Office integration builds its self contact from it). A search by name also finds
            // the user's own quick dial keys (the hits the client's contact search lists).
            private FunctionKeySearchResult Search(string term, string searchId, Func<User, bool> match, bool withMe = false, Func<Entry, bool> ownQuickDial = null)
            {
                lock (T.Lock)
                {
                    var results = new java.util.HashMap();
                    foreach (var user in T.Directory.Users.Where(u => (withMe || u != Me) && match(u)))
                        results.put(user.Login, T.KeyOf(new Entry { ["id"] = "search-" + user.Login, ["type"] = FunctionKeyType.BUSY_LAMP_FIELD, ["name"] = user.Name, ["phoneNumber"] = user.Number }));
                    foreach (var key in Me.FunctionKeys.Where(k => ownQuickDial != null && k.Get<FunctionKeyType>("type") == FunctionKeyType.QUICK_DIAL && ownQuickDial(k)))
                        results.put(key.Id, T.KeyOf(key));
                    var result = Beans.Make<FunctionKeySearchResult>("searchId", searchId, "searchTerm", term, "resultList", results);
                    Server.Send<UciFunctionKeyEvents>(Me, e => e.functionKeySearchTerminates(searchId));
                    return result;
                }
            }
            public FunctionKeySearchResult searchFunctionKeys(string term, string searchId) =>
                Search(term, searchId, u => u.Name.IndexOf(term ?? "", StringComparison.OrdinalIgnoreCase) >= 0 || u.Number.Contains(term ?? ""),
                    ownQuickDial: k => (k.Get<string>("name") ?? "").IndexOf(term ?? "", StringComparison.OrdinalIgnoreCase) >= 0 || (k.Get<string>("phoneNumber") ?? "").Contains(term ?? ""));
            public FunctionKeySearchResult searchFunctionKeysByEmail(string email, string searchId) => Search(email, searchId, u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));
            public FunctionKeySearchResult searchFunctionKeysByJabberId(string jabberId, string searchId) => Search(jabberId, searchId, u => string.Equals(u.ChatJid(Server.Host), jabberId?.Split('/')[0], StringComparison.OrdinalIgnoreCase), true);
            public FunctionKeySearchResult searchFunctionKeysByAccountId(java.lang.Integer accountId, string searchId) => Search(accountId?.ToString(), searchId, u => accountId != null && T.Directory.Users.IndexOf(u) + 1 == accountId.intValue(), true);
            // Searches answer at once, so there is nothing left to end.
            public void terminateSearchRequest(string searchId) { }
        }

        public sealed class Redirects : Requests, UciRedirectRequests
        {
            public Redirects(Telephony t) : base(t) { }
            public JList getRedirectSettings(RedirectSettingType type, string groupId, RedirectSettingProperties orderBy, OrderDirection orderDirection)
            {
                lock (T.Lock)
                    return Beans.List(Page(Me.Redirects.Where(r => type == null || r.Get<RedirectSettingType>("type") == type), "none", null, null, orderBy, orderDirection ?? OrderDirection.ASCENDING, 0, 0)
                        .Select(r => Beans.Make<RedirectSetting>(r)));
            }
            public void setRedirectSetting(RedirectSetting setting) => setRedirectSettings(Beans.List(new[] { setting }));
            public void setRedirectSettings(JList settings)
            {
                lock (T.Lock)
                {
                    for (int i = 0; i < settings.size(); i++)
                    {
                        var setting = (RedirectSetting)settings.get(i);
                        var entry = Me.Redirects.FirstOrDefault(r => r.Get<RedirectSettingType>("type") == setting.getType()) ?? throw Telephony.Unknown("redirection", setting.getType()?.name());
                        if (setting.isEnabled() && setting.getDestinationType() == RedirectSettingDestinationType.PHONENUMBER && string.IsNullOrWhiteSpace(setting.getDestination()))
                            throw new UciIllegalArgumentException("A redirection to a number needs the number.");
                        entry["enabled"] = setting.isEnabled();
                        entry["destinationType"] = setting.getDestinationType() ?? RedirectSettingDestinationType.PHONENUMBER;
                        entry["destination"] = setting.getDestination();
                        entry["timeout"] = setting.getTimeout();
                        if (setting.getDestination() != null)
                            entry[setting.getDestinationType() == RedirectSettingDestinationType.VOICEMAIL ? "lastDestinationMailbox" : "lastDestinationNumber"] = setting.getDestination();
                    }
                    var all = Beans.List(Me.Redirects.Select(r => Beans.Make<RedirectSetting>(r)));
                    Server.Send<UciRedirectEvents>(Me, e => e.redirectSettingsChanged(all));
                    T.PublishUserState(Me);
                }
            }
        }

        public sealed class FmcPhones : Requests, UciFmcPhoneRequests
        {
            public FmcPhones(Telephony t) : base(t) { }
            private JList All() => Beans.List(Me.FmcPhones.Select(f => Beans.Make<FmcPhone>(f)));
            public JList getFmcPhones() { lock (T.Lock) return All(); }
            public FmcPhone saveFmcPhone(FmcPhone fmcPhone)
            {
                lock (T.Lock)
                {
                    if (string.IsNullOrWhiteSpace(fmcPhone.getNumber()))
                        throw new UciIllegalArgumentException("An FMC phone needs a number.");
                    var entry = Me.FmcPhones.FirstOrDefault(f => f.Get<int>("fmcId") == fmcPhone.getFmcId() && fmcPhone.getFmcId() != 0);
                    if (entry == null)
                        Me.FmcPhones.Add(entry = new Entry { ["fmcId"] = int.Parse(T.NextId("fmc").Split('-')[1]) });
                    entry["telephoneId"] = fmcPhone.getTelephoneId();
                    entry["number"] = fmcPhone.getNumber();
                    entry["delay"] = fmcPhone.getDelay();
                    entry["active"] = fmcPhone.isActive();
                    entry["confirm"] = fmcPhone.isConfirm();
                    entry["schedules"] = fmcPhone.getSchedules();
                    var all = All();
                    Server.Send<UciFmcPhoneEvents>(Me, e => e.fmcPhonesChangedEvent(all));
                    return Beans.Make<FmcPhone>(entry);
                }
            }
            public void deleteFmcPhone(FmcPhone fmcPhone)
            {
                lock (T.Lock)
                {
                    if (Me.FmcPhones.RemoveAll(f => f.Get<int>("fmcId") == fmcPhone.getFmcId()) == 0)
                        throw Telephony.Unknown("FMC phone", fmcPhone.getFmcId().ToString());
                    var all = All();
                    Server.Send<UciFmcPhoneEvents>(Me, e => e.fmcPhonesChangedEvent(all));
                }
            }
        }

        // The queues the user answers for are the groups the user logs on to.
        public sealed class Groups : Requests, UciGroupRequests
        {
            public Groups(Telephony t) : base(t) { }
            public JList getGroupSettings()
            {
                lock (T.Lock)
                    return T.GroupSettingsOf(Me);
            }
        }

        public sealed class Queues : Requests, UciQueueRequests
        {
            public Queues(Telephony t) : base(t) { }
            private Queue Mine(int queueAccountId) => T.Directory.Queues.FirstOrDefault(q => q.Id == queueAccountId && q.Agents.Contains(Me)) ?? throw Telephony.Unknown("queue", queueAccountId.ToString());
            public JList getQueueSettings()
            {
                lock (T.Lock)
                    return Beans.List(T.Directory.Queues.Where(q => q.Agents.Contains(Me)).Select(q => Beans.Make<QueueSetting>("id", q.Id, "accountId", q.Id, "size", q.Agents.Count, "maxWaitingTime", 300, "name", q.Name)));
            }
            public JList getQueueCalls()
            {
                lock (T.Lock)
                    return Beans.List(T.QueueCalls.Where(c => c.Queue.Agents.Contains(Me)).Select(c => Beans.Make<UciQueueCall>("callId", c.Caller.Id, "queueAccountId", c.Queue.Id,
                        "callerNumber", c.Caller.Owner.Number, "callerName", c.Caller.Owner.Name, "state", c.State, "incommingTime", c.Caller.Start, "connectedTime", c.Connected)));
            }
            public JList getQueueAgents(int queueAccountId)
            {
                lock (T.Lock)
                {
                    var queue = Mine(queueAccountId);
                    return Beans.List(queue.Agents.Select(a => T.AgentStateOf(a, queue)));
                }
            }
            public QueueStatistics getQueueStatistics(int queueAccountId) { lock (T.Lock) return T.StatisticsOf(Mine(queueAccountId)); }
            // The agent takes the waiting caller (callId) or, without one, the longest waiting caller.
            public void grabQueueCaller(int queueAccountId, string phoneId, string callId)
            {
                lock (T.Lock)
                {
                    var queue = Mine(queueAccountId);
                    var call = T.QueueCalls.FirstOrDefault(c => c.Queue == queue && c.State == QueueCallState.waiting && (Telephony.N(callId) == null || c.Caller.Id == callId))
                        ?? throw Telephony.Unknown("waiting caller", callId);
                    var leg = new Leg { Id = T.NextId("call"), Owner = Me, Peer = call.Caller, PeerNumber = call.Caller.Owner.Number, PeerName = call.Caller.Owner.Name, PhoneId = Telephony.N(phoneId) ?? Me.PhoneIds[0] };
                    T.Legs[leg.Id] = leg;
                    call.Caller.Peer = leg;
                    call.Caller.PeerName = Me.Name;
                    call.Caller.Queued = null;
                    leg.GroupId = queue.Id.ToString();
                    call.State = QueueCallState.connected;
                    call.Connected = DateTime.UtcNow;
                    T.QueueCalls.Remove(call);
                    T.Connect(call.Caller, leg);
                    T.PublishQueueCall(call);
                }
            }
        }
    }
}
