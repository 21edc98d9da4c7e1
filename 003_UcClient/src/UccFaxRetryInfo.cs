using System;
using System.Collections.Generic;
using UccAPI;

namespace UcClient
{
    /// <summary>
    /// A fax waiting in the client's outbox or being sent: number, PDF file, retries so far and
    /// the last state the server reported. The outbox tab of the fax list shows these rows; the
    /// queue stores them with XmlSerializer, hence the public setters and parameterless constructor.
    /// </summary>
    public class UccFaxRetryInfo
    {
        public UccFaxRetryInfo()
        {
            Timestamp = DateTime.Now;
        }

        public UccFaxRetryInfo(string faxId, string phoneNumber, string faxFile, bool deletePdfAfterSent, string serialFaxResultFileFullPath,
            bool isSerialFax, string originalPhoneNumberFromCsvFile) : this()
        {
            FaxId = faxId;
            PhoneNumber = phoneNumber;
            FaxFile = faxFile;
            DeletePdfAfterSent = deletePdfAfterSent;
            SerialFaxResultFileFullPath = serialFaxResultFileFullPath;
            IsSerialFax = isSerialFax;
            OriginalPhoneNumberFromCsvFile = originalPhoneNumberFromCsvFile;
        }

        public string FaxId { get; set; }
        public string PhoneNumber { get; set; }
        public string OriginalPhoneNumberFromCsvFile { get; set; }
        public string FaxFile { get; set; }
        public bool DeletePdfAfterSent { get; set; }
        public bool IsSerialFax { get; set; }
        public string SerialFaxResultFileFullPath { get; set; }
        public string GroupName { get; set; }
        public bool IsAutoRetry { get; set; }
        public int RetryCount { get; set; }
        public UccFaxState LastFaxState { get; set; }

        /// <summary>When the fax was queued or last retried.</summary>
        public DateTime Timestamp { get; set; }

        public void IncrementRetryCounter()
        {
            RetryCount++;
        }
    }

    /// <summary>The waiting faxes as the fax queue saves them.</summary>
    public class UccFaxRetryInfos
    {
        public List<UccFaxRetryInfo> RetryInfos { get; set; }
    }
}
