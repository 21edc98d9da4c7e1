using Microsoft.Office.Interop.Outlook;

namespace OutlookConnector
{
    /// <summary>
    /// Follows the selection of the active explorer for the contact and mail controllers.
    /// </summary>
    public abstract class ExplorerSelectionObserver
    {
        private bool m_observing;

        protected Explorer m_explorer;

        /// <summary>Returns false when there is no explorer to observe.</summary>
        public bool StartObserving()
        {
            if (m_observing)
                return true;
            m_explorer = AddinModule.CurrentInstance?.OutlookApp?.ActiveExplorer();
            if (m_explorer == null)
                return false;
            m_explorer.SelectionChange += OnSelectionChange;
            m_observing = true;
            return true;
        }

        public void StopObserving()
        {
            if (!m_observing)
                return;
            m_explorer.SelectionChange -= OnSelectionChange;
            m_explorer = null;
            m_observing = false;
        }

        protected abstract void OnSelectionChange();
    }
}
