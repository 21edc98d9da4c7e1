using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccKeepAliveEvent event.<br />
    /// This event is triggered every second. It can be used as a regular timer event.
    /// </summary>
    [DataContract(Name = "UccKeepAliveEvent")]
    public class UccKeepAliveEvent : UccEventBase
    {
        #region UccKeepAliveEvent class implementation
        #region Constructors
        /// <summary>
        /// This event carries no payload; only its type and filter matter.
        /// </summary>
        internal UccKeepAliveEvent()
        {
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The event type.
        /// </summary>
        [DataMember]
        public override UccEventType EventType
        {
            get
            {
                return UccEventType.UccKeepAliveEvent;
            }
            // Deserialization cannot change the keep alive type, because the setter discards its
            // value.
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
                return UccEventTypeFilter.UccKeepAliveEvents;
            }
            // The keep alive event has its own filter, so receivers can subscribe to it or drop it
            // on its own.
            set
            {
                // Do nothing...
            }
        }
        #endregion
        #endregion
    }
}
