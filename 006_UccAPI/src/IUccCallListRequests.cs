/*
 * Session-bound WCF contract for the call history: a filtered, sorted and paged query, deleting
 * one or many entries, calling back from an entry on a chosen phone, and an asynchronous protocol
 * request.
 */
using UccAPI;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml.Serialization;

namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccCallListRequests", SessionMode = SessionMode.Required)]
    public interface IUccCallListRequests
    {
        /// <summary>
        /// startOffset and requestCount page through the result. Note that endDate comes before
        /// startDate in the parameter order, so positional callers must not swap them.
        /// </summary>
        [OperationContract]
        List<UccCallListEntry> GetCallList(
            DateTime endDate,
            DateTime startDate,
            UccCdrCallDirection direction,
            UccCdrCallResult callResult,
            string groupId,
            UccCallListEntryProperties orderBy,
            UccOrderDirection orderDirection,
            int startOffset,
            int requestCount);

        [OperationContract]
        void DeleteCallListEntry(
            string entryId);

        [OperationContract]
        void DeleteCallListEntries(
            List<string> entryIds);

        [OperationContract]
        string PlaceCallbackCallWithPhone(
            string callListEntryId,
            string phoneId,
            string callId);

        [OperationContract]
        void RequestCallProtocolAsync(
            int maxCount,
            bool showGroupCalls,
            bool suppressDuplicates,
            string requestId,
            bool isManualRequest);
    }
}
