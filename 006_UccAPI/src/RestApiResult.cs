/*
 * Results of asynchronous REST calls: a base class that records success or the failing exception
 * and its code, plus one subclass per request kind that holds the data of that request. Success
 * depends only on whether an exception reached the base constructor. Every subclass except
 * RestApiResultAddressBookEntriesDeleted calls the parameterless base constructor and so reports
 * success; any other failure travels as a plain RestApiResult built from the exception. Subclasses
 * store the lists they receive by reference and do not copy them.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Windows.Forms;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace UccAPI
{
    /// <summary>
    /// Outcome of a REST request handed to a CallbackAsyncRestApiResult: success, or the
    /// exception with its HTTP error code. Subclasses carry the data of one request.
    /// </summary>
    public class RestApiResult
    {
        /// <summary>
        /// Leaves Ex null and ErrorCode 0, so the result counts as succeeded.
        /// </summary>
        public RestApiResult()
        {
        }

        /// <summary>
        /// ErrorCode is read only from an ApiException. Any other exception keeps code 0 while
        /// Succeeded is false, so test Succeeded, not the code. Passing null gives a succeeded
        /// result with a null message.
        /// </summary>
        public RestApiResult(Exception ex)
        {
            Ex = ex;
            ErrorMessage = ex?.Message;
            if (ex is ApiException apiException)
                ErrorCode = apiException.ErrorCode;
        }

        public bool Succeeded => Ex == null;
        public Exception Ex { get; }
        public int ErrorCode { get; }
        /// <summary>
        /// Settable, unlike Ex and ErrorCode, so a subclass can carry a message without making the
        /// result fail.
        /// </summary>
        public string ErrorMessage { get; set; }
    }

    /// <summary>Error codes of a RestApiResult; a request that succeeded keeps code 0.</summary>
    public static class UccApiResultCode
    {
        /// <summary>
        /// Equals the default ErrorCode, which both successes and non-API failures carry.
        /// </summary>
        public const int Result_OK = 0;
    }

    public class RestApiResultGetTags : RestApiResult
    {
        public RestApiResultGetTags(List<UccAddressbookTag> result) { Result = result; }
        public List<UccAddressbookTag> Result { get; }
    }

    public class RestApiResultAddressBookSummary : RestApiResult
    {
        /// <summary>
        /// The tag id and search term are kept next to the lists, so a receiver can tell which
        /// query the result answers.
        /// </summary>
        public RestApiResultAddressBookSummary(string tagId, string searchTerm, List<UccAddressbookAttribute> summaryAttributes,
            List<UccAddressbookAttribute> phoneNumberAttributes, List<UccAddressbookEntrySummary> contactSummaries)
        {
            TagId = tagId;
            SearchTerm = searchTerm;
            SummaryAttributes = summaryAttributes;
            PhoneNumberAttributes = phoneNumberAttributes;
            ContactSummaries = contactSummaries;
        }

        public string TagId { get; }
        public string SearchTerm { get; }
        public List<UccAddressbookAttribute> SummaryAttributes { get; }
        public List<UccAddressbookAttribute> PhoneNumberAttributes { get; }
        public List<UccAddressbookEntrySummary> ContactSummaries { get; }
    }

    public class RestApiResultUccResolvedContact : RestApiResult
    {
        /// <summary>
        /// Like the summary result, it keeps the query's tag id and search term next to the
        /// contacts.
        /// </summary>
        public RestApiResultUccResolvedContact(string tagId, string searchTerm, List<UccResolvedContact> resolvedContacts)
        {
            TagId = tagId;
            SearchTerm = searchTerm;
            ResolvedContacts = resolvedContacts;
        }

        public string TagId { get; }
        public string SearchTerm { get; }
        public List<UccResolvedContact> ResolvedContacts { get; }
    }

    public class RestApiResultAddressBookEntry : RestApiResult
    {
        /// <summary>
        /// isExistingContact is false when the caller leaves it out.
        /// </summary>
        public RestApiResultAddressBookEntry(string contactId, UccAddressbookEntry contact, bool isExistingContact = false)
        {
            ContactId = contactId;
            Contact = contact;
            IsExistingContact = isExistingContact;
        }

        public string ContactId { get; }
        public UccAddressbookEntry Contact { get; }
        public bool IsExistingContact { get; }
    }

    public class RestApiResultAddressBookEntriesDeleted : RestApiResult
    {
        /// <summary>
        /// A non-null firstException makes the whole result fail, whatever ContactIdsDeleted holds.
        /// With null, the result succeeds.
        /// </summary>
        public RestApiResultAddressBookEntriesDeleted(List<string> contactIdsRequested, List<string> contactIdsDeleted, Exception firstException = null)
            : base(firstException)
        {
            ContactIdsRequested = contactIdsRequested;
            ContactIdsDeleted = contactIdsDeleted;
        }

        public List<string> ContactIdsRequested { get; }
        public List<string> ContactIdsDeleted { get; }
    }

    public class RestApiResultGetAllFunctionKeys : RestApiResult
    {
        public RestApiResultGetAllFunctionKeys(List<FunctionKey> functionKeys) { FunctionKeys = functionKeys; }
        public List<FunctionKey> FunctionKeys { get; }
    }

    public class RestApiResultEditFunctionKey : RestApiResult
    {
        public RestApiResultEditFunctionKey(string functionKeyId, EditFunctionKey result)
        {
            FunctionKeyId = functionKeyId;
            Result = result;
        }

        public string FunctionKeyId { get; }
        public EditFunctionKey Result { get; }
    }

    public class RestApiResultUpdateFunctionKeySet : RestApiResult
    {
        /// <summary>
        /// A non-empty restErrorMessage sets ErrorMessage, but Ex stays null, so Succeeded is still
        /// true. Callers must read ErrorMessage, Errors and DialogResult to see a problem.
        /// </summary>
        public RestApiResultUpdateFunctionKeySet(List<FunctionKey> functionKeys, List<FunctionKeySetError> errors, DialogResult dialogResult, string restErrorMessage)
        {
            FunctionKeys = functionKeys;
            Errors = errors;
            DialogResult = dialogResult;
            if (!string.IsNullOrEmpty(restErrorMessage))
                ErrorMessage = restErrorMessage;
        }

        public List<FunctionKey> FunctionKeys { get; }
        public List<FunctionKeySetError> Errors { get; }
        public DialogResult DialogResult { get; }
    }

    public class RestApiResultProvisionFunctionKeySet : RestApiResult
    {
        /// <summary>
        /// Carries a Windows Forms DialogResult next to the phone id it belongs to.
        /// </summary>
        public RestApiResultProvisionFunctionKeySet(string phoneId, DialogResult dialogResult)
        {
            PhoneId = phoneId;
            DialogResult = dialogResult;
        }

        public string PhoneId { get; }
        public DialogResult DialogResult { get; }
    }

    public class RestApiResultGetAccountList : RestApiResult
    {
        public RestApiResultGetAccountList(List<Account> result) { Result = result; }
        public List<Account> Result { get; }
    }

    public class RestApiResultGetPhones : RestApiResult
    {
        public RestApiResultGetPhones(List<string> phoneIds) { PhoneIds = phoneIds; }
        public List<string> PhoneIds { get; }
    }

    public class RestApiResultGetUser : RestApiResult
    {
        /// <summary>
        /// A null phoneNumbers list is replaced by an empty one, so PhoneNumbers is never null.
        /// </summary>
        public RestApiResultGetUser(User result, List<string> phoneNumbers = null)
        {
            Result = result;
            PhoneNumbers = phoneNumbers ?? new List<string>();
        }

        public User Result { get; }
        public List<string> PhoneNumbers { get; }
    }

    public class RestApiResultPasswordChanged : RestApiResult
    {
        /// <summary>
        /// Keeps the SecureString reference passed in; the result neither copies nor disposes it.
        /// </summary>
        public RestApiResultPasswordChanged(SecureString securePassword) { SecurePassword = securePassword; }
        public SecureString SecurePassword { get; }
    }

    public class RestApiResultConferenceConfiguration : RestApiResult
    {
        public RestApiResultConferenceConfiguration(ConferenceConfiguration result) { Result = result; }
        public ConferenceConfiguration Result { get; }
    }

    public class RestApiResultManagedConference : RestApiResult
    {
        public RestApiResultManagedConference(ManagedConference conference) { Conference = conference; }
        public ManagedConference Conference { get; }
    }

    public class RestApiResultManagedConferenceSummaries : RestApiResult
    {
        public RestApiResultManagedConferenceSummaries(List<ManagedConferenceSummary> conferenceSummaries) { ConferenceSummaries = conferenceSummaries; }
        public List<ManagedConferenceSummary> ConferenceSummaries { get; }
    }

    public class RestApiResultNeonAuthentication : RestApiResult
    {
        /// <summary>
        /// Stores the three strings as given, without checking any of them for null or empty.
        /// </summary>
        public RestApiResultNeonAuthentication(string pbxId, string neonToken, string meetingId)
        {
            PbxId = pbxId;
            NeonToken = neonToken;
            MeetingId = meetingId;
        }

        public string PbxId { get; }
        public string NeonToken { get; }
        public string MeetingId { get; }
    }
}
