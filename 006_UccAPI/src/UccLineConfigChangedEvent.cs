using System.Runtime.Serialization;
using System.Collections.Generic;

namespace UccAPI
{
    /// <summary>
    /// Event arguments for the UccLineConfigNumberRange class.<br />
    /// This class represents a dialing space within the line config.
    /// </summary>
    [DataContract(Name = "UccLineConfigNumberRange")]
    public class UccLineConfigNumberRange
    {
        #region UccLineConfigNumberRange class implementation
        #region Constructors

        /// <summary>
        /// The range bounds are kept as strings, so leading zeros survive. For example, start
        /// "0100" and end "0199" stay four digits wide. No check is made that the start is at or
        /// below the end.
        /// </summary>
        internal UccLineConfigNumberRange(string prefix, string startRange, string endRange, bool isFederation = false)
        {
            Prefix = prefix;
            StartRange = startRange;
            EndRange = endRange;
            IsFederation = isFederation;       
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The prefix of the number range.
        /// </summary>
        [DataMember]
        public string Prefix
        {
            get;
            set;
        }

        /// <summary>
        /// The start of the number range.
        /// </summary>
        [DataMember]
        public string StartRange
        {
            get;
            set;
        }

        /// <summary>
        /// The end of the number range.
        /// </summary>
        [DataMember]
        public string EndRange
        {
            get;
            set;
        }

        /// <summary>
        /// Flag that indicates, whether the this is a federation number range.
        /// </summary>
        [DataMember]
        public bool IsFederation
        {
            get;
            set;
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Event arguments for the UccLineConfigChangedEvent event.<br />
    /// This event is triggered, whenever the user's line config has been changed.
    /// </summary>
    [DataContract(Name = "UccLineConfigChangedEvent")]
    public class UccLineConfigChangedEvent : UccEventBase
    {
        #region UccLineConfigChangedEvent class implementation
        #region Constructors

        /// <summary>
        /// All values are stored as given. The number range list is kept by reference and may be
        /// null or empty. InternalNumberLength is not checked against the ranges or against zero.
        /// </summary>
        internal UccLineConfigChangedEvent(string publicAccessPrefix, string countryCode, string country, string areaCode, int internalNumberLength, bool isGlobalLineConfig, List<UccLineConfigNumberRange> numberRanges)
        {
            PublicAccessPrefix = publicAccessPrefix;
            CountryCode = countryCode;
            Country = country;
            AreaCode = areaCode;
            InternalNumberLength = internalNumberLength;
            IsGlobalLineConfig = isGlobalLineConfig;
            NumberRanges = numberRanges;
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The public access prefix.
        /// </summary>
        [DataMember]
        public string PublicAccessPrefix
        {
            get;
            set;
        }
        /// <summary>
        /// The country code.
        /// </summary>
        [DataMember]
        public string CountryCode
        {
            get;
            set;
        }
        /// <summary>
        /// The country.
        /// </summary>
        [DataMember]
        public string Country
        {
            get;
            set;
        }
        /// <summary>
        /// The area code.
        /// </summary>
        [DataMember]
        public string AreaCode
        {
            get;
            set;
        }
        /// <summary>
        /// The length of the internal number.
        /// </summary>
        [DataMember]
        public int InternalNumberLength
        {
            get;
            set;
        }
        /// <summary>
        /// Flag that indicates, whether this is the global line config.
        /// </summary>
        [DataMember]
        public bool IsGlobalLineConfig
        {
            get;
            set;
        }
        /// <summary>
        /// The list of number ranges.
        /// </summary>
        [DataMember]
        public List<UccLineConfigNumberRange> NumberRanges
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
                return UccEventType.UccLineConfigChangedEvent;
            }
            // Deserialization cannot change the type, because the getter always returns the fixed
            // constant.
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
            // Line config changes go out under the own state and settings filter, not the function
            // key filter. The incoming value is ignored.
            set
            {
                // Do nothing...
            }
        }
        #endregion
        #endregion
    }
}
