/*
 * Receives connection-state and connection-error callbacks from the client library's event
 * interface and forwards them to the owning UccServerConnection. After DisconnectEventSink, events
 * are only traced and dropped. Exceptions thrown while an event is handled are logged and
 * swallowed, so they never reach the code that raised the callback.
 */
using System;
using NLog;

namespace UccAPI
{
    class UccConnectionEventListener : de.cyteren.integration.uci.v30.client.UciConnectionEvents
    {
        private Logger m_logger = LogManager.GetCurrentClassLogger();
        private UccServerConnection m_serverConnection;

        internal UccConnectionEventListener(UccServerConnection serverConnection)
        {
            m_serverConnection = serverConnection;
        }

        #region UccConnectionEvents
        /// <summary>
        /// Events that arrive after this call are ignored instead of being forwarded to a discarded
        /// connection.
        /// </summary>
        internal void DisconnectEventSink()
        {
             m_serverConnection = null;
        }

        #region ConnectionEvents
        public void receiveConnectionState(bool b)
        {
            try
            {
                if (m_serverConnection == null)
                {
                    m_logger.Trace("Event for orphaned connection. Ignore.");
                    return;
                }
                // The null-conditional reads the field once more, so a DisconnectEventSink call
                // from another thread after the check only skips the forward.
                m_serverConnection?.receiveConnectionState(b);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            } 
        }

        public void receiveConnectionError(de.cyteren.integration.uci.v30.client.UcpConnectionFailedException ucfe)
        {
            try
            {
                if (m_serverConnection == null)
                {
                    m_logger.Trace("Event for orphaned connection. Ignore.");
                    return;
                }
                m_serverConnection?.receiveConnectionError(ucfe);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }
        #endregion
        #endregion
    }
}
