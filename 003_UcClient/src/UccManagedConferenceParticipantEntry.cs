/*
 * Builds a conference participant record from one of several sources: plain name, e-mail and
 * phone, a User with its phone list, a ManagedConferenceParticipant, or an address book entry with
 * an optional contact summary. Each constructor also sets the moderator and call-on-start flags
 * and, where a phone list is available, picks one primary PhoneNumber from it. IsEmpty then tells
 * whether the entry carries any name, phone or e-mail at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UccAPI;
using IO.Swagger.Model;
using Attribute = IO.Swagger.Model.Attribute;

namespace UcClient
{
    public class UccManagedConferenceParticipantEntry
    {
        /// <summary>
        /// Nullable, but every constructor stores 0 here, except the participant constructor, which
        /// copies the participant's values as they are.
        /// </summary>
        public int? UserId;
        public int? ParticipantId;

        /// <summary>
        /// Name, PhoneNumber and EMailAddress stay null here; PhoneNumbers starts as an empty list.
        /// </summary>
        internal UccManagedConferenceParticipantEntry()
        {
            this.PhoneNumbers = new List<string>();
            this.UserId = 0;
            this.ParticipantId = 0;
            this.IsModerator = false;
            this.CallOnStart = false;
        }


        internal UccManagedConferenceParticipantEntry(string name, string eMail)
        {
            this.Name = name;
            this.EMailAddress = eMail;
            this.PhoneNumbers = new List<string>();
            this.UserId = 0;
            this.ParticipantId = 0;
            this.IsModerator = false;
            this.CallOnStart = false;
        }


        internal UccManagedConferenceParticipantEntry(string name, string phoneNumber, string eMail)
        {
            this.Name = name;
            this.PhoneNumber = phoneNumber;
            this.EMailAddress = eMail;
            this.PhoneNumbers = new List<string>();
            this.UserId = 0;
            this.ParticipantId = 0;
            this.IsModerator = false;
            this.CallOnStart = false;
        }


        /// <summary>
        /// Name is built as "FamilyName, FirstName", and a null user Id becomes 0. The given list
        /// is stored as the same reference, so it may be null.
        /// </summary>
        internal UccManagedConferenceParticipantEntry(User user, List<string> phoneNumbers)
        {
            this.IsModerator = false;
            this.CallOnStart = false;
            this.Name = user.FamilyName + ", " + user.FirstName;
            this.EMailAddress = user.Email;
            this.UserId = user.Id ?? 0;
            this.ParticipantId = 0;
            this.PhoneNumbers = phoneNumbers;

            // With a null or empty list, PhoneNumber stays null.
            if (this.PhoneNumbers == null)
                return;

            if (this.PhoneNumbers?.Count == 0)
                return;

            // Only the first slot is checked for an empty string: ["", "123"] gives "123", [""]
            // gives "", and ["456", "789"] gives "456".
            this.PhoneNumber = (this.PhoneNumbers.Count > 1 && this.PhoneNumbers[0] == string.Empty) ? this.PhoneNumbers[1] : this.PhoneNumbers[0];
        }


        /// <summary>
        /// PhoneNumbers is left empty and is not filled from PhoneNumber; null flags become false.
        /// </summary>
        internal UccManagedConferenceParticipantEntry(ManagedConferenceParticipant participant)
        {
            this.Name = participant.DisplayName;
            this.EMailAddress = participant.EMailAddress;
            this.UserId = participant.UserId;
            this.ParticipantId = participant.ParticipantId;
            this.PhoneNumber = participant.PhoneNumber;
            this.PhoneNumbers = new List<string>();
            this.IsModerator = participant.IsModerator.GetValueOrDefault(false);
            this.CallOnStart = participant.CallOnStart.GetValueOrDefault(false);
        }


        /// <summary>
        /// Phone numbers come first from the contact summary (internal, then external) and then
        /// from the address book's telephone attributes. The display name is built from first name,
        /// last name, department and external id.
        /// </summary>
        internal UccManagedConferenceParticipantEntry(UccAddressbookEntry addressbookEntry, ContactSummary contactSummary)
        {
            string displayName = string.Empty;
            string lastName = string.Empty;
            string firstName = string.Empty;
            string departmentname = string.Empty;
            string externalId = string.Empty;
            List<string> phoneNumbers = new List<string>();
            string internalNumberStr = string.Empty;
            string externalNumberStr = string.Empty;
            string userAccountIdStr = string.Empty;
            int userAccountId = 0;

            if ((contactSummary != null))
            {
                // TryGetValue leaves the string null when the key is missing, so each value is
                // checked with IsNullOrEmpty before use.
                contactSummary.AdditionalValues.TryGetValue("INTERNAL_NUMBER", out internalNumberStr);
                if (!string.IsNullOrEmpty(internalNumberStr))
                {
                    phoneNumbers.Add(internalNumberStr);
                }

                contactSummary.AdditionalValues.TryGetValue("EXTERNAL_NUMBER", out externalNumberStr);
                if (!string.IsNullOrEmpty(externalNumberStr))
                {
                    phoneNumbers.Add(externalNumberStr);
                }

                contactSummary.AdditionalValues.TryGetValue("USER_ACCOUNT_ID", out userAccountIdStr);
                if (!string.IsNullOrEmpty(userAccountIdStr))
                {
                    // If parsing fails, userAccountId becomes 0.
                    int.TryParse(userAccountIdStr, out userAccountId);
                }
            }

            // Blocks are read in order, so a later FIRSTNAME, LASTNAME or DEPARTMENTNAME value
            // overwrites an earlier one.
            foreach (UccAddressbookEntryBlock uccAddressbookEntryBlock in addressbookEntry.Blocks)
            {
                // An exception stops the rest of the current block only; values already gathered
                // are kept and the next block is read.
                try
                {

                    foreach (UccAddressbookAttribute attribute in uccAddressbookEntryBlock.BlockAttributes)
                    {

                        switch (attribute.DisplayKey)
                        {
                            case Attribute.DisplayKeyEnum.FIRSTNAME:
                                firstName = attribute.Value;
                                break;
                            case Attribute.DisplayKeyEnum.LASTNAME:
                                lastName = attribute.Value;
                                break;
                            case Attribute.DisplayKeyEnum.EXTERNALID:
                                // The first non-empty external id wins.
                                if (!string.IsNullOrEmpty(externalId))
                                    break;

                                externalId = attribute.Value;
                                break;
                            case Attribute.DisplayKeyEnum.DEPARTMENTNAME:
                                departmentname = attribute.Value;
                                break;
                            case Attribute.DisplayKeyEnum.COMPANY:
                                break;
                            case Attribute.DisplayKeyEnum.TITLE:
                                break;
                            default:
                                // Any key whose enum value lies between TELEPHONE1 and TELEPHONE10
                                // inclusive counts as a phone number; every other key is ignored.
                                if (attribute.DisplayKey < Attribute.DisplayKeyEnum.TELEPHONE1
                                    || attribute.DisplayKey > Attribute.DisplayKeyEnum.TELEPHONE10)
                                    break;

                                // Numbers already in the list are skipped, including those added
                                // from the contact summary.
                                if (string.IsNullOrEmpty(attribute.Value)
                                    || phoneNumbers.Contains(attribute.Value))
                                    break;

                                phoneNumbers.Add(attribute.Value);
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                }
            }

            // First name comes before last name here, the reverse of the User constructor: first
            // "Anna", last "Berg" and department "Sales" give "Anna, Berg (Sales)". A department
            // alone gives "Sales", and with no name parts the external id is used.
            if (!string.IsNullOrEmpty(lastName) && !string.IsNullOrEmpty(firstName))
            {
                displayName = firstName + ", " + lastName;
            }
            else if (!string.IsNullOrEmpty(lastName))
            {
                displayName = lastName;
            }
            else if (!string.IsNullOrEmpty(firstName))
            {
                displayName = firstName;
            }

            if (!string.IsNullOrEmpty(displayName) && !string.IsNullOrEmpty(departmentname))
            {
                displayName = displayName + " (" + departmentname + ")";
            }
            else if (string.IsNullOrEmpty(displayName) && !string.IsNullOrEmpty(departmentname))
            {
                displayName = departmentname;
            }

            if (string.IsNullOrEmpty(displayName))
            {
                displayName = externalId;
            }

            Name = displayName;
            // The external id also serves as the e-mail address.
            EMailAddress = externalId;
            UserId = userAccountId;
            ParticipantId = 0;
            IsModerator = false;
            CallOnStart = false;
            PhoneNumbers = phoneNumbers;

            // phoneNumbers is always a new list here, so only the empty case needs checking;
            // otherwise the first collected number becomes the primary one.
            if (PhoneNumbers?.Count == 0)
                return;

            PhoneNumber = PhoneNumbers[0];
        }


        /// <summary>
        /// Only Name, PhoneNumber and EMailAddress are checked; PhoneNumbers, the ids and the flags
        /// do not count.
        /// </summary>
        internal bool IsEmpty()
        {
            if (!string.IsNullOrEmpty(Name))
                return false;
            if (!string.IsNullOrEmpty(PhoneNumber))
                return false;
            if (!string.IsNullOrEmpty(EMailAddress))
                return false;
            return true;
        }


        public string Name { get; set; }
        public string PhoneNumber { get; set; }
        public List<string> PhoneNumbers { get; set; }
        public string EMailAddress { get; set; }
        public bool IsModerator { get; set; }
        public bool CallOnStart { get; set; }
    }
}
