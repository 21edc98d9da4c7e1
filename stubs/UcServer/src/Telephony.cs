// Stand-in for the PBX behind the UC server: calls between the directory's users (each user sees the
// call as a leg of its own), calls to outside numbers (answered at once: there is no line behind the
// stand-in), hold, transfer, forward, conference rooms, queue calls, and what a call leaves behind when it
// ends (call list, voicemail and recording entries). Every change goes out as the matching UCI event.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using de.cyteren.integration.uci.java.v30.exceptions;
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.java.v30.values;

namespace UcServer
{
    public class Leg
    {
        public string Id, PhoneId, PeerNumber, PeerName, ReferenceOfConsultation, RoomId;
        public User Owner;
        public Leg Peer;
        public CallState State;
        public bool Caller, Consultation, Recorder, Muted, Listening = true, Talking = true, WantToSpeak;
        // a call of the room's owner to a participant: a member of the room, no call of the owner's phone
        public bool Member;
        public DateTime Start = DateTime.UtcNow;
        public DateTime? Connected;
        public User VoicemailFor;
        public QueueCall Queued;
        public string GroupId;
        public List<string> Channels = new List<string>();
    }

    public class QueueCall
    {
        public Leg Caller;
        public Queue Queue;
        public QueueCallState State = QueueCallState.waiting;
        public DateTime? Connected;
    }

    public class Telephony
    {
        public readonly object Lock = new object();
        public readonly Directory Directory;
        public readonly UciServer Server;
        public readonly Dictionary<string, Leg> Legs = new Dictionary<string, Leg>();
        // the calls that ended last, for completion of calls to busy subscribers
        public readonly Dictionary<string, Leg> Ended = new Dictionary<string, Leg>();
        public readonly List<QueueCall> QueueCalls = new List<QueueCall>();
        private int counter;

        public Telephony(Directory directory, UciServer server)
        {
            Directory = directory;
            Server = server;
        }

        public string NextId(string prefix) => prefix + "-" + (++counter);

        // The files the server keeps (voicemail recordings, faxes), in a folder of its own.
        public static readonly string FileStore = System.IO.Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ucserver-files")).FullName;

        /// <summary>The recording of a message left in a mailbox: a 440 Hz tone as long as the message (1 to 10 s), 8 kHz 16-bit mono PCM wave.</summary>
        public static string WriteRecording(string id, int seconds)
        {
            var samples = 8000 * Math.Max(1, Math.Min(10, seconds));
            var path = Path.Combine(FileStore, id + ".wav");
            using (var w = new BinaryWriter(File.Create(path)))
            {
                w.Write(System.Text.Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + samples * 2); w.Write(System.Text.Encoding.ASCII.GetBytes("WAVEfmt "));
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
                w.Write(System.Text.Encoding.ASCII.GetBytes("data")); w.Write(samples * 2);
                for (int i = 0; i < samples; i++)
                    w.Write((short)(8000 * Math.Sin(2 * Math.PI * 440 * i / 8000)));
            }
            return path;
        }

        // XML-RPC has no null: an absent text argument arrives empty.
        public static string N(string text) => string.IsNullOrEmpty(text) ? null : text;

        public static UciIllegalArgumentException Unknown(string what, string id) => new UciIllegalArgumentException("Unknown " + what + ": " + id);

        /// <summary>A call of the calling user.</summary>
        public Leg Own(User user, string callId)
        {
            if (callId != null && Legs.TryGetValue(callId, out var leg) && leg.Owner == user)
                return leg;
            throw Unknown("call", callId);
        }

        public string Place(User user, string destination, string phoneId, string callId, bool consultation = false, string reference = null)
        {
            if (string.IsNullOrWhiteSpace(destination))
                throw new UciIllegalArgumentException("No destination given.");
            phoneId = N(phoneId);
            if (phoneId != null && !user.PhoneIds.Contains(phoneId))
                throw Unknown("phone", phoneId);
            // Call grab: "*8" and the id of one of the user's busy lamp keys take the call ringing at the key's user.
            var grabKey = destination.StartsWith("*8") ? user.FunctionKeys.FirstOrDefault(k => k.Id == destination.Substring(2)) : null;
            var grabbed = grabKey == null ? null : Legs.Values.FirstOrDefault(l => l.Owner == Directory.FindByNumber(grabKey.Get<string>("phoneNumber") ?? "") && l.State == CallState.RINGING && l.Peer != null)
                ?? throw new UciIllegalArgumentException("No call rings at " + grabKey.Get<string>("name") + ".");
            var leg = new Leg { Id = string.IsNullOrEmpty(callId) || Legs.ContainsKey(callId) ? NextId("call") : callId, Owner = user, Caller = true,
                PhoneId = phoneId ?? user.PhoneIds[0], State = CallState.OUTGOING, Consultation = consultation, ReferenceOfConsultation = reference };
            Legs[leg.Id] = leg;
            if (grabbed != null)
            {
                var caller = grabbed.Peer;
                End(grabbed, false);
                leg.Caller = false;
                leg.Peer = caller;
                leg.PeerNumber = caller.Owner.Number;
                leg.PeerName = caller.Owner.Name;
                caller.Peer = leg;
                caller.PeerName = user.Name;
                Connect(leg, caller);
                return leg.Id;
            }
            Route(leg, destination.Trim(), 0);
            return leg.Id;
        }

        /// <summary>Lets the call of a caller leg reach the destination: a queue, a user (after its redirections) or an outside number.</summary>
        public void Route(Leg from, string destination, int hops)
        {
            from.PeerNumber = destination;
            var queue = Directory.FindQueue(destination);
            var target = Directory.FindByNumber(destination);
            if (queue != null)
            {
                from.PeerName = queue.Name;
                from.State = CallState.RINGBACK;
                from.Queued = new QueueCall { Caller = from, Queue = queue };
                QueueCalls.Add(from.Queued);
                Publish(from);
                PublishQueueCall(from.Queued);
                return;
            }
            if (target == null)
            {
                from.PeerName = destination;
                from.State = CallState.CONNECTED;
                from.Connected = DateTime.UtcNow;
                Publish(from);
                return;
            }
            from.PeerName = target.Name;
            var busy = target.DoNotDisturb || Legs.Values.Any(l => l.Owner == target && l.State != CallState.HANGUP);
            var redirect = target.Redirects.FirstOrDefault(r => r.Get<bool>("enabled") && (r.Get<RedirectSettingType>("type") == RedirectSettingType.ALWAYS
                || busy && r.Get<RedirectSettingType>("type") == RedirectSettingType.BUSY));
            if (redirect != null && hops < 5)
            {
                Redirect(from, redirect, target, hops);
                return;
            }
            if (busy)
            {
                AddCallListEntry(target, from.Owner.Number, target.Number, false, from.Start, 0, from.Owner);
                // The caller hears busy with a callback on offer (completion of calls to a busy subscriber); the call ends.
                from.State = CallState.RINGBACK;
                Publish(from);
                SendCcbs(from.Owner, from.Id, target, CcbsCallState.AVAILABLE);
                End(from);
                return;
            }
            var peer = new Leg { Id = NextId("call"), Owner = target, Peer = from, PeerNumber = from.Owner.Number, PeerName = from.Owner.Name, State = CallState.RINGING, PhoneId = target.PhoneIds[0] };
            from.Peer = peer;
            from.State = CallState.RINGBACK;
            Legs[peer.Id] = peer;
            peer.Channels.Add("SIP/" + peer.PhoneId);
            Publish(from);
            Publish(peer);
            // The user's active FMC phones ring along, each after its delay.
            foreach (var fmc in target.FmcPhones.Where(f => f.Get<bool>("active")))
                After(fmc.Get<int>("delay"), () => { if (peer.State == CallState.RINGING) { peer.Channels.Add("FMC/" + fmc.Get<string>("number")); Publish(peer); } });
            var timeout = target.Redirects.FirstOrDefault(r => r.Get<bool>("enabled") && r.Get<RedirectSettingType>("type") == RedirectSettingType.TIMEOUT);
            if (timeout != null && hops < 5)
                After(timeout.Get<int>("timeout"), () =>
                {
                    if (peer.State != CallState.RINGING || from.Peer != peer)
                        return;
                    from.Peer = null;
                    End(peer);
                    Redirect(from, timeout, target, hops);
                });
        }

        /// <summary>Runs an action under the lock after the given seconds.</summary>
        public void After(int seconds, Action action) =>
            System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(Math.Max(0, seconds))).ContinueWith(_ => { lock (Lock) action(); });

        /// <summary>A redirection of the target applied to the caller leg: to the target's voicemail or on to its destination.</summary>
        private void Redirect(Leg from, Entry redirect, User target, int hops)
        {
            if (redirect.Get<RedirectSettingDestinationType>("destinationType") == RedirectSettingDestinationType.VOICEMAIL)
            {
                from.State = CallState.VOICEMAIL_LINKED;
                from.VoicemailFor = target;
                from.Connected = DateTime.UtcNow;
                Publish(from);
            }
            else
                Route(from, redirect.Get<string>("destination"), hops + 1);
        }

        public void Answer(Leg leg, string phoneId)
        {
            if (leg.State != CallState.RINGING)
                throw new UciIllegalArgumentException("The call " + leg.Id + " is not ringing.");
            leg.PhoneId = N(phoneId) ?? leg.PhoneId;
            // a callback ringing at its caller: picked up, it calls the user who was busy
            if (leg.Peer == null && leg.Caller)
                Route(leg, leg.PeerNumber, 0);
            else
                Connect(leg, leg.Peer);
        }

        /// <summary>A callback's new state to the user who has it; an inactive one is forgotten.</summary>
        public void SendCcbs(User user, string callId, User target, CcbsCallState state)
        {
            var entry = new Entry { ["id"] = callId, ["ccbsCallState"] = state, ["duration"] = 0L };
            if (state == CcbsCallState.INACTIVE)
            {
                user.Ccbs.Remove(callId);
                user.CcbsTargets.Remove(callId);
            }
            else
            {
                user.Ccbs[callId] = entry;
                user.CcbsTargets[callId] = target;
            }
            var bean = Beans.Make<CcbsCall>(entry);
            Server.Send<UciCcbsCallEvents>(user, e => e.receiveCcbsCallState(bean));
        }

        /// <summary>The callbacks waiting (parked) for a user who is free now ring their callers' phones.</summary>
        public void RingCallbacks(User target)
        {
            foreach (var waiting in Directory.Users)
                foreach (var id in waiting.CcbsTargets.Where(c => c.Value == target).Select(c => c.Key).ToList())
                    if (Legs.TryGetValue(id, out var leg) && leg.State == CallState.PARKED)
                    {
                        leg.State = CallState.RINGING;
                        SendCcbs(waiting, id, target, CcbsCallState.INACTIVE);
                        Publish(leg);
                    }
        }

        public void Connect(Leg a, Leg b)
        {
            foreach (var leg in new[] { a, b }.Where(l => l != null))
            {
                // a leg in a conference room stays in its conference state
                leg.State = leg.RoomId == null ? CallState.CONNECTED : leg.State;
                leg.Connected = leg.Connected ?? DateTime.UtcNow;
                Publish(leg);
                if (leg.RoomId != null)
                    PublishConference(leg);
            }
        }

        /// <summary>Ends a leg and the leg at the other end.</summary>
        public void Hangup(Leg leg)
        {
            var peer = leg.Peer;
            End(leg);
            if (peer != null && Legs.ContainsKey(peer.Id))
                End(peer);
        }

        /// <summary>Ends one leg: gone from the calls, written to the lists it belongs in.</summary>
        public void End(Leg leg, bool keepRecord = true)
        {
            Legs.Remove(leg.Id);
            Ended[leg.Id] = leg;
            if (Ended.Count > 100)
                Ended.Remove(Ended.Keys.First());
            leg.State = CallState.HANGUP;
            var seconds = leg.Connected.HasValue ? (int)(DateTime.UtcNow - leg.Connected.Value).TotalSeconds : 0;
            if (leg.Queued != null)
            {
                leg.Queued.State = QueueCallState.exited;
                QueueCalls.Remove(leg.Queued);
                PublishQueueCall(leg.Queued);
            }
            if (keepRecord)
            {
                var own = leg.Owner.Number;
                AddCallListEntry(leg.Owner, leg.Caller ? own : leg.PeerNumber, leg.Caller ? leg.PeerNumber : own, leg.Connected.HasValue, leg.Start, seconds, leg.Caller ? leg.Owner : leg.Peer?.Owner, leg.Caller, leg.GroupId);
                if (leg.VoicemailFor != null)
                {
                    var entry = new Entry { ["id"] = NextId("vm"), ["mailboxId"] = leg.VoicemailFor.MailboxId, ["mailboxName"] = leg.VoicemailFor.Name, ["startTime"] = leg.Connected ?? leg.Start,
                        ["duration"] = seconds, ["callerNumber"] = leg.Owner.Number, ["calledNumber"] = leg.VoicemailFor.Number, ["callDescription"] = leg.Owner.Name, ["folder"] = VoicemailListEntryFolder.INBOX, ["groupCall"] = false };
                    entry["file"] = WriteRecording(entry.Id, seconds);
                    leg.VoicemailFor.Voicemails.Add(entry);
                    AddCallListEntry(leg.VoicemailFor, leg.Owner.Number, leg.VoicemailFor.Number, false, leg.Start, 0, leg.Owner, voicemailId: entry.Id);
                    Server.Send<UciVoicemailListEvents>(leg.VoicemailFor, e => e.newVoicemailListEntry(Beans.Make<VoicemailListEntry>(entry)));
                    SendMessageWaiting(leg.VoicemailFor);
                }
                if (leg.Recorder)
                {
                    var entry = new Entry { ["id"] = NextId("rec"), ["cdrId"] = leg.Id, ["callercallerid"] = leg.Caller ? own : leg.PeerNumber, ["calledcallerid"] = leg.Caller ? leg.PeerNumber : own,
                        ["callbacknumber"] = leg.PeerNumber, ["monitortimestart"] = leg.Connected ?? leg.Start, ["monitortimeend"] = DateTime.UtcNow, ["duration"] = (long)seconds };
                    leg.Owner.Monitors.Add(entry);
                    Server.Send<UciMonitorListEvents>(leg.Owner, e => e.newMonitorListEntry(Beans.Make<MonitorListEntry>(entry)));
                }
            }
            Publish(leg);
            if (leg.RoomId != null)
            {
                PublishConference(leg);
                // the room's last call ended: a managed conference of the room is no longer active
                var conference = leg.Owner.ManagedConferences.FirstOrDefault(c => leg.RoomId == leg.Owner.Login + "@" + c.Id);
                if (conference != null && !Legs.Values.Any(l => l.RoomId == leg.RoomId))
                    conference["isActive"] = false;
            }
        }

        private void AddCallListEntry(User user, string callerNumber, string calledNumber, bool answered, DateTime start, int seconds, User callerUser, bool outbound = false, string groupId = null, string voicemailId = null)
        {
            var entry = new Entry { ["id"] = NextId("cdr"), ["startTime"] = start, ["duration"] = seconds, ["callerNumber"] = callerNumber, ["calledNumber"] = calledNumber,
                ["callDescription"] = (outbound ? Directory.FindByNumber(calledNumber)?.Name : callerUser?.Name) ?? (outbound ? calledNumber : callerNumber),
                ["direction"] = outbound ? CallListEntryDirection.OUTBOUND : CallListEntryDirection.INBOUND,
                ["result"] = answered ? CallListEntryResult.ANSWERED : CallListEntryResult.MISSED, ["groupCall"] = groupId != null, ["groupId"] = groupId, ["voicemailId"] = voicemailId, ["calledBack"] = false,
                ["callerJabberId"] = callerUser?.ChatJid(Server.Host) };
            user.CallList.Add(entry);
            Server.Send<UciCallListEvents>(user, e => e.newCallListEntry(Beans.Make<CallListEntry>(entry)));
        }

        public Call CallOf(Leg leg)
        {
            var own = leg.Owner;
            return Beans.Make<Call>("id", leg.Id, "state", leg.State,
                "callerNumber", leg.Caller ? own.Number : leg.PeerNumber, "callerName", leg.Caller ? own.Name : leg.PeerName,
                "calledNumber", leg.Caller ? leg.PeerNumber : own.Number, "calledName", leg.Caller ? leg.PeerName : own.Name,
                "peerNames", new[] { leg.PeerName }, "caller", leg.Caller, "recorder", leg.Recorder, "internalCall", leg.Peer != null,
                "consultationCall", leg.Consultation, "channelNames", leg.Channels, "referenceOfConsultation", leg.ReferenceOfConsultation, "conferenceRoomId", leg.RoomId,
                "conferenceAdmin", leg.RoomId != null && leg.Owner.Login == leg.RoomId.Split('@')[0],
                "duration", leg.Connected.HasValue ? (long)(DateTime.UtcNow - leg.Connected.Value).TotalSeconds : 0L,
                "jabberId", leg.Peer?.Owner.ChatJid(Server.Host), "avatarHash", leg.Peer?.Owner.AvatarHash);
        }

        /// <summary>The call's new state to its owner; a changed telephony state to the owner and to the keys watching the owner.</summary>
        public void Publish(Leg leg)
        {
            var call = CallOf(leg);
            if (!leg.Member)
                Server.Send<UciCallEvents>(leg.Owner, e => e.receiveCallState(call));
            PublishUserState(leg.Owner);
        }

        public TelephonyState TelephonyStateOf(User user)
        {
            var legs = Legs.Values.Where(l => l.Owner == user).ToList();
            if (legs.Any(l => l.State == CallState.RINGING))
                return TelephonyState.RINGING;
            return legs.Count > 0 ? TelephonyState.ACTIVE : TelephonyState.AVAILABLE;
        }

        public UserState UserStateOf(User user) => Beans.Make<UserState>("doNotDisturbSetting", user.DoNotDisturb,
            "redirectAlwaysActive", user.Redirects.Any(r => r.Get<bool>("enabled") && r.Get<RedirectSettingType>("type") == RedirectSettingType.ALWAYS),
            "chatPresence", user.Presence, "chatPresenceMessage", user.PresenceMessage, "avatarHash", user.AvatarHash, "telephonyState", TelephonyStateOf(user));

        public void PublishUserState(User user)
        {
            var state = UserStateOf(user);
            Server.Send<UciUserStateEvents>(user, e => e.userStateChanged(state));
            if (TelephonyStateOf(user) == TelephonyState.AVAILABLE)
                RingCallbacks(user);
            foreach (var watcher in Directory.Users)
                foreach (var key in watcher.FunctionKeys.Where(k => k.Get<string>("phoneNumber") == user.Number))
                {
                    var bean = KeyOf(key);
                    Server.Send<UciFunctionKeyEvents>(watcher, e => e.receiveFunctionKeyState(bean));
                }
        }

        public FunctionKey KeyOf(Entry key)
        {
            var fields = new Entry();
            foreach (var field in key)
                fields[field.Key] = field.Value;
            var watched = key.Get<FunctionKeyType>("type") == FunctionKeyType.BUSY_LAMP_FIELD ? Directory.FindByNumber(key.Get<string>("phoneNumber")) : null;
            if (watched != null)
            {
                var telephony = TelephonyStateOf(watched);
                fields["state"] = watched.DoNotDisturb ? FunctionKeyState.UNAVAILABLE : telephony == TelephonyState.RINGING ? FunctionKeyState.FLASHY : telephony == TelephonyState.ACTIVE ? FunctionKeyState.ACTIVE : FunctionKeyState.INACTIVE;
                fields["userState"] = UserStateOf(watched);
                fields["email"] = watched.Email;
                fields["chatId"] = watched.ChatJid(Server.Host);
                fields["internalPhoneNumber"] = watched.Number;
                fields["imageHash"] = watched.AvatarHash;
            }
            // a park key flashes while a call is parked in its orbit; a signal number key is on while its number is shown
            else
                fields["state"] = key.Get<FunctionKeyType>("type") == FunctionKeyType.PARK_AND_ORBIT && Legs.Values.Any(l => l.State == CallState.PARKED && l.ReferenceOfConsultation == key.Get<string>("poNumber"))
                    ? FunctionKeyState.FLASHY : key.Get<bool>("active") ? FunctionKeyState.ACTIVE : FunctionKeyState.INACTIVE;
            return Beans.Make<FunctionKey>(fields);
        }

        public void PublishQueueCall(QueueCall call)
        {
            var waiting = QueueCalls.Where(c => c.Queue == call.Queue && c.State == QueueCallState.waiting).ToList();
            var bean = Beans.Make<UciQueueCall>("callId", call.Caller.Id, "queueAccountId", call.Queue.Id, "callerNumber", call.Caller.Owner.Number,
                "callerName", call.Caller.Owner.Name, "state", call.State, "position", waiting.IndexOf(call) + 1, "incommingTime", call.Caller.Start,
                "connectedTime", call.Connected, "agents", call.Queue.Agents.Select(a => Directory.Users.IndexOf(a) + 1).ToList());
            var statistics = StatisticsOf(call.Queue);
            foreach (var agent in call.Queue.Agents)
            {
                Server.Send<UciQueueEvents>(agent, e => e.queueCallEvent(bean));
                Server.Send<UciQueueEvents>(agent, e => e.queueStatisticsEvent(statistics));
            }
        }

        public QueueAgentState AgentStateOf(User agent, Queue queue) => Beans.Make<QueueAgentState>("accountId", Directory.Users.IndexOf(agent) + 1, "queueAccountId", queue.Id,
            "loggedIn", !agent.LoggedOffQueues.Contains(queue.Id), "name", agent.Name, "telephonyState", TelephonyStateOf(agent), "chatPresence", agent.Presence, "doNotDisturbSetting", agent.DoNotDisturb);

        public java.util.List GroupSettingsOf(User user) => Beans.List(Directory.Queues.Where(q => q.Agents.Contains(user)).Select(q => Beans.Make<GroupSetting>("id", q.Id.ToString(), "name", q.Name,
            "logonId", q.Number, "loggedOn", !user.LoggedOffQueues.Contains(q.Id), "phoneNumbers", new[] { q.Number })));

        /// <summary>Logs an agent on to or off from a queue: the agent's state and the statistics to the queue's agents, the groups to the agent.</summary>
        public void SetLoggedOn(User agent, Queue queue, bool on)
        {
            if (on)
                agent.LoggedOffQueues.Remove(queue.Id);
            else
                agent.LoggedOffQueues.Add(queue.Id);
            var state = AgentStateOf(agent, queue);
            var statistics = StatisticsOf(queue);
            foreach (var member in queue.Agents)
            {
                Server.Send<UciQueueEvents>(member, e => e.queueAgentStateChanged(state));
                Server.Send<UciQueueEvents>(member, e => e.queueStatisticsEvent(statistics));
            }
            var groups = GroupSettingsOf(agent);
            Server.Send<UciGroupEvents>(agent, e => e.groupSettingsChanged(groups));
        }

        public QueueStatistics StatisticsOf(Queue queue)
        {
            var calls = QueueCalls.Where(c => c.Queue == queue).ToList();
            var waiting = calls.Where(c => c.State == QueueCallState.waiting).ToList();
            return Beans.Make<QueueStatistics>("accountId", queue.Id, "callersInQueue", waiting.Count,
                "freeAgents", queue.Agents.Count(a => !a.LoggedOffQueues.Contains(queue.Id) && TelephonyStateOf(a) == TelephonyState.AVAILABLE),
                "totalCalls", calls.Count, "missedCalls", 0, "unansweredCalls", waiting.Count,
                "averageWaitingTime", waiting.Count == 0 ? 0 : (int)waiting.Average(c => (DateTime.UtcNow - c.Caller.Start).TotalSeconds));
        }

        public ConferenceCall ConferenceCallOf(Leg leg) => Beans.Make<ConferenceCall>("id", leg.Id, "roomId", leg.RoomId, "name", leg.PeerName, "number", leg.PeerNumber,
            "jabberId", leg.Peer?.Owner.ChatJid(Server.Host), "state", leg.State, "enteredTimestamp", leg.Connected ?? leg.Start,
            "duration", leg.Connected.HasValue ? (long)(DateTime.UtcNow - leg.Connected.Value).TotalSeconds : 0L,
            "admin", !leg.Member && leg.Owner.Login == leg.RoomId.Split('@')[0], "muted", leg.Muted, "listening", leg.Listening, "talking", leg.Talking, "wantToSpeak", leg.WantToSpeak ? 1 : 0);

        /// <summary>A member's state to the room's owner (the room id is "owner@n").</summary>
        public void PublishConference(Leg leg)
        {
            var owner = Directory.Find(leg.RoomId.Split('@')[0]);
            var bean = ConferenceCallOf(leg);
            Server.Send<UciConferenceCallEvents>(owner, e => e.receiveConferenceCallState(bean));
        }

        /// <summary>Puts the owner's phone into the room "login@conferenceId" and calls the participants of a managed conference into it.</summary>
        public void StartConference(User user, string conferenceId, string phoneId)
        {
            var conference = user.ManagedConferences.FirstOrDefault(c => c.Id == conferenceId) ?? throw Unknown("conference", conferenceId);
            var room = user.Login + "@" + conferenceId;
            var own = new Leg { Id = NextId("call"), Owner = user, Caller = true, PhoneId = N(phoneId) ?? user.PhoneIds[0], RoomId = room, State = CallState.CONFERENCE_ACTIVE,
                PeerName = ((Newtonsoft.Json.Linq.JObject)conference["json"])?.Value<string>("name"), Connected = DateTime.UtcNow };
            Legs[own.Id] = own;
            Publish(own);
            PublishConference(own);
            foreach (var number in conference.Get<List<string>>("numbers") ?? new List<string>())
                CallIntoRoom(user, room, number);
            conference["isActive"] = true;
        }

        /// <summary>The owner's call to a number becomes a member of the room.</summary>
        public void CallIntoRoom(User user, string room, string number)
        {
            var leg = new Leg { Id = NextId("call"), Owner = user, Caller = true, PhoneId = user.PhoneIds[0], RoomId = room, Member = true, State = CallState.CONFERENCE_ACTIVE };
            Legs[leg.Id] = leg;
            Route(leg, number, 0);
            // a busy participant's call has ended at once
            if (!Legs.ContainsKey(leg.Id))
                return;
            leg.State = CallState.CONFERENCE_ACTIVE;
            PublishConference(leg);
        }

        public void SendMessageWaiting(User user)
        {
            var count = user.Voicemails.Count(v => v.Get<VoicemailListEntryFolder>("folder") == VoicemailListEntryFolder.INBOX);
            var info = Beans.Make<MessageWaitingIndicationInfo>("voiceMailBoxId", user.MailboxId, "voiceMailBoxName", user.Name,
                "messageWatingIndication", count > 0 ? "yes" : "no", "newMessagesCount", count.ToString());
            Server.Send<UciCallEvents>(user, e => e.newMessageWaitingIndicationEvent(info));
        }
    }
}
