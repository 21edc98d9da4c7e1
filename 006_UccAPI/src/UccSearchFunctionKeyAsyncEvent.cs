using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccSearchFunctionKeyAsyncEvent event.<br />
    /// This event is triggered, after an asynchronous operation 'UccSearchFunctionKeyAsync' has been performed.
    /// </summary>
    [DataContract(Name = "UccSearchFunctionKeyAsyncEvent")]
    public class UccSearchFunctionKeyAsyncEvent : UccEventBase
    {
        #region UccSearchFunctionKeyAsyncEvent class implementation
        #region Constructors

        /// <summary>
        /// The search result is stored by reference and may be null.
        /// </summary>
        internal UccSearchFunctionKeyAsyncEvent(UccFunctionKeySearchResult searchResult)
        {
            SearchResult = searchResult;
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The search result.
        /// </summary>
        [DataMember]
        public UccFunctionKeySearchResult SearchResult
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
                return UccEventType.UccSearchFunctionKeyAsyncEvent;
            }
            // Discarding the value keeps the serialized type fixed to this class.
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
            // Setter ignored, so the filter always stays the function key filter.
            set
            {
                // Do nothing...
            }
        }
        #endregion
        #endregion
    }
}
