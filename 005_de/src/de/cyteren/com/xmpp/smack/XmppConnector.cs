/*
 * Wraps one Smack XMPP connection: it either builds it from host, port and SSL settings or takes
 * one that is passed in, then connects and logs in, and tells registered listeners about success,
 * disconnects and failures. connect and doConnect first open the socket and then log in. A failure
 * is logged, sent to listeners as an XmppConnectionException, and then thrown. A daemon
 * java.util.Timer runs ReconnectTimerTask every 60 seconds, and each run repeats doConnect, which
 * does nothing while the connection is already connected and authenticated. Most methods are
 * synchronized on the instance, so a timer pass and a caller's connect cannot run at the same
 * moment.
 */
using ikvm.@internal;
using org.apache.commons.lang3;
using org.apache.logging.log4j;
using org.jivesoftware.smack;
using System.Runtime.CompilerServices;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.net;
using java.util;

namespace de.cyteren.com.xmpp.smack
{
	public class XmppConnector : java.lang.Object
	{
		private static org.apache.logging.log4j.Logger log;

		private const int RECONNECT_INTERVAL = 60;

		private Connection connection;

		private string xmppUserName;

		private string xmppResource;

		private string xmppPassword;

		private bool xmppAutoReconnect;

		/// <summary>
		/// Null while no timer is active. startReconnectTimer creates a timer only when this is
		/// null, and stopReconnectTimer cancels it and resets it to null, so at most one timer
		/// exists at a time.
		/// </summary>
		private Timer reconnectTimer;

		/// <summary>
		/// Created on the first add. While it is null, both notification methods skip the loop.
		/// </summary>
		private List listenerList;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public XmppConnector(string xmppUserName, string xmppResource, string xmppPassword, string xmppServerHostName,
			int xmppServerPort, bool xmppUseSSL, bool xmppAutoReconnect, bool xmppSendPresence)
		{
			init(xmppUserName, xmppResource, xmppPassword, xmppServerHostName, xmppServerPort, xmppUseSSL, xmppAutoReconnect,
				xmppSendPresence);
		}

		public virtual Connection getConnection()
		{
			return connection;
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void startAsyncConnects()
		{
			// Delay 0 makes the first attempt run right away on the timer thread, so the caller
			// does not block and any failure is handled inside the task.
			startReconnectTimer(false);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void startConnects()
		{
			try
			{
				// Runs on the caller's thread, and a failure propagates as
				// XmppConnectionException.
				connect();
			}
			finally
			{
				// Because this is in finally, retries are still scheduled after a failed first
				// attempt, with the first retry 60 s later. If connect already started the timer,
				// this call does nothing.
				startReconnectTimer(true);
			}
		}

		/*
		 * Synchronised to prevent to simultaneous disconnects.
		 */
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void disconnect()
		{
			// The timer is stopped first so that a pending pass cannot reconnect right after the
			// disconnect.
			stopReconnectTimer();
			disconnectWithoutTimerStop();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void stopReconnectTimer()
		{
			if (reconnectTimer != null)
			{
				log.debug("stopReconnectTimer: Deactivating reconnect timer.");
				reconnectTimer.cancel();
				reconnectTimer = null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private void doConnect()
		{
			// If the connection is already up and logged in, a timer pass ends here without any
			// other work.
			if (!isConnected())
			{
				// This is a static Smack setting, so it applies to every roster created
				// afterwards: subscription requests are not accepted automatically.
				Roster.setDefaultSubscriptionMode(Roster.SubscriptionMode.manual);
				if (!connection.isConnected())
				{
					log.debug("doConnect: Trying to connect with XMPP server...");
					try
					{
						connection.connect();
					}
					catch (XMPPException ex)
					{
						// The underlying cause is reported when there is one. An unknown host gets
						// code 2 and any other connect error gets code 1. onConnectionFailed
						// always throws, so login is never tried after a failed connect.
						System.Exception cause = Throwable.instancehelper_getCause(ex);
						if (cause == null)
						{
							cause = ex;
						}
						onConnectionFailed(cause, "", ((cause is UnknownHostException) ? 2 : 1));
					}
				}
				if (!connection.isAuthenticated())
				{
					log.debug("doConnect: Trying to authenticate with XMPP server...");
					try
					{
						// With a null or empty resource, the two-argument login is used and the
						// library picks the resource.
						if (StringUtils.isEmpty(xmppResource))
						{
							connection.login(xmppUserName, xmppPassword);
						}
						else
						{
							connection.login(xmppUserName, xmppPassword, xmppResource);
						}
					}
					catch (XMPPException ex)
					{
						System.Exception cause = Throwable.instancehelper_getCause(ex);
						if (cause == null)
						{
							cause = ex;
						}
						// The connection is dropped before the failure is reported, so the next
						// pass starts again from connect. Listeners therefore receive a disconnect
						// event before the failure.
						disconnectWithoutTimerStop();
						onConnectionFailed(cause, "Authentication failed.", 3);
					}
					catch (IllegalStateException)
					{
						// Thrown when the connection drops between connect and login.
						disconnectWithoutTimerStop();
						onConnectionFailed(null, "Connection has been lost straight after beeing established.", 1);
					}
				}
				if (isConnected())
				{
					onConnectionSucceeded();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void init(Connection aConnection, string aXmppUserName, string aXmppResource, string aXmppPassword,
			bool aXmppAutoReconnect)
		{
			// The user name must be non-empty, while the password only has to be non-null.
			Validate.notEmpty(aXmppUserName, "xmppUserName=empty", new object[0]);
			Validate.notNull(aXmppPassword, "xmppPassowrd=null", new object[0]);
			try
			{
				// The name is URL-encoded, so "a b" is stored as "a+b". This stored form is the
				// one used for login and in log messages.
				xmppUserName = URLEncoder.encode(aXmppUserName, "utf-8");
			}
			catch (UnsupportedEncodingException)
			{
				// Fallback path: each space becomes a backslash followed by 20.
				xmppUserName = java.lang.String.instancehelper_replaceAll(aXmppUserName, " ", "\\\\20");
			}
			xmppResource = aXmppResource;
			xmppPassword = aXmppPassword;
			xmppAutoReconnect = aXmppAutoReconnect;
			connection = aConnection;
		}

		/*
		 * May throw unchecked exceptions or connection exceptions.
		 */
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void init(string aXmppUserName, string aXmppResource, string aXmppPassword, string aXmppServerHostName,
			int aXmppServerPort, bool aXmppUseSSL, bool aXmppAutoReconnect, bool aXmppSendPresence)
		{
			Validate.notEmpty(aXmppServerHostName, "xmppServerHostName=empty", new object[0]);
			// The port must be positive. Both checks throw before any connection object is built.
			Validate.isTrue(aXmppServerPort > 0, "xmppServerPort<=0", new object[0]);
			ConnectionConfiguration connectionConfiguration = new ConnectionConfiguration(aXmppServerHostName,
				aXmppServerPort);
			if (aXmppUseSSL)
			{
				connectionConfiguration.setSecurityMode(ConnectionConfiguration.SecurityMode.required);
				// SASL is disabled whether or not SSL is required.
				connectionConfiguration.setSASLAuthenticationEnabled(false);
			}
			else
			{
				connectionConfiguration.setSecurityMode(ConnectionConfiguration.SecurityMode.disabled);
				connectionConfiguration.setSASLAuthenticationEnabled(false);
			}
			// Smack's own reconnection is turned off, so the timer in this class is the only thing
			// that reconnects.
			connectionConfiguration.setReconnectionAllowed(false);
			connectionConfiguration.setRosterLoadedAtLogin(false);
			connectionConfiguration.setSendPresence(aXmppSendPresence);
			XMPPConnection aConnection = new XMPPConnection(connectionConfiguration);
			// The connection is only created here; nothing connects until connect, startConnects
			// or the timer runs.
			init(aConnection, aXmppUserName, aXmppResource, aXmppPassword, aXmppAutoReconnect);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isConnected()
		{
			// Both are required: an open socket that has not logged in still counts as not
			// connected.
			return (connection.isConnected() && connection.isAuthenticated()) ? true : false;
		}

		/*
		 * Sends connection failure to registered listeners.
		 */
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private void onConnectionFailed(System.Exception cause, string explanation, int explanationCode)
		{
			// For example, "Authentication failed." for user bob becomes "Could not connect to
			// XMPP server for user bob. Authentication failed."
			explanation = new StringBuilder().append("Could not connect to XMPP server for user ").append(xmppUserName)
				.append(". ").append(explanation).toString();
			log.warn(explanation, cause);
			XmppConnectionException ex = new XmppConnectionException(explanationCode, explanation, cause);
			sendConnectionFailure(ex);
			// This always throws after notifying listeners, so every failure path in doConnect
			// ends the method.
			throw ex;
		}

		/*
		 * Disconnect and nofify registered listeners.
		 */
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private void disconnectWithoutTimerStop()
		{
			// The connected check means a repeated disconnect does not send a second event.
			if (connection.isConnected())
			{
				log.warn("disconnect: Disconnect from XMPP server.");
				connection.disconnect();
				// Event type 2 is sent on disconnect, and type 1 on success in
				// onConnectionSucceeded.
				sendConnectionEvent(2);
			}
		}

		/*
		 * Notify all registered listeners.
		 */
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private void onConnectionSucceeded()
		{
			log.info(new StringBuilder()
				.append("doConnect: Successfully connected to XMPP server for user ")
				.append(xmppUserName).toString());
			sendConnectionEvent(1);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private void sendConnectionEvent(int type)
		{
			if (listenerList != null)
			{
				// A single event object is shared by every listener in the loop.
				XmppConnectionEvent connectionEvent = new XmppConnectionEvent(type);
				Iterator iterator = listenerList.iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					XmppConnectorListener listener = (XmppConnectorListener)(object)iterator.next();
					listener.onConnectionEvent(this, connectionEvent);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		private void sendConnectionFailure(XmppConnectionException conFaiEvent)
		{
			if (listenerList != null)
			{
				Iterator iterator = listenerList.iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					XmppConnectorListener listener = (XmppConnectorListener)(object)iterator.next();
					listener.onConnectionFailure(this, conFaiEvent);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void startReconnectTimer(bool startImmediate)
		{
			if (reconnectTimer == null)
			{
				log.debug("startReconnectTimer: Activating reconnect timer.");
				TimerTask timerTask = new XmppConnector.ReconnectTimerTask(this);
				// true makes the timer thread a daemon, so it does not keep the process alive.
				reconnectTimer = new Timer("XmppConnector.reconnectTimer", true);
				long delay = 0L;
				// With startImmediate true, the first run comes after 60000 ms. With false it runs
				// at once. After that it repeats every 60000 ms.
				if (startImmediate)
				{
					delay = 60000L;
				}
				reconnectTimer.schedule(timerTask, delay, 60000L);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void connect()
		{
			doConnect();
			// With auto-reconnect on, the timer keeps checking and can restore a connection that
			// drops later.
			if (xmppAutoReconnect)
			{
				startReconnectTimer(true);
			}
		}

		/// <summary>
		/// The given connection is stored as it is; none of the configuration from the other
		/// constructor is applied to it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public XmppConnector(Connection connection, string xmppUserName, string xmppResource, string xmppPassword,
			bool xmppAutoReconnect)
		{
			init(connection, xmppUserName, xmppResource, xmppPassword, xmppAutoReconnect);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void abortConnects()
		{
			// Only the retries stop; an existing connection stays open.
			stopReconnectTimer();
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void addXmppConnectorListener(XmppConnectorListener listener)
		{
			Validate.notNull(listener, "listener=null", new object[0]);
			if (listenerList == null)
			{
				// A LinkedList allows duplicates, so a listener added twice is notified twice, and
				// each remove takes out one occurrence.
				listenerList = (List)new LinkedList();
			}
			listenerList.add(listener);
		}

		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual void removeXmppConnectorListener(XmppConnectorListener listener)
		{
			Validate.notNull(listener, "listener=null", new object[0]);
			if (listenerList != null)
			{
				listenerList.remove(listener);
			}
		}

		static XmppConnector()
		{
			log = LogManager.getLogger(ClassLiteral<XmppConnector>.Value);
		}

		internal class ReconnectTimerTask : TimerTask
		{
			internal XmppConnector connector;

			[MethodImpl(MethodImplOptions.NoInlining)]
			internal ReconnectTimerTask(XmppConnector connector)
			{
				this.connector = connector;
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public override void run()
			{
				try
				{
					// Runs on the timer thread. Because doConnect is synchronized, this waits for
					// any call already in progress.
					connector.doConnect();
					// This is reached only when doConnect does not throw, meaning the connection
					// succeeded or was already up. Without auto-reconnect the timer then stops,
					// and failed passes keep retrying.
					if (!connector.xmppAutoReconnect)
					{
						connector.stopReconnectTimer();
					}
				}
				catch (XmppConnectionException)
				{
				}
				catch (System.Exception ex)
				{
					// Other exceptions are logged instead of escaping, because an exception
					// leaving run cancels a java.util.Timer. Anything that cannot be mapped to
					// java.lang.Exception is rethrown.
					java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
					if (mapped == null)
					{
						throw;
					}
					log.error("TimerTask.run: Error in reconnect timer.", mapped);
				}
			}
		}
	}
}
