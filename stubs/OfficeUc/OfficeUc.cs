// Stand-in for the Microsoft.Office.Uc COM interop assembly (the Office IM-provider / presence API,
// "UCCollaborationLib"). The client implements these interfaces itself and registers them with COM;
// the stand-in declares the names the client uses, with the members it calls through them.
namespace Microsoft.Office.Uc
{
    public interface AlertLevel { }
    public interface ApplicationRegistration { }
    public interface AsynchronousOperation { }
    public interface ClientSettings { }
    public interface ClientStateChangedEventData { }
    public interface ConferenceScheduler { }
    public interface Contact
    {
        string Uri { get; }
    }
    public interface ContactEndpoint { }
    public interface ContactInformationChangedEventData { }
    public interface ContactInformationDictionary { }
    public interface ContactManager { }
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
    public interface IAutomation { }
    public interface IClientStateChangedEventData { }
    public interface IContact { }
    public interface IContactEndpoint { }
    public interface IContactInformationChangedEventData { }
    public interface IContactInformationDictionary { }
    public interface IContactManager { }
    public interface IConversationManager { }
    public interface ILyncClient { }
    public interface ISelf { }
    public interface IUCOfficeIntegration { }
    public interface LyncClient { }
    public interface Phone { }
    public interface PreviousConversationsManagerDictionary { }
    public interface RoomManager { }
    public interface SearchProviderStateChangedEventData { }
    public interface Self { }
    public interface SignInConfiguration { }
    public interface UCOfficeIntegration { }
    public interface Utilities { }
    public interface VoiceMailsManager { }
    public interface _IClientSettingsEvents { }
    public interface _IContactEvents { }
    public interface _IContactEvents_Event { }
    public interface _IContactManagerEvents { }
    public interface _IContactManagerEvents_Event { }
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
