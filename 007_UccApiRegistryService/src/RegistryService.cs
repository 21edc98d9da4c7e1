/*
 * Windows service that wires the client registrar to the TAPI TCP listener and the WCF host. The
 * constructor creates the listener from the registrar, and the listener hands itself to the
 * registrar for change events. OnStart returns at once and does the slow work on a task: it loads
 * cached registrations, then builds and opens the host. OnStop closes the host and saves the
 * cache, and each step is guarded so one failure does not skip the other.
 */
using System;
using System.ServiceProcess;
using System.Threading.Tasks;
using NLog;


namespace UccApiRegistryService
{
    public partial class RegistryService : ServiceBase
    {
        private readonly WcfServiceHost m_wcfServiceHost = new WcfServiceHost();
        private readonly UccClientRegistrar m_winClientRegistrar = new UccClientRegistrar();
        private readonly UccRegistryServiceListener m_registryServiceListenerForTapi;

        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        public RegistryService()
        {
            m_logger.Trace("");
            m_registryServiceListenerForTapi = new UccRegistryServiceListener(m_winClientRegistrar);
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            m_logger.Fatal("OnStart()");

            // Running off the start thread keeps the service control manager from waiting on port
            // probing; a failure is only logged and leaves the service running without endpoints.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    m_logger.Info("Async initialization");

                    m_winClientRegistrar.LoadCachedRegistrations();

                    m_wcfServiceHost.CreateWcfServiceHost(m_winClientRegistrar, m_registryServiceListenerForTapi);

                    m_logger.Info("Async initialization done");
                }
                catch (Exception e)
                {
                    m_logger.ErrorException("Could not create WCF service host", e);
                }
            });

            m_logger.Info("OnStart done");
        }

        protected override void OnStop()
        {
            m_logger.Fatal("OnStop()");

            try
            {
                m_wcfServiceHost.CloseWcfServiceHost();
            }
            catch (Exception e)
            {
                m_logger.ErrorException("Could not close WCF service host", e);
            }

            try
            {
                // Save errors are swallowed so the stop always completes.
                m_winClientRegistrar.SaveCachedRegistrations();
            }
            catch (Exception)
            {
            }

            m_logger.Info("OnStop done");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();

            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ServiceName = "CyterenUccApiRegistryService";
        }
    }
}
