// Stand-in for Microsoft.Office.Interop.Outlook, the Outlook object model (the host of the
// 009 add-in). The host program builds the stores, folders, items, address lists and explorer
// the add-in reads; the events fire when the host raises them (selection, item add/change/remove).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0, olAppointmentItem = 1, olContactItem = 2 }

    public enum OlBusyStatus { olFree = 0, olTentative = 1, olBusy = 2, olOutOfOffice = 3 }

    public enum OlAddressListType { olExchangeGlobalAddressList = 0, olExchangeContainer = 1, olOutlookAddressList = 2, olOutlookLdapAddressList = 3, olCustomAddressList = 4 }

    public enum OlDefaultFolders { olFolderInbox = 6, olFolderCalendar = 9, olFolderContacts = 10 }

    public delegate void ExplorerEvents_10_SelectionChangeEventHandler();
    public delegate void ItemsEvents_ItemAddEventHandler(object Item);
    public delegate void ItemsEvents_ItemChangeEventHandler(object Item);
    public delegate void ItemsEvents_ItemRemoveEventHandler();

    public class _Application
    {
        public string Version { get; set; } = "16.0.0.0";
        public NameSpace Session { get; } = new NameSpace();
        /// <summary>The explorer window the user works in; set by the host.</summary>
        public Explorer Explorer { get; set; }

        public Explorer ActiveExplorer() => Explorer;

        public NameSpace GetNamespace(string type)
        {
            if (type != "MAPI")
                throw new ArgumentException("Unknown namespace " + type);
            return Session;
        }
    }

    public class NameSpace
    {
        /// <summary>The stores (top-level folders).</summary>
        public Folders Folders { get; } = new Folders(null);
        public AddressLists AddressLists { get; } = new AddressLists();

        private IEnumerable<MAPIFolder> AllFolders => Folders.Cast<MAPIFolder>().SelectMany(f => f.SelfAndSubFolders());

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            var itemType = folderType == OlDefaultFolders.olFolderCalendar ? OlItemType.olAppointmentItem
                : folderType == OlDefaultFolders.olFolderContacts ? OlItemType.olContactItem : OlItemType.olMailItem;
            var store = Folders.GetFirst();
            // Only the first store is searched: the first subfolder whose item type matches is
            // returned, so Inbox and any other type not named here look for a mail folder, and the
            // result is null if there is no store or no match. Outlook instead returns the fixed
            // default folder of the default store.
            return store?.SelfAndSubFolders().FirstOrDefault(f => f != store && f.DefaultItemType == itemType);
        }

        public MAPIFolder GetFolderFromID(string entryIDFolder, object entryIDStore)
        {
            return AllFolders.FirstOrDefault(f => f.EntryID == entryIDFolder && (entryIDStore == null || f.StoreID == (string)entryIDStore))
                ?? throw new ArgumentException("No folder with id " + entryIDFolder);
        }

        public object GetItemFromID(string entryIDItem, object entryIDStore)
        {
            return AllFolders.Where(f => entryIDStore == null || (string)entryIDStore == "" || f.StoreID == (string)entryIDStore)
                .SelectMany(f => f.Items.Cast<OutlookItem>()).FirstOrDefault(i => i.EntryID == entryIDItem)
                ?? throw new ArgumentException("No item with id " + entryIDItem);
        }

        public AddressEntry GetAddressEntryFromID(string id)
        {
            return AddressLists.Cast<AddressList>().SelectMany(l => l.AddressEntries.Cast<AddressEntry>()).FirstOrDefault(e => e.ID == id);
        }
    }

    public class MAPIFolder
    {
        public MAPIFolder(string name, OlItemType defaultItemType)
        {
            Name = name;
            DefaultItemType = defaultItemType;
            Folders = new Folders(this);
        }

        public string Name { get; set; }
        public string EntryID { get; internal set; }
        public string StoreID { get; internal set; }
        public OlItemType DefaultItemType { get; }
        public Folders Folders { get; }
        public Items Items { get; } = new Items();

        internal IEnumerable<MAPIFolder> SelfAndSubFolders()
        {
            return new[] { this }.Concat(Folders.Cast<MAPIFolder>().SelectMany(f => f.SelfAndSubFolders()));
        }
    }

    public class Folder : MAPIFolder
    {
        public Folder(string name, OlItemType defaultItemType) : base(name, defaultItemType) { }
    }

    public class Folders : IEnumerable
    {
        private readonly List<MAPIFolder> m_folders = new List<MAPIFolder>();
        private readonly MAPIFolder m_parent;

        internal Folders(MAPIFolder parent)
        {
            m_parent = parent;
        }

        public int Count => m_folders.Count;

        /// <summary>Adds a folder; a top-level folder is a store and names the store of its subfolders.</summary>
        public Folder Add(string name, OlItemType type = OlItemType.olMailItem)
        {
            var folder = new Folder(name, type);
            // A folder's id follows from its place in the store, so it stays the same from run to run.
            folder.EntryID = new Guid(System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(m_parent?.EntryID + "/" + name))).ToString("N");
            folder.StoreID = m_parent?.StoreID ?? folder.EntryID;
            m_folders.Add(folder);
            return folder;
        }

        public MAPIFolder GetFirst() => m_folders.FirstOrDefault();

        public IEnumerator GetEnumerator() => m_folders.GetEnumerator();
    }

    /// <summary>The items of a folder (or a filtered, sorted copy made by Restrict).</summary>
    public class Items : IEnumerable
    {
        private List<object> m_items = new List<object>();

        public event ItemsEvents_ItemAddEventHandler ItemAdd;
        public event ItemsEvents_ItemChangeEventHandler ItemChange;
        public event ItemsEvents_ItemRemoveEventHandler ItemRemove;

        /// <summary>
        /// The stub only stores this flag: Restrict and Sort never expand recurring appointments
        /// into occurrences, as Outlook does when it is true.
        /// </summary>
        public bool IncludeRecurrences { get; set; }
        public int Count => m_items.Count;

        /// <summary>
        /// Unlike Outlook's Items.Add, which creates a new item of a given type, the stub takes an
        /// object the host has already built and stores it as is.
        /// </summary>
        public object Add(object item)
        {
            m_items.Add(item);
            ItemAdd?.Invoke(item);
            return item;
        }

        /// <summary>Removes the item at the 1-based index, as Outlook counts.</summary>
        public void Remove(int index)
        {
            m_items.RemoveAt(index - 1);
            ItemRemove?.Invoke();
        }

        /// <summary>Raised by the host after it changed an item's properties.</summary>
        public void RaiseItemChange(object item) => ItemChange?.Invoke(item);

        /// <summary>
        /// Filters with a Jet-style filter: conditions "[Property] op value" joined by AND, values
        /// quoted dates/strings or True/False/numbers.
        /// </summary>
        public Items Restrict(string filter)
        {
            var conditions = Regex.Split(filter, @"\s+AND\s+", RegexOptions.IgnoreCase)
                .Select(c => Regex.Match(c.Trim(), @"^\[(\w+)\]\s*(>=|<=|<>|=|>|<)\s*'?(.*?)'?$")).ToList();
            return new Items { m_items = m_items.Where(item => conditions.All(c => Matches(item, c))).ToList() };
        }

        private static bool Matches(object item, Match condition)
        {
            var property = item.GetType().GetProperty(condition.Groups[1].Value);
            // A condition that names a property the item lacks, or that does not parse and so has
            // an empty name, drops every item here, where Outlook rejects an invalid filter with
            // an error.
            if (property == null)
                return false;
            var value = property.GetValue(item);
            var text = condition.Groups[3].Value;
            int compared;
            if (value is DateTime date)
                compared = date.CompareTo(DateTime.Parse(text, CultureInfo.CurrentCulture));
            else if (value is bool flag)
                compared = flag.CompareTo(bool.Parse(text));
            else if (value is Enum || value is int)
                compared = Convert.ToInt32(value).CompareTo(int.Parse(text));
            else
                compared = string.Compare(value as string, text, StringComparison.OrdinalIgnoreCase);
            switch (condition.Groups[2].Value)
            {
                case ">=": return compared >= 0;
                case "<=": return compared <= 0;
                case ">": return compared > 0;
                case "<": return compared < 0;
                case "<>": return compared != 0;
                default: return compared == 0;
            }
        }

        public void Sort(string property, object descending = null)
        {
            var info = property.Trim('[', ']');
            m_items = m_items.OrderBy(i => i.GetType().GetProperty(info)?.GetValue(i)).ToList();
            if (descending is bool b && b)
                m_items.Reverse();
        }

        public IEnumerator GetEnumerator() => m_items.ToList().GetEnumerator();
    }

    public abstract class OutlookItem
    {
        public string EntryID { get; } = Guid.NewGuid().ToString("N");
        public string Subject { get; set; }
        public string Body { get; set; }
        /// <summary>How often the item was opened in its own window.</summary>
        public int DisplayCount { get; private set; }

        /// <summary>Opens the item in its own window; the stand-in host only counts it.</summary>
        public void Display(object Modal = null) => DisplayCount++;
    }

    public class AppointmentItem : OutlookItem
    {
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public DateTime StartUTC => Start.ToUniversalTime();
        public DateTime EndUTC => End.ToUniversalTime();
        public bool AllDayEvent { get; set; }
        public OlBusyStatus BusyStatus { get; set; } = OlBusyStatus.olBusy;
    }

    public class MailItem : OutlookItem
    {
        public string SenderName { get; set; }
        public string SenderEmailAddress { get; set; }
    }

    public class ContactItem : OutlookItem
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string CompanyName { get; set; }
        public string Email1Address { get; set; }
        public string AssistantTelephoneNumber { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessFaxNumber { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeFaxNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string OtherFaxNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerNumber { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public string TTYTDDTelephoneNumber { get; set; }
    }

    public class Explorer
    {
        public event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;

        public MAPIFolder CurrentFolder { get; set; }
        public Selection Selection { get; } = new Selection();

        public void AddToSelection(object item)
        {
            Selection.Items.Add(item);
            SelectionChange?.Invoke();
        }

        public void ClearSelection()
        {
            Selection.Items.Clear();
            SelectionChange?.Invoke();
        }
    }

    public class Selection : IEnumerable
    {
        internal readonly List<object> Items = new List<object>();
        public int Count => Items.Count;
        public IEnumerator GetEnumerator() => Items.ToList().GetEnumerator();
    }

    public class Inspector
    {
        public Inspector(object currentItem)
        {
            CurrentItem = currentItem;
        }

        public object CurrentItem { get; }
    }

    public class AddressLists : IEnumerable
    {
        private readonly List<AddressList> m_lists = new List<AddressList>();
        public int Count => m_lists.Count;

        public AddressList Add(string name, OlAddressListType type)
        {
            var list = new AddressList { Name = name, AddressListType = type };
            m_lists.Add(list);
            return list;
        }

        public IEnumerator GetEnumerator() => m_lists.GetEnumerator();
    }

    public class AddressList
    {
        public string ID { get; } = Guid.NewGuid().ToString("N");
        public string Name { get; set; }
        public OlAddressListType AddressListType { get; set; }
        public AddressEntries AddressEntries { get; } = new AddressEntries();
    }

    public class AddressEntries : IEnumerable
    {
        private readonly List<AddressEntry> m_entries = new List<AddressEntry>();
        public int Count => m_entries.Count;

        public AddressEntry Add(string name, ContactItem contact = null)
        {
            var entry = new AddressEntry(contact) { Name = name };
            m_entries.Add(entry);
            return entry;
        }

        public IEnumerator GetEnumerator() => m_entries.GetEnumerator();
    }

    public class AddressEntry
    {
        private readonly ContactItem m_contact;

        internal AddressEntry(ContactItem contact)
        {
            m_contact = contact;
        }

        public string ID { get; } = Guid.NewGuid().ToString("N");
        public string Name { get; set; }
        public string Address { get; set; }
        /// <summary>How often the entry's details dialog was opened.</summary>
        public int DetailsCount { get; private set; }

        public ContactItem GetContact() => m_contact;

        /// <summary>Opens the details dialog; the stand-in host only counts it.</summary>
        public void Details(object HWnd = null) => DetailsCount++;
    }
}
