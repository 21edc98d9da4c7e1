// Stand-in for the Microsoft.Office.Uc COM interop assembly (the Office IM-provider / presence API,
// "UCCollaborationLib"). The client implements these interfaces itself and registers them with COM;
// the stand-in declares the names the client uses. The interfaces Office calls the client through
// (integration, client, self, contact manager, contact, automation) carry the members the client
// implements; their class-named interfaces (LyncClient, Self, ...) derive from them.
namespace Microsoft.Office.Uc
{
    /// <summary>
    /// Declares no members, as most interfaces here do, where the interop assembly's interfaces
    /// carry the members of the type library.
    /// </summary>
    public interface AlertLevel { }
    public interface ApplicationRegistration { }
    public interface AsynchronousOperation { }
    public interface ClientSettings { }
    public interface ClientStateChangedEventData { }
    public interface ConferenceScheduler { }
    public interface Contact : IContact { }
    public interface ContactEndpoint { }
    public interface ContactInformationChangedEventData { }
    public interface ContactInformationDictionary { }
    public interface ContactManager : IContactManager { }
    public interface ContactSettingDictionary { }
    public interface ContactSubscription { }
    public interface Conversation { }
    public interface ConversationCollection { }
    public interface ConversationManager { }
    public interface ConversationWindow { }
    public interface CustomAvailabilityState { }
    public interface DelegatorClient { }
    public interface DeviceManager { }
    public interface DistributionGroup { }
    public interface Group { }
    public interface GroupCollection { }
    public interface IAlertLevel { }
    public interface IApplicationRegistration { }
    public interface IAutomation
    {
        ConversationWindow GetConversationWindow(Conversation _conversation);
        ConversationWindow JoinConference(string _conferenceUrl);
        AsynchronousOperation JoinConferenceEx(string _conferenceUrl, long _parentHWND, object _callback, object _state);
        void LaunchAddContactWizard(string _contactEmail);
        ConversationWindow StartConversation(AutomationModalities _conversationModes, string[] _participantUris, AutomationModalitySettings[] _contextTypes, object[] _contextDatas);
        AsynchronousOperation StartConversationEx(AutomationModalities _conversationModes, string[] _participantUris, AutomationModalitySettings[] _contextTypes, object[] _contextDatas, object _callback, object _state);
    }
    public interface IClientStateChangedEventData { }
    public interface IContact
    {
        ContactInformationDictionary BatchGetContactInformation(ContactInformationType[] _contactInformationTypes);
        bool CanChangeSetting(ContactSetting _contactSetting);
        bool CanMoveToGroup(Group _targetGroup, Group _sourceGroup);
        bool CanStart(ModalityTypes _modalityTypes);
        AsynchronousOperation ChangeSetting(ContactSetting _contactSettingType, object _contactSettingValue, object _contactCallback, object _state);
        ContactManager ContactManager { get; }
        ContactEndpoint CreateContactEndpoint(string _telephoneUri);
        GroupCollection CustomGroups { get; }
        object GetContactInformation(ContactInformationType _contactInformationType);
        ContactInformationDictionary GetMultipleContactInformation(ContactInformationType[] _contactInformationTypes);
        AsynchronousOperation GetOrganizationInformation(OrganizationStructureTypes _orgInfoTypes, object _contactCallback, object _state);
        AsynchronousOperation MoveToGroup(Group _targetGroup, Group _sourceGroup, object _contactCallback, object _state);
        ContactSettingDictionary Settings { get; }
        UnifiedCommunicationType UnifiedCommunicationType { get; }
        string Uri { get; }
    }
    public interface IContactEndpoint { }
    public interface IContactInformationChangedEventData { }
    public interface IContactInformationDictionary { }
    public interface IContactManager
    {
        AsynchronousOperation AddCustomGroup(string _customGroupName, object _contactsAndGroupsCallback, object _state);
        AsynchronousOperation AddDistributionGroup(DistributionGroup _distributionGroup, object _contactsAndGroupsCallback, object _state);
        ContactSubscription CreateSubscription();
        Contact GetContactByTel(string _telUri);
        Contact GetContactByUri(string _contactUri);
        string GetExpertSearchQueryString(string _searchString);
        SearchFields GetSearchFields();
        string GetSearchProviderID(SearchProviders _provider);
        SearchProviderStatusType GetSearchProviderStatus(SearchProviders _provider);
        Contact GetSelfContact();
        GroupCollection Groups { get; }
        AsynchronousOperation Lookup(string _lookupString, object _contactsAndGroupsCallback, object _state);
        AsynchronousOperation RemoveContactFromAllGroups(Contact _contact, object _contactsAndGroupsCallback, object _state);
        AsynchronousOperation RemoveGroup(Group _group, object _contactsAndGroupsCallback, object _state);
        void ResumeSubscriptions();
        AsynchronousOperation Search(string _searchString, SearchProviders _providers, SearchFields _searchFields, SearchOptions _searchOptions, uint _maxResults, object _contactsAndGroupsCallback, object _state);
        void SuspendSubscriptions();
    }
    public interface IConversationManager { }
    public interface ILyncClient
    {
        LyncClientCapabilityTypes Capabilities { get; }
        ConferenceScheduler ConferenceScheduler { get; }
        ContactManager ContactManager { get; }
        ConversationManager ConversationManager { get; }
        ApplicationRegistration CreateApplicationRegistration(string _appGuid, string _appName);
        DelegatorClient[] DelegatorClients { get; }
        DeviceManager DeviceManager { get; }
        bool InSuppressedMode { get; }
        AsynchronousOperation Initialize(string _clientName, string _version, string _clientShortName, string _clientNameAbbreviation, string _clientLongName, SupportedFeatures _supportedFeatures, object _CommunicatorClientCallback, object _state);
        Self Self { get; }
        AsynchronousOperation Shutdown(object _CommunicatorClientCallback, object _state);
        AsynchronousOperation SignIn(string _userUri, string _domainAndUsername, string _password, object _CommunicatorClientCallback, object _state);
        SignInConfiguration SignInConfiguration { get; }
        AsynchronousOperation SignOut(object _CommunicatorClientCallback, object _state);
        ClientState State { get; }
        ClientType Type { get; }
        string Uri { get; }
        Utilities Utilities { get; }
        ContactManager PrivateContactManager { get; }
        RoomManager RoomManager { get; }
        ClientSettings Settings { get; }
    }
    public interface ISelf
    {
        bool CanSetPhone(ContactEndpointType _phoneType);
        Contact Contact { get; }
        Phone CreatePhone(ContactEndpointType _phoneType, string _phoneUri, bool _toBePublished);
        Phone GetPhone(ContactEndpointType _phoneType);
        CustomAvailabilityState[] GetPublishableCustomAvailabilityStates(int _localeId);
        object GetSettingInternal(SettingItemTypeInternal _settingItem);
        bool IsInResiliencyMode { get; }
        AccessPermission[] Permissions { get; }
        Phone[] Phones { get; }
        bool PhotoDisplayed { get; }
        AsynchronousOperation PublishContactInformation(PublishableContactInformationType[] _publishablePresenceItemTypes, object[] _publishablePresenceItemValues, object _selfCallback, object _state);
        AsynchronousOperation RemovePhone(ContactEndpointType _phoneType, object _selfCallback, object _state);
        AsynchronousOperation SetPhone(ContactEndpointType _phoneType, string _phoneUri, bool _toBePublished, object _selfCallback, object _state);
        AsynchronousOperation SetPhones(Phone[] _phones, object _selfCallback, object _state);
        ContactEndpoint TestCallEndpoint { get; }
        AlertLevel GetAlertLevelForNotification(string _senderIdentity, NotificationTypes _notificationTypes, NotificationUrgencyType _notificationUrgency);
    }
    /// <summary>
    /// Has no ComImport or Guid attribute, and no interface here has either, where each interface
    /// of the interop assembly carries both and with them its COM interface ID.
    /// </summary>
    public interface IUCOfficeIntegration
    {
        string GetAuthenticationInfo(string _version);
        object GetInterface(string _version, OIInterface _interface);
        OIFeature GetSupportedFeatures(string _version);
    }
    /// <summary>
    /// Derives only from ILyncClient and has no CoClass attribute, where the interop assembly's
    /// class-named interface also derives from the class's event interface and names its class, so
    /// it can be created with new; Contact, ContactManager, Self and UCOfficeIntegration are made
    /// the same way here.
    /// </summary>
    public interface LyncClient : ILyncClient { }
    public interface Phone { }
    public interface PreviousConversationsManagerDictionary { }
    public interface RoomManager { }
    public interface SearchProviderStateChangedEventData { }
    public interface Self : ISelf { }
    public interface SignInConfiguration { }
    public interface UCOfficeIntegration : IUCOfficeIntegration { }
    public interface Utilities { }
    public interface VoiceMailsManager { }
    public interface _IClientSettingsEvents { }
    public interface _IContactEvents { }
    /// <summary>
    /// Declares no events, where the interop assembly's _Event interfaces declare one event for
    /// each matching handler delegate, such as OnContactInformationChanged for the delegates below.
    /// </summary>
    public interface _IContactEvents_Event { }
    public interface _IContactManagerEvents { }
    public interface _IContactManagerEvents_Event { }
    /// <summary>
    /// Declares only OnLookup, where the interop assembly's callback interface also has methods for
    /// the other operations that take a contacts-and-groups callback, such as Search.
    /// </summary>
    public interface _IContactsAndGroupsCallback
    {
        void OnLookup(ContactManager source, object lookupResult, AsynchronousOperation asyncOperation);
    }
    public interface _IConversationManagerEvents { }
    public interface _IConversationManagerEvents_Event { }
    public interface _IConversationWindowEvents { }
    public interface _ILyncClientEvents { }
    public interface _ILyncClientEvents_Event { }
    public interface _ISelfEvents { }
    public interface _IUCOfficeIntegrationEvents { }

    public delegate void _IClientSettingsEvents_OnSettingChangedEventHandler(object source, object eventData);
    /// <summary>
    /// Takes two objects, as every handler delegate here does, where the interop assembly's
    /// delegates take the typed event source and event data.
    /// </summary>
    public delegate void _IContactEvents_OnContactInformationChangedEventHandler(object source, object eventData);
    public delegate void _IContactEvents_OnSettingChangedEventHandler(object source, object eventData);
    public delegate void _IContactEvents_OnUriChangedEventHandler(object source, object eventData);
    public delegate void _IContactManagerEvents_OnGroupAddedEventHandler(object source, object eventData);
    public delegate void _IContactManagerEvents_OnGroupRemovedEventHandler(object source, object eventData);
    public delegate void _IContactManagerEvents_OnSearchProviderStateChangedEventHandler(object source, object eventData);
    public delegate void _IConversationManagerEvents_OnConversationAddedEventHandler(object source, object eventData);
    public delegate void _IConversationManagerEvents_OnConversationRemovedEventHandler(object source, object eventData);
    public delegate void _IConversationManagerEvents_OnSummarizerStatesChangedEventHandler(object source, object eventData);
    public delegate void _IConversationWindowEvents_OnNeedsAttentionEventHandler(object source, object eventData);
    public delegate void _IConversationWindowEvents_OnNeedsSizeChangeEventHandler(object source, object eventData);
    public delegate void _ILyncClientEvents_OnCapabilitiesChangedEventHandler(object source, object eventData);
    public delegate void _ILyncClientEvents_OnCredentialRequestedEventHandler(object source, object eventData);
    public delegate void _ILyncClientEvents_OnDelegatorClientAddedEventHandler(object source, object eventData);
    public delegate void _ILyncClientEvents_OnDelegatorClientRemovedEventHandler(object source, object eventData);
    public delegate void _ILyncClientEvents_OnNotificationReceivedEventHandler(object source, object eventData);
    public delegate void _ILyncClientEvents_OnSignInDelayedEventHandler(object source, object eventData);
    public delegate void _ILyncClientEvents_OnStateChangedEventHandler(object source, object eventData);
    public delegate void _ISelfEvents_OnPhonesChangedEventHandler(object source, object eventData);
    public delegate void _ISelfEvents_OnResiliencyModeChangedEventHandler(object source, object eventData);
    public delegate void _IUCOfficeIntegrationEvents_OnShuttingDownEventHandler(object source, object eventData);

    public enum AccessPermission { }
    public enum AlertModeTypes { AMT_AUDIO, AMT_AUDIO_AND_VIDEO, AMT_CHAT, AMT_CONFERENCE, AMT_UNKNOWN }
    public enum AlertPrivacyType { APT_NORMAL }
    public enum AutomationModalities { AM_AUDIO, AM_IM, AM_VIDEO }
    public enum AutomationModalitySettings { AMS_PHONE_NUMBER }
    public enum ClientSettingsType { ClientVersion }
    /// <summary>
    /// Enum members here count from zero in written order, and the interop assembly's enums such as
    /// this one have further members and the type library's own values, so a number passed between
    /// Office and the client need not match.
    /// </summary>
    public enum ClientState { GENERAL_STATE_SIGNED_IN, GENERAL_STATE_SIGNED_OUT, GENERAL_STATE_UNINITIALIZED }
    public enum ClientType { ECT_LYNC_CLIENT }
    public enum ContactAvailability { ContactAvailabilityBusy, ContactAvailabilityFree, ContactAvailabilityNone }
    public enum ContactCapabilities { }
    public enum ContactEndpointType { ContactEndpointTypeHome, ContactEndpointTypeMobile, ContactEndpointTypeOther, ContactEndpointTypeWork }
    public enum ContactInformationType { ContactInformationTypeAby, ContactInformationTypeAction, ContactInformationTypeActivityId, ContactInformationTypeActivityTimestamp, ContactInformationTypeAddressBookPhotoEtag, ContactInformationTypeAllContactEndpoints, ContactInformationTypeAutoReplyEnabled, ContactInformationTypeAvailability, ContactInformationTypeAvailabilityNumber, ContactInformationTypeBirthDay, ContactInformationTypeCapabilities, ContactInformationTypeCapabilitiesNumber, ContactInformationTypeCity, ContactInformationTypeCompany, ContactInformationTypeConfiguredImAddresses, ContactInformationTypeContactTypeNumber, ContactInformationTypeCountryRegionCode, ContactInformationTypeCustomActivityId, ContactInformationTypeCustomPresenceToken, ContactInformationTypeDefaultImAddress, ContactInformationTypeDisplayName, ContactInformationTypeEmailAddresses, ContactInformationTypeEnhancedByLine, ContactInformationTypeFax, ContactInformationTypeGridItemId, ContactInformationTypeHomeNumber, ContactInformationTypeImAddresses, ContactInformationTypeIsAutoReplyOnly, ContactInformationTypeIsFavorite, ContactInformationTypeMobileNumber, ContactInformationTypeNone, ContactInformationTypeNote, ContactInformationTypeOfficeLocation, ContactInformationTypeOfflineFeatures, ContactInformationTypeOrganization, ContactInformationTypeOutOfOfficeState, ContactInformationTypePhoto, ContactInformationTypePhotoEtag, ContactInformationTypePostalCode, ContactInformationTypePresenceStatus, ContactInformationTypeProtocolVersionSupported, ContactInformationTypeSortName, ContactInformationTypeSource, ContactInformationTypeState, ContactInformationTypeStreet, ContactInformationTypeSupportedLocalMediaTypes, ContactInformationTypeSupportedMediaTypes, ContactInformationTypeSupportedModalities, ContactInformationTypeSystemId, ContactInformationTypeTime, ContactInformationTypeWorkNumber, ContactInformationTypeWorkPhoneNumber }
    public enum ContactType { ContactTypeOffice }
    public enum DefaultNoteType { DefaultNote }
    public enum ContactSetting { ContactSettingIsPrimaryIMAddress }
    public enum ContactSubscriptionRefreshRate { ContactSubscriptionRefreshRateSuspended }
    public enum ConversationSummarizerStates : uint { }
    public enum GroupAction { }
    public enum GroupType { }
    public enum LyncClientCapabilityTypes { LCCT_BASE_CLIENT, LCCT_SIGNIN, LCCT_SIGNOUT }
    public enum ModalityTypes { ModalityTypeMessaging, ModalityTypeVoice }
    public enum NotificationTypes { }
    public enum NotificationUrgencyType { }
    public enum OIFeature { }
    public enum OIInterface { }
    public enum OrganizationStructureTypes { }
    public enum PublishableContactInformationType { }
    public enum SearchFields { SearchFieldAll }
    public enum SearchOptions { SearchOptionsAutomatic }
    public enum SearchProviderStatusType { SearchProviderStatusTypeAvailable, SearchProviderStatusTypeSearching }
    public enum SearchProviders { SearchProvidersAll }
    public enum SettingItemTypeInternal { }
    public enum SupportedFeatures { enableAll }
    public enum UnifiedCommunicationType { UnifiedCommunicationTypeOCS }
}
