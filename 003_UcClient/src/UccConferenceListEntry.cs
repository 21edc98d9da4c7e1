/*
 * Wraps a server-side conference summary for display in a list, copying its name and flags and
 * converting its start time, with a null start time passed as 0 and null flags read as false. The
 * original summary stays available through Summary.
 */
using IO.Swagger.Model;
using System;
using UccAPI;

namespace UcClient
{
    public class UccConferenceListEntry
    {
        public UccConferenceListEntry(ManagedConferenceSummary managedConferenceSummaryy)
        {
            Name = managedConferenceSummaryy.Name;
            Timestamp = FormEditConference.FromJavaTimestamp(managedConferenceSummaryy.StartTime.GetValueOrDefault(0));
            IsActive = managedConferenceSummaryy.IsActive.GetValueOrDefault(false);
            IsTerminated = managedConferenceSummaryy.IsTerminated.GetValueOrDefault(false);
            IsReadOnly = managedConferenceSummaryy.IsReadonly.GetValueOrDefault(false);
            Summary = managedConferenceSummaryy;
        }

        public bool IsActive;
        public bool IsReadOnly;
        public bool IsTerminated;
        public ManagedConferenceSummary Summary;

        /// <summary>
        /// While the conference is active the getter appends a localized suffix in parentheses,
        /// e.g. Name "Weekly" becomes "Weekly (&lt;suffix&gt;)". The setter writes Name directly,
        /// so the suffix is never stored.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!IsActive)
                    return Name;

                string conferenceNameSuffixStarted = UccUtils.GetString("ConferenceNameSuffixStarted");

                return $"{Name} ({conferenceNameSuffixStarted})";
            }

            set => Name = value;
        }

        public string Name { get; set; }

        public DateTime Timestamp { get; set; }

        public bool CanEdit => !IsReadOnly;

        /// <summary>
        /// True only when not active and the start time is later than the local clock, so a
        /// conference whose start has already passed cannot be started from here.
        /// </summary>
        public bool CanStart => !IsActive && Timestamp > DateTime.Now;
    }
}
