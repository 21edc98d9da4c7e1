using System;
using System.Net;
using NLog;

namespace UccAPI
{
    /// <summary>
    /// Web client that identifies the application to web services.
    /// </summary>
    public class UccWebClient : WebClient
    {

        private static Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Constructor
        /// </summary>
        public UccWebClient()
        {
            // Every request from this client sends this user-agent, with the full version string
            // appended after "v".
            this.Headers.Add("user-agent", String.Format("Examplevendor UCC (win) v{0}", UccInformation.VersionStringFull));
        } // end method
    } // end class
} // end namespace
