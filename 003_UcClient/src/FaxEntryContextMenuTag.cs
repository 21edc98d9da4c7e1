/*
 * Holds one fax folder reference, set at construction and replaceable afterwards.
 */
namespace UcClient
{
    class FaxEntryContextMenuTag
    {
        internal FaxEntryContextMenuTag(UccAPI.UccFaxFolder folder)
        {
            FaxFolder = folder;
        }

        public UccAPI.UccFaxFolder FaxFolder { get; set; }
    }
}
