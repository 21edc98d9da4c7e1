using System.Runtime.Serialization;
using System.Collections.Generic;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccGetRedirectionsForKeyAsyncEvent event.<br />
    /// This event is triggered, after an asynchronous operation 'GetRedirectionsForKey' has been performed. The given list will contain the key redirections.
    /// </summary>
    [DataContract(Name = "UccGetRedirectionsForKeyAsyncEvent")]
    public class UccGetRedirectionsForKeyAsyncEvent : UccEventBase
    {
        #region UccGetRedirectionsForKeyAsyncEvent class implementation
        #region Constructors

        /// <summary>
        /// The list is stored as given, not copied, so later changes by the caller show through
        /// this event. A null list stays null.
        /// </summary>
        internal UccGetRedirectionsForKeyAsyncEvent(string functionKeyId, List<UccRedirectSetting> redirections)
        {
            FunctionKeyId = functionKeyId;
            Redirections = redirections;
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The function key id.
        /// </summary>
        [DataMember]
        public string FunctionKeyId
        {
            get;
            set;
        }

        /// <summary>
        /// The redirection settings.
        /// </summary>
        [DataMember]
        public List<UccRedirectSetting> Redirections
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
                return UccEventType.UccGetRedirectionsForKeyAsyncEvent;
            }
            // The setter discards its value so that deserialization cannot change the type; the
            // getter always returns the fixed constant.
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
                return UccEventTypeFilter.UccFunctionKeyEvents;
            }
            // Ignored on set for the same reason; this event is always routed under the function
            // key filter.
            set
            {
                // Do nothing...
            }
        }
        #endregion
        #endregion
    }
}
