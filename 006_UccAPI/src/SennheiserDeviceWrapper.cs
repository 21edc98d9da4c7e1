/*
 * Connects the application to a locally running headset SDK process over TCP and mirrors call
 * state onto the headset. Initialization finds the SDK executable or one of two companion
 * applications, watches the SDK's config.dat for the listener port, and starts a watchdog timer
 * that launches a process if none is running, then reads the port and connects. Received bytes are
 * joined into complete XML messages, handled through the base class's sequential action queue, and
 * dispatched by root element name. A socket-connected event leads to connection setup, and its
 * acknowledgement supplies the soft-phone ID that each later request carries. The internal
 * SetHeadset calls are queued the same way and drive the ringing and connected flags that choose
 * which requests go out, while accept, reject and end events from the headset are raised back to
 * callers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;
using Microsoft.Win32;
using NLog;

namespace UccAPI
{
	/// <summary>
	/// Work is handed to the base class through EnqueueSequentialAction, while timer, file-watcher
	/// and receive callbacks run on their own threads and mostly only set flags or enqueue work.
	/// </summary>
	public class SennheiserDeviceWrapper : UccSequentialActionProcessor
	{
		#region Logging

		private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

		#endregion

		#region Members

		#region Socket

		/// <summary>
		/// Watches the SDK core folder for config.dat being created or written; its events only
		/// restart the delay timer, so a burst of writes leads to one port read.
		/// </summary>
		private readonly FileSystemWatcher m_sdkFileSystemWatcher = new FileSystemWatcher();
		/// <summary>
		/// One-shot delay timer; each file event pushes its due time 5000 ms ahead, and when it
		/// fires the port is read and a connection attempted if needed.
		/// </summary>
		private Timer m_timerDelayFilesystemChanged;
		/// <summary>
		/// Watchdog timer: first run 2000 ms after initialization, then every 30000 ms once an SDK
		/// process is found, or first after 60000 ms following a launch; it does nothing while
		/// connected and registered.
		/// </summary>
		private Timer m_timerSecommConnectionWatchDog;
		/// <summary>
		/// Port of the current socket, 0 when none; compared with the configured port so an
		/// unchanged, registered connection is not rebuilt.
		/// </summary>
		private int m_connectedTcpListenerPort;
		/// <summary>
		/// Limits the "is running" log to one entry per stretch of detections; cleared when a scan
		/// finds no SDK process.
		/// </summary>
		private bool m_loggedRunningSdk;
		/// <summary>
		/// Last port logged, so the port is logged again only when it changes.
		/// </summary>
		private int m_loggedListenerPort;
		private Socket m_tcpSocket; //socket for pc connection
		/// <summary>
		/// Set once by TerminateSdkConnection and never cleared; callbacks and senders check it and
		/// return early.
		/// </summary>
		private bool m_isDisposed;

		//larger buffer size (client pc hangs after short load test otherwise)
		private const int MaxReceiveBuffer = 2048;

		//socket receive buffer
		private readonly byte[] m_receiveBuffer = new byte[MaxReceiveBuffer];

		//received text not yet handled as a complete message
		private readonly StringBuilder m_receivedText = new StringBuilder();

		#endregion

		#region SDK

		/// <summary>
		/// Counter for ReqID tags, advanced after each use, so the first request carries 1.
		/// </summary>
		private int m_requestId = 1;
		private const string XmlHeader = @"<?xml version=""1.0"" encoding=""utf-8""?>";
		/// <summary>
		/// Inserted into the opening tag of each request's root element.
		/// </summary>
		private const string NamespaceSuffix = @" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""";
		private const string SoftPhoneNameForSennheiserSdk = @"Cyteren UCC";
		/// <summary>
		/// Set only by a successful socket-connected event from the SDK, not by Connect itself;
		/// SendXmlString sends nothing while it is false.
		/// </summary>
		private bool m_socketConnectionEstablished;
		/// <summary>
		/// SDK-assigned soft-phone ID from the establish acknowledgement, written into every SFID
		/// tag; empty before that and after the terminate acknowledgement.
		/// </summary>
		private string m_softPhoneId = string.Empty;
		/// <summary>
		/// True from a non-empty SFID acknowledgement until terminate or socket cleanup; every
		/// request sender except establish requires it.
		/// </summary>
		private bool m_softPhoneRegistered;

		#endregion

		#region Internal state

		/// <summary>
		/// Ringing and connected flags with their call IDs decide which requests the SetHeadset
		/// actions and headset events send or raise.
		/// </summary>
		private bool m_isRinging;
		private int m_ringingCallId;
		private bool m_isConnected;
		private int m_connectedCallId;
		/// <summary>
		/// Next local call ID; GetNextCallId wraps it back to 1 after 1000.
		/// </summary>
		private int m_nextCallId = 1;

		#endregion

		#endregion

		#region Create

		/// <summary>
		/// Does no work; InitializeSennheiserSdk must run to set paths, timers and the watcher.
		/// </summary>
		internal SennheiserDeviceWrapper()
		{
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Returns true only when the registry flag equals 1 and the SDK executable exists under
		/// the application folder; the 64-bit view is tried first, the default view if that fails,
		/// and any exception ends in false.
		/// </summary>
		internal static bool IsSennheiserSdkInstalled()
		{
			RegistryKey registryHive3264 = null;
			try
			{
				registryHive3264 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
			}
			catch
			{
			}
			if (registryHive3264 == null)
			{
				try
				{
					registryHive3264 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
				}
				catch
				{
				}
			}
			if (registryHive3264 != null)
			{
				try
				{
					var regKeySennheiserSdk = registryHive3264.OpenSubKey(@"SOFTWARE\CYTEREN\APP");
					// A missing key gives null and a missing value the default 0, both failing the
					// check; a non-integer value makes the cast throw, which the catch turns into
					// false.
					var sennheiserSdkFlag = (int?) regKeySennheiserSdk?.GetValue("InstalledSennheiserSDK", 0);
					if (sennheiserSdkFlag == 1)
					{
						var sennheiserApp = Path.Combine(UccUtils.ApplicationPath(), @"Sennheiser\SenncomSDK.exe");
						if (File.Exists(sennheiserApp))
						{
							m_logger.Trace("Installed");
							return true;
						}
					}
				}
				catch
				{
				}
			}
			m_logger.Trace("Not installed");
			return false;
		}

		/// <summary>
		/// Resolves the SDK and companion paths and returns early if none of the three executables
		/// exists; otherwise it creates the timers and config watcher and schedules the first
		/// watchdog run.
		/// </summary>
		internal void InitializeSennheiserSdk()
		{
			var folderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			sdkCoreFolder = Path.Combine(folderPath, @"Sennheiser\SDKCore");
			sennheiserSdkPath = Path.Combine(UccUtils.ApplicationPath(), @"Sennheiser\SenncomSDK.exe");
			headSetupProPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"Sennheiser\HeadSetup Pro\HeadSetupPro.exe");
			eposConnectPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), @"EPOS\EPOS Connect\EPOSConnect.exe");
			// config.dat in the per-user local application data folder holds the listener port
			// read later.
			xmlFilePathConfigDat = Path.Combine(sdkCoreFolder, configFileName);
			// These three flags also choose the launch path later, in the order SDK, second
			// companion, first companion.
			sennheiserSdkInstalled = File.Exists(sennheiserSdkPath);
			headSetupProInstalled = File.Exists(headSetupProPath);
			eposConnectInstalled = File.Exists(eposConnectPath);
			if (!sennheiserSdkInstalled && !headSetupProInstalled && !eposConnectInstalled)
			{
				m_logger.Info("Sennheiser SDK, " +
					"EPOS connect or " +
					"HeadSetup Pro not installed: " + 
					sennheiserSdkPath + " / " + eposConnectPath + " / " + headSetupProPath + ".");
				return;
			}

			try
			{
				//create the SDK core folder because it may not exist when client monitoring starts
				if (!Directory.Exists(sdkCoreFolder))
					Directory.CreateDirectory(sdkCoreFolder);
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}

			try
			{
				// Timers built with only a callback do not fire until Change gives them a due
				// time.
				m_timerDelayFilesystemChanged = new Timer(HandleSennheiserConfigFileChanged);
				m_timerSecommConnectionWatchDog = new Timer(HandleSennheiserConnectionWatchDog);

				m_sdkFileSystemWatcher.Path = sdkCoreFolder;
				m_sdkFileSystemWatcher.Filter = configFileName;
				m_sdkFileSystemWatcher.Created += OnSdkConfigFileCreated;
				m_sdkFileSystemWatcher.Changed += OnSdkConfigFileChanged;
				m_sdkFileSystemWatcher.NotifyFilter = NotifyFilters.LastWrite;
				// Enabling last means events start only once path, filter and handlers are in
				// place.
				ListenForConfigFileChanges(true);

				//initial call
				m_timerSecommConnectionWatchDog?.Change(2000, -1);
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		internal void TerminateSdkConnection()
		{
			try
			{
				// Log-out and terminate are sent before the disposed flag is set, since sending
				// stops once it is set, and before the socket is closed. Both need the soft
				// phone to be registered, and terminate clears the registered flag, so the order
				// matters.
				SendReqSFLoggedOutRequest();
				SendTerminateConnectionRequest();
				// Set before the timers and file events are stopped so that timer callbacks, file
				// events and receive callbacks already in flight return early.
				m_isDisposed = true;
				// Infinite due time and period stop both timers without disposing them.
				m_timerDelayFilesystemChanged?.Change(Timeout.Infinite, Timeout.Infinite);
				m_timerSecommConnectionWatchDog?.Change(Timeout.Infinite, Timeout.Infinite);
				ListenForConfigFileChanges(false);
				// Closing the socket completes any pending receive, whose callback then sees the
				// disposed flag and returns.
				CleanUpSocket(true);
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Resets port, connection and registration flags, optionally closes the socket, and in
		/// finally always drops the reference; with closeSocket false the socket object is left as
		/// it is but no longer referenced.
		/// </summary>
		private void CleanUpSocket(bool closeSocket)
		{
			try
			{
				m_connectedTcpListenerPort = 0;
				m_socketConnectionEstablished = false;
				m_softPhoneRegistered = false;
				if (closeSocket)
				{
					m_tcpSocket?.Close();
					m_tcpSocket?.Dispose();
				}
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
			finally
			{
				m_tcpSocket = null;
			}
		}

		private void ListenForConfigFileChanges(bool listen)
		{
			if (m_sdkFileSystemWatcher == null)
				return;

			m_sdkFileSystemWatcher.EnableRaisingEvents = listen;
		}

		private void OnSdkConfigFileCreated(object sender, FileSystemEventArgs eventArgs)
		{
			m_logger.Trace("");
			TriggerDelayedHandlingOfConfigFileChange();
		}

		private void OnSdkConfigFileChanged(object sender, FileSystemEventArgs eventArgs)
		{
			TriggerDelayedHandlingOfConfigFileChange();
		}

		/// <summary>
		/// Each call restarts the 5000 ms one-shot, so only the last file event in a burst leads to
		/// a read.
		/// </summary>
		private void TriggerDelayedHandlingOfConfigFileChange()
		{
			if (m_isDisposed)
				return;

			m_timerDelayFilesystemChanged?.Change(5000, Timeout.Infinite);
		}

		/// <summary>
		/// Runs on a timer thread; reads the port and, when the connection is not current, queues a
		/// reconnect.
		/// </summary>
		private void HandleSennheiserConfigFileChanged(object state)
		{
			if (m_isDisposed)
				return;

			m_logger.Trace("");
			ReadTcpListeningPortFromXmlFileAndConnect();
		}

		/// <summary>
		/// Runs on a timer thread; returns at once while both the socket-connected event and the
		/// establish acknowledgement have been seen.
		/// </summary>
		private void HandleSennheiserConnectionWatchDog(object state)
		{
			if (m_isDisposed)
				return;

			if (m_socketConnectionEstablished && m_softPhoneRegistered)
				return;

			LaunchSdkAndConnect();
		}

		/// <summary>
		/// Scans running processes; a match reads the port, connects if needed and sets the
		/// watchdog to every 30000 ms. Without a match it starts the first installed executable and
		/// sets the next check 60000 ms later.
		/// </summary>
		private void LaunchSdkAndConnect()
		{
			try
			{
				foreach (var process in Process.GetProcesses())
				{
					var name = process.ProcessName.ToLowerInvariant();
					// The first two names must match exactly in lower case, the third only as a
					// substring, so any process name containing it counts.
					if (name.Equals("headsetuppro") || name.Equals("eposconnect") || name.Contains("senncomsdk"))
					{
						if (!m_loggedRunningSdk)
							m_logger.Info("Is running: " + process.ProcessName);
						m_loggedRunningSdk = true;

						ReadTcpListeningPortFromXmlFileAndConnect();
						// Re-armed on each detection, so while an SDK process runs the watchdog
						// keeps checking every 30000 ms.
						m_timerSecommConnectionWatchDog?.Change(30000, 30000);
						return;
					}
				}
				m_loggedRunningSdk = false;
				
				string launchPath;
				if (sennheiserSdkInstalled)
				{
					launchPath = sennheiserSdkPath;
				}
				else if (eposConnectInstalled)
				{
					launchPath = eposConnectPath;
				}
				else if (headSetupProInstalled)
				{
					launchPath = headSetupProPath;
				}
				else
				{
					return;
				}

				try
				{
					m_logger.Info("Launch " + launchPath);
					// The path is quoted so folders with spaces pass as a single file name.
					Process.Start("\"" + launchPath + "\"");
					m_timerSecommConnectionWatchDog?.Change(60000, 30000);
				}
				catch (Exception exception)
				{
					m_logger.ErrorException("", exception);
				}
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Reads the port from config.dat and connects unless the current connection already uses
		/// it; a missing file or an XML error returns without connecting.
		/// </summary>
		private void ReadTcpListeningPortFromXmlFileAndConnect()
		{
			try
			{
				// Used when the file has no PortNumber element.
				var port = 8001;
				try
				{
					if (!File.Exists(xmlFilePathConfigDat))
						return; //may not exist just after start of headsetup pro

					using (var fileStream = new FileStream(xmlFilePathConfigDat, FileMode.Open, FileAccess.Read))
					{
						var xmlDocument = new XmlDocument();
						xmlDocument.Load(fileStream);
						var portNumber = xmlDocument.GetElementsByTagName("PortNumber");
						if (portNumber.Count != 0)
						{
							// Only the first PortNumber element counts; if its text does not
							// parse, TryParse sets port to 0, not 8001.
							int.TryParse(portNumber[0].InnerText, out port);
						}
					}
				}
				catch (Exception e)
				{
					m_logger.ErrorException("", e);
					return;
				}

				if (m_loggedListenerPort != port)
					m_logger.Info($"Listening port: {port}");
				m_loggedListenerPort = port;

				// Example: registered on 8001 with the file still saying 8001 means no reconnect;
				// a new port or a missing registration leads to a fresh connect.
				if (m_socketConnectionEstablished && m_softPhoneRegistered && port == m_connectedTcpListenerPort)
					return;

				ConnectToSdkPortAsync(port);
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		internal void ConnectToSdkPortAsync(int port)
		{
			if (m_isDisposed)
				return;

			EnqueueSequentialAction(() => { ConnectToSdkPort(port); }, "ConnectToSdkPort", true);
		}

		internal void ConnectToSdkPort(int port)
		{
			try
			{
				if (m_isDisposed)
					return;

				m_logger.Info($"{port}");

				//close connection (must not use ConnectAsync)
				CleanUpSocket(true);
				// Partial text from the previous connection must not be joined to the first
				// message of the new one.
				m_receivedText.Clear();
				m_socketConnectionEstablished = false;
				m_softPhoneRegistered = false;

				m_tcpSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)
				{
					DontFragment = false,
					NoDelay = true
				};
				// Blocks until connected or throws, which lands in the catch below.
				m_tcpSocket.Connect("127.0.0.1", port);
				m_connectedTcpListenerPort = port;

				m_logger.Info($"Connected to TCP port {port}");
				// Received bytes go into one 2048-byte buffer. A message longer than that arrives
				// over several callbacks, and the pieces are joined again before parsing.
				m_tcpSocket.BeginReceive(m_receiveBuffer, 0, MaxReceiveBuffer, SocketFlags.None, OnReceivedData, m_tcpSocket);
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
				CleanUpSocket(false);
			}
		}

		/// <summary>
		/// Receive callback: decodes the bytes as UTF-8, queues them for message assembly, and
		/// re-arms the receive on the same socket.
		/// </summary>
		private void OnReceivedData(IAsyncResult asyncResult)
		{
			try
			{
				if (m_isDisposed)
					return;

				// The socket comes from the async state, not the field, so a callback from a
				// replaced socket still ends its own chain.
				var socket = asyncResult.AsyncState as Socket;
				if (socket == null)
				{
					m_logger.Info("null socket -> done");
					CleanUpSocket(false);
					return;
				}

				//if HeadSetup Pro is closed, the data length is 0 and the socket is closed
				var length = socket.EndReceive(asyncResult);
				var message = string.Empty;
				if (length > 0)
				{
					message = Encoding.UTF8.GetString(m_receiveBuffer, 0, length);
				}
				else
				{
					//remote side closed the connection, reset so the watchdog reconnects
					if (socket == m_tcpSocket)
						CleanUpSocket(true);
					return;
				}

				if (m_isDisposed)
					return;
				if (string.IsNullOrEmpty(message))
					return;
				// Only the raw chunk is queued; splitting it into messages happens later in
				// HandleReceivedText.
				OnMessageReceivedAsync(message);

				//restart async receive with same buffer
				try
				{
					socket.BeginReceive(m_receiveBuffer, 0, MaxReceiveBuffer, SocketFlags.None,
						OnReceivedData, //restart receive
						socket);
					return;
				}
				catch (SocketException exception)
				{
					m_logger.Debug(exception.Message);
				}
				catch (ObjectDisposedException)
				{
					m_logger.Trace("Already disposed");
				}
				catch (Exception e)
				{
					m_logger.ErrorException("", e);
				}
			}
			catch (ObjectDisposedException)
			{
				m_logger.Trace("Already disposed");
			}
			catch (SocketException exception)
			{
				m_logger.Debug(exception.Message);
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}

			// Reached only when re-arming the receive failed or an exception was thrown. Flags are
			// reset, unless a reconnect has already replaced this socket, but the socket is not
			// closed, since it is already closed or disposed at that point.
			if (asyncResult.AsyncState == m_tcpSocket)
				CleanUpSocket(false);
		}

		private void OnMessageReceivedAsync(string message)
		{
			if (m_isDisposed)
				return;

			m_logger.Trace("\n<<--Sennheiser--<<\n" + message);
			// The trace above logs the raw chunk, which may hold part of a message or several.
			EnqueueSequentialAction(() => { HandleReceivedText(message); }, "OnMessageReceived", true);
		}

		/// <summary>
		/// Appends the chunk and hands out every complete message now in the buffer; any rest waits
		/// for the next chunk.
		/// </summary>
		private void HandleReceivedText(string text)
		{
			if (m_isDisposed)
				return;

			m_receivedText.Append(text);
			string message;
			while ((message = TakeReceivedMessage()) != null)
				OnMessageReceived(message);
		}

		/// <summary>
		/// Returns the text from the first XML declaration up to the next one and removes it; with
		/// a single declaration the tail is returned only when it parses as a whole document.
		/// Example: with two messages buffered, the first call returns the first and keeps the
		/// second, which is returned once it parses, otherwise null until more text arrives.
		/// </summary>
		private string TakeReceivedMessage()
		{
			var text = m_receivedText.ToString();
			var start = text.IndexOf("<?xml version", StringComparison.Ordinal);
			// Text without any declaration stays buffered.
			if (start == -1)
				return null;

			var next = text.IndexOf("<?xml version", start + 1, StringComparison.Ordinal);
			if (next != -1)
			{
				// Removing up to the next declaration also drops any text before the first one.
				m_receivedText.Remove(0, next);
				return text.Substring(start, next - start);
			}

			var last = text.Substring(start);
			try
			{
				// Parsing serves only as a completeness test; the parsed document is discarded.
				new XmlDocument().LoadXml(last);
			}
			catch (XmlException)
			{
				return null; //incomplete, wait for more data
			}
			m_receivedText.Clear();
			return last;
		}

		/// <summary>
		/// Trims text before the declaration, parses, and dispatches on child node 1, the root
		/// element after the XML declaration; names not listed are ignored.
		/// </summary>
		private void OnMessageReceived(string message)
		{
			if (m_isDisposed)
				return;

			var index = message.IndexOf("<?xml version");
			if (index == -1)
			{
				m_logger.Trace("No XML");
				return;
			}

			if (index != 0)
				message = message.Substring(index);

			try
			{
				var doc = new XmlDocument();
				doc.LoadXml(message);
				switch (doc.ChildNodes[1].Name)
				{
					case "EvtSocketConnected":
						OnEvtSocketConnected(doc);
						break;
					case "AckEstablishConnection":
						OnAckEstablishConnection(doc);
						break;
					case "AckTerminateConnection":
						OnAckTerminateConnection(doc);
						break;
					case "EvtInCallAccepted":
						OnInCallAccepted(doc);
						break;
					// Accepting by going off-hook is handled the same as a plain accept.
					case "EvtInCallAcceptedOnOffhook":
						OnInCallAccepted(doc);
						break;
					case "EvtInCallRejected":
						OnInCallRejected(doc);
						break;
					case "EvtCallEnded":
						OnCallEnded(doc);
						break;
					case "EvtHeadsetConnected":
						OnHeadsetConnected(doc);
						break;
					case "EvtHeadsetDisconnected":
						OnHeadsetDisconnected(doc);
						break;
					case "EvtOffHook":
						OnHeadsetOffHook(doc);
						break;
					case "EvtOnHook":
						OnHeadsetOnHook(doc);
						break;
				}
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Returns the inner text only when exactly one element has the tag; zero or several
		/// matches give an empty string.
		/// </summary>
		private static string GetValue(XmlDocument doc, string tagName)
		{
			var value = string.Empty;
			try
			{
				var itemsFound = doc.GetElementsByTagName(tagName);
				if (itemsFound.Count == 1)
				{
					value = itemsFound.Item(0).InnerText;
				}
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
			return value;
		}

		/// <summary>
		/// Empty or non-numeric text gives -1. Example: ReturnCode text "0" gives 0, a missing
		/// element gives -1.
		/// </summary>
		private static int GetIntValue(XmlDocument doc, string tagName)
		{
			var value = GetValue(doc, tagName);
			if (string.IsNullOrEmpty(value))
				return -1;
			if (!int.TryParse(value, out var intValue))
				return -1;
			return intValue;
		}

		private static int GetReturnCode(XmlDocument doc)
		{
			return GetIntValue(doc, "ReturnCode");
		}

		/// <summary>
		/// Only return code 0 counts as connected; any other value, including -1 for a missing
		/// code, leaves the flags false, so the watchdog later reconnects.
		/// </summary>
		private void OnEvtSocketConnected(XmlDocument doc)
		{
			var returnCode = GetReturnCode(doc);
			m_logger.Trace("{0}", returnCode);
			if (returnCode != 0)
				return;

			m_socketConnectionEstablished = true;
			// The flag is set first because SendXmlString refuses to send without it.
			SendEstablishConnectionRequest(SoftPhoneNameForSennheiserSdk, "");
		}

		/// <summary>
		/// Stores the SFID, marks the soft phone registered and sends the logged-in request; an
		/// empty SFID leaves registration false, so the watchdog retries.
		/// </summary>
		private void OnAckEstablishConnection(XmlDocument doc)
		{
			try
			{
				m_softPhoneId = GetValue(doc, "SFID");
				m_logger.Trace("SoftPhone ID: " + m_softPhoneId);
				if (string.IsNullOrEmpty(m_softPhoneId))
				{
					m_logger.Error("Did not receive a SoftPhone ID.");
					return;
				}

				m_softPhoneRegistered = true;
				SendReqSfLoggedInRequest();
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Action 'accept call' in 'active' state
		/// </summary>
		private void OnInCallAccepted(XmlDocument doc)
		{
			try
			{
				// A missing or non-numeric CallID is logged as 0.
				if (!int.TryParse(GetValue(doc, "CallID"), out var callId))
					callId = 0;
				m_logger.Info($"Sennheiser: Incoming call {callId} accepted");

				// Already connected locally: the event is not raised again.
				if (m_isConnected)
					return;

				// Only a ringing call moves to connected; when not ringing, the flags stay as they
				// are but the event is still raised.
				if (m_isRinging)
				{
					m_connectedCallId = callId;
					m_isConnected = true;
					m_isRinging = false;
				}

				IncomingCallAccepted?.Invoke(this, new EventArgs());
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Action 'reject call' in 'ringing' state
		/// </summary>
		private void OnInCallRejected(XmlDocument doc)
		{
			try
			{
				if (!int.TryParse(GetValue(doc, "CallID"), out var callId))
					callId = 0;
				// Ringing is cleared if set, and the event is raised in either case.
				if (m_isRinging)
				{
					m_isRinging = false;
				}

				m_logger.Info($"Sennheiser: Incoming call {callId} rejected");

				IncomingCallRejected?.Invoke(this, new EventArgs());
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Headset action
		/// </summary>
		private void OnHeadsetOffHook(XmlDocument doc)
		{
			try
			{
				// Every off-hook event is answered with return code 1 and the event's own
				// IDForResponse, so the off-hook is declined.
				var idForResponse = GetValue(doc, "IDForResponse");
				m_logger.Trace("ID for response: {0}", idForResponse);
				m_logger.Trace("Reject 'out of call' off hook event");
				SendRespOffHookRequest(idForResponse, 1);
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		private void OnHeadsetOnHook(XmlDocument doc)
		{
		}

		/// <summary>
		/// Action 'end call' in 'active' state
		/// </summary>
		private void OnCallEnded(XmlDocument doc)
		{
			try
			{
				// Only raises CallEnded; the connected flag is cleared only by
				// DoSetHeadsetInactive.
				m_logger.Info($"Sennheiser: Call ended");

				CallEnded?.Invoke(this, new EventArgs());
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// The headset has been put on
		/// </summary>
		private void OnHeadsetConnected(XmlDocument doc)
		{
			// Headsets are tracked by HeadsetPath in a set; an empty path is ignored, a duplicate
			// is logged and not added twice, and IsHeadsetConnected follows whether the set is
			// non-empty.
			try
			{
				var name = GetValue(doc, "HeadsetName");
				var type = GetValue(doc, "HeadsetType");
				var path = GetValue(doc, "HeadsetPath");
				m_logger.Trace("Headset connected: " + name + ", " + type + ", " + path);

				if (string.IsNullOrEmpty(path))
					return;
				if (m_connectedHeadsets.Contains(path))
				{
					m_logger.Warn("Headset was already connected: " + path);
					return;
				}
				m_connectedHeadsets.Add(path);
				m_logger.Trace("Connected headsets: {0}", m_connectedHeadsets.Count);
				IsHeadsetConnected = m_connectedHeadsets.Count > 0;
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// The headset has been taken off
		/// </summary>
		private void OnHeadsetDisconnected(XmlDocument doc)
		{
			// Removes the path if known; unknown or empty paths leave the set and
			// IsHeadsetConnected unchanged.
			try
			{
				var name = GetValue(doc, "HeadsetName");
				var type = GetValue(doc, "HeadsetType");
				var path = GetValue(doc, "HeadsetPath");
				m_logger.Trace("Headset disconnected: " + name + ", " + type + ", " + path);
				if (string.IsNullOrEmpty(path))
					return;

				if (!m_connectedHeadsets.Contains(path))
					return;
				m_connectedHeadsets.Remove(path);
				m_logger.Trace("Connected headsets: {0}", m_connectedHeadsets.Count);
				IsHeadsetConnected = m_connectedHeadsets.Count > 0;
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Clears the soft-phone ID and registration; the socket and connection flag are left as
		/// they are.
		/// </summary>
		private void OnAckTerminateConnection(XmlDocument doc)
		{
			try
			{
				m_logger.Trace("");
				m_softPhoneId = string.Empty;
				m_softPhoneRegistered = false;
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		private string GetRequestIdTag()
		{
			// Post-increment: returns the current number and advances, for example 1 then 2.
			return string.Format("<ReqID>{0}</ReqID>", m_requestId++);
		}

		private string GetSoftPhoneIdTag()
		{
			const string tag = "<SFID>{0}</SFID>";
			return string.Format(tag, m_softPhoneId);
		}

		/// <summary>
		/// Sent right after the socket-connected event and not gated on registration, because
		/// registration comes from this request's acknowledgement.
		/// </summary>
		private void SendEstablishConnectionRequest(string name, string iconPath)
		{
			try
			{
				var writer = new StringWriter();
				writer.WriteLine(XmlHeader);
				writer.WriteLine("<ReqEstablishConnection" + NamespaceSuffix + ">");
				writer.WriteLine(GetRequestIdTag());
				//The SoftPhone name. This is displayed on the HeadSetup Pro when some clicks on the soft phone selection button.
				writer.WriteLine(@"<SFName>" + name + @"</SFName>");
				//Phone icon to represent the phone.
				writer.WriteLine(@"<SFIconImage>" + iconPath + @"</SFIconImage>");
				// All four optional features are declared unsupported.
				writer.WriteLine("<OffHookSupport>No</OffHookSupport>");
				writer.WriteLine("<MuteSupport>No</MuteSupport>");
				writer.WriteLine("<HoldSupport>No</HoldSupport>");
				writer.WriteLine("<RedialSupport>No</RedialSupport>");
				writer.WriteLine("</ReqEstablishConnection>");
				SendXmlString(writer.ToString());
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Registration is cleared right after sending, without waiting for the acknowledgement, so
		/// later requests stop at once.
		/// </summary>
		private void SendTerminateConnectionRequest()
		{
			try
			{
				if (!m_softPhoneRegistered)
				{
					m_logger.Trace("SoftPhone not registered.");
					return;
				}

				var writer = new StringWriter();
				writer.WriteLine(XmlHeader);
				writer.WriteLine("<ReqTerminateConnection" + NamespaceSuffix + ">");
				writer.WriteLine(GetRequestIdTag());
				writer.WriteLine(GetSoftPhoneIdTag());
				writer.WriteLine("</ReqTerminateConnection>");
				SendXmlString(writer.ToString());
				m_softPhoneRegistered = false;
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// After SDK is able to send messages
		/// </summary>
		private void SendReqSfLoggedInRequest()
		{
			try
			{
				if (!m_softPhoneRegistered)
				{
					m_logger.Trace("SoftPhone not registered.");
					return;
				}

				var writer = new StringWriter();
				writer.WriteLine(XmlHeader);
				writer.WriteLine("<ReqSFLoggedIn" + NamespaceSuffix + ">");
				// Here SFID comes before ReqID, while terminate puts ReqID first.
				writer.WriteLine(GetSoftPhoneIdTag());
				writer.WriteLine(GetRequestIdTag());
				writer.WriteLine("</ReqSFLoggedIn>");
				SendXmlString(writer.ToString());
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Action 'incoming call' in 'ringing' state
		/// </summary>
		private void SendReqIncomingCallRequest(string callId, string callerName)
		{
			try
			{
				if (!m_softPhoneRegistered)
				{
					m_logger.Trace("SoftPhone not registered.");
					return;
				}
				var writer = new StringWriter();
				writer.WriteLine(XmlHeader);
				writer.WriteLine("<ReqIncomingCall" + NamespaceSuffix + ">");
				writer.WriteLine(GetSoftPhoneIdTag());
				writer.WriteLine(GetRequestIdTag());
				writer.WriteLine("<CallID>" + callId + @"</CallID>");
				writer.WriteLine("<CallerName>" + SecurityElement.Escape(callerName) + @"</CallerName>");
				writer.WriteLine("</ReqIncomingCall>");

				m_logger.Info("Sennheiser: Set ringing  " + callId + ", " + callerName);
				SendXmlString(writer.ToString());
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Action 'accept call' in 'ringing' state
		/// </summary>
		private void SendReqIncomingCallAcceptedRequest(string callId)
		{
			try
			{
				if (!m_softPhoneRegistered)
				{
					m_logger.Trace("SoftPhone not registered.");
					return;
				}
				var writer = new StringWriter();
				writer.WriteLine(XmlHeader);
				writer.WriteLine("<ReqInCallAccepted" + NamespaceSuffix + ">");
				writer.WriteLine(GetSoftPhoneIdTag());
				writer.WriteLine(GetRequestIdTag());
				writer.WriteLine("<CallID>" + callId + @"</CallID>");
				writer.WriteLine("</ReqInCallAccepted>");
				m_logger.Info("Sennheiser: Set connected " + callId);
				SendXmlString(writer.ToString());
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Action 'end call' in 'active' state
		/// </summary>
		private void SendReqCallEndedRequest(string callId)
		{
			try
			{
				if (!m_softPhoneRegistered)
				{
					m_logger.Trace("SoftPhone not registered.");
					return;
				}

				var writer = new StringWriter();
				writer.WriteLine(XmlHeader);
				writer.WriteLine("<ReqCallEnded" + NamespaceSuffix + ">");
				writer.WriteLine(GetSoftPhoneIdTag());
				writer.WriteLine(GetRequestIdTag());
				writer.WriteLine("<CallID>" + callId + @"</CallID>");
				writer.WriteLine("</ReqCallEnded>");
				m_logger.Info("Sennheiser: Set call ended " + callId);
				SendXmlString(writer.ToString());
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Action 'reject call' in 'ringing' state
		/// </summary>
		private void SendReqInCallRejectedRequest(string callId)
		{
			try
			{
				if (!m_softPhoneRegistered)
				{
					m_logger.Trace("SoftPhone not registered.");
					return;
				}

				var writer = new StringWriter();
				writer.WriteLine(XmlHeader);
				writer.WriteLine("<ReqInCallRejected" + NamespaceSuffix + ">");
				writer.WriteLine(GetSoftPhoneIdTag());
				writer.WriteLine(GetRequestIdTag());
				writer.WriteLine("<CallID>" + callId + @"</CallID>");
				writer.WriteLine("</ReqInCallRejected>");
				m_logger.Info("Sennheiser: Set call rejected " + callId);
				SendXmlString(writer.ToString());
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// ActionId 'outgoing call' in 'ringing' state
		/// </summary>
		private void SendReqOutgoingCallRequest(string callId, string callerName)
		{
			try
			{
				if (!m_softPhoneRegistered)
				{
					m_logger.Trace("SoftPhone not registered.");
					return;
				}
				var writer = new StringWriter();
				writer.WriteLine(XmlHeader);
				writer.WriteLine("<ReqOutgoingCall" + NamespaceSuffix + ">");
				writer.WriteLine(GetSoftPhoneIdTag());
				writer.WriteLine(GetRequestIdTag());
				writer.WriteLine("<CallID>" + callId + @"</CallID>");
				writer.WriteLine("<CallerName>" + SecurityElement.Escape(callerName) + @"</CallerName>");
				writer.WriteLine("</ReqOutgoingCall>");

				m_logger.Info("Sennheiser: Set outgoing call  " + callId + ", " + callerName);
				SendXmlString(writer.ToString());
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Action 'accept call' in 'ringing' state
		/// </summary>
		private void SendReqOutCallAcceptedRequest(string callId, string callerName)
		{
			try
			{
				if (!m_softPhoneRegistered)
				{
					m_logger.Trace("SoftPhone not registered.");
					return;
				}
				var writer = new StringWriter();
				writer.WriteLine(XmlHeader);
				writer.WriteLine("<ReqOutCallAccepted" + NamespaceSuffix + ">");
				writer.WriteLine(GetSoftPhoneIdTag());
				writer.WriteLine(GetRequestIdTag());
				writer.WriteLine("<CallID>" + callId + @"</CallID>");
				writer.WriteLine("</ReqOutCallAccepted>");

				m_logger.Info("Sennheiser: Set outgoing call accepted " + callId + ", " + callerName);
				SendXmlString(writer.ToString());
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Action 'reject call' in 'ringing' state
		/// </summary>
		private void SendReqOutCallRejectedRequest(string callId, string callerName)
		{
			try
			{
				if (!m_softPhoneRegistered)
				{
					m_logger.Trace("SoftPhone not registered.");
					return;
				}

				var writer = new StringWriter();
				writer.WriteLine(XmlHeader);
				writer.WriteLine("<ReqOutCallRejected" + NamespaceSuffix + ">");
				writer.WriteLine(GetSoftPhoneIdTag());
				writer.WriteLine(GetRequestIdTag());
				writer.WriteLine("<CallID>" + callId + @"</CallID>");
				writer.WriteLine("</ReqOutCallRejected>");

				m_logger.Info("Sennheiser: Set outgoing call rejected  " + callId + ", " + callerName);
				SendXmlString(writer.ToString());
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Action 'reject call' in 'idle' state
		/// </summary>
		private void SendReqCallFailedRequest(string callId, string reason)
		{
			try
			{
				if (!m_softPhoneRegistered)
				{
					m_logger.Trace("SoftPhone not registered.");
					return;
				}

				var writer = new StringWriter();
				writer.WriteLine(XmlHeader);
				writer.WriteLine("<ReqCallFailed" + NamespaceSuffix + ">");
				writer.WriteLine(GetSoftPhoneIdTag());
				writer.WriteLine(GetRequestIdTag());
				writer.WriteLine("<CallID>" + callId + @"</CallID>");
				writer.WriteLine("<Reason>" + SecurityElement.Escape(reason) + @"</Reason>");
				writer.WriteLine("</ReqCallFailed>");
				m_logger.Info("Sennheiser: Set call failed " + callId);
				SendXmlString(writer.ToString());
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}
		
		/// <summary>
		/// Answers a specific headset event by echoing its IDForResponse and carries no ReqID.
		/// </summary>
		private void SendRespOffHookRequest(string idForResponse, int returnCode)
		{
			try
			{
				if (!m_softPhoneRegistered)
				{
					m_logger.Trace("SoftPhone not registered.");
					return;
				}
				var writer = new StringWriter();
				writer.WriteLine(XmlHeader);
				writer.WriteLine("<RespOffHook" + NamespaceSuffix + ">");
				writer.WriteLine(GetSoftPhoneIdTag());
				writer.WriteLine("<IDForResponse>" + idForResponse + @"</IDForResponse>");
				//ReturnCode: 0 -> ActionId is processed, 1 -> ActionId is not processed
				writer.WriteLine(string.Format("<ReturnCode>{0}</ReturnCode>", returnCode));
				writer.WriteLine("</RespOffHook>");

				m_logger.Info("Sennheiser: Send reject 'Start call'");
				SendXmlString(writer.ToString());
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		private void SendReqSFLoggedOutRequest()
		{
			try
			{
				if (!m_softPhoneRegistered)
				{
					m_logger.Trace("SoftPhone not registered.");
					return;
				}

				var writer = new StringWriter();
				writer.WriteLine(XmlHeader);
				writer.WriteLine("<ReqSFLoggedOut" + NamespaceSuffix + ">");
				writer.WriteLine(GetSoftPhoneIdTag());
				writer.WriteLine(GetRequestIdTag());
				writer.WriteLine("</ReqSFLoggedOut>");
				SendXmlString(writer.ToString());
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
			}
		}

		/// <summary>
		/// Round-trips the text through XmlDocument and writes it out as UTF-8 bytes, so malformed
		/// XML throws before anything is sent; any failure, a send error included, resets the flags
		/// so the watchdog reconnects.
		/// </summary>
		private void	SendXmlString(string xmlString)
		{
			try
			{
				if (m_isDisposed)
					return;

				if (!m_socketConnectionEstablished)
				{
					m_logger.Trace("Socket not connected to listener port");
					return;
				}

				m_logger.Trace("\n>>--Sennheiser-->>\n" + xmlString);

				var stream = new MemoryStream();
				var document = new XmlDocument();
				document.LoadXml(xmlString);
				var textWriter = new XmlTextWriter(stream, Encoding.UTF8);
				document.Save(textWriter);
				byte[] byteArray = stream.ToArray();

				// Checked after the bytes are built, so a null socket just drops the message.
				if (m_tcpSocket == null)
					return;
				m_tcpSocket.Send(byteArray);
			}
			catch (Exception e)
			{
				m_logger.ErrorException("", e);
				CleanUpSocket(false);
			}
		}

		/// <summary>
		/// Queues DoSetHeadsetRinging; the state change and request happen when the queued action
		/// runs.
		/// </summary>
		internal void SetHeadsetRinging(string callerName)
		{
			EnqueueSequentialAction(() => { DoSetHeadsetRinging(callerName); }, "SetHeadsetRinging", true);
		}

		/// <summary>
		/// Ignored while already ringing; an active call is ended first, then a new call ID is
		/// taken and an incoming-call request sent. Example: connected on ID 3 with next ID 4, a
		/// ringing call sends ReqCallEnded for 3, then ReqIncomingCall for 4.
		/// </summary>
		private void DoSetHeadsetRinging(string callerName)
		{
			if (m_isRinging)
				return;
			if (m_isConnected)
			{
				DoSetHeadsetInactive();
			}
			m_ringingCallId = GetNextCallId();
			m_isRinging = true;

			SendReqIncomingCallRequest(m_ringingCallId.ToString(), callerName);
		}

		internal void SetHeadsetConnected(string callerName)
		{
			EnqueueSequentialAction(() => { DoSetHeadsetConnected(callerName); }, "SetHeadsetConnected", true);
		}

		/// <summary>
		/// From ringing, the same ID becomes the connected call and an accept is sent; otherwise it
		/// is treated as outgoing with a fresh ID, sending outgoing-call and outgoing-accepted back
		/// to back. While already connected it does nothing.
		/// </summary>
		private void DoSetHeadsetConnected(string callerName)
		{
			if (m_isConnected)
				return;

			if (m_isRinging)
			{
				m_connectedCallId = m_ringingCallId;
				m_isConnected = true;
				m_isRinging = false;
				SendReqIncomingCallAcceptedRequest(m_connectedCallId.ToString());
				return;
			}

			m_connectedCallId = GetNextCallId();
			m_isConnected = true;
			SendReqOutgoingCallRequest(m_connectedCallId.ToString(), callerName);
			SendReqOutCallAcceptedRequest(m_connectedCallId.ToString(), callerName);
		}

		internal void SetHeadsetInactive()
		{
			EnqueueSequentialAction(DoSetHeadsetInactive, "SetHeadsetInactive", true);
		}

		/// <summary>
		/// Each flag is checked on its own: a ringing call is rejected, a connected call ended, and
		/// when idle nothing is sent.
		/// </summary>
		private void DoSetHeadsetInactive()
		{
			if (m_isRinging)
			{
				m_isRinging = false;
				SendReqInCallRejectedRequest(m_ringingCallId.ToString());
			}

			if (m_isConnected)
			{
				m_isConnected = false;
				SendReqCallEndedRequest(m_connectedCallId.ToString());
			}
		}

		/// <summary>
		/// Raised from message handling for accept, reject and call-end events reported by the
		/// headset.
		/// </summary>
		internal event EventHandler IncomingCallAccepted;
		internal event EventHandler IncomingCallRejected;
		internal event EventHandler CallEnded;

		#endregion

		#region Headset configuration file

		/// <summary>
		/// Paths and flags below are set by InitializeSennheiserSdk and are null or false until it
		/// runs.
		/// </summary>
		private const string configFileName = "config.dat";
		private string xmlFilePathConfigDat;
		private string sdkCoreFolder;
		private string sennheiserSdkPath;
		private string headSetupProPath;
		private string eposConnectPath;
		private bool sennheiserSdkInstalled;
		private bool headSetupProInstalled;
		private bool eposConnectInstalled;

		#endregion

		#region Headsets

		/// <summary>
		/// Paths of the headsets currently reported as connected.
		/// </summary>
		private readonly HashSet<string> m_connectedHeadsets = new HashSet<string>();

		internal bool IsHeadsetConnected { get; private set; }

		#endregion

		/// <summary>
		/// IDs run 1 to 1000 then wrap: after returning 1000 the counter is 1001, so the next call
		/// resets it and returns 1.
		/// </summary>
		private int GetNextCallId()
		{
			if (m_nextCallId > 1000)
				m_nextCallId = 1;
			return m_nextCallId++;
		}
	}
}
