/*
 * Wraps a generated REST client for a unified-communications server and covers login, address book
 * tags and contacts, function keys, users and their phone numbers, managed conferences, and a few
 * direct lookups. Most public methods ending in Async queue a closure through the inherited
 * EnqueueSequentialAction, usually wrapped by ExecuteActionWithLoginRetry, and the worker methods
 * report back through a CallbackAsyncRestApiResult handler with a RestApiResult subclass. Connect
 * must succeed first: it builds m_defaultApi with the auth header and sets IsLoggedIn,
 * m_authToken, m_userMe and m_ownUserId, which every later call reads. On an HTTP 401 the retry
 * wrapper logs in again with the stored login id and password and runs the action once more. A few
 * Task-returning methods call the client directly and skip both the queue and the retry.
 */
using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;
using System.Windows.Forms;
using UcClient;
using Attribute = IO.Swagger.Model.Attribute;

namespace UccAPI
{
    public class UccRestApiWrapper : UccSequentialActionProcessor
    {
        /// <summary>
        /// Signature of RestClientConnectResult: the login outcome, the exception that ended a
        /// failed login, the ApiException error code (0 when the failure was not an ApiException)
        /// and the message taken from the error body.
        /// </summary>
        public delegate void CallbackRestClientConnectResult(bool connected, Exception ex, int errorCode, string errorMessage);
        /// <summary>
        /// Single callback shape for all queued operations; success payloads and failures both
        /// arrive as RestApiResult objects, failures built from the caught exception.
        /// </summary>
        public delegate void CallbackAsyncRestApiResult(RestApiResult restApiResult);

        /// <summary>
        /// Raised at the end of every Connect that gets past the empty-path check, on success and
        /// failure alike, including the silent re-logins started by ExecuteActionWithLoginRetry.
        /// </summary>
        public event CallbackRestClientConnectResult RestClientConnectResult;

        /// <summary>
        /// Base URL from the most recent Connect, stored even when that login fails;
        /// ChangePassword, PutUserAndAvatar and the 401 re-login all reuse it.
        /// </summary>
        public string RestInterfacePath { get; internal set; } = string.Empty;

        /// <summary>
        /// Token from the last successful login; Disconnect passes it to Logout and does nothing
        /// while it is empty.
        /// </summary>
        private string m_authToken = string.Empty;
        /// <summary>
        /// Login id of the last Connect; reused by the 401 re-login and by PutUserAndAvatar, which
        /// re-authenticates with it.
        /// </summary>
        private string m_lastLoginId = string.Empty;
        /// <summary>
        /// Holds the caller's SecureString instance itself, since SecureString is a reference type;
        /// replaced by ChangePassword only after the new password was written to the server.
        /// </summary>
        private SecureString m_lastSecurePassword = new SecureString();
        /// <summary>
        /// Client configured by TryConnect; null before the first successful login and after
        /// Disconnect. Most calls use ?. on it, and ExecuteActionWithLoginRetry stops without
        /// calling the handler when it is null.
        /// </summary>
        private DefaultApi m_defaultApi;
        /// <summary>
        /// Own user id from the logged-in user record, 0 when the record had no id; every managed
        /// conference call passes it as the owning user.
        /// </summary>
        private int m_ownUserId;
        /// <summary>
        /// Cached own user record, refreshed by Connect, GetUserMe, ChangePassword and
        /// PutUserAndAvatar and returned by GetCachedUserMe without a request.
        /// </summary>
        private User m_userMe;
        /// <summary>
        /// Instance logger chosen in the constructor; the static logger below serves the static
        /// GetBlockAttributes.
        /// </summary>
        private readonly NLog.Logger m_logger;
        private readonly static NLog.Logger m_loggerStatic = NLog.LogManager.GetCurrentClassLogger();

        private bool m_logRestContent;
        /// <summary>
        /// Setting the flag also pushes it to the current client's ApiClient; TryConnect copies it
        /// into each new client, so a value set before login still takes effect.
        /// </summary>
        internal bool LogRestContent
        {
            get { return m_logRestContent; }
            set
            {
                m_logRestContent = value;
                // In the constructor the client does not exist yet, so the value is only stored
                // here.
                if (m_defaultApi == null) return;
                try
                {
                    m_defaultApi.Configuration.ApiClient.LogRestContent = m_logRestContent;
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Country and area prefixes of the user's primary external number, reset to empty at every
        /// Connect; they stay empty when no primary number is configured or its lookup fails, and
        /// become null if the phone number lookup returns null.
        /// </summary>
        public string PrimaryExternalNumberCountryCode { get; private set; }
        public string PrimaryExternalNumberAreaCode { get; private set; }

        /// <summary>
        /// Decides in the constructor between the caller-named logger and the class logger.
        /// </summary>
        internal bool IsHeadlessClient { get; }
        /// <summary>
        /// True only after a successful TryConnect in Connect, ChangePassword or PutUserAndAvatar;
        /// ExecuteActionWithLoginRetry refuses to run actions while it is false.
        /// </summary>
        public bool IsLoggedIn { get; private set; }

        /// <summary>
        /// Assigning LogRestContent here only stores the flag because no client exists yet; the
        /// logger is picked after it, from IsHeadlessClient.
        /// </summary>
        public UccRestApiWrapper(bool isHeadlessClient, string loggerName, bool logRestContent)
        {
            IsHeadlessClient = isHeadlessClient;
            LogRestContent = logRestContent;
            m_logger = IsHeadlessClient ? NLog.LogManager.GetLogger(loggerName) : NLog.LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Queued without the login-retry wrapper, since this action is the login itself.
        /// </summary>
        public void ConnectAsync(string restInterfaceBasePath, string loginId, SecureString securePassword)
        {
            EnqueueSequentialAction(() => { Connect(restInterfaceBasePath, loginId, securePassword); }, "Connect", false);
        }

        /// <summary>
        /// Synchronous login, also called from ExecuteActionWithLoginRetry on a 401. An empty base
        /// path returns at once without raising the event.
        /// </summary>
        public void Connect(string restInterfaceBasePath, string loginId, SecureString securePassword)
        {
            if (string.IsNullOrEmpty(restInterfaceBasePath)) return;
            try
            {
                // Session state is cleared before trying, so a failed attempt leaves IsLoggedIn
                // false; m_defaultApi is only replaced on success, so the previous client object
                // stays referenced after a failure.
                RestInterfacePath = restInterfaceBasePath;
                m_lastLoginId = loginId;
                m_lastSecurePassword = securePassword;
                m_authToken = string.Empty;
                m_userMe = null;
                IsLoggedIn = false;
                PrimaryExternalNumberAreaCode = string.Empty;
                PrimaryExternalNumberCountryCode = string.Empty;
                if (TryConnect(m_logger, restInterfaceBasePath, loginId, securePassword, LogRestContent,
                    out DefaultApi resultDefaultApi, out string resultAuthToken, out User resultUserMe, out int resultErrorCode, out Exception resultException, out string resultErrorMessage))
                {
                    m_defaultApi = resultDefaultApi;
                    m_authToken = resultAuthToken;
                    IsLoggedIn = true;
                    m_userMe = resultUserMe;
                    if (m_userMe != null)
                    {
                        // A user record without an id yields 0, which the conference calls then
                        // send as the owner.
                        m_ownUserId = m_userMe.Id ?? 0;
                        // Looking up the primary external number is best effort: any failure is
                        // swallowed so the login still counts as successful and both prefix
                        // properties stay empty.
                        try
                        {
                            // A missing phone number configuration or a PrimaryExternalNumberId of
                            // 0 both end up as 0 and skip the number lookup.
                            int primaryExternalNumberId = m_defaultApi.GetPhoneNumberConfig(m_ownUserId)?.PrimaryExternalNumberId ?? 0;
                            if (primaryExternalNumberId != 0)
                            {
                                PhoneNumber phoneNumber = m_defaultApi.GetPhoneNumber(primaryExternalNumberId);
                                PrimaryExternalNumberCountryCode = phoneNumber?.NationalPrefix;
                                PrimaryExternalNumberAreaCode = phoneNumber?.LocalPrefix;
                                m_logger.Info($"Primary external number: {PrimaryExternalNumberCountryCode} {PrimaryExternalNumberAreaCode} {phoneNumber?.Number}");
                            }
                        }
                        catch (Exception) { }
                    }
                }
                // Reports IsLoggedIn together with the out values from TryConnect; on success the
                // exception is null, the code 0 and the message empty.
                RestClientConnectResult?.Invoke(IsLoggedIn, resultException, resultErrorCode, resultErrorMessage);
            }
            catch (Exception excp)
            {
                // An exception escaping the steps above is only logged, and then the event is not
                // raised.
                m_logger.ErrorException("", excp);
            }
        }

        /// <summary>
        /// Builds a fresh client and runs a challenge login: GetLogin returns a Login carrying a
        /// nonce and the login type, PasswordEncryption.GetRestSecret derives the secret from login
        /// id, nonce, password and whether the type is ActiveDirectory, and Login posts it back for
        /// an AuthToken. Returns true only for a non-empty token. It never throws: failures are
        /// logged and returned through the out values, and the wrapper's own state is left for the
        /// caller to update.
        /// </summary>
        private static bool TryConnect(NLog.Logger logger, string restInterfaceBasePath, string loginId, SecureString securePassword, bool logRestContent, out DefaultApi defaultApi, out string resultAuthToken, out User userMe, out int resultErrorCode, out Exception resultException, out string resultErrorMessage)
        {
            logger.Trace($"REST base path: {restInterfaceBasePath}, login id: {loginId}");
            // All out values get defaults first, so the early return for an empty path yields
            // false, no client and error code 0.
            defaultApi = null;
            resultAuthToken = string.Empty;
            userMe = null;
            resultErrorCode = 0;
            resultErrorMessage = string.Empty;
            resultException = null;
            if (string.IsNullOrEmpty(restInterfaceBasePath)) return false;
            bool retVal = false;
            try
            {
                defaultApi = new DefaultApi(restInterfaceBasePath);
                resultAuthToken = string.Empty;
                // Default headers go with every request of this client; the auth header is added
                // only after login, so GetLogin and Login go without it.
                defaultApi.Configuration.AddDefaultHeader("X-Version", "2");
                defaultApi.Configuration.AddDefaultHeader("accept", "application/json");
                defaultApi.Configuration.ApiClient.LogRestContent = logRestContent;
                Login login = null;
                login = defaultApi.GetLogin();
                bool activeDirectory = login.LoginType == Login.LoginTypeEnum.ActiveDirectory;
                login.Secret = PasswordEncryption.GetRestSecret(loginId, login.Nonce, securePassword, activeDirectory);
                AuthToken authToken = defaultApi.Login(login);
                // A null token returns false without error code, exception or message.
                if (authToken == null) return false;
                resultAuthToken = authToken.Token;
                logger.Trace("AuthToken received: " + !string.IsNullOrEmpty(resultAuthToken));
                retVal = !string.IsNullOrEmpty(resultAuthToken);
                // From here on the client authenticates every request with the token and follows
                // redirects.
                defaultApi.Configuration.AddDefaultHeader("authToken", resultAuthToken);
                defaultApi.Configuration.ApiClient.RestClient.FollowRedirects = true;
                // If fetching the own user fails, the catch blocks below turn the whole login into
                // a failure even though a token was received: the token is cleared and false is
                // returned.
                userMe = defaultApi.UsersMeGet();
            }
            catch (ApiException excp)
            {
                logger.Error($"Could not login. Error: {excp.ErrorCode}, {excp.Message}, {excp.ErrorContent}");
                resultException = excp;
                resultErrorCode = excp.ErrorCode;
                resultErrorMessage = GetErrorMessageFromApiException(excp);
                defaultApi = null;
                resultAuthToken = string.Empty;
                retVal = false;
            }
            catch (Exception excp)
            {
                logger.ErrorException("", excp);
                resultException = excp;
                defaultApi = null;
                resultAuthToken = string.Empty;
                retVal = false;
            }
            return retVal;
        }

        public void DisconnectAsync()
        {
            // Disconnect is the only action queued with isEssential set to true.
            EnqueueSequentialAction(Disconnect, "Disconnect", true);
        }

        /// <summary>
        /// Does nothing without a client or token. Logout errors are ignored, and the finally block
        /// clears the session either way; the stored login id and password remain for a later
        /// Connect.
        /// </summary>
        public void Disconnect()
        {
            if (m_defaultApi == null) return;
            if (string.IsNullOrEmpty(m_authToken)) return;
            try
            {
                m_logger.Trace("Logout");
                m_defaultApi.Logout(m_authToken);
            }
            catch (Exception) { }
            finally
            {
                IsLoggedIn = false;
                m_authToken = string.Empty;
                m_defaultApi = null;
            }
        }

        public void GetTagsAsync(CallbackAsyncRestApiResult handler, string languageId)
        {
            // Login-retry wrapper: on a 401 the action runs again after a fresh login; a failure
            // before any result reaches the handler as an error RestApiResult.
            EnqueueSequentialActionWithLoginRetry(() => { GetTags(true, handler, languageId); }, handler, "GetTags", false);
        }

        /// <summary>
        /// Sets the UI culture of the thread running the action so UccUtils.GetString returns
        /// localized folder names; an invalid languageId leaves the culture unchanged. The culture
        /// assignment stays on that thread after the method returns. Always returns a list, empty
        /// when there is no client or no tags.
        /// </summary>
        internal List<UccAddressbookTag> GetTags(bool withEvent, CallbackAsyncRestApiResult handler, string languageId)
        {
            List<UccAddressbookTag> allTags = new List<UccAddressbookTag>();
            try
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(languageId);
            }
            catch (Exception) { }
            // Localized caption of the all-folders tab; a tag whose alias equals it gets the
            // resource text of the all folder instead.
            string allFoldersString = UccUtils.GetString("AddressbookTabPageAllFolders");
            List<Tag> tagList = m_defaultApi?.GetTagList(null, 0, 999, null, null);
            if (tagList != null)
            {
                foreach (Tag tag in tagList)
                {
                    m_logger.Trace("Tag name: " + tag.Name + ", ID: " + tag.Id + ", Alias: " + tag.Alias + ", Owner: " + tag.Owner);
                    // Aliases containing the folder prefix are turned into resource keys by
                    // swapping dots for underscores, e.g. an alias "a.b.c" is looked up as
                    // "a_b_c". Alias must not be null here, or Contains throws out of the method.
                    if (tag.Alias.Contains("de.fensavex.cyteren.addressbook.folder"))
                    {
                        tag.Alias = UccUtils.GetString(tag.Alias.Replace('.', '_'));
                    }
                    else if (tag.Alias == allFoldersString)
                    {
                        tag.Alias = UccUtils.GetString("de_fensavex_cyteren_addressbook_folder_all");
                    }
                    allTags.Add(new UccAddressbookTag(tag));
                }
            }
            try
            {
                // The handler call is guarded so a throwing handler cannot be mistaken by
                // ExecuteActionWithLoginRetry for a failed request and cause a second run.
                handler?.Invoke(new RestApiResultGetTags(allTags));
            }
            catch (Exception) { }
            // CreateContact uses this return value with a null handler to preselect a folder tag.
            return allTags;
        }

        public void GetSummaryTableAsync(string tagId, string searchTerm, int page, int pageSize, string sortBy, bool ascending, CallbackAsyncRestApiResult handler)
        {
            // The three out lists are discarded; results reach the caller only through the
            // handler.
            EnqueueSequentialActionWithLoginRetry(() => { GetSummaryTable(tagId, searchTerm, page, pageSize, sortBy, ascending, out _, out _, out _, handler); }, handler, "GetSummaryTable", false);
        }

        /// <summary>
        /// Fetches one page of contact summaries. An empty tagId sends no tag filter and an empty
        /// search term sends null; other terms are trimmed. The list's schema blocks become
        /// attribute lists first, and each summary is then built against those two lists.
        /// CreateContact also calls this synchronously to look for an existing contact by phone
        /// number.
        /// </summary>
        internal void GetSummaryTable(string tagId, string searchTerm, int page, int pageSize, string sortBy, bool ascending, out List<UccAddressbookAttribute> summaryAttributes, out List<UccAddressbookAttribute> phoneNumberAttributes, out List<UccAddressbookEntrySummary> contactSummaries, CallbackAsyncRestApiResult handler)
        {
            m_logger.Trace("Tag ID: " + tagId + ", search term: " + searchTerm);
            contactSummaries = new List<UccAddressbookEntrySummary>();
            summaryAttributes = new List<UccAddressbookAttribute>();
            phoneNumberAttributes = new List<UccAddressbookAttribute>();
            List<string> tagIdList = null;
            string effectiveSearchTerm = null;
            if (!string.IsNullOrEmpty(tagId)) tagIdList = new List<string>() { tagId };
            if (!string.IsNullOrEmpty(searchTerm)) effectiveSearchTerm = searchTerm.Trim();
            ContactList contactList = null;
            // Without a client contactList stays null and the handler gets three empty lists.
            contactList = m_defaultApi?.GetContactList(string.Empty, tagIdList, effectiveSearchTerm, page, pageSize, sortBy, ascending ? "ASC" : "DESC");
            if (contactList != null)
            {
                // GetBlockAttributes clears and refills the lists through ref, so the out lists
                // created above are reused rather than replaced.
                GetBlockAttributes(contactList.SummaryBlockSchema, ref summaryAttributes);
                GetBlockAttributes(contactList.PhoneNumbersBlockSchema, ref phoneNumberAttributes);
                foreach (ContactSummary contactSumary in contactList.Contacts)
                {
                    contactSummaries.Add(new UccAddressbookEntrySummary(contactSumary, summaryAttributes, phoneNumberAttributes));
                }
            }
            try
            {
                // The handler receives the untrimmed searchTerm and the tagId as passed, so
                // callers can match the result to their request.
                handler?.Invoke(new RestApiResultAddressBookSummary(tagId, searchTerm, summaryAttributes, phoneNumberAttributes, contactSummaries));
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Task-based search outside the queue and the login retry: runs on the thread pool with
        /// one result per phone number. It does not check IsLoggedIn; any exception is logged and
        /// an empty list is returned instead.
        /// </summary>
        public async System.Threading.Tasks.Task<List<UccResolvedContact>> SearchContactsAsync(string tagId, string searchTerm, int page, int pageSize, string sortBy, bool ascending)
        {
            try
            {
                return await System.Threading.Tasks.Task.Run(() =>
                {
                    return GetResolvedContacts(tagId, searchTerm, page, pageSize, sortBy, ascending, true);
                });
            }
            catch (Exception excp)
            {
                m_logger.ErrorException("Search contact failed", excp);
            }
            return new List<UccResolvedContact>();
        }

        public void SearchContactsAsync(string tagId, string searchTerm, int page, int pageSize, string sortBy, bool ascending, CallbackAsyncRestApiResult handler)
        {
            // Queued variant producing one result per contact instead of one per phone number.
            EnqueueSequentialActionWithLoginRetry(() => { SearchContacts(tagId, searchTerm, page, pageSize, sortBy, ascending, handler); }, handler, "SearchContacts", false);
        }

        internal void SearchContacts(string tagId, string searchTerm, int page, int pageSize, string sortBy, bool ascending, CallbackAsyncRestApiResult handler)
        {
            m_logger.Trace("Tag ID: " + tagId + ", search term: " + searchTerm);
            // Runs with forEachPhoneNumber false, so PhoneNumber and Description stay unset on the
            // results.
            List<UccResolvedContact> resolvedContacts = GetResolvedContacts(tagId, searchTerm, page, pageSize, sortBy, ascending);
            try
            {
                handler?.Invoke(new RestApiResultUccResolvedContact(tagId, searchTerm, resolvedContacts));
            }
            catch (Exception) { }
        }
        /// <summary>
        /// One GetContactList request and then one GetContactDetails request per contact, so a page
        /// of 20 costs 21 requests. A failure while resolving one contact is logged and only that
        /// contact is skipped.
        /// </summary>
        private List<UccResolvedContact> GetResolvedContacts(string tagId, string searchTerm, int page, int pageSize, string sortBy, bool ascending, bool forEachPhoneNumber = false)
        {
            List<UccResolvedContact> resolvedContacts = new List<UccResolvedContact>();
            List<string> tagIdList = null;
            string effectiveSearchTerm = null;
            if (!string.IsNullOrEmpty(tagId)) tagIdList = new List<string>() { tagId };
            if (!string.IsNullOrEmpty(searchTerm)) effectiveSearchTerm = searchTerm.Trim();
            ContactList contactList = null;
            contactList = m_defaultApi?.GetContactList(string.Empty, tagIdList, effectiveSearchTerm, page, pageSize, sortBy, ascending ? "ASC" : "DESC");
            if (contactList != null)
            {
                foreach (ContactSummary contactSummary in contactList.Contacts)
                {
                    try
                    {
                        // Passes a null handler, so the details only come back through the out
                        // value.
                        GetContactDetails(contactSummary.Id, out UccAddressbookEntry contactDetails, null);
                        // Contacts without any attribute blocks are left out of the result.
                        if (contactDetails?.Blocks == null) continue;
                        if (contactDetails.Blocks.Count == 0) continue;
                        UccResolvedContact resolvedContact = new UccResolvedContact();
                        resolvedContact.PhoneNumbers = new List<UccPhoneNumber>();
                        resolvedContact.FaxNumbers = new List<UccPhoneNumber>();
                        resolvedContact.EMailAddresses = new List<string>();
                        // HashSet for easy search of multiple use of numbers or email addresses
                        HashSet<string> phoneNumbers = new HashSet<string>();
                        HashSet<string> faxNumbers = new HashSet<string>();
                        HashSet<string> eMailAddresses = new HashSet<string>();

                        foreach (UccAddressbookEntryBlock addressbookEntryBlock in contactDetails.Blocks)
                        {
                            foreach (UccAddressbookAttribute addressbookEntryAttribute in addressbookEntryBlock.BlockAttributes)
                            {
                                // Attributes with empty values are irrelevant
                                if (!string.IsNullOrEmpty(addressbookEntryAttribute.Value))
                                {
                                    // set attribute's value in specific field
                                    switch (addressbookEntryAttribute.DisplayKey)
                                    {
                                        // These display keys are matched but take no value; keys
                                        // not listed also fall through without effect.
                                        case Attribute.DisplayKeyEnum.SALUTATION:
                                            break;
                                        case Attribute.DisplayKeyEnum.TITLE:
                                            break;
                                        case Attribute.DisplayKeyEnum.MESSENGER:
                                            break;
                                        case Attribute.DisplayKeyEnum.BIRTHDAY:
                                            break;
                                        case Attribute.DisplayKeyEnum.NOTE:
                                            break;
                                        case Attribute.DisplayKeyEnum.JOBTITLE:
                                            break;
                                        // If several attributes carry NAME, SURNAME or COMPANY,
                                        // the last one read wins.
                                        case Attribute.DisplayKeyEnum.NAME:
                                            resolvedContact.FirstName = addressbookEntryAttribute.Value;
                                            break;
                                        case Attribute.DisplayKeyEnum.SURNAME:
                                            resolvedContact.LastName = addressbookEntryAttribute.Value;
                                            break;
                                        case Attribute.DisplayKeyEnum.COMPANY:
                                            resolvedContact.Company = addressbookEntryAttribute.Value;
                                            break;
                                        case Attribute.DisplayKeyEnum.FAXNUMBER:
                                            // Fax numbers are deduplicated separately from phone
                                            // numbers, so the same number may appear in both
                                            // lists.
                                            if (faxNumbers.Contains(addressbookEntryAttribute.Value)) break;    // double entries not necessary
                                            resolvedContact.FaxNumbers.Add(new UccPhoneNumber { Number = (addressbookEntryAttribute.Value), NumberType = UccPhoneNumberType.PhoneNumberFax });
                                            faxNumbers.Add(addressbookEntryAttribute.Value);
                                            break;
                                        case Attribute.DisplayKeyEnum.EMAIL:
                                            if (eMailAddresses.Contains(addressbookEntryAttribute.Value)) break;    // double entries not necessary
                                            resolvedContact.EMailAddresses.Add(addressbookEntryAttribute.Value);
                                            eMailAddresses.Add(addressbookEntryAttribute.Value);
                                            break;
                                        case Attribute.DisplayKeyEnum.PRIVATEPHONENUMBER:
                                            if (phoneNumbers.Contains(addressbookEntryAttribute.Value)) break;    // double entries not necessary
                                            resolvedContact.PhoneNumbers.Add(new UccPhoneNumber { Number = (addressbookEntryAttribute.Value), NumberType = UccPhoneNumberType.PhoneNumberHome });
                                            phoneNumbers.Add(addressbookEntryAttribute.Value);
                                            break;
                                        case Attribute.DisplayKeyEnum.OFFICEPHONENUMBER:
                                            if (phoneNumbers.Contains(addressbookEntryAttribute.Value)) break;    // double entries not necessary
                                            resolvedContact.PhoneNumbers.Add(new UccPhoneNumber { Number = (addressbookEntryAttribute.Value), NumberType = UccPhoneNumberType.PhoneNumberOffice });
                                            phoneNumbers.Add(addressbookEntryAttribute.Value);
                                            break;
                                        case Attribute.DisplayKeyEnum.MOBILEPHONENUMBER:
                                            if (phoneNumbers.Contains(addressbookEntryAttribute.Value)) break;    // double entries not necessary
                                            resolvedContact.PhoneNumbers.Add(new UccPhoneNumber { Number = (addressbookEntryAttribute.Value), NumberType = UccPhoneNumberType.PhoneNumberMobile });
                                            phoneNumbers.Add(addressbookEntryAttribute.Value);
                                            break;
                                        case Attribute.DisplayKeyEnum.PHONENUMBER:
                                            if (phoneNumbers.Contains(addressbookEntryAttribute.Value)) break;    // double entries not necessary
                                            resolvedContact.PhoneNumbers.Add(new UccPhoneNumber { Number = (addressbookEntryAttribute.Value), NumberType = UccPhoneNumberType.PhoneNumberOther });
                                            phoneNumbers.Add(addressbookEntryAttribute.Value);
                                            break;
                                    }
                                }
                            }
                        }
                        // With forEachPhoneNumber a contact with three numbers becomes three
                        // clones, each with its own PhoneNumber and Description, and the original
                        // is not added; one number is set on the contact itself; a contact with no
                        // phone number is dropped.
                        if (forEachPhoneNumber)
                        {
                            // Foreach of the phone numbers one contact
                            if (resolvedContact.PhoneNumbers.Count > 1)
                            {
                                for (int i = 0; i < resolvedContact.PhoneNumbers.Count; i++)
                                {
                                    UccResolvedContact contactCopy = (UccResolvedContact)resolvedContact.Clone();
                                    contactCopy.PhoneNumber = resolvedContact.PhoneNumbers[i].Number;
                                    contactCopy.Description = GetContactDescription(contactCopy);
                                    resolvedContacts.Add(contactCopy);
                                }
                                continue;
                            }
                            else if (resolvedContact.PhoneNumbers.Count == 1)
                            {
                                resolvedContact.PhoneNumber = resolvedContact.PhoneNumbers.First().Number;
                                resolvedContact.Description = GetContactDescription(resolvedContact);
                            }
                            else if (resolvedContact.PhoneNumbers.Count == 0) continue;
                        }
                        // Without forEachPhoneNumber every contact that had blocks is added, with
                        // PhoneNumber and Description unset.
                        resolvedContacts.Add(resolvedContact);
                    }
                    catch (Exception excp)
                    {
                        m_logger.ErrorException($"Could not get contact details for {contactSummary.Id}", excp);
                    }
                }
            }
            return resolvedContacts;
        }
        /// <summary>
        /// Builds "Last, First", adding "[Company]" and ": number" when present; e.g. last name
        /// Doe, first name Jane, company Sales, number 123 gives "Doe, Jane [Sales]: 123". Missing
        /// names still leave the comma, as in ", Jane".
        /// </summary>
        private string GetContactDescription(UccResolvedContact resolvedContact)
        {
            if (string.IsNullOrEmpty(resolvedContact.PhoneNumber) && string.IsNullOrEmpty(resolvedContact.Company))
            {
                return $"{resolvedContact.LastName}, {resolvedContact.FirstName}";
            }
            else if (string.IsNullOrEmpty(resolvedContact.PhoneNumber))
            {
                return $"{resolvedContact.LastName}, {resolvedContact.FirstName} [{resolvedContact.Company}]";
            }
            else if (string.IsNullOrEmpty(resolvedContact.Company))
            {
                return $"{resolvedContact.LastName}, {resolvedContact.FirstName}: {resolvedContact.PhoneNumber}";
            }
            return $"{resolvedContact.LastName}, {resolvedContact.FirstName} [{resolvedContact.Company}]: {resolvedContact.PhoneNumber}";
        }

        /// <summary>
        /// Refills the caller's list from a schema block in the block's order: a null list is
        /// replaced by a new one, an existing list is cleared first. A null block or attribute list
        /// leaves it empty. A conversion error is logged through the static logger and may leave
        /// the list partly filled.
        /// </summary>
        internal static void GetBlockAttributes(Block block, ref System.Collections.Generic.List<UccAddressbookAttribute> blockAttributes)
        {
            try
            {
                if (blockAttributes == null)
                {
                    blockAttributes = new System.Collections.Generic.List<UccAddressbookAttribute>();
                }
                else
                {
                    blockAttributes.Clear();
                }
                var list = block?.Attributes;
                if (list != null)
                {
                    foreach (Attribute attr in list)
                    {
                        blockAttributes.Add(new UccAddressbookAttribute(attr));
                    }
                }
            }
            catch (Exception excp)
            {
                m_loggerStatic.ErrorException("", excp);
            }
        }

        /// <summary>
        /// The out entry is discarded; the handler carries the result.
        /// </summary>
        public void GetContactDetailsAsync(string contactId, CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { GetContactDetails(contactId, out _, handler); }, handler, "GetContactDetails", false);
        }
        /// <summary>
        /// Always returns an entry and calls the handler, even with no client or an unknown
        /// contact, in which case the entry only holds the id and empty lists. Tag aliases are
        /// localized as in GetTags but with whatever UI culture the thread already has.
        /// </summary>
        public void GetContactDetails(string contactId, out UccAddressbookEntry addressBookEntry, CallbackAsyncRestApiResult handler)
        {
            m_logger.Trace("ID: " + contactId);
            addressBookEntry = new UccAddressbookEntry(contactId, string.Empty);
            string allFoldersString = UccUtils.GetString("AddressbookTabPageAllFolders");
            Contact contact = m_defaultApi?.GetContact(contactId);
            if (contact != null)
            {
                // Editable is only copied when the server sent it, otherwise the entry keeps its
                // own default.
                if (contact.Editable.HasValue) addressBookEntry.Editable = contact.Editable.Value;
                addressBookEntry.JabberId = contact.JabberId;
                if (contact.Tags != null)
                {
                    foreach (Tag tag in contact.Tags)
                    {
                        if (tag.Alias.Contains("de.fensavex.cyteren.addressbook.folder"))
                        {
                            tag.Alias = UccUtils.GetString(tag.Alias.Replace('.', '_'));
                        }
                        else if (tag.Alias == allFoldersString)
                        {
                            tag.Alias = UccUtils.GetString("de_fensavex_cyteren_addressbook_folder_all");
                        }
                        addressBookEntry.Tags.Add(new UccAddressbookTag(tag));
                    }
                }
                if (contact.Blocks != null)
                {
                    foreach (Block attrBlock in contact.Blocks)
                    {
                        addressBookEntry.Blocks.Add(new UccAddressbookEntryBlock(attrBlock));
                    }
                }
                // A contact with a Jabber id also gets it applied as login id on the entry.
                if (!string.IsNullOrEmpty(contact.JabberId)) addressBookEntry.SetLoginId(contact.JabberId);
            }
            try
            {
                handler?.Invoke(new RestApiResultAddressBookEntry(contactId, addressBookEntry));
            }
            catch (Exception) { }
        }

        public void PutContactDetailsAsync(UccAddressbookEntry addressBookEntry, bool createNewContact, CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { PutContactDetails(addressBookEntry, createNewContact, handler); }, handler, "PutContactDetails", false);
        }

        /// <summary>
        /// Converts a local entry back into the REST Contact model field by field and either posts
        /// it as new or puts it under its id. The handler receives the entry that was passed in,
        /// not a reply from the server.
        /// </summary>
        public void PutContactDetails(UccAddressbookEntry addressBookEntry, bool createNewContact, CallbackAsyncRestApiResult handler)
        {
            m_logger.Trace($"ID: {addressBookEntry.ID}, is new contact: {createNewContact}");
            Contact contact = new Contact()
            {
                Id = addressBookEntry.ID,
                Editable = addressBookEntry.Editable,
                Tags = new List<Tag>(),
                Blocks = new List<Block>()
            };
            if (addressBookEntry.Tags != null)
            {
                foreach (UccAddressbookTag restTag in addressBookEntry.Tags)
                {
                    Tag contactTag = new Tag()
                    {
                        Id = restTag.ID,
                        Name = restTag.Name,
                        Owner = restTag.Owner,
                        Alias = restTag.Alias
                    };
                    contact.Tags.Add(contactTag);
                    m_logger.Trace($"Tag: {contactTag.Id}, {contactTag.Name}, {contactTag.Alias}");
                }
            }
            if (addressBookEntry.Blocks != null)
            {
                foreach (UccAddressbookEntryBlock entryBlock in addressBookEntry.Blocks)
                {
                    Block contactBlock = new Block()
                    {
                        Name = entryBlock.BlockName,
                        Attributes = new List<Attribute>()
                    };
                    m_logger.Trace("Block: " + contactBlock.Name);
                    foreach (UccAddressbookAttribute entryAttribute in entryBlock.BlockAttributes)
                    {
                        Attribute contactAttribute = new Attribute()
                        {
                            Name = entryAttribute.Name,
                            DisplayKey = entryAttribute.DisplayKey,
                            I18nDisplayName = entryAttribute.I18nDisplayName,
                            Value = entryAttribute.Value
                        };
                        m_logger.Trace($"Atribute: {contactAttribute.Name} = {contactAttribute.Value}, {contactAttribute.DisplayKey}, {contactAttribute.I18nDisplayName}");
                        // Additional values go into a new dictionary, so the request model does
                        // not share the entry's dictionary.
                        if (entryAttribute.AdditionalValues != null) contactAttribute.AdditionalValues = new Dictionary<string, string>(entryAttribute.AdditionalValues);
                        contactBlock.Attributes.Add(contactAttribute);
                    }
                    contact.Blocks.Add(contactBlock);
                }
            }
            // Entries prepared by CreateContact are only stored on the server when saved through
            // here with createNewContact set.
            if (createNewContact)
            {
                m_defaultApi?.PostContact(contact);
            }
            else
            {
                m_defaultApi.PutContact(contact.Id, contact);
            }
            try
            {
                handler?.Invoke(new RestApiResultAddressBookEntry(addressBookEntry.ID, addressBookEntry));
            }
            catch (Exception) { }
        }

        public void CreateContactAsync(string contactId, string firstName, string lastName, string phoneNumber, bool searchForExistingContact, string tagId, CallbackAsyncRestApiResult handler, string languageId)
        {
            EnqueueSequentialActionWithLoginRetry(() => { CreateContact(contactId, firstName, lastName, phoneNumber, searchForExistingContact, tagId, out _, handler, languageId); }, handler, "CreateContact", false);
        }

        /// <summary>
        /// Sets the value of the first attribute with the given display key, scanning blocks and
        /// attributes in order, and returns true; later attributes with the same key stay
        /// untouched. Returns false for a null block list or when no attribute matches.
        /// </summary>
        private static bool SetValue(List<UccAddressbookEntryBlock> blocks, Attribute.DisplayKeyEnum displayKey, string value)
        {
            if (blocks == null) return false;    // error
            foreach (var block in blocks)
            {
                if (block.BlockAttributes != null)
                {
                    foreach (var attribute in block.BlockAttributes)
                    {
                        if (attribute.DisplayKey == displayKey)
                        {
                            attribute.Value = value;
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Prepares a new, unsaved entry prefilled with names, number and a folder tag; nothing is
        /// written to the server here. When an existing contact with the phone number is found,
        /// that contact is reported instead and no new entry is built.
        /// </summary>
        internal void CreateContact(string contactId, string firstName, string lastName, string phoneNumber, bool searchForExistingContact, string tagId, out UccAddressbookEntry addressbookEntry, CallbackAsyncRestApiResult handler, string languageId)
        {
            m_logger.Trace($"Requested contact ID: {contactId}, first name: {firstName}, last name: {lastName}, phone number: {phoneNumber}");
            // The lookup searches the phone number as free text in the first five matches sorted
            // by family name and loads the first hit; the third constructor argument marks the
            // result as an existing contact. Lookup errors are logged and creation continues.
            if (searchForExistingContact && !string.IsNullOrEmpty(phoneNumber))
            {
                try
                {
                    GetSummaryTable(string.Empty, phoneNumber, 0, 5, "familyname", true, out _, out _, out var existingContactSummaries, null);
                    if (existingContactSummaries.Count > 0)
                    {
                        m_logger.Trace($"Found {existingContactSummaries.Count} existing contact(s) for phone number {phoneNumber}");
                        GetContactDetails(existingContactSummaries[0].ID, out addressbookEntry, null);
                        var restApiResult = new RestApiResultAddressBookEntry(addressbookEntry.ID, addressbookEntry, true);
                        handler.Invoke(restApiResult);
                        return;
                    }
                }
                catch (Exception excp)
                {
                    m_logger.ErrorException("", excp);
                }
            }
            // Without a requested id a new GUID string in the 8-4-4-4-12 hex form becomes the id.
            if (string.IsNullOrEmpty(contactId))
            {
                Guid guid = Guid.NewGuid();
                contactId = guid.ToString();
            }
            addressbookEntry = new UccAddressbookEntry(contactId, string.Empty);
            m_logger.Trace("ID: " + contactId);
            // Loads tags with a null handler; this also sets the thread's UI culture from
            // languageId.
            var tagList = GetTags(false, null, languageId);

            if (tagList != null)
            {
                // Tag choice order: the requested id, then the tag named "folder/all", then the
                // first whose name starts with "folder/private", then the first not named
                // "folder/users". E.g. tags folder/users and folder/team with no requested id give
                // folder/team.
                UccAddressbookTag tag = null;
                if (!string.IsNullOrEmpty(tagId))
                {
                    foreach (var aTag in tagList)
                    {
                        if (tagId != aTag.ID) continue;
                        tag = aTag;
                        m_logger.Trace("Use requested tag: " + aTag.ID + ", " + aTag.Name + ", " + aTag.Alias);
                        break;
                    }
                }
                if (tag == null)
                {
                    foreach (var aTag in tagList)
                    {
                        if (aTag.Name != "folder/all") continue;
                        tag = aTag;
                        m_logger.Trace("Use 'all' tag: " + aTag.ID + ", " + aTag.Name + ", " + aTag.Alias);
                        break;
                    }
                }
                if (tag == null)
                {
                    foreach (var aTag in tagList)
                    {
                        if (aTag.Name.IndexOf("folder/private") != 0) continue;
                        tag = aTag;
                        m_logger.Trace("Use users private tag: " + aTag.ID + ", " + aTag.Name + ", " + aTag.Alias);
                        break;
                    }
                }
                if (tag == null)
                {
                    foreach (var aTag in tagList)
                    {
                        if (aTag.Name == "folder/users") continue;
                        tag = aTag;
                        m_logger.Trace("Use first available tag: " + aTag.ID + ", " + aTag.Name + ", " + aTag.Alias);
                        break;
                    }
                }
                if (tag != null)
                {
                    addressbookEntry.Tags.Add(new UccAddressbookTag(tag));
                }
                else
                {
                    m_logger.Warn("Could not preselect any tag.");
                }
            }
            // Defaults are stored in blocks/attributes without values
            ContactsScheme defaults = m_defaultApi?.GetScheme();
            ContactsScheme scheme = defaults;
            if (scheme?.DetailBlocks != null)
            {
                foreach (Block contactBlock in scheme.DetailBlocks)
                {
                    addressbookEntry.Blocks.Add(new UccAddressbookEntryBlock(contactBlock));
                }
                if (!string.IsNullOrEmpty(firstName))
                {
                    m_logger.Trace("Set first name: " + firstName);
                    SetValue(addressbookEntry.Blocks, Attribute.DisplayKeyEnum.NAME, firstName);
                }
                if (!string.IsNullOrEmpty(lastName))
                {
                    m_logger.Trace("Set last name: " + lastName);
                    SetValue(addressbookEntry.Blocks, Attribute.DisplayKeyEnum.SURNAME, lastName);
                }
                // The number goes into the first attribute found among PHONENUMBER,
                // OFFICEPHONENUMBER, PRIVATEPHONENUMBER and MOBILEPHONENUMBER, in that order; if
                // none exists it is not stored.
                if (!string.IsNullOrEmpty(phoneNumber))
                {
                    m_logger.Trace("Set phone number: " + phoneNumber);
                    m_logger.Trace("Try PHONE_NUMBER");
                    if (!SetValue(addressbookEntry.Blocks, Attribute.DisplayKeyEnum.PHONENUMBER, phoneNumber))
                    {
                        m_logger.Trace("PHONE_NUMBER attribute not found");
                        m_logger.Trace("Try OFFICE_PHONE_NUMBER");
                        if (!SetValue(addressbookEntry.Blocks, Attribute.DisplayKeyEnum.OFFICEPHONENUMBER, phoneNumber))
                        {
                            m_logger.Trace("OFFICE_PHONE_NUMBER not found");
                            m_logger.Trace("Try PRIVATE_PHONE_NUMBER");
                            if (!SetValue(addressbookEntry.Blocks, Attribute.DisplayKeyEnum.PRIVATEPHONENUMBER, phoneNumber))
                            {
                                m_logger.Trace("PRIVATE_PHONE_NUMBER not found");
                                m_logger.Trace("Try MOBILE_PHONE_NUMBER");
                                if (!SetValue(addressbookEntry.Blocks, Attribute.DisplayKeyEnum.MOBILEPHONENUMBER, phoneNumber))
                                {
                                    m_logger.Trace("MOBILE_PHONE_NUMBER not found");
                                }
                            }
                        }
                    }
                }
            }
            try
            {
                handler?.Invoke(new RestApiResultAddressBookEntry(contactId, addressbookEntry));
            }
            catch (Exception) { }
        }

        public void DeleteContactsAsync(List<string> ids, CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { DeleteContacts(ids, handler); }, handler, "DeleteContacts", false);
        }
        /// <summary>
        /// Deletes one id at a time and keeps going after a failure, so ids a, b, c with b failing
        /// give deletedIds a and c plus b's exception. Only the first API error is kept. A 401 is
        /// rethrown so the retry wrapper logs in again and runs the whole list a second time. A
        /// null list returns without calling the handler.
        /// </summary>
        public void DeleteContacts(List<string> ids, CallbackAsyncRestApiResult handler)
        {
            if (ids == null) return;
            List<string> deletedIds = new List<string>();
            ApiException firstApiException = null;
            foreach (string id in ids)
            {
                m_logger.Trace("Delete contact with ID " + id);
                try
                {
                    m_defaultApi?.DeleteContact(id);
                    deletedIds.Add(id);
                }
                catch (ApiException excp)
                {
                    if (excp.ErrorCode == 401) throw;
                    if (firstApiException == null) firstApiException = excp;
                }
            }
            try
            {
                if (firstApiException != null)
                {
                    handler?.Invoke(new RestApiResultAddressBookEntriesDeleted(ids, deletedIds, firstApiException));
                }
                else
                {
                    handler?.Invoke(new RestApiResultAddressBookEntriesDeleted(ids, deletedIds));
                }
            }
            catch (Exception) { }
        }

        public void GetFunctionKeysAsync(CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { GetFunctionKeys(handler); }, handler, "GetFunctionKeys", false);
        }
        internal void GetFunctionKeys(CallbackAsyncRestApiResult handler)
        {
            m_logger.Trace("");
            List<FunctionKey> functionKeys = m_defaultApi?.GetFunctionKeys("0", string.Empty);
            // A null key list returns without calling the handler, so the caller gets no callback.
            if (functionKeys == null) return;
            try
            {
                handler?.Invoke(new RestApiResultGetAllFunctionKeys(functionKeys));
            }
            catch (Exception) { }
        }

        public void GetEditFunctionKeyAsync(string functionKeyId, CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { GetEditFunctionKey(functionKeyId, handler); }, handler, "GetEditFunctionKey", false);
        }
        /// <summary>
        /// Every exception from the request is swallowed, a 401 included, so this action is never
        /// retried after a re-login; the handler then receives a null edit object.
        /// </summary>
        internal void GetEditFunctionKey(string functionKeyId, CallbackAsyncRestApiResult handler)
        {
            m_logger.Trace(functionKeyId ?? "");
            EditFunctionKey editFunctionKey = null;
            try
            {
                editFunctionKey = m_defaultApi?.GetEditFunctionKey("0", functionKeyId, null);
            }
            catch (Exception) { }
            try
            {
                handler?.Invoke(new RestApiResultEditFunctionKey(functionKeyId, editFunctionKey));
            }
            catch (Exception) { }
        }

        public void GetEditFunctionKeyDefaultsAsync(CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { GetEditFunctionKeyDefaults(handler); }, handler, "GetEditFunctionKeyDefaults", false);
        }
        internal void GetEditFunctionKeyDefaults(CallbackAsyncRestApiResult handler)
        {
            m_logger.Trace("");
            EditFunctionKey editFunctionKey = m_defaultApi?.GetEditFunctionKeyDefaults();
            // As in GetFunctionKeys, a null result produces no callback.
            if (editFunctionKey == null) return;
            try
            {
                handler?.Invoke(new RestApiResultEditFunctionKey(string.Empty, editFunctionKey));
            }
            catch (Exception) { }
        }

        public void UpdateFunctionKeySetAsync(List<FunctionKey> functionKeys, CallbackAsyncRestApiResult handler, DialogResult dialogResult)
        {
            EnqueueSequentialActionWithLoginRetry(() => { UpdateFunctionKeySet(functionKeys, handler, dialogResult); }, handler, "UpdateFunctionKeySet", false);
        }
        /// <summary>
        /// Sends the whole key set. A 401 is rethrown for the retry wrapper; other API errors are
        /// reported through the handler with their parsed details; errors stays null on success.
        /// The dialogResult is only passed through to the handler.
        /// </summary>
        internal void UpdateFunctionKeySet(List<FunctionKey> functionKeys, CallbackAsyncRestApiResult handler, DialogResult dialogResult)
        {
            List<FunctionKeySetError> errors = null;
            string restErrorMessage = string.Empty;
            try
            {
                m_logger.Trace("");
                m_defaultApi?.UpdateFunctionKeySet("0", functionKeys);
            }
            catch (ApiException excp)
            {
                if (excp.ErrorCode == 401) throw;
                m_logger.Error($"Error: {excp.ErrorCode}, {excp.Message}");
                restErrorMessage = excp.Message;
                try
                {
                    // The error body is read as JSON: "message" replaces the exception message and
                    // "errorDetails" is deserialized into a list of FunctionKeySetError, allowing
                    // non-public default constructors. If parsing fails, the exception message
                    // stays and errors is null.
                    var errorContent = Newtonsoft.Json.Linq.JObject.Parse(excp.ErrorContent);
                    if (errorContent != null)
                    {
                        restErrorMessage = errorContent["message"].ToString();
                        string errorDetails = errorContent["errorDetails"].ToString();
                        var deserializeSettings = new Newtonsoft.Json.JsonSerializerSettings { ConstructorHandling = Newtonsoft.Json.ConstructorHandling.AllowNonPublicDefaultConstructor };
                        errors = (List<FunctionKeySetError>)Newtonsoft.Json.JsonConvert.DeserializeObject(errorDetails, typeof(List<FunctionKeySetError>), deserializeSettings);
                    }
                }
                catch (Exception exception)
                {
                    m_logger.ErrorException("", exception);
                }
            }
            try
            {
                handler?.Invoke(new RestApiResultUpdateFunctionKeySet(functionKeys, errors, dialogResult, restErrorMessage));
            }
            catch (Exception) { }
        }

        public void ProvisionFunctionKeySetAsync(string phoneId, CallbackAsyncRestApiResult handler, DialogResult dialogResult)
        {
            EnqueueSequentialActionWithLoginRetry(() => { ProvisionFunctionKeySet(phoneId, handler, dialogResult); }, handler, "ProvisionFunctionKeySet", false);
        }
        /// <summary>
        /// Here the handler call is not guarded, so an exception it throws reaches
        /// ExecuteActionWithLoginRetry as a failure of this action, and the action runs a second
        /// time.
        /// </summary>
        internal void ProvisionFunctionKeySet(string phoneId, CallbackAsyncRestApiResult handler, DialogResult dialogResult)
        {
            m_logger.Trace(phoneId??"");
            m_defaultApi?.PutFunctionKeySetOnPhone("0", phoneId);
            handler?.Invoke(new RestApiResultProvisionFunctionKeySet(phoneId, dialogResult));
        }

        public void GetAccountsListAsync(CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { GetAccountsList(handler); }, handler, "GetAccountsList", false);
        }

        internal void GetAccountsList(CallbackAsyncRestApiResult handler)
        {
            // The handler gets the list as returned, null when there is no client.
            var accounts = m_defaultApi?.GetAccountsList();
            try
            {
                handler?.Invoke(new RestApiResultGetAccountList(accounts));
            }
            catch (Exception) { }
        }

        public void GetPhonesForFunctionKeySetAsync(CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { GetPhonesForFunctionKeySet(handler); }, handler, "GetPhonesForFunctionKeySet", false);
        }

        internal void GetPhonesForFunctionKeySet(CallbackAsyncRestApiResult handler)
        {
            var phones = m_defaultApi?.GetPhonesForFunctionKeySet("0", null);
            try
            {
                handler?.Invoke(new RestApiResultGetPhones(phones));
            }
            catch (Exception) { }
        }

        public void GetUserAsync(int userId, CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { GetUser(userId, handler); }, handler, "GetUserMe", false);
        }

        internal void GetUser(int userId, CallbackAsyncRestApiResult handler)
        {
            m_logger.Trace($"{userId}");
            // The client is used without a null check; inside the retry wrapper it has already
            // been checked for null.
            User user = m_defaultApi.GetUser(new int?(userId));
            try
            {
                handler?.Invoke(new RestApiResultGetUser(user));
            }
            catch (Exception) { }
        }

        public void GetUserMeAsync(CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { GetUserMe(handler); }, handler, "GetUserMe", false);
        }

        internal void GetUserMe(CallbackAsyncRestApiResult handler)
        {
            m_logger.Trace("");
            User user = m_defaultApi.UsersMeGet();
            try
            {
                // The cached user is replaced before the handler runs, so GetCachedUserMe returns
                // the new record from then on.
                m_userMe = user;
                handler?.Invoke(new RestApiResultGetUser(user));
            }
            catch (Exception) { }
        }
        /// <summary>
        /// No request is made; returns null before the first successful login.
        /// </summary>
        public User GetCachedUserMe() => m_userMe;

        public void GetUserMeWithPhoneNumbersAsync(CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { GetUserMeWithPhoneNumbers(handler); }, handler, "GetUserMeWithPhoneNumbers", false);
        }

        /// <summary>
        /// Costs one request for the user, one for the assignment list and one per assignment. Only
        /// assignments with ServiceId 1 are kept, a missing ServiceId counting as 0. Internal
        /// numbers are listed bare, the others as "+national local number", e.g. "+1 555 1234", and
        /// all internal numbers come before all external ones whatever the server order.
        /// </summary>
        internal void GetUserMeWithPhoneNumbers(CallbackAsyncRestApiResult handler)
        {
            User user = m_defaultApi.UsersMeGet();
            List<PhoneNumberAssignment> phoneAssignments = m_defaultApi.ListPhoneNumberAssignment(user.Id);
            List<string> phoneNumbers = new List<string>();
            List<string> internalNumbers = new List<string>();
            List<string> externalNumbers = new List<string>();
            foreach (PhoneNumberAssignment phoneNumberAssignment in phoneAssignments)
            {
                // The number is fetched for every assignment, including those the ServiceId check
                // then skips.
                PhoneNumber phoneNumber = m_defaultApi.GetPhoneNumber(phoneNumberAssignment.PhoneNumberId);
                if (phoneNumberAssignment.ServiceId.GetValueOrDefault(0) == 1)
                {
                    if (phoneNumber.Type == PhoneNumber.TypeEnum.INTERNAL)
                    {
                        internalNumbers.Add(phoneNumber.Number);
                    }
                    else
                    {
                        externalNumbers.Add($"+{phoneNumber.NationalPrefix} {phoneNumber.LocalPrefix} {phoneNumber.Number}");
                    }
                }
            }
            phoneNumbers.AddRange(internalNumbers);
            phoneNumbers.AddRange(externalNumbers);
            try
            {
                handler?.Invoke(new RestApiResultGetUser(user, phoneNumbers));
            }
            catch (Exception) { }
        }

        public void GetUserWithPhoneNumbersAsync(int userId, CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { GetUserWithPhoneNumbers(userId, handler); }, handler, "GetUserMeWithPhoneNumbers", false);
        }

        /// <summary>
        /// Same steps as GetUserMeWithPhoneNumbers but for any user id, and the cached own user
        /// record is left unchanged.
        /// </summary>
        internal void GetUserWithPhoneNumbers(int userId, CallbackAsyncRestApiResult handler)
        {
            User user = m_defaultApi.GetUser(new int?(userId));
            List<PhoneNumberAssignment> phoneAssignments = m_defaultApi.ListPhoneNumberAssignment(user.Id);
            List<string> phoneNumbers = new List<string>();
            List<string> internalNumbers = new List<string>();
            List<string> externalNumbers = new List<string>();
            foreach (PhoneNumberAssignment phoneNumberAssignment in phoneAssignments)
            {
                PhoneNumber phoneNumber = m_defaultApi.GetPhoneNumber(phoneNumberAssignment.PhoneNumberId);
                if (phoneNumberAssignment.ServiceId.GetValueOrDefault(0) == 1)
                {
                    if (phoneNumber.Type == PhoneNumber.TypeEnum.INTERNAL)
                    {
                        internalNumbers.Add(phoneNumber.Number);
                    }
                    else
                    {
                        externalNumbers.Add($"+{phoneNumber.NationalPrefix} {phoneNumber.LocalPrefix} {phoneNumber.Number}");
                    }
                }
            }
            phoneNumbers.AddRange(internalNumbers);
            phoneNumbers.AddRange(externalNumbers);
            try
            {
                handler?.Invoke(new RestApiResultGetUser(user, phoneNumbers));
            }
            catch (Exception) { }
        }

        public void ChangePasswordAsync(string loginId, SecureString currentPassword, SecureString newPassword, CallbackAsyncRestApiResult handler)
        {
            // Queued without the login-retry wrapper because the action logs in itself with the
            // current password.
            EnqueueSequentialAction(() => { ChangePassword(loginId, currentPassword, newPassword, handler); }, "ChangePassword", false);
        }
        /// <summary>
        /// A fresh login with the current password verifies it and replaces the session; the user
        /// record with the new password is then written. A failed login reports the localized
        /// access-denied message. If the login succeeds but returns no user record, the handler
        /// gets a RestApiResult with a null exception.
        /// </summary>
        public void ChangePassword(string loginId, SecureString currentPassword, SecureString newPassword, CallbackAsyncRestApiResult handler)
        {
            Exception resultException = null;
            try
            {
                if (TryConnect(m_logger, RestInterfacePath, loginId, currentPassword, LogRestContent,
                    out DefaultApi defaultApi, out string resultAuthToken, out User userMe, out int resultErrorCode, out resultException, out string resultErrorMessage))
                {
                    m_defaultApi = defaultApi;
                    m_authToken = resultAuthToken;
                    IsLoggedIn = true;
                    if (userMe != null)
                    {
                        // The model takes the password as a plain string, so it is converted from
                        // the SecureString here.
                        userMe.Password = PasswordEncryption.StringFromSecureString(newPassword);
                        m_defaultApi?.PutUser(userMe.Id ?? 0, userMe);
                        // Reached only when PutUser did not throw, so later 401 re-logins use the
                        // new password only after it was accepted; a throwing PutUser ends in the
                        // catch below and the handler receives that exception.
                        m_lastSecurePassword = newPassword;
                        m_userMe = userMe;
                        m_ownUserId = m_userMe.Id ?? 0;
                        try
                        {
                            handler?.Invoke(new RestApiResultPasswordChanged(newPassword));
                        }
                        catch (Exception) { }
                        return;
                    }
                }
                else
                {
                    try
                    {
                        handler?.Invoke(new RestApiResult(resultException) { ErrorMessage = UccUtils.GetString("ErrorSaveProfileWrongPasswordAccessDenied") });
                    }
                    catch (Exception) { }
                    return;
                }
            }
            catch (Exception excp)
            {
                resultException = excp;
            }
            try
            {
                handler?.Invoke(new RestApiResult(resultException));
            }
            catch (Exception) { }
        }

        public void PutUserAndAvatarAsync(int userId, User user, SecureString currentPassword, string avatarFilePath, bool deleteAvatar, CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { PutUserAndAvatar(userId, user, currentPassword, avatarFilePath, deleteAvatar, handler); }, handler, "PutUser", false);
        }

        /// <summary>
        /// Re-authenticates with the stored login id and the supplied current password before
        /// writing; a failed login reports access denied and writes nothing. Then the user record
        /// is put when given, and a new avatar is uploaded from the file; only without a file path
        /// does deleteAvatar remove the avatar. Errors from these writes, including reading the
        /// file, go to the retry wrapper.
        /// </summary>
        internal void PutUserAndAvatar(int userId, User user, SecureString currentPassword, string avatarFilePath, bool deleteAvatar, CallbackAsyncRestApiResult handler)
        {
            Exception resultException = null;
            try
            {
                if (TryConnect(m_logger, RestInterfacePath, m_lastLoginId, currentPassword, LogRestContent,
                    out DefaultApi defaultApi, out string resultAuthToken, out User userMe, out int resultErrorCode, out resultException, out string resultErrorMessage))
                {
                    m_defaultApi = defaultApi;
                    m_authToken = resultAuthToken;
                    IsLoggedIn = true;
                    m_userMe = userMe;
                    if (m_userMe != null)
                    {
                        m_ownUserId = m_userMe.Id ?? 0;
                    }
                }
                else
                {
                    try
                    {
                        handler?.Invoke(new RestApiResult(resultException) { ErrorMessage = UccUtils.GetString("ErrorSaveProfileWrongPasswordAccessDenied") });
                    }
                    catch (Exception) { }
                    return;
                }
            }
            catch (Exception)
            {
            }
            // Uses the client set by the login above when it succeeded.
            if (user != null) m_defaultApi?.PutUser(userId, user);
            if (!string.IsNullOrEmpty(avatarFilePath))
            {
                byte[] avatarData = File.ReadAllBytes(avatarFilePath);
                m_defaultApi?.PutAvatar(avatarData, userId);
            }
            else if (deleteAvatar)
            {
                m_defaultApi?.DeleteAvatar(userId);
            }
            try
            {
                // The exception from TryConnect is null after a successful login, so this reports
                // success.
                handler?.Invoke(new RestApiResult(resultException));
            }
            catch (Exception) { }
        }

        public void GetManagedConferencesAsync(CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { GetManagedConferences(handler); }, handler, "GetManagedConferences", false);
        }

        /// <summary>
        /// Pages through the own user's conferences 20 at a time, newest start first on the server,
        /// and stops after a short page or five pages, i.e. at most 100. E.g. pages of 20, 20 and 7
        /// cost three requests and give 47 entries. The collected list is then sorted locally by
        /// ascending StartTime, entries without a start time counting as 0 and sorting first.
        /// </summary>
        internal void GetManagedConferences(CallbackAsyncRestApiResult handler)
        {
            List<ManagedConferenceSummary> managedConferenceSummaries = new List<ManagedConferenceSummary>();
            int page = 0;
            int numSummaries;
            do
            {
                List<ManagedConferenceSummary> nextPage = m_defaultApi?.GetManagedConferenceList(m_ownUserId, page++, 20, "startTime", "DESC");
                // Without a client the loop ends at once with an empty list.
                if (nextPage == null) break;
                numSummaries = nextPage.Count;
                managedConferenceSummaries.AddRange(nextPage);
            }
            while (numSummaries >= 20 && page < 5);
            managedConferenceSummaries.Sort((p1, p2) =>
            {
                long order1 = p1.StartTime ?? 0;
                long order2 = p2.StartTime ?? 0;
                return order1.CompareTo(order2);
            });
            try
            {
                handler?.Invoke(new RestApiResultManagedConferenceSummaries(managedConferenceSummaries));
            }
            catch (Exception) { }
        }

        public void GetManagedConferenceDefaultsAsync(string localeId, CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { GetManagedConferenceDefaults(localeId, handler); }, handler, "GetManagedConferenceDefaults", false);
        }

        internal void GetManagedConferenceDefaults(string localeId, CallbackAsyncRestApiResult handler)
        {
            // The handler gets the configuration as returned, null when there is no client;
            // localeId is not sent.
            ConferenceConfiguration conferenceConfiguration = m_defaultApi?.GetConferenceConfiguration();
            try
            {
                handler?.Invoke(new RestApiResultConferenceConfiguration(conferenceConfiguration));
            }
            catch (Exception) { }
        }

        public void CreateManagedConferenceAsync(ManagedConference managedConference, CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { CreateManagedConference(managedConference, handler); }, handler, "CreateManagedConference", false);
        }

        internal void CreateManagedConference(ManagedConference managedConference, CallbackAsyncRestApiResult handler)
        {
            m_logger.Trace(managedConference.Name ?? "");
            // Conferences are always created under the logged-in user's id; the handler gets an
            // empty RestApiResult as the success signal.
            m_defaultApi?.PostManagedConference(m_ownUserId, managedConference);
            try
            {
                handler?.Invoke(new RestApiResult());
            }
            catch (Exception) { }
        }

        public void SaveManagedConferenceAsync(ManagedConference managedConference, CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { SaveManagedConference(managedConference, handler); }, handler, "SaveManagedConference", false);
        }

        internal void SaveManagedConference(ManagedConference managedConference, CallbackAsyncRestApiResult handler)
        {
            m_logger.Trace(managedConference.Name ?? "");
            // Updates the conference identified by the model's ConferenceId under the own user id.
            m_defaultApi?.PutManagedConference(m_ownUserId, managedConference.ConferenceId, managedConference);
            try
            {
                handler?.Invoke(new RestApiResult());
            }
            catch (Exception) { }
        }

        public void DeleteManagedConferenceAsync(int conferenceId, CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { DeleteManagedConference(conferenceId, handler); }, handler, "DeleteManagedConference", false);
        }

        internal void DeleteManagedConference(int conferenceId, CallbackAsyncRestApiResult handler)
        {
            m_logger.Trace($"{conferenceId}");
            // Deletes under the own user id; an error from the server reaches the retry wrapper,
            // not this handler call.
            m_defaultApi?.DeleteManagedConference(m_ownUserId, conferenceId);
            try
            {
                handler?.Invoke(new RestApiResult());
            }
            catch (Exception) { }
        }

        public void GetManagedConferenceAsync(int conferenceId, CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { GetManagedConference(conferenceId, handler); }, handler, "GetManagedConference", false);
        }
        /// <summary>
        /// Direct Task-based fetch outside the queue and the login retry; needs a logged-in client.
        /// </summary>
        public async System.Threading.Tasks.Task<ManagedConference> GetManagedConferenceAsync(int conferenceId)
        {
            m_logger.Trace($"{conferenceId}");
            return await m_defaultApi.GetManagedConferenceAsync(m_ownUserId, conferenceId);
        }
        internal void GetManagedConference(int conferenceId, CallbackAsyncRestApiResult handler)
        {
            m_logger.Trace($"{conferenceId}");
            // A null client gives a result holding a null conference.
            ManagedConference managedConference = m_defaultApi?.GetManagedConference(m_ownUserId, conferenceId);
            try
            {
                handler?.Invoke(new RestApiResultManagedConference(managedConference));
            }
            catch (Exception) { }
        }

        public void StartManagedConferenceAsync(int conferenceId, CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { StartManagedConference(conferenceId, handler); }, handler, "GetManagedConference", false);
        }

        internal void StartManagedConference(int conferenceId, CallbackAsyncRestApiResult handler)
        {
            m_logger.Trace($"{conferenceId}");
            // Asks the server to start the conference; success is reported with an empty result.
            m_defaultApi?.StartManagedConference(m_ownUserId, conferenceId);
            try
            {
                handler?.Invoke(new RestApiResult());
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Direct Task-based fetch outside the queue and the login retry; the meeting id in the
        /// result is left empty.
        /// </summary>
        public async System.Threading.Tasks.Task<RestApiResultNeonAuthentication> GetNeonAuthenticationAsync()
        {
            NeonAuthentication neonAuthentication = await m_defaultApi.GetNeonAuthenticationAsync();
            return new RestApiResultNeonAuthentication(neonAuthentication?.Id, neonAuthentication?.Token, "");
        }

        public void GetNeonAuthenticationAsync(string meetingId, CallbackAsyncRestApiResult handler)
        {
            EnqueueSequentialActionWithLoginRetry(() => { GetNeonAuthentication(meetingId, handler); }, handler, "GetNeonAuthentication", false);
        }

        /// <summary>
        /// The meeting id is not sent to the server; it is only copied into the result so the
        /// caller can tell which meeting the credentials were requested for.
        /// </summary>
        internal void GetNeonAuthentication(string neonMeetingId, CallbackAsyncRestApiResult handler)
        {
            m_logger.Trace("");
            NeonAuthentication neonAuthentication = m_defaultApi?.GetNeonAuthentication();
            try
            {
                handler?.Invoke(new RestApiResultNeonAuthentication(neonAuthentication?.Id, neonAuthentication?.Token, neonMeetingId));
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Direct Task-based fetch outside the queue and the login retry.
        /// </summary>
        public async System.Threading.Tasks.Task<List<VoicemailboxListItem>> GetVoiceMailBoxes()
        {
            return await m_defaultApi.GetVoicemailboxesAsync();
        }

        /// <summary>
        /// Runs the given action on the thread pool through ExecuteActionWithLoginRetry, bypassing
        /// the queue; failures are reported to restApiResult.HandleAsyncRestApiResult. Returns
        /// whatever restApiResult.Result holds after the action finishes.
        /// </summary>
        public async System.Threading.Tasks.Task<RestApiResult> GetRestApiResultAsync(string tagId, string searchTerm, int page, int pageSize, string sortBy, bool ascending,
            WaitableRestApiResult restApiResult, Action action)
        {
            await System.Threading.Tasks.Task.Run(() =>
            {
                ExecuteActionWithLoginRetry(action, restApiResult.HandleAsyncRestApiResult);
            });
            return restApiResult.Result;
        }

        /// <summary>
        /// The login state and the client are checked when the queued item runs, not when it is
        /// queued.
        /// </summary>
        private void EnqueueSequentialActionWithLoginRetry(Action action, CallbackAsyncRestApiResult handler, string info, bool isEssential)
        {
            EnqueueSequentialAction(() =>
            {
                ExecuteActionWithLoginRetry(action, handler);
            }, info, isEssential);
        }
        /// <summary>
        /// Outcomes: not logged in reports a localized no-connection error without running the
        /// action; a null client reports nothing; success returns, leaving reporting to the action.
        /// A 401 on the first attempt triggers a synchronous Connect with the stored credentials
        /// and a second run; other API errors are reported at once. Any other exception is recorded
        /// and the action runs a second time; a later success then reports nothing.
        /// </summary>
        private void ExecuteActionWithLoginRetry(Action actionFunction, CallbackAsyncRestApiResult handler)
        {
            try
            {
                RestApiResult restApiResult = null;
                if (!IsLoggedIn)
                {
                    restApiResult = new RestApiResult(new Exception(UccUtils.GetString("ErrorNoConnectionWithRestApiWebPort")));
                }
                else
                {
                    for (int attempt = 0; attempt < 2; attempt++)
                    {
                        try
                        {
                            if (m_defaultApi == null) break;
                            actionFunction();
                            return;
                        }
                        catch (ApiException excp)
                        {
                            int errorCode = excp.ErrorCode;
                            if (attempt == 0 && errorCode == 401)
                            {
                                m_logger.Info("Session timed out. Login again.");
                                // Connect raises RestClientConnectResult, so subscribers also see
                                // these silent re-logins.
                                Connect(RestInterfacePath, m_lastLoginId, m_lastSecurePassword);
                                if (m_defaultApi != null && IsLoggedIn)
                                {
                                    m_logger.Info("Login successful.");
                                    continue;
                                }
                            }
                            // Reached for every API error other than a first-attempt 401 followed
                            // by a successful login, including a 401 on the second attempt.
                            restApiResult = new RestApiResult(excp);
                            break;
                        }
                        catch (Exception excp)
                        {
                            restApiResult = new RestApiResult(excp);
                        }
                    }
                }
                // Null here means there was nothing to report, either because the client was null
                // or because no error was recorded.
                if (restApiResult == null) return;
                handler?.Invoke(restApiResult);
            }
            catch (Exception excp)
            {
                // Exceptions thrown by the handler while reporting a failure are logged here
                // instead of reaching the queue.
                m_logger.ErrorException("Unhandled exception", excp);
            }
        }
        /// <summary>
        /// Reads "message" from a JSON error body, e.g. {"message":"Access denied"} gives "Access
        /// denied". A body that is not a JSON object, or one without that key, falls back to the
        /// exception's own Message.
        /// </summary>
        internal static string GetErrorMessageFromApiException(ApiException apiException)
        {
            string errorMessage = string.Empty;
            try
            {
                var errorContent = Newtonsoft.Json.Linq.JObject.Parse(apiException.ErrorContent.ToString());
                if (errorContent != null)
                    errorMessage = errorContent["message"].ToString();
            }
            catch (Exception)
            {
                errorMessage = apiException.Message;
            }
            return errorMessage;
        }
    }
}
