/*
 * Builds and opens the WCF host for the client registrar, opens the TAPI listener port, and stores
 * the TCP address and listener port in the registry. Each attempt creates a fresh host with a
 * named-pipe endpoint, a named-pipe metadata endpoint and, when a port is free, a loopback net.tcp
 * endpoint. That endpoint uses the first free port from 50000 to 65000 outside the excluded set. A
 * failed attempt resumes the scan one port higher and counts a retry. The listener then takes the
 * next free port above the WCF one.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Security;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using NLog;
using Microsoft.Win32;
using UccApiUtils;


namespace UccApiRegistryService
{
    class WcfServiceHost
    {
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        private ServiceHost m_serviceHost;
        /// <summary>
        /// Creation runs on a background task while closing comes from the service stop, so the
        /// host methods share this lock.
        /// </summary>
        private readonly object m_lock = new object();

        public WcfServiceHost()
        {
        }

        public void CreateWcfServiceHost(UccClientRegistrar winClientRegistrar, UccRegistryServiceListener registryServiceListenerForTapi)
        {
            // Stays empty when no TCP endpoint is added, and is written to the registry that way.
            var bindingUri = string.Empty;

            var tapiTcpStartPort = 50000;
            var tapiTcpPortForListener = 0;
            int tapiTcpPortRetryCount = 0;
            var excludedPorts = new HashSet<int>();

            UccApiUtils.UccApiUtils.GetExcludedPorts("tcp", excludedPorts);

            while (true)
            {
                Uri baseAddress = new Uri("net.pipe://localhost/cyteren/UccApiRegistryService");
                string metaDataAddress = baseAddress + "/mex";

                m_logger.Trace("Service URI: " + baseAddress);
                m_logger.Trace("Meta data URI: " + metaDataAddress);
                m_logger.Trace("Create service host");

                try
                {
                    lock (m_lock)
                    {
                        Uri tcpAddress = null;

                        // Checked in this order: more than 10 failures stops with no host; exactly
                        // 10 only logs a warning and carries on; otherwise a start port beyond
                        // 65000 stops. The else-if chain skips the range check when the count is
                        // 10.
                        if (tapiTcpPortRetryCount > 10)
                        {
                            m_logger.Error("Exceeded retry count -> do not open any binding -> TAPI will not work.");
                            break;
                        }
                        else if (tapiTcpPortRetryCount == 10)
                        {
                            m_logger.Warn("Exceeded retry count -> do not open TCP binding -> TAPI will not work.");
                        }
                        else if (tapiTcpStartPort > 65000)
                        {
                            m_logger.Warn("Exceeded port range -> do not open TCP binding -> TAPI will not work.");
                            break;
                        }

                        // A result of 0 is treated as no free port in the range, and the host is
                        // then built with the pipe endpoint only.
                        tapiTcpPortForListener = UccApiUtils.UccApiUtils.FindFreeTcpPort(tapiTcpStartPort, 65000, excludedPorts);

                        if (tapiTcpPortForListener != 0)
                        {
                            tcpAddress = new Uri(string.Format("net.tcp://{1}:{0}/cyteren/UccApiRegistryService", tapiTcpPortForListener, IPAddress.Loopback).ToLower());

                            m_logger.Info("Create WCF Service host for UCC API with URI {0}", tcpAddress.AbsoluteUri);
                        }
                        else
                        {
                            m_logger.Warn("Exceeded port range -> do not open TCP binding -> TAPI will not work.");
                        }

                        // Passing the registrar instance makes every endpoint dispatch to that one
                        // object; each attempt builds a new host.
                        m_serviceHost = new ServiceHost(winClientRegistrar, baseAddress);

                        m_logger.Trace("Create named binding");
                        NetNamedPipeBinding windowsBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);
                        windowsBinding.Security.Transport.ProtectionLevel = ProtectionLevel.EncryptAndSign;

                        m_logger.Trace("Add service endpoints");
                        m_serviceHost.AddServiceEndpoint(typeof(IUccClientRegistrar), windowsBinding, baseAddress);

                        if (tcpAddress != null)
                        {
                            // Windows credentials authenticate TCP callers, and the receive
                            // timeout is two hours instead of WCF's ten-minute default, so idle
                            // sessions survive.
                            NetTcpBinding tcpBinding = new NetTcpBinding
                            {
                                Security =
                                {
                                    Mode = SecurityMode.Transport,
                                    Transport = {ClientCredentialType = TcpClientCredentialType.Windows}
                                },
                                ReceiveTimeout = new TimeSpan(2, 0, 0)
                            };
                            // Mono's NetTcpBinding has no reliable session object.
                            if (tcpBinding.ReliableSession != null)
                                tcpBinding.ReliableSession.InactivityTimeout = new TimeSpan(2, 0, 0);

                            m_serviceHost.AddServiceEndpoint(typeof(IUccClientRegistrar), tcpBinding, tcpAddress);
                        }

                        m_logger.Trace("Enable metadata publishing");
                        ServiceMetadataBehavior smd = new ServiceMetadataBehavior();
                        try
                        {
                            SetPolicyVersion15(smd);
                        }
                        catch (MissingMethodException)
                        {
                            // Mono's MetadataExporter.PolicyVersion has no setter.
                        }

                        m_serviceHost.Description.Behaviors.Add(smd);

                        m_logger.Trace("Add service endpoint");
                        m_serviceHost.AddServiceEndpoint("IMetadataExchange", MetadataExchangeBindings.CreateMexNamedPipeBinding(), metaDataAddress);

                        m_logger.Trace("Open service");
                        // If the TCP port was taken after the scan, Open throws
                        // AddressAlreadyInUseException and the catch below retries from the next
                        // port.
                        m_serviceHost.Open();

                        // The listener search starts one above the WCF port with a fresh count:
                        // WCF on 50000 means 50001 is tried first. With no TCP endpoint the port
                        // is 0, so the search starts at 1.
                        tapiTcpStartPort = tapiTcpPortForListener + 1;
                        tapiTcpPortRetryCount = 0;

                        while (true)
                        {
                            tapiTcpPortForListener = UccApiUtils.UccApiUtils.FindFreeTcpPort(tapiTcpStartPort, 65000, excludedPorts);
                            if (tapiTcpPortForListener == 0)
                                break;

                            // A false result counts as a failure and the scan moves past that
                            // port.
                            if (registryServiceListenerForTapi.OpenLinkPort(tapiTcpPortForListener))
                                break;

                            tapiTcpStartPort = tapiTcpPortForListener + 1;
                            tapiTcpPortRetryCount++;

                            // Gives up after 11 refused ports or once the next start exceeds
                            // 65000. tapiTcpPortForListener then still holds the last refused
                            // port, and that value is written.
                            if (tapiTcpPortRetryCount > 10)
                            {
                                m_logger.Error("Exceeded retry count -> do not open TCP port for listening -> TAPI will not work.");
                                break;
                            }

                            if (tapiTcpStartPort > 65000)
                            {
                                m_logger.Error("Exceeded port range -> do not open TCP port for listening -> TAPI will not work.");
                                break;
                            }
                        }

                        if (tcpAddress != null) bindingUri = tcpAddress.AbsoluteUri;

                        // Written even without TCP, so earlier values in the key are overwritten.
                        WriteTcpBindingToRegistry(bindingUri, tapiTcpPortForListener);
                        break;
                    }
                }
                catch (AddressAlreadyInUseException e)
                {
                    m_logger.ErrorException("Creating / open WCF service host failed.", e);
                    if (e.InnerException != null)
                    {
                        m_logger.ErrorException("Inner exception:", e.InnerException);
                    }

                    m_logger.Warn("Chosen TCP {0} port appears to be in use.", tapiTcpPortForListener);
                    tapiTcpStartPort = tapiTcpPortForListener + 1;
                    tapiTcpPortForListener = 0;
                    tapiTcpPortRetryCount++;
                    m_logger.Warn("Rescan for unused TCP port. Start port: {0}.", tapiTcpStartPort);
                }
                catch (Exception e)
                {
                    m_logger.ErrorException("Creating / open WCF service host failed.", e);

                    tapiTcpStartPort = tapiTcpPortForListener + 1;
                    tapiTcpPortForListener = 0;
                    tapiTcpPortRetryCount++;
                }
            }
        }

        /// <summary>
        /// Kept separate and non-inlined so that a runtime lacking the PolicyVersion setter raises
        /// MissingMethodException at this call, inside the caller's try, where it is caught.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void SetPolicyVersion15(ServiceMetadataBehavior smd)
        {
            smd.MetadataExporter.PolicyVersion = PolicyVersion.Policy15;
        }

        /// <summary>
        /// Prefers the 64-bit view of HKLM and falls back to the default view if that open throws;
        /// if both fail, nothing is written.
        /// </summary>
        private static void WriteTcpBindingToRegistry(string bindingUri, int tcpPortForTapiListener)
        {
            m_logger.Trace("URI: {0}", bindingUri);

            try
            {
                RegistryKey baseKey = null;

                try
                {
                    baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                }
                catch (Exception)
                {
                }

                if (baseKey == null)
                {
                    try
                    {
                        baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
                    }
                    catch (Exception)
                    {
                    }
                }

                if (baseKey == null)
                    return;

                // The key must already exist and be writable by the service's account; it is never
                // created here.
                var regKey = baseKey.OpenSubKey(@"SOFTWARE\CYTEREN\UC_CLIENT", true);
                if (regKey == null)
                {
                    m_logger.Warn(@"Cannot open SOFTWARE\CYTEREN\UC_CLIENT with write access.");
                    return;
                }

                regKey.SetValue("RegistryServiceTcpBinding", bindingUri, RegistryValueKind.String);
                // The port is stored as a DWORD; any error is logged rather than thrown, so
                // startup goes on.
                regKey.SetValue("RegistryServiceTcpPort", tcpPortForTapiListener, RegistryValueKind.DWord);
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
        }

        public void CloseWcfServiceHost()
        {
            m_logger.Trace("");

            try
            {
                lock (m_lock)
                {
                    m_serviceHost.Close();
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("Could not close WCF service host.", e);
            }
        }

        /// <summary>
        /// Opens the current host again under the lock; a closed WCF host cannot be reopened, so
        /// after CloseWcfServiceHost this only logs an error.
        /// </summary>
        public void OpenWcfServiceHost()
        {
            m_logger.Trace("");

            try
            {
                lock (m_lock)
                {
                    m_serviceHost.Open();
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("Could not open WCF service host.", e);
            }
        }
    }
}
