using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccGenericErrorEvent event.<br />
    /// This event is triggered, whenever an operation returns an error response. 
    /// </summary>
    [DataContract(Name = "UccErrorEvent")]
    public class UccGenericErrorEvent : UccEventBase
    {
        #region UccGenericErrorEvent class implementation
        #region Constructors
        /// <summary>
        /// The localized text is looked up once, here, from the localization id. The raw id is not
        /// kept, so later lookups are not possible.
        /// </summary>
        internal UccGenericErrorEvent(int errorCode, string internalErrorMessage, string localizationId)
        {
            ErrorCode = errorCode;
            InternalErrorMessage = internalErrorMessage;
            LocalizedErrorMessage = UccUtils.GetString(localizationId);
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The error code of the last error.
        /// </summary>
        [DataMember]
        public int ErrorCode
        {
            get;
            set;
        }
        /// <summary>
        /// The internal error message of the last error.
        /// </summary>
        [DataMember]
        public string InternalErrorMessage
        {
            get;
            set;
        }

        /// <summary>
        /// The localized error message of the last error.
        /// </summary>
        [DataMember]
        public string LocalizedErrorMessage
        {
            get;
            set;
        }
        /// <summary>
        /// The event type for the UccErrorEvent event.
        /// </summary>
        [DataMember]
        public override UccEventType EventType
        {
            get
            {
                return UccEventType.UccGenericErrorEvent;
            }
            // The serialized contract name is "UccErrorEvent", but the type is always
            // UccGenericErrorEvent. The setter ignores its value.
            set
            {
                // Do nothing...
            }
        }

        /// <summary>
        /// The event type filter for the UccErrorEvent event.
        /// </summary>
        [DataMember]
        public override UccEventTypeFilter EventFilter
        {
            get
            {
                return UccEventTypeFilter.UccErrorEvents;
            }
            // The incoming value is ignored; this event is always routed under the error filter.
            set
            {
                // Do nothing...
            }
        }
        #endregion
        #endregion
    }
}
