/*
 * WCF contract for browsing and managing the fax list. GetFaxList takes endDate as its first
 * parameter and startDate as its second, so callers passing arguments by position must not swap
 * them. It also filters by folder and group and sorts by one property. startOffset and
 * requestCount select a window of the results. Entries are addressed by entryId strings; delete
 * and move each come in a single-ID form and a list form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;

namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccFaxListRequests", SessionMode = SessionMode.Required)]
    public interface IUccFaxListRequests
    {
        [OperationContract]
        List<UccFaxListEntry> GetFaxList(DateTime endDate, DateTime startDate, UccFaxFolder folder,
            String groupRestriction,
            UccFaxListEntryProperties orderBy, UccOrderDirection orderDirection, int startOffset, int requestCount);

        [OperationContract]
        void DeleteFaxListEntry(String entryId);

        [OperationContract]
        void DeleteFaxListEntries(List<String> entryIds);

        [OperationContract]
        void MoveFaxListEntries(List<String> entryIds, UccFaxFolder folder);

        [OperationContract]
        void MoveFaxListEntry(String entryId, UccFaxFolder folder);

        /// <summary>
        /// Returns a location string for the entry, whereas GetFaxFile returns the content itself.
        /// </summary>
        [OperationContract]
        String GetFaxFileUrl(String entryId);

        /// <summary>
        /// The return type is a Stream, so the file itself goes back as a stream rather than as
        /// a URL.
        /// </summary>
        [OperationContract]
        Stream GetFaxFile(String voicemailId);
    }
}
