/*
 * Edits the add-in's settings in a dialog that shares one Settings object and one PhoneNumberCache
 * with its caller. The constructor copies setting values into the controls; Load then fills the
 * contact folder tree, the phone number field lists and the address list box, with folders and
 * address lists queued onto the UI thread after Load returns. The folder tree loads lazily: a
 * folder with subfolders gets an untagged "..." child, and expanding such a node fetches its real
 * children and removes that child. The OK click writes everything back, stores the settings and
 * rebuilds the phone number cache only when a change that affects contacts was detected, including
 * an earlier Clear Cache click.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using NLog;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace OutlookConnector
{
    public partial class FormSettings : Form
    {
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Keys are StoreId and EntryId concatenated, the same format AddFolders builds from a
        /// MAPIFolder to decide which contact folder nodes start checked.
        /// </summary>
        private readonly HashSet<string> m_configuredFolders = new HashSet<string>();
        /// <summary>
        /// IDs of the configured address lists, used by AddAddressLists to set each entry's initial
        /// check state.
        /// </summary>
        private readonly HashSet<string> m_configuredAddressLists = new HashSet<string>();
        /// <summary>
        /// Maps the text shown in the field list boxes back to the underlying field name; keys get
        /// a "_n" suffix when two fields translate to the same text, so each key stays unique.
        /// </summary>
        private readonly Dictionary<string, string> m_localizedSearchFieldNames2FieldNames = new Dictionary<string, string>();
        private readonly PhoneNumberCache m_phoneNumberCache;
        private readonly Settings m_settings;

        /// <summary>
        /// Set by the Clear Cache button; the OK click then forces a cache rebuild unless the sync
        /// interval is 0.
        /// </summary>
        private bool m_contactCacheHasBeenReset;

        /// <summary>
        /// The corrections to MaxCallLogEntries and SyncInterval below are made on the shared
        /// settings object itself, not only in the controls, so they apply even if the dialog is
        /// cancelled.
        /// </summary>
        public FormSettings(Settings settings, PhoneNumberCache phoneNumberCache)
        {
            m_settings = settings;
            m_phoneNumberCache = phoneNumberCache;

            InitializeComponent();

            treeViewFolders.CheckBoxes = true;
            // Owner drawing is what raises DrawNode for every node, which the handler uses to call
            // HideCheckBox on top-level nodes before default drawing.
            treeViewFolders.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            treeViewFolders.DrawNode += treeViewFolders_DrawNode;
            
            // Caps the call list size at 75, e.g. 100 becomes 75 while 30 stays 30; the OK click
            // applies the same cap.
            m_settings.MaxCallLogEntries = Math.Min(m_settings.MaxCallLogEntries, 75);
            checkBoxPopUpExternalCalls.Checked = m_settings.IsCallPopupEnabledForExternalIncomingCalls;
            checkBoxPopUpInternalCalls.Checked = m_settings.IsCallPopupEnabledForInternalIncomingCalls;
            textBoxCountOfCallerListEntries.Text = m_settings.MaxCallLogEntries.ToString();
            checkBoxShowGroupCalls.Checked = m_settings.ShowGroupCallsInProtocol;
            checkBoxParseEMailsInPreview.Checked = m_settings.ParseEMailsForPhoneNumbersInPreview;
            checkBoxParseContactsInPreview.Checked = m_settings.ParseContactsForPhoneNumbersInPreview;
            checkBoxParseEMailsInInspector.Checked = m_settings.ParseEMailsForPhoneNumbersInInspector;
            checkBoxParseContactsInInspector.Checked = m_settings.ParseContactsForPhoneNumbersInInspector;
            // Valid values 0 to 3 match the four combo box entries; anything else, e.g. 5 or -1,
            // is replaced by index 1 before it is used as SelectedIndex.
            if (m_settings.SyncInterval < 0 || m_settings.SyncInterval > 3)
            {
                m_settings.SyncInterval = 1;
            }
            comboBoxSyncTime.SelectedIndex = m_settings.SyncInterval;

            foreach (OutlookFolder folder in m_settings.SearchFolders)
            {
                // E.g. StoreId "S1" and EntryId "E9" give the key "S1E9".
                m_configuredFolders.Add(folder.StoreId + folder.EntryId);
            }
            foreach (OutlookAddressList addressList in m_settings.SearchAddressLists)
            {
                m_configuredAddressLists.Add(addressList.Id);
            }
        }

        private void treeViewFolders_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // Level 0 nodes are the ones added from the namespace's top-level Folders collection.
            if (e.Node.Level == 0) // root folder
            {
                e.Node.HideCheckBox();
            }
            // Lets the control draw the node itself after the checkbox state was adjusted.
            e.DrawDefault = true;
        }

        private void FormSettings_Load(object sender, EventArgs e)
        {
            // Without an Outlook application the dialog shows only the values set in the
            // constructor.
            if (AddinModule.CurrentInstance.OutlookApp == null)
            {
                return;
            }

            try
            {
                var oMapiNameSpace = AddinModule.CurrentInstance.OutlookApp.GetNamespace("MAPI");
                if (oMapiNameSpace == null)
                {
                    return;
                }

                // Add folders async
                AddFoldersAsync(oMapiNameSpace.Folders, treeViewFolders.Nodes);

                var searchFieldNames = ContactController.GetAllPhoneNumberFields();
                foreach (var searchFieldName in searchFieldNames)
                {
                    // E.g. if two fields both translate to "Mobile", the second becomes "Mobile_1"
                    // and a third "Mobile_2"; each retry rebuilds from the base translation with
                    // the next counter.
                    var localizedSearchFieldName = ContactController.TranslatePhoneNumberField(searchFieldName);
                    var count = 0;
                    while (m_localizedSearchFieldNames2FieldNames.ContainsKey(localizedSearchFieldName))
                    {
                        localizedSearchFieldName = string.Format("{0}_{1}",
                            ContactController.TranslatePhoneNumberField(searchFieldName), ++count);
                    }

                    m_localizedSearchFieldNames2FieldNames[localizedSearchFieldName] = searchFieldName;

                    // A field goes to the chosen list only if its untranslated name is in
                    // SearchFields; every other field is listed as available.
                    if (m_settings.SearchFields.Contains(searchFieldName))
                    {
                        listBoxChosenFields.Items.Add(localizedSearchFieldName);
                    }
                    else
                    {
                        listBoxAvailableFields.Items.Add(localizedSearchFieldName);
                    }
                }

                var availableAddressLists = AddinModule.CurrentInstance.OutlookApp.Session.AddressLists;

                // Add address lists async
                AddAddressListsAsync(availableAddressLists);
            }
            catch (Exception ex)
            {
                // Any failure here is logged, leaving the dialog with whatever was filled so far.
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// The task only calls Invoke, so AddAddressLists itself runs on the UI thread once it is
        /// free, i.e. after the current Load handler returns; exceptions from it are logged inside
        /// the task rather than reaching Load.
        /// </summary>
        private void AddAddressListsAsync(Outlook.AddressLists availableAddressLists)
        {
            try
            {
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        Invoke(new Action(() => { AddAddressLists(availableAddressLists); }));
                    }
                    catch (Exception ex)
                    {
                        m_logger.ErrorException("AddAddressListsAsync", ex);
                    }
                });
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        private void AddAddressLists(Outlook.AddressLists availableAddressLists)
        {
            try
            {
                foreach (Outlook.AddressList addressList in availableAddressLists)
                {
                    // Lists whose name is exactly this string are left out of the box.
                    if (addressList.Name.Equals("Offline Global Address List"))
                    {
                        continue;
                    }

                    // Inside the switch, break only leaves the switch and keeps the list; continue
                    // in the default case skips to the next address list, so only these four types
                    // are shown.
                    switch (addressList.AddressListType)
                    {
                        case Outlook.OlAddressListType.olExchangeGlobalAddressList:
                            break;
                        case Outlook.OlAddressListType.olOutlookAddressList:
                            break;
                        case Outlook.OlAddressListType.olOutlookLdapAddressList:
                            break;
                        case Outlook.OlAddressListType.olCustomAddressList:
                            break;
                        default:
                            continue;
                    }

                    var outlookAddressList = new OutlookAddressList
                    {
                        Name = addressList.Name,
                        Id = addressList.ID
                    };

                    // The item is an OutlookAddressList object, which the OK click casts back from
                    // CheckedItems; it starts checked when its ID was configured.
                    checkedListBoxAddressLists.Items.Add(outlookAddressList,
                        m_configuredAddressLists.Contains(addressList.ID));
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Same pattern as AddAddressListsAsync: the task hands AddFolders to the UI thread through
        /// Invoke, so node creation happens on the thread that owns the tree.
        /// </summary>
        private void AddFoldersAsync(Outlook.Folders folders, TreeNodeCollection nodes)
        {
            try
            {
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        Invoke(new Action(() => { AddFolders(folders, nodes); }));
                    }
                    catch (Exception ex)
                    {
                        m_logger.ErrorException("AddFoldersAsync", ex);
                    }
                });
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Adds a node for each folder that is a contact folder or has subfolders, with the
        /// MAPIFolder as Tag, then removes the untagged placeholder if one was present. On the
        /// first call the root collection is empty, so no placeholder is found or removed.
        /// </summary>
        private void AddFolders(Outlook.Folders folders, TreeNodeCollection nodes)
        {
            if (nodes == null)
                return;

            try
            {
                TreeNode loadingNode = null;
                // A first node without a Tag can only be the "..." placeholder, since every real
                // folder node gets its folder as Tag.
                if (nodes.Count != 0 && (nodes[0].Tag == null && nodes[0].Tag == null))
                {
                    loadingNode = nodes[0];
                }

                if (folders != null)
                {
                    foreach (Outlook.MAPIFolder folder in folders)
                    {
                        var isContactFolder = folder.DefaultItemType == Outlook.OlItemType.olContactItem;

                        var hasSubFolders = false;
                        // A folder counts as having subfolders only if GetFirst returns an entry.
                        if (folder.Folders != null &&
                            folder.Folders.GetFirst() != null)
                        {
                            hasSubFolders = true;
                        }

                        // Folders that are neither contact folders nor parents of folders get no
                        // node at all.
                        if (!isContactFolder && !hasSubFolders) continue;

                        var folderName = folder.Name;
                        try
                        {
                            treeViewFolders.BeginUpdate();

                            var node = nodes.Add(folderName);
                            node.Tag = folder;

                            if (isContactFolder)
                            {
                                // Uses the same StoreID plus EntryID key format the constructor
                                // put into m_configuredFolders.
                                node.Checked = m_configuredFolders.Contains(folder.StoreID + folder.EntryID);
                            }

                            if (!isContactFolder)
                            {
                                // Non-contact folders stay in the tree only as a way to reach the
                                // contact folders below them, so their checkbox is hidden.
                                node.HideCheckBox();
                            }

                            if (hasSubFolders)
                            {
                                // The untagged placeholder makes the node expandable and is what
                                // treeViewFolders_BeforeExpand looks for before loading the real
                                // children.
                                node.Nodes.Add("...");
                            }
                        }
                        catch (Exception)
                        {
                        }
                        finally
                        {
                            treeViewFolders.EndUpdate();
                        }
                    }
                }

                if (loadingNode == null) return;

                try
                {
                    treeViewFolders.BeginUpdate();
                    nodes.Remove(loadingNode);
                }
                catch (Exception)
                {
                }
                finally
                {
                    treeViewFolders.EndUpdate();
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Walks the whole loaded tree recursively and sorts every node with a MAPIFolder Tag into
        /// checked or unchecked; untagged placeholders are skipped, so folders never expanded are
        /// in neither list. Unchecked non-contact folders also land in the unchecked list.
        /// </summary>
        private void GetChosenFolders(TreeNodeCollection nodes, List<OutlookFolder> checkedContactFolders,
            List<OutlookFolder> uncheckedContactFolders)
        {
            if (checkedContactFolders == null)
                return;

            if (nodes == null)
                return;

            if (nodes.Count == 0)
                return;

            foreach (TreeNode node in nodes)
            {
                var folder = node.Tag as Outlook.MAPIFolder;
                if (folder != null)
                {
                    if (node.Checked)
                    {
                        checkedContactFolders.Add(new OutlookFolder(folder.StoreID, folder.EntryID, folder.Name, true));
                    }
                    else
                    {
                        uncheckedContactFolders.Add(new OutlookFolder(folder.StoreID, folder.EntryID, folder.Name, true));
                    }
                }
                GetChosenFolders(node.Nodes, checkedContactFolders, uncheckedContactFolders);
            }
        }

        private void treeViewFolders_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            TreeNode currentNode = e.Node;
            if (currentNode.Tag == null)
                return;

            // Loading happens only when the sole child is the untagged placeholder; after loading,
            // children carry folders as Tags, so expanding the node again does not reload it.
            if (currentNode.Nodes.Count != 1)
                return;

            if (currentNode.Nodes[0].Tag != null)
                return;

            var folder = currentNode.Tag as Outlook.MAPIFolder;
            if (folder == null)
                return;

            AddFoldersAsync(folder.Folders, currentNode.Nodes);
        }

        private static bool AreListsEqual<T>(List<T> list1, List<T> list2)
        {
            // Checks equal counts and that list1 has no element missing from list2; order is
            // ignored, e.g. [A, B] and [B, A] count as equal.
            return list1.Count == list2.Count && !list1.Except(list2).Any();
        }

        /// <summary>
        /// Each step below sets needsContactsUpdate when its part of the settings changed in a way
        /// that affects contact data; only then is the phone number cache rebuilt at the end.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            var needsContactsUpdate = false;

            var checkedContactFolders = new List<OutlookFolder>();
            var uncheckedContactFolders = new List<OutlookFolder>();
            GetChosenFolders(treeViewFolders.Nodes, checkedContactFolders, uncheckedContactFolders);

            // A checked folder is added only if no configured folder has the same EntryId and
            // StoreId.
            foreach (var currentFolder in checkedContactFolders)
            {
                var found = false;
                foreach (var folder in m_settings.SearchFolders)
                {
                    if (currentFolder.EntryId == folder.EntryId && currentFolder.StoreId == folder.StoreId)
                    {
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    m_settings.SearchFolders.Add(currentFolder);
                    needsContactsUpdate = true;
                }
            }

            // Removes the first configured folder matching each unchecked one; the break ends the
            // inner enumeration right after Remove changes the collection.
            foreach (var currentFolder in uncheckedContactFolders)
            {
                foreach (var folder in m_settings.SearchFolders)
                {
                    if (currentFolder.EntryId == folder.EntryId && currentFolder.StoreId == folder.StoreId)
                    {
                        m_settings.SearchFolders.Remove(folder);
                        needsContactsUpdate = true;
                        break;
                    }
                }
            }

            // The address lists are replaced wholesale, and the ID sets before and after are
            // compared regardless of order to detect a change.
            var oldSearchAddressListIds = new HashSet<string>();
            var newSearchAddressListIds = new HashSet<string>();
            foreach (var currentAddressLists in m_settings.SearchAddressLists)
            {
                oldSearchAddressListIds.Add(currentAddressLists.Id);
            }
            m_settings.SearchAddressLists.Clear();
            foreach (var currentAddressList in checkedListBoxAddressLists.CheckedItems)
            {
                m_settings.SearchAddressLists.Add((OutlookAddressList) currentAddressList);
                newSearchAddressListIds.Add(((OutlookAddressList) currentAddressList).Id);
            }
            if (!oldSearchAddressListIds.SetEquals(newSearchAddressListIds))
            {
                needsContactsUpdate = true;
            }

            m_settings.IsCallPopupEnabledForExternalIncomingCalls = checkBoxPopUpExternalCalls.Checked;
            m_settings.IsCallPopupEnabledForInternalIncomingCalls = checkBoxPopUpInternalCalls.Checked;
            m_settings.ParseEMailsForPhoneNumbersInPreview = checkBoxParseEMailsInPreview.Checked;
            m_settings.ParseContactsForPhoneNumbersInPreview = checkBoxParseContactsInPreview.Checked;
            m_settings.ParseEMailsForPhoneNumbersInInspector = checkBoxParseEMailsInInspector.Checked;
            m_settings.ParseContactsForPhoneNumbersInInspector = checkBoxParseContactsInInspector.Checked;
            int countOfCallerListEntries;
            // Text that is not an integer, e.g. "abc", falls back to 20; the result is then capped
            // at 75, so "200" becomes 75.
            if (!int.TryParse(textBoxCountOfCallerListEntries.Text, out countOfCallerListEntries))
            {
                countOfCallerListEntries = 20;
            }

            m_settings.MaxCallLogEntries = Math.Min(countOfCallerListEntries, 75);
            m_settings.ShowGroupCallsInProtocol = checkBoxShowGroupCalls.Checked;
            // Only moving away from interval 0 forces a rebuild, e.g. 0 to 2 does while 2 to 0
            // does not.
            if (m_settings.SyncInterval == 0 && m_settings.SyncInterval != comboBoxSyncTime.SelectedIndex)
            {
                needsContactsUpdate = true;
            }
            m_settings.SyncInterval = comboBoxSyncTime.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected; that case falls back to index 1.
            if (m_settings.SyncInterval < 0)
            {
                m_settings.SyncInterval = 1;
            }

            // Translates the displayed names back through the dictionary, keeping the order of the
            // chosen list box; names without an entry are dropped.
            var searchFields = new List<string>();
            foreach (var currentField in listBoxChosenFields.Items)
            {
                var localizedFieldName = currentField.ToString();
                string currentSearchField;
                if (m_localizedSearchFieldNames2FieldNames.TryGetValue(localizedFieldName, out currentSearchField))
                {
                    searchFields.Add(currentSearchField);
                }
            }

            if (!AreListsEqual(m_settings.SearchFields, searchFields))
            {
                m_settings.SearchFields = searchFields;
                needsContactsUpdate = true;
            }

            // Settings are stored before the rebuild, so they are saved even when no rebuild
            // follows.
            AddinModule.CurrentInstance.StoreSettings();

            // A Clear Cache click earlier in this dialog forces the rebuild here, except when the
            // sync interval is 0.
            if (m_contactCacheHasBeenReset && m_settings.SyncInterval != 0)
            {
                needsContactsUpdate = true;
            }
            
            if (!needsContactsUpdate) return;

            // The folder cache is built from the just-saved search folders and address lists, and
            // the phone number cache is rebuilt from it.
            var folderCache = new MapiFolderCache();
            folderCache.Initialize(m_settings.SearchFolders, m_settings.SearchAddressLists);
            m_logger.Info("Update phone number cache");
            m_phoneNumberCache.InitializePhoneNumberCache(folderCache, false, false);
        }

        /// <summary>
        /// The cache is emptied at once; refilling waits for the OK click, so after Cancel it stays
        /// empty.
        /// </summary>
        private void buttonClearCache_Click(object sender, EventArgs e)
        {
            m_logger.Info("Reset phone number cache");
            m_phoneNumberCache.ResetPhoneNumberCache();
            m_contactCacheHasBeenReset = true;
        }

        #region "Handle chosen and valid search fields"

        private void buttonMoveRight_Click(object sender, EventArgs e)
        {
            MoveItem(true);
        }

        private void buttonMoveLeft_Click(object sender, EventArgs e)
        {
            MoveItem(false);
        }

        private void listBoxAvailableFields_DoubleClick(object sender, EventArgs e)
        {
            MoveItem(true);
        }

        private void listBoxChosenFields_DoubleClick(object sender, EventArgs e)
        {
            MoveItem(false);
        }

        /// <summary>
        /// Moves the selected entry's text from one list box to the other, doing nothing when
        /// nothing is selected. The entry is appended at the end, so the chosen list's order, and
        /// with it SearchFields, follows the order in which fields were moved.
        /// </summary>
        private void MoveItem(bool leftToRight)
        {
            var sourceListBox = leftToRight ? listBoxAvailableFields : listBoxChosenFields;
            var destListBox = leftToRight ? listBoxChosenFields : listBoxAvailableFields;

            if (sourceListBox.SelectedItem == null) return;

            string item = sourceListBox.SelectedItem.ToString();
            sourceListBox.Items.Remove(item);
            destListBox.Items.Add(item);
        }
        #endregion
    }
}
