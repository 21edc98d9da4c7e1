/*
 * Holds the folder and address list ids chosen in the settings and finds them again in a given
 * Outlook session. Both lookups run lazily as the caller enumerates them.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using NLog;

namespace OutlookConnector
{
    /// <summary>
    /// The contact folders and address lists to read, as chosen in the settings, found again in
    /// the Outlook session by their ids. Entries that no longer exist are skipped.
    /// </summary>
    public class MapiFolderCache
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private List<OutlookFolder> m_folders = new List<OutlookFolder>();
        private List<OutlookAddressList> m_addressLists = new List<OutlookAddressList>();

        /// <summary>
        /// The lists are copied, so later changes to the caller's lists have no effect here. Null
        /// gives an empty list.
        /// </summary>
        public void Initialize(List<OutlookFolder> searchFolders, List<OutlookAddressList> searchAddressLists)
        {
            m_folders = new List<OutlookFolder>(searchFolders ?? new List<OutlookFolder>());
            m_addressLists = new List<OutlookAddressList>(searchAddressLists ?? new List<OutlookAddressList>());
        }

        /// <summary>
        /// Folders are looked up one at a time as the caller enumerates. A folder that cannot be
        /// opened is logged and skipped.
        /// </summary>
        internal IEnumerable<MAPIFolder> GetFolders(NameSpace session)
        {
            foreach (var folder in m_folders)
            {
                MAPIFolder mapiFolder = null;
                try
                {
                    mapiFolder = session.GetFolderFromID(folder.EntryId, folder.StoreId);
                }
                catch (System.Exception ex)
                {
                    logger.Warn("Folder {0} not found: {1}", folder.Name, ex.Message);
                }
                // The yield sits outside the try because C# does not allow yield return inside a
                // try block that has a catch clause.
                if (mapiFolder != null)
                    yield return mapiFolder;
            }
        }

        internal IEnumerable<AddressList> GetAddressLists(NameSpace session)
        {
            // Lists are matched by ID and come back in the session's order. Chosen ids missing
            // from the session simply yield nothing.
            var ids = new HashSet<string>(m_addressLists.Select(list => list.Id));
            return session.AddressLists.Cast<AddressList>().Where(list => ids.Contains(list.ID));
        }
    }
}
