/*
 * WCF contract for voicemail lists, files and mailboxes. GetVoicemailList filters by date range,
 * mailbox and folder, takes endDate before startDate, and selects a window of results with
 * startOffset and requestCount. Entries are deleted or moved by entryId, either one at a time or
 * as a list. Calls can target a whole mailbox or a single voicemail, each in a form that takes an
 * originating number and a form that takes a phone ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;

namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccVoicemailListRequests", SessionMode = SessionMode.Required)]
    public interface IUccVoicemailListRequests
    {
        [OperationContract]
        List<UccVoicemailListEntry> GetVoicemailList(DateTime endDate, DateTime startDate, String mailboxFilter,
            UccVoicemailFolder folder, UccVoicemailListEntryProperties orderBy, UccOrderDirection orderDirection,
            int startOffset, int requestCount);

        [OperationContract]
        void DeleteVoicemailListEntry(String entryId);

        [OperationContract]
        void DeleteVoicemailListEntries(List<String> entryIds);

        [OperationContract]
        void MoveVoicemailListEntries(List<String> entryIds, UccVoicemailFolder folder);

        [OperationContract]
        void MoveVoicemailListEntry(String entryId, UccVoicemailFolder folder);

        /// <summary>
        /// Returns a location string, whereas GetVoicemailFile returns the content itself.
        /// </summary>
        [OperationContract]
        String GetVoicemailFileUrl(String entryId);

        [OperationContract]
        Stream GetVoicemailFile(String voicemailId);

        [OperationContract]
        void CallMailboxWithNumber(String mailboxId, String originatingNumber);

        [OperationContract]
        void CallMailboxWithPhone(String mailboxId, String phoneId);

        [OperationContract]
        void CallVoicemailWithNumber(String voicemailId, String originatingNumber);

        [OperationContract]
        void CallVoicemailWithPhone(String voicemailId, String phoneId);

        [OperationContract]
        List<UccMailbox> GetMailboxes();
    }
}
