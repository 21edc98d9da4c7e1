using System.Linq;
using Microsoft.Office.Interop.Outlook;
using NLog;

namespace OutlookConnector
{
    /// <summary>
    /// Follows the explorer selection in mail folders and hands on the first selected mail.
    /// </summary>
    public class EmailController : ExplorerSelectionObserver
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>Raised with the selected mail, or null outside mail folders and on errors.</summary>
        public event System.Action<Email> EmailsSelected;

        protected override void OnSelectionChange()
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
