using System.Runtime.Serialization;
using System.Collections.Generic;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccIQueueStatisticsEvent event.<br />
    /// This event is triggered, whenever the statistics of the agent have been updated. It contains the statistic results for the previous week, day and hour and current values.
    /// </summary>
    [DataContract(Name = "UccIQueueStatisticsEvent")]
    public class UccIQueueStatisticsEvent : UccEventBase
    {
        #region UccIQueueStatisticsEvent class implementation
        #region Constructors
        /// <summary>
        /// The queues are stored by reference and may be null.
        /// </summary>
        internal UccIQueueStatisticsEvent(List<Queue> queues)
        {
            Queues = queues;
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The list of queues.
        /// </summary>
        [DataMember]
        public List<Queue> Queues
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
                return UccEventType.UccIQueueStatisticsEvent;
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
