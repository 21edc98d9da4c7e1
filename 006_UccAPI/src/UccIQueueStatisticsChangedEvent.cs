using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccIQueueStatisticsChangedEvent event.<br />
    /// This event is triggered, whenever the statistics of a queue have been changed.
    /// </summary>
    [DataContract(Name = "UccIQueueStatisticsChangedEvent")]
    public class UccIQueueStatisticsChangedEvent : UccEventBase
    {
        #region UccIQueueStatisticsChangedEvent class implementation
        #region Constructors
        /// <summary>
        /// Only the one changed queue is carried, unlike the full list event.
        /// </summary>
        internal UccIQueueStatisticsChangedEvent(Queue queue)
        {
            this.Queue = queue;
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The queue.
        /// </summary>
        [DataMember]
        public Queue Queue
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
                return UccEventType.UccIQueueStatisticsChangedEvent;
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
            // This event shares the queue filter with the full statistics event.
            set
            {
                // Do nothing...
            }
        }
        #endregion
        #endregion
    }
}
