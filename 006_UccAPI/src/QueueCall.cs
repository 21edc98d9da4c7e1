using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using NLog;
using Logger = NLog.Logger;

namespace UccAPI
{
    /// <summary>
    /// Queue encapsulates all <see cref="UccAPI.QueueCall"/> data
    /// </summary>
    [DataContract(Name = "QueueCall")]
    public class QueueCall : QueueInfos, INotifyPropertyChanged
    {
        /// <summary>
        /// Name of the caller
        /// </summary>
        [DataMember]
        public string CallerName { get; private set; }

        /// <summary>
        /// Number of the caller
        /// </summary>
        [DataMember]
        public string CallNumber { get; private set; }

        /// <summary>
        /// Call connected <see cref="DateTime"/>
        /// </summary>
        [DataMember]
        public DateTime ConnectedTime { get; set; }

        /// <summary>
        /// Call incoming <see cref="DateTime"/>
        /// </summary>
        [DataMember]
        public DateTime IncomingTime { get; private set; }

        /// <summary>
        /// Short date string.
        /// </summary>
        [DataMember]
        public string IncomingTimeShort { get; private set; }

        private string _waitTime;

        /// <summary>
        /// WaitTime
        /// </summary>
        [DataMember]
        public string WaitTime
        {
            // WaitTime is the one member that raises PropertyChanged, so bound views update only
            // for it; the other settable members change silently.
            get { return _waitTime; }
            set
            {
                // Equal strings return early so that no event fires, which keeps a repeated
                // periodic update from redrawing bound views.
                if (_waitTime == value)
                    return;
                _waitTime = value;
                OnPropertyChanged(nameof(WaitTime));
            }
        }

        /// <summary>
        /// List of queue agent IDs
        /// </summary>
        [DataMember]
        public List<string> QueueAgentIds { get; set; }

        /// <summary>
        /// List of cached queue agent IDs
        /// </summary>
        [DataMember]
        public List<string> CachedQueueAgentIds { get; set; }

        /// <summary>
        /// Position inside QueueCall
        /// </summary>
        [DataMember]
        public int Position { get; set; }

        /// <summary>
        /// List of call panels
        /// </summary>
        [DataMember]
        public List<object> CallPanels { get; set; } = new List<object>();

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="queue"></param>
        /// <param name="callerName"></param>
        /// <param name="callNumber"></param>
        /// <param name="connectedTime"></param>
        /// <param name="incomingTime"></param>
        /// <param name="incomingTimeShort"></param>
        /// <param name="waitTime"></param>
        /// <param name="queueAgentIds"></param>
        /// <param name="cachedQueueAgentIds"></param>
        /// <param name="state"></param>
        /// <param name="position"></param>
        public QueueCall(string id, Queue queue, string callerName, string callNumber,
            DateTime connectedTime, DateTime incomingTime, string incomingTimeShort, string waitTime,
            List<string> queueAgentIds, List<string> cachedQueueAgentIds, string state, int position)
        {
            Id = id;
            Queue = queue;
            CallerName = callerName;
            CallNumber = callNumber;
            ConnectedTime = connectedTime;
            IncomingTime = incomingTime;
            IncomingTimeShort = incomingTimeShort;
            // Assigning through the property raises PropertyChanged, but no handler can be
            // attached yet during construction.
            WaitTime = waitTime;
            // Both agent lists are kept by reference and not copied; either may be null if the
            // caller passes null.
            QueueAgentIds = queueAgentIds;
            CachedQueueAgentIds = cachedQueueAgentIds;
            State = state;
            Position = position;
        }

        /// <summary>
        /// PropertyChanged EventHandler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// OnPropertyChanged
        /// </summary>
        /// <param name="propertyName"></param>
        protected virtual void OnPropertyChanged(string propertyName = null)
        {
            // The handler is read once by the null-conditional call, so a handler removed on
            // another thread cannot cause a null dereference here.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
