using System;
using System.Runtime.Serialization;
using de.cyteren.integration.uci.java.v30.types;
using NLog;

namespace UccAPI
{
    /// <summary>
    /// Container class for call info datasets.
    /// </summary>
    [DataContract(Name = "UccCallInfo")]
    public class UccCallInfo
    {
        #region UccCallInfo class implementation
        #region Constructors
        /// <summary>
        /// Initializes a default instance of the UccCallInfo class.
        /// </summary>
        internal UccCallInfo(CallInfo callInfo)
        {
            // The start time is worked out backwards from the current local time. For example, a
            // Duration of 90 read at 10:01:30 gives 10:00:00.
            DateTime now = DateTime.Now;
            Description = callInfo.getDescription();
            Duration = callInfo.getDuration();
            Number = callInfo.getNumber();
            State = UccUtils.ConvertCallInfoState(callInfo.getState());
            // Duration is taken as seconds. Large values can push the start time before
            // DateTime.MinValue and throw.
            StartTime = now.Subtract(new TimeSpan(0, 0, Duration));
        }

        /// <summary>
        /// Initializes a default instance of the UccCallInfo class.
        /// </summary>
        public UccCallInfo(UccCallInfoState state)
        {
            // With Duration 0, StartTime equals the moment of construction.
            DateTime now = DateTime.Now;
            Description = string.Empty;
            Duration = 0;
            Number = string.Empty;
            State = state;          
            StartTime = now.Subtract(new TimeSpan(0, 0, Duration));
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The description of the call info.
        /// </summary>
        [DataMember]
        public string Description
        {
            get;
            set;
        }
        /// <summary>
        /// The duration of the call info.
        /// </summary>
        [DataMember]
        public int Duration
        {
            get;
            set;
        }

        /// <summary>
        /// The phone number of the call info.
        /// </summary>
        [DataMember]
        public string Number
        {
            get;
            set;
        }

        /// <summary>
        /// The state of the call info.
        /// </summary>
        [DataMember]
        public UccCallInfoState State
        { 
            get;
            set;
        }

        /// <summary>
        /// The startime of the call info.
        /// </summary>
        [DataMember]
        public DateTime StartTime
        {
            get;
            set;
        }
        #endregion
        #endregion
    }
}
