/*
 * Hosts local WCF endpoints through which other processes call into one UccServerConnection, and
 * registers a TAPI link port with a separate registry Windows service. CreateWcfServiceHost first
 * opens a named pipe endpoint, plus a TCP endpoint when a free port is found, and publishes both
 * addresses in the current user's registry. Only if the TSP helper executable is installed does it
 * then open a TAPI link port and register that port with the registry service. A one-minute timer
 * keeps that registration alive and re-registers after failures. CloseWcfServiceHost undoes these
 * steps, and one lock serializes every access to the registrar client.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.IO;
using System.Net.Security;
using System.ServiceModel.Description;
using System.ServiceProcess;
using System.Threading;
using Microsoft.Win32;
using NLog;
using UccApiUtils;
using UccAPI.UccRegistryServiceReference;

namespace UccAPI
{
    class UccServiceHost
    {
        #region Private Members
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// A new host is created on each attempt in CreateWcfServiceHost. CloseWcfServiceHost
        /// closes the one stored here.
        /// </summary>
        private ServiceHost m_serviceHost;

        /// <summary>
        /// Proxy for the registry service, or null when no connection exists.
        /// RegisterAtRegistryService builds it, and the finally block of
        /// UnRegisterAtRegistryService clears it.
        /// </summary>
        private UccClientRegistrarClient m_registrarClient;
        /// <summary>
        /// Set to true only after RegisterClient or RefreshClientRegistration returns normally. A
        /// failed refresh clears it, so the next timer tick registers again from scratch.
        /// </summary>
        private bool m_registeredAtRegistryService;
        /// <summary>
        /// Holds the TAPI link port and the Windows user name sent with register, refresh and
        /// unregister calls. It must be set before the first RegisterAtRegistryService call,
        /// because that method dereferences it when logging.
        /// </summary>
        private UccClientInformation m_clientInfo;

        /// <summary>
        /// Built with the single-argument Timer constructor, whose due time is infinite. It stays
        /// idle until CreateWcfServiceHost arms it and stops again when CloseWcfServiceHost
        /// disables it.
        /// </summary>
        private readonly Timer m_refreshRegistryServiceTimer;
        /// <summary>
        /// Guards m_registrarClient and m_registeredAtRegistryService between the timer thread and
        /// the caller's thread. The timer callback holds it while calling methods that take it
        /// again; this works because Monitor locks are re-entrant for the owning thread.
        /// </summary>
        private readonly object m_registrySrvConnectLock = new object();
        #endregion

        #region Constructor
        internal UccServiceHost()
        {
            m_refreshRegistryServiceTimer = new Timer(OnrefreshRegistryServiceTimer);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Create / start WCF service host for local RPC (callbacks from UccApiRpc)
        /// </summary>
        /// <param name="serverConnection"></param>
        internal void CreateWcfServiceHost(UccServerConnection serverConnection, UccTapiLink tapiLink)
        {
            // Stays empty when no TCP endpoint is opened. In that case it is written to the
            // registry as an empty TcpBinding value.
            string tcpBindingUri = string.Empty;

            // startPort is the lower bound of the free-port search; after a failed open it moves
            // to one past the port just tried. portNumber receives the port the search picked and
            // later serves as the base for the TAPI link port search.
            int startPort = 50002;
            int portNumber = 0;
            // retryCount bounds the loop. Attempts 0 to 2 try the named pipe plus TCP, attempt 3
            // tries the named pipe alone, and on the next pass the loop breaks with no host open.
            var retryCount = 0;
            // The same pipe address is used on every attempt; only the TCP port changes between
            // retries.
            var namedPipeBindingUri = new Uri(UccApiUtils.UccApiUtils.GetNetPipeName4CurrentUser());
            m_logger.Info("Create WCF Service host for UCC API with URI " + namedPipeBindingUri.AbsoluteUri);

            // Retrieves a list of port used for TCP communication
            var portExcludedByPolicia = new HashSet<int>();
            // The set is filled once and passed to both port searches below, so neither search
            // picks a port in it.
            UccApiUtils.UccApiUtils.GetExcludedPorts("tcp", portExcludedByPolicia);

            do
            {
                try
                {
                    Uri serviceUriTcp = null;
                    if (retryCount > 3)
                    {
                        m_logger.Error("Exceeded retry count -> do not open any binding -> Outlook Connector and Fax printer will not work.");
                        break;
                    }

                    // Start port for search of free TCP port
                    const int lastPort = 65000;
                    // TCP is also skipped when a previous failure pushed startPort past the range;
                    // for example, a failure on port 65000 gives a startPort of 65001.
                    if (startPort <= lastPort && retryCount < 3)
                    {
                        // Returns the TCP binding URI and puts the chosen port in portNumber. An
                        // empty result means no usable port was found between startPort and 65000.
                        var strTcpBinding = UccApiUtils.UccApiUtils.GetTcpBindingName4CurrentUser(startPort, lastPort, portExcludedByPolicia, out portNumber);
                        if (!string.IsNullOrEmpty(strTcpBinding))
                        {
                            serviceUriTcp = new Uri(strTcpBinding);
                            m_logger.Info("Create WCF Service host for UCC API with TCP URI " + serviceUriTcp.AbsoluteUri);
                        }
                        else
                        {
                            m_logger.Warn("Did not find any free port in given range -> TCP binding will not work.");
                        }
                    }
                    else
                    {
                        m_logger.Warn("Could not open WCF service host with TCP binding -> TCP binding will not work.");
                    }


                    // Passing an object makes the host serve this one UccServerConnection instance
                    // for every call on every endpoint, instead of creating a service instance per
                    // call.
                    m_serviceHost = new ServiceHost(serverConnection, namedPipeBindingUri);

                    // Every contract below shares this one binding and this one pipe address.
                    var netNamedPipeBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);
                    netNamedPipeBinding.Security.Transport.ProtectionLevel = ProtectionLevel.EncryptAndSign; // encrypt the call to the client
                    m_serviceHost.AddServiceEndpoint(typeof(IUccServerConnection), netNamedPipeBinding, namedPipeBindingUri);
                    m_serviceHost.AddServiceEndpoint(typeof(IUccCallRequests), netNamedPipeBinding, namedPipeBindingUri);
                    m_serviceHost.AddServiceEndpoint(typeof(IUccCcbsCallRequests), netNamedPipeBinding, namedPipeBindingUri);
                    m_serviceHost.AddServiceEndpoint(typeof(IUccFaxRequests), netNamedPipeBinding, namedPipeBindingUri);
                    m_serviceHost.AddServiceEndpoint(typeof(IUccTestRequests), netNamedPipeBinding, namedPipeBindingUri);
                    m_serviceHost.AddServiceEndpoint(typeof(IUccRedirectRequests), netNamedPipeBinding, namedPipeBindingUri);
                    m_serviceHost.AddServiceEndpoint(typeof(IUccSoftPhone), netNamedPipeBinding, namedPipeBindingUri);
                    m_serviceHost.AddServiceEndpoint(typeof(IUccFunctionKeyRequests), netNamedPipeBinding, namedPipeBindingUri);
                    m_serviceHost.AddServiceEndpoint(typeof(IUccChatClient), netNamedPipeBinding, namedPipeBindingUri);
                    m_serviceHost.AddServiceEndpoint(typeof(IUccConcerenceCallRequests), netNamedPipeBinding, namedPipeBindingUri);
                    m_serviceHost.AddServiceEndpoint(typeof(IUccCallListRequests), netNamedPipeBinding, namedPipeBindingUri);
                    m_serviceHost.AddServiceEndpoint(typeof(IUccVoicemailListRequests), netNamedPipeBinding, namedPipeBindingUri);
                    m_serviceHost.AddServiceEndpoint(typeof(IUccMonitorListRequests), netNamedPipeBinding, namedPipeBindingUri);
                    m_serviceHost.AddServiceEndpoint(typeof(IUccContactResolver), netNamedPipeBinding, namedPipeBindingUri);
                    m_serviceHost.AddServiceEndpoint(typeof(IUccAddressbookRequests), netNamedPipeBinding, namedPipeBindingUri);
                    m_serviceHost.AddServiceEndpoint(typeof(INeonController), netNamedPipeBinding, namedPipeBindingUri);

                    // The TCP endpoints expose the same contracts as the pipe, so a client can
                    // reach every interface over either transport.
                    if (serviceUriTcp != null)
                    {
                        m_logger.Trace("Create TCP binding");
                        /* NetTcpBinding properties
                         * ---
                         * IdleTimeout: SendTimeout and ReceiveTimeout must be both set and equal or TCP connection will be lost after 2 minutes
                         * InactivityTimeout: Configures the minimum amount of time that a connection to the service needs to be open while being inactive at the protocol level.
                         *                    Not reliable in our case, as we need a timeout of more than 10 Minutes, but value is not allowed to be any higher than 10 minutes.
                         *                    The default value is 10 minutes. 
                         *                    --> https://stackoverflow.com/questions/17545878/ws-httpbinding-timeouts-when-client-inactive
                         * ---
                         * ReliableSession: A reliable transport is required in order to ensure in-order delivery of messages sent on this channel.
                         *                  OrderedAllowDuplicates is also allowed choice.
                         */
                        var netTcpBinding = new NetTcpBinding
                        {
                            Security =
                            {
                                // Set the mode to transport to encrypt the packages exchanged via the service
                                Mode = SecurityMode.Transport,
                                Transport =
                                {
                                    // Windows authentication; This way we can limit the service access to calls from processes that run with the same user account.
                                    ClientCredentialType = TcpClientCredentialType.Windows
                                }
                            },
                            ReceiveTimeout = new TimeSpan(2, 0, 0),
                        };
                        // Mono's NetTcpBinding has no reliable session object.
                        if (netTcpBinding.ReliableSession != null)
                            netTcpBinding.ReliableSession.InactivityTimeout = new TimeSpan(2, 0, 0); // IMPORTANT: prevents disconnects of TCP binding after ~ 10 minutes (see above)
                        m_serviceHost.AddServiceEndpoint(typeof(IUccServerConnection), netTcpBinding, serviceUriTcp);
                        m_serviceHost.AddServiceEndpoint(typeof(IUccCallRequests), netTcpBinding, serviceUriTcp);
                        m_serviceHost.AddServiceEndpoint(typeof(IUccCcbsCallRequests), netTcpBinding, serviceUriTcp);
                        m_serviceHost.AddServiceEndpoint(typeof(IUccFaxRequests), netTcpBinding, serviceUriTcp);
                        m_serviceHost.AddServiceEndpoint(typeof(IUccTestRequests), netTcpBinding, serviceUriTcp);
                        m_serviceHost.AddServiceEndpoint(typeof(IUccRedirectRequests), netTcpBinding, serviceUriTcp);
                        m_serviceHost.AddServiceEndpoint(typeof(IUccSoftPhone), netTcpBinding, serviceUriTcp);
                        m_serviceHost.AddServiceEndpoint(typeof(IUccFunctionKeyRequests), netTcpBinding, serviceUriTcp);
                        m_serviceHost.AddServiceEndpoint(typeof(IUccChatClient), netTcpBinding, serviceUriTcp);
                        m_serviceHost.AddServiceEndpoint(typeof(IUccConcerenceCallRequests), netTcpBinding, serviceUriTcp);
                        m_serviceHost.AddServiceEndpoint(typeof(IUccCallListRequests), netTcpBinding, serviceUriTcp);
                        m_serviceHost.AddServiceEndpoint(typeof(IUccVoicemailListRequests), netTcpBinding, serviceUriTcp);
                        m_serviceHost.AddServiceEndpoint(typeof(IUccMonitorListRequests), netTcpBinding, serviceUriTcp);
                        m_serviceHost.AddServiceEndpoint(typeof(IUccContactResolver), netTcpBinding, serviceUriTcp);
                        m_serviceHost.AddServiceEndpoint(typeof(IUccAddressbookRequests), netTcpBinding, serviceUriTcp);
                        m_serviceHost.AddServiceEndpoint(typeof(INeonController), netTcpBinding, serviceUriTcp);
                    }

                    m_logger.Trace("Get service behavior");
                    // Get the debug behavior from behaviors
                    var serviceDebugBehaviors = m_serviceHost.Description.Behaviors.Find<ServiceDebugBehavior>();
                    // Both branches end with IncludeExceptionDetailInFaults set to true, so
                    // exceptions thrown inside the service reach the caller as detailed faults.
                    if (serviceDebugBehaviors == null)
                    {
                        // If there is not already a Service Debug Behavior
                        // add one programmatically
                        m_logger.Trace("Add debug service behavior");
                        m_serviceHost.Description.Behaviors.Add(new ServiceDebugBehavior() { IncludeExceptionDetailInFaults = true });
                    }
                    else
                    {
                        if (!serviceDebugBehaviors.IncludeExceptionDetailInFaults)
                        {
                            // If there is already an existing Service Debug Behavior 
                            // make sure the IncludeExceptionDetailInFaults property
                            // is set to true
                            serviceDebugBehaviors.IncludeExceptionDetailInFaults = true;
                        }
                    }

                    m_logger.Trace("Open service host");
                    // Open binds the pipe and TCP addresses. If another process took the TCP port
                    // after the search, Open throws AddressAlreadyInUseException, which the first
                    // catch handles.
                    m_serviceHost.Open();

                    m_logger.Info("WCF service host is running");

                    if (serviceUriTcp != null)
                    {
                        tcpBindingUri = serviceUriTcp.AbsoluteUri;
                    }
                    // The binding URIs and the running flag are published only after Open has
                    // succeeded.
                    WriteBindingToRegistry(tcpBindingUri, namedPipeBindingUri.AbsoluteUri, true);
                }
                catch (AddressAlreadyInUseException ex)
                {
                    m_logger.ErrorException("Initialization of WCF service host failed.", ex);
                    if (ex.InnerException != null)
                        m_logger.ErrorException("Inner exception:", ex.InnerException);
                    m_logger.Warn("Chosen TCP {0} port appears to be in use.", portNumber);
                    // The search restarts one above the busy port; for example, a clash on 50002
                    // retries from 50003. portNumber is reset so that it holds a port only after
                    // the next successful search.
                    startPort = portNumber + 1;
                    portNumber = 0;
                    retryCount++;
                    m_logger.Warn("Rescan for unused TCP port. Start port: {0}.", startPort);
                    continue;
                }
                catch (Exception ex)
                {
                    m_logger.Warn($"Initialization of WCF service host failed: {ex.Message}");

                    // Any other failure takes the same retry path as an address clash, which also
                    // uses up one of the limited attempts.
                    startPort = portNumber + 1;
                    portNumber = 0;
                    retryCount++;
                    m_logger.Warn($"Rescan for unused TCP port. Start port: {startPort}.");
                    continue;
                }
                // Reached only after a successful Open. The exception paths continue the loop, and
                // the retry limit ends it with a break.
                break;
            } while (true);

            // indirectly check if TSP is installed. Unfortunately the default ucp installSheld does not support separate command line switches for integrating tapi /ndis and citrix
            if (File.Exists(Path.Combine(UccUtils.ApplicationPath(), "TspRegistryService.exe")) == false)
            {
                // Without the helper executable in the application folder, no TAPI link port is
                // opened and no registration takes place, but the WCF host opened above stays up.
                m_logger.Info("Registry service not installed, product was installed without TSP.");
                return;
            }

            // The TAPI port search starts above the WCF TCP port so the two do not collide. When
            // no TCP endpoint was opened, portNumber is zero and the current startPort is kept.
            if (portNumber != 0)
            {
                startPort = portNumber + 1;
            }

            // Second search: each port that OpenLinkPort rejects moves the start one higher. After
            // the eleventh rejection, retryCount exceeds 10 and the loop stops.
            retryCount = 0;
            do
            {
                // Zero means no free port between startPort and 65000; the loop then ends and the
                // check below returns.
                portNumber = UccApiUtils.UccApiUtils.FindFreeTcpPort(startPort, 65000, portExcludedByPolicia);
                if (portNumber == 0)
                {
                    break;
                }
                if (tapiLink.OpenLinkPort(portNumber))
                {
                    break;
                }

                startPort = portNumber + 1;
                retryCount++;
                if (retryCount > 10)
                {
                    m_logger.Error("Exceeded retry count -> do not open TCP port for listening -> TAPI will not work.");
                    break;
                }
                if (startPort > 65000)
                {
                    m_logger.Error("Exceeded port range -> do not open TCP port for listening -> TAPI will not work.");
                }
            } while (startPort <= 65000);

            // portNumber is zero only when the last search found no free port. In that case no
            // client info is built and the timer stays idle.
            if (portNumber == 0)
                return;

            try
            {
                // The client info must exist before RegisterAtRegistryService runs, because that
                // method logs and sends it.
                m_clientInfo = new UccClientInformation
                {
                    TcpPort = portNumber,
                    WindowsUserName = Environment.UserName
                };
                // isRetry false logs the registration at Info level. Retries from the timer pass
                // true.
                RegisterAtRegistryService(false);
                // Arms the keep-alive: the first tick comes one minute after registration and then
                // one each minute. Each tick either refreshes the registration or re-registers.
                m_refreshRegistryServiceTimer.Change(60 * 1000, 60 * 1000); // every minute
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Registration at registry service failed.", ex);
            }
        }

        /// <summary>
        /// Close WCF service host
        /// </summary>
        internal void CloseWcfServiceHost()
        {
            // The timer is stopped before unregistering so that no new tick is scheduled to
            // register the client again after it is removed; -1 disables both the due time and the
            // period.
            m_refreshRegistryServiceTimer.Change(-1, -1);
            UnRegisterAtRegistryService();

            // Clears both binding URIs and writes UpAndRunning as 0, so anything reading these
            // values sees the host as not running.
            WriteBindingToRegistry(string.Empty, string.Empty, false);

            // Close WCF service host for local RPC
            try
            {
                // Waits at most one second for the host to close. A failure is logged and not
                // rethrown.
                m_serviceHost.Close(new TimeSpan(0, 0, 1));
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Closing WCF service host failed.", ex);
            }
            m_logger.Info("WCF service host is closed");
        }

        /// <summary>
        /// Connects to the registry service and registers m_clientInfo. isRetry only lowers the log
        /// messages from Info to Trace, so the retries from the minute timer do not fill the log.
        /// Errors are logged and not rethrown, and a failed call leaves m_registrarClient for the
        /// timer to handle.
        /// </summary>
        internal void RegisterAtRegistryService(bool isRetry)
        {
            lock (m_registrySrvConnectLock)
            {
                // Waits up to 50 seconds (50000 ms) for the Windows service to reach the Running
                // state.
                if (StartService("CyterenUccApiRegistryService", 50000) == false)
                {
                    m_logger.Warn("Registry service not running. TAPI not supported.");
                    m_registeredAtRegistryService = false;
                }

                try
                {
                    //When running in a 64 bit process, We need to explicitly open
                    //up the 64 bit portion of the registry to read the new TcpBinding value
                    RegistryKey view64 = null;
                    try
                    {
                        // Tries the 64-bit view of HKLM first and falls back to the default view.
                        // Errors while opening are swallowed, and only a null result from both
                        // attempts stops the registration.
                        view64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                    }
                    catch (Exception) { }

                    if (view64 == null)
                    {
                        try
                        {
                            view64 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
                        }
                        catch (Exception) { }
                    }

                    if (view64 == null)
                    {
                        m_logger.Warn("Registry service TCP Binding URI unknown. TAPI not supported.");
                        return;
                    }

                    var keySuccess = view64.OpenSubKey(@"SOFTWARE\CYTEREN\UC_CLIENT");
                    if (keySuccess == null)
                    {
                        m_logger.Warn("Registry service TCP Binding URI unknown. TAPI not supported.");
                        return;
                    }
                    // The service's TCP address is read from HKLM. A missing key or an empty value
                    // ends the attempt with no registration, and the next timer tick tries again.
                    var bindingName = keySuccess.GetValue("RegistryServiceTcpBinding", string.Empty) as string;

                    if (string.IsNullOrEmpty(bindingName))
                    {
                        m_logger.Warn("Registry service TCP Binding URI unknown. TAPI not supported.");
                        return;
                    }

                    // A malformed value makes new Uri throw UriFormatException, which the general
                    // catch logs at Debug level.
                    var serviceUri = new Uri(bindingName);

                    var context = new InstanceContext(this);

                    // Uses transport security with Windows credentials, matching the settings of
                    // the local WCF TCP endpoint.
                    var netTcpBinding = new NetTcpBinding(SecurityMode.Transport);
                    netTcpBinding.Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;

                    var ep = new EndpointAddress(serviceUri);
                    // A fresh proxy is built on each call. On the timer path,
                    // UnRegisterAtRegistryService has already cleared the old one.
                    m_registrarClient = new UccClientRegistrarClient(netTcpBinding, ep);

                    if (isRetry)
                    {
                        m_logger.Trace($"Register at UCC API registry service as user {m_clientInfo.WindowsUserName} with port {m_clientInfo.TcpPort}");
                    }
                    else
                    {
                        m_logger.Info($"Register at UCC API registry service as user {m_clientInfo.WindowsUserName} with port {m_clientInfo.TcpPort}");
                    }

                    // The flag is set only if RegisterClient returns normally; a timeout or fault
                    // goes to the catch blocks instead.
                    m_registrarClient.RegisterClient(m_clientInfo);
                    m_registeredAtRegistryService = true;
                }
                catch (EndpointNotFoundException)
                {
                    // EndpointNotFoundException means nothing is listening at the published
                    // address. The log level again depends on isRetry.
                    if (isRetry)
                        m_logger.Trace("Registry service not responding, TAPI not supported.");
                    else
                        m_logger.Info("Registry service not responding, TAPI not supported.");
                    m_registeredAtRegistryService = false;
                }
                catch (Exception ex)
                {
                    m_logger.DebugException("Registry service not responding.", ex);
                    m_registeredAtRegistryService = false;
                }
            }
        }

        /// <summary>
        /// Sends UnregisterClient only while a registration is known to be active, then closes the
        /// proxy if it is still usable. Returns at once when there is no proxy. The finally block
        /// clears both fields whatever happens, so the next RegisterAtRegistryService starts clean.
        /// </summary>
        internal void UnRegisterAtRegistryService()
        {
            lock (m_registrySrvConnectLock)
            {
                if (m_registrarClient == null)
                {
                    return;
                }
                try
                {
                    if (m_registeredAtRegistryService)
                    {
                        m_logger.Info($"UnRegister from UCC API registry service as user {m_clientInfo.WindowsUserName} with URI {m_clientInfo.TcpPort}");

                        m_registrarClient.UnregisterClient(m_clientInfo);
                    }
                    var objectState = m_registrarClient.State;
                    // A proxy in the Faulted, Closing or Closed state is not closed again; the
                    // finally block simply drops it.
                    if (objectState == CommunicationState.Created ||
                        objectState == CommunicationState.Opening ||
                        objectState == CommunicationState.Opened)
                    {
                        m_registrarClient.Close();
                    }
                }
                catch (EndpointNotFoundException)
                {
                    m_logger.Info("Registry service not running");
                }
                catch (CommunicationObjectFaultedException)
                {
                    m_logger.Info("Registry service not running");
                }
                catch (Exception ex)
                {
                    m_logger.DebugException("Registry service not running.", ex);
                }
                finally
                {
                    m_registrarClient = null;
                    m_registeredAtRegistryService = false;
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread once a minute. With no active registration it rebuilds the
        /// connection from scratch; otherwise it refreshes the existing registration. Any refresh
        /// failure clears the flag, so the following tick re-registers.
        /// </summary>
        private void OnrefreshRegistryServiceTimer(object sender)
        {
            lock (m_registrySrvConnectLock)
            {
                if (m_registrarClient == null || !m_registeredAtRegistryService)
                {
                    // These nested calls take m_registrySrvConnectLock again on the same thread,
                    // so the unregister/register pair runs as one step with respect to
                    // CloseWcfServiceHost.
                    UnRegisterAtRegistryService();
                    RegisterAtRegistryService(true);
                    return;
                }

                try
                {
                    m_registrarClient.RefreshClientRegistration(m_clientInfo);
                    m_registeredAtRegistryService = true;
                }
                catch (EndpointNotFoundException)
                {
                    m_logger.Info("Registry service not running");
                    m_registeredAtRegistryService = false;
                }
                catch (CommunicationObjectFaultedException)
                {
                    m_logger.Info("Lost connection to registry service.");
                    m_registeredAtRegistryService = false;
                }
                catch (Exception ex)
                {
                    m_logger.DebugException("Lost connection to registry service.", ex);
                    m_registeredAtRegistryService = false;
                }
            }
        }

        /// <summary>
        /// Returns true only when the named Windows service is Running within the timeout. A
        /// stopped service is started and a paused one continued, while a pending start or continue
        /// is simply awaited. Any other state, such as StopPending or PausePending, returns false
        /// at once.
        /// </summary>
        private bool StartService(string serviceName, int timeoutMilliseconds)
        {
            try
            {
                var service = new ServiceController(serviceName);
                var timeout = TimeSpan.FromMilliseconds(timeoutMilliseconds);

                // Reading Status for a service name that does not exist throws
                // InvalidOperationException, which the catch below turns into false.
                var serviceStatus = service.Status;
                m_logger.Trace("Status: {0}", serviceStatus);

                switch (serviceStatus)
                {
                    case ServiceControllerStatus.Running:
                        return true;
                    case ServiceControllerStatus.Stopped:
                        m_logger.Info("Start registry service");
                        service.Start();
                        break;
                    case ServiceControllerStatus.Paused:
                        m_logger.Info("Continue registry service");
                        service.Continue();
                        break;
                    case ServiceControllerStatus.StartPending:
                    case ServiceControllerStatus.ContinuePending:
                        m_logger.Info("Start / continue of registry service pending");
                        break;
                    default:
                        return false;
                }

                // Throws System.ServiceProcess.TimeoutException if Running is not reached in time;
                // the catch below turns that into false.
                service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                serviceStatus = service.Status;
                m_logger.Info("Status: {0}", serviceStatus);
                if (serviceStatus == ServiceControllerStatus.Running)
                    return true;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
            return false;
        }

        /// <summary>
        /// Publishes this process's WCF addresses under a key in HKEY_CURRENT_USER: TcpBinding and
        /// NamedPipeBinding as strings, and UpAndRunning as a DWORD of 1 or 0. It is called with
        /// true after the host opens and with empty strings and false on close. Errors are logged
        /// and swallowed.
        /// </summary>
        private static void WriteBindingToRegistry(string tcpBindingUri, string namedPipeBindingUri, bool upAndRunning)
        {
            m_logger.Info($"TCP: {tcpBindingUri}, named pipe: {namedPipeBindingUri}, running: {upAndRunning}");
            try
            {
                // CreateSubKey opens the key for writing if it exists and creates it otherwise.
                var uccKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\CYTEREN\APP");
                if (uccKey == null)
                    return;
                uccKey.SetValue("TcpBinding", tcpBindingUri, RegistryValueKind.String);
                uccKey.SetValue("NamedPipeBinding", namedPipeBindingUri, RegistryValueKind.String);
                uccKey.SetValue("UpAndRunning", upAndRunning ? 1 : 0, RegistryValueKind.DWord);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }
        #endregion
    }
}
