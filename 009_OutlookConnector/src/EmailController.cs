using System.Linq;
using Microsoft.Office.Interop.Outlook;
using NLog;

namespace OutlookConnector
{
    /// <summary>
    /// Follows the explorer selection in mail folders and hands on the first selected mail.
    /// </summary>
    public class EmailController
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private Explorer m_explorer;
        private bool m_observing;

        /// <summary>Raised with the selected mail, or null outside mail folders and on errors.</summary>
        public event System.Action<Email> EmailsSelected;

        /// <summary>Returns false when there is no explorer to observe.</summary>
        public bool StartObserving()
        {
            if (m_observing)
                return true;
            m_explorer = AddinModule.CurrentInstance?.OutlookApp?.ActiveExplorer();
            if (m_explorer == null)
                return false;
            m_explorer.SelectionChange += EmailController_SelectionChange;
            m_observing = true;
            return true;
        }

        public void StopObserving()
        {
            if (!m_observing)
                return;
            m_explorer.SelectionChange -= EmailController_SelectionChange;
            m_explorer = null;
            m_observing = false;
        }

        private void EmailController_SelectionChange()
        {
            Email email = null;
            try
            {
                if (m_explorer.CurrentFolder.DefaultItemType == OlItemType.olMailItem)
                {
                    var mailItem = m_explorer.Selection.OfType<MailItem>().FirstOrDefault();
                    if (mailItem != null)
                        email = Email.FromMailItem(mailItem);
                }
            }
            catch (System.Exception ex)
            {
                logger.ErrorException("", ex);
            }

            EmailsSelected?.Invoke(email);
        }
    }
}
