/*
 * Keeps a client-side queue of outgoing fax jobs and hands them to the server connection, with
 * limits on concurrency and retries. Jobs come from the send-fax dialog (one job per PDF) or from
 * a serial-fax CSV file. New jobs are inserted ahead of the first auto-retry job, and
 * SendNextFaxFromWaitingQueue moves jobs from the ordered waiting list into the in-progress map
 * and submits each on a background task. Server state events then finish a job (report row,
 * temp-file cleanup, tray message) or send it back for a retry, either automatically or after a
 * prompt. A periodic timer retries the queue, and every change to the waiting list is written to
 * an XML file that LoadFaxQueue restores.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using UccAPI;
using UccNlog;
using UccSettingsUtils;

namespace UcClient
{
    /// <summary>
    /// Owns the waiting list and the in-progress map, both guarded by m_lock, and the retry timer,
    /// which Dispose stops.
    /// </summary>
    public class UccFaxQueue : IDisposable
    {
        /// <summary>
        /// Stores the collaborators, starts the retry timer, and reads the retry limit and
        /// concurrency limit from settings.
        /// </summary>
        internal UccFaxQueue(FormMain mainForm, BarManager barManager, UccServerConnection serverConnection)
        {
            m_mainForm = mainForm;
            m_barManager = barManager;
            m_serverConnection = serverConnection;
            // create timer
            m_retryTimer = new System.Threading.Timer(OnRetryTimer);
            // Both the first tick and the period are m_retryTimerTimeout (15000 ms). Each tick
            // calls SendNextFaxFromWaitingQueue on a thread-pool thread, which is how auto-retry
            // jobs get picked up once their minimum wait has passed.
            m_retryTimer.Change(m_retryTimerTimeout, m_retryTimerTimeout);

            // Replaces the field's default of 3 with the configured limit. Both send paths read it
            // again before they queue jobs.
            m_maxRetryCount = Properties.Settings.Default.FaxMaxRetryCount;

            // The default report path is built under the logging base, and the directory is
            // created first so that appends to the CSV can succeed. On any failure the path stays
            // empty, and WriteFaxResultToCsvReportIfRequestested then writes nothing for manual
            // faxes.
            try
            {
                string logBase = NLogConfigurator.GetLoggingBase("FaxDriverPlugIn", true);
                Directory.CreateDirectory(logBase);
                m_defaultFaxResultFilePath = Path.Combine(logBase, "UccClientFaxResult.csv");
            }
            catch (Exception)
            {
                m_defaultFaxResultFilePath = string.Empty;
            }

            // Clamped to at least 1 so that SendNextFaxFromWaitingQueue can always start one job.
            // For example, a setting of 0 becomes 1.
            m_countOfAllowedConcurrentFaxes = Math.Max(1, Properties.Settings.Default.FaxSimultaneousTransmissions);
            m_logger.Debug("Allowed concurrent fax count: {0}", m_countOfAllowedConcurrentFaxes);
        }

        public void Dispose()
        {
            // Change(-1, -1) disables further callbacks before the timer is released.
            m_retryTimer.Change(-1, -1);
            m_retryTimer.Dispose();
        }

        #region "Public Methods"

        /// <summary>
        /// Raised after every change to the waiting list or the in-progress map. It can be raised
        /// on a timer or task thread, so UI handlers must marshal to their own thread.
        /// </summary>
        internal event EventHandler FaxQueueChanged;

        /// <summary>
        /// Checks the fax permission and that each PDF exists and is not empty. It then asks for
        /// the destination, queues one job per PDF to that number, and starts sending.
        /// </summary>
        internal void ShowSendFaxDialog(string calledAddress, string faxId, string textFile, List<string> pdfFiles, bool deletePdfAfterSent)
        {
            if (!m_serverConnection.IsPermissionGranted("fax"))
            {
                XtraMessageBox.Show(m_mainForm, UccUtils.GetString("MessageMissingPermissionFax"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // A null or empty list ends the call here, so the loop below always has at least one
            // file.
            if (pdfFiles == null || pdfFiles.Count == 0)
            {
                XtraMessageBox.Show(m_mainForm, UccUtils.GetString("MessageErrorFaxNoFileToSent"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // An exception while checking the files is only logged, and the dialog still opens
            // afterwards.
            try
            {
                foreach (string pdfFile in pdfFiles)
                {
                    if (!File.Exists(pdfFile))
                    {
                        XtraMessageBox.Show(m_mainForm, string.Format(UccUtils.GetString("MessageErrorFaxNoFileToSent"), pdfFile), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    // Check for 0 byte file
                    FileInfo fileInfo = new FileInfo(pdfFile);
                    if (fileInfo.Length == 0)
                    {
                        XtraMessageBox.Show(m_mainForm, UccUtils.GetString("MessageErrorFaxEmptyFileToSent"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("Validating pdf files for fax", e);
            }

            // The dialog is disposed in the finally block, and the prompt flag is cleared there
            // too, even if an exception is thrown.
            FormEnterFaxDestination formEnterFaxDestination = new FormEnterFaxDestination(m_serverConnection, m_barManager, m_mainForm);
            try
            {
                formEnterFaxDestination.FaxNumber = calledAddress;
                formEnterFaxDestination.FaxPhoneNumberFromPrinter = faxId;
                formEnterFaxDestination.TextFileFromPrinter = textFile;
                formEnterFaxDestination.PdfFilesFromPrinter = pdfFiles;
                formEnterFaxDestination.StartPosition = FormStartPosition.CenterParent;

                // While this flag is set, OnFaxError answers retry prompts with yes and shows
                // failures on the tray icon instead of in blocking message boxes, and
                // SendSerialFax suppresses its error box.
                m_isShowingFaxNumberPrompt = true;

                // The main form's TopMost flag is cleared while the modal dialog is shown and
                // restored when it closes.
                bool myTopMost = m_mainForm.TopMost;
                m_mainForm.TopMost = false;
                DialogResult dr = formEnterFaxDestination.ShowDialog();
                m_mainForm.TopMost = myTopMost;

                m_isShowingFaxNumberPrompt = false;
                if (dr != DialogResult.OK)
                {
                    return;
                }

                // The number is read back from the dialog, so any edit the user made there is used
                // for every job.
                string sFax = formEnterFaxDestination.FaxNumber;
                // Settings are read again here so that changes made since the constructor ran
                // apply to this batch.
                m_countOfAllowedConcurrentFaxes = Math.Max(1, Properties.Settings.Default.FaxSimultaneousTransmissions);
                m_logger.Debug("Allowed concurrent fax count: {0}", m_countOfAllowedConcurrentFaxes);

                m_maxRetryCount = Properties.Settings.Default.FaxMaxRetryCount;

                // The text file from the printer is deleted right away, since only the PDFs are
                // sent.
                if (deletePdfAfterSent && !string.IsNullOrEmpty(textFile))
                {
                    DeleteTemporaryFaxFile(textFile);
                }

                List<UccFaxRetryInfo> faxRetryInfoList = new List<UccFaxRetryInfo>();
                foreach (string pdfFile in pdfFiles)
                {
                    // The empty fax id is set later: first a local GUID when the job starts, then
                    // the server id. The default report path means manual faxes are written to the
                    // CSV report too.
                    var faxRetryInfo = new UccFaxRetryInfo(string.Empty, sFax, pdfFile, deletePdfAfterSent, m_defaultFaxResultFilePath, isSerialFax: false, string.Empty);
                    faxRetryInfoList.Add(faxRetryInfo);
                }

                // These jobs go in ahead of any auto-retry jobs, which sends them before older
                // failed ones.
                ScheduleFaxJobsBeforeFirstErrorFax(faxRetryInfoList);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
            finally
            {
                formEnterFaxDestination.Dispose();
                m_isShowingFaxNumberPrompt = false;
            }
        }

        /// <summary>
        /// Reads rows of "number, pdf path" from a CSV file, cleans each number, and queues one
        /// serial job per valid row. Results are reported to serialFaxOutputFile.
        /// </summary>
        internal void SendSerialFax(string serialFaxInputFile, string serialFaxOutputFile, bool deletePdfAfterSent, int countOfConcurrentSerialFaxes)
        {
            if (!m_serverConnection.IsPermissionGranted("fax"))
            {
                XtraMessageBox.Show(m_mainForm, UccUtils.GetString("MessageMissingPermissionFax"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                m_logger.Info("Read serial fax input from file {0}", serialFaxInputFile);

                // Fields may be split by comma or semicolon, and quoted fields may contain either
                // one.
                var csvParser = new TextFieldParser(serialFaxInputFile);
                csvParser.TextFieldType = FieldType.Delimited;
                csvParser.Delimiters = new string[] { ",", ";" };
                csvParser.HasFieldsEnclosedInQuotes = true;

                List<UccFaxRetryInfo> faxRetryInfoList = new List<UccFaxRetryInfo>();
                while (!csvParser.EndOfData)
                {
                    string[] fields = csvParser.ReadFields();
                    // Rows with fewer than two fields are skipped. Any extra fields are ignored.
                    if (fields == null || fields.Length < 2)
                    {
                        continue;
                    }

                    string rawFaxPhoneNumber = fields[0];

                    // A number that is empty after cleaning skips the row. The raw value is kept
                    // on the job as the original number for the report.
                    string cleanedAndFixedFaxPhoneNumber = m_serverConnection.PhoneClient.CleanAndFixDialstring(rawFaxPhoneNumber, UccPhoneNumberSource.IsUserInput);

                    if (string.IsNullOrEmpty(cleanedAndFixedFaxPhoneNumber))
                    {
                        m_logger.Warn("Cleaned fax number is empty. Orignal number: {0}", rawFaxPhoneNumber);
                        continue;
                    }

                    string faxFile = fields[1];
                    if (string.IsNullOrEmpty(faxFile))
                    {
                        m_logger.Warn("No fax file name. Fax number: {0}", rawFaxPhoneNumber);
                        continue;
                    }


                    // The extension check ignores case, so "a.PDF" is accepted and "a.tif" is
                    // skipped with a warning.
                    string fileExtension = Path.GetExtension(faxFile).ToLower();
                    if (fileExtension != ".pdf")
                    {
                        m_logger.Warn("No pdf file name: {0}", faxFile);
                        continue;
                    }

                    try
                    {
                        if (!File.Exists(faxFile))
                        {
                            m_logger.Warn("Pdf file not found: {0}", faxFile);
                            continue;
                        }
                    }
                    catch (Exception e)
                    {
                        m_logger.ErrorException(string.Format("Pdf file not found: {0}", faxFile), e);
                        continue;
                    }

                    m_logger.Trace("Send fax to number: {0}, original number: {1}, file: {2}", cleanedAndFixedFaxPhoneNumber, rawFaxPhoneNumber, faxFile);


                    // Serial jobs are never offered a retry prompt, and on final failure their
                    // file is never deleted (see OnFaxError).
                    UccFaxRetryInfo faxRetryInfo = new UccFaxRetryInfo(string.Empty, cleanedAndFixedFaxPhoneNumber, faxFile, deletePdfAfterSent, serialFaxOutputFile, isSerialFax: true, rawFaxPhoneNumber);
                    faxRetryInfoList.Add(faxRetryInfo);
                }

                m_logger.Info("Parsed {0} entries from file {1}", faxRetryInfoList.Count, serialFaxInputFile);

                // Takes the larger of the caller's count and the setting. For example, a caller
                // count of 4 with a setting of 2 gives 4.
                m_countOfAllowedConcurrentFaxes = Math.Max(countOfConcurrentSerialFaxes, Properties.Settings.Default.FaxSimultaneousTransmissions);
                m_logger.Info("Allowed concurrent fax count: {0}", countOfConcurrentSerialFaxes);

                m_maxRetryCount = Properties.Settings.Default.FaxMaxRetryCount;

                ScheduleFaxJobsBeforeFirstErrorFax(faxRetryInfoList);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);

                // An error box is shown only when the destination dialog is not open. The box gets
                // a new TopMost owner form so it is not hidden behind other windows.
                if (!m_isShowingFaxNumberPrompt)
                {
                    XtraMessageBox.Show(new Form { TopMost = true }, ex.Message, UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Returns a new list made under the lock, so callers can enumerate it freely. The job
        /// objects in it are the same instances the queue holds.
        /// </summary>
        internal List<UccFaxRetryInfo> GetWaitingFaxes()
        {
            lock (m_lock)
            {
                return new List<UccFaxRetryInfo>(m_faxWaitingQueue);
            }
        }

        /// <summary>
        /// Counts jobs that are waiting and jobs that are in progress, so the result is true while
        /// any job is still at the server.
        /// </summary>
        internal bool AreFaxesWaitingInQueue()
        {
            lock (m_lock)
            {
                return ((m_faxWaitingQueue.Count + m_faxInProgressMap.Count) != 0);
            }
        }

        /// <summary>
        /// Only jobs that are still waiting can be removed. Jobs already started, or not in the
        /// list, are ignored. The queue is then saved and listeners are notified.
        /// </summary>
        internal void RemoveWaitingFaxes(List<UccFaxRetryInfo> faxRetryInfos)
        {
            if (faxRetryInfos == null)
            {
                return;
            }

            lock (m_lock)
            {
                foreach (var faxRetryInfo in faxRetryInfos)
                {
                    m_faxWaitingQueue.Remove(faxRetryInfo);
                }
            }

            SaveFaxQueue();
            SendFaxQueueChangedEvent();
        }

        internal void OnFaxStateChangedEvent(UccFaxStateChangedEvent faxStateChangedEvent)
        {
            // The state is recorded first so that the report row written by OnFaxSent or
            // OnFaxError holds the final state. Other states, such as sending or queued, only
            // update this field.
            SetLastFaxState(faxStateChangedEvent);

            // Only finished states are handled: sent, and four error states. Every other state
            // falls through.
            switch (faxStateChangedEvent.Fax.State)
            {
                case UccFaxState.FaxSent:
                    OnFaxSent(faxStateChangedEvent);
                    break;

                case UccFaxState.FaxFailed:
                case UccFaxState.FaxNoAnswer:
                case UccFaxState.FaxBusy:
                case UccFaxState.FaxNoFaxDevice:
                    OnFaxError(faxStateChangedEvent);
                    break;
            }
        }

        /// <summary>
        /// A removed fax frees a concurrency slot, so the next waiting job is tried.
        /// </summary>
        internal void OnFaxRemovedEvent(UccFaxRemovedEvent faxRemovedEvent)
        {
            SendNextFaxFromWaitingQueue();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The map is keyed by server fax id once submission succeeds, so events for unknown ids
        /// change nothing.
        /// </summary>
        private void SetLastFaxState(UccFaxStateChangedEvent faxStateChangedEvent)
        {
            lock (m_lock)
            {
                if (m_faxInProgressMap.TryGetValue(faxStateChangedEvent.Fax.Id, out UccFaxRetryInfo faxRetryInfo))
                {
                    faxRetryInfo.LastFaxState = faxStateChangedEvent.Fax.State;
                }
            }
        }

        /// <summary>
        /// Finishes a successful job: it removes the job from the map, deletes the temporary PDF if
        /// no other job still uses it, writes the report row, and shows a tray message.
        /// </summary>
        private void OnFaxSent(UccAPI.UccFaxStateChangedEvent faxStateChangedEvent)
        {
            // The event's called number is used only when the job is not in the map. In that case
            // faxRetryInfo stays null, so no report row is written, but the tray message is still
            // shown.
            string phoneNumber = faxStateChangedEvent.Fax.CalledNumber;
            UccFaxRetryInfo faxRetryInfo = null;
            lock (m_lock)
            {
                if (m_faxInProgressMap.TryGetValue(faxStateChangedEvent.Fax.Id, out faxRetryInfo))
                {
                    // The job is removed before the search below, so it cannot match its own file.
                    m_faxInProgressMap.Remove(faxStateChangedEvent.Fax.Id);

                    phoneNumber = faxRetryInfo.PhoneNumber;

                    // If needed, delete (sent) temporary pdf file
                    if (faxRetryInfo.DeletePdfAfterSent)
                    {
                        // The same PDF can belong to several jobs (for example, one file sent to
                        // several numbers), so it is deleted only after the last job that uses it
                        // has been sent.
                        bool usedInOtherFaxJob = false;
                        foreach (UccFaxRetryInfo info in m_faxInProgressMap.Values)
                        {
                            if (info.FaxFile == faxRetryInfo.FaxFile)
                            {
                                usedInOtherFaxJob = true;
                                break;
                            }
                        }

                        if (!usedInOtherFaxJob)
                        {
                            foreach (UccFaxRetryInfo info in m_faxWaitingQueue)
                            {
                                if (info.FaxFile == faxRetryInfo.FaxFile)
                                {
                                    usedInOtherFaxJob = true;
                                    break;
                                }
                            }
                        }

                        if (!usedInOtherFaxJob)
                        {
                            DeleteTemporaryFaxFileWhenNotUsedInOtherFaxJob(faxRetryInfo.FaxFile);
                        }
                    }
                }
            }

            // Write fax result
            WriteFaxResultToCsvReportIfRequestested(faxRetryInfo, faxStateChangedEvent);

            // Show message
            string message = string.Format(UccUtils.GetString("FaxResultMessageSuccess"), phoneNumber);
            // This runs outside m_lock, so the UI call does not block other threads.
            m_mainForm.ShowStatusMessageOnTrayIcon(message, ToolTipIcon.Info, true, false);
        }

        /// <summary>
        /// Decides whether a failed job is retried automatically, offered a retry prompt, or
        /// reported as failed. It then either requeues the job or finishes it.
        /// </summary>
        private void OnFaxError(UccAPI.UccFaxStateChangedEvent faxStateChangedEvent)
        {
            string phoneNumber;
            bool offerRetry = false;
            bool doRetry = false;
            UccFaxRetryInfo faxRetryInfo = null;
            lock (m_lock)
            {
                if (!m_faxInProgressMap.TryGetValue(faxStateChangedEvent.Fax.Id, out faxRetryInfo))
                {
                    return;
                }

                phoneNumber = faxRetryInfo.PhoneNumber;

                // For a busy line, automatic retries come first and the prompt comes after them.
                // For no answer or failure, the prompt comes first. For no fax device, there is
                // never an automatic retry. For example, with a limit of 3, a busy job whose
                // counter is 1 retries automatically, and one whose counter is 3 gets the prompt
                // or fails.
                switch (faxStateChangedEvent.Fax.State)
                {
                    case UccAPI.UccFaxState.FaxBusy:
                        if (faxRetryInfo.RetryCount < m_maxRetryCount)
                        {
                            doRetry = true;
                        }
                        else if (!faxRetryInfo.IsSerialFax && Properties.Settings.Default.FaxPromptForRetryOnError)
                        {
                            offerRetry = true;
                        }
                        break;

                    case UccAPI.UccFaxState.FaxNoAnswer:
                    case UccAPI.UccFaxState.FaxFailed:
                        if (!faxRetryInfo.IsSerialFax && Properties.Settings.Default.FaxPromptForRetryOnError)
                        {
                            offerRetry = true;
                        }
                        else if (faxRetryInfo.RetryCount < m_maxRetryCount)
                        {
                            doRetry = true;
                        }
                        break;

                    case UccAPI.UccFaxState.FaxNoFaxDevice:
                        offerRetry = !faxRetryInfo.IsSerialFax && Properties.Settings.Default.FaxPromptForRetryOnError;
                        break;
                }
            }

            if (offerRetry)
            {
                string offerRetryFormat = UccUtils.GetString("FaxResultMessageFailedOfferRetry");
                string failedState = GetFaxResultString(faxStateChangedEvent.Fax.State);
                string offerRetryMessage = string.Format(offerRetryFormat, phoneNumber, failedState);

                // The prompt runs outside the lock. While the destination dialog is open, the
                // answer is taken as yes without asking. Only Yes retries; No and Cancel both
                // count as a final failure.
                doRetry = m_isShowingFaxNumberPrompt || XtraMessageBox.Show(m_mainForm, offerRetryMessage, UccUtils.GetString("ApplicationName"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes;
            }
            else if (!doRetry)
            {
                string failedFormat = UccUtils.GetString("FaxResultMessageFailed");
                string failedState = GetFaxResultString(faxStateChangedEvent.Fax.State);
                string message = string.Format(failedFormat, phoneNumber, failedState);
                // Serial jobs, prompting turned off in settings, or an open destination dialog
                // send the failure to the tray. Otherwise a modal box is shown.
                if (faxRetryInfo.IsSerialFax || !Properties.Settings.Default.FaxPromptForRetryOnError || m_isShowingFaxNumberPrompt)
                {
                    m_mainForm.ShowStatusMessageOnTrayIcon(message, ToolTipIcon.Error, true, false);
                }
                else
                {
                    XtraMessageBox.Show(m_mainForm, message, UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            lock (m_lock)
            {
                // A retried job gets a fresh timestamp in MoveFaxToWaitingQueue and is flagged as
                // an auto-retry, so it always waits m_minWaitTime. The immediate call after a
                // confirmed prompt starts only other eligible jobs in the freed slot, and this job
                // is picked up later by the timer or by another call.
                if (doRetry)
                {
                    faxRetryInfo.IsAutoRetry = true;
                    MoveFaxToWaitingQueue(faxRetryInfo);
                    if (offerRetry)
                    {
                        SendNextFaxFromWaitingQueue();
                    }
                }
                else
                {
                    // Finishes the job: it leaves the map and its result goes to the report.
                    m_faxInProgressMap.Remove(faxStateChangedEvent.Fax.Id);

                    WriteFaxResultToCsvReportIfRequestested(faxRetryInfo, faxStateChangedEvent);

                    // Serial jobs keep their PDF. Other jobs delete theirs only if they asked for
                    // deletion and no other job still uses the file.
                    if (faxRetryInfo.IsSerialFax)
                    {
                        return;
                    }

                    if (!faxRetryInfo.DeletePdfAfterSent)
                    {
                        return;
                    }

                    DeleteTemporaryFaxFileWhenNotUsedInOtherFaxJob(faxRetryInfo.FaxFile);
                }
            }

        }

        /// <summary>
        /// Appends one semicolon-separated row with quoted fields to the job's report file. It
        /// writes nothing when the job is null or has no report path.
        /// </summary>
        private void WriteFaxResultToCsvReportIfRequestested(UccFaxRetryInfo faxRetryInfo, UccFaxStateChangedEvent faxStateChangedEvent)
        {
            if (faxRetryInfo == null)
            {
                return;
            }

            // This path is the serial output file for serial jobs, or m_defaultFaxResultFilePath
            // for manual ones.
            if (string.IsNullOrEmpty(faxRetryInfo.SerialFaxResultFileFullPath))
            {
                return;
            }

            try
            {
                // (original-number);(number);(file);(state);(retry-count);(sent-pages/pages);(time)
                string lineToWrite = string.Format("\"{0}\";\"{1}\";\"{2}\";\"{3}\";\"{4}\";\"{5}/{6}\";\"{7}\"{8}",
                    faxRetryInfo.OriginalPhoneNumberFromCsvFile,
                    faxRetryInfo.PhoneNumber,
                    faxRetryInfo.FaxFile,
                    faxRetryInfo.LastFaxState,
                    faxRetryInfo.RetryCount,
                    faxStateChangedEvent.Fax.SentPages,
                    faxStateChangedEvent.Fax.TotalPages,
                    faxStateChangedEvent.Fax.Timestamp,
                    Environment.NewLine);

                // A separate lock serializes appends from concurrent event threads without holding
                // m_lock during file I/O. Append mode creates the file if it does not exist, and
                // write errors are only logged.
                lock (m_csvReportWriterLock)
                {
                    using (StreamWriter streamWriter = new StreamWriter(faxRetryInfo.SerialFaxResultFileFullPath, append: true))
                    {
                        streamWriter.Write(lineToWrite);
                        streamWriter.Flush();
                    }
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException(string.Format("Write CSV report to {0}", faxRetryInfo.SerialFaxResultFileFullPath), e);
            }
        }


        /// <summary>
        /// Adds new jobs ahead of the first auto-retry job, saves and notifies, then tries to start
        /// jobs.
        /// </summary>
        private void ScheduleFaxJobsBeforeFirstErrorFax(List<UccFaxRetryInfo> faxJobs)
        {
            lock (m_lock)
            {
                // Retried jobs are always appended at the end, so the first auto-retry job marks
                // where the retries begin. For example, with [A, R1, R2] and new jobs [X, Y], the
                // list becomes [A, X, Y, R1, R2]. With no retries, the new jobs are simply
                // appended.
                int indexFirstError = -1;
                int localCount = m_faxWaitingQueue.Count;
                for (int i = 0; i < localCount; i++)
                {
                    if (m_faxWaitingQueue[i].IsAutoRetry)
                    {
                        indexFirstError = i;
                        break;
                    }
                }

                if (indexFirstError == -1)
                {
                    m_faxWaitingQueue.AddRange(faxJobs);
                }
                else
                {
                    m_faxWaitingQueue.InsertRange(indexFirstError, faxJobs);
                }
            }

            SaveFaxQueue();
            SendFaxQueueChangedEvent();

            SendNextFaxFromWaitingQueue();
        }

        /// <summary>
        /// Moves a job back to the end of the waiting list with a cleared id and a higher retry
        /// counter, then saves and notifies. The C# lock is reentrant, so callers that already hold
        /// m_lock can call this.
        /// </summary>
        private void MoveFaxToWaitingQueue(UccFaxRetryInfo faxRetryInfo, bool isFromPersistedFaxQueue = false)
        {
            if (faxRetryInfo == null)
            {
                return;
            }

            lock (m_lock)
            {
                // The job may be keyed by its local GUID or by its server id. Either is removed
                // here before the id is cleared.
                m_faxInProgressMap.Remove(faxRetryInfo.FaxId);
                faxRetryInfo.FaxId = string.Empty;

                // Jobs restored from the file also pass through here, so each load raises their
                // retry counter by one.
                faxRetryInfo.IncrementRetryCounter();
                // Restored jobs keep their stored timestamp, so their minimum wait runs from the
                // original failure and not from the restart.
                if (!isFromPersistedFaxQueue)
                {
                    faxRetryInfo.Timestamp = DateTime.Now;
                }
                m_faxWaitingQueue.Add(faxRetryInfo);
            }

            SaveFaxQueue();
            SendFaxQueueChangedEvent();
        }

        /// <summary>
        /// Timer callback on a thread-pool thread. It lets aged auto-retry jobs and jobs blocked by
        /// a missing login start without waiting for another event.
        /// </summary>
        private void OnRetryTimer(object state)
        {
            SendNextFaxFromWaitingQueue();
        }


        /// <summary>
        /// Starts as many waiting jobs as there are free concurrency slots. Each job is reserved
        /// under the lock and then submitted on a background task. The loop stops when not logged
        /// in, when all slots are full, when the list is empty, or when only auto-retry jobs
        /// younger than m_minWaitTime are left.
        /// </summary>
        private void SendNextFaxFromWaitingQueue()
        {
            while (true)
            {
                UccFaxRetryInfo faxRetryInfo = null;

                // Without a login, nothing leaves the queue. The timer or a later event tries
                // again.
                if (m_serverConnection.ServerConnectionState != UccServerConnectionState.ConnectionStateLoggedIn)
                {
                    break;
                }

                lock (m_lock)
                {
                    if (m_faxInProgressMap.Count >= m_countOfAllowedConcurrentFaxes)
                    {
                        break;
                    }

                    if (m_faxWaitingQueue.Count == 0)
                    {
                        break;
                    }

                    DateTime now = DateTime.Now;

                    // Takes the first job in list order that is ready. A new job is always ready,
                    // and an auto-retry job is ready only after 60 s. For example, a retry stamped
                    // 40 s ago is skipped and a later new job is taken.
                    foreach (UccFaxRetryInfo currFaxRetryInfo in m_faxWaitingQueue)
                    {
                        if (currFaxRetryInfo.IsAutoRetry)
                        {
                            if ((now - currFaxRetryInfo.Timestamp) < m_minWaitTime)
                            {
                                continue;
                            }
                        }

                        faxRetryInfo = currFaxRetryInfo;
                        break;
                    }

                    if (faxRetryInfo == null)
                    {
                        break;
                    }


                    m_faxWaitingQueue.Remove(faxRetryInfo);
                    // A local GUID key puts the job in the map before the asynchronous submit, so
                    // the count check above already includes it and the next pass cannot go over
                    // the limit.
                    faxRetryInfo.FaxId = Guid.NewGuid().ToString();
                    m_faxInProgressMap[faxRetryInfo.FaxId] = faxRetryInfo;
                }

                // The queue is saved and listeners are notified outside the lock, before the
                // submit runs.
                SaveFaxQueue();
                SendFaxQueueChangedEvent();

                // Send fax
                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // faxRetryInfo is declared inside the loop body, so each task captures its
                        // own job even though the loop goes on.
                        var serverFaxId = m_serverConnection.SendFax(faxRetryInfo.PhoneNumber, string.Empty, string.Empty, faxRetryInfo.FaxFile); //Server-Fax-Id
                        lock (m_lock)
                        {
                            // An empty server id counts as a failed submit. The job goes back to
                            // the waiting queue with its retry counter increased. Exceptions from
                            // SendFax are logged, and the job is likewise moved back to the
                            // waiting queue.
                            if (string.IsNullOrEmpty(serverFaxId))
                            {
                                MoveFaxToWaitingQueue(faxRetryInfo);
                            }
                            else
                            {
                                // On success, the key changes from the local GUID to the server
                                // id, so later state events, which carry the server id, find the
                                // job.
                                string localFaxId = faxRetryInfo.FaxId;
                                faxRetryInfo.FaxId = serverFaxId;
                                m_faxInProgressMap[serverFaxId] = faxRetryInfo;
                                m_faxInProgressMap.Remove(localFaxId);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // The job is moved back under its current key, the local GUID.
                        m_logger.ErrorException("Sending fax", e);
                        MoveFaxToWaitingQueue(faxRetryInfo);
                    }
                });
            }
        }

        /// <summary>
        /// Uses a null-conditional invoke, so the event is only raised when a handler is attached.
        /// </summary>
        private void SendFaxQueueChangedEvent()
        {
            FaxQueueChanged?.Invoke(this, new EventArgs());
        }


        /// <summary>
        /// Deletes the file only when no in-progress or waiting job refers to it. The check and the
        /// delete are done under m_lock, so no job can be queued for the file in between. Paths are
        /// compared as exact strings.
        /// </summary>
        private void DeleteTemporaryFaxFileWhenNotUsedInOtherFaxJob(string tempFileName)
        {
            lock (m_lock)
            {
                foreach (UccFaxRetryInfo item in m_faxInProgressMap.Values)
                {
                    if (item.FaxFile == tempFileName)
                    {
                        return;
                    }
                }

                foreach (UccFaxRetryInfo item in m_faxWaitingQueue)
                {
                    if (item.FaxFile == tempFileName)
                    {
                        return;
                    }
                }

                DeleteTemporaryFaxFile(tempFileName);
            }
        }

        /// <summary>
        /// Does nothing when the file is already gone. Failures to delete are logged as warnings
        /// and not thrown.
        /// </summary>
        private void DeleteTemporaryFaxFile(string tempFileName)
        {
            if (!File.Exists(tempFileName))
            {
                return;
            }

            try
            {
                File.Delete(tempFileName);
            }
            catch (Exception e)
            {
                m_logger.Warn("Could not delete temporary fax file {0}, {1}", tempFileName, e.Message);
            }
        }

        /// <summary>
        /// Maps a fax state to a localized text for messages. States that are not listed return an
        /// empty string.
        /// </summary>
        internal static string GetFaxResultString(UccAPI.UccFaxState faxState)
        {
            switch (faxState)
            {
                case UccAPI.UccFaxState.FaxSent:
                    return UccUtils.GetString("FaxStateSent");
                case UccAPI.UccFaxState.FaxFailed:
                    return UccUtils.GetString("FaxStateNoFile");
                case UccAPI.UccFaxState.FaxBusy:
                    return UccUtils.GetString("FaxStateBusy");
                case UccAPI.UccFaxState.FaxNoAnswer:
                    return UccUtils.GetString("FaxStateNoAnswer");
                case UccAPI.UccFaxState.FaxNoFaxDevice:
                    return UccUtils.GetString("FaxStateNoFaxDevice");
                    return UccUtils.GetString("FaxStateFailed");
                case UccAPI.UccFaxState.FaxWating:
                    return UccUtils.GetString("FaxStateWaiting");
                case UccAPI.UccFaxState.FaxProceeding:
                    return UccUtils.GetString("FaxStateProceeding");
                case UccAPI.UccFaxState.FaxSending:
                    return UccUtils.GetString("FaxStateSending");
                case UccFaxState.FaxQueued:
                    return UccUtils.GetString("FaxStateQueued");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Same mapping as GetFaxResultString, but uses the queue-table resources. A nonzero retry
        /// count is added through a format resource. For example, busy with a count of 2 becomes
        /// that format filled with the busy text and 2.
        /// </summary>
        internal static string GetFaxResultStringForQueueTable(UccAPI.UccFaxState faxState, int retryCount)
        {
            string result;

            switch (faxState)
            {
                case UccAPI.UccFaxState.FaxSent:
                    result = UccUtils.GetString("FaxQueueSent");
                    break;
                case UccAPI.UccFaxState.FaxFailed:
                    result = UccUtils.GetString("FaxQueueNoFile");
                    break;
                case UccAPI.UccFaxState.FaxBusy:
                    result = UccUtils.GetString("FaxQueueBusy");
                    break;
                case UccAPI.UccFaxState.FaxNoAnswer:
                    result = UccUtils.GetString("FaxQueueNoAnswer");
                    break;
                case UccAPI.UccFaxState.FaxNoFaxDevice:
                    result = UccUtils.GetString("FaxQueueNoFaxDevice");
                    break;
                    result = UccUtils.GetString("FaxQueueFailed");
                    break;
                case UccAPI.UccFaxState.FaxWating:
                    result = UccUtils.GetString("FaxQueueWaiting");
                    break;
                case UccAPI.UccFaxState.FaxProceeding:
                    result = UccUtils.GetString("FaxQueueProceeding");
                    break;
                case UccAPI.UccFaxState.FaxSending:
                    result = UccUtils.GetString("FaxQueueSending");
                    break;
                case UccFaxState.FaxQueued:
                    result = UccUtils.GetString("FaxQueueQueued");
                    break;
                default:
                    result = string.Empty;
                    break;
            }

            // Zero means the job has never been retried, so the plain state text is returned.
            if (retryCount == 0)
            {
                return result;
            }

            return string.Format(UccUtils.GetString("FaxQueueResultWithCount"), result, retryCount);
        }

        /// <summary>
        /// Writes the waiting list, and only the waiting list, to faxqueue.xml in the app settings
        /// directory. Jobs in progress are not saved. Errors are logged and not thrown.
        /// </summary>
        internal void SaveFaxQueue()
        {
            try
            {
                string fileName = Path.Combine(UccSettingsLoader.GetSettingsDirectory("App"), "faxqueue.xml");
                UccFaxRetryInfos faxRetryInfos = new UccFaxRetryInfos();
                faxRetryInfos.RetryInfos = new List<UccFaxRetryInfo>();

                // The message is logged only when at least one job is written. An empty list still
                // overwrites the file with an empty collection.
                bool isLogged = true;
                foreach (UccFaxRetryInfo faxRetryInfo in m_faxWaitingQueue)
                {
                    faxRetryInfos.RetryInfos.Add(faxRetryInfo);
                    isLogged = false;
                }

                if (!isLogged)
                {
                    m_logger.Info("Save fax queue to file {0}", fileName);
                }

                var serializer = new XmlSerializer(typeof(UccFaxRetryInfos));
                // append is false, so each save replaces the whole file as UTF-8 XML.
                using (var tw = new StreamWriter(fileName, false, System.Text.Encoding.UTF8))
                {
                    serializer.Serialize(tw, faxRetryInfos);
                }
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
        }

        /// <summary>
        /// Restores jobs saved by SaveFaxQueue and then tries to send them. A missing file, or a
        /// deserialized null, leaves the queue unchanged.
        /// </summary>
        internal void LoadFaxQueue()
        {
            try
            {
                string filename = Path.Combine(UccSettingsLoader.GetSettingsDirectory("App"), "faxqueue.xml");
                if (!File.Exists(filename))
                {
                    return;
                }

                var serializer = new XmlSerializer(typeof(UccFaxRetryInfos));

                UccFaxRetryInfos faxRetryInfos = null;
                using (var tr = new StreamReader(filename, System.Text.Encoding.UTF8))
                {
                    faxRetryInfos = (UccFaxRetryInfos)serializer.Deserialize(tr);
                }

                if (faxRetryInfos == null)
                {
                    return;
                }

                bool isLogged = false;
                // Each restored job is appended after any jobs already waiting, and the queue is
                // saved and listeners are notified once per job.
                foreach (UccFaxRetryInfo item in faxRetryInfos.RetryInfos)
                {
                    MoveFaxToWaitingQueue(item, isFromPersistedFaxQueue: true);
                    isLogged = true;
                }

                if (isLogged)
                {
                    m_logger.Info("Load fax queue from " + filename);
                }

                // Jobs without the auto-retry flag can start at once. Restored retries still wait
                // out m_minWaitTime from their saved timestamp.
                SendNextFaxFromWaitingQueue();
            }
            catch (Exception e)
            {
                m_logger.ErrorException("", e);
            }
        }
        #endregion

        #region "Variables"

        /// <summary>
        /// Ordered waiting list: new jobs come before the first auto-retry job, and retries are
        /// appended at the end. Guarded by m_lock.
        /// </summary>
        private readonly List<UccFaxRetryInfo> m_faxWaitingQueue = new List<UccFaxRetryInfo>();
        /// <summary>
        /// Jobs submitted or being submitted, keyed first by a local GUID and then by the server
        /// fax id. Its count is the number of used concurrency slots.
        /// </summary>
        private readonly Dictionary<string, UccFaxRetryInfo> m_faxInProgressMap = new Dictionary<string, UccFaxRetryInfo>();

        /// <summary>
        /// Minimum time, 60 s, that an auto-retry job waits after its timestamp before it may start
        /// again.
        /// </summary>
        private readonly TimeSpan m_minWaitTime = new TimeSpan(0, 0, 60);

        /// <summary>
        /// Due time and period of the retry timer, in milliseconds.
        /// </summary>
        private const int m_retryTimerTimeout = 15000;

        private readonly FormMain m_mainForm;
        private readonly DevExpress.XtraBars.BarManager m_barManager;
        private readonly UccServerConnection m_serverConnection;
        /// <summary>
        /// Highest retry counter value that still allows an automatic retry.
        /// </summary>
        private int m_maxRetryCount = 3; // Default Value will be overridden when settings are loaded

        /// <summary>
        /// Runs OnRetryTimer every m_retryTimerTimeout ms until Dispose.
        /// </summary>
        private System.Threading.Timer m_retryTimer;

        private const int m_DefaultCountOfAllowedConcurrentFaxes = 1;
        /// <summary>
        /// Maximum number of jobs in the in-progress map at the same time. It is set again by each
        /// send path before jobs are queued.
        /// </summary>
        private int m_countOfAllowedConcurrentFaxes = m_DefaultCountOfAllowedConcurrentFaxes;

        /// <summary>
        /// Report path for manual faxes. It is empty if the logging directory could not be
        /// prepared.
        /// </summary>
        private string m_defaultFaxResultFilePath;
        /// <summary>
        /// Serializes appends to CSV report files, separately from m_lock.
        /// </summary>
        private object m_csvReportWriterLock = new object();

        /// <summary>
        /// Guards m_faxWaitingQueue, m_faxInProgressMap and the job fields changed along with them.
        /// </summary>
        private readonly object m_lock = new object();

        /// <summary>
        /// True only while the destination dialog is open. It changes how errors and retry prompts
        /// are shown.
        /// </summary>
        private bool m_isShowingFaxNumberPrompt;

        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();
        #endregion
    }

}
