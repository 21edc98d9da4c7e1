/*
 * WCF contract for listing, deleting and fetching monitor list entries. GetMonitorList takes
 * endDate before startDate and selects a window of results with startOffset and requestCount.
 * GetMonitorFileUrl returns a location string, while GetMonitorFile returns the content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;

namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccMonitorListRequests", SessionMode = SessionMode.Required)]
    public interface IUccMonitorListRequests
    {
        [OperationContract]
        List<UccMonitorListEntry> GetMonitorList(DateTime endDate, DateTime startDate,
            UccMonitorListEntryProperties orderBy, UccOrderDirection orderDirection, int startOffset, int requestCount);

        [OperationContract]
        void DeleteMonitorListEntry(String entryId);

        [OperationContract]
        void DeleteMonitorListEntries(List<String> entryIds);

        [OperationContract]
        String GetMonitorFileUrl(String entryId);

        /// <summary>
        /// The file itself is returned as a Stream rather than as a URL.
        /// </summary>
        [OperationContract]
        Stream GetMonitorFile(String voicemailId);
    }
}
