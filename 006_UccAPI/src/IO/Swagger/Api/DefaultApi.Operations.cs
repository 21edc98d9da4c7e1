using System.Collections.Generic;
using System.Threading.Tasks;
using RestSharp;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// The operations of IDefaultApi that the other DefaultApi files leave out, each sent through
    /// Send/SendAsync (DefaultApi.Accessor.cs): the plain forms return Data, the WithHttpInfo
    /// forms the whole ApiResponse.
    /// </summary>
    public partial class DefaultApi
    {
        /// <summary>
        /// Sends POST to the user's phone collection with no body and discards the answer, so the
        /// caller only learns of a failure through a thrown exception. A null userId is rejected by
        /// Prepare with status 400 before any request goes out, because userId fills a path
        /// placeholder.
        /// </summary>
        public void AssignPhone(int? userId) => AssignPhoneWithHttpInfo(userId);
        /// <summary>
        /// Passing default for the body gives the tuple (null, null), so the required-body check is
        /// skipped because Name is null, and the content type falls to application/json because the
        /// value is not a byte[].
        /// </summary>
        public ApiResponse<object> AssignPhoneWithHttpInfo(int? userId) => Send<object>("AssignPhone", Method.POST, "/users/{userId}/phoneconfig/phones", default, ("userId", userId));
        /// <summary>
        /// The Task&lt;ApiResponse&lt;object&gt;&gt; from the HttpInfo form is returned as a plain
        /// Task. Because SendAsync is an async method, a missing userId faults this task with
        /// ApiException instead of throwing at the call.
        /// </summary>
        public Task AssignPhoneAsync(int? userId) => AssignPhoneAsyncWithHttpInfo(userId);
        public Task<ApiResponse<object>> AssignPhoneAsyncWithHttpInfo(int? userId) => SendAsync<object>("AssignPhone", Method.POST, "/users/{userId}/phoneconfig/phones", default, ("userId", userId));

        /// <summary>
        /// POSTs the list as a JSON body and returns the list the server sends back, deserialized
        /// by Answer. Both arguments are required: a null list raises ApiException 400 naming
        /// phoneNumberAssignments, and that check runs before userId's because Prepare tests the
        /// body first.
        /// </summary>
        public List<PhoneNumberAssignment> AssignPhoneNumber(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments) => AssignPhoneNumberWithHttpInfo(userId, phoneNumberAssignments).Data;
        public ApiResponse<List<PhoneNumberAssignment>> AssignPhoneNumberWithHttpInfo(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments) => Send<List<PhoneNumberAssignment>>("AssignPhoneNumber", Method.POST, "/users/{userId}/phonenumberconfig/phonenumbers", ("phoneNumberAssignments", phoneNumberAssignments), ("userId", userId));
        /// <summary>
        /// Awaits the response before reading Data, so an exception produced by the
        /// ExceptionFactory or by a missing argument surfaces from the await.
        /// </summary>
        public async Task<List<PhoneNumberAssignment>> AssignPhoneNumberAsync(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments) => (await AssignPhoneNumberAsyncWithHttpInfo(userId, phoneNumberAssignments)).Data;
        public Task<ApiResponse<List<PhoneNumberAssignment>>> AssignPhoneNumberAsyncWithHttpInfo(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments) => SendAsync<List<PhoneNumberAssignment>>("AssignPhoneNumber", Method.POST, "/users/{userId}/phonenumberconfig/phonenumbers", ("phoneNumberAssignments", phoneNumberAssignments), ("userId", userId));

        /// <summary>
        /// Only fkSetId and the functionKey body are required. actOnBehalfOf does not appear in the
        /// template, so Prepare adds it as query pairs when it is set and leaves it out when it is
        /// null.
        /// </summary>
        public void CreateFunctionKey(string fkSetId, FunctionKey functionKey, string actOnBehalfOf = null) => CreateFunctionKeyWithHttpInfo(fkSetId, functionKey, actOnBehalfOf);
        /// <summary>
        /// The template ends with a slash after {fkSetId}. UpdateFunctionKeySet uses the same
        /// string with PUT and a list body, so the two calls differ only in method and body type.
        /// </summary>
        public ApiResponse<object> CreateFunctionKeyWithHttpInfo(string fkSetId, FunctionKey functionKey, string actOnBehalfOf = null) => Send<object>("CreateFunctionKey", Method.POST, "/functionkeysets/{fkSetId}/", ("functionKey", functionKey), ("fkSetId", fkSetId), ("actOnBehalfOf", actOnBehalfOf));
        public Task CreateFunctionKeyAsync(string fkSetId, FunctionKey functionKey, string actOnBehalfOf = null) => CreateFunctionKeyAsyncWithHttpInfo(fkSetId, functionKey, actOnBehalfOf);
        public Task<ApiResponse<object>> CreateFunctionKeyAsyncWithHttpInfo(string fkSetId, FunctionKey functionKey, string actOnBehalfOf = null) => SendAsync<object>("CreateFunctionKey", Method.POST, "/functionkeysets/{fkSetId}/", ("functionKey", functionKey), ("fkSetId", fkSetId), ("actOnBehalfOf", actOnBehalfOf));

        /// <summary>
        /// POST /groups sends the group as JSON, and SaveGroup sends the same body with PUT to the
        /// same path. A null group raises ApiException 400 before the request is sent.
        /// </summary>
        public void CreateGroup(Group group) => CreateGroupWithHttpInfo(group);
        public ApiResponse<object> CreateGroupWithHttpInfo(Group group) => Send<object>("CreateGroup", Method.POST, "/groups", ("group", group));
        public Task CreateGroupAsync(Group group) => CreateGroupAsyncWithHttpInfo(group);
        public Task<ApiResponse<object>> CreateGroupAsyncWithHttpInfo(Group group) => SendAsync<object>("CreateGroup", Method.POST, "/groups", ("group", group));

        /// <summary>
        /// POST /voicemailboxes with the mailbox as JSON. SaveVoicemailbox uses PUT on the same
        /// path, and nothing from the answer body is returned.
        /// </summary>
        public void CreateVoicemailbox(Voicemailbox voicemailbox) => CreateVoicemailboxWithHttpInfo(voicemailbox);
        public ApiResponse<object> CreateVoicemailboxWithHttpInfo(Voicemailbox voicemailbox) => Send<object>("CreateVoicemailbox", Method.POST, "/voicemailboxes", ("voicemailbox", voicemailbox));
        public Task CreateVoicemailboxAsync(Voicemailbox voicemailbox) => CreateVoicemailboxAsyncWithHttpInfo(voicemailbox);
        public Task<ApiResponse<object>> CreateVoicemailboxAsyncWithHttpInfo(Voicemailbox voicemailbox) => SendAsync<object>("CreateVoicemailbox", Method.POST, "/voicemailboxes", ("voicemailbox", voicemailbox));

        /// <summary>
        /// Sends DELETE to the avatar path that PutAvatar writes with PUT. No body is sent, and the
        /// {userId} placeholder makes the id required.
        /// </summary>
        public void DeleteAvatar(int? userId) => DeleteAvatarWithHttpInfo(userId);
        public ApiResponse<object> DeleteAvatarWithHttpInfo(int? userId) => Send<object>("DeleteAvatar", Method.DELETE, "/users/{userId}/avatar", default, ("userId", userId));
        public Task DeleteAvatarAsync(int? userId) => DeleteAvatarAsyncWithHttpInfo(userId);
        public Task<ApiResponse<object>> DeleteAvatarAsyncWithHttpInfo(int? userId) => SendAsync<object>("DeleteAvatar", Method.DELETE, "/users/{userId}/avatar", default, ("userId", userId));

        /// <summary>
        /// contactId is a string but goes through ParameterToString like the numeric ids and fills
        /// {contactId}. A null contactId throws ApiException 400.
        /// </summary>
        public void DeleteContact(string contactId) => DeleteContactWithHttpInfo(contactId);
        public ApiResponse<object> DeleteContactWithHttpInfo(string contactId) => Send<object>("DeleteContact", Method.DELETE, "/contacts/{contactId}", default, ("contactId", contactId));
        public Task DeleteContactAsync(string contactId) => DeleteContactAsyncWithHttpInfo(contactId);
        public Task<ApiResponse<object>> DeleteContactAsyncWithHttpInfo(string contactId) => SendAsync<object>("DeleteContact", Method.DELETE, "/contacts/{contactId}", default, ("contactId", contactId));

        /// <summary>
        /// userId is an optional string here and is sent as query pairs, unlike the int? userId
        /// that fills /users/{userId} paths elsewhere. A null userId is left out of the query
        /// entirely.
        /// </summary>
        public void DeleteFmcPhone(string fmcId, string userId = null) => DeleteFmcPhoneWithHttpInfo(fmcId, userId);
        public ApiResponse<object> DeleteFmcPhoneWithHttpInfo(string fmcId, string userId = null) => Send<object>("DeleteFmcPhone", Method.DELETE, "/fmcphones/{fmcId}", default, ("fmcId", fmcId), ("userId", userId));
        public Task DeleteFmcPhoneAsync(string fmcId, string userId = null) => DeleteFmcPhoneAsyncWithHttpInfo(fmcId, userId);
        public Task<ApiResponse<object>> DeleteFmcPhoneAsyncWithHttpInfo(string fmcId, string userId = null) => SendAsync<object>("DeleteFmcPhone", Method.DELETE, "/fmcphones/{fmcId}", default, ("fmcId", fmcId), ("userId", userId));

        /// <summary>
        /// This call has two path placeholders and one query value. fkSetId and keyId are both
        /// required, and because pathParams is keyed by name, the order of the tuples does not
        /// affect the path; actOnBehalfOf is query-only.
        /// </summary>
        public void DeleteFunctionKey(string fkSetId, string keyId, string actOnBehalfOf = null) => DeleteFunctionKeyWithHttpInfo(fkSetId, keyId, actOnBehalfOf);
        public ApiResponse<object> DeleteFunctionKeyWithHttpInfo(string fkSetId, string keyId, string actOnBehalfOf = null) => Send<object>("DeleteFunctionKey", Method.DELETE, "/functionkeysets/{fkSetId}/{keyId}", default, ("fkSetId", fkSetId), ("keyId", keyId), ("actOnBehalfOf", actOnBehalfOf));
        public Task DeleteFunctionKeyAsync(string fkSetId, string keyId, string actOnBehalfOf = null) => DeleteFunctionKeyAsyncWithHttpInfo(fkSetId, keyId, actOnBehalfOf);
        public Task<ApiResponse<object>> DeleteFunctionKeyAsyncWithHttpInfo(string fkSetId, string keyId, string actOnBehalfOf = null) => SendAsync<object>("DeleteFunctionKey", Method.DELETE, "/functionkeysets/{fkSetId}/{keyId}", default, ("fkSetId", fkSetId), ("keyId", keyId), ("actOnBehalfOf", actOnBehalfOf));

        /// <summary>
        /// The placeholder is spelled {groupid} in lower case, and the tuple name matches it.
        /// Prepare's Contains test is case-sensitive, so renaming only one of them would move the
        /// id into the query and make it optional.
        /// </summary>
        public void DeleteGroup(int? groupid) => DeleteGroupWithHttpInfo(groupid);
        public ApiResponse<object> DeleteGroupWithHttpInfo(int? groupid) => Send<object>("DeleteGroup", Method.DELETE, "/groups/{groupid}", default, ("groupid", groupid));
        public Task DeleteGroupAsync(int? groupid) => DeleteGroupAsyncWithHttpInfo(groupid);
        public Task<ApiResponse<object>> DeleteGroupAsyncWithHttpInfo(int? groupid) => SendAsync<object>("DeleteGroup", Method.DELETE, "/groups/{groupid}", default, ("groupid", groupid));

        /// <summary>
        /// Both ids fill placeholders, so either one being null raises ApiException 400. userId is
        /// checked first because Prepare walks the parameters in the order given.
        /// </summary>
        public void DeleteManagedConference(int? userId, int? conferenceId) => DeleteManagedConferenceWithHttpInfo(userId, conferenceId);
        public ApiResponse<object> DeleteManagedConferenceWithHttpInfo(int? userId, int? conferenceId) => Send<object>("DeleteManagedConference", Method.DELETE, "/users/{userId}/managedConferences/{conferenceId}", default, ("userId", userId), ("conferenceId", conferenceId));
        public Task DeleteManagedConferenceAsync(int? userId, int? conferenceId) => DeleteManagedConferenceAsyncWithHttpInfo(userId, conferenceId);
        public Task<ApiResponse<object>> DeleteManagedConferenceAsyncWithHttpInfo(int? userId, int? conferenceId) => SendAsync<object>("DeleteManagedConference", Method.DELETE, "/users/{userId}/managedConferences/{conferenceId}", default, ("userId", userId), ("conferenceId", conferenceId));

        /// <summary>
        /// Removes one phone assignment. The collection path without {phoneId} is used by
        /// AssignPhone with POST and by ListAssignedPhones with GET.
        /// </summary>
        public void DeletePhoneAssignment(int? userId, int? phoneId) => DeletePhoneAssignmentWithHttpInfo(userId, phoneId);
        public ApiResponse<object> DeletePhoneAssignmentWithHttpInfo(int? userId, int? phoneId) => Send<object>("DeletePhoneAssignment", Method.DELETE, "/users/{userId}/phoneconfig/phones/{phoneId}", default, ("userId", userId), ("phoneId", phoneId));
        public Task DeletePhoneAssignmentAsync(int? userId, int? phoneId) => DeletePhoneAssignmentAsyncWithHttpInfo(userId, phoneId);
        public Task<ApiResponse<object>> DeletePhoneAssignmentAsyncWithHttpInfo(int? userId, int? phoneId) => SendAsync<object>("DeletePhoneAssignment", Method.DELETE, "/users/{userId}/phoneconfig/phones/{phoneId}", default, ("userId", userId), ("phoneId", phoneId));

        /// <summary>
        /// Deletes one number assignment by id. DeletePhoneNumberAssignments below deletes several
        /// at once by sending them as a body to the collection path.
        /// </summary>
        public void DeletePhoneNumberAssignment(int? userId, int? phoneNumberId) => DeletePhoneNumberAssignmentWithHttpInfo(userId, phoneNumberId);
        public ApiResponse<object> DeletePhoneNumberAssignmentWithHttpInfo(int? userId, int? phoneNumberId) => Send<object>("DeletePhoneNumberAssignment", Method.DELETE, "/users/{userId}/phonenumberconfig/phonenumbers/{phoneNumberId}", default, ("userId", userId), ("phoneNumberId", phoneNumberId));
        public Task DeletePhoneNumberAssignmentAsync(int? userId, int? phoneNumberId) => DeletePhoneNumberAssignmentAsyncWithHttpInfo(userId, phoneNumberId);
        public Task<ApiResponse<object>> DeletePhoneNumberAssignmentAsyncWithHttpInfo(int? userId, int? phoneNumberId) => SendAsync<object>("DeletePhoneNumberAssignment", Method.DELETE, "/users/{userId}/phonenumberconfig/phonenumbers/{phoneNumberId}", default, ("userId", userId), ("phoneNumberId", phoneNumberId));

        /// <summary>
        /// This DELETE carries a JSON body. The list is required and serialized like any model
        /// body, so a null list throws before the request is sent.
        /// </summary>
        public void DeletePhoneNumberAssignments(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments) => DeletePhoneNumberAssignmentsWithHttpInfo(userId, phoneNumberAssignments);
        public ApiResponse<object> DeletePhoneNumberAssignmentsWithHttpInfo(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments) => Send<object>("DeletePhoneNumberAssignments", Method.DELETE, "/users/{userId}/phonenumberconfig/phonenumbers", ("phoneNumberAssignments", phoneNumberAssignments), ("userId", userId));
        public Task DeletePhoneNumberAssignmentsAsync(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments) => DeletePhoneNumberAssignmentsAsyncWithHttpInfo(userId, phoneNumberAssignments);
        public Task<ApiResponse<object>> DeletePhoneNumberAssignmentsAsyncWithHttpInfo(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments) => SendAsync<object>("DeletePhoneNumberAssignments", Method.DELETE, "/users/{userId}/phonenumberconfig/phonenumbers", ("phoneNumberAssignments", phoneNumberAssignments), ("userId", userId));

        /// <summary>
        /// DELETE /tags/{tagId}; GetTag and PutTag address the same path with GET and PUT.
        /// </summary>
        public void DeleteTag(string tagId) => DeleteTagWithHttpInfo(tagId);
        public ApiResponse<object> DeleteTagWithHttpInfo(string tagId) => Send<object>("DeleteTag", Method.DELETE, "/tags/{tagId}", default, ("tagId", tagId));
        public Task DeleteTagAsync(string tagId) => DeleteTagAsyncWithHttpInfo(tagId);
        public Task<ApiResponse<object>> DeleteTagAsyncWithHttpInfo(string tagId) => SendAsync<object>("DeleteTag", Method.DELETE, "/tags/{tagId}", default, ("tagId", tagId));

        /// <summary>
        /// Drops the ApiResponse returned by DeleteUserWithHttpInfo, so failures reach the caller
        /// only as exceptions.
        /// </summary>
        public void DeleteUser(int? userId) => DeleteUserWithHttpInfo(userId);

        /// <summary>
        /// This is the awaitable GET /callservices. type is optional and is the only query value
        /// when set, and the answer is deserialized into a List&lt;CallService&gt;.
        /// </summary>
        public Task<ApiResponse<List<CallService>>> GetCallServicesAsyncWithHttpInfo(string type = null) => SendAsync<List<CallService>>("GetCallServices", Method.GET, "/callservices", default, ("type", type));

        /// <summary>
        /// Takes no arguments. The empty params array means Prepare builds no path or query values,
        /// only the configured default headers plus Accept when SelectHeaderAccept returns one.
        /// </summary>
        public ConferenceConfiguration GetConferenceConfiguration() => GetConferenceConfigurationWithHttpInfo().Data;
        public ApiResponse<ConferenceConfiguration> GetConferenceConfigurationWithHttpInfo() => Send<ConferenceConfiguration>("GetConferenceConfiguration", Method.GET, "/conferenceconfiguration", default);
        public async Task<ConferenceConfiguration> GetConferenceConfigurationAsync() => (await GetConferenceConfigurationAsyncWithHttpInfo()).Data;
        public Task<ApiResponse<ConferenceConfiguration>> GetConferenceConfigurationAsyncWithHttpInfo() => SendAsync<ConferenceConfiguration>("GetConferenceConfiguration", Method.GET, "/conferenceconfiguration", default);

        /// <summary>
        /// Worked example: GetContact("c1") fills {contactId} from "c1" and, with userId null,
        /// sends no query. GetContact("c1", "7") also adds the pairs that ParameterToKeyValuePairs
        /// builds for userId.
        /// </summary>
        public Contact GetContact(string contactId, string userId = null) => GetContactWithHttpInfo(contactId, userId).Data;
        public ApiResponse<Contact> GetContactWithHttpInfo(string contactId, string userId = null) => Send<Contact>("GetContact", Method.GET, "/contacts/{contactId}", default, ("contactId", contactId), ("userId", userId));
        public async Task<Contact> GetContactAsync(string contactId, string userId = null) => (await GetContactAsyncWithHttpInfo(contactId, userId)).Data;
        public Task<ApiResponse<Contact>> GetContactAsyncWithHttpInfo(string contactId, string userId = null) => SendAsync<Contact>("GetContact", Method.GET, "/contacts/{contactId}", default, ("contactId", contactId), ("userId", userId));

        /// <summary>
        /// All seven filters are optional query values, and only the non-null ones are sent. For
        /// example, tags ["a"] with page 2 and the rest null yields query pairs for tags and page
        /// only, with the tags pairs built by ParameterToKeyValuePairs in the "multi" format.
        /// </summary>
        public ContactList GetContactList(string userId = null, List<string> tags = null, string searchTerms = null, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null) => GetContactListWithHttpInfo(userId, tags, searchTerms, page, pagesize, sort, sortdirection).Data;
        public ApiResponse<ContactList> GetContactListWithHttpInfo(string userId = null, List<string> tags = null, string searchTerms = null, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null) => Send<ContactList>("GetContactList", Method.GET, "/contacts", default, ("userId", userId), ("tags", tags), ("searchTerms", searchTerms), ("page", page), ("pagesize", pagesize), ("sort", sort), ("sortdirection", sortdirection));
        public async Task<ContactList> GetContactListAsync(string userId = null, List<string> tags = null, string searchTerms = null, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null) => (await GetContactListAsyncWithHttpInfo(userId, tags, searchTerms, page, pagesize, sort, sortdirection)).Data;
        public Task<ApiResponse<ContactList>> GetContactListAsyncWithHttpInfo(string userId = null, List<string> tags = null, string searchTerms = null, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null) => SendAsync<ContactList>("GetContactList", Method.GET, "/contacts", default, ("userId", userId), ("tags", tags), ("searchTerms", searchTerms), ("page", page), ("pagesize", pagesize), ("sort", sort), ("sortdirection", sortdirection));

        /// <summary>
        /// GET /conferenceconfiguration/defaulttexts; locale is an optional query value and is left
        /// out when null.
        /// </summary>
        public ConferenceConfigurationTexts GetDefaultTexts(string locale = null) => GetDefaultTextsWithHttpInfo(locale).Data;
        public ApiResponse<ConferenceConfigurationTexts> GetDefaultTextsWithHttpInfo(string locale = null) => Send<ConferenceConfigurationTexts>("GetDefaultTexts", Method.GET, "/conferenceconfiguration/defaulttexts", default, ("locale", locale));
        public async Task<ConferenceConfigurationTexts> GetDefaultTextsAsync(string locale = null) => (await GetDefaultTextsAsyncWithHttpInfo(locale)).Data;
        public Task<ApiResponse<ConferenceConfigurationTexts>> GetDefaultTextsAsyncWithHttpInfo(string locale = null) => SendAsync<ConferenceConfigurationTexts>("GetDefaultTexts", Method.GET, "/conferenceconfiguration/defaulttexts", default, ("locale", locale));

        /// <summary>
        /// The /edit suffix selects a different path than GetFunctionKey for the same key, and the
        /// answer is read as EditFunctionKey rather than FunctionKey.
        /// </summary>
        public EditFunctionKey GetEditFunctionKey(string fkSetId, string keyId, string actOnBehalfOf = null) => GetEditFunctionKeyWithHttpInfo(fkSetId, keyId, actOnBehalfOf).Data;
        public ApiResponse<EditFunctionKey> GetEditFunctionKeyWithHttpInfo(string fkSetId, string keyId, string actOnBehalfOf = null) => Send<EditFunctionKey>("GetEditFunctionKey", Method.GET, "/functionkeysets/{fkSetId}/{keyId}/edit", default, ("fkSetId", fkSetId), ("keyId", keyId), ("actOnBehalfOf", actOnBehalfOf));
        public async Task<EditFunctionKey> GetEditFunctionKeyAsync(string fkSetId, string keyId, string actOnBehalfOf = null) => (await GetEditFunctionKeyAsyncWithHttpInfo(fkSetId, keyId, actOnBehalfOf)).Data;
        public Task<ApiResponse<EditFunctionKey>> GetEditFunctionKeyAsyncWithHttpInfo(string fkSetId, string keyId, string actOnBehalfOf = null) => SendAsync<EditFunctionKey>("GetEditFunctionKey", Method.GET, "/functionkeysets/{fkSetId}/{keyId}/edit", default, ("fkSetId", fkSetId), ("keyId", keyId), ("actOnBehalfOf", actOnBehalfOf));

        /// <summary>
        /// Reads a path without any ids, and the answer uses the same EditFunctionKey type as
        /// GetEditFunctionKey.
        /// </summary>
        public EditFunctionKey GetEditFunctionKeyDefaults() => GetEditFunctionKeyDefaultsWithHttpInfo().Data;
        public ApiResponse<EditFunctionKey> GetEditFunctionKeyDefaultsWithHttpInfo() => Send<EditFunctionKey>("GetEditFunctionKeyDefaults", Method.GET, "/functionkeydefaults", default);
        public async Task<EditFunctionKey> GetEditFunctionKeyDefaultsAsync() => (await GetEditFunctionKeyDefaultsAsyncWithHttpInfo()).Data;
        public Task<ApiResponse<EditFunctionKey>> GetEditFunctionKeyDefaultsAsyncWithHttpInfo() => SendAsync<EditFunctionKey>("GetEditFunctionKeyDefaults", Method.GET, "/functionkeydefaults", default);

        /// <summary>
        /// fmcId fills the path and is required, and userId is an optional query string.
        /// </summary>
        public FmcPhone GetFmcPhone(string fmcId, string userId = null) => GetFmcPhoneWithHttpInfo(fmcId, userId).Data;
        public ApiResponse<FmcPhone> GetFmcPhoneWithHttpInfo(string fmcId, string userId = null) => Send<FmcPhone>("GetFmcPhone", Method.GET, "/fmcphones/{fmcId}", default, ("fmcId", fmcId), ("userId", userId));
        public async Task<FmcPhone> GetFmcPhoneAsync(string fmcId, string userId = null) => (await GetFmcPhoneAsyncWithHttpInfo(fmcId, userId)).Data;
        public Task<ApiResponse<FmcPhone>> GetFmcPhoneAsyncWithHttpInfo(string fmcId, string userId = null) => SendAsync<FmcPhone>("GetFmcPhone", Method.GET, "/fmcphones/{fmcId}", default, ("fmcId", fmcId), ("userId", userId));

        /// <summary>
        /// Returns the list at /fmcphones with an optional userId query value that is sent only
        /// when it is not null.
        /// </summary>
        public List<FmcPhone> GetFmcPhones(string userId = null) => GetFmcPhonesWithHttpInfo(userId).Data;
        public ApiResponse<List<FmcPhone>> GetFmcPhonesWithHttpInfo(string userId = null) => Send<List<FmcPhone>>("GetFmcPhones", Method.GET, "/fmcphones", default, ("userId", userId));
        public async Task<List<FmcPhone>> GetFmcPhonesAsync(string userId = null) => (await GetFmcPhonesAsyncWithHttpInfo(userId)).Data;
        public Task<ApiResponse<List<FmcPhone>>> GetFmcPhonesAsyncWithHttpInfo(string userId = null) => SendAsync<List<FmcPhone>>("GetFmcPhones", Method.GET, "/fmcphones", default, ("userId", userId));

        /// <summary>
        /// Uses the same path as DeleteFunctionKey and UpdateFunctionKey, read with GET into a
        /// FunctionKey.
        /// </summary>
        public FunctionKey GetFunctionKey(string fkSetId, string keyId, string actOnBehalfOf = null) => GetFunctionKeyWithHttpInfo(fkSetId, keyId, actOnBehalfOf).Data;
        public ApiResponse<FunctionKey> GetFunctionKeyWithHttpInfo(string fkSetId, string keyId, string actOnBehalfOf = null) => Send<FunctionKey>("GetFunctionKey", Method.GET, "/functionkeysets/{fkSetId}/{keyId}", default, ("fkSetId", fkSetId), ("keyId", keyId), ("actOnBehalfOf", actOnBehalfOf));
        public async Task<FunctionKey> GetFunctionKeyAsync(string fkSetId, string keyId, string actOnBehalfOf = null) => (await GetFunctionKeyAsyncWithHttpInfo(fkSetId, keyId, actOnBehalfOf)).Data;
        public Task<ApiResponse<FunctionKey>> GetFunctionKeyAsyncWithHttpInfo(string fkSetId, string keyId, string actOnBehalfOf = null) => SendAsync<FunctionKey>("GetFunctionKey", Method.GET, "/functionkeysets/{fkSetId}/{keyId}", default, ("fkSetId", fkSetId), ("keyId", keyId), ("actOnBehalfOf", actOnBehalfOf));

        /// <summary>
        /// GET /functionkeysets reads into a List&lt;FunctionKeySet&gt;. actOnBehalfOf is the only
        /// query value and is optional.
        /// </summary>
        public List<FunctionKeySet> GetFunctionKeySets(string actOnBehalfOf = null) => GetFunctionKeySetsWithHttpInfo(actOnBehalfOf).Data;
        public ApiResponse<List<FunctionKeySet>> GetFunctionKeySetsWithHttpInfo(string actOnBehalfOf = null) => Send<List<FunctionKeySet>>("GetFunctionKeySets", Method.GET, "/functionkeysets", default, ("actOnBehalfOf", actOnBehalfOf));
        public async Task<List<FunctionKeySet>> GetFunctionKeySetsAsync(string actOnBehalfOf = null) => (await GetFunctionKeySetsAsyncWithHttpInfo(actOnBehalfOf)).Data;

        /// <summary>
        /// This is the awaitable GET for one managed conference. Both ids fill placeholders and are
        /// required, and a null id faults the returned task with ApiException 400.
        /// </summary>
        public Task<ApiResponse<ManagedConference>> GetManagedConferenceAsyncWithHttpInfo(int? userId, int? conferenceId) => SendAsync<ManagedConference>("GetManagedConference", Method.GET, "/users/{userId}/managedConferences/{conferenceId}", default, ("userId", userId), ("conferenceId", conferenceId));

        /// <summary>
        /// userId fills the path and is required, while the paging and sorting values are optional
        /// query pairs. With page 1 and the rest null, only userId in the path and page in the
        /// query are sent.
        /// </summary>
        public List<ManagedConferenceSummary> GetManagedConferenceList(int? userId, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null) => GetManagedConferenceListWithHttpInfo(userId, page, pagesize, sort, sortdirection).Data;
        public ApiResponse<List<ManagedConferenceSummary>> GetManagedConferenceListWithHttpInfo(int? userId, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null) => Send<List<ManagedConferenceSummary>>("GetManagedConferenceList", Method.GET, "/users/{userId}/managedConferences", default, ("userId", userId), ("page", page), ("pagesize", pagesize), ("sort", sort), ("sortdirection", sortdirection));
        public async Task<List<ManagedConferenceSummary>> GetManagedConferenceListAsync(int? userId, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null) => (await GetManagedConferenceListAsyncWithHttpInfo(userId, page, pagesize, sort, sortdirection)).Data;
        public Task<ApiResponse<List<ManagedConferenceSummary>>> GetManagedConferenceListAsyncWithHttpInfo(int? userId, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null) => SendAsync<List<ManagedConferenceSummary>>("GetManagedConferenceList", Method.GET, "/users/{userId}/managedConferences", default, ("userId", userId), ("page", page), ("pagesize", pagesize), ("sort", sort), ("sortdirection", sortdirection));

        /// <summary>
        /// Takes no parameters, and the answer is deserialized into NeonAuthentication.
        /// </summary>
        public NeonAuthentication GetNeonAuthentication() => GetNeonAuthenticationWithHttpInfo().Data;
        public ApiResponse<NeonAuthentication> GetNeonAuthenticationWithHttpInfo() => Send<NeonAuthentication>("GetNeonAuthentication", Method.GET, "/neonauthentication", default);
        public async Task<NeonAuthentication> GetNeonAuthenticationAsync() => (await GetNeonAuthenticationAsyncWithHttpInfo()).Data;
        public Task<ApiResponse<NeonAuthentication>> GetNeonAuthenticationAsyncWithHttpInfo() => SendAsync<NeonAuthentication>("GetNeonAuthentication", Method.GET, "/neonauthentication", default);

        /// <summary>
        /// Reads the numbers under one assigned phone. UpdateNumbersForAssignedPhones sends PUT to
        /// the same path.
        /// </summary>
        public List<NumberForPhoneAssignment> GetNumbersForAssignedPhone(int? userId, int? phoneId) => GetNumbersForAssignedPhoneWithHttpInfo(userId, phoneId).Data;
        public ApiResponse<List<NumberForPhoneAssignment>> GetNumbersForAssignedPhoneWithHttpInfo(int? userId, int? phoneId) => Send<List<NumberForPhoneAssignment>>("GetNumbersForAssignedPhone", Method.GET, "/users/{userId}/phoneconfig/phones/{phoneId}/phonenumbers", default, ("userId", userId), ("phoneId", phoneId));
        public async Task<List<NumberForPhoneAssignment>> GetNumbersForAssignedPhoneAsync(int? userId, int? phoneId) => (await GetNumbersForAssignedPhoneAsyncWithHttpInfo(userId, phoneId)).Data;
        public Task<ApiResponse<List<NumberForPhoneAssignment>>> GetNumbersForAssignedPhoneAsyncWithHttpInfo(int? userId, int? phoneId) => SendAsync<List<NumberForPhoneAssignment>>("GetNumbersForAssignedPhone", Method.GET, "/users/{userId}/phoneconfig/phones/{phoneId}/phonenumbers", default, ("userId", userId), ("phoneId", phoneId));

        /// <summary>
        /// GET /permissions takes no arguments. GetUserPermissions returns the same element type
        /// from a path under one user.
        /// </summary>
        public List<PermissionInfo> GetPermissions() => GetPermissionsWithHttpInfo().Data;
        public ApiResponse<List<PermissionInfo>> GetPermissionsWithHttpInfo() => Send<List<PermissionInfo>>("GetPermissions", Method.GET, "/permissions", default);
        public async Task<List<PermissionInfo>> GetPermissionsAsync() => (await GetPermissionsAsyncWithHttpInfo()).Data;
        public Task<ApiResponse<List<PermissionInfo>>> GetPermissionsAsyncWithHttpInfo() => SendAsync<List<PermissionInfo>>("GetPermissions", Method.GET, "/permissions", default);

        /// <summary>
        /// Although this is a GET, the result type is object, so Answer does not deserialize the
        /// answer body and the caller gets nothing back. The WithHttpInfo form exposes only the
        /// status code and headers.
        /// </summary>
        public void GetPhoneAssignment(int? userId, int? phoneId) => GetPhoneAssignmentWithHttpInfo(userId, phoneId);
        public ApiResponse<object> GetPhoneAssignmentWithHttpInfo(int? userId, int? phoneId) => Send<object>("GetPhoneAssignment", Method.GET, "/users/{userId}/phoneconfig/phones/{phoneId}", default, ("userId", userId), ("phoneId", phoneId));
        /// <summary>
        /// Returns the HttpInfo task as a plain Task, so awaiting it yields no value.
        /// </summary>
        public Task GetPhoneAssignmentAsync(int? userId, int? phoneId) => GetPhoneAssignmentAsyncWithHttpInfo(userId, phoneId);

        /// <summary>
        /// Both filters are optional query values. The nullable bool assigned is sent only when it
        /// has a value, in whatever text form ParameterToKeyValuePairs produces.
        /// </summary>
        public Task<ApiResponse<List<PhoneNumber>>> GetPhoneNumbersAsyncWithHttpInfo(string type = null, bool? assigned = null) => SendAsync<List<PhoneNumber>>("GetPhoneNumbers", Method.GET, "/phonenumbers", default, ("type", type), ("assigned", assigned));

        /// <summary>
        /// Reads /functionkeysets/{fkSetId}/phones into a List&lt;string&gt;. fkSetId is required
        /// and actOnBehalfOf is optional.
        /// </summary>
        public List<string> GetPhonesForFunctionKeySet(string fkSetId, string actOnBehalfOf = null) => GetPhonesForFunctionKeySetWithHttpInfo(fkSetId, actOnBehalfOf).Data;
        public ApiResponse<List<string>> GetPhonesForFunctionKeySetWithHttpInfo(string fkSetId, string actOnBehalfOf = null) => Send<List<string>>("GetPhonesForFunctionKeySet", Method.GET, "/functionkeysets/{fkSetId}/phones", default, ("fkSetId", fkSetId), ("actOnBehalfOf", actOnBehalfOf));
        public async Task<List<string>> GetPhonesForFunctionKeySetAsync(string fkSetId, string actOnBehalfOf = null) => (await GetPhonesForFunctionKeySetAsyncWithHttpInfo(fkSetId, actOnBehalfOf)).Data;
        public Task<ApiResponse<List<string>>> GetPhonesForFunctionKeySetAsyncWithHttpInfo(string fkSetId, string actOnBehalfOf = null) => SendAsync<List<string>>("GetPhonesForFunctionKeySet", Method.GET, "/functionkeysets/{fkSetId}/phones", default, ("fkSetId", fkSetId), ("actOnBehalfOf", actOnBehalfOf));

        /// <summary>
        /// GET /redirects reads into a List&lt;Redirection&gt;. RedirectsRedirectIdGet and
        /// RedirectsRedirectIdPut address single entries by redirectId.
        /// </summary>
        public List<Redirection> GetRedirects(string actOnBehalfOf = null) => GetRedirectsWithHttpInfo(actOnBehalfOf).Data;
        public ApiResponse<List<Redirection>> GetRedirectsWithHttpInfo(string actOnBehalfOf = null) => Send<List<Redirection>>("GetRedirects", Method.GET, "/redirects", default, ("actOnBehalfOf", actOnBehalfOf));
        public async Task<List<Redirection>> GetRedirectsAsync(string actOnBehalfOf = null) => (await GetRedirectsAsyncWithHttpInfo(actOnBehalfOf)).Data;
        public Task<ApiResponse<List<Redirection>>> GetRedirectsAsyncWithHttpInfo(string actOnBehalfOf = null) => SendAsync<List<Redirection>>("GetRedirects", Method.GET, "/redirects", default, ("actOnBehalfOf", actOnBehalfOf));

        /// <summary>
        /// lang is the only query value and is optional, and the answer is read as ContactsScheme.
        /// </summary>
        public ContactsScheme GetScheme(string lang = null) => GetSchemeWithHttpInfo(lang).Data;
        public ApiResponse<ContactsScheme> GetSchemeWithHttpInfo(string lang = null) => Send<ContactsScheme>("GetScheme", Method.GET, "/scheme", default, ("lang", lang));
        public async Task<ContactsScheme> GetSchemeAsync(string lang = null) => (await GetSchemeAsyncWithHttpInfo(lang)).Data;
        public Task<ApiResponse<ContactsScheme>> GetSchemeAsyncWithHttpInfo(string lang = null) => SendAsync<ContactsScheme>("GetScheme", Method.GET, "/scheme", default, ("lang", lang));

        /// <summary>
        /// tagId fills the path and is required, and userId is an optional query string.
        /// </summary>
        public Tag GetTag(string tagId, string userId = null) => GetTagWithHttpInfo(tagId, userId).Data;
        public ApiResponse<Tag> GetTagWithHttpInfo(string tagId, string userId = null) => Send<Tag>("GetTag", Method.GET, "/tags/{tagId}", default, ("tagId", tagId), ("userId", userId));
        public async Task<Tag> GetTagAsync(string tagId, string userId = null) => (await GetTagAsyncWithHttpInfo(tagId, userId)).Data;
        public Task<ApiResponse<Tag>> GetTagAsyncWithHttpInfo(string tagId, string userId = null) => SendAsync<Tag>("GetTag", Method.GET, "/tags/{tagId}", default, ("tagId", tagId), ("userId", userId));

        /// <summary>
        /// Takes the same paging and sorting query values as GetManagedConferenceList, but userId
        /// here is an optional query string rather than a required path segment.
        /// </summary>
        public List<Tag> GetTagList(string userId = null, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null) => GetTagListWithHttpInfo(userId, page, pagesize, sort, sortdirection).Data;
        public ApiResponse<List<Tag>> GetTagListWithHttpInfo(string userId = null, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null) => Send<List<Tag>>("GetTagList", Method.GET, "/tags", default, ("userId", userId), ("page", page), ("pagesize", pagesize), ("sort", sort), ("sortdirection", sortdirection));
        public async Task<List<Tag>> GetTagListAsync(string userId = null, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null) => (await GetTagListAsyncWithHttpInfo(userId, page, pagesize, sort, sortdirection)).Data;
        public Task<ApiResponse<List<Tag>>> GetTagListAsyncWithHttpInfo(string userId = null, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null) => SendAsync<List<Tag>>("GetTagList", Method.GET, "/tags", default, ("userId", userId), ("page", page), ("pagesize", pagesize), ("sort", sort), ("sortdirection", sortdirection));

        /// <summary>
        /// userId is required because it fills {userId}. A null value raises ApiException 400 whose
        /// message names userId and GetUser.
        /// </summary>
        public User GetUser(int? userId) => GetUserWithHttpInfo(userId).Data;
        public ApiResponse<User> GetUserWithHttpInfo(int? userId) => Send<User>("GetUser", Method.GET, "/users/{userId}", default, ("userId", userId));
        public async Task<User> GetUserAsync(int? userId) => (await GetUserAsyncWithHttpInfo(userId)).Data;
        public Task<ApiResponse<User>> GetUserAsyncWithHttpInfo(int? userId) => SendAsync<User>("GetUser", Method.GET, "/users/{userId}", default, ("userId", userId));

        /// <summary>
        /// Reads one user's permissions. PutUserPermissions sends a list of ids as the body to the
        /// same path with PUT.
        /// </summary>
        public List<PermissionInfo> GetUserPermissions(int? userId) => GetUserPermissionsWithHttpInfo(userId).Data;
        public ApiResponse<List<PermissionInfo>> GetUserPermissionsWithHttpInfo(int? userId) => Send<List<PermissionInfo>>("GetUserPermissions", Method.GET, "/users/{userId}/permissions", default, ("userId", userId));
        public async Task<List<PermissionInfo>> GetUserPermissionsAsync(int? userId) => (await GetUserPermissionsAsyncWithHttpInfo(userId)).Data;
        public Task<ApiResponse<List<PermissionInfo>>> GetUserPermissionsAsyncWithHttpInfo(int? userId) => SendAsync<List<PermissionInfo>>("GetUserPermissions", Method.GET, "/users/{userId}/permissions", default, ("userId", userId));

        /// <summary>
        /// searchTerm is optional, and when it is null the request carries no query at all.
        /// </summary>
        public List<User> GetUsers(string searchTerm = null) => GetUsersWithHttpInfo(searchTerm).Data;
        public ApiResponse<List<User>> GetUsersWithHttpInfo(string searchTerm = null) => Send<List<User>>("GetUsers", Method.GET, "/users", default, ("searchTerm", searchTerm));
        public async Task<List<User>> GetUsersAsync(string searchTerm = null) => (await GetUsersAsyncWithHttpInfo(searchTerm)).Data;
        public Task<ApiResponse<List<User>>> GetUsersAsyncWithHttpInfo(string searchTerm = null) => SendAsync<List<User>>("GetUsers", Method.GET, "/users", default, ("searchTerm", searchTerm));

        /// <summary>
        /// permissionId fills the path, and UpdatePermissionForUsers sends PUT to the same path.
        /// </summary>
        public List<User> GetUsersWithPermission(int? permissionId) => GetUsersWithPermissionWithHttpInfo(permissionId).Data;
        public ApiResponse<List<User>> GetUsersWithPermissionWithHttpInfo(int? permissionId) => Send<List<User>>("GetUsersWithPermission", Method.GET, "/permissions/{permissionId}/users", default, ("permissionId", permissionId));
        public async Task<List<User>> GetUsersWithPermissionAsync(int? permissionId) => (await GetUsersWithPermissionAsyncWithHttpInfo(permissionId)).Data;
        public Task<ApiResponse<List<User>>> GetUsersWithPermissionAsyncWithHttpInfo(int? permissionId) => SendAsync<List<User>>("GetUsersWithPermission", Method.GET, "/permissions/{permissionId}/users", default, ("permissionId", permissionId));

        /// <summary>
        /// The lower-case {voicemailboxid} and the tuple name must match exactly for the id to land
        /// in the path and be checked as required.
        /// </summary>
        public Voicemailbox GetVoicemailbox(int? voicemailboxid) => GetVoicemailboxWithHttpInfo(voicemailboxid).Data;
        public ApiResponse<Voicemailbox> GetVoicemailboxWithHttpInfo(int? voicemailboxid) => Send<Voicemailbox>("GetVoicemailbox", Method.GET, "/voicemailboxes/{voicemailboxid}", default, ("voicemailboxid", voicemailboxid));
        public async Task<Voicemailbox> GetVoicemailboxAsync(int? voicemailboxid) => (await GetVoicemailboxAsyncWithHttpInfo(voicemailboxid)).Data;
        public Task<ApiResponse<Voicemailbox>> GetVoicemailboxAsyncWithHttpInfo(int? voicemailboxid) => SendAsync<Voicemailbox>("GetVoicemailbox", Method.GET, "/voicemailboxes/{voicemailboxid}", default, ("voicemailboxid", voicemailboxid));

        /// <summary>
        /// Returns VoicemailboxListItem entries rather than full Voicemailbox objects, and
        /// searchTerm is an optional query value.
        /// </summary>
        public List<VoicemailboxListItem> GetVoicemailboxes(string searchTerm = null) => GetVoicemailboxesWithHttpInfo(searchTerm).Data;
        public ApiResponse<List<VoicemailboxListItem>> GetVoicemailboxesWithHttpInfo(string searchTerm = null) => Send<List<VoicemailboxListItem>>("GetVoicemailboxes", Method.GET, "/voicemailboxes", default, ("searchTerm", searchTerm));
        public async Task<List<VoicemailboxListItem>> GetVoicemailboxesAsync(string searchTerm = null) => (await GetVoicemailboxesAsyncWithHttpInfo(searchTerm)).Data;
        public Task<ApiResponse<List<VoicemailboxListItem>>> GetVoicemailboxesAsyncWithHttpInfo(string searchTerm = null) => SendAsync<List<VoicemailboxListItem>>("GetVoicemailboxes", Method.GET, "/voicemailboxes", default, ("searchTerm", searchTerm));

        /// <summary>
        /// Reads the phone assignments under the same collection path that AssignPhone posts to.
        /// </summary>
        public List<PhoneAssignment> ListAssignedPhones(int? userId) => ListAssignedPhonesWithHttpInfo(userId).Data;
        public ApiResponse<List<PhoneAssignment>> ListAssignedPhonesWithHttpInfo(int? userId) => Send<List<PhoneAssignment>>("ListAssignedPhones", Method.GET, "/users/{userId}/phoneconfig/phones", default, ("userId", userId));
        public async Task<List<PhoneAssignment>> ListAssignedPhonesAsync(int? userId) => (await ListAssignedPhonesAsyncWithHttpInfo(userId)).Data;
        public Task<ApiResponse<List<PhoneAssignment>>> ListAssignedPhonesAsyncWithHttpInfo(int? userId) => SendAsync<List<PhoneAssignment>>("ListAssignedPhones", Method.GET, "/users/{userId}/phoneconfig/phones", default, ("userId", userId));

        /// <summary>
        /// Reads the collection that AssignPhoneNumber posts to and that
        /// DeletePhoneNumberAssignments deletes from.
        /// </summary>
        public List<PhoneNumberAssignment> ListPhoneNumberAssignment(int? userId) => ListPhoneNumberAssignmentWithHttpInfo(userId).Data;
        public ApiResponse<List<PhoneNumberAssignment>> ListPhoneNumberAssignmentWithHttpInfo(int? userId) => Send<List<PhoneNumberAssignment>>("ListPhoneNumberAssignment", Method.GET, "/users/{userId}/phonenumberconfig/phonenumbers", default, ("userId", userId));
        public async Task<List<PhoneNumberAssignment>> ListPhoneNumberAssignmentAsync(int? userId) => (await ListPhoneNumberAssignmentAsyncWithHttpInfo(userId)).Data;
        public Task<ApiResponse<List<PhoneNumberAssignment>>> ListPhoneNumberAssignmentAsyncWithHttpInfo(int? userId) => SendAsync<List<PhoneNumberAssignment>>("ListPhoneNumberAssignment", Method.GET, "/users/{userId}/phonenumberconfig/phonenumbers", default, ("userId", userId));

        /// <summary>
        /// POSTs the Login model as JSON and returns the AuthToken deserialized from the answer. A
        /// null login raises ApiException 400 before any request is sent.
        /// </summary>
        public AuthToken Login(Login login) => LoginWithHttpInfo(login).Data;
        public ApiResponse<AuthToken> LoginWithHttpInfo(Login login) => Send<AuthToken>("Login", Method.POST, "/login", ("login", login));
        public async Task<AuthToken> LoginAsync(Login login) => (await LoginAsyncWithHttpInfo(login)).Data;
        public Task<ApiResponse<AuthToken>> LoginAsyncWithHttpInfo(Login login) => SendAsync<AuthToken>("Login", Method.POST, "/login", ("login", login));

        public void Logout(string authToken) => LogoutWithHttpInfo(authToken);
        /// <summary>
        /// Sends DELETE with the token as a path segment, formatted by ParameterToString, so a null
        /// token is rejected by Prepare before the request is sent.
        /// </summary>
        public ApiResponse<object> LogoutWithHttpInfo(string authToken) => Send<object>("Logout", Method.DELETE, "/login/{authToken}", default, ("authToken", authToken));
        public Task LogoutAsync(string authToken) => LogoutAsyncWithHttpInfo(authToken);
        public Task<ApiResponse<object>> LogoutAsyncWithHttpInfo(string authToken) => SendAsync<object>("Logout", Method.DELETE, "/login/{authToken}", default, ("authToken", authToken));

        /// <summary>
        /// userId is an optional query string. Nothing from the answer is returned, unlike PostTag,
        /// which returns a Tag.
        /// </summary>
        public void PostContact(Contact contact, string userId = null) => PostContactWithHttpInfo(contact, userId);
        public ApiResponse<object> PostContactWithHttpInfo(Contact contact, string userId = null) => Send<object>("PostContact", Method.POST, "/contacts", ("contact", contact), ("userId", userId));
        public Task PostContactAsync(Contact contact, string userId = null) => PostContactAsyncWithHttpInfo(contact, userId);
        public Task<ApiResponse<object>> PostContactAsyncWithHttpInfo(Contact contact, string userId = null) => SendAsync<object>("PostContact", Method.POST, "/contacts", ("contact", contact), ("userId", userId));

        /// <summary>
        /// POSTs the FmcPhone model as JSON. PutFmcPhone sends the same type with PUT to
        /// /fmcphones/{fmcId}.
        /// </summary>
        public void PostFmcPhone(FmcPhone fmcPhone, string userId = null) => PostFmcPhoneWithHttpInfo(fmcPhone, userId);
        public ApiResponse<object> PostFmcPhoneWithHttpInfo(FmcPhone fmcPhone, string userId = null) => Send<object>("PostFmcPhone", Method.POST, "/fmcphones", ("fmcPhone", fmcPhone), ("userId", userId));
        public Task PostFmcPhoneAsync(FmcPhone fmcPhone, string userId = null) => PostFmcPhoneAsyncWithHttpInfo(fmcPhone, userId);
        public Task<ApiResponse<object>> PostFmcPhoneAsyncWithHttpInfo(FmcPhone fmcPhone, string userId = null) => SendAsync<object>("PostFmcPhone", Method.POST, "/fmcphones", ("fmcPhone", fmcPhone), ("userId", userId));

        /// <summary>
        /// The body and the path id are both required. The body is checked first, so when both are
        /// null the exception names conference.
        /// </summary>
        public void PostManagedConference(int? userId, ManagedConference conference) => PostManagedConferenceWithHttpInfo(userId, conference);
        public ApiResponse<object> PostManagedConferenceWithHttpInfo(int? userId, ManagedConference conference) => Send<object>("PostManagedConference", Method.POST, "/users/{userId}/managedConferences", ("conference", conference), ("userId", userId));
        public Task PostManagedConferenceAsync(int? userId, ManagedConference conference) => PostManagedConferenceAsyncWithHttpInfo(userId, conference);
        public Task<ApiResponse<object>> PostManagedConferenceAsyncWithHttpInfo(int? userId, ManagedConference conference) => SendAsync<object>("PostManagedConference", Method.POST, "/users/{userId}/managedConferences", ("conference", conference), ("userId", userId));

        /// <summary>
        /// The result type is Tag rather than object, so Answer deserializes the answer body and
        /// Data carries it back to the caller.
        /// </summary>
        public Tag PostTag(Tag tag, string userId = null) => PostTagWithHttpInfo(tag, userId).Data;
        public ApiResponse<Tag> PostTagWithHttpInfo(Tag tag, string userId = null) => Send<Tag>("PostTag", Method.POST, "/tags", ("tag", tag), ("userId", userId));
        public async Task<Tag> PostTagAsync(Tag tag, string userId = null) => (await PostTagAsyncWithHttpInfo(tag, userId)).Data;
        public Task<ApiResponse<Tag>> PostTagAsyncWithHttpInfo(Tag tag, string userId = null) => SendAsync<Tag>("PostTag", Method.POST, "/tags", ("tag", tag), ("userId", userId));

        /// <summary>
        /// POST /users sends the user model as JSON, and PutUser sends one user by id with PUT.
        /// </summary>
        public void PostUser(User user) => PostUserWithHttpInfo(user);
        public ApiResponse<object> PostUserWithHttpInfo(User user) => Send<object>("PostUser", Method.POST, "/users", ("user", user));
        public Task PostUserAsync(User user) => PostUserAsyncWithHttpInfo(user);
        public Task<ApiResponse<object>> PostUserAsyncWithHttpInfo(User user) => SendAsync<object>("PostUser", Method.POST, "/users", ("user", user));

        /// <summary>
        /// The byte[] image goes into the request as it is, not serialized, and the content type
        /// becomes application/octet-stream. The other bodies in these operations are serialized
        /// and sent as application/json.
        /// </summary>
        public void PutAvatar(byte[] image, int? userId) => PutAvatarWithHttpInfo(image, userId);
        /// <summary>
        /// A null image raises ApiException 400 naming image before userId is looked at.
        /// </summary>
        public ApiResponse<object> PutAvatarWithHttpInfo(byte[] image, int? userId) => Send<object>("PutAvatar", Method.PUT, "/users/{userId}/avatar", ("image", image), ("userId", userId));
        public Task PutAvatarAsync(byte[] image, int? userId) => PutAvatarAsyncWithHttpInfo(image, userId);
        public Task<ApiResponse<object>> PutAvatarAsyncWithHttpInfo(byte[] image, int? userId) => SendAsync<object>("PutAvatar", Method.PUT, "/users/{userId}/avatar", ("image", image), ("userId", userId));

        /// <summary>
        /// This PUT puts a userId in the path, while GetConferenceConfiguration reads from a path
        /// without one.
        /// </summary>
        public void PutConferenceConfiguration(int? userId, ConferenceConfiguration conferenceConfiguration) => PutConferenceConfigurationWithHttpInfo(userId, conferenceConfiguration);
        public ApiResponse<object> PutConferenceConfigurationWithHttpInfo(int? userId, ConferenceConfiguration conferenceConfiguration) => Send<object>("PutConferenceConfiguration", Method.PUT, "/users/{userId}/conferenceconfiguration", ("conferenceConfiguration", conferenceConfiguration), ("userId", userId));
        public Task PutConferenceConfigurationAsync(int? userId, ConferenceConfiguration conferenceConfiguration) => PutConferenceConfigurationAsyncWithHttpInfo(userId, conferenceConfiguration);
        public Task<ApiResponse<object>> PutConferenceConfigurationAsyncWithHttpInfo(int? userId, ConferenceConfiguration conferenceConfiguration) => SendAsync<object>("PutConferenceConfiguration", Method.PUT, "/users/{userId}/conferenceconfiguration", ("conferenceConfiguration", conferenceConfiguration), ("userId", userId));

        /// <summary>
        /// contactId fills the path, contact is the required JSON body, and userId is an optional
        /// query string.
        /// </summary>
        public void PutContact(string contactId, Contact contact, string userId = null) => PutContactWithHttpInfo(contactId, contact, userId);
        public ApiResponse<object> PutContactWithHttpInfo(string contactId, Contact contact, string userId = null) => Send<object>("PutContact", Method.PUT, "/contacts/{contactId}", ("contact", contact), ("contactId", contactId), ("userId", userId));
        public Task PutContactAsync(string contactId, Contact contact, string userId = null) => PutContactAsyncWithHttpInfo(contactId, contact, userId);
        public Task<ApiResponse<object>> PutContactAsyncWithHttpInfo(string contactId, Contact contact, string userId = null) => SendAsync<object>("PutContact", Method.PUT, "/contacts/{contactId}", ("contact", contact), ("contactId", contactId), ("userId", userId));

        /// <summary>
        /// fmcId fills the path, fmcPhone is the required JSON body, and userId is an optional
        /// query string.
        /// </summary>
        public void PutFmcPhone(string fmcId, FmcPhone fmcPhone, string userId = null) => PutFmcPhoneWithHttpInfo(fmcId, fmcPhone, userId);
        public ApiResponse<object> PutFmcPhoneWithHttpInfo(string fmcId, FmcPhone fmcPhone, string userId = null) => Send<object>("PutFmcPhone", Method.PUT, "/fmcphones/{fmcId}", ("fmcPhone", fmcPhone), ("fmcId", fmcId), ("userId", userId));
        public Task PutFmcPhoneAsync(string fmcId, FmcPhone fmcPhone, string userId = null) => PutFmcPhoneAsyncWithHttpInfo(fmcId, fmcPhone, userId);
        public Task<ApiResponse<object>> PutFmcPhoneAsyncWithHttpInfo(string fmcId, FmcPhone fmcPhone, string userId = null) => SendAsync<object>("PutFmcPhone", Method.PUT, "/fmcphones/{fmcId}", ("fmcPhone", fmcPhone), ("fmcId", fmcId), ("userId", userId));

        /// <summary>
        /// Sends no body. Both fkSetId and phone fill placeholders, so a null phone string raises
        /// ApiException 400, and actOnBehalfOf goes to the query when set.
        /// </summary>
        public void PutFunctionKeySetOnPhone(string fkSetId, string phone, string actOnBehalfOf = null) => PutFunctionKeySetOnPhoneWithHttpInfo(fkSetId, phone, actOnBehalfOf);
        public ApiResponse<object> PutFunctionKeySetOnPhoneWithHttpInfo(string fkSetId, string phone, string actOnBehalfOf = null) => Send<object>("PutFunctionKeySetOnPhone", Method.PUT, "/functionkeysets/{fkSetId}/phones/{phone}", default, ("fkSetId", fkSetId), ("phone", phone), ("actOnBehalfOf", actOnBehalfOf));
        public Task PutFunctionKeySetOnPhoneAsync(string fkSetId, string phone, string actOnBehalfOf = null) => PutFunctionKeySetOnPhoneAsyncWithHttpInfo(fkSetId, phone, actOnBehalfOf);
        public Task<ApiResponse<object>> PutFunctionKeySetOnPhoneAsyncWithHttpInfo(string fkSetId, string phone, string actOnBehalfOf = null) => SendAsync<object>("PutFunctionKeySetOnPhone", Method.PUT, "/functionkeysets/{fkSetId}/phones/{phone}", default, ("fkSetId", fkSetId), ("phone", phone), ("actOnBehalfOf", actOnBehalfOf));

        /// <summary>
        /// Both path ids and the body are required. The body check runs first, then userId, then
        /// conferenceId.
        /// </summary>
        public void PutManagedConference(int? userId, int? conferenceId, ManagedConference conference) => PutManagedConferenceWithHttpInfo(userId, conferenceId, conference);
        public ApiResponse<object> PutManagedConferenceWithHttpInfo(int? userId, int? conferenceId, ManagedConference conference) => Send<object>("PutManagedConference", Method.PUT, "/users/{userId}/managedConferences/{conferenceId}", ("conference", conference), ("userId", userId), ("conferenceId", conferenceId));
        public Task PutManagedConferenceAsync(int? userId, int? conferenceId, ManagedConference conference) => PutManagedConferenceAsyncWithHttpInfo(userId, conferenceId, conference);
        public Task<ApiResponse<object>> PutManagedConferenceAsyncWithHttpInfo(int? userId, int? conferenceId, ManagedConference conference) => SendAsync<object>("PutManagedConference", Method.PUT, "/users/{userId}/managedConferences/{conferenceId}", ("conference", conference), ("userId", userId), ("conferenceId", conferenceId));

        /// <summary>
        /// This PUT has no body and targets the user's phoneconfig path. Only userId is sent, in
        /// the path.
        /// </summary>
        public void PutPhoneConfig(int? userId) => PutPhoneConfigWithHttpInfo(userId);
        public ApiResponse<object> PutPhoneConfigWithHttpInfo(int? userId) => Send<object>("PutPhoneConfig", Method.PUT, "/users/{userId}/phoneconfig", default, ("userId", userId));
        public Task PutPhoneConfigAsync(int? userId) => PutPhoneConfigAsyncWithHttpInfo(userId);
        public Task<ApiResponse<object>> PutPhoneConfigAsyncWithHttpInfo(int? userId) => SendAsync<object>("PutPhoneConfig", Method.PUT, "/users/{userId}/phoneconfig", default, ("userId", userId));

        /// <summary>
        /// Sends the given PhoneNumberConfig as JSON and returns the PhoneNumberConfig that Answer
        /// deserializes from the reply.
        /// </summary>
        public PhoneNumberConfig PutPhoneNumberConfig(int? userId, PhoneNumberConfig phoneNumberConfig) => PutPhoneNumberConfigWithHttpInfo(userId, phoneNumberConfig).Data;
        public ApiResponse<PhoneNumberConfig> PutPhoneNumberConfigWithHttpInfo(int? userId, PhoneNumberConfig phoneNumberConfig) => Send<PhoneNumberConfig>("PutPhoneNumberConfig", Method.PUT, "/users/{userId}/phonenumberconfig", ("phoneNumberConfig", phoneNumberConfig), ("userId", userId));
        public async Task<PhoneNumberConfig> PutPhoneNumberConfigAsync(int? userId, PhoneNumberConfig phoneNumberConfig) => (await PutPhoneNumberConfigAsyncWithHttpInfo(userId, phoneNumberConfig)).Data;
        public Task<ApiResponse<PhoneNumberConfig>> PutPhoneNumberConfigAsyncWithHttpInfo(int? userId, PhoneNumberConfig phoneNumberConfig) => SendAsync<PhoneNumberConfig>("PutPhoneNumberConfig", Method.PUT, "/users/{userId}/phonenumberconfig", ("phoneNumberConfig", phoneNumberConfig), ("userId", userId));

        /// <summary>
        /// Uses the same path as GetTag and DeleteTag, and the tag body is required.
        /// </summary>
        public void PutTag(string tagId, Tag tag, string userId = null) => PutTagWithHttpInfo(tagId, tag, userId);
        public ApiResponse<object> PutTagWithHttpInfo(string tagId, Tag tag, string userId = null) => Send<object>("PutTag", Method.PUT, "/tags/{tagId}", ("tag", tag), ("tagId", tagId), ("userId", userId));
        public Task PutTagAsync(string tagId, Tag tag, string userId = null) => PutTagAsyncWithHttpInfo(tagId, tag, userId);
        public Task<ApiResponse<object>> PutTagAsyncWithHttpInfo(string tagId, Tag tag, string userId = null) => SendAsync<object>("PutTag", Method.PUT, "/tags/{tagId}", ("tag", tag), ("tagId", tagId), ("userId", userId));

        /// <summary>
        /// The user body and the userId path value are both required, and the exception for a
        /// missing body names user.
        /// </summary>
        public void PutUser(int? userId, User user) => PutUserWithHttpInfo(userId, user);
        public ApiResponse<object> PutUserWithHttpInfo(int? userId, User user) => Send<object>("PutUser", Method.PUT, "/users/{userId}", ("user", user), ("userId", userId));
        public Task PutUserAsync(int? userId, User user) => PutUserAsyncWithHttpInfo(userId, user);
        public Task<ApiResponse<object>> PutUserAsyncWithHttpInfo(int? userId, User user) => SendAsync<object>("PutUser", Method.PUT, "/users/{userId}", ("user", user), ("userId", userId));

        /// <summary>
        /// The permission ids are serialized as the JSON body, and userId fills the path.
        /// </summary>
        public void PutUserPermissions(int? userId, List<int?> permissions) => PutUserPermissionsWithHttpInfo(userId, permissions);
        public ApiResponse<object> PutUserPermissionsWithHttpInfo(int? userId, List<int?> permissions) => Send<object>("PutUserPermissions", Method.PUT, "/users/{userId}/permissions", ("permissions", permissions), ("userId", userId));
        public Task PutUserPermissionsAsync(int? userId, List<int?> permissions) => PutUserPermissionsAsyncWithHttpInfo(userId, permissions);
        public Task<ApiResponse<object>> PutUserPermissionsAsyncWithHttpInfo(int? userId, List<int?> permissions) => SendAsync<object>("PutUserPermissions", Method.PUT, "/users/{userId}/permissions", ("permissions", permissions), ("userId", userId));

        /// <summary>
        /// Reads one redirect. redirectId fills the path and actOnBehalfOf is optional.
        /// </summary>
        public Redirection RedirectsRedirectIdGet(string redirectId, string actOnBehalfOf = null) => RedirectsRedirectIdGetWithHttpInfo(redirectId, actOnBehalfOf).Data;
        public ApiResponse<Redirection> RedirectsRedirectIdGetWithHttpInfo(string redirectId, string actOnBehalfOf = null) => Send<Redirection>("RedirectsRedirectIdGet", Method.GET, "/redirects/{redirectId}", default, ("redirectId", redirectId), ("actOnBehalfOf", actOnBehalfOf));
        public async Task<Redirection> RedirectsRedirectIdGetAsync(string redirectId, string actOnBehalfOf = null) => (await RedirectsRedirectIdGetAsyncWithHttpInfo(redirectId, actOnBehalfOf)).Data;
        public Task<ApiResponse<Redirection>> RedirectsRedirectIdGetAsyncWithHttpInfo(string redirectId, string actOnBehalfOf = null) => SendAsync<Redirection>("RedirectsRedirectIdGet", Method.GET, "/redirects/{redirectId}", default, ("redirectId", redirectId), ("actOnBehalfOf", actOnBehalfOf));

        /// <summary>
        /// PUTs the redirection as JSON and returns the Redirection deserialized from the answer.
        /// </summary>
        public Redirection RedirectsRedirectIdPut(string redirectId, Redirection redirection, string actOnBehalfOf = null) => RedirectsRedirectIdPutWithHttpInfo(redirectId, redirection, actOnBehalfOf).Data;
        public ApiResponse<Redirection> RedirectsRedirectIdPutWithHttpInfo(string redirectId, Redirection redirection, string actOnBehalfOf = null) => Send<Redirection>("RedirectsRedirectIdPut", Method.PUT, "/redirects/{redirectId}", ("redirection", redirection), ("redirectId", redirectId), ("actOnBehalfOf", actOnBehalfOf));
        public async Task<Redirection> RedirectsRedirectIdPutAsync(string redirectId, Redirection redirection, string actOnBehalfOf = null) => (await RedirectsRedirectIdPutAsyncWithHttpInfo(redirectId, redirection, actOnBehalfOf)).Data;
        public Task<ApiResponse<Redirection>> RedirectsRedirectIdPutAsyncWithHttpInfo(string redirectId, Redirection redirection, string actOnBehalfOf = null) => SendAsync<Redirection>("RedirectsRedirectIdPut", Method.PUT, "/redirects/{redirectId}", ("redirection", redirection), ("redirectId", redirectId), ("actOnBehalfOf", actOnBehalfOf));

        /// <summary>
        /// PUT goes to the collection path /groups, so no id is in the path and only the body is
        /// sent.
        /// </summary>
        public void SaveGroup(Group group) => SaveGroupWithHttpInfo(group);
        public ApiResponse<object> SaveGroupWithHttpInfo(Group group) => Send<object>("SaveGroup", Method.PUT, "/groups", ("group", group));
        public Task SaveGroupAsync(Group group) => SaveGroupAsyncWithHttpInfo(group);
        public Task<ApiResponse<object>> SaveGroupAsyncWithHttpInfo(Group group) => SendAsync<object>("SaveGroup", Method.PUT, "/groups", ("group", group));

        /// <summary>
        /// PUT goes to /voicemailboxes without an id in the path, and only the mailbox body is
        /// sent.
        /// </summary>
        public void SaveVoicemailbox(Voicemailbox voicemailbox) => SaveVoicemailboxWithHttpInfo(voicemailbox);
        public ApiResponse<object> SaveVoicemailboxWithHttpInfo(Voicemailbox voicemailbox) => Send<object>("SaveVoicemailbox", Method.PUT, "/voicemailboxes", ("voicemailbox", voicemailbox));
        public Task SaveVoicemailboxAsync(Voicemailbox voicemailbox) => SaveVoicemailboxAsyncWithHttpInfo(voicemailbox);
        public Task<ApiResponse<object>> SaveVoicemailboxAsyncWithHttpInfo(Voicemailbox voicemailbox) => SendAsync<object>("SaveVoicemailbox", Method.PUT, "/voicemailboxes", ("voicemailbox", voicemailbox));

        /// <summary>
        /// This POST has no body and targets the /start sub-path of one managed conference. Both
        /// ids are required.
        /// </summary>
        public void StartManagedConference(int? userId, int? conferenceId) => StartManagedConferenceWithHttpInfo(userId, conferenceId);
        public ApiResponse<object> StartManagedConferenceWithHttpInfo(int? userId, int? conferenceId) => Send<object>("StartManagedConference", Method.POST, "/users/{userId}/managedConferences/{conferenceId}/start", default, ("userId", userId), ("conferenceId", conferenceId));
        public Task StartManagedConferenceAsync(int? userId, int? conferenceId) => StartManagedConferenceAsyncWithHttpInfo(userId, conferenceId);
        public Task<ApiResponse<object>> StartManagedConferenceAsyncWithHttpInfo(int? userId, int? conferenceId) => SendAsync<object>("StartManagedConference", Method.POST, "/users/{userId}/managedConferences/{conferenceId}/start", default, ("userId", userId), ("conferenceId", conferenceId));

        /// <summary>
        /// Sends four values: the functionKey body, fkSetId and keyId in the path, and
        /// actOnBehalfOf in the query when set.
        /// </summary>
        public void UpdateFunctionKey(string fkSetId, string keyId, FunctionKey functionKey, string actOnBehalfOf = null) => UpdateFunctionKeyWithHttpInfo(fkSetId, keyId, functionKey, actOnBehalfOf);
        public ApiResponse<object> UpdateFunctionKeyWithHttpInfo(string fkSetId, string keyId, FunctionKey functionKey, string actOnBehalfOf = null) => Send<object>("UpdateFunctionKey", Method.PUT, "/functionkeysets/{fkSetId}/{keyId}", ("functionKey", functionKey), ("fkSetId", fkSetId), ("keyId", keyId), ("actOnBehalfOf", actOnBehalfOf));
        public Task UpdateFunctionKeyAsync(string fkSetId, string keyId, FunctionKey functionKey, string actOnBehalfOf = null) => UpdateFunctionKeyAsyncWithHttpInfo(fkSetId, keyId, functionKey, actOnBehalfOf);
        public Task<ApiResponse<object>> UpdateFunctionKeyAsyncWithHttpInfo(string fkSetId, string keyId, FunctionKey functionKey, string actOnBehalfOf = null) => SendAsync<object>("UpdateFunctionKey", Method.PUT, "/functionkeysets/{fkSetId}/{keyId}", ("functionKey", functionKey), ("fkSetId", fkSetId), ("keyId", keyId), ("actOnBehalfOf", actOnBehalfOf));

        /// <summary>
        /// Sends the whole list of keys as one JSON body with PUT to the same trailing-slash path
        /// that CreateFunctionKey POSTs a single key to.
        /// </summary>
        public void UpdateFunctionKeySet(string fkSetId, List<FunctionKey> functionKeys, string actOnBehalfOf = null) => UpdateFunctionKeySetWithHttpInfo(fkSetId, functionKeys, actOnBehalfOf);
        public ApiResponse<object> UpdateFunctionKeySetWithHttpInfo(string fkSetId, List<FunctionKey> functionKeys, string actOnBehalfOf = null) => Send<object>("UpdateFunctionKeySet", Method.PUT, "/functionkeysets/{fkSetId}/", ("functionKeys", functionKeys), ("fkSetId", fkSetId), ("actOnBehalfOf", actOnBehalfOf));
        public Task UpdateFunctionKeySetAsync(string fkSetId, List<FunctionKey> functionKeys, string actOnBehalfOf = null) => UpdateFunctionKeySetAsyncWithHttpInfo(fkSetId, functionKeys, actOnBehalfOf);
        public Task<ApiResponse<object>> UpdateFunctionKeySetAsyncWithHttpInfo(string fkSetId, List<FunctionKey> functionKeys, string actOnBehalfOf = null) => SendAsync<object>("UpdateFunctionKeySet", Method.PUT, "/functionkeysets/{fkSetId}/", ("functionKeys", functionKeys), ("fkSetId", fkSetId), ("actOnBehalfOf", actOnBehalfOf));

        /// <summary>
        /// Sends no body, only the two ids in the path.
        /// </summary>
        public void UpdateNumbersForAssignedPhones(int? userId, int? phoneId) => UpdateNumbersForAssignedPhonesWithHttpInfo(userId, phoneId);
        public ApiResponse<object> UpdateNumbersForAssignedPhonesWithHttpInfo(int? userId, int? phoneId) => Send<object>("UpdateNumbersForAssignedPhones", Method.PUT, "/users/{userId}/phoneconfig/phones/{phoneId}/phonenumbers", default, ("userId", userId), ("phoneId", phoneId));
        public Task UpdateNumbersForAssignedPhonesAsync(int? userId, int? phoneId) => UpdateNumbersForAssignedPhonesAsyncWithHttpInfo(userId, phoneId);
        public Task<ApiResponse<object>> UpdateNumbersForAssignedPhonesAsyncWithHttpInfo(int? userId, int? phoneId) => SendAsync<object>("UpdateNumbersForAssignedPhones", Method.PUT, "/users/{userId}/phoneconfig/phones/{phoneId}/phonenumbers", default, ("userId", userId), ("phoneId", phoneId));

        /// <summary>
        /// Worked example: usersList [3, 5], permissionId 9 and granted true give a body serialized
        /// from [3, 5], 9 filling {permissionId}, and query pairs for granted. With granted null,
        /// the query is empty.
        /// </summary>
        public void UpdatePermissionForUsers(List<int?> usersList, int? permissionId, bool? granted) => UpdatePermissionForUsersWithHttpInfo(usersList, permissionId, granted);
        /// <summary>
        /// granted has no placeholder, so a null granted is dropped from the request rather than
        /// rejected, while a null usersList or permissionId throws.
        /// </summary>
        public ApiResponse<object> UpdatePermissionForUsersWithHttpInfo(List<int?> usersList, int? permissionId, bool? granted) => Send<object>("UpdatePermissionForUsers", Method.PUT, "/permissions/{permissionId}/users", ("usersList", usersList), ("permissionId", permissionId), ("granted", granted));
        /// <summary>
        /// Like the other void Async forms, this returns the HttpInfo task as a Task, and a missing
        /// required value faults it with ApiException 400.
        /// </summary>
        public Task UpdatePermissionForUsersAsync(List<int?> usersList, int? permissionId, bool? granted) => UpdatePermissionForUsersAsyncWithHttpInfo(usersList, permissionId, granted);
    }
}
