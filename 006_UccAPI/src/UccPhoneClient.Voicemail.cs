/*
 * Voicemail and message-waiting part of the phone client, converting between UCI request objects
 * (Java-style lists and enums) and the Ucc types. Operations that change server state, such as
 * deleting, moving or calling a voicemail or mailbox, are queued with EnqueueSequentialAction and
 * run later in matching Do methods. After a successful delete or move, those methods post a
 * UccVoicemailListChangedEvent to ServerConnection.EventQueue. Reads of the list, a file URL or a
 * file run at once on the caller's thread. Server callbacks turn new, deleted and moved entries
 * and message-waiting indications into events on the same queue. Every method that uses
 * m_voicemailListRequests returns early when it is null, and the request methods log and swallow
 * exceptions.
 */
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.java.v30.values;
using NLog;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Xml;
using System.Xml.Serialization;

namespace UccAPI
{
    public partial class UccPhoneClient : UccSequentialActionProcessor, UciCallEvents, UciVoicemailListEvents, UciConferenceCallEvents, UciCallListEvents, UciCdrDataEvents, UciGroupEvents, UciFaxListEvents, UciFaxEvents, UciPhoneEvents, UciCcbsCallEvents, UciMonitorListEvents
    {
        #region RedialListStore

        /// <summary>
        /// XML shape for storing a redial list with XmlSerializer. Because of XmlElement, the list
        /// has no wrapping element and is written as repeated RedialListEntries elements, each
        /// holding its data in PhoneNumber and Name attributes.
        /// </summary>
        public class RedialListStore
        {
            [XmlElement]
            public List<RedialListStoreEntry> RedialListEntries { get; set; }
        }

        public class RedialListStoreEntry
        {
            public RedialListStoreEntry(UccRedialInfo redialInfo)
            {
                // Only the number and name are copied from the redial info; nothing else it holds
                // is stored.
                this.PhoneNumber = redialInfo.PhoneNumber;
                this.Name = redialInfo.Name;
            }

            /// <summary>
            /// XmlSerializer needs a public parameterless constructor to create entries while
            /// reading.
            /// </summary>
            public RedialListStoreEntry()
            {
            }

            [XmlAttribute("PhoneNumber")]
            public string PhoneNumber { get; set; }

            [XmlAttribute("Name")]
            public string Name { get; set; }
        }

        #endregion

        public delegate void OnNotificationSoundPlayed();

        /// <summary>
        /// Runs synchronously on the caller's thread, unlike the queued operations below. On an
        /// exception it still returns whatever entries were converted before the failure.
        /// </summary>
        internal List<UccVoicemailListEntry> GetVoicemailList(DateTime endDate, DateTime startDate,
            string mailboxFilter, UccVoicemailFolder folder, UccVoicemailListEntryProperties orderBy,
            UccOrderDirection orderDirection, int startOffset, int requestCount)
        {
            List<UccVoicemailListEntry> result = new List<UccVoicemailListEntry>();

            try
            {
                // When requests are unavailable, the empty list is returned without logging
                // anything.
                if (m_voicemailListRequests != null)
                {
                    // Both dates go through the same conversion and are passed to the server in
                    // the end-then-start order of this method's parameters.
                    java.util.Date uciEndDate = UccUtils.ConvertUciTimestampWithAdjustment(endDate);
                    java.util.Date uciStartDate = UccUtils.ConvertUciTimestampWithAdjustment(startDate);

                    VoicemailListEntryFolder _uciFolder;
                    switch (folder)
                    {
                        case UccVoicemailFolder.VoicemailInbox: _uciFolder = VoicemailListEntryFolder.INBOX; break;
                        case UccVoicemailFolder.VoicemailOld: _uciFolder = VoicemailListEntryFolder.Old; break;
                        case UccVoicemailFolder.VoicemailPrivate: _uciFolder = VoicemailListEntryFolder.Private; break;
                        // A folder value with no case of its own falls back to INBOX.
                        default: _uciFolder = VoicemailListEntryFolder.INBOX; break;
                    }

                    VoicemailListEntryProperties _uciOrderBy;
                    switch (orderBy)
                    {
                        case UccVoicemailListEntryProperties.CallDescription: _uciOrderBy = VoicemailListEntryProperties.callDescription; break;
                        case UccVoicemailListEntryProperties.CalledNumber: _uciOrderBy = VoicemailListEntryProperties.calledNumber; break;
                        case UccVoicemailListEntryProperties.CallerNumber: _uciOrderBy = VoicemailListEntryProperties.callerNumber; break;
                        case UccVoicemailListEntryProperties.Duration: _uciOrderBy = VoicemailListEntryProperties.duration; break;
                        case UccVoicemailListEntryProperties.GroupId: _uciOrderBy = VoicemailListEntryProperties.groupId; break;
                        case UccVoicemailListEntryProperties.MailboxId: _uciOrderBy = VoicemailListEntryProperties.mailboxId; break;
                        case UccVoicemailListEntryProperties.MailboxName: _uciOrderBy = VoicemailListEntryProperties.mailboxName; break;
                        case UccVoicemailListEntryProperties.VoicemailFolder: _uciOrderBy = VoicemailListEntryProperties.folder; break;
                        case UccVoicemailListEntryProperties.VoicemailId: _uciOrderBy = VoicemailListEntryProperties.id; break;
                        // Every property value without its own case sorts by start time.
                        default: _uciOrderBy = VoicemailListEntryProperties.startTime; break;
                    }

                    OrderDirection _uciOrderDirection;
                    switch (orderDirection)
                    {
                        case UccOrderDirection.OrderAscending: _uciOrderDirection = OrderDirection.ASCENDING; break;
                        // Any value other than OrderAscending sorts descending.
                        default: _uciOrderDirection = OrderDirection.DESCENDING; break;
                    }

                    // startOffset and requestCount are passed through unchanged, with no range
                    // check here.
                    VoicemailList uciResult = m_voicemailListRequests.getVoicemailList(uciEndDate, uciStartDate, mailboxFilter,
                        _uciFolder, _uciOrderBy, _uciOrderDirection, startOffset, requestCount);
                    if (uciResult != null)
                    {
                        java.util.List uciList = uciResult.getEntries();
                        if (uciList != null)
                        {
                            for (int i = 0; i < uciList.size(); i++)
                            {
                                VoicemailListEntry uciVoicemailListEntry = (VoicemailListEntry)uciList.get(i);
                                // Null list items are skipped, so the result can hold fewer
                                // entries than the server list reports.
                                if (uciVoicemailListEntry != null)
                                {
                                    // Built with the shared group-name dictionary and phone-number
                                    // converter, the same inputs the new-entry and moved-entry
                                    // callbacks use.
                                    UccVoicemailListEntry ccVoicemailListEntry = new UccVoicemailListEntry(uciVoicemailListEntry,
                                        this.m_groupNameDictionary, this.PhoneNumberConverter);
                                    result.Add(ccVoicemailListEntry);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                this.m_logger.ErrorException("GetVoicemailList", e);
            }

            return result;
        }


        internal void DeleteVoicemailListEntry(string voicemailId)
        {
            // Only queues the work and returns. Validation happens when the action runs, so an
            // empty id is dropped without any feedback to the caller.
            EnqueueSequentialAction(() =>
            {
                this.DoDeleteVoicemailListEntry(voicemailId);
            }, "DeleteVoicemailListEntry");
        }

        private void DoDeleteVoicemailListEntry(string voicemailId)
        {
            if (string.IsNullOrEmpty(voicemailId) == true)
            {
                return;
            }

            // Copied to a local so the null check and the server call use the same object even if
            // the field is replaced between them.
            UciVoicemailListRequests uciVoicemailListRequests = this.m_voicemailListRequests;
            if (uciVoicemailListRequests == null)
            {
                return;
            }

            try
            {
                uciVoicemailListRequests.deleteVoicemailListEntry(voicemailId);
                // The change event is posted only after the server call returned without throwing.
                this.ServerConnection.EventQueue.Enqueue(new UccVoicemailListChangedEvent());
            }
            catch (Exception e)
            {
                this.m_logger.ErrorException("DeleteVoicemail", e);
            }
        }

        internal void DeleteVoicemailEntries(List<string> voicemailIds)
        {
            // The lambda captures the list reference, so changes the caller makes to the list
            // before the action runs are seen when it runs.
            EnqueueSequentialAction(() =>
            {
                this.DoDeleteVoicemailEntries(voicemailIds);
            }, "DeleteVoicemailEntries");
        }

        private void DoDeleteVoicemailEntries(List<string> voicemailIds)
        {
            if (voicemailIds == null)
            {
                return;
            }

            UciVoicemailListRequests uciVoicemailListRequests = this.m_voicemailListRequests;
            if (uciVoicemailListRequests == null)
            {
                return;
            }

            // Null and empty ids are filtered out: for ["a", "", null] only "a" is sent.
            java.util.List uciVoicemailIds = new java.util.LinkedList();

            foreach (string voicemailId in voicemailIds)
            {
                if (string.IsNullOrEmpty(voicemailId) == false)
                {
                    uciVoicemailIds.add(voicemailId);
                }
            }

            // If no id is left after filtering, neither the server request nor the change event
            // happens.
            if (uciVoicemailIds.size() == 0)
            {
                return;
            }

            try
            {
                uciVoicemailListRequests.deleteVoicemailListEntries(uciVoicemailIds);
                this.ServerConnection.EventQueue.Enqueue(new UccVoicemailListChangedEvent());
            }
            catch (Exception e)
            {
                this.m_logger.ErrorException("DeleteVoicemail", e);
            }
        }

        internal void MoveVoicemailListEntry(string voicemailId, UccVoicemailFolder voicemailFolder)
        {
            EnqueueSequentialAction(() =>
            {
                this.DoMoveVoicemailListEntry(voicemailId, voicemailFolder);
            }, "MoveVoicemailListEntry");
        }

        private void DoMoveVoicemailListEntry(string voicemailId, UccVoicemailFolder voicemailFolder)
        {
            if (string.IsNullOrEmpty(voicemailId) == true)
            {
                return;
            }

            UciVoicemailListRequests uciVoicemailListRequests = this.m_voicemailListRequests;
            if (uciVoicemailListRequests == null)
            {
                return;
            }

            // Starts as INBOX, so a folder value not matched below moves the entry to the inbox.
            VoicemailListEntryFolder uciVoicemailListEntryFolder = VoicemailListEntryFolder.INBOX;
            switch (voicemailFolder)
            {
                case UccVoicemailFolder.VoicemailInbox: uciVoicemailListEntryFolder = VoicemailListEntryFolder.INBOX; break;
                case UccVoicemailFolder.VoicemailPrivate: uciVoicemailListEntryFolder = VoicemailListEntryFolder.Private; break;
                case UccVoicemailFolder.VoicemailOld: uciVoicemailListEntryFolder = VoicemailListEntryFolder.Old; break;
            }

            try
            {
                uciVoicemailListRequests.moveVoicemailListEntry(voicemailId, uciVoicemailListEntryFolder);
                this.ServerConnection.EventQueue.Enqueue(new UccVoicemailListChangedEvent());
            }
            catch (Exception e)
            {
                this.m_logger.ErrorException("MoveVoicemail", e);
            }
        }

        internal void MoveVoicemailListEntries(List<string> voicemailIds, UccVoicemailFolder voicemailFolder)
        {
            EnqueueSequentialAction(() =>
            {
                this.DoMoveVoicemailListEntries(voicemailIds, voicemailFolder);
            }, "MoveVoicemailListEntries");
        }

        private void DoMoveVoicemailListEntries(List<string> voicemailIds, UccVoicemailFolder voicemailFolder)
        {
            if (voicemailIds == null)
            {
                return;
            }

            UciVoicemailListRequests uciVoicemailListRequests = this.m_voicemailListRequests;
            if (uciVoicemailListRequests == null)
            {
                return;
            }

            java.util.List uciVoicemailIds = new java.util.LinkedList();

            foreach (string voicemailId in voicemailIds)
            {
                if (string.IsNullOrEmpty(voicemailId) == false)
                {
                    uciVoicemailIds.add(voicemailId);
                }
            }
            if (uciVoicemailIds.size() == 0)
            {
                return;
            }

            // Same mapping as the single-entry move, with INBOX for any value not matched.
            VoicemailListEntryFolder uciVoicemailListEntryFolder = VoicemailListEntryFolder.INBOX;
            switch (voicemailFolder)
            {
                case UccVoicemailFolder.VoicemailInbox: uciVoicemailListEntryFolder = VoicemailListEntryFolder.INBOX; break;
                case UccVoicemailFolder.VoicemailPrivate: uciVoicemailListEntryFolder = VoicemailListEntryFolder.Private; break;
                case UccVoicemailFolder.VoicemailOld: uciVoicemailListEntryFolder = VoicemailListEntryFolder.Old; break;
            }

            try
            {
                uciVoicemailListRequests.moveVoicemailListEntries(uciVoicemailIds, uciVoicemailListEntryFolder);
                this.ServerConnection.EventQueue.Enqueue(new UccVoicemailListChangedEvent());
            }
            catch (Exception e)
            {
                this.m_logger.ErrorException("MoveVoicemails", e);
            }
        }

        internal void CallVoicemailWithPhone(string voicemailId, string phoneId)
        {
            EnqueueSequentialAction(() =>
            {
                this.DoCallVoicemailWithPhone(voicemailId, phoneId);
            }, "CallVoicemailWithPhone");
        }

        private void DoCallVoicemailWithPhone(string voicemailId, string phoneId)
        {
            // Only the voicemail id is checked; phoneId is passed to the server as given, even
            // when it is null or empty.
            if (string.IsNullOrEmpty(voicemailId) == true)
            {
                return;
            }

            UciVoicemailListRequests uciVoicemailListRequests = this.m_voicemailListRequests;
            if (uciVoicemailListRequests == null)
            {
                return;
            }

            try
            {
                // Called before the voicemail call is requested. If it throws, the catch below
                // logs the exception and the voicemail call is skipped.
                HoldOrDisconnectPrimaryCall(string.Empty);
                uciVoicemailListRequests.callVoicemailWithPhone(voicemailId, phoneId);
            }
            catch (Exception e)
            {
                this.m_logger.ErrorException("CallVoicemailWithPhone", e);
            }
        }

        internal void CallVoicemailWithNumber(string voicemailId, string number)
        {
            EnqueueSequentialAction(() =>
            {
                this.DoCallVoicemailWithNumber(voicemailId, number);
            }, "CallVoicemailWithNumber");
        }

        private void DoCallVoicemailWithNumber(string voicemailId, string number)
        {
            // Both the voicemail id and the target number must be non-empty, otherwise the action
            // does nothing.
            if (string.IsNullOrEmpty(voicemailId) == true)
            {
                return;
            }

            if (string.IsNullOrEmpty(number) == true)
            {
                return;
            }

            UciVoicemailListRequests uciVoicemailListRequests = this.m_voicemailListRequests;
            if (uciVoicemailListRequests == null)
            {
                return;
            }

            try
            {
                HoldOrDisconnectPrimaryCall(string.Empty);
                uciVoicemailListRequests.callVoicemailWithNumber(voicemailId, number);
            }
            catch (Exception e)
            {
                this.m_logger.ErrorException("CallVoicemailWithNumber", e);
            }
        }

        internal void CallMailboxWithPhone(string mailboxId, string phoneId)
        {
            EnqueueSequentialAction(() =>
            {
                this.DoCallMailboxWithPhone(mailboxId, phoneId);
            }, "CallMailboxWithPhone");
        }

        private void DoCallMailboxWithPhone(string mailboxId, string phoneId)
        {
            // As in the voicemail variant, only the mailbox id is checked, and phoneId is passed
            // on unchecked.
            if (string.IsNullOrEmpty(mailboxId) == true)
            {
                return;
            }

            UciVoicemailListRequests uciVoicemailListRequests = this.m_voicemailListRequests;
            if (uciVoicemailListRequests == null)
            {
                return;
            }

            try
            {
                HoldOrDisconnectPrimaryCall(string.Empty);
                uciVoicemailListRequests.callMailboxWithPhone(mailboxId, phoneId);
            }
            catch (Exception e)
            {
                this.m_logger.ErrorException("CallMailboxWithPhone", e);
            }
        }

        internal void CallMailboxWithNumber(string mailboxId, string number)
        {
            EnqueueSequentialAction(() =>
            {
                this.DoCallMailboxWithNumber(mailboxId, number);
            }, "CallMailboxWithNumber");
        }

        private void DoCallMailboxWithNumber(string mailboxId, string number)
        {
            // Both the mailbox id and the target number must be non-empty before anything is sent.
            if (string.IsNullOrEmpty(mailboxId) == true)
            {
                return;
            }

            if (string.IsNullOrEmpty(number) == true)
            {
                return;
            }

            UciVoicemailListRequests uciVoicemailListRequests = this.m_voicemailListRequests;
            if (uciVoicemailListRequests == null)
            {
                return;
            }

            try
            {
                // Same order as the other call methods: the primary call is handled first, then
                // the mailbox call is requested.
                HoldOrDisconnectPrimaryCall(string.Empty);
                uciVoicemailListRequests.callMailboxWithNumber(mailboxId, number);
            }
            catch (Exception e)
            {
                this.m_logger.ErrorException("CallMailboxWithNumber", e);
            }
        }

        internal string GetVoicemailFileUrl(string voicemailId)
        {
            // Synchronous. Returns an empty string for an empty id, unavailable requests or a
            // failed call; otherwise it passes through the server's value, which may itself be
            // null.
            if (string.IsNullOrEmpty(voicemailId) == true)
            {
                return string.Empty;
            }

            if (this.m_voicemailListRequests == null)
            {
                return string.Empty;
            }

            string url = string.Empty;

            try
            {
                url = m_voicemailListRequests.getVoicemailFileUrl(voicemailId);
            }
            catch (Exception ex)
            {
                this.m_logger.ErrorException("GetVoicemailFileUrl", ex);
            }

            return url;
        }

        internal FileStream GetVoicemailFile(string voicemailId)
        {
            // Synchronous. The caller owns the returned stream and must dispose it. Null means the
            // id was empty, requests were unavailable, the file or its path was missing, or
            // opening failed.
            if (string.IsNullOrEmpty(voicemailId) == true)
            {
                return null;
            }

            if (this.m_voicemailListRequests == null)
            {
                return null;
            }

            string filePath = string.Empty;

            try
            {
                java.io.File uciFile = m_voicemailListRequests.getVoicemailFile(voicemailId);
                if (uciFile != null)
                {
                    filePath = uciFile.getAbsolutePath();
                    if (string.IsNullOrEmpty(filePath) == false)
                    {
                        // FileMode.Open throws if the file does not exist; the catch below logs
                        // that exception and the method returns null.
                        return new FileStream(filePath, FileMode.Open);
                    }
                }
            }
            catch (Exception ex)
            {
                this.m_logger.ErrorException("GetVoicemailFile", ex);
            }

            return null;
        }

        private void CacheMailboxesFromServer()
        {
            // Cleared first, so the cache ends empty when requests are missing, voicemail is not
            // permitted or the server returns null. If an exception occurs mid-loop, the cache
            // holds only the mailboxes read before it.
            m_mailboxInfos.Clear();

            if (m_voicemailListRequests == null)
            {
                return;
            }

            if (this.m_serverConnection.IsVoicemailAllowed == false)
            {
                this.m_logger.Trace("No permission voicemail");
                return;
            }

            try
            {
                java.util.List uciMailboxList = m_voicemailListRequests.getMailboxes();
                if (uciMailboxList == null)
                {
                    return;
                }

                for (int i = 0; i < uciMailboxList.size(); i++)
                {
                    Mailbox uciMailbox = (Mailbox)uciMailboxList.get(i);
                    if (uciMailbox != null)
                    {
                        UccMailbox ccMailbox = new UccMailbox(uciMailbox.getId(), uciMailbox.getName());
                        m_mailboxInfos.Add(ccMailbox);

                        this.m_logger.Info("Mailbox: ID: {0}, name: {1}", ccMailbox.MailboxId, ccMailbox.MailboxName);
                    }
                }
            }
            catch (Exception e)
            {
                this.m_logger.ErrorException("CacheMailboxesFromServer", e);
            }
        }

        internal List<UccMailbox> GetMailboxes()
        {
            // Returns a new list so callers cannot change the cache, but the UccMailbox objects
            // inside are the same instances.
            return new List<UccMailbox>(m_mailboxInfos);
        }

        public void newVoicemailListEntry(VoicemailListEntry vle)
        {
            this.m_logger.Trace("");

            // Server callback for a new entry. It is dropped before any conversion when voicemail
            // is not permitted; otherwise the change event carries the converted entry.
            if (this.m_serverConnection.IsVoicemailAllowed == false)
            {
                this.m_logger.Trace("No permission voicemail");
                return;
            }

            UccVoicemailListEntry result = new UccVoicemailListEntry(vle, this.m_groupNameDictionary, this.PhoneNumberConverter);
            this.m_logger.Info(string.Format("newVoicemailListEntry. Phone number: {0}, name: {1}, timestamp: {2}, duration: {3}", result.PhoneNumber, result.Name, result.Timestamp, result.FormattedDuration));

            this.ServerConnection.EventQueue.Enqueue(new UccVoicemailListChangedEvent(result));
        }


        public void deletedVoicemailListEntries(java.util.List deletedVoicemailEntries)
        {
            // Server callback with deleted ids. Null or empty ids are skipped, but the event is
            // posted even when none remain.
            if (deletedVoicemailEntries == null)
            {
                return;
            }

            List<string> list = new List<string>();
            for (int i = 0; i < deletedVoicemailEntries.size(); i++)
            {
                string j = (string)deletedVoicemailEntries.get(i);
                if (string.IsNullOrEmpty(j) == false)
                {
                    list.Add(j);
                }
            }

            this.ServerConnection.EventQueue.Enqueue(new UccVoicemailListChangedEvent(list));
        }

        public void movedVoicemailListEntries(java.util.List movedVoicemailEntryDataList)
        {
            if (movedVoicemailEntryDataList == null)
            {
                return;
            }

            List<UccVoicemailListEntry> ccMovedVoicemailEntries = new List<UccVoicemailListEntry>();
            List<string> removed = new List<string>();
            // Each moved item adds its old id and its converted new entry in the same order, so
            // removed[i] and the entry at index i describe the same move.
            for (int index = 0; index < movedVoicemailEntryDataList.size(); ++index)
            {
                VoicemailListEntryMovedData voicemailListEntryMovedData = (VoicemailListEntryMovedData)movedVoicemailEntryDataList.get(index);
                VoicemailListEntry voicemailListEntry = voicemailListEntryMovedData.getVoicemailListEntry();
                var oldVoicemailId = voicemailListEntryMovedData.getOldVoicemailId();
                removed.Add(oldVoicemailId);
                ccMovedVoicemailEntries.Add(new UccVoicemailListEntry(voicemailListEntry, this.m_groupNameDictionary, this.PhoneNumberConverter));
            }

            this.ServerConnection.EventQueue.Enqueue(new UccVoicemailListChangedEvent(removed, ccMovedVoicemailEntries));
        }


        public void GetCurrentMessageWaitingState()
        {
            // Synchronous request through m_callRequests rather than the voicemail requests. It
            // does nothing when they are unavailable, and nothing returned by the call is used
            // here.
            if (this.m_callRequests == null)
            {
                return;
            }

            try
            {
                // Hole den initialen Wert!!
                this.m_callRequests.getCurrentMessageWaitingState();
            }
            catch (Exception e)
            {
                this.m_logger.ErrorException("getCurrentMessageWaitingState", e);
            }
        }

        public void newMessageWaitingIndicationEvent(MessageWaitingIndicationInfo mwii)
        {
            // The whole body is inside the try, so a null argument or a failing getter is logged
            // instead of escaping the callback.
            try
            {
                var uciMessageWatingIndication = mwii.getMessageWatingIndication();
                var uciNewMessagesCount = mwii.getNewMessagesCount();
                var uciVoiceMailBoxId = mwii.getVoiceMailBoxId();
                var uciVoiceMailBoxName = mwii.getVoiceMailBoxName();

                int newMessagesCount = 0;
                // TryParse leaves 0 when the text is not a valid integer: "3" gives 3, while null,
                // "" or "abc" give 0.
                Int32.TryParse(uciNewMessagesCount, out newMessagesCount);

                // Logged before the permission check, so indications are recorded even when they
                // are then ignored.
                this.m_logger.Info(string.Format("New MWI: {0}, count: {1}, mailbox id: {2}, mailbox name: {3}",
                    uciMessageWatingIndication, newMessagesCount, uciVoiceMailBoxId, uciVoiceMailBoxName));

                if (this.m_serverConnection.IsVoicemailAllowed == false)
                {
                    this.m_logger.Info("Ignore MWI event -> user has no privilege voicemail");
                    return;
                }

                this.ServerConnection.EventQueue.Enqueue(new UccMessageWaitingIndicationInfoEvent(uciMessageWatingIndication, newMessagesCount,
                    uciVoiceMailBoxId, uciVoiceMailBoxName));
            }
            catch (Exception e)
            {
                this.m_logger.ErrorException("newMessageWaitingIndicationEvent", e);
            }
        }
    }
}
