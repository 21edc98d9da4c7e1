using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook;

namespace OutlookConnector
{
    /// <summary>
    /// A contact with its phone numbers, taken from an Outlook contact, an address list entry or
    /// the client's address book. MapiEntryId/MapiStoreId or AddressbookEntryId say where it came from.
    /// </summary>
    public class Contact
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string FullName { get; set; }
        public string CompanyName { get; set; }
        public string MapiEntryId { get; set; }
        public string MapiStoreId { get; set; }
        public string AddressbookEntryId { get; set; }
        public string PicturePath { get; set; }
        public List<ContactPhoneNumber> Numbers { get; set; } = new List<ContactPhoneNumber>();
    }

    public class ContactPhoneNumber
    {
        /// <summary>The Outlook field name (e.g. BusinessTelephoneNumber) or its translation.</summary>
        public string NumberType { get; set; }
        public string NumberValue { get; set; }
    }

    public static class ContactItemExtensions
    {
        /// <summary>
        /// Reads the contact's name and the numbers in the given phone number fields (names of
        /// ContactItem properties, see ContactController.GetAllPhoneNumberFields).
        /// </summary>
        public static Contact MapToContact(this ContactItem contactItem, List<string> searchFields, string storeId, string folderEntryId,
            bool includeEmptyNumbers, bool translateNumberTypes)
        {
            var contact = new Contact
            {
                FirstName = contactItem.FirstName,
                LastName = contactItem.LastName,
                FullName = contactItem.FullName,
                CompanyName = contactItem.CompanyName,
                MapiEntryId = contactItem.EntryID,
                MapiStoreId = storeId,
            };
            foreach (var field in searchFields ?? ContactController.GetDefaultPhoneNumberFields())
            {
                var value = typeof(ContactItem).GetProperty(field)?.GetValue(contactItem) as string;
                if (string.IsNullOrWhiteSpace(value) && !includeEmptyNumbers)
                    continue;
                contact.Numbers.Add(new ContactPhoneNumber
                {
                    NumberType = translateNumberTypes ? ContactController.TranslatePhoneNumberField(field) : field,
                    NumberValue = value?.Trim()
                });
            }
            return contact;
        }
    }
}
