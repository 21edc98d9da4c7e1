/*
 * Runs a TCP listener bound to the loopback address that accepts several local peers, frames their
 * text into <request>...</request> XML elements, and broadcasts outgoing strings to every peer.
 * Accepts and receives complete on asynchronous socket callbacks. Each received chunk is decoded
 * and handed to EnqueueSequentialAction of the base class instead of being parsed on the callback
 * thread. OnMessageReceived then keeps partial requests in one buffer shared by all peers.
 * Subclasses hook in through OnPeerConnected and OnXmlCommandReceived and send through
 * SendStringToPeers. The peer list is guarded by a lock, and each callback checks m_isDisposed
 * before doing further work.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;

namespace UccAPI
{
	public class UccTcpLink : UccSequentialActionProcessor
	{
		private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Size of every peer's receive buffer and the most bytes read per receive. Longer messages
		/// arrive in several chunks that OnMessageReceived joins together.
		/// </summary>
		internal const int MaxReceiveBuffer = 2048;
		/// <summary>
		/// Zero means no listener is bound.
		/// </summary>
		protected int m_tcpListenerPort;
		private Socket m_tcpSocket;

		private readonly List<ConnectedTcpSocketParams> m_connectedTcpSocketParams = new List<ConnectedTcpSocketParams>();

		private readonly Encoding m_encoding;
		/// <summary>
		/// Text received but not yet consumed as complete requests. It is shared by all peers and
		/// cleared whenever a port is opened.
		/// </summary>
		private string m_unparsedReceivedData = string.Empty;
		/// <summary>
		/// Each callback checks this flag and stops early once it is true.
		/// </summary>
		protected bool m_isDisposed;

		public UccTcpLink(Encoding encoding)
		{
			m_encoding = encoding;
		}

		/// <summary>
		/// Port 0 lets the system choose a free port, which is read back from LocalEndPoint.
		/// Reopening the same nonzero port returns true and changes nothing, while any other value
		/// first closes the old listener and all peers. Two calls with 0 always create a new
		/// listener, because 0 never matches the stored port. On failure the method returns false
		/// and the port is reset to 0.
		/// </summary>
		public bool OpenLinkPort(int port)
		{
			try
			{
				m_logger.Trace("{0}", port);
				if (port != 0 && port == m_tcpListenerPort)
				{
					m_logger.Trace("No change");
					return true;
				}
				m_tcpListenerPort = 0;

				try
				{
					CloseSocket();
				}
				catch (Exception e)
				{
					m_logger.ErrorException("", e);
				}
				// NoDelay sends short XML events immediately instead of holding them back for
				// coalescing.
				m_tcpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)
				{
					DontFragment = false,
					NoDelay = true
				};
				// Binding to the loopback address means only processes on this machine can
				// connect.
				var hostEndPoint = new IPEndPoint(IPAddress.Loopback, port);
				m_tcpSocket.Bind(hostEndPoint);
				if (port == 0)
				{
					m_tcpListenerPort = (m_tcpSocket.LocalEndPoint as IPEndPoint)?.Port ?? 0;
				}
				else
				{
					m_tcpListenerPort = port;
				}
				m_logger.Trace($"Bound to TCP port {m_tcpListenerPort}");
				m_unparsedReceivedData = string.Empty;
				// Allows up to 42 connections waiting to be accepted.
				m_tcpSocket.Listen(42);
				// The listener is passed as state, so the callback ends the accept on the socket
				// that started it even after m_tcpSocket has been replaced.
				m_tcpSocket.BeginAccept(OnConnectionAttempt, m_tcpSocket);
				return true;
			}
			catch (Exception exception)
			{
				m_logger.ErrorException("", exception);
				m_tcpListenerPort = 0;
			}
			return false;
		}

		/// <summary>
		/// Closing the listener completes its pending accept, whose EndAccept then throws
		/// ObjectDisposedException, handled in OnConnectionAttempt. Peer sockets are closed only
		/// when a listener existed.
		/// </summary>
		protected void CloseSocket()
		{
			m_tcpListenerPort = 0;
			try
			{
				if (m_tcpSocket == null)
				{
					return;
				}
				m_tcpSocket.Close();
				m_tcpSocket.Dispose();
				m_tcpSocket = null;

				CloseAndRemoveAllConnectedSockets();
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		public void DisposeLinkPort()
		{
			try
			{
				CloseSocket();
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		private void OnConnectionAttempt(IAsyncResult asyncResult)
		{
			try
			{
				if (m_isDisposed)
				{
					return;
				}
				var listenerSocket = asyncResult.AsyncState as Socket;
				if (listenerSocket == null)
				{
					m_logger.Trace("null socket -> done");
					return;
				}
				var connectedSocket = listenerSocket.EndAccept(asyncResult);
				m_logger.Trace("Incoming connection accepted");
				// BeginAccept because EndAccept before would yield 'OperationAborted' exceptions (see http://msdn.microsoft.com/en-us/library/fxk122b4.aspx)
				listenerSocket.BeginAccept(OnConnectionAttempt, listenerSocket);
				// Connections from addresses other than loopback are logged and closed. An
				// accepted peer is stored and starts receiving before OnPeerConnected runs, so the
				// subclass's first broadcast already reaches it.
				var connectedEndpoint = connectedSocket.RemoteEndPoint as IPEndPoint;
				if (connectedEndpoint != null)
				{
					if (!connectedEndpoint.Address.Equals(IPAddress.Loopback))
					{
						m_logger.Warn(string.Format(
							"Connection attempt from {0}:{1}",
							connectedEndpoint.Address, connectedEndpoint.Port));
					}
					else
					{
						StoreConnectedSocketAndReceiveDataAsync(connectedSocket);
						OnPeerConnected();
						return;
					}
				}
				// Reached for rejected addresses and for endpoints that are not IPEndPoint.
				connectedSocket.Close();
            }
			catch (ObjectDisposedException)
			{
				m_logger.Trace("Socket disposed");
				// shutdown -> silently ignore
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		protected virtual void OnPeerConnected()
		{
		}

		/// <summary>
		/// The peer is added under the lock before its first receive starts, so it is already
		/// listed when data arrives.
		/// </summary>
		private void StoreConnectedSocketAndReceiveDataAsync(Socket connectedSocket)
		{
			var connectedTcpSocketParams = new ConnectedTcpSocketParams(connectedSocket);
			lock (m_connectedTcpSocketParams)
			{
				m_connectedTcpSocketParams.Add(connectedTcpSocketParams);
			}
			ReceiveDataAsync(connectedTcpSocketParams);
		}

		/// <summary>
		/// Removing a peer that is absent is harmless, and errors while closing its socket are
		/// ignored.
		/// </summary>
		private void RemoveConnectedSocket(ConnectedTcpSocketParams connectedTcpSocketParams)
		{
			lock (m_connectedTcpSocketParams)
			{
				m_connectedTcpSocketParams.Remove(connectedTcpSocketParams);
			}

			try
			{
				connectedTcpSocketParams.ConnectedSocket?.Close();
			}
			catch (Exception)
			{
				/* ignored */
			}
		}

		/// <summary>
		/// All sockets are closed and the list is emptied under one lock, so no send can run in
		/// between.
		/// </summary>
		private void CloseAndRemoveAllConnectedSockets()
		{
			lock (m_connectedTcpSocketParams)
			{
				foreach (var connectedTcpSocketParams in m_connectedTcpSocketParams)
				{
					try
					{
						connectedTcpSocketParams.ConnectedSocket?.Close();
					}
					catch (Exception)
					{ /* ignored */
					}
				}
				m_connectedTcpSocketParams.Clear();
			}
		}

		 /// <summary>
		 /// Arms one receive into the peer's own buffer; OnReceivedData re-arms it after each
		 /// chunk. A null or disconnected socket removes the peer instead.
		 /// </summary>
		 private void ReceiveDataAsync(ConnectedTcpSocketParams connectedTcpSocketParams)
		{
			if (connectedTcpSocketParams.ConnectedSocket == null)
			{
				m_logger.Error("null socket");
				RemoveConnectedSocket(connectedTcpSocketParams);
				return;
			}
			if (!connectedTcpSocketParams.ConnectedSocket.Connected)
			{
				m_logger.Trace("socket not connected -> done");
				RemoveConnectedSocket(connectedTcpSocketParams);
				return;
			}
			if (m_isDisposed)
			{
				return;
			}
			try
			{
				connectedTcpSocketParams.ConnectedSocket.BeginReceive(connectedTcpSocketParams.ReceiveBuffer, 0,
					MaxReceiveBuffer, SocketFlags.None, OnReceivedData, connectedTcpSocketParams);
			}
			catch (ObjectDisposedException)
			{
				// shutdown -> silently ignore
				m_logger.Trace("Already disposed");
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Handles one completed receive: it decodes the chunk, queues it for parsing, then
		/// re-arms. A read of zero bytes ends the receive chain without removing the peer, which
		/// stays listed until a send to it fails or all sockets are closed.
		/// </summary>
		private void OnReceivedData(IAsyncResult asyncResult)
		{
			if (m_isDisposed)
			{
				return;
			}
			var connectedTcpSocketParams = asyncResult.AsyncState as ConnectedTcpSocketParams;
			if (connectedTcpSocketParams == null)
			{
				m_logger.Error("null params");
				return;
			}
			try
			{
				var connectedSocket = connectedTcpSocketParams.ConnectedSocket;
				if (connectedSocket == null)
				{
					m_logger.Error("null socket");
					RemoveConnectedSocket(connectedTcpSocketParams);
					return;
				}
				if (!connectedSocket.Connected)
				{
					m_logger.Trace("socket disconnected");
					RemoveConnectedSocket(connectedTcpSocketParams);
					return;
				}
                var bytesReceived = connectedSocket.EndReceive(asyncResult);
				string receivedString = string.Empty;
				if (bytesReceived > 0)
				{
					receivedString = m_encoding.GetString(connectedTcpSocketParams.ReceiveBuffer, 0, bytesReceived);
					// Parsing is queued instead of done inline, so this callback returns quickly
					// and the next receive is armed right after.
					OnMessageReceivedAsync(receivedString);
				}
				// if we received no string, assume that the socket has been closed
				if (string.IsNullOrEmpty(receivedString))
				{
					return;
				}
				if (m_isDisposed)
				{
					return;
				}
				ReceiveDataAsync(connectedTcpSocketParams);
			}
			catch (Exception exception)
			{
				// Errors such as a reset connection are logged at Info level, and the peer is
				// dropped.
				m_logger.Info("{0}", exception.Message);
				RemoveConnectedSocket(connectedTcpSocketParams);
			}
		}

		/// <summary>
		/// Wraps the chunk in an action labelled "OnMessageReceived" for the base class queue.
		/// </summary>
		private void OnMessageReceivedAsync(string message)
		{
			if (m_isDisposed)
			{
				return;
			}
			EnqueueSequentialAction(() => { OnMessageReceived(message); }, "OnMessageReceived", true);
		}

		/// <summary>
		/// Appends the chunk, then repeatedly cuts out the next complete request. For example, the
		/// buffer "xx&lt;request&gt;&lt;a/&gt;&lt;/request&gt;&lt;req" drops "xx", dispatches
		/// &lt;a/&gt; and keeps "&lt;req". A following chunk "uest&gt;&lt;b/&gt;&lt;/request&gt;"
		/// then completes the second request.
		/// </summary>
		protected virtual void OnMessageReceived(string message)
		{
			if (m_isDisposed)
			{
				return;
			}
			const string requestEndTag = "</request>";
			int requestEndTagLength = requestEndTag.Length;
			try
			{
				m_unparsedReceivedData += message;

				// Accumulated text containing no start tag is discarded entirely.
				int requestStartTagIndex = m_unparsedReceivedData.IndexOf("<request>");
				if (requestStartTagIndex == -1)
				{
					m_logger.Trace("No request start tag found: " + m_unparsedReceivedData);
					m_unparsedReceivedData = string.Empty;
					return;
				}

				// Anything before the first start tag is thrown away.
				if (requestStartTagIndex != 0)
				{
					m_unparsedReceivedData = m_unparsedReceivedData.Substring(requestStartTagIndex);
					requestStartTagIndex = 0;
				}
				int requestEndTagIndex = m_unparsedReceivedData.IndexOf(requestEndTag);
				if (requestEndTagIndex == -1)
				{
					m_logger.Trace("No request end tag found, wait for more data: " + m_unparsedReceivedData);
					return;
				}
				do
				{
					// Length runs from the start tag through the end tag. A start at 0 and an end
					// tag at index 15 give 15 + 10 - 0 = 25 characters.
					int requestPayloadLength = requestEndTagIndex + requestEndTagLength - requestStartTagIndex;
					try
					{
						var doc = new XmlDocument();
						// With no resolver, external entities and DTDs are not fetched.
						doc.XmlResolver = null;
						doc.LoadXml(m_unparsedReceivedData.Substring(requestStartTagIndex, requestPayloadLength));

						// The parsed string begins with the request element, so it is the
						// document's first child. Only that element's first child is dispatched,
						// and any further commands in the same request are ignored.
						var docElement = doc.FirstChild as XmlElement;
						if (docElement != null && docElement.Name == "request")
						{
							var requestNode = docElement.FirstChild;
							if (requestNode != null)
							{
								OnXmlCommandReceived(requestNode);
							}
						}
					}
					catch (Exception e)
					{
						// A request that fails to parse or dispatch is logged and dropped, and the
						// loop goes on with the rest of the buffer.
						m_logger.ErrorException("", e);
					}
					// Keeps only the text after the consumed request.
					m_unparsedReceivedData = requestPayloadLength >= m_unparsedReceivedData.Length
						? string.Empty
						: m_unparsedReceivedData.Substring(requestStartTagIndex + requestPayloadLength);

					if (string.IsNullOrEmpty(m_unparsedReceivedData))
					{
						return;
					}
					// Same search as before the loop, repeated for the remaining text.
					requestStartTagIndex = m_unparsedReceivedData.IndexOf("<request>");
					if (requestStartTagIndex == -1)
					{
						m_logger.Trace("No request start tag found: " + m_unparsedReceivedData);
						return;
					}
					if (requestStartTagIndex != 0)
					{
						m_unparsedReceivedData = m_unparsedReceivedData.Substring(requestStartTagIndex);
						requestStartTagIndex = 0;
					}
					requestEndTagIndex = m_unparsedReceivedData.IndexOf(requestEndTag);
				} while (requestEndTagIndex != -1);
				// The loop ends when the remaining text starts a request without its end tag; that
				// text is kept for the next chunk.
				m_logger.Trace("No request end tag found, wait for more data: " + m_unparsedReceivedData);
			}
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
		}

		protected virtual void OnXmlCommandReceived(XmlNode commandNode)
		{
		}

		/// <summary>
		/// Sends to each peer in turn while holding the peer lock, so sends never overlap with
		/// accepts or removals. Peers whose send throws are collected and removed after the loop,
		/// because the list cannot change during foreach.
		/// </summary>
		protected void SendStringToPeers(string xmlString)
		{
		    try
		    {
                lock (m_connectedTcpSocketParams)
                {
                    List<ConnectedTcpSocketParams> faultedPeers = null;
                    foreach (var connectedTcpSocketParams in m_connectedTcpSocketParams)
                    {
                        bool isFaulted = false;
                        SendXmlString(xmlString, connectedTcpSocketParams.ConnectedSocket, ref isFaulted);
                        if (isFaulted)
                        {
                            if (faultedPeers == null)
                            {
                                faultedPeers = new List<ConnectedTcpSocketParams>();
                            }
                            faultedPeers.Add(connectedTcpSocketParams);
                        }
                    }
                    if (faultedPeers == null)
                    {
                        return;
                    }
                    foreach (var connectedTcpSocketParams in faultedPeers)
                    {
                        m_logger.Trace("Remove faulted peer");
                        m_connectedTcpSocketParams.Remove(connectedTcpSocketParams);
                    }
                }
            }
            catch (Exception)
            {
                /* ignored */
            }
        }

        /// <summary>
        /// A disposed link returns without sending and without marking the peer faulted.
        /// </summary>
        private void SendXmlString(string xmlString, Socket socket, ref bool isFaulted)
        {
            try
            {
                if (m_isDisposed)
                {
                    return;
                }
                // Socket.Send blocks until the bytes are handed to the socket, and the peer lock
                // is held for that whole time.
                socket.Send(m_encoding.GetBytes(xmlString));
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
                isFaulted = true;
            }
        }
    }

    /// <summary>
    /// Pairs each peer socket with its own receive buffer, so receives on different peers never
    /// write into the same array.
    /// </summary>
    internal class ConnectedTcpSocketParams
	{
		internal ConnectedTcpSocketParams(Socket socket)
		{
			ConnectedSocket = socket;
			ReceiveBuffer = new byte[UccTcpLink.MaxReceiveBuffer];
		}

		internal Socket ConnectedSocket { get; }

		internal byte[] ReceiveBuffer { get; }
	}
}
