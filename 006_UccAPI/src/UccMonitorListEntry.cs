/*
 * Builds a serializable monitor call list entry from a server MonitorListEntry. Caller, called and
 * callback numbers are stripped of the own country code when configured, start and end times go
 * through the UCI timestamp conversion, and the duration is truncated to whole seconds. Any
 * exception during construction is swallowed, leaving the remaining properties at their defaults.
 */
using de.cyteren.integration.uci.java.v30.types;
using java.util;
using System;
using System.Runtime.Serialization;

namespace UccAPI
{
    [DataContract(Name = "UccMonitorListEntry")]
    public class UccMonitorListEntry
    {
        #region Public properties

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string CdrId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool HasName { get; set; }

        [DataMember]
        public string GroupName { get; set; }

        [DataMember]
        public string PhoneNumber { get; set; }

        [DataMember]
        public string CallerNumber { get; set; }

        [DataMember]
        public string CalledNumber { get; set; }

        [DataMember]
        public string CallbackNumber { get; set; }

        [DataMember]
        public DateTime StartTime { get; set; }

        [DataMember]
        public DateTime EndTime { get; set; }

        [DataMember]
        public DateTime Timestamp { get; set; }

        [DataMember]
        public TimeSpan Duration { get; set; }

        [DataMember]
        public string FormattedDuration { get; set; }

        #endregion

        internal UccMonitorListEntry(MonitorListEntry entry, UccPhoneNumberConverter phoneNumberConverter)
        {
            // An exception partway leaves the properties set so far and defaults for the rest.
            try
            {
                this.Id = entry.getId();
                this.CdrId = entry.getCdrId();

                CallerNumber = phoneNumberConverter.StripOwnCountryCodeIfConfigured(entry.getCallercallerid(), UccPhoneNumberSource.IsUciCallList);
                CalledNumber = phoneNumberConverter.StripOwnCountryCodeIfConfigured(entry.getCalledcallerid(), UccPhoneNumberSource.IsUciCallList);
                CallbackNumber = phoneNumberConverter.StripOwnCountryCodeIfConfigured(entry.getCallbacknumber(), UccPhoneNumberSource.IsUciCallList);

                // PhoneNumber is the already stripped callback number passed through the same
                // conversion a second time.
                this.PhoneNumber = phoneNumberConverter.StripOwnCountryCodeIfConfigured(this.CallbackNumber, UccPhoneNumberSource.IsUciCallList);

                // For a monitored record, that name is the of the user-group:
                this.GroupName = string.Empty;

                // The name is built from both numbers, for example "100 / 200" for caller 100 and
                // called 200.
                this.Name = this.CallerNumber + " / " + this.CalledNumber;

                // HasName is false when the callback number equals the caller or the called
                // number, and true otherwise.
                if (this.CallerNumber == this.CallbackNumber ||
                    this.CalledNumber == this.CallbackNumber)
                {
                    this.HasName = false;
                }
                else
                {
                    this.HasName = true;
                }

                this.StartTime = UccUtils.ConvertUciTimestampWithAdjustment(entry.getMonitortimestart());
                this.EndTime = UccUtils.ConvertUciTimestampWithAdjustment(entry.getMonitortimeend());
                this.Timestamp = this.StartTime;

                // Integer division drops the part below 1000 before scaling back, so a value of
                // 12345 becomes 12000 and gives a duration of 12 s.
                this.Duration = TimeSpan.FromMilliseconds((entry.getDuration() / 1000L) * 1000L);
                this.FormattedDuration = UccUtils.TimespanToString(this.Duration);
            }
            catch (Exception)
            {
            }
        }
    }
}
