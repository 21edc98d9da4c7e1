/*
 * Supplies the default search sources: the session's default contacts folder and every Exchange
 * global address list. With no Outlook application both lists are empty.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace OutlookConnector
{
    /// <summary>
    /// The folders and address lists searched until the user chooses others: the default
    /// contacts folder and the global address lists.
    /// </summary>
    public class FolderManager
    {
        private readonly _Application m_outlookApp;

        public FolderManager(_Application outlookApp)
        {
            m_outlookApp = outlookApp;
        }

        /// <summary>
        /// Returns at most one folder, marked as a contact folder. If the application is null the
        /// result is empty.
        /// </summary>
        public List<OutlookFolder> GetDefaultContactFolders()
        {
            var folder = m_outlookApp?.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
            var folders = new List<OutlookFolder>();
            if (folder != null)
                folders.Add(new OutlookFolder(folder.StoreID, folder.EntryID, folder.Name, true));
            return folders;
        }

        /// <summary>
        /// Address lists of any other type, such as other contact lists, are left out.
        /// </summary>
        public List<OutlookAddressList> GetDefaultAddressLists()
        {
            if (m_outlookApp == null)
                return new List<OutlookAddressList>();
            return m_outlookApp.Session.AddressLists.Cast<AddressList>()
                .Where(list => list.AddressListType == OlAddressListType.olExchangeGlobalAddressList)
                .Select(list => new OutlookAddressList(list.ID, list.Name)).ToList();
        }
    }
}
