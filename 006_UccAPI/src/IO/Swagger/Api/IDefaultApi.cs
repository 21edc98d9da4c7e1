/*
 * Declares the client surface of an HTTP API for user and telephony administration. It covers
 * users, groups, permissions, voicemail boxes, contacts, tags, function keys, phones and
 * phone-number assignments, managed conferences, redirections, avatars and login. Each operation
 * comes in four shapes: a synchronous call returning the deserialized body, a WithHttpInfo form
 * wrapping that body in ApiResponse<T>, and Task-based versions of both. Operations without a body
 * are void or Task, and their WithHttpInfo forms return ApiResponse<object>. Model types come from
 * IO.Swagger.Model; ApiResponse and the base IApiAccessor come from IO.Swagger.Client.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
  /// <summary>
  /// An implementer must also satisfy IApiAccessor, so callers can hold the same object through
  /// either interface. The synchronous members come first, then their asynchronous twins in the
  /// same order with the same parameters.
  /// </summary>
  public interface IDefaultApi : IApiAccessor
  {
    /// <summary>
    /// Takes only the user id and no phone id or body, unlike DeletePhoneAssignment and
    /// GetPhoneAssignment, which take a userId and phoneId pair.
    /// </summary>
    void AssignPhone(int? userId);
    /// <summary>
    /// The WithHttpInfo shape gives the same call's result inside ApiResponse. For void operations
    /// the type argument is object, because there is no typed body to carry.
    /// </summary>
    ApiResponse<object> AssignPhoneWithHttpInfo(int? userId);
    /// <summary>
    /// Sends a list and gets back a list of the same PhoneNumberAssignment type.
    /// UpdatePhoneNumberAssignments has the identical shape, and DeletePhoneNumberAssignments takes
    /// the same list but returns nothing.
    /// </summary>
    List<PhoneNumberAssignment> AssignPhoneNumber(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments);
    ApiResponse<List<PhoneNumberAssignment>> AssignPhoneNumberWithHttpInfo(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments);
    /// <summary>
    /// Optional parameters such as actOnBehalfOf default to null and must stay last. In C# the
    /// default used is the one on the static type of the call: calling through this interface uses
    /// these defaults even if an implementing class declares different ones. Only the function-key
    /// and redirect operations take actOnBehalfOf.
    /// </summary>
    void CreateFunctionKey(string fkSetId, FunctionKey functionKey, string actOnBehalfOf = null);
    ApiResponse<object> CreateFunctionKeyWithHttpInfo(string fkSetId, FunctionKey functionKey, string actOnBehalfOf = null);
    /// <summary>
    /// Takes the Group with no separate id, as SaveGroup does. The target group can only be
    /// identified from the object itself, whereas user and conference updates pass the id alongside
    /// the body.
    /// </summary>
    void CreateGroup(Group group);
    ApiResponse<object> CreateGroupWithHttpInfo(Group group);
    /// <summary>
    /// CreateVoicemailbox and SaveVoicemailbox follow the same id-less pattern as CreateGroup and
    /// SaveGroup.
    /// </summary>
    void CreateVoicemailbox(Voicemailbox voicemailbox);
    ApiResponse<object> CreateVoicemailboxWithHttpInfo(Voicemailbox voicemailbox);
    /// <summary>
    /// The avatar trio is keyed by an int? user id. GetAvatar returns raw bytes, and PutAvatar
    /// takes the bytes before the user id.
    /// </summary>
    void DeleteAvatar(int? userId);
    ApiResponse<object> DeleteAvatarWithHttpInfo(int? userId);
    /// <summary>
    /// Deletes by contact id alone, whereas GetContact, PutContact and PostContact also take an
    /// optional userId. Contact ids are strings here, not the int? used for users.
    /// </summary>
    void DeleteContact(string contactId);
    ApiResponse<object> DeleteContactWithHttpInfo(string contactId);
    /// <summary>
    /// Here userId is a string, while the user, phone and permission operations type it as int?. A
    /// caller holding one form must convert it before switching between these groups.
    /// </summary>
    void DeleteFmcPhone(string fmcId, string userId = null);
    ApiResponse<object> DeleteFmcPhoneWithHttpInfo(string fmcId, string userId = null);
    void DeleteFunctionKey(string fkSetId, string keyId, string actOnBehalfOf = null);
    ApiResponse<object> DeleteFunctionKeyWithHttpInfo(string fkSetId, string keyId, string actOnBehalfOf = null);
    /// <summary>
    /// Group ids are int? and named groupid in lower case throughout the group operations.
    /// </summary>
    void DeleteGroup(int? groupid);
    ApiResponse<object> DeleteGroupWithHttpInfo(int? groupid);
    /// <summary>
    /// A managed conference is addressed by the pair of user id and conference id. That pair recurs
    /// on Get, Put and Start, while PostManagedConference takes only the user id plus the body.
    /// </summary>
    void DeleteManagedConference(int? userId, int? conferenceId);
    ApiResponse<object> DeleteManagedConferenceWithHttpInfo(int? userId, int? conferenceId);
    /// <summary>
    /// Removes a phone assignment by the same userId and phoneId pair used by GetPhoneAssignment
    /// and the assigned-phone number operations.
    /// </summary>
    void DeletePhoneAssignment(int? userId, int? phoneId);
    ApiResponse<object> DeletePhoneAssignmentWithHttpInfo(int? userId, int? phoneId);
    /// <summary>
    /// Singular removal by one phoneNumberId. The plural DeletePhoneNumberAssignments below takes a
    /// list of assignment objects instead of ids.
    /// </summary>
    void DeletePhoneNumberAssignment(int? userId, int? phoneNumberId);
    ApiResponse<object> DeletePhoneNumberAssignmentWithHttpInfo(int? userId, int? phoneNumberId);
    void DeletePhoneNumberAssignments(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments);
    ApiResponse<object> DeletePhoneNumberAssignmentsWithHttpInfo(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments);
    /// <summary>
    /// Takes only the tag id, though GetTag, PutTag and PostTag accept an optional string userId.
    /// </summary>
    void DeleteTag(string tagId);
    ApiResponse<object> DeleteTagWithHttpInfo(string tagId);
    void DeleteUser(int? userId);
    ApiResponse<object> DeleteUserWithHttpInfo(int? userId);
    void DeleteVoicemailbox(int? voicemailboxid);
    ApiResponse<object> DeleteVoicemailboxWithHttpInfo(int? voicemailboxid);
    /// <summary>
    /// Parameterless. GetConferenceConfiguration, GetEditFunctionKeyDefaults, GetLogin,
    /// GetNeonAuthentication, GetPermissions and UsersMeGet are also parameterless.
    /// </summary>
    List<Account> GetAccountsList();
    ApiResponse<List<Account>> GetAccountsListWithHttpInfo();
    /// <summary>
    /// The result is the image as a byte array, not a model type. It is the counterpart of the
    /// byte[] accepted by PutAvatar.
    /// </summary>
    byte[] GetAvatar(int? userId);
    ApiResponse<byte[]> GetAvatarWithHttpInfo(int? userId);
    CallService GetCallService(int? serviceId);
    ApiResponse<CallService> GetCallServiceWithHttpInfo(int? serviceId);
    /// <summary>
    /// The type filter is an optional free-form string; GetPhoneNumbers takes a filter of the same
    /// form.
    /// </summary>
    List<CallService> GetCallServices(string type = null);
    ApiResponse<List<CallService>> GetCallServicesWithHttpInfo(string type = null);
    /// <summary>
    /// Reading takes no user id, yet PutConferenceConfiguration requires one, so the read and write
    /// sides of this configuration are not parameter-symmetric.
    /// </summary>
    ConferenceConfiguration GetConferenceConfiguration();
    ApiResponse<ConferenceConfiguration> GetConferenceConfigurationWithHttpInfo();
    Contact GetContact(string contactId, string userId = null);
    ApiResponse<Contact> GetContactWithHttpInfo(string contactId, string userId = null);
    /// <summary>
    /// Every parameter is optional. The page, pagesize, sort and sortdirection group recurs with
    /// the same types on GetManagedConferenceList and GetTagList. This method returns a ContactList
    /// object, while those two return plain List&lt;T&gt;. The filter is named searchTerms here but
    /// searchTerm on the group, user and voicemail lists.
    /// </summary>
    ContactList GetContactList(string userId = null, List<string> tags = null, string searchTerms = null, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null);
    ApiResponse<ContactList> GetContactListWithHttpInfo(string userId = null, List<string> tags = null, string searchTerms = null, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null);
    /// <summary>
    /// Takes an optional locale string and returns ConferenceConfigurationTexts, the only operation
    /// using that type.
    /// </summary>
    ConferenceConfigurationTexts GetDefaultTexts(string locale = null);
    ApiResponse<ConferenceConfigurationTexts> GetDefaultTextsWithHttpInfo(string locale = null);
    /// <summary>
    /// Returns EditFunctionKey rather than FunctionKey for the same set id and key id.
    /// GetEditFunctionKeyDefaults yields that type without any ids.
    /// </summary>
    EditFunctionKey GetEditFunctionKey(string fkSetId, string keyId, string actOnBehalfOf = null);
    ApiResponse<EditFunctionKey> GetEditFunctionKeyWithHttpInfo(string fkSetId, string keyId, string actOnBehalfOf = null);
    EditFunctionKey GetEditFunctionKeyDefaults();
    ApiResponse<EditFunctionKey> GetEditFunctionKeyDefaultsWithHttpInfo();
    /// <summary>
    /// FmcPhone operations use string ids for both the phone and the optional user, matching the
    /// contact and tag operations.
    /// </summary>
    FmcPhone GetFmcPhone(string fmcId, string userId = null);
    ApiResponse<FmcPhone> GetFmcPhoneWithHttpInfo(string fmcId, string userId = null);
    List<FmcPhone> GetFmcPhones(string userId = null);
    ApiResponse<List<FmcPhone>> GetFmcPhonesWithHttpInfo(string userId = null);
    /// <summary>
    /// Function keys are addressed by a string set id plus a string key id. GetFunctionKeys lists a
    /// whole set, and GetFunctionKeySets lists the sets.
    /// </summary>
    FunctionKey GetFunctionKey(string fkSetId, string keyId, string actOnBehalfOf = null);
    ApiResponse<FunctionKey> GetFunctionKeyWithHttpInfo(string fkSetId, string keyId, string actOnBehalfOf = null);
    List<FunctionKeySet> GetFunctionKeySets(string actOnBehalfOf = null);
    ApiResponse<List<FunctionKeySet>> GetFunctionKeySetsWithHttpInfo(string actOnBehalfOf = null);
    List<FunctionKey> GetFunctionKeys(string fkSetId, string actOnBehalfOf = null);
    ApiResponse<List<FunctionKey>> GetFunctionKeysWithHttpInfo(string fkSetId, string actOnBehalfOf = null);
    Group GetGroup(int? groupid);
    ApiResponse<Group> GetGroupWithHttpInfo(int? groupid);
    /// <summary>
    /// The search term is optional; when omitted the call carries no filter value.
    /// </summary>
    List<GroupListItem> GetGroups(string searchTerm = null);
    ApiResponse<List<GroupListItem>> GetGroupsWithHttpInfo(string searchTerm = null);
    /// <summary>
    /// Returns the same Login type that the Login operation accepts as input. Login itself answers
    /// with an AuthToken.
    /// </summary>
    Login GetLogin();
    ApiResponse<Login> GetLoginWithHttpInfo();
    ManagedConference GetManagedConference(int? userId, int? conferenceId);
    ApiResponse<ManagedConference> GetManagedConferenceWithHttpInfo(int? userId, int? conferenceId);
    List<ManagedConferenceSummary> GetManagedConferenceList(int? userId, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null);
    ApiResponse<List<ManagedConferenceSummary>> GetManagedConferenceListWithHttpInfo(int? userId, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null);
    NeonAuthentication GetNeonAuthentication();
    ApiResponse<NeonAuthentication> GetNeonAuthenticationWithHttpInfo();
    /// <summary>
    /// Reads numbers for one assigned phone. UpdateNumbersForAssignedPhones takes the same id pair
    /// but no list, so nothing about the numbers is passed in that call.
    /// </summary>
    List<NumberForPhoneAssignment> GetNumbersForAssignedPhone(int? userId, int? phoneId);
    ApiResponse<List<NumberForPhoneAssignment>> GetNumbersForAssignedPhoneWithHttpInfo(int? userId, int? phoneId);
    /// <summary>
    /// Lists PermissionInfo entries with no user filter. GetUserPermissions returns the same type
    /// for one user, while PutUserPermissions writes plain int? ids rather than PermissionInfo
    /// objects.
    /// </summary>
    List<PermissionInfo> GetPermissions();
    ApiResponse<List<PermissionInfo>> GetPermissionsWithHttpInfo();
    /// <summary>
    /// Declared void despite the Get name, so the plain form yields no value. Only the WithHttpInfo
    /// form exposes the response, as ApiResponse&lt;object&gt;.
    /// </summary>
    void GetPhoneAssignment(int? userId, int? phoneId);
    ApiResponse<object> GetPhoneAssignmentWithHttpInfo(int? userId, int? phoneId);
    /// <summary>
    /// PutPhoneConfig below takes only the user id and no PhoneConfig. PutPhoneNumberConfig, by
    /// contrast, takes a PhoneNumberConfig and returns one.
    /// </summary>
    PhoneConfig GetPhoneConfig(int? userId);
    ApiResponse<PhoneConfig> GetPhoneConfigWithHttpInfo(int? userId);
    PhoneNumber GetPhoneNumber(int? phoneNumberId);
    ApiResponse<PhoneNumber> GetPhoneNumberWithHttpInfo(int? phoneNumberId);
    /// <summary>
    /// The same userId and phoneNumberId pair addresses one assignment here and in
    /// DeletePhoneNumberAssignment.
    /// </summary>
    PhoneNumberAssignment GetPhoneNumberAssignment(int? userId, int? phoneNumberId);
    ApiResponse<PhoneNumberAssignment> GetPhoneNumberAssignmentWithHttpInfo(int? userId, int? phoneNumberId);
    PhoneNumberConfig GetPhoneNumberConfig(int? userId);
    ApiResponse<PhoneNumberConfig> GetPhoneNumberConfigWithHttpInfo(int? userId);
    /// <summary>
    /// assigned is a nullable bool, so the call has three states: true, false, or null for no
    /// assigned filter.
    /// </summary>
    List<PhoneNumber> GetPhoneNumbers(string type = null, bool? assigned = null);
    ApiResponse<List<PhoneNumber>> GetPhoneNumbersWithHttpInfo(string type = null, bool? assigned = null);
    /// <summary>
    /// Returns phones as plain strings. PutFunctionKeySetOnPhone accepts a phone in the same string
    /// form.
    /// </summary>
    List<string> GetPhonesForFunctionKeySet(string fkSetId, string actOnBehalfOf = null);
    ApiResponse<List<string>> GetPhonesForFunctionKeySetWithHttpInfo(string fkSetId, string actOnBehalfOf = null);
    /// <summary>
    /// Lists redirections. Single ones are read and replaced through RedirectsRedirectIdGet and
    /// RedirectsRedirectIdPut, and the interface has no create or delete for redirections.
    /// </summary>
    List<Redirection> GetRedirects(string actOnBehalfOf = null);
    ApiResponse<List<Redirection>> GetRedirectsWithHttpInfo(string actOnBehalfOf = null);
    /// <summary>
    /// Takes an optional lang string, parallel to the locale parameter of GetDefaultTexts.
    /// </summary>
    ContactsScheme GetScheme(string lang = null);
    ApiResponse<ContactsScheme> GetSchemeWithHttpInfo(string lang = null);
    Tag GetTag(string tagId, string userId = null);
    ApiResponse<Tag> GetTagWithHttpInfo(string tagId, string userId = null);
    /// <summary>
    /// userId is a string and optional here, unlike GetManagedConferenceList, where it is a
    /// required int? ahead of the paging parameters.
    /// </summary>
    List<Tag> GetTagList(string userId = null, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null);
    ApiResponse<List<Tag>> GetTagListWithHttpInfo(string userId = null, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null);
    /// <summary>
    /// Fetches by explicit int? id. UsersMeGet returns the same User type with no id at all.
    /// </summary>
    User GetUser(int? userId);
    ApiResponse<User> GetUserWithHttpInfo(int? userId);
    List<PermissionInfo> GetUserPermissions(int? userId);
    ApiResponse<List<PermissionInfo>> GetUserPermissionsWithHttpInfo(int? userId);
    List<User> GetUsers(string searchTerm = null);
    ApiResponse<List<User>> GetUsersWithHttpInfo(string searchTerm = null);
    /// <summary>
    /// Lists users holding one permission, addressed by an int? permission id. That id is the same
    /// kind of value used in PutUserPermissions and UpdatePermissionForUsers.
    /// </summary>
    List<User> GetUsersWithPermission(int? permissionId);
    ApiResponse<List<User>> GetUsersWithPermissionWithHttpInfo(int? permissionId);
    Voicemailbox GetVoicemailbox(int? voicemailboxid);
    ApiResponse<Voicemailbox> GetVoicemailboxWithHttpInfo(int? voicemailboxid);
    List<VoicemailboxListItem> GetVoicemailboxes(string searchTerm = null);
    ApiResponse<List<VoicemailboxListItem>> GetVoicemailboxesWithHttpInfo(string searchTerm = null);
    /// <summary>
    /// Lists PhoneAssignment items for a user. Single assignments are addressed by phoneId
    /// elsewhere in the interface.
    /// </summary>
    List<PhoneAssignment> ListAssignedPhones(int? userId);
    ApiResponse<List<PhoneAssignment>> ListAssignedPhonesWithHttpInfo(int? userId);
    List<PhoneNumberAssignment> ListPhoneNumberAssignment(int? userId);
    ApiResponse<List<PhoneNumberAssignment>> ListPhoneNumberAssignmentWithHttpInfo(int? userId);
    /// <summary>
    /// Takes a Login and returns an AuthToken. Logout expects its token as a plain string, so a
    /// caller must pull the string out of the AuthToken itself.
    /// </summary>
    AuthToken Login(Login login);
    ApiResponse<AuthToken> LoginWithHttpInfo(Login login);
    void Logout(string authToken);
    ApiResponse<object> LogoutWithHttpInfo(string authToken);
    /// <summary>
    /// Creation of contacts, FmcPhones, conferences and users returns nothing. PostTag differs by
    /// returning the Tag.
    /// </summary>
    void PostContact(Contact contact, string userId = null);
    ApiResponse<object> PostContactWithHttpInfo(Contact contact, string userId = null);
    void PostFmcPhone(FmcPhone fmcPhone, string userId = null);
    ApiResponse<object> PostFmcPhoneWithHttpInfo(FmcPhone fmcPhone, string userId = null);
    void PostManagedConference(int? userId, ManagedConference conference);
    ApiResponse<object> PostManagedConferenceWithHttpInfo(int? userId, ManagedConference conference);
    Tag PostTag(Tag tag, string userId = null);
    ApiResponse<Tag> PostTagWithHttpInfo(Tag tag, string userId = null);
    void PostUser(User user);
    ApiResponse<object> PostUserWithHttpInfo(User user);
    /// <summary>
    /// The image bytes come before the user id, the reverse of the id-first order used by PutUser
    /// and PutConferenceConfiguration.
    /// </summary>
    void PutAvatar(byte[] image, int? userId);
    ApiResponse<object> PutAvatarWithHttpInfo(byte[] image, int? userId);
    void PutConferenceConfiguration(int? userId, ConferenceConfiguration conferenceConfiguration);
    ApiResponse<object> PutConferenceConfigurationWithHttpInfo(int? userId, ConferenceConfiguration conferenceConfiguration);
    /// <summary>
    /// contactId comes first, then the body, then the optional userId. PutFmcPhone and PutTag keep
    /// the same order for their own ids.
    /// </summary>
    void PutContact(string contactId, Contact contact, string userId = null);
    ApiResponse<object> PutContactWithHttpInfo(string contactId, Contact contact, string userId = null);
    void PutFmcPhone(string fmcId, FmcPhone fmcPhone, string userId = null);
    ApiResponse<object> PutFmcPhoneWithHttpInfo(string fmcId, FmcPhone fmcPhone, string userId = null);
    void PutFunctionKeySetOnPhone(string fkSetId, string phone, string actOnBehalfOf = null);
    ApiResponse<object> PutFunctionKeySetOnPhoneWithHttpInfo(string fkSetId, string phone, string actOnBehalfOf = null);
    void PutManagedConference(int? userId, int? conferenceId, ManagedConference conference);
    ApiResponse<object> PutManagedConferenceWithHttpInfo(int? userId, int? conferenceId, ManagedConference conference);
    /// <summary>
    /// Declared with only the user id, so the plain call sends no configuration object through this
    /// signature.
    /// </summary>
    void PutPhoneConfig(int? userId);
    ApiResponse<object> PutPhoneConfigWithHttpInfo(int? userId);
    /// <summary>
    /// Both takes and returns PhoneNumberConfig. The caller receives a configuration object from
    /// the call rather than only a success signal.
    /// </summary>
    PhoneNumberConfig PutPhoneNumberConfig(int? userId, PhoneNumberConfig phoneNumberConfig);
    ApiResponse<PhoneNumberConfig> PutPhoneNumberConfigWithHttpInfo(int? userId, PhoneNumberConfig phoneNumberConfig);
    void PutTag(string tagId, Tag tag, string userId = null);
    ApiResponse<object> PutTagWithHttpInfo(string tagId, Tag tag, string userId = null);
    /// <summary>
    /// PutUser pairs the id with the body, while PostUser takes the body alone.
    /// </summary>
    void PutUser(int? userId, User user);
    ApiResponse<object> PutUserWithHttpInfo(int? userId, User user);
    /// <summary>
    /// Sets permissions for one user from a list of nullable int ids. UpdatePermissionForUsers is
    /// the other direction: one permission applied to many users.
    /// </summary>
    void PutUserPermissions(int? userId, List<int?> permissions);
    ApiResponse<object> PutUserPermissionsWithHttpInfo(int? userId, List<int?> permissions);
    Redirection RedirectsRedirectIdGet(string redirectId, string actOnBehalfOf = null);
    ApiResponse<Redirection> RedirectsRedirectIdGetWithHttpInfo(string redirectId, string actOnBehalfOf = null);
    /// <summary>
    /// Replaces one redirection by id and returns a Redirection. It is the only other write in this
    /// group besides nothing, since reads go through RedirectsRedirectIdGet and GetRedirects.
    /// </summary>
    Redirection RedirectsRedirectIdPut(string redirectId, Redirection redirection, string actOnBehalfOf = null);
    ApiResponse<Redirection> RedirectsRedirectIdPutWithHttpInfo(string redirectId, Redirection redirection, string actOnBehalfOf = null);
    void SaveGroup(Group group);
    ApiResponse<object> SaveGroupWithHttpInfo(Group group);
    void SaveVoicemailbox(Voicemailbox voicemailbox);
    ApiResponse<object> SaveVoicemailboxWithHttpInfo(Voicemailbox voicemailbox);
    /// <summary>
    /// Shares the userId and conferenceId address of the other managed-conference calls and returns
    /// nothing.
    /// </summary>
    void StartManagedConference(int? userId, int? conferenceId);
    ApiResponse<object> StartManagedConferenceWithHttpInfo(int? userId, int? conferenceId);
    /// <summary>
    /// Updates one key inside a set. UpdateFunctionKeySet below takes the whole set as a list of
    /// FunctionKey under the same fkSetId.
    /// </summary>
    void UpdateFunctionKey(string fkSetId, string keyId, FunctionKey functionKey, string actOnBehalfOf = null);
    ApiResponse<object> UpdateFunctionKeyWithHttpInfo(string fkSetId, string keyId, FunctionKey functionKey, string actOnBehalfOf = null);
    void UpdateFunctionKeySet(string fkSetId, List<FunctionKey> functionKeys, string actOnBehalfOf = null);
    ApiResponse<object> UpdateFunctionKeySetWithHttpInfo(string fkSetId, List<FunctionKey> functionKeys, string actOnBehalfOf = null);
    void UpdateNumbersForAssignedPhones(int? userId, int? phoneId);
    ApiResponse<object> UpdateNumbersForAssignedPhonesWithHttpInfo(int? userId, int? phoneId);
    /// <summary>
    /// Applies a single permission to every id in usersList. granted is a nullable bool, so null is
    /// a legal value at compile time alongside true and false.
    /// </summary>
    void UpdatePermissionForUsers(List<int?> usersList, int? permissionId, bool? granted);
    ApiResponse<object> UpdatePermissionForUsersWithHttpInfo(List<int?> usersList, int? permissionId, bool? granted);
    /// <summary>
    /// Same list-in, list-out shape as AssignPhoneNumber, with the user id first.
    /// </summary>
    List<PhoneNumberAssignment> UpdatePhoneNumberAssignments(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments);
    ApiResponse<List<PhoneNumberAssignment>> UpdatePhoneNumberAssignmentsWithHttpInfo(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments);
    /// <summary>
    /// Parameterless lookup returning a User, the counterpart of GetUser without an explicit id.
    /// </summary>
    User UsersMeGet();
    ApiResponse<User> UsersMeGetWithHttpInfo();

    /// <summary>
    /// Each asynchronous method mirrors the synchronous one above with identical parameters and
    /// defaults. A void operation becomes Task, and a typed result T becomes Task&lt;T&gt;. The
    /// suffix order is Async then WithHttpInfo, so a text search for a name such as
    /// AssignPhoneWithHttpInfo will not find the async form.
    /// </summary>
    Task AssignPhoneAsync(int? userId);
    /// <summary>
    /// Awaiting this yields ApiResponse&lt;object&gt;, the async counterpart of
    /// AssignPhoneWithHttpInfo.
    /// </summary>
    Task<ApiResponse<object>> AssignPhoneAsyncWithHttpInfo(int? userId);
    Task<List<PhoneNumberAssignment>> AssignPhoneNumberAsync(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments);
    Task<ApiResponse<List<PhoneNumberAssignment>>> AssignPhoneNumberAsyncWithHttpInfo(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments);
    Task CreateFunctionKeyAsync(string fkSetId, FunctionKey functionKey, string actOnBehalfOf = null);
    Task<ApiResponse<object>> CreateFunctionKeyAsyncWithHttpInfo(string fkSetId, FunctionKey functionKey, string actOnBehalfOf = null);
    Task CreateGroupAsync(Group group);
    Task<ApiResponse<object>> CreateGroupAsyncWithHttpInfo(Group group);
    Task CreateVoicemailboxAsync(Voicemailbox voicemailbox);
    Task<ApiResponse<object>> CreateVoicemailboxAsyncWithHttpInfo(Voicemailbox voicemailbox);
    Task DeleteAvatarAsync(int? userId);
    Task<ApiResponse<object>> DeleteAvatarAsyncWithHttpInfo(int? userId);
    Task DeleteContactAsync(string contactId);
    Task<ApiResponse<object>> DeleteContactAsyncWithHttpInfo(string contactId);
    Task DeleteFmcPhoneAsync(string fmcId, string userId = null);
    Task<ApiResponse<object>> DeleteFmcPhoneAsyncWithHttpInfo(string fmcId, string userId = null);
    Task DeleteFunctionKeyAsync(string fkSetId, string keyId, string actOnBehalfOf = null);
    Task<ApiResponse<object>> DeleteFunctionKeyAsyncWithHttpInfo(string fkSetId, string keyId, string actOnBehalfOf = null);
    Task DeleteGroupAsync(int? groupid);
    Task<ApiResponse<object>> DeleteGroupAsyncWithHttpInfo(int? groupid);
    Task DeleteManagedConferenceAsync(int? userId, int? conferenceId);
    Task<ApiResponse<object>> DeleteManagedConferenceAsyncWithHttpInfo(int? userId, int? conferenceId);
    Task DeletePhoneAssignmentAsync(int? userId, int? phoneId);
    Task<ApiResponse<object>> DeletePhoneAssignmentAsyncWithHttpInfo(int? userId, int? phoneId);
    Task DeletePhoneNumberAssignmentAsync(int? userId, int? phoneNumberId);
    Task<ApiResponse<object>> DeletePhoneNumberAssignmentAsyncWithHttpInfo(int? userId, int? phoneNumberId);
    /// <summary>
    /// Takes the whole list of assignments to remove, as its synchronous twin does, and completes
    /// without a result.
    /// </summary>
    Task DeletePhoneNumberAssignmentsAsync(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments);
    Task<ApiResponse<object>> DeletePhoneNumberAssignmentsAsyncWithHttpInfo(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments);
    Task DeleteTagAsync(string tagId);
    Task<ApiResponse<object>> DeleteTagAsyncWithHttpInfo(string tagId);
    Task DeleteUserAsync(int? userId);
    Task<ApiResponse<object>> DeleteUserAsyncWithHttpInfo(int? userId);
    Task DeleteVoicemailboxAsync(int? voicemailboxid);
    Task<ApiResponse<object>> DeleteVoicemailboxAsyncWithHttpInfo(int? voicemailboxid);
    Task<List<Account>> GetAccountsListAsync();
    Task<ApiResponse<List<Account>>> GetAccountsListAsyncWithHttpInfo();
    /// <summary>
    /// Completes with the raw avatar bytes; the WithHttpInfo form wraps them in
    /// ApiResponse&lt;byte[]&gt;.
    /// </summary>
    Task<byte[]> GetAvatarAsync(int? userId);
    Task<ApiResponse<byte[]>> GetAvatarAsyncWithHttpInfo(int? userId);
    Task<CallService> GetCallServiceAsync(int? serviceId);
    Task<ApiResponse<CallService>> GetCallServiceAsyncWithHttpInfo(int? serviceId);
    Task<List<CallService>> GetCallServicesAsync(string type = null);
    Task<ApiResponse<List<CallService>>> GetCallServicesAsyncWithHttpInfo(string type = null);
    Task<ConferenceConfiguration> GetConferenceConfigurationAsync();
    Task<ApiResponse<ConferenceConfiguration>> GetConferenceConfigurationAsyncWithHttpInfo();
    Task<Contact> GetContactAsync(string contactId, string userId = null);
    Task<ApiResponse<Contact>> GetContactAsyncWithHttpInfo(string contactId, string userId = null);
    /// <summary>
    /// Carries every optional filter, paging and sort parameter of the synchronous version with the
    /// same null defaults.
    /// </summary>
    Task<ContactList> GetContactListAsync(string userId = null, List<string> tags = null, string searchTerms = null, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null);
    Task<ApiResponse<ContactList>> GetContactListAsyncWithHttpInfo(string userId = null, List<string> tags = null, string searchTerms = null, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null);
    Task<ConferenceConfigurationTexts> GetDefaultTextsAsync(string locale = null);
    Task<ApiResponse<ConferenceConfigurationTexts>> GetDefaultTextsAsyncWithHttpInfo(string locale = null);
    Task<EditFunctionKey> GetEditFunctionKeyAsync(string fkSetId, string keyId, string actOnBehalfOf = null);
    Task<ApiResponse<EditFunctionKey>> GetEditFunctionKeyAsyncWithHttpInfo(string fkSetId, string keyId, string actOnBehalfOf = null);
    Task<EditFunctionKey> GetEditFunctionKeyDefaultsAsync();
    Task<ApiResponse<EditFunctionKey>> GetEditFunctionKeyDefaultsAsyncWithHttpInfo();
    Task<FmcPhone> GetFmcPhoneAsync(string fmcId, string userId = null);
    Task<ApiResponse<FmcPhone>> GetFmcPhoneAsyncWithHttpInfo(string fmcId, string userId = null);
    Task<List<FmcPhone>> GetFmcPhonesAsync(string userId = null);
    Task<ApiResponse<List<FmcPhone>>> GetFmcPhonesAsyncWithHttpInfo(string userId = null);
    Task<FunctionKey> GetFunctionKeyAsync(string fkSetId, string keyId, string actOnBehalfOf = null);
    Task<ApiResponse<FunctionKey>> GetFunctionKeyAsyncWithHttpInfo(string fkSetId, string keyId, string actOnBehalfOf = null);
    Task<List<FunctionKeySet>> GetFunctionKeySetsAsync(string actOnBehalfOf = null);
    Task<ApiResponse<List<FunctionKeySet>>> GetFunctionKeySetsAsyncWithHttpInfo(string actOnBehalfOf = null);
    Task<List<FunctionKey>> GetFunctionKeysAsync(string fkSetId, string actOnBehalfOf = null);
    Task<ApiResponse<List<FunctionKey>>> GetFunctionKeysAsyncWithHttpInfo(string fkSetId, string actOnBehalfOf = null);
    Task<Group> GetGroupAsync(int? groupid);
    Task<ApiResponse<Group>> GetGroupAsyncWithHttpInfo(int? groupid);
    Task<List<GroupListItem>> GetGroupsAsync(string searchTerm = null);
    Task<ApiResponse<List<GroupListItem>>> GetGroupsAsyncWithHttpInfo(string searchTerm = null);
    Task<Login> GetLoginAsync();
    Task<ApiResponse<Login>> GetLoginAsyncWithHttpInfo();
    Task<ManagedConference> GetManagedConferenceAsync(int? userId, int? conferenceId);
    Task<ApiResponse<ManagedConference>> GetManagedConferenceAsyncWithHttpInfo(int? userId, int? conferenceId);
    Task<List<ManagedConferenceSummary>> GetManagedConferenceListAsync(int? userId, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null);
    Task<ApiResponse<List<ManagedConferenceSummary>>> GetManagedConferenceListAsyncWithHttpInfo(int? userId, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null);
    Task<NeonAuthentication> GetNeonAuthenticationAsync();
    Task<ApiResponse<NeonAuthentication>> GetNeonAuthenticationAsyncWithHttpInfo();
    Task<List<NumberForPhoneAssignment>> GetNumbersForAssignedPhoneAsync(int? userId, int? phoneId);
    Task<ApiResponse<List<NumberForPhoneAssignment>>> GetNumbersForAssignedPhoneAsyncWithHttpInfo(int? userId, int? phoneId);
    Task<List<PermissionInfo>> GetPermissionsAsync();
    Task<ApiResponse<List<PermissionInfo>>> GetPermissionsAsyncWithHttpInfo();
    /// <summary>
    /// A non-generic Task, like the void synchronous form, so awaiting it produces no value. Only
    /// GetPhoneAssignmentAsyncWithHttpInfo yields a result object.
    /// </summary>
    Task GetPhoneAssignmentAsync(int? userId, int? phoneId);
    Task<ApiResponse<object>> GetPhoneAssignmentAsyncWithHttpInfo(int? userId, int? phoneId);
    Task<PhoneConfig> GetPhoneConfigAsync(int? userId);
    Task<ApiResponse<PhoneConfig>> GetPhoneConfigAsyncWithHttpInfo(int? userId);
    Task<PhoneNumber> GetPhoneNumberAsync(int? phoneNumberId);
    Task<ApiResponse<PhoneNumber>> GetPhoneNumberAsyncWithHttpInfo(int? phoneNumberId);
    Task<PhoneNumberAssignment> GetPhoneNumberAssignmentAsync(int? userId, int? phoneNumberId);
    Task<ApiResponse<PhoneNumberAssignment>> GetPhoneNumberAssignmentAsyncWithHttpInfo(int? userId, int? phoneNumberId);
    Task<PhoneNumberConfig> GetPhoneNumberConfigAsync(int? userId);
    Task<ApiResponse<PhoneNumberConfig>> GetPhoneNumberConfigAsyncWithHttpInfo(int? userId);
    /// <summary>
    /// Keeps the three-state nullable assigned filter of the synchronous version.
    /// </summary>
    Task<List<PhoneNumber>> GetPhoneNumbersAsync(string type = null, bool? assigned = null);
    Task<ApiResponse<List<PhoneNumber>>> GetPhoneNumbersAsyncWithHttpInfo(string type = null, bool? assigned = null);
    Task<List<string>> GetPhonesForFunctionKeySetAsync(string fkSetId, string actOnBehalfOf = null);
    Task<ApiResponse<List<string>>> GetPhonesForFunctionKeySetAsyncWithHttpInfo(string fkSetId, string actOnBehalfOf = null);
    Task<List<Redirection>> GetRedirectsAsync(string actOnBehalfOf = null);
    Task<ApiResponse<List<Redirection>>> GetRedirectsAsyncWithHttpInfo(string actOnBehalfOf = null);
    Task<ContactsScheme> GetSchemeAsync(string lang = null);
    Task<ApiResponse<ContactsScheme>> GetSchemeAsyncWithHttpInfo(string lang = null);
    Task<Tag> GetTagAsync(string tagId, string userId = null);
    Task<ApiResponse<Tag>> GetTagAsyncWithHttpInfo(string tagId, string userId = null);
    Task<List<Tag>> GetTagListAsync(string userId = null, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null);
    Task<ApiResponse<List<Tag>>> GetTagListAsyncWithHttpInfo(string userId = null, int? page = null, int? pagesize = null, string sort = null, string sortdirection = null);
    Task<User> GetUserAsync(int? userId);
    Task<ApiResponse<User>> GetUserAsyncWithHttpInfo(int? userId);
    Task<List<PermissionInfo>> GetUserPermissionsAsync(int? userId);
    Task<ApiResponse<List<PermissionInfo>>> GetUserPermissionsAsyncWithHttpInfo(int? userId);
    Task<List<User>> GetUsersAsync(string searchTerm = null);
    Task<ApiResponse<List<User>>> GetUsersAsyncWithHttpInfo(string searchTerm = null);
    Task<List<User>> GetUsersWithPermissionAsync(int? permissionId);
    Task<ApiResponse<List<User>>> GetUsersWithPermissionAsyncWithHttpInfo(int? permissionId);
    Task<Voicemailbox> GetVoicemailboxAsync(int? voicemailboxid);
    Task<ApiResponse<Voicemailbox>> GetVoicemailboxAsyncWithHttpInfo(int? voicemailboxid);
    Task<List<VoicemailboxListItem>> GetVoicemailboxesAsync(string searchTerm = null);
    Task<ApiResponse<List<VoicemailboxListItem>>> GetVoicemailboxesAsyncWithHttpInfo(string searchTerm = null);
    Task<List<PhoneAssignment>> ListAssignedPhonesAsync(int? userId);
    Task<ApiResponse<List<PhoneAssignment>>> ListAssignedPhonesAsyncWithHttpInfo(int? userId);
    Task<List<PhoneNumberAssignment>> ListPhoneNumberAssignmentAsync(int? userId);
    Task<ApiResponse<List<PhoneNumberAssignment>>> ListPhoneNumberAssignmentAsyncWithHttpInfo(int? userId);
    /// <summary>
    /// Completes with the AuthToken. LogoutAsync below still takes the token as a string.
    /// </summary>
    Task<AuthToken> LoginAsync(Login login);
    Task<ApiResponse<AuthToken>> LoginAsyncWithHttpInfo(Login login);
    Task LogoutAsync(string authToken);
    Task<ApiResponse<object>> LogoutAsyncWithHttpInfo(string authToken);
    Task PostContactAsync(Contact contact, string userId = null);
    Task<ApiResponse<object>> PostContactAsyncWithHttpInfo(Contact contact, string userId = null);
    Task PostFmcPhoneAsync(FmcPhone fmcPhone, string userId = null);
    Task<ApiResponse<object>> PostFmcPhoneAsyncWithHttpInfo(FmcPhone fmcPhone, string userId = null);
    Task PostManagedConferenceAsync(int? userId, ManagedConference conference);
    Task<ApiResponse<object>> PostManagedConferenceAsyncWithHttpInfo(int? userId, ManagedConference conference);
    Task<Tag> PostTagAsync(Tag tag, string userId = null);
    Task<ApiResponse<Tag>> PostTagAsyncWithHttpInfo(Tag tag, string userId = null);
    Task PostUserAsync(User user);
    Task<ApiResponse<object>> PostUserAsyncWithHttpInfo(User user);
    /// <summary>
    /// Keeps the image-first parameter order of PutAvatar.
    /// </summary>
    Task PutAvatarAsync(byte[] image, int? userId);
    Task<ApiResponse<object>> PutAvatarAsyncWithHttpInfo(byte[] image, int? userId);
    Task PutConferenceConfigurationAsync(int? userId, ConferenceConfiguration conferenceConfiguration);
    Task<ApiResponse<object>> PutConferenceConfigurationAsyncWithHttpInfo(int? userId, ConferenceConfiguration conferenceConfiguration);
    Task PutContactAsync(string contactId, Contact contact, string userId = null);
    Task<ApiResponse<object>> PutContactAsyncWithHttpInfo(string contactId, Contact contact, string userId = null);
    Task PutFmcPhoneAsync(string fmcId, FmcPhone fmcPhone, string userId = null);
    Task<ApiResponse<object>> PutFmcPhoneAsyncWithHttpInfo(string fmcId, FmcPhone fmcPhone, string userId = null);
    Task PutFunctionKeySetOnPhoneAsync(string fkSetId, string phone, string actOnBehalfOf = null);
    Task<ApiResponse<object>> PutFunctionKeySetOnPhoneAsyncWithHttpInfo(string fkSetId, string phone, string actOnBehalfOf = null);
    Task PutManagedConferenceAsync(int? userId, int? conferenceId, ManagedConference conference);
    Task<ApiResponse<object>> PutManagedConferenceAsyncWithHttpInfo(int? userId, int? conferenceId, ManagedConference conference);
    /// <summary>
    /// Like PutPhoneConfig, takes only the user id.
    /// </summary>
    Task PutPhoneConfigAsync(int? userId);
    Task<ApiResponse<object>> PutPhoneConfigAsyncWithHttpInfo(int? userId);
    Task<PhoneNumberConfig> PutPhoneNumberConfigAsync(int? userId, PhoneNumberConfig phoneNumberConfig);
    Task<ApiResponse<PhoneNumberConfig>> PutPhoneNumberConfigAsyncWithHttpInfo(int? userId, PhoneNumberConfig phoneNumberConfig);
    Task PutTagAsync(string tagId, Tag tag, string userId = null);
    Task<ApiResponse<object>> PutTagAsyncWithHttpInfo(string tagId, Tag tag, string userId = null);
    Task PutUserAsync(int? userId, User user);
    Task<ApiResponse<object>> PutUserAsyncWithHttpInfo(int? userId, User user);
    Task PutUserPermissionsAsync(int? userId, List<int?> permissions);
    Task<ApiResponse<object>> PutUserPermissionsAsyncWithHttpInfo(int? userId, List<int?> permissions);
    Task<Redirection> RedirectsRedirectIdGetAsync(string redirectId, string actOnBehalfOf = null);
    Task<ApiResponse<Redirection>> RedirectsRedirectIdGetAsyncWithHttpInfo(string redirectId, string actOnBehalfOf = null);
    /// <summary>
    /// Completes with the Redirection produced by the replacement, matching RedirectsRedirectIdPut.
    /// </summary>
    Task<Redirection> RedirectsRedirectIdPutAsync(string redirectId, Redirection redirection, string actOnBehalfOf = null);
    Task<ApiResponse<Redirection>> RedirectsRedirectIdPutAsyncWithHttpInfo(string redirectId, Redirection redirection, string actOnBehalfOf = null);
    Task SaveGroupAsync(Group group);
    Task<ApiResponse<object>> SaveGroupAsyncWithHttpInfo(Group group);
    Task SaveVoicemailboxAsync(Voicemailbox voicemailbox);
    Task<ApiResponse<object>> SaveVoicemailboxAsyncWithHttpInfo(Voicemailbox voicemailbox);
    Task StartManagedConferenceAsync(int? userId, int? conferenceId);
    Task<ApiResponse<object>> StartManagedConferenceAsyncWithHttpInfo(int? userId, int? conferenceId);
    Task UpdateFunctionKeyAsync(string fkSetId, string keyId, FunctionKey functionKey, string actOnBehalfOf = null);
    Task<ApiResponse<object>> UpdateFunctionKeyAsyncWithHttpInfo(string fkSetId, string keyId, FunctionKey functionKey, string actOnBehalfOf = null);
    Task UpdateFunctionKeySetAsync(string fkSetId, List<FunctionKey> functionKeys, string actOnBehalfOf = null);
    Task<ApiResponse<object>> UpdateFunctionKeySetAsyncWithHttpInfo(string fkSetId, List<FunctionKey> functionKeys, string actOnBehalfOf = null);
    Task UpdateNumbersForAssignedPhonesAsync(int? userId, int? phoneId);
    Task<ApiResponse<object>> UpdateNumbersForAssignedPhonesAsyncWithHttpInfo(int? userId, int? phoneId);
    /// <summary>
    /// Applies one permission to many users asynchronously with the same nullable granted flag.
    /// </summary>
    Task UpdatePermissionForUsersAsync(List<int?> usersList, int? permissionId, bool? granted);
    Task<ApiResponse<object>> UpdatePermissionForUsersAsyncWithHttpInfo(List<int?> usersList, int? permissionId, bool? granted);
    Task<List<PhoneNumberAssignment>> UpdatePhoneNumberAssignmentsAsync(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments);
    Task<ApiResponse<List<PhoneNumberAssignment>>> UpdatePhoneNumberAssignmentsAsyncWithHttpInfo(int? userId, List<PhoneNumberAssignment> phoneNumberAssignments);
    /// <summary>
    /// Last operation of the interface. It returns the User tied to the call itself and mirrors
    /// UsersMeGet with no parameters.
    /// </summary>
    Task<User> UsersMeGetAsync();
    Task<ApiResponse<User>> UsersMeGetAsyncWithHttpInfo();
  }
}
