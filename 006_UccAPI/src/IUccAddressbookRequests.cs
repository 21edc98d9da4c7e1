/*
 * Session-bound WCF contract for address book access: listing tags, paging and sorting contact
 * summaries, and reading, writing, creating and deleting contacts. Several operations return data
 * through out parameters rather than a return value. WCF carries out parameters back in the reply
 * message, so GetSummaryTable delivers its three lists in one round trip.
 */
using UccAPI;
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml.Serialization;

namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccAddressbookRequests", SessionMode = SessionMode.Required)]
    public interface IUccAddressbookRequests
    {
        [OperationContract]
        List<UccAddressbookTag> GetTags(
            string languageId);

        /// <summary>
        /// page and pageSize pick the slice of results, while the two attribute lists come back
        /// with the contact summaries in the same reply.
        /// </summary>
        [OperationContract]
        void GetSummaryTable(
            string tagId,
            string searchTerm,
            int page,
            int pageSize,
            string sortBy,
            bool ascending,
            out List<UccAddressbookAttribute> summaryAttributes,
            out List<UccAddressbookAttribute> phoneNumberAttributes,
            out List<UccAddressbookEntrySummary> contactSummaries);

        [OperationContract]
        void GetContactDetails(
            string contactId,
            out UccAddressbookEntry addressbookEntry);

        [OperationContract]
        void PutContactDetails(
            UccAddressbookEntry addressbookEntry,
            bool createNewContact);

        /// <summary>
        /// The created or found entry comes back through the out parameter, not a return value.
        /// </summary>
        [OperationContract]
        void CreateContact(
            string contactId,
            string firstName,
            string lastName,
            string phoneNumber,
            bool searchForExistingContact,
            string tagId,
            out UccAddressbookEntry addressbookEntry,
            string languageId);

        [OperationContract]
        void DeleteContacts(
            List<string> ids);
    }
}
