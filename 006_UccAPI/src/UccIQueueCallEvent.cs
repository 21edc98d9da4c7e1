using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccIQueueCallEvent event.<br />
    /// This event is triggered, whenever a call has been updated.
    /// </summary>
    [DataContract(Name = "UccIQueueCallEvent")]
    public class UccIQueueCallEvent : UccEventBase
    {
        #region UccIQueueCallEvent class implementation
        #region Constructors
        /// <summary>
        /// A single updated call, stored by reference.
        /// </summary>
        internal UccIQueueCallEvent(QueueCall queueCall)
        {
            this.QueueCall = queueCall;
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The call.
        /// </summary>
        [DataMember]
        public QueueCall QueueCall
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
                return UccEventType.UccIQueueCallEvent;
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
            // This event shares the queue filter with the other call and agent events.
            set
            {
                // Do nothing...
            }
        }
        #endregion
        #endregion
    }
}
