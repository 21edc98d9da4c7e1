using System.Runtime.Serialization;
using System.Collections.Generic;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccIQueueAgentsInQueueEvent event.<br />
    /// This event is triggered, whenever the list of agents in the queue has been updated. It contains the list of agents in every queue.
    /// </summary>
    [DataContract(Name = "UccIQueueAgentsInQueueEvent")]
    public class UccIQueueAgentsInQueueEvent : UccEventBase
    {
        #region UccIQueueAgentsInQueueEvent class implementation
        #region Constructors
        /// <summary>
        /// The list is kept by reference and may be null. It covers agents across every queue, not
        /// just one.
        /// </summary>
        internal UccIQueueAgentsInQueueEvent(List<QueueAgent> queueAgents)
        {
            QueueAgents = queueAgents;
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The list of agents in the queue.
        /// </summary>
        [DataMember]
        public List<QueueAgent> QueueAgents
        {
            get;
            set;
        }
        /// <summary>
        /// The event type.
        /// </summary>
        [DataMember]
        public override UccEventType EventType
        {
            get
            {
                return UccEventType.UccIQueueAgentsInQueueEvent;
            }
            // Deserialization cannot change the type, because the setter discards its value.
            set
            {
                // Do nothing...
            }
        }

        /// <summary>
        /// The event type filter.
        /// </summary>
        [DataMember]
        public override UccEventTypeFilter EventFilter
        {
            get
            {
                return UccEventTypeFilter.UccIQueueEvents;
            }
            // All queue events share this one filter.
            set
            {
                // Do nothing...
            }
        }
        #endregion
        #endregion
    }
}
