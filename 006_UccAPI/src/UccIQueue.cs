/*
 * Tracks the call queues of the groups this user may see, along with their agents and waiting
 * calls, over a UCI proxy. ConnectToUci subscribes to the proxy's queue events and fetches the
 * request object. GetInitialDataAsync then loads queues, agents and calls in that order, each list
 * under its own lock, and posts an event per list to the connection's event queue. Later server
 * events go through the base class's EnqueueSequentialAction and update the lists in place.
 * Statistics, call and agent state events create missing entries, and an agent-change event
 * compares a group's agents against the server. Lookups match by group id and account or call id
 * strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using de.cyteren.integration.uci.java.v30.exceptions;
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.java.v30.values;
using de.cyteren.integration.uci.v30.client;
using NLog;
// ReSharper disable UnusedMember.Global

namespace UccAPI
{
    public class UccIQueue : UccSequentialActionProcessor, UciQueueEvents
    {
        #region fields and properties

        /// <summary>
        /// _proxy and _iQueueRequests are set in ConnectToUci and cleared together in
        /// DisconnectFromUci. The three loaders return early while _iQueueRequests is null.
        /// </summary>
        UciProxy _proxy;
        UciQueueRequests _iQueueRequests;

        readonly UccServerConnection _serverConnection;

        readonly Logger _logger;

        /// <summary>
        /// These lists span all groups. Agents and calls also refer to a Queue, and each queue
        /// keeps its own QueueAgents list, so agent additions and removals are applied to both
        /// lists.
        /// </summary>
        readonly List<QueueAgent> _queueAgents = new List<QueueAgent>();

        readonly List<QueueCall> _queueCalls = new List<QueueCall>();

        readonly List<Queue> _queues = new List<Queue>();

        /// <summary>
        /// DisconnectFromUci checks this to decide whether to wait for the initial load.
        /// </summary>
        readonly bool _readingInitialData;
        internal static bool LogPresence;

        internal bool IsHeadlessClient { get; }
        internal UccServerConnection ServerConnection { get; }

        #endregion

        internal UccIQueue(UccServerConnection serverConnection)
        {
            ServerConnection = serverConnection;

            IsHeadlessClient = ServerConnection.IsHeadlessClient;

            _logger = IsHeadlessClient ? LogManager.GetLogger(ServerConnection.LoggerName) : LogManager.GetCurrentClassLogger();

            _serverConnection = serverConnection;
            _proxy = null;
            _iQueueRequests = null;
       }


        #region connecting to UCI

        /// <summary>
        /// Connect to UCI, initialize requests.
        /// </summary>
        /// <param name="proxy"></param>
        internal void ConnectToUci(UciProxy proxy)
        {
            try
            {
                // Returns silently for a null proxy, or when the same proxy already has a request
                // object. Otherwise the previous proxy, if any, is dropped with bruteForce set, so
                // no unsubscribe call is made on it, and the lists are cleared. A proxy without
                // queue requests is still kept, but nothing is subscribed and _iQueueRequests
                // stays null.
                if (proxy == null)
                {
                    return;
                }
                if (proxy.Equals(_proxy) && _iQueueRequests != null)
                {
                    _logger.Trace("Already connected to UCI -> ignore");
                    return;
                }

                // unsubscribe from events on all proxies we might have used in the past

                DisconnectFromUci(true);

                // initialize the request object with the new proxy object

                _proxy = proxy;

                if (!_proxy.providesRequests(typeof(UciQueueRequests)))
                {
                    return;
                }

                // Events are subscribed before the request object is fetched. If getRequests
                // throws, the exception is logged and _iQueueRequests stays null, so a later call
                // with the same proxy runs the whole setup again.
                _proxy.subscribeEvents(this, typeof(UciQueueEvents));

                _iQueueRequests = (UciQueueRequests)_proxy.getRequests(typeof(UciQueueRequests));
            }
            catch (Exception e)
            {
                _logger.ErrorException("Initialize iQueue requests", e);
            }

        }

        /// <summary>
        /// Disconnected from UCI - release resources
        /// </summary>
        internal void DisconnectFromUci(bool bruteForce)
        {
            // Without a proxy nothing is done, including clearing the lists.
            if (_proxy == null)
            {
                return;
            }

            // unsubscribe from event handling
            try
            {
                if (!bruteForce)
                {
                    _proxy.unsubscibeEvents(this, typeof(UciQueueEvents));
                }
            }
            catch (Exception)
            {
                // sometimes the proxy is already deleted
            }

            // unassign requests object
            _iQueueRequests = null;

            // set state of connectivity so we know that it makes no sense to attempt requests calls
            _proxy = null;

            // log out all lines and clear them
            ClearData();

            // give up if initialisation is still ongoing
            if (!_readingInitialData)
            {
                return;
            }

            /*
             * There is still a thread in the initialization phase. Wait a couple of
             * milliseconds. This thread should leave the initialization phase.
             */

            _logger.Warn("Initialization thread still running, wait.");
            // Polls the flag up to 10 times at 500 ms intervals, so a disconnect can block for
            // about 5 seconds before it goes on regardless.
            for (int i = 0; i < 10; i++)
            {
                Thread.Sleep(500);
                if (!_readingInitialData)
                {
                    break;
                }
            }

            _logger.Warn(_readingInitialData  ? "Initialization thread still running, ignore." : "Initialization done, proceed.");
        }

        /// <summary>
        /// Empties all three lists without posting any event.
        /// </summary>
        void ClearData()
        {
            _queueAgents.Clear();
            _queueCalls.Clear();
            _queues.Clear();
        }

        #endregion
        #region initializing

        /// <summary>
        /// Runs on a thread pool task and returns to its caller at the await, so callers do not
        /// wait for the load. Queues are loaded first because CreateQueueAgent and CreateQueueCall
        /// look queues up by group id, and a call whose queue is not yet loaded keeps a null Queue.
        /// </summary>
        internal async void GetInitialDataAsync()
        {
            await Task.Run(() =>
            {
                try
                {
                    GetQueues();

                    GetQueueAgents();

                    GetQueueCalls();
                }
                catch (Exception e)
                {
                    _logger.ErrorException(nameof(GetInitialDataAsync), e);
                }
            });
        }

        /// <summary>
        /// Keeps the cached group settings whose GroupId equals the account id, as a string, of a
        /// queue setting the server reports. For example, server queues 12 and 40 with cached
        /// groups 12 and 7 yield only the group 12 setting. A cached setting matched by several
        /// queue settings appears once per match. Needs _iQueueRequests to be set; GetQueues and
        /// GetQueueAgents check that first.
        /// </summary>
        public List<UccGroupSetting> GetAssociatedQueueSettings(List<UccGroupSetting> cachedGroupSettings)
        {
            var associatedUccQueueSettings = new List<UccGroupSetting>();
            var queueSettings = _iQueueRequests.getQueueSettings();

            for (int i = 0; i < queueSettings.size(); i++)
            {
                var queueSettingsAccountId = ((QueueSetting)queueSettings.get(i)).getAccountId().ToString();
                foreach (var associatedUccQueueSetting in cachedGroupSettings)
                {

                    if (queueSettingsAccountId.Equals(associatedUccQueueSetting.GroupId))
                    {
                        _logger.Debug("Access to the group " + queueSettingsAccountId + " added.");
                        associatedUccQueueSettings.Add(associatedUccQueueSetting);
                    }
                }
            }

            return associatedUccQueueSettings;
        }

        internal void GetQueues()
        {
            lock (_queues)
            {
                if (_iQueueRequests == null)
                {
                    return;
                }

                try
                {
                    var cachedGroupSettings = _serverConnection.GetCachedGroupSettings();

                    var associatedQueueSettings = GetAssociatedQueueSettings(cachedGroupSettings);

                    foreach (var groupSetting in associatedQueueSettings)
                    {
                        var groupId = groupSetting.GroupId;
                        // Queues created earlier, by statistics events or by GetQueueAgents, are
                        // kept, so their agents stay attached.
                        if (GetQueue(groupId) != null)
                        {
                            continue;
                        }
                        // GroupId must parse as an integer. A failure for any group ends the loop,
                        // and the queues added so far are kept.
                        var queueStatistics = _iQueueRequests.getQueueStatistics(java.lang.Integer.parseInt(groupId));
                        _queues.Add(CreateQueue(groupId, queueStatistics));
                    }
                }
                catch (Exception e)
                {
                    _logger.ErrorException("Initialization of the queues failed", e);
                }

                // Sent after every load that passes the null check, even when the list is empty or
                // the loop failed.
                ServerConnection.EventQueue.Enqueue(new UccIQueueStatisticsEvent(_queues));
            }
        }

        internal void GetQueueAgents()
        {
            lock (_queueAgents)
            {
                if (_iQueueRequests == null)
                {
                    return;
                }

                try
                {
                    var cachedGroupSettings = _serverConnection.GetCachedGroupSettings();

                    var associatedQueueSettings = GetAssociatedQueueSettings(cachedGroupSettings);

                    foreach (var groupSetting in associatedQueueSettings)
                    {
                        var groupId = groupSetting.GroupId;

                        // Get queue agents by group id
                        var queueAgents = _iQueueRequests.getQueueAgents(java.lang.Integer.parseInt(groupId));

                        // Get queue statistics by group id
                        var queue = GetQueue(groupId);
                        // Creates the queue when the agents are loaded before the queue itself.
                        if(queue == null)
                        {
                            // The queue is created here when missing so that the agents below have
                            // a list to join.
                            var queueStatistic = _iQueueRequests.getQueueStatistics(int.Parse(groupId));
                            queue = CreateQueue(groupId, queueStatistic);
                            // _queues is locked while the _queueAgents lock is still held.
                            lock (_queues)
                            {
                                _queues.Add(queue);
                            }
                        }

                        for (var j = 0; j < queueAgents.size(); j++)
                        {
                            var queueAgent = (QueueAgentState)queueAgents.get(j);
                            _logger.Debug("");

                            // An agent already known for this group is not replaced, so repeated
                            // loads keep existing objects and their state.
                            var tmpQueueAgent = GetQueueAgent(groupId, queueAgent.getAccountId().ToString());

                            if (tmpQueueAgent != null)
                            {
                                continue;
                            }

                            // Each new agent is added to both the flat list and the queue's own
                            // list.
                            tmpQueueAgent = CreateQueueAgent(queueAgent);
                                    
                            _queueAgents.Add(tmpQueueAgent);
                            queue.QueueAgents.Add(tmpQueueAgent);
                        }
                    }
                }
                catch (Exception e)
                {
                    _logger.ErrorException("Initialization of the queue agents failed", e);
                }

                // Unlike GetQueues, no event is posted when no agents exist at all.
                if (_queueAgents.Any())
                {
                    ServerConnection.EventQueue.Enqueue(new UccIQueueAgentsInQueueEvent(_queueAgents));
                }
            }


        }

        internal void GetQueueCalls()
        {
            lock (_queueCalls)
            {
                if (_iQueueRequests == null)
                {
                    return;
                }

                try
                {
                    var queueCalls = _iQueueRequests.getQueueCalls();
                    for (var i = 0; i < queueCalls.size(); i++)
                    {
                        var uciQueueCall = (UciQueueCall)queueCalls.get(i);
                        var groupId = uciQueueCall.getQueueAccountId().ToString();
                        // A call that is already in the list is left as it is. A call whose queue
                        // is not loaded gets no queue and, while that queue is not loaded, is
                        // matched by its call id alone.
                        var queueCall = GetQueueCall(groupId, uciQueueCall.getCallId())
                            ?? _queueCalls.FirstOrDefault(call => call.Queue == null && GetQueue(groupId) == null && uciQueueCall.getCallId().Equals(call.Id));

                        if (queueCall != null)
                        {
                            continue;
                        }

                        _queueCalls.Add(CreateQueueCall(uciQueueCall));
                    }

                }
                catch (Exception e)
                {
                    _logger.ErrorException("Initialization of the queue calls failed", e);

                }

                if (_queueCalls.Any())
                {
                    // Posted whenever any call is known, including calls added by earlier events.
                    ServerConnection.EventQueue.Enqueue(new UccIQueueCallsInQueueEvent(_queueCalls));
                }
            }
        }
        #endregion

        #region commands, actions
        /// <summary>
        /// Passes the request straight to the server. Failures, including a missing request object,
        /// are only logged.
        /// </summary>
        internal void GrabQueueCall(int groupId, string phone, string callId)
        {
            try
            {
                _logger.Debug($"Grab the call {callId} in the group {groupId}.");
                _iQueueRequests.grabQueueCaller(groupId, phone, callId);
            }
            catch (Exception e)
            {
                _logger.ErrorException("Grab call failed", e);
            }
        }
        #endregion

        #region UCI events

        /// <summary>
        /// The settings, group and call-id-change events are accepted but ignored.
        /// </summary>
        public void queueSettingsChanged(java.util.List l)
        {
        }

        public void queueSettingChanged(java.lang.Integer i)
        {
        }

        /// <summary>
        /// Agent state, agent change, call and statistics events are handed to
        /// EnqueueSequentialAction as closures instead of being handled on the calling thread.
        /// </summary>
        public void queueAgentStateChanged(QueueAgentState qas)
        {
            EnqueueSequentialAction(() => { HandleQueueAgentStateChangedEvent(qas);}, nameof(queueAgentStateChanged), false);
        }

        public void queueAgentChangedEvent(java.lang.Integer i)
        {
            // The Java Integer is turned into an int through its string form, e.g. 12 to "12" to
            // 12.
            EnqueueSequentialAction(() => { HandleQueueAgentChangedEvent(java.lang.Integer.parseInt(i.ToString())); }, nameof(queueAgentChangedEvent), false);
        }

        public void queueGroupChangedEvent(bool b, java.lang.Integer i)
        {
        }

        public void queueCallEvent(UciQueueCall uqc)
        {
            EnqueueSequentialAction(() => { HandleQueueCallEvent(uqc); }, nameof(queueCallEvent), false);
        }

        public void queueCallChangedIdEvent(string str1, string str2)
        {
        }


        public void queueStatisticsEvent(QueueStatistics stats)
        {
            EnqueueSequentialAction(() => { HandleQueueStatisticsEvent(stats); }, nameof(queueStatisticsEvent), false);
        }

        /// <summary>
        /// Updates the numbers of an existing queue or creates one for an unknown group, and posts
        /// the queue in both cases. A null argument is ignored.
        /// </summary>
        void HandleQueueStatisticsEvent(QueueStatistics statistics)
        {
            if (statistics == null)
            {
                return;
            }

            // Locks the shared queue list, which the initial load of the queues also locks.
            lock (_queues)
            {
                var statisticsAccountId = statistics.getAccountId().ToString();
                var queue = GetQueue(statisticsAccountId);

                if (queue != null)
                {
                    // UpdateQueue changes the same object, so the returned value is the one
                    // already in _queues.
                    queue = UpdateQueue(queue, statistics);
                }
                else
                {
                    queue = CreateQueue(statisticsAccountId, statistics);
                    _queues.Add(queue);
                }

                ServerConnection.EventQueue.Enqueue(new UccIQueueStatisticsChangedEvent(queue));
            }
        }

        /// <summary>
        /// Copies six statistics values onto the queue in place and returns it; all other
        /// properties of the queue are left as they were.
        /// </summary>
        Queue UpdateQueue(Queue queue, QueueStatistics statistics)
        {
            var averageWaitingTime = statistics.getAverageWaitingTime();
            var callersInQueue = statistics.getCallersInQueue();
            var freeAgents = statistics.getFreeAgents();
            var missedCalls = statistics.getMissedCalls();
            var totalCalls = statistics.getTotalCalls();
            var unansweredCalls = statistics.getUnansweredCalls();
            queue.AverageWaitingTime = averageWaitingTime;
            queue.CallersInQueue = callersInQueue;
            queue.FreeAgents = freeAgents;
            queue.MissedCalls = missedCalls;
            queue.TotalCalls = totalCalls;
            queue.UnansweredCalls = unansweredCalls;
            return queue;
        }

        /// <summary>
        /// Matches the call by group id and call id. A known call is updated, and removed once its
        /// state is "exited"; an unknown call is added. The event is posted in every case, so
        /// listeners also see the exited call.
        /// </summary>
        void HandleQueueCallEvent(UciQueueCall uciQueueCall)
        {
            if (uciQueueCall == null)
            {
                return;
            }

            lock (uciQueueCall)
            {
                var queueCallId = uciQueueCall.getCallId();
                var queueCallQueueId = uciQueueCall.getQueueAccountId().ToString();

                var queueCall = GetQueueCall(queueCallQueueId, queueCallId);

                if (queueCall != null)
                {
                    queueCall = UpdateQueueCall(queueCall, uciQueueCall);
                    // Compares the string produced by the state's ToString.
                    if (queueCall.State == "exited")
                    {
                        _logger.Debug("Remove the queue call with call id " + queueCall.Id + ".");
                        _queueCalls.Remove(queueCall);
                    }
                }
                else
                {
                    queueCall = CreateQueueCall(uciQueueCall);
                    _queueCalls.Add(queueCall);
                }

                ServerConnection.EventQueue.Enqueue(new UccIQueueCallEvent(queueCall));
            }
        }
      

        /// <summary>
        /// Known agents have their state and login flag updated in place. Unknown agents are
        /// created and, when their Queue is set, also added to that queue's agent list.
        /// </summary>
        void HandleQueueAgentStateChangedEvent(QueueAgentState queueAgentState)
        {
            if (queueAgentState == null)
            {
                return;
            }

            lock (queueAgentState)
            {
                var queueAgentStateAccountId = queueAgentState.getAccountId().ToString();
                var queueAgentQueueAccountId = queueAgentState.getQueueAccountId().ToString();

                var queueAgent = GetQueueAgent(queueAgentQueueAccountId, queueAgentStateAccountId);

                if (queueAgent != null)
                {
                    queueAgent = UpdateQueueAgent(queueAgent, queueAgentState);
                }
                else
                {
                    queueAgent = CreateQueueAgent(queueAgentState);
                    _queueAgents.Add(queueAgent);
                    queueAgent.Queue?.QueueAgents.Add(queueAgent);
                }

                ServerConnection.EventQueue.Enqueue(new UccIQueueAgentStateChangedEvent(queueAgent));
            }
        }

        /// <summary>
        /// Reconciles one group's agents with the server. An unknown group triggers a full reload
        /// and a group-changed event with an empty list. If the server refuses access, the group is
        /// dropped together with its agents and calls. Otherwise, agents missing on the server are
        /// removed and new ones are added, each with its own event.
        /// </summary>
        void HandleQueueAgentChangedEvent(int groupId)
        {

            var queue = GetQueue(groupId.ToString());

            if (queue == null)
            {
                // GetInitialDataAsync does not block, so the group-changed event is posted before
                // the reload finishes.
                GetInitialDataAsync();

                ServerConnection.EventQueue.Enqueue(new UccIQueueGroupChangedEvent(new List<UccGroupSetting>()));

                return;
            }

            // This is the queue's own list; the removals and additions below apply to it directly,
            // and CheckIfAgentWasAdded compares against it.
            var queueAgents = queue.QueueAgents;

            java.util.List agents;

            try
            {
                agents = _iQueueRequests.getQueueAgents(groupId);
            }
            catch (UciIllegalAccessException)
            {
                // When logout is performed for agent, no callOrBuddyId is sent with this event. Therefore cannot check whether the logout is for me or for another agent. Remove whole queue
                var myQueueAgent = GetQueueAgent(groupId.ToString());
                // myQueueAgent is null when this user has no agent entry in the group.
                if (myQueueAgent != null)
                {
                    myQueueAgent.LoggedIn = false;
                }
                // Removes the queue and every agent and call whose queue has the same id. The
                // removed event is only sent when this user had an agent entry in the group.
                _queues.Remove(queue);
                _queueAgents.RemoveAll(queueAgent => queueAgent.Queue != null && queueAgent.Queue.Id.Equals(queue.Id));
                _queueCalls.RemoveAll(queueCall => queueCall.Queue != null && queueCall.Queue.Id.Equals(queue.Id));

                _logger.Debug($"The agent {myQueueAgent?.Id} is no longer a member of the group {groupId}. The associated panel is cleaned.");

                if (myQueueAgent != null)
                {
                    ServerConnection.EventQueue.Enqueue(new UccIQueueAgentRemovedEvent(myQueueAgent));
                }
                return;
            }

            // Removals are collected and applied to the queue's list after the loop, because the
            // loop enumerates that same list.
            var removedAgents = new List<QueueAgent>();
            foreach (var queueAgent in queueAgents)
            {
                if (!CheckIfAgentWasRemoved(queueAgent, agents))
                {
                    continue;
                }
                _queueAgents.Remove(queueAgent);
                removedAgents.Add(queueAgent);
                _logger.Debug($"The agent {queueAgent.Id} has been removed from the group {groupId}.");

                ServerConnection.EventQueue.Enqueue(new UccIQueueAgentRemovedEvent(queueAgent));
            }

            foreach (var queueAgent in removedAgents)
            {
                queue.QueueAgents.Remove(queueAgent);
            }

            // New agents are compared against the list after removals. For example, server agents
            // 3 and 5 with local agents 3 and 4 remove 4 and add 5.
            for (var i = 0; i < agents.size(); i++)
            {
                var queueAgentState = (QueueAgentState)agents.get(i);
                if (!CheckIfAgentWasAdded(queueAgentState, queueAgents))
                {
                    continue;
                }
                var queueAgent = CreateQueueAgent(queueAgentState);
                queueAgents.Add(queueAgent);
                _queueAgents.Add(queueAgent);
                _logger.Debug($"A new agent {queueAgent.Id} has been added to the group {groupId}.");

                ServerConnection.EventQueue.Enqueue(new UccIQueueAgentStateChangedEvent(queueAgent));
            }
        }

        /// <summary>
        /// True when no agent in the list has the state's account id, meaning the agent is new.
        /// </summary>
        private static bool CheckIfAgentWasAdded(QueueAgentState queueAgentState, IReadOnlyCollection<QueueAgent> queueAgents)
        {
            var queueAgentStateId = queueAgentState.getAccountId().ToString();

            return queueAgents.All(queueAgent => !queueAgentStateId.Equals(queueAgent.Id));
        }

        /// <summary>
        /// True when the agent's id is absent from the server list; the list is scanned once per
        /// agent.
        /// </summary>
        private static bool CheckIfAgentWasRemoved(QueueAgent queueAgent, java.util.List agents)
        {
            for (var j = 0; j < agents.size(); j++)
            {
                var queueAgentsIds = ((QueueAgentState)agents.get(j)).getAccountId().ToString();
                if (queueAgent.Id.Equals(queueAgentsIds))
                {
                    return false;
                }
            }

            return true;
        }



        /// <summary>
        /// Builds the agent from the event state and resolves its queue by group id, which gives
        /// null when the queue is not loaded. A missing telephony state gives an empty state
        /// string.
        /// </summary>
        QueueAgent CreateQueueAgent(QueueAgentState queueAgent)
        {
            var queueAgentId = queueAgent.getAccountId().ToString();
            var queueAgentName = queueAgent.getName();
            var queueAgentGroupId = queueAgent.getQueueAccountId().ToString();
            var queueAgentIsloggedIn = queueAgent.isLoggedIn();
            var queueAgentState = string.Empty;

            var telephonyState = queueAgent.getTelephonyState();
            if (telephonyState != null)
            {
                queueAgentState = telephonyState.ToString();
            }

            var groupName = GetQueue(queueAgentGroupId); 

            _logger.Debug("Login new agent with agent id " + queueAgentId + " to group " + queueAgentGroupId + ".");

            return new QueueAgent(queueAgentId, queueAgentName, groupName, queueAgentState, queueAgentIsloggedIn);
        }

        QueueAgent UpdateQueueAgent(QueueAgent queueAgent, QueueAgentState queueAgentState)
        {
            var isloggedIn = queueAgentState.isLoggedIn();
            var queueAgentTelephonyState = queueAgentState.getTelephonyState();
            // As in CreateQueueAgent, a missing telephony state gives an empty state.
            var state = queueAgentTelephonyState?.ToString() ?? string.Empty;

            queueAgent.State = state;
            queueAgent.LoggedIn = isloggedIn;

            return queueAgent;
        }

        /// <summary>
        /// Finds this user's agent in the group: the first one with UserMe set whose queue id
        /// matches. Agents without a queue are skipped.
        /// </summary>
        QueueAgent GetQueueAgent(string groupId)
        {
            return _queueAgents.Where(queueAgent => queueAgent.Queue != null).FirstOrDefault(queueAgent => queueAgent.UserMe && queueAgent.Queue.Id.Equals(groupId));
        }

        /// <summary>
        /// Matches on both group id and agent id; agents without a Queue are never matched here.
        /// </summary>
        QueueAgent GetQueueAgent(string groupId, string queueAgentId)
        {
            return _queueAgents.Where(queueAgent => queueAgent.Queue != null).FirstOrDefault(queueAgent => groupId.Equals(queueAgent.Queue.Id) && queueAgentId.Equals(queueAgent.Id));
        }

        /// <summary>
        /// Turns each element of the Java list into its string form and keeps the order.
        /// </summary>
        List<string> GetConvertedQueueAgentIds(java.util.List queueAgentsIds)
        {
            var queueAgentIds = new List<string>();
            for (var i = 0; i < queueAgentsIds.size(); i++)
            {
                queueAgentIds.Add(queueAgentsIds.get(i).ToString());
            }

            return queueAgentIds;
        }

        /// <summary>
        /// Builds a call from the event; Queue stays null when its group is not loaded. The
        /// position becomes zero-based, e.g. server position 1 becomes 0.
        /// </summary>
        QueueCall CreateQueueCall(UciQueueCall uciQueueCall)
        {
            var queueCallId = uciQueueCall.getCallId();
            var queueCallQueueId = uciQueueCall.getQueueAccountId().ToString(); // groupId
            var queueCallCallerName = uciQueueCall.getCallerName();
            var queueCallCallerNumber = uciQueueCall.getCallerNumber();
            var queueCallConnectedTime = UccUtils.ConvertUciTimestampWithAdjustment(uciQueueCall.getConnectedTime());
            var queueCallIncommingTime = UccUtils.ConvertUciTimestampWithAdjustment(uciQueueCall.getIncommingTime());
            // The short text is the incoming time in the current culture's short time pattern.
            var queueCallConnectedTimeStringShort = queueCallIncommingTime.ToString("t");
            var queueCallAgentIds = GetConvertedQueueAgentIds(uciQueueCall.getAgents());
            var queueCallState = uciQueueCall.getState().ToString();
            var queueCallPosition = int.Parse(uciQueueCall.getPosition().ToString()) - 1;

            // Elapsed time since the call came in, shown as mm:ss under an hour (4 min 9 s gives
            // 04:09) and as h:mm:ss from one hour on (e.g. 1:02:03).
            var timeSinceCallStart = DateTime.Now - queueCallIncommingTime;
            var format = timeSinceCallStart.Hours == 0 ? "mm\\:ss" : "h\\:mm\\:ss";
            var queueCallConnectedTimeStringLong = timeSinceCallStart.ToString(format);

            var queue = GetQueue(queueCallQueueId);

            _logger.Debug("Add new queue call with call id " + queueCallId + " to group " + queueCallQueueId + ".");

            return new QueueCall(
                queueCallId,
                queue,
                queueCallCallerName,
                queueCallCallerNumber,
                queueCallConnectedTime,
                queueCallIncommingTime,
                queueCallConnectedTimeStringShort,
                queueCallConnectedTimeStringLong,
                queueCallAgentIds,
                queueCallAgentIds,
                queueCallState,
                queueCallPosition
            );
        }

        /// <summary>
        /// Refreshes the agent ids and the state. ConnectedTime only changes when the new state is
        /// "connected", so later states keep the time the call was connected.
        /// </summary>
        QueueCall UpdateQueueCall(QueueCall queueCall, UciQueueCall uciQueueCall)
        {
            var queueCallConnectedTime = UccUtils.ConvertUciTimestampWithAdjustment(uciQueueCall.getConnectedTime());
            var queueCallQueueAgents = GetConvertedQueueAgentIds(uciQueueCall.getAgents());
            var queueCallState = uciQueueCall.getState().ToString();

            if (queueCallState == "connected")
            {
                queueCall.ConnectedTime = queueCallConnectedTime;
            }

            queueCall.QueueAgentIds = queueCallQueueAgents;
            queueCall.State = queueCallState;

            _logger.Debug("Information of the queue call(" + queueCall.Id + ") was changed.");

            return queueCall;
        }

        /// <summary>
        /// Calls without a Queue are never matched here; GetQueueCalls adds its own fallback for
        /// them.
        /// </summary>
        QueueCall GetQueueCall(string groupId, string queueCallId)
        {
            return _queueCalls.Where(queueCall => queueCall.Queue != null).FirstOrDefault(queueCall => groupId.Equals(queueCall.Queue.Id) && queueCallId.Equals(queueCall.Id));
        }



        /// <summary>
        /// A new queue starts with an empty agent list and the given statistics.
        /// </summary>
        Queue CreateQueue(string groupId, QueueStatistics queueStatistics)
        {
            _logger.Debug("Add new queue with group id " + groupId + ".");

            return new Queue(groupId, new List<QueueAgent>(), queueStatistics);
        }

        /// <summary>
        /// Returns the first queue whose id equals the group id string, or null.
        /// </summary>
        Queue GetQueue(string groupId)
        {
            return _queues.FirstOrDefault(queue => groupId.Equals(queue.Id));
        }

        #endregion
    }
}
