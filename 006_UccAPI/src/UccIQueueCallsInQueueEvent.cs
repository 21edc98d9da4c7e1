using System.Runtime.Serialization;
using System.Collections.Generic;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccIQueueCallsInQueueEvent event.<br />
    /// This event is triggered, whenever the queue's call list has been updated. It contains the list of calls in every queue.
    /// </summary>
    [DataContract(Name = "UccIQueueCallsInQueueEvent")]
    public class UccIQueueCallsInQueueEvent : UccEventBase
    {
        #region UccIQueueCallsInQueueEvent class implementation
        #region Constructors
        /// <summary>
        /// The list is kept by reference and may be null. It holds calls from every queue.
        /// </summary>
        internal UccIQueueCallsInQueueEvent(List<QueueCall> queueCalls)
        {
            QueueCalls = queueCalls;
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The list of calls in the queue.
        /// </summary>
        [DataMember]
        public List<QueueCall> QueueCalls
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
                return UccEventType.UccIQueueCallsInQueueEvent;
            }
            // The setter ignores its value, so deserialization cannot change the type.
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
