/*
 * Handles faxes, the monitor list and recording playback for the phone client. Requests go to the
 * server's fax, fax-list, monitor-list and voicemail-list request objects, and the server's
 * callbacks become Ucc events queued on ServerConnection.EventQueue. Sent faxes are tracked by ID
 * in m_sentFaxes under m_activeCallsLock: the first state for an ID raises a new-fax event and
 * later ones raise state-changed events. Temporary PDF and text files registered during a send are
 * deleted once the fax reaches any state other than proceeding. Downloaded faxes and recordings
 * are cached by ID, and playback position is refreshed by a 100 ms timer that reports wave-state
 * events.
 */
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using UccSipPhone;

namespace UccAPI
{
    public partial class UccPhoneClient : UccSequentialActionProcessor,
        de.cyteren.integration.uci.java.v30.messages.events.UciCallEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciVoicemailListEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciConferenceCallEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciCallListEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciCdrDataEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciGroupEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciFaxListEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciFaxEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciPhoneEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciCcbsCallEvents,
        de.cyteren.integration.uci.java.v30.messages.events.UciMonitorListEvents
    {
        #region *** Public – Methods ***
        #region *** Fax ***
        /// <summary>
        /// Opens a fax with the program the system associates with its file, downloading it first
        /// unless m_downloadedFaxes already holds a local path for the ID. It returns silently on
        /// an empty ID, with no fax-list connection, or when the download gives no file or no path.
        /// A download exception is logged and also ends the call, because the path then stays
        /// empty.
        /// </summary>
        internal void ShowFax(string faxId)
        {
            if (string.IsNullOrEmpty(faxId))
            {
                return;
            }

            // Checked before the cache lookup, so even an already downloaded fax is not opened
            // while the fax-list request object is missing.
            if (m_faxListRequests == null)
            {
                return;
            }

            var downloadedFax = "";
            // On a miss, TryGetValue leaves downloadedFax null, which the IsNullOrEmpty check
            // treats the same as an empty cached path.
            m_downloadedFaxes.TryGetValue(faxId, out downloadedFax);
            if (string.IsNullOrEmpty(downloadedFax))
            {
                try
                {
                    var file = m_faxListRequests.getFaxFile(faxId);

                    if (file == null)
                    {
                        return;
                    }

                    downloadedFax = file.getAbsolutePath();

                    if (string.IsNullOrEmpty(downloadedFax))
                    {
                        return;
                    }

                    // The path is cached only after the file and its path are both non-empty, so a
                    // failed download is tried again on the next call.
                    m_downloadedFaxes[faxId] = downloadedFax;
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("ShowFax", ex);
                }
            }

            if (string.IsNullOrEmpty(downloadedFax))
            {
                return;
            }

            try
            {
                var process = new Process();
                var processInfo = new ProcessStartInfo();
                process.StartInfo = processInfo;
                // The downloaded file path itself is the process FileName; no viewer program is
                // named here.
                processInfo.FileName = downloadedFax;
                process.Start();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("ShowFax", ex);
            }
        }

        /// <summary>
        /// Server callback for a fax added to the fax list. It converts the entry, with group names
        /// resolved through m_groupNameDictionary and numbers through PhoneNumberConverter, and
        /// queues a fax-list-changed event that carries it. Any exception is logged and no event is
        /// queued.
        /// </summary>
        public void newFaxListEntry(de.cyteren.integration.uci.java.v30.types.FaxListEntry faxListEntry)
        {
            m_logger.Trace("");

            try
            {
                var folder = UccFaxFolder.FaxNew;
                var id = faxListEntry.getId();
                // The folder is used only in the log line. A failure to read it leaves FaxNew and
                // does not stop the event.
                try
                {
                    // The cast maps by ordinal position, so UccFaxFolder must keep the same order
                    // as the server's folder values for the logged name to match.
                    folder = (UccFaxFolder)faxListEntry.getFolder().ordinal();
                }
                catch (Exception) { }

                m_logger.Info($"New fax with ID {id} in folder {folder}");

                var e = new UccFaxListChangedEvent(new UccFaxListEntry(faxListEntry, m_groupNameDictionary, PhoneNumberConverter));
                ServerConnection.EventQueue.Enqueue(e);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Turns the server's list of deleted fax IDs into a .NET list and drops null or empty IDs.
        /// One fax-list-changed event is queued for the whole batch, even when no IDs remain.
        /// </summary>
        public void deletedFaxListEntries(java.util.List deletedFaxListEntries)
        {
            if (deletedFaxListEntries == null)
            {
                return;
            }

            var deleted = new List<string>();
            for (int i = 0; i < deletedFaxListEntries.size(); i++)
            {
                string id = (string)deletedFaxListEntries.get(i);
                if (!string.IsNullOrEmpty(id))
                {
                    deleted.Add(id);
                }
            }
            var e = new UccFaxListChangedEvent(deleted);
            ServerConnection.EventQueue.Enqueue(e);
        }

        /// <summary>
        /// Each element wraps a moved entry. Only the fax entry it carries is kept, converted the
        /// same way as in newFaxListEntry, and one change event is queued for the whole batch.
        /// </summary>
        public void movedFaxListEntries(java.util.List movedFaxListEntryDataList)
        {
            if (movedFaxListEntryDataList == null)
            {
                return;
            }

            var moved = new List<UccFaxListEntry>();
            for (int i = 0; i < movedFaxListEntryDataList.size(); i++)
            {
                var faxListEntry = ((de.cyteren.integration.uci.java.v30.types.FaxListEntryMovedData)movedFaxListEntryDataList.get(i)).getFaxListEntry();
                moved.Add(new UccFaxListEntry(faxListEntry, m_groupNameDictionary, PhoneNumberConverter));
            }

            var e = new UccFaxListChangedEvent(moved);
            ServerConnection.EventQueue.Enqueue(e);
        }

        /// <summary>
        /// Hands DoSendFaxAsync to EnqueueSequentialAction, labelled with this method's name. The
        /// caller gets no result, and no server fax ID comes back here.
        /// </summary>
        internal void SendFaxAsync(string faxNumber, string newFaxId, string textFileName, string pdfFileName, bool deletePdfAfterSent)
        {
            EnqueueSequentialAction(() => { DoSendFaxAsync(faxNumber, newFaxId, textFileName, pdfFileName, deletePdfAfterSent); }, 
                nameof(SendFaxAsync));
        }

        /// <summary>
        /// Checks the connection and the PDF, registers the temporary files for later deletion,
        /// then calls the server's asynchronous send. Exceptions are logged and swallowed.
        /// </summary>
        private void DoSendFaxAsync(string faxNumber, string newFaxId, string textFileName, string pdfFileName, bool deletePdfAfterSent)
        {
            m_logger.Info("SendFaxAsync to {0}. ID: {1}, text file: {2}, pdf file: {3}, delete after sent: {4}", faxNumber, newFaxId, textFileName, pdfFileName, deletePdfAfterSent);
            // The number is cleaned before any other check and is treated as coming from an
            // unknown source.
            faxNumber = m_phoneNumberConverter.CleanAndFixDialstring(faxNumber, UccPhoneNumberSource.IsFromUnknownSource);
            // Copying the field into a local means the null check and the later send use the same
            // object, even if the field is replaced in the meantime.
            var faxRequests = m_faxRequests;
            if (faxRequests == null)
            {
                m_logger.Warn("Not connected.");
                return;
            }
            if (!File.Exists(pdfFileName))
            {
                m_logger.Warn("PDF File not found.");
                return;
            }
            try
            {
                var pdf = new java.io.File(pdfFileName);
                java.io.File text = null;
                // The cover text is optional: a missing text file sends null, whereas a missing
                // PDF has already ended the call.
                if (File.Exists(textFileName))
                {
                    text = new java.io.File(textFileName);
                }

                // Files are keyed by the caller's fax ID so that receiveFaxState can delete them
                // when a state for that ID arrives. Without an ID nothing is registered and the
                // files stay on disk.
                if (deletePdfAfterSent && !string.IsNullOrEmpty(newFaxId))
                {
                    m_tempFaxPdfFiles[newFaxId] = pdfFileName;
                }
                // The text file is registered only when it existed at send time, alongside its
                // PDF.
                if (deletePdfAfterSent && !string.IsNullOrEmpty(newFaxId) && text != null)
                {
                    m_tempFaxTextFiles[newFaxId] = textFileName;
                }

                m_logger.Info($"Sending fax to server (async): {faxNumber}, {pdf}");
                faxRequests.sendFaxAsync(faxNumber, newFaxId, text, pdf);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("SendFaxAsync caught exception.", ex);
            }
        }

        /// <summary>
        /// Synchronous send that returns the ID from the server's sendFax. It returns an empty
        /// string when the cleaned number is empty, the connection is missing, the PDF is missing
        /// or zero bytes long, or the send throws.
        /// </summary>
        internal string SendFax(string faxNumber, string newFaxId, string textFileName, string pdfFileName, bool deletePdfAfterSent)
        {
            m_logger.Info("SendFax to {0}. ID: {1}, text file: {2}, pdf file: {3}, delete after sent: {4}", faxNumber, newFaxId, textFileName, pdfFileName, deletePdfAfterSent);
            var newIdFromServer = "";
            faxNumber = m_phoneNumberConverter.CleanAndFixDialstring(faxNumber, UccPhoneNumberSource.IsFromUnknownSource);
            if (string.IsNullOrEmpty(faxNumber))
            {
                m_logger.Warn("No Fax number given");
                return newIdFromServer;
            }

            var faxRequests = m_faxRequests;
            if (faxRequests == null)
            {
                m_logger.Warn("Not connected.");
                return newIdFromServer;
            }
            if (!File.Exists(pdfFileName))
            {
                m_logger.Warn("PDF File not found.");
                return newIdFromServer;
            }
            // The length is read from disk after the existence check. A 0-byte PDF returns the
            // empty ID without contacting the server.
            var fileInfo = new FileInfo(pdfFileName);
            m_logger.Trace($"Fax pdf file size: {fileInfo.Length}");
            if (fileInfo.Length == 0)
            {
                m_logger.Warn("PDF File is empty.");
                return newIdFromServer;
            }
            try
            {
                var pdf = new java.io.File(pdfFileName);
                java.io.File text = null;
                if (File.Exists(textFileName))
                {
                    text = new java.io.File(textFileName);
                }

                // Registered before the send, so the files can be cleaned up even if the server
                // reports states under the caller's ID.
                if (deletePdfAfterSent && !string.IsNullOrEmpty(newFaxId))
                {
                    m_tempFaxPdfFiles[newFaxId] = pdfFileName;
                }
                if (deletePdfAfterSent && !string.IsNullOrEmpty(newFaxId) && text != null)
                {
                    m_tempFaxTextFiles[newFaxId] = textFileName;
                }

                m_logger.Info("Sending fax");
                newIdFromServer = faxRequests.sendFax(faxNumber, newFaxId, text, pdf);
                m_logger.Info("Fax transmitted to server. New fax id: {0}", newIdFromServer);
                // When the server assigns a different ID, the same files are also registered under
                // it, because receiveFaxState looks them up by the fax's own ID. Example: caller
                // ID "A" and server ID "17" both point to the same PDF. Whichever ID later reaches
                // a deleting state removes the file, and File.Delete on the second ID finds
                // nothing to do.
                if (deletePdfAfterSent && !string.IsNullOrEmpty(newIdFromServer) && newIdFromServer != newFaxId)
                {
                    m_tempFaxPdfFiles[newIdFromServer] = pdfFileName;
                    if (text != null)
                    {
                        m_tempFaxTextFiles[newIdFromServer] = textFileName;
                    }
                }

            }
            catch (Exception ex)
            {
                m_logger.ErrorException("SendFaxAsync caught exception.", ex);
            }

            return newIdFromServer;
        }

        /// <summary>
        /// Returns the server's current fax IDs in server order, skipping nulls. With no
        /// connection, a null list or an exception, it returns whatever was gathered so far, which
        /// may be empty.
        /// </summary>
        internal List<string> GetFaxIds()
        {
            m_logger.Info("GetFaxIds");
            var ids = new List<string>();

            var faxRequests = m_faxRequests;
            if (faxRequests == null)
            {
                m_logger.Warn("Not connected.");
                return ids;
            }
            try
            {
                var faxIds = faxRequests.getFaxIds();

                if (faxIds == null)
                {
                    return ids;
                }

                m_logger.Info("Got {0} fax IDs", faxIds.size());

                for (int i = 0; i < faxIds.size(); i++)
                {
                    string id = (string)faxIds.get(i);
                    if (id != null)
                    {
                        ids.Add(id);
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("GetFaxIds caught exception.", ex);
            }

            return ids;
        }

        /// <summary>
        /// Returns a new UccFax built from the server's state, or null when there is no connection,
        /// the ID is empty, or the query or conversion throws. The result is not stored in
        /// m_sentFaxes, so it does not affect the new-versus-changed logic in receiveFaxState.
        /// </summary>
        internal UccFax GetFaxState(string faxId)
        {
            m_logger.Info("GetFaxState for {0}", faxId);
            UccFax state = null;

            var faxRequests = m_faxRequests;
            if (faxRequests == null)
            {
                m_logger.Warn("Not connected.");
                return state;
            }
            if (string.IsNullOrEmpty(faxId))
            {
                m_logger.Warn("No faxId. Invalid parameter.");
                return state;
            }

            try
            {
                state = new UccFax(faxRequests.getFaxState(faxId));
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("GetFaxState caught exception.", ex);
            }

            return state;
        }

        /// <summary>
        /// Replays faxes the server still holds through receiveFaxState, so each one not yet
        /// tracked appears as a new fax. It needs the "fax" permission and a connection, and
        /// returns silently otherwise.
        /// </summary>
        private void GetRunningFaxCalls()
        {
            m_logger.Trace("");

            if (!m_serverConnection.IsPermissionGranted("fax"))
            {
                return;
            }

            var faxRequests = m_faxRequests;
            if (faxRequests == null)
            {
                return;
            }

            try
            {
                var faxIds = faxRequests.getFaxIds();

                if (faxIds == null)
                {
                    return;
                }

                var count = faxIds.size();

                var start = 0;

                // Caps the replay at the last 20 IDs in server order. Example: 25 IDs give start
                // 5, so indexes 5 to 24 are processed and 0 to 4 are skipped.
                if (count > 20)
                {
                    m_logger.Error($"Unreasonable count of {count} running faxes. Show only last {20} fax jobs. When there are hanging fax calls on the server, try restarting the server services.");
                    start = count - 20;
                }

                for (int i = start; i < count; i++)
                {
                    var id = (string)faxIds.get(i);
                    if (id != null)
                    {
                        de.cyteren.integration.uci.java.v30.types.Fax faxState = null;
                        // Each state query is guarded on its own, so one failing ID only skips
                        // that fax and the loop goes on.
                        try
                        {
                            faxState = faxRequests.getFaxState(id);
                        }
                        catch (Exception ex)
                        {
                            m_logger.ErrorException("getFaxState", ex);
                        }

                        if (faxState != null)
                        {
                            // The lock covers both the check and receiveFaxState, which takes
                            // m_activeCallsLock again; this works because a C# lock is re-entrant
                            // on the same thread. Skipping IDs that are already tracked keeps an
                            // older polled state from overwriting one a callback has already
                            // delivered.
                            lock (m_activeCallsLock)
                            {
                                if (m_sentFaxes.ContainsKey(id))
                                {
                                    m_logger.Trace("Ignore existing fax call {0}, we already received a fax state", id);
                                    continue;
                                }

                                m_logger.Trace("Add existing fax call {0}", id);
                                receiveFaxState(faxState);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("GetRunningFaxCalls", ex);
            }
        }

        /// <summary>
        /// Central fax-state handler, called by the server and by GetRunningFaxCalls. The first
        /// state for an ID creates the tracked UccFax and queues a new-fax event; later states
        /// update it in place and queue a state-changed event. The resulting state then decides
        /// cleanup of the registered temporary files. Exceptions, including those from file
        /// deletion, are logged and swallowed.
        /// </summary>
        public void receiveFaxState(de.cyteren.integration.uci.java.v30.types.Fax fax)
        {
            try
            {
                UccFax ownState = null;
                var id = fax.getId();
                if (string.IsNullOrEmpty(id))
                {
                    return;
                }

                lock (m_activeCallsLock)
                {
                    if (!m_sentFaxes.TryGetValue(id, out ownState))
                    {
                        ownState = new UccFax(fax);
                        m_sentFaxes[id] = ownState;
                        // The new-fax event gets its own UccFax object, separate from the tracked
                        // one, so later Update calls on ownState do not touch it. The
                        // state-changed event below shares the tracked instance.
                        var newFaxEvent = new UccNewFaxEvent(new UccFax(fax));
                        ServerConnection.EventQueue.Enqueue(newFaxEvent);
                    }
                    else
                    {
                        ownState.Update(fax);
                        var faxStateEvent = new UccFaxStateChangedEvent(ownState);
                        ServerConnection.EventQueue.Enqueue(faxStateEvent);
                    }
                }

                // ownState is non-null here because both branches above assign it.
                var deleteTempFiles = false;
                switch (ownState.State)
                {
                    // Waiting and sending delete the temporary files without a removal event,
                    // since the server already has the document once it has moved past proceeding.
                    case UccFaxState.FaxWating:
                    case UccFaxState.FaxSending:
                        deleteTempFiles = true;
                        break;

                    // Proceeding keeps the files registered until a later state arrives.
                    case UccFaxState.FaxProceeding:
                        break;

                    // Any other state counts as final: it is logged, the files are deleted and a
                    // fax-removed event is queued. The fax stays in m_sentFaxes, so a further
                    // state for the same ID is treated as a change, not a new fax.
                    default:

                        m_logger.Info($"Fax state changed. Fax ID: {id}, state: {ownState.State}, called number: {ownState.CalledNumber}, pages: {ownState.SentPages}/{ownState.TotalPages}");
                        deleteTempFiles = true;
                        ServerConnection.EventQueue.Enqueue(new UccFaxRemovedEvent(id));
                        break;
                }

                // File.Delete does nothing if the file is already gone. If it throws, the entry
                // stays registered and the text file below is not handled in this call.
                if (deleteTempFiles && m_tempFaxPdfFiles.TryGetValue(id, out var pdf))
                {
                    File.Delete(pdf);
                    m_tempFaxPdfFiles.TryRemove(id, out var _);
                }
                if (deleteTempFiles && m_tempFaxTextFiles.TryGetValue(id, out var txt))
                {
                    File.Delete(txt);
                    m_tempFaxTextFiles.TryRemove(id, out var _);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }
        #endregion


        #region *** Monitor List ***
        /// <summary>
        /// Fetches one page of monitor-list entries between startDate and endDate, maps the sort
        /// field and direction to the server's values, and converts each non-null entry. With no
        /// monitor-list connection it returns an empty list; on an exception it returns the entries
        /// converted so far.
        /// </summary>
        internal List<UccMonitorListEntry> GetMonitorList(DateTime endDate, DateTime startDate, UccMonitorListEntryProperties orderBy, UccOrderDirection orderDirection, int startOffset, int requestCount)
        {
            var entries = new List<UccMonitorListEntry>();

            if (m_monitorListRequests == null)
            {
                return entries;
            }

            try
            {
                // endDate comes first in this signature, but the server call takes the first-entry
                // timestamp first, so the two converted values are passed back in start, end
                // order.
                var monitorsLastEntry = UccUtils.ConvertUciTimestampWithAdjustment(endDate);
                var monitorsFirstEntry = UccUtils.ConvertUciTimestampWithAdjustment(startDate);
                de.cyteren.integration.uci.java.v30.values.MonitorListEntryProperties ucciOrderBy;
                switch (orderBy)
                {
                    case UccMonitorListEntryProperties.Callbacknumber: ucciOrderBy = de.cyteren.integration.uci.java.v30.values.MonitorListEntryProperties.callbacknumber; break;
                    case UccMonitorListEntryProperties.Calledcallerid: ucciOrderBy = de.cyteren.integration.uci.java.v30.values.MonitorListEntryProperties.calledcallerid; break;
                    case UccMonitorListEntryProperties.Callercallerid: ucciOrderBy = de.cyteren.integration.uci.java.v30.values.MonitorListEntryProperties.callercallerid; break;
                    case UccMonitorListEntryProperties.Duration: ucciOrderBy = de.cyteren.integration.uci.java.v30.values.MonitorListEntryProperties.duration; break;
                    case UccMonitorListEntryProperties.File: ucciOrderBy = de.cyteren.integration.uci.java.v30.values.MonitorListEntryProperties.file; break;
                    case UccMonitorListEntryProperties.Id: ucciOrderBy = de.cyteren.integration.uci.java.v30.values.MonitorListEntryProperties.id; break;
                    case UccMonitorListEntryProperties.Monitortimeend: ucciOrderBy = de.cyteren.integration.uci.java.v30.values.MonitorListEntryProperties.monitortimeend; break;
                    // Any sort field without its own case falls back to monitortimestart.
                    default: ucciOrderBy = de.cyteren.integration.uci.java.v30.values.MonitorListEntryProperties.monitortimestart; break;
                }
                de.cyteren.integration.uci.java.v30.values.OrderDirection ucciOrderDirection;
                switch (orderDirection)
                {
                    case UccOrderDirection.OrderAscending: ucciOrderDirection = de.cyteren.integration.uci.java.v30.values.OrderDirection.ASCENDING; break;
                    // Every direction other than OrderAscending sorts descending.
                    default: ucciOrderDirection = de.cyteren.integration.uci.java.v30.values.OrderDirection.DESCENDING; break;
                }
                // startOffset and requestCount are passed through unchanged, with no range check
                // here.
                var monitorList = m_monitorListRequests.getMonitorList(monitorsFirstEntry, monitorsLastEntry, ucciOrderBy, ucciOrderDirection, startOffset, requestCount);
                if (monitorList != null)
                {
                    var monitorEntries = monitorList.getEntries();
                    if (monitorEntries != null)
                    {
                        for (int i = 0; i < monitorEntries.size(); i++)
                        {
                            var monitorEntry = (de.cyteren.integration.uci.java.v30.types.MonitorListEntry)monitorEntries.get(i);

                            if (monitorEntry != null)
                            {
                                var newMonitorEntry = new UccMonitorListEntry(monitorEntry, PhoneNumberConverter);
                                entries.Add(newMonitorEntry);
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                m_logger.ErrorException("GetMonitorlList", ex);
            }

            return entries;
        }

        /// <summary>
        /// Hands the deletion to EnqueueSequentialAction. The caller gets no result, and failures
        /// appear only in the log.
        /// </summary>
        internal void DeleteMonitorListEntry(string monitoringId)
        {
            EnqueueSequentialAction(() => { DoDeleteMonitorListEntry(monitoringId); }, nameof(DeleteMonitorListEntry));
        }

        /// <summary>
        /// Does nothing for an empty ID or a missing connection. On success it queues a
        /// UccMonitorListChangedEvent with no entry or IDs, which differs from the server callbacks
        /// below that carry them.
        /// </summary>
        private void DoDeleteMonitorListEntry(string monitoringId)
        {
            if (string.IsNullOrEmpty(monitoringId))
            {
                return;
            }
            var monitorListRequests = m_monitorListRequests;
            if (monitorListRequests == null)
            {
                return;
            }

            try
            {
                monitorListRequests.deleteMonitorListEntry(monitoringId);
                ServerConnection.EventQueue.Enqueue(new UccMonitorListChangedEvent());
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("DeleteMonitoring", ex);
            }
        }

        /// <summary>
        /// Hands the batch deletion to EnqueueSequentialAction. The list reference is captured as
        /// is, so changes the caller makes before the action runs are seen by it.
        /// </summary>
        internal void DeleteMonitorListEntries(List<string> monitoringIds)
        {
            EnqueueSequentialAction(() => { DoDeleteMonitorListEntries(monitoringIds); }, nameof(DeleteMonitorListEntries));
        }

        private void DoDeleteMonitorListEntries(List<string> monitoringIds)
        {
            if (monitoringIds == null)
            {
                return;
            }
            var monitorListRequests = m_monitorListRequests;
            if (monitorListRequests == null)
            {
                return;
            }

            // The IDs are collected in a java.util.LinkedList for the server call. Null or empty
            // IDs are dropped, and if none remain the server is not called and no event is raised.
            var ids = new java.util.LinkedList();
            foreach (var monitoringId in monitoringIds)
            {
                if (!string.IsNullOrEmpty(monitoringId))
                {
                    ids.add(monitoringId);
                }
            }
            if (ids.size() == 0)
            {
                return;
            }

            try
            {
                monitorListRequests.deleteMonitorListEntries(ids);
                ServerConnection.EventQueue.Enqueue(new UccMonitorListChangedEvent());
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("DeleteMonitorings", ex);
            }
        }

        /// <summary>
        /// Returns the server's URL for a monitor recording, or an empty string for an empty ID, a
        /// missing connection or a failed query.
        /// </summary>
        internal string GetMonitorFileUrl(string entryId)
        {
            if (string.IsNullOrEmpty(entryId))
            {
                return string.Empty;
            }
            if (m_monitorListRequests == null)
            {
                return string.Empty;
            }
            var fileUrl = string.Empty;

            try
            {
                fileUrl = m_monitorListRequests.getMonitorFileUrl(entryId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("GetMonitorFileUrl", ex);
            }
            return fileUrl;
        }

        /// <summary>
        /// Downloads a monitor recording and opens the local copy. The caller owns the returned
        /// stream and has to dispose it. It returns null for an empty ID, a missing connection, no
        /// file or path, or any exception. This path neither reads nor fills
        /// m_downloadedRecordings.
        /// </summary>
        internal FileStream GetMonitorFile(string entryId)
        {
            if (string.IsNullOrEmpty(entryId))
            {
                return null;
            }
            if (m_monitorListRequests == null)
            {
                return null;
            }

            try
            {
                var file = m_monitorListRequests.getMonitorFile(entryId);
                if (file != null)
                {
                    var absolutePath = file.getAbsolutePath();
                    if (!string.IsNullOrEmpty(absolutePath))
                    {
                        // This FileStream constructor opens the existing file with read-write
                        // access, so a file that cannot be opened that way ends in the logged
                        // exception and a null result.
                        return new FileStream(absolutePath, FileMode.Open);
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("GetMonitorFile", ex);
            }
            return null;
        }

        /// <summary>
        /// Server callback for a new monitor recording. It converts the entry, logs its number,
        /// name, time and duration, and queues a change event carrying the entry.
        /// </summary>
        public void newMonitorListEntry(de.cyteren.integration.uci.java.v30.types.MonitorListEntry mle)
        {
            var newMonitorListEntry = new UccMonitorListEntry(mle, PhoneNumberConverter);

            m_logger.Info($"newMonitorListEntry. Phone number: {newMonitorListEntry.PhoneNumber}, name: {newMonitorListEntry.Name}, timestamp: {newMonitorListEntry.Timestamp}, duration: {newMonitorListEntry.Duration}");

            var e = new UccMonitorListChangedEvent(newMonitorListEntry);
            ServerConnection.EventQueue.Enqueue(e);
        }

        /// <summary>
        /// Same conversion as deletedFaxListEntries: null or empty IDs are dropped, and one event
        /// is queued even when none remain.
        /// </summary>
        public void deletedMonitorListEntries(java.util.List deletedMonitorEntries)
        {
            if (deletedMonitorEntries == null)
            {
                return;
            }

            var deleted = new List<string>();
            for (int i = 0; i < deletedMonitorEntries.size(); i++)
            {
                string id = (string)deletedMonitorEntries.get(i);
                if (!string.IsNullOrEmpty(id))
                {
                    deleted.Add(id);
                }
            }
            var e = new UccMonitorListChangedEvent(deleted);
            ServerConnection.EventQueue.Enqueue(e);
        }
        #endregion


        #region *** Voicemail & Monitors playback ***

        /// <summary>
        /// Plays a voicemail or monitor recording by ID. It uses a cached local path when one
        /// exists and otherwise downloads the file on a background task. Both the voicemail-list
        /// and the monitor-list request objects must be present, whichever type is requested.
        /// </summary>
        public void PlayRecording(string voicemailId, UccRecordingFileType recordingFileType)
        {
            m_logger.Info<string, UccRecordingFileType>("File id: {0}, file type: {1}", voicemailId, recordingFileType);

            if (string.IsNullOrEmpty(voicemailId))
            {
                return;
            }

            if (m_voicemailListRequests == null)
            {
                return;
            }
            if (m_monitorListRequests == null)
            {
                return;
            }

            try
            {
                var localPath = "";
                // Recorded as the latest request before the cache check, so even a cached play
                // supersedes a download that is still running.
                m_lastRequestedPlaybackFileId = voicemailId;
                m_lastRequestedPlaybackFileType = recordingFileType;

                m_downloadedRecordings.TryGetValue(voicemailId, out localPath);

                if (!string.IsNullOrEmpty(localPath))
                {
                    m_logger.Info("Already cached: {0}", localPath);
                    PlayRecording(voicemailId, recordingFileType, localPath);
                }
                else
                {
                    // StartNew runs the download on a thread-pool thread and the task is not
                    // awaited. This method returns before playback starts, and download errors
                    // show up only in the log.
                    var t = Task.Factory.StartNew(() =>
                    {
                        try
                        {
                            java.io.File file = null;
                            m_logger.Info<string, UccRecordingFileType>("Download file: {0}, {1}", voicemailId, recordingFileType);
                            // Only VoicemailFile uses the voicemail download; every other file
                            // type goes to the monitor list.
                            if (recordingFileType == UccRecordingFileType.VoicemailFile)
                            {
                                file = m_voicemailListRequests.getVoicemailFile(voicemailId);
                            }
                            else
                            {
                                file = m_monitorListRequests.getMonitorFile(voicemailId);
                            }

                            if (file == null)
                            {
                                return;
                            }

                            localPath = file.getAbsolutePath();

                            m_logger.Info("Download done: {0}", localPath);

                            if (string.IsNullOrEmpty(localPath))
                            {
                                return;
                            }

                            // The path is cached before the latest-request check, so a superseded
                            // download is still reused later. Example: request A, then B while A
                            // downloads. A finishes and is cached, but
                            // m_lastRequestedPlaybackFileId is now B, so A is not played.
                            m_downloadedRecordings[voicemailId] = localPath;

                            if (recordingFileType != m_lastRequestedPlaybackFileType)
                            {
                                return;
                            }

                            if (voicemailId != m_lastRequestedPlaybackFileId)
                            {
                                return;
                            }

                            PlayRecording(voicemailId, recordingFileType, localPath);
                        }
                        catch (Exception ex)
                        {
                            m_logger.ErrorException("File download", ex);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("PlayRecording", ex);
            }
        }

        /// <summary>
        /// Starts or resumes playback of a local file. If the path is the file currently loaded and
        /// the player is paused, playback resumes from the paused position. Any other call resets
        /// the current file, entry, type and both times, then starts the file on
        /// m_voicemailPlaybackDeviceId. In either case the progress timer fires every 100 ms.
        /// </summary>
        internal void PlayRecording(string voicemailId, UccRecordingFileType recordingFileType, string localPath)
        {
            m_logger.Info<string, UccRecordingFileType, string>("File id: {0}, file type: {1}, local path: {2}", voicemailId, recordingFileType, localPath);

            if (string.IsNullOrEmpty(voicemailId))
            {
                return;
            }
            if (m_voicemailListRequests == null)
            {
                return;
            }
            if (m_monitorListRequests == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(localPath))
            {
                return;
            }

            try
            {
                // The match is by local path, so the same file reached through another entry ID
                // also just resumes and keeps the old entry ID and type.
                if (localPath == m_currentVoicemailPlaybackFile && m_voicemailRecordingsPlayer.IsPaused())
                {
                    m_voicemailRecordingsPlayer.Resume();
                    m_voicemailPlaybackProgressTimer.Change(100, 100);
                    // Returning here skips DetermineRequiredAudioAndRingingState, so in this
                    // method only a fresh start reaches that call.
                    return;
                }
                else
                {
                    m_currentVoicemailPlaybackFile = localPath;
                    m_currentVoicemailPlaybackEntryId = voicemailId;
                    m_currentVoicemailPlaybackFileType = recordingFileType;
                    // Both times are reset so that events sent before the first tick do not carry
                    // the previous file's position.
                    m_currentVoicemailPlaybackTotalTime = TimeSpan.Zero;
                    m_currentVoicemailPlaybackCurrentTime = TimeSpan.Zero;
                    m_voicemailRecordingsPlayer.Start(localPath, m_voicemailPlaybackDeviceId);
                    m_voicemailPlaybackProgressTimer.Change(100, 100);
                }

                DetermineRequiredAudioAndRingingState(false);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("PlayRecording", ex);
            }
        }

        public void PauseVoicemailPlayback()
        {
            // Progress ticks stop before the player pauses. The Paused event then carries the
            // times stored at the last tick, which can be up to about 100 ms old.
            m_voicemailPlaybackProgressTimer.Change(Timeout.Infinite, Timeout.Infinite);

            m_voicemailRecordingsPlayer.Pause();

            var waveStateEvent = new UccWavePlaybackStateEvent(UccWavePlaybackState.Paused, m_currentVoicemailPlaybackTotalTime, m_currentVoicemailPlaybackCurrentTime, m_currentVoicemailPlaybackFileType, m_currentVoicemailPlaybackEntryId);
            ServerConnection.EventQueue.Enqueue(waveStateEvent);
            DetermineRequiredAudioAndRingingState(false);
        }

        /// <summary>
        /// The timer restarts before the player resumes. No event is queued here; the next tick
        /// reports the new state.
        /// </summary>
        public void ResumeVoicemailPlayback()
        {
            m_voicemailPlaybackProgressTimer.Change(100, 100);
            m_voicemailRecordingsPlayer.Resume();
            DetermineRequiredAudioAndRingingState(false);
        }

        /// <summary>
        /// Reports the player's own paused flag, not a value stored by this class.
        /// </summary>
        public bool IsVoicemailPlaybackPaused()
        {
            return m_voicemailRecordingsPlayer.IsPaused();
        }

        public void StopVoicemailPlayback(bool turnOffSoundDeviceImmediately)
        {
            // Clearing m_currentVoicemailPlaybackFile makes a later PlayRecording for the same
            // path start from the beginning instead of resuming.
            m_voicemailPlaybackProgressTimer.Change(Timeout.Infinite, Timeout.Infinite);

            m_currentVoicemailPlaybackFile = "";

            m_voicemailRecordingsPlayer.Stop();

            // The event carries the times from the last tick, not the end of the file.
            var waveStateEvent = new UccWavePlaybackStateEvent(UccWavePlaybackState.PlaybackStopped, m_currentVoicemailPlaybackTotalTime, m_currentVoicemailPlaybackCurrentTime, m_currentVoicemailPlaybackFileType, m_currentVoicemailPlaybackEntryId);
            ServerConnection.EventQueue.Enqueue(waveStateEvent);
            DetermineRequiredAudioAndRingingState(false);
        }

        /// <summary>
        /// Handler for the player's stop notification. It stops ticks and sets the current time to
        /// the total, so the reported position shows the end, then queues PlaybackStopped.
        /// </summary>
        private void OnVoicemailRecordingsPlayer_PlaybackStopped(object sender, EventArgs e)
        {
            m_voicemailPlaybackProgressTimer.Change(Timeout.Infinite, Timeout.Infinite);
            m_currentVoicemailPlaybackCurrentTime = m_currentVoicemailPlaybackTotalTime;

            var waveStateEvent = new UccWavePlaybackStateEvent(UccWavePlaybackState.PlaybackStopped, m_currentVoicemailPlaybackTotalTime, m_currentVoicemailPlaybackCurrentTime, m_currentVoicemailPlaybackFileType, m_currentVoicemailPlaybackEntryId);
            ServerConnection.EventQueue.Enqueue(waveStateEvent);
            DetermineRequiredAudioAndRingingState(false);
        }

        /// <summary>
        /// Timer tick. In Paused or Playing it refreshes both times from the player; in
        /// PlaybackStopped or any other state it keeps the stored times. An event is queued on
        /// every tick whatever the state, which gives one update per 100 ms while the timer runs.
        /// </summary>
        private void OnVoicemailPlaybackProgressTimer_Elapsed(object sender)
        {
            var state = m_voicemailRecordingsPlayer.GetState();
            switch (state)
            {
                case UccWavePlaybackState.Paused:
                    m_currentVoicemailPlaybackTotalTime = m_voicemailRecordingsPlayer.GetTotalTime();
                    m_currentVoicemailPlaybackCurrentTime = m_voicemailRecordingsPlayer.GetCurrentTime();
                    break;
                case UccWavePlaybackState.Playing:
                    m_currentVoicemailPlaybackTotalTime = m_voicemailRecordingsPlayer.GetTotalTime();
                    m_currentVoicemailPlaybackCurrentTime = m_voicemailRecordingsPlayer.GetCurrentTime();
                    break;
                case UccWavePlaybackState.PlaybackStopped:
                    break;
            }

            var waveStateEvent = new UccWavePlaybackStateEvent(state, m_currentVoicemailPlaybackTotalTime, m_currentVoicemailPlaybackCurrentTime, m_currentVoicemailPlaybackFileType, m_currentVoicemailPlaybackEntryId);
            ServerConnection.EventQueue.Enqueue(waveStateEvent);
        }
        #endregion


        #endregion
    }
}
