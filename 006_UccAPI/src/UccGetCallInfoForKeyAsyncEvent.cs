using System.Runtime.Serialization;
using System.Collections.Generic;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccGetCallInfoForKeyAsyncEvent event.<br />
    /// This event is triggered, after an asynchronous operation 'GetCallInfoForKey' has been performed. The given list will contain the call info datasets.
    /// </summary>
    [DataContract(Name = "UccGetCallInfoForKeyAsyncEvent")]
    public class UccGetCallInfoForKeyAsyncEvent : UccEventBase
    {
        #region UccGetCallInfoForKeyAsyncEvent class implementation
        #region Constructors

        /// <summary>
        /// The list is kept by reference and may be null; nothing here checks the key id or the
        /// list.
        /// </summary>
        internal UccGetCallInfoForKeyAsyncEvent(string functionKeyId, List<UccCallInfo> callInfos)
        {
            FunctionKeyId = functionKeyId;
            CallInfos = callInfos;
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The function key id of the channel.
        /// </summary>
        [DataMember]
        public string FunctionKeyId
        {
            get;
            set;
        }

        /// <summary>
        /// The list of call infos.
        /// </summary>
        [DataMember]
        public List<UccCallInfo> CallInfos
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
                return UccEventType.UccGetCallInfoForKeyAsyncEvent;
            }
            // Deserialization may call this setter, but the event type always comes from the
            // getter.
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
            // Setter ignored; this event always belongs to the function key filter.
            set
            {
                // Do nothing...
            }
        }
        #endregion
        #endregion
    }
}
