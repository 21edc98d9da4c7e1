using System;
using System.Linq;
using Microsoft.Office.Uc;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace UcClient
{
    /// <summary>
    /// COM-visible self object for Office. It wraps the user's own contact, which is resolved when
    /// the chat client first connects. Phone and publishing members are not supported and throw
    /// NotImplementedException.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComSourceInterfaces(typeof(_ISelfEvents))]
    public class UcLyncSelf : Self, ISelf
    {
        /// <summary>
        /// The contact object representing the local user.
        /// </summary>
        private UcOfficeContact m_selfContact = null;

        /// <summary>
        /// Represents the level of alert which has to be used by Lync
        /// </summary>
        private UcOfficeAlertLevel m_alertLevel = new UcOfficeAlertLevel();

        /// <summary>
        /// Initializes a new instance of the UcLyncSelf class
        /// </summary>
        public UcLyncSelf(UcOfficeContact selfContact)
        {
            // The contact is stored as given and never replaced. UcLyncClient refreshes its data
            // in place on a reconnect instead of constructing a new self object.
            m_selfContact = selfContact;
        }

        #region ISelf Members

        /// <summary>
        /// Checks whether this object can set the specified phone number.
        /// </summary>
        /// <param name="_phoneType">The type of phone number to check</param>
        /// <returns>True if this object can set the specified phone number, false otherwise.</returns>
        public bool CanSetPhone(ContactEndpointType _phoneType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieves the own contact.
        /// </summary>
        public Contact Contact
        {
            // Returns the contact passed at construction. This may be null if the server lookup
            // returned no UcOfficeContact.
            get { return m_selfContact; }
        }

        /// <summary>
        /// Creates a phone of the specified type.
        /// </summary>
        /// <param name="_phoneType">Type of the _phone.</param>
        /// <param name="_phoneUri">The phone URI.</param>
        /// <param name="_toBePublished">if set to <c>true</c> to be published.</param>
        /// <returns>A Phone object.</returns>
        public Phone CreatePhone(ContactEndpointType _phoneType, string _phoneUri, bool _toBePublished = true)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieves the phone of the specified type.
        /// </summary>
        /// <param name="_phoneType">The type of phone number to retrieve.</param>
        /// <returns>A Phone object.</returns>
        public Phone GetPhone(ContactEndpointType _phoneType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Gets the publishable custom availability states.
        /// </summary>
        /// <param name="_localeId">The locale id.</param>
        /// <returns></returns>
        public CustomAvailabilityState[] GetPublishableCustomAvailabilityStates(int _localeId = 0)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns a setting value
        /// </summary>
        /// <param name="_settingItem"></param>
        /// <returns></returns>
        public object GetSettingInternal(SettingItemTypeInternal _settingItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Indicates whether the user is in resiliency mode.
        /// </summary>
        public bool IsInResiliencyMode
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Retrieves the permissions of the current user.
        /// </summary>
        public AccessPermission[] Permissions
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Retrieves an array of phone information objects that correspond to the user's phone numbers.
        /// </summary>
        public Phone[] Phones
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Indicates whether the current user has a photo.
        /// </summary>
        public bool PhotoDisplayed
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Publishes the specified contact information
        /// </summary>
        /// <param name="_publishablePresenceItemTypes"></param>
        /// <param name="_publishablePresenceItemValues"></param>
        /// <param name="_selfCallback"></param>
        /// <param name="_state"></param>
        /// <returns></returns>
        public AsynchronousOperation PublishContactInformation(PublishableContactInformationType[] _publishablePresenceItemTypes, object[] _publishablePresenceItemValues, [MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _selfCallback, object _state)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Performs an asynchronous operation that stops using the specified phone number.
        /// </summary>
        /// <param name="_state">Internal state information to be passed into the callback procedure.</param>
        /// <param name="_phoneType">Type of phone</param>
        /// <param name="_selfCallback">A pointer to an ISelfCallback or ISelfCallback2 interface from within a callback procedure.</param>
        /// <returns>An AsynchronousOperation object that represents a running asynchronous operation.</returns>
        public AsynchronousOperation RemovePhone(ContactEndpointType _phoneType, [MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _selfCallback, object _state)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Performs an asynchronous operation to set a primary business phone contact endpoint.
        /// </summary>
        /// <param name="_phoneType">The URI for the primary business phone.</param>
        /// <param name="_phoneUri">The URI for the primary business phone.</param>
        /// <param name="_toBePublished">Specifies whether the phone is to be published.</param>
        /// <param name="_selfCallback">A pointer to an ISelfCallback or ISelfCallback2 interface from within a callback procedure.</param>
        /// <param name="_state">Internal state information to be passed into the callback procedure.</param>
        /// <returns>An AsynchronousOperation object that represents a running asynchronous operation.</returns>
        public AsynchronousOperation SetPhone(ContactEndpointType _phoneType, string _phoneUri, bool _toBePublished = true, [MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _selfCallback = null, object _state = null)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Performs an asynchronous operation that sets the specified array of phone contact endpoints.
        /// </summary>
        /// <param name="_phones">An array of phone contact endpoint objects.</param>
        /// <param name="_selfCallback">A pointer to an ISelfCallback or ISelfCallback2 interface from within a callback procedure.</param>
        /// <param name="_state">Internal state information to be passed into the callback procedure</param>
        /// <returns>An AsynchronousOperation object that represents a running asynchronous operation.</returns>
        public AsynchronousOperation SetPhones(Phone[] _phones, [MarshalAs(UnmanagedType.IUnknown), IUnknownConstant] object _selfCallback, object _state)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Retrieves an array of device endpoints that are designated as test call endpoints.
        /// </summary>
        public ContactEndpoint TestCallEndpoint
        {
            get { throw new NotImplementedException(); }
        }

        #region _ISelfEvents_Event Members

        /// <summary>
        /// Called when the phone objects on this self object are changed.
        /// </summary>
        public event _ISelfEvents_OnPhonesChangedEventHandler OnPhonesChanged;

        /// <summary>
        /// Called when the resiliency mode of this self object is changed.
        /// </summary>
        public event _ISelfEvents_OnResiliencyModeChangedEventHandler OnResiliencyModeChanged;

        #endregion

        #endregion

        #region ISelf2 Members

        /// <summary>
        /// Gets the alert level for the notification.
        /// </summary>
        /// <param name="_senderIdentity">The sender urn.</param>
        /// <param name="_notificationTypes">The notification types.</param>
        /// <param name="_notificationUrgency">The notification urgency.</param>
        /// <returns>An AlertLevel object.</returns>
        public AlertLevel GetAlertLevelForNotification(string _senderIdentity, NotificationTypes _notificationTypes, NotificationUrgencyType _notificationUrgency)
        {
            // The same alert level object is returned for every sender, notification type and
            // urgency. The arguments are ignored.
            return m_alertLevel;
        }

        #endregion
    }

    /// <summary>
    /// Fixed alert level returned for all notifications. It covers audio, chat, audio and video,
    /// conference and unknown modes, with normal privacy, and is always enabled.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class UcOfficeAlertLevel : AlertLevel, IAlertLevel
    {
        /// <summary>
        /// Returns the list of modes for which this level is intended.
        /// </summary>
        public AlertModeTypes AlertModes
        {
            // AMT_UNKNOWN is included so that notifications of an unclassified mode still match
            // this level.
            get { return AlertModeTypes.AMT_AUDIO | AlertModeTypes.AMT_CHAT | AlertModeTypes.AMT_AUDIO_AND_VIDEO | AlertModeTypes.AMT_CONFERENCE | AlertModeTypes.AMT_UNKNOWN; }
        }

        /// <summary>
        /// Returns the privacy level at which transition to this level will occur.
        /// </summary>
        public AlertPrivacyType LevelOfPrivacy
        {
            get { return AlertPrivacyType.APT_NORMAL; }
        }

        /// <summary>
        /// Checks whether a particular level has notification enabled or not.
        /// </summary>
        public bool NotificationEnabled
        {
            // Never reports notifications as disabled. There is no per-user setting behind this
            // value.
            get { return true; }
        }
    }
}
