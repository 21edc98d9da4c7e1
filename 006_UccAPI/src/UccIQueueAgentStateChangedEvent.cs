using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccIQueueAgentStateChangedEvent event.<br />
    /// This event is triggered, whenever the state of an agent has been changed.
    /// </summary>
    [DataContract(Name = "UccIQueueAgentStateChangedEvent")]
    public class UccIQueueAgentStateChangedEvent : UccEventBase
    {
        #region UccIQueueAgentStateChangedEvent class implementation
        #region Constructors
        /// <summary>
        /// It holds a single agent, stored by reference, unlike the full list event.
        /// </summary>
        internal UccIQueueAgentStateChangedEvent(QueueAgent queueAgent)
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
                return UccEventType.UccIQueueAgentStateChangedEvent;
            }
            // The setter is ignored, so the getter's constant always holds.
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
            // The incoming value is ignored; the queue filter is always reported.
            set
            {
                // Do nothing...
            }
        }
        #endregion
        #endregion
    }
}
