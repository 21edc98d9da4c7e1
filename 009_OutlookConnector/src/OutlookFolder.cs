namespace OutlookConnector
{
    /// <summary>
    /// A folder chosen in the settings, found again by its store and entry id.
    /// </summary>
    public class OutlookFolder
    {
        public string StoreId { get; set; }
        public string EntryId { get; set; }
        public string Name { get; set; }
        public bool IsContactFolder { get; set; }

        public OutlookFolder()
        {
        }

        public OutlookFolder(string storeId, string entryId, string name, bool isContactFolder)
        {
            StoreId = storeId;
            EntryId = entryId;
            Name = name;
            IsContactFolder = isContactFolder;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
