/*
 * Turns one VoicemailListEntry into a serializable data contract object. The constructor copies
 * ids, numbers and mailbox data, looks up the group name in the supplied dictionary and maps the
 * folder by ordinal. It also derives a display name with a HasName flag and converts the start
 * time and duration. Every step sits in one try block with an empty catch, so an exception leaves
 * the remaining properties at their defaults instead of failing construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using de.cyteren.integration.uci.java.v30.types;
using System.Runtime.Serialization;

namespace UccAPI
{
#pragma warning disable 1591
    /// <summary>
    /// Single Voicemail-Entry for Voicemail List
    /// </summary>
    [DataContract(Name = "UccVoicemailListEntry")]
    public class UccVoicemailListEntry
    {
        /// <summary>
        /// Contructor
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="groupNameDictionary"></param>
        /// <param name="phoneNumberConverter"></param>
        internal UccVoicemailListEntry(VoicemailListEntry entry, Dictionary<String,String> groupNameDictionary, UccPhoneNumberConverter phoneNumberConverter)
        {
            try
            {
                Id = entry.getId();
                CdrId = entry.getCdrId();

                GroupId = entry.getGroupId();
                // This default holds for entries with no group id.
                GroupName = String.Empty;

                IsGroupCall = entry.isGroupCall();

                if (!String.IsNullOrEmpty(GroupId))
                {
                    var groupName = String.Empty;
                    // TryGetValue sets the out value to null when the key is absent, so an unknown
                    // group id leaves GroupName null rather than empty.
                    groupNameDictionary.TryGetValue(GroupId, out groupName);
                    GroupName = groupName;
                }

                MailboxId = entry.getMailboxId();
                MailboxName = entry.getMailboxName();

                try
                {
                    // The folder's ordinal is cast directly, so the order of UccVoicemailFolder
                    // members has to match the source folder order. Any failure here, such as a
                    // null folder, falls back to the inbox.
                    VoicemailFolder = (UccVoicemailFolder)entry.getFolder().ordinal();
                }
                catch (Exception)
                {
                    VoicemailFolder = UccVoicemailFolder.VoicemailInbox;
                }

                CallDescription = entry.getCallDescription();

                CallerNumber = entry.getCallerNumber();
                CalledNumber = entry.getCalledNumber();


                Name = CallDescription;
                // PhoneNumber may have the own country code removed, while CallerNumber keeps the
                // raw value.
                PhoneNumber = phoneNumberConverter.StripOwnCountryCodeIfConfigured(entry.getCallerNumber(), UccPhoneNumberSource.IsUciCallList);

                // A name counts only when it is non-empty, not the placeholder and not just the
                // number. For example, a description equal to the stripped number becomes "---"
                // with HasName false, while "Reception" keeps HasName true.
                if (Name == PhoneNumber)
                {
                    Name = "---";
                    HasName = false;
                }
                else if (String.IsNullOrEmpty(Name))
                {
                    // An empty description stays empty as Name; only the case where the name
                    // equals the number is replaced by the placeholder.
                    HasName = false;
                }
                else if (Name == "---")
                {
                    HasName = false;
                }
                else
                {
                    HasName = true;
                }

                StartTime = UccUtils.ConvertUciTimestampWithAdjustment(entry.getStartTime());
                // Timestamp is the same value as StartTime.
                Timestamp = StartTime;
                // The duration arrives in seconds; for example, 125 becomes a TimeSpan of 2
                // minutes 5 seconds before formatting.
                Duration = TimeSpan.FromSeconds(entry.getDuration());
                FormattedDuration = UccUtils.TimespanToString(Duration);
            }
            catch (Exception)
            {

            }
        } // end constructor


        /// <summary>
        /// Global ID
        /// </summary>
        [DataMember]
        public String Id { get; set; }

        [DataMember]
        public String CdrId { get; set; }

        [DataMember]
        public String GroupId { get; set; }
        [DataMember]
        public String GroupName { get; set; }

        /// <summary>
        /// This holds the enum value mapped from the folder ordinal, or the inbox when that mapping
        /// failed.
        /// </summary>
        [DataMember]
        public UccVoicemailFolder VoicemailFolder { get; set; }


        /// <summary>
        /// Name of Record
        /// </summary>
        [DataMember]
        public String Name { get; set; }

        /// <summary>
        /// Phone Number of record
        /// </summary>
        [DataMember]
        public String PhoneNumber { get; set; }

        /// <summary>
        /// true if the Name differs from the PhoneNumber
        /// </summary>
        [DataMember]
        public bool HasName { get; set; }


        [DataMember]
        public String CallerNumber { get; set; }

        [DataMember]
        public String CalledNumber { get; set; }


        [DataMember]
        public String CallDescription { get; set; }

        /// <summary>
        /// Voicemail-Inbox ID
        /// </summary>
        [DataMember]
        public String MailboxId { get; set; }

        /// <summary>
        /// Voicemail-Inbox Name
        /// </summary>
        [DataMember]
        public String MailboxName { get; set; }


        /// <summary>
        /// Date and Time of Call
        /// </summary>
        [DataMember]
        public DateTime StartTime { get; set; }

        /// <summary>
        /// the timestamp, same as StartTime
        /// </summary>
        [DataMember]
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Duration of Voicemail
        /// </summary>
        [DataMember]
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// Duration of Voicemail as String hh:mm:ss
        /// </summary>
        [DataMember]
        public String FormattedDuration { get; set; }


        /// <summary>
        /// is this from a group call
        /// </summary>
        [DataMember]
        public bool IsGroupCall { get; set; }
    } // end class
#pragma warning restore 1591
} // end namespace
