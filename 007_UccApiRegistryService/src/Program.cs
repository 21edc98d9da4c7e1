/*
 * Runs the registry as a Windows service: configures NLog logging, builds one RegistryService and
 * hands it to the service control manager, logging a fatal error instead of throwing if
 * construction or the run fails.
 */
using System;
using System.ServiceProcess;
using NLog;
using UccNlog;


namespace UccApiRegistryService
{
    static class Program
    {
        static void Main()
        {
            NLogConfigurator.Configure("UccApiRegistryService", false, 5);

            ServiceBase[] servicesToRun = null;

            var m_logger = LogManager.GetCurrentClassLogger();
            m_logger.Info("Create RegistryService object v6.8.0.108");
            try
            {
                servicesToRun = new ServiceBase[] { new RegistryService() };
            }
            catch (Exception e)
            {
                m_logger.FatalException("Could not create service object", e);
            }

            m_logger.Trace("Run service");
            try
            {
                // Blocks while the service runs, so the trace after it is written at process
                // shutdown.
                ServiceBase.Run(servicesToRun);
            }
            catch (Exception e)
            {
                m_logger.FatalException("Could not run service object", e);
            }
            m_logger.Trace("Terminate");
        }
    }
}
