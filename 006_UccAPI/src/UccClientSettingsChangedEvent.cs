using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccClientSettingsChangedEvent event.<br />
    /// This event is triggered, whenever the client settings have been changed.
    /// </summary>
    [DataContract(Name = "UccClientSettingsChangedEvent")]
    public class UccClientSettingsChangedEvent : UccEventBase
    {
        #region UccClientSettingsChangedEvent class implementation
        #region Constructors
        /// <summary>
        /// This event carries no data; it only signals that the client settings changed.
        /// </summary>
        internal UccClientSettingsChangedEvent()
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
                return UccEventType.UccClientSettingsChangedEvent;
            }
            // The setter ignores its value, so the fixed type always wins.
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
                return UccEventTypeFilter.UccOwnStateAndSettingsEvents;
            }
            // The incoming value is ignored; this event shares the own state and settings filter
            // with the line config event.
            set
            {
                // Do nothing...
            }
        }
        #endregion
        #endregion
    }
}
