using System.Runtime.Serialization;
using System.Collections.Generic;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccGroupSettingsChangedEvent event.<br />
    /// This event is triggered, whenever the group settings have been changed.
    /// </summary>
    [DataContract(Name = "UccGroupSettingsChangedEvent")]
    public class UccGroupSettingsChangedEvent : UccEventBase
    {
        #region UccGroupSettingsChangedEvent class implementation
        #region Constructors
        /// <summary>
        /// The list is kept by reference and may be null or empty.
        /// </summary>
        internal UccGroupSettingsChangedEvent(List<UccGroupSetting> groupSettings)
        {
            GroupSettings = groupSettings;
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The list of group settings.
        /// </summary>
        [DataMember]
        public List<UccGroupSetting> GroupSettings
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
                return UccEventType.UccGroupSettingsChangedEvent;
            }
            // The setter discards its value, so the getter's type always holds.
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
            // Group settings changes are routed under the queue filter, not the own state and
            // settings filter.
            set
            {
                // Do nothing...
            }
        }
        #endregion
        #endregion
    }
}
