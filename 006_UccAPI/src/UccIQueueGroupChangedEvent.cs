using System.Runtime.Serialization;
using System.Collections.Generic;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccIQueueGroupChangedEvent event.<br />
    /// This event is triggered, when the IQueue group has been changed. It supplies a list of IQueue queues, that are allowed to be assigned to the current user. This
    /// list will be delivered even if the group changed to default.
    /// </summary>
    [DataContract(Name = "UccIQueueGroupChangedEvent")]
    public class UccIQueueGroupChangedEvent : UccEventBase
    {
        #region UccIQueueGroupChangedEvent class implementation
        #region Constructors
        /// <summary>
        /// The list is stored by reference and may be empty when the group has reverted to the
        /// default one.
        /// </summary>
        internal UccIQueueGroupChangedEvent(List<UccGroupSetting> groupSettings)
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
                return UccEventType.UccIQueueGroupChangedEvent;
            }
            // The value is ignored, so the type stays fixed after deserialization.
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
