using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using de.cyteren.integration.uci.java.v30.types;
using NLog;
using Logger = NLog.Logger;

namespace UccAPI
{
    /// <summary>
    /// Queue encapsulates all <see cref="UccAPI.Queue "/> data
    /// </summary>
    [DataContract(Name = "Queue")]
    [SuppressMessage("ReSharper", "ConstantNullCoalescingCondition")]
    public class Queue : QueueInfos
    {
        /// <summary>
        /// List of all <see cref="QueueAgent"/>s attached to this <see cref="Queue"/>
        /// </summary>
        [DataMember]
        public List<QueueAgent> QueueAgents { get; set; }

        /// <summary>
        /// AverageWaitingTime of the <see cref="Queue"/>
        /// </summary>
        [DataMember]
        public int AverageWaitingTime { get; set; }

        /// <summary>
        /// CallersInQueue of the <see cref="Queue"/>
        /// </summary>
        [DataMember]
        public int CallersInQueue { get; set; }

        /// <summary>
        /// FreeAgents of the <see cref="Queue"/>
        /// </summary>
        [DataMember]
        public int FreeAgents { get; set; }

        /// <summary>
        /// MissedCalls of the <see cref="Queue"/>
        /// </summary>
        [DataMember]
        public int MissedCalls { get; set; }

        /// <summary>
        /// TotalCalls of the <see cref="Queue"/>
        /// </summary>
        [DataMember]
        public int TotalCalls { get; set; }

        /// <summary>
        /// UnansweredCalls of the <see cref="Queue"/>
        /// </summary>
        [DataMember]
        public int UnansweredCalls { get; set; }
        
        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="queueAgents"></param>
        /// <param name="queueStatistics"></param>
        public Queue(string id, List<QueueAgent> queueAgents,
            QueueStatistics queueStatistics)
        {
            // Only Id is set from the base; State and Queue stay null for a Queue.
            Id = id;
            // The list is stored by reference, so later changes made by the caller show up in
            // QueueAgents.
            QueueAgents = queueAgents;
            // Statistics are copied once here; later changes on the server do not reach this
            // object unless a new Queue is built. A null queueStatistics throws before any counter
            // is set.
            AverageWaitingTime = queueStatistics.getAverageWaitingTime();
            CallersInQueue = queueStatistics.getCallersInQueue();
            FreeAgents = queueStatistics.getFreeAgents();
            MissedCalls = queueStatistics.getMissedCalls();
            TotalCalls = queueStatistics.getTotalCalls();
            UnansweredCalls = queueStatistics.getUnansweredCalls();
        }
    }
}
