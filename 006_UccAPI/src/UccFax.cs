using System;
using System.Runtime.Serialization;
using NLog;
using de.cyteren.integration.uci.java.v30.types;

namespace UccAPI
{
    /// <summary>
    /// Container class for the faxes.
    /// </summary>
    [DataContract(Name = "UccFax")]
    public class UccFax
    {
        #region UccFax class implementation
        #region Constructors

        /// <summary>
        /// Fills every field from the UCI fax; a null fax throws. The timestamp goes through the
        /// adjusted conversion rather than being used raw.
        /// </summary>
        internal UccFax(Fax fax)
        {
            Id = fax.getId();
            State = UccUtils.ConvertFaxState(fax.getState());
            SentPages = fax.getSentPages();
            TotalPages = fax.getTotalPages();
            CalledNumber = fax.getCalledNumber();
            Timestamp = UccUtils.ConvertUciTimestampWithAdjustment(fax.getTimestamp());
            m_logger.Trace("Fax {0}, pages: {1} / {2}, number: {3}, state: {4}", Id, SentPages, TotalPages, CalledNumber, State);
        }

        /// <summary>
        /// Only the state and the page counts change over a fax's life. Id, CalledNumber and
        /// Timestamp keep their values from construction.
        /// </summary>
        internal void Update(Fax fax)
        {
            State = UccUtils.ConvertFaxState(fax.getState());
            SentPages = fax.getSentPages();
            TotalPages = fax.getTotalPages();
            m_logger.Trace("Fax {0}, pages: {1} / {2}, number: {3}, state: {4}", Id, SentPages, TotalPages, CalledNumber, State);
        }
        #endregion

        #region Data Members
        /// <summary>
        /// Full qualified URI reference:<br />
        /// UCI resource scheme, author, "fax", faxId.
        /// </summary>
        [DataMember]
        public string Id
        { 
            get;
            set; 
        }

        /// <summary>
        /// The called fax target number.
        /// </summary>
        [DataMember]
        public string CalledNumber 
        {
            get;
            set;
        }

        /// <summary>
        /// The number of the pages sent.
        /// </summary>
        [DataMember]
        public int SentPages 
        { 
            get;
            set; 
        }

        /// <summary>
        /// The current status of the fax.
        /// </summary>
        [DataMember]
        public UccFaxState State 
        { 
            get;
            set; 
        }

        /// <summary>
        /// To the date and time when the fax shall be sent.
        /// </summary>
        [DataMember]
        public DateTime Timestamp 
        { 
            get;
            set; 
        }

        /// <summary>
        /// Total pages to be sent.
        /// </summary>
        [DataMember]
        public int TotalPages 
        { 
            get;
            set; 
        }
        /// <summary>
        /// The NLog logger instance.
        /// </summary>
        private static Logger m_logger = LogManager.GetCurrentClassLogger();
        #endregion
        #endregion
    }
}
