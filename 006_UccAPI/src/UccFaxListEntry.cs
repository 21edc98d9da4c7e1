using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using de.cyteren.integration.uci.java.v30.types;
using NLog;

namespace UccAPI
{
    /// <summary>
    /// Container class for the faxes in the fax list.
    /// </summary>
    [DataContract(Name = "UccFaxListEntry")]
    public class UccFaxListEntry
    {
        #region UccFaxListEntry class implementation
        #region Constructors

        internal UccFaxListEntry(FaxListEntry entry, Dictionary<string, string> groupNameDictionary, UccPhoneNumberConverter phoneNumberConverter)
        {
            // Any failure leaves the remaining properties at their defaults. A partly filled entry
            // is returned rather than an exception.
            try
            {
                Id = entry.getId();
                GroupId = entry.getGroupId();
                GroupName = string.Empty;
                IsGroupFax = entry.isGroupFax();
                // The group name lookup is skipped for ungrouped faxes, so GroupName stays empty.
                if (!String.IsNullOrEmpty(GroupId))
                {
                    string groupName = string.Empty;
                    // When the id is missing from the dictionary, TryGetValue sets groupName to
                    // null, so GroupName becomes null rather than empty.
                    groupNameDictionary.TryGetValue(GroupId, out groupName);
                    GroupName = groupName;
                }
                // If the folder is missing or unknown, it falls back to FaxNew instead of failing
                // the whole entry. The cast depends on the enum order matching the Java ordinals.
                try
                {
                    FaxFolder = (UccFaxFolder)entry.getFolder().ordinal();
                }
                catch (Exception)
                {
                    FaxFolder = UccFaxFolder.FaxNew;
                }
                CallDescription = entry.getCallDescription();
                CalledNumber = entry.getCalledNumber();
                CallerNumber = entry.getCallerNumber();
                Name = CallDescription;
                // The number shown is the remote party's: the caller for incoming faxes and the
                // called number for outgoing ones.
                if (entry.isIncomingFax())
                {
                    IsIncomingFax = true;
                    PhoneNumber = phoneNumberConverter.StripOwnCountryCodeIfConfigured(CallerNumber, UccPhoneNumberSource.IsUciCallList);
                }
                else
                {
                    IsIncomingFax = false;
                    PhoneNumber = phoneNumberConverter.StripOwnCountryCodeIfConfigured(CalledNumber, UccPhoneNumberSource.IsUciCallList);
                }
                ReceptionTime = UccUtils.ConvertUciTimestampWithAdjustment(entry.getReceptionTime());
                // Timestamp always equals ReceptionTime here.
                Timestamp = ReceptionTime;
                IsPartialFax = entry.isPartial();
            }
            catch (Exception)
            {
                // Do nothing...
            }
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The database id of the fax.
        /// </summary>
        [DataMember]
        public string Id
        {
            get;
            set;
        }

        /// <summary>
        /// The id of the queue, if part of a group fax.
        /// </summary>
        [DataMember]
        public string GroupId
        {
            get;
            set;
        }
        /// <summary>
        /// The name of the group, if part of a group fax.
        /// </summary>
        [DataMember]
        public string GroupName
        {
            get;
            set;
        }
        /// <summary>
        /// The fax folder.
        /// </summary>
        [DataMember]
        public UccFaxFolder FaxFolder
        {
            get;
            set;
        }

        /// <summary>
        /// The name/description of the fax
        /// </summary>
        [DataMember]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// The phone number of the fax
        /// </summary>
        [DataMember]
        public string PhoneNumber
        {
            get;
            set;
        }

        /// <summary>
        /// The caller number.
        /// </summary>
        [DataMember]
        public string CallerNumber
        {
            get;
            set;
        }

        /// <summary>
        /// The called number.
        /// </summary>
        [DataMember]
        public string CalledNumber
        {
            get;
            set;
        }

        /// <summary>
        /// The description of the call.
        /// </summary>
        [DataMember]
        public string CallDescription
        {
            get;
            set;
        }

        /// <summary>
        /// The timestamp, when the entry was received or updated.
        /// </summary>
        [DataMember]
        public DateTime ReceptionTime
        {
            get;
            set;
        }
        /// <summary>
        /// The timestamp, when the fax was received.
        /// </summary>
        [DataMember]
        public DateTime Timestamp
        {
            get;
            set;
        }
        /// <summary>
        /// Flag, that indicates, whether the entry is a partial fax, or not.
        /// </summary>
        [DataMember]
        public bool IsPartialFax
        {
            get;
            set;
        }

        /// <summary>
        /// Flag, that indicates, whether the entry is an incoming fax, or not.
        /// </summary>
        [DataMember]
        public bool IsIncomingFax
        {
            get;
            set;
        }
        /// <summary>
        /// Flag, that indicates, whether the entry is a group fax, or not.
        /// </summary>
        [DataMember]
        public bool IsGroupFax
        {
            get;
            set;

        }
        #endregion
        #endregion
    }
}
