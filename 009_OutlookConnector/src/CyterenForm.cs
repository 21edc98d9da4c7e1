using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Threading;
using NLog;
using OutlookConnector.ViewModels;

namespace OutlookConnector
{
    /// <summary>
    /// The explorer side panel: it builds the panel's view model (search, selected contact or
    /// mail numbers, calls, call history) on the add-in's call controller and phone number cache,
    /// and shows it in the WPF MainControl.
    /// </summary>
    public class CyterenForm : AddinExpress.OL.ADXOlForm
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly MainControlViewModel m_viewModel;

        public CyterenForm()
        {
            Text = "CYTEREN";
            m_viewModel = new MainControlViewModel(OutlookConnector.AddinModule.m_phoneNumberCache, OutlookConnector.AddinModule.m_callController,
                new ContactController(), new EmailController(), Dispatcher.CurrentDispatcher);
            OutlookConnector.AddinModule.CurrentInstance.MainControlViewModel = m_viewModel;
            m_viewModel.InitCallbacks();
            try
            {
                HostMainControl();
            }
            catch (Exception ex)
            {
                // WPF is not there (as under Mono): the panel stays empty, the view model works.
                logger.ErrorException("Cannot show the panel's WPF view", ex);
            }
            FormClosed += (sender, e) => m_viewModel.Cleanup();
        }

        private void HostMainControl()
        {
            var host = new ElementHost { Dock = DockStyle.Fill, Child = new MainControl { DataContext = m_viewModel } };
            Controls.Add(host);
            m_viewModel.ApplyDpiScaleFactor(DeviceDpi / 96f);
        }
    }
}
