using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccIQueueAgentRemovedEvent event.<br />
    /// This event is triggered, whenever an agent has been removed.
    /// </summary>
    [DataContract(Name = "UccIQueueAgentRemovedEvent")]
    public class UccIQueueAgentRemovedEvent : UccEventBase
    {
        #region UccIQueueAgentRemovedEvent class implementation
        #region Constructors
        /// <summary>
        /// Only the removed agent is carried; receivers must drop that agent from their own lists.
        /// </summary>
        internal UccIQueueAgentRemovedEvent(QueueAgent queueAgent)
        {
            this.QueueAgent = queueAgent;
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The agent.
        /// </summary>
        [DataMember]
        public QueueAgent QueueAgent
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
                return UccEventType.UccIQueueAgentRemovedEvent;
            }
            // The value is discarded, so the type stays fixed.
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
            // This event shares the queue filter with the other agent events.
            set
            {
                // Do nothing...
            }
        }
        #endregion
        #endregion
    }
}
