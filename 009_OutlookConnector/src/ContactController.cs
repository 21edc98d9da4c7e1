/*
 * Turns the current Outlook explorer selection into Contact objects and publishes them through
 * ContactsSelected. It also provides static lists and display labels for the Outlook contact
 * properties that hold phone numbers. On each selection change it reads the active explorer. When
 * that explorer's folder holds contacts, each selected ContactItem is mapped using the phone
 * fields in Settings.SearchFields and the folder's store and entry IDs. Bootstrapper uses
 * GetDefaultPhoneNumberFields to seed those settings on first run.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using NLog;

namespace OutlookConnector
{
    public class ContactController : ExplorerSelectionObserver
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();


        /// <summary>
        /// Subscribers get null rather than an empty list when the folder is not a contact folder
        /// or when mapping fails.
        /// </summary>
        public event System.Action<List<Contact>> ContactsSelected;


        /// <summary>
        /// The null-conditional invoke makes raising with no subscribers a no-op.
        /// </summary>
        protected virtual void OnContactsSelected(List<Contact> obj)
        {
            ContactsSelected?.Invoke(obj);
        }

        public ContactController()
        {
        }

        /// <summary>
        /// Called when the base observer reports a selection change. It returns without raising the
        /// event if there is no Outlook application or no active explorer.
        /// </summary>
        protected override void OnSelectionChange()
        {
            List<Contact> contacts = null;

            try
            {
                if (AddinModule.CurrentInstance.OutlookApp == null)
                {
                    return;
                }

                // ActiveExplorer may return null when no explorer window is open, so it is checked
                // before its folder is read.
                var exp = AddinModule.CurrentInstance.OutlookApp.ActiveExplorer();
                if (exp == null)
                {
                    return;
                }

                // Map selected contacts from Outlook for use outside plugin
                if (exp.CurrentFolder.DefaultItemType == Microsoft.Office.Interop.Outlook.OlItemType.olContactItem)
                {
                    // OfType skips any selected item that is not a ContactItem, so the list can be
                    // shorter than the selection, or empty.
                    contacts = exp.Selection
                        .OfType<Microsoft.Office.Interop.Outlook.ContactItem>()
                        .Select(contactItem => contactItem.MapToContact(
                            AddinModule.CurrentInstance.Settings.SearchFields,
                            exp.CurrentFolder.StoreID,
                            exp.CurrentFolder.EntryID,
                            false,
                            false))
                        .ToList();
                }
            }
            catch (System.Exception ex)
            {
                // The event still fires below, carrying null, because contacts is assigned only
                // once the whole mapping succeeds.
                logger.ErrorException("", ex);
            }

            this.OnContactsSelected(contacts);
        }

        /// <summary>
        /// All contact fields that are defined in outlook to store telephone numbers.
        /// </summary>
        public static List<string> GetAllPhoneNumberFields()
        {
            // Seventeen property names, built with nameof so they match the ContactItem properties
            // exactly. Every call returns a new list that the caller may change.
            return new List<string>
            {
                nameof(ContactItem.AssistantTelephoneNumber),
                nameof(ContactItem.Business2TelephoneNumber),
                nameof(ContactItem.BusinessTelephoneNumber),
                nameof(ContactItem.CallbackTelephoneNumber),
                nameof(ContactItem.CarTelephoneNumber),
                nameof(ContactItem.CompanyMainTelephoneNumber),
                nameof(ContactItem.Home2TelephoneNumber),
                nameof(ContactItem.HomeTelephoneNumber),
                nameof(ContactItem.MobileTelephoneNumber),
                nameof(ContactItem.OtherTelephoneNumber),
                nameof(ContactItem.PrimaryTelephoneNumber),
                nameof(ContactItem.RadioTelephoneNumber),
                nameof(ContactItem.TTYTDDTelephoneNumber),
                nameof(ContactItem.PagerNumber),
                nameof(ContactItem.BusinessFaxNumber),
                nameof(ContactItem.HomeFaxNumber),
                nameof(ContactItem.OtherFaxNumber)
            };
        }

        /// <summary>
        /// Contact fields that are used to store telephone numbers.
        /// </summary>
        public static List<string> GetDefaultPhoneNumberFields()
        {
            // Nine of the seventeen names from GetAllPhoneNumberFields. It leaves out the
            // assistant, callback, car, second home, radio, TTY/TDD, pager and other-fax fields.
            // This is the list a first run stores in Settings.SearchFields.
            return new List<string>
            {
                nameof(ContactItem.BusinessTelephoneNumber),
                nameof(ContactItem.HomeTelephoneNumber),
                nameof(ContactItem.Business2TelephoneNumber),
                nameof(ContactItem.MobileTelephoneNumber),
                nameof(ContactItem.OtherTelephoneNumber),
                nameof(ContactItem.PrimaryTelephoneNumber),
                nameof(ContactItem.CompanyMainTelephoneNumber),
                nameof(ContactItem.BusinessFaxNumber),
                nameof(ContactItem.HomeFaxNumber)
            };
        }

        /// <summary>
        /// Translates an Outlook contact telephone field name, 
        /// eg.: AssistantTelephoneNumber becomes "Assistant Telephone".
        /// </summary>
        /// <param name="name">Outlook contact telephone number field name.</param>
        public static string TranslatePhoneNumberField(string name)
        {
            // Every name from GetAllPhoneNumberFields maps to a localized label in
            // OutlookConnectorStrings. Any other name, including null, is returned unchanged; for
            // example, "Email1Address" comes back as is.
            switch (name)
            {
                case nameof(ContactItem.AssistantTelephoneNumber):
                    return OutlookConnectorStrings.PhoneNumberTypeAssistant;
                case nameof(ContactItem.Business2TelephoneNumber):
                    return OutlookConnectorStrings.PhoneNumberTypeBusiness2;
                case nameof(ContactItem.BusinessTelephoneNumber):
                    return OutlookConnectorStrings.PhoneNumberTypeBusiness;
                case nameof(ContactItem.CallbackTelephoneNumber):
                    return OutlookConnectorStrings.PhoneNumberTypeCallback;
                case nameof(ContactItem.CarTelephoneNumber):
                    return OutlookConnectorStrings.PhoneNumberTypeCarTelephone;
                case nameof(ContactItem.CompanyMainTelephoneNumber):
                    return OutlookConnectorStrings.PhoneNumberTypeCompanyMain;
                case nameof(ContactItem.Home2TelephoneNumber):
                    return OutlookConnectorStrings.PhoneNumberTypeHome2;
                case nameof(ContactItem.HomeTelephoneNumber):
                    return OutlookConnectorStrings.PhoneNumberTypeHome;
                case nameof(ContactItem.MobileTelephoneNumber):
                    return OutlookConnectorStrings.PhoneNumberTypeMobile;
                case nameof(ContactItem.OtherTelephoneNumber):
                    return OutlookConnectorStrings.PhoneNumberTypeOther;
                case nameof(ContactItem.PrimaryTelephoneNumber):
                    return OutlookConnectorStrings.PhoneNumberPrimary;
                case nameof(ContactItem.RadioTelephoneNumber):
                    return OutlookConnectorStrings.PhoneNumberRadioPhone;
                case nameof(ContactItem.TTYTDDTelephoneNumber):
                    return OutlookConnectorStrings.PhoneNumberTty;
                case nameof(ContactItem.PagerNumber):
                    return OutlookConnectorStrings.PhoneNumberPager;
                case nameof(ContactItem.BusinessFaxNumber):
                    return OutlookConnectorStrings.PhoneNumberTypeBusinessFax;
                case nameof(ContactItem.HomeFaxNumber):
                    return OutlookConnectorStrings.PhoneNumberTypeHomeFax;
                case nameof(ContactItem.OtherFaxNumber):
                    return OutlookConnectorStrings.PhoneNumberTypeOtherFax;
                default:
                    return name;
            }
        }
    }
}
