/*
 * Carries one new search-provider status, fixed at construction, to handlers of the contact
 * manager's state-changed event; Provider always reports all providers.
 */
using Microsoft.Office.Uc;
using System.Runtime.InteropServices;

namespace UcClient
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    class UcOfficeSearchProviderStateChangedEventData : SearchProviderStateChangedEventData
    {
        private SearchProviderStatusType m_statusType;

        internal UcOfficeSearchProviderStateChangedEventData(SearchProviderStatusType statusType)
        {
            m_statusType = statusType;
        }

        public SearchProviderStatusType NewStatus => m_statusType;

        public SearchProviders Provider => SearchProviders.SearchProvidersAll;
    }
}
