/*
 * Adapts a UccFunctionKey record to the COM contact interfaces, so that callers can read a
 * person's presence, phone numbers, photo and IM address as an Office UC contact. UcOfficeContact
 * copies fields from the key in UpdateWithNewSearchResult, both at construction and on later
 * searches. OnUccEvent swaps in a newer key. Both paths end in SignalNewState, which raises
 * OnContactInformationChanged with a fixed list of changed types. Callers then read values one at
 * a time through GetContactInformation, or in bulk through BatchGetContactInformation, which
 * gathers them into UcOfficeContactInformationDictionary. Phone numbers are exposed as
 * UcOfficeContactEndpoint objects and the avatar as a UcOfficeBitmap stream; a subscription count
 * and the time of the last unsubscription are kept for outside callers.
 */
using Microsoft.Office.Uc;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using UccAPI;

namespace UcClient
{
    /// <summary>
    /// COM-visible contact with no generated class interface: COM callers reach it through IContact
    /// and receive its events through the _IContactEvents source interface, which the events
    /// declared further down supply.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), ComSourceInterfaces(typeof(Microsoft.Office.Uc._IContactEvents))]
    public class UcOfficeContact : Microsoft.Office.Uc.Contact, Microsoft.Office.Uc.IContact, _IContactEvents_Event
    {
        /// <summary>
        /// Emptied and rebuilt on every UpdateWithNewSearchResult; GetContactInformation hands out
        /// an array copy of it for AllContactEndpoints.
        /// </summary>
        private List<UcOfficeContactEndpoint> m_contactEndpoints = new List<UcOfficeContactEndpoint>();
        private string m_availabilityToken = Guid.NewGuid().ToString();
        /// <summary>
        /// Set only when the jabber id is non-empty, so it stays null until then, and a later
        /// update with an empty jabber id leaves the previous value in place.
        /// </summary>
        private string m_sipUri;
        /// <summary>
        /// The same instance is returned by Settings on every call.
        /// </summary>
        private UcOfficeContactSettingDictionary m_contactSettingDictionary = new UcOfficeContactSettingDictionary();
        /// <summary>
        /// Replaced wholesale by each search update and by OnUccEvent; most getters check it for
        /// null and answer with null, None or an empty string.
        /// </summary>
        private UccFunctionKey m_functionKey;
        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The search request id that supplied the current field values, exposed through
        /// SearchRequestId.
        /// </summary>
        private string m_searchRequestId = string.Empty;
        /// <summary>
        /// Changed only through Interlocked; IsSubscribed is true while it is above zero.
        /// </summary>
        private int m_subscriptionCounter = 0;
        /// <summary>
        /// Written by every search update and by every successful RemoveSubscription call.
        /// </summary>
        private DateTime m_lastUnSubscriptionTimestamp;

        /// <summary>
        /// Fills all state through the same method a later search update uses, so a new contact and
        /// a refreshed one end up with the same set of fields.
        /// </summary>
        public UcOfficeContact(UccFunctionKey functionKey, string searchId)
        {
            UpdateWithNewSearchResult(functionKey, searchId);
        }

        /// <summary>
        /// Atomic increment; each call is meant to be balanced by one RemoveSubscription.
        /// </summary>
        internal void AddSubscription()
        {
            Interlocked.Increment(ref m_subscriptionCounter);
        }

        /// <summary>
        /// Copies email, jabber id and phone numbers from the key, then notifies listeners.
        /// Endpoints are added in this order: InternalPhone (Work), MobilePhone (Mobile), Phone
        /// (Work), Phone2 (Other), HomePhone (Home), skipping null or empty fields. For example,
        /// InternalPhone "100" and MobilePhone "200" give two endpoints: Work "100", then Mobile
        /// "200".
        /// </summary>
        internal void UpdateWithNewSearchResult(UccFunctionKey functionKey, string searchId)
        {
            m_eMail = functionKey.Email;
            
            m_jabberId = functionKey.JabberId;
            if (!string.IsNullOrEmpty(m_jabberId))
            {
                // For a jabber id "x" this gives "sip:x", which the Uri property returns.
                m_sipUri = "sip:" + m_jabberId;
            }
           
            m_functionKey = functionKey;
            m_searchRequestId = searchId;

            // A new list with exactly one entry, the jabber id, is added even when that id is null
            // or empty; the IM address cases return it as an array.
            m_instantMessagingAddresses = new List<string>();
            m_instantMessagingAddresses.Add(m_jabberId);

            // UnsubscriptionTimestamp therefore reads as the time of this update until the next
            // unsubscription.
            m_lastUnSubscriptionTimestamp = DateTime.Now;


            // Cleared first so that numbers from an older search result don't remain next to the
            // new ones.
            m_contactEndpoints.Clear();

            if (!string.IsNullOrEmpty(m_functionKey.InternalPhone))
            {
                m_contactEndpoints.Add(new UcOfficeContactEndpoint(m_functionKey.InternalPhone, ContactEndpointType.ContactEndpointTypeWork));
            }

            if (!string.IsNullOrEmpty(m_functionKey.MobilePhone))
            {
                m_contactEndpoints.Add(new UcOfficeContactEndpoint(m_functionKey.MobilePhone, ContactEndpointType.ContactEndpointTypeMobile));
            }

            if (!string.IsNullOrEmpty(m_functionKey.Phone))
            {
                m_contactEndpoints.Add(new UcOfficeContactEndpoint(m_functionKey.Phone, ContactEndpointType.ContactEndpointTypeWork));
            }

            if (!string.IsNullOrEmpty(m_functionKey.Phone2))
            {
                m_contactEndpoints.Add(new UcOfficeContactEndpoint(m_functionKey.Phone2, ContactEndpointType.ContactEndpointTypeOther));
            }

            if (!string.IsNullOrEmpty(m_functionKey.HomePhone))
            {
                m_contactEndpoints.Add(new UcOfficeContactEndpoint(m_functionKey.HomePhone, ContactEndpointType.ContactEndpointTypeHome));
            }

            
            // Raised last, after every field is written, so handlers that read values back see the
            // new data.
            SignalNewState();
        }

        /// <summary>
        /// The early return leaves the count at zero when the method is called more times than
        /// AddSubscription.
        /// </summary>
        internal void RemoveSubscription()
        {
            if (!IsSubscribed)
            {
                return;
            }

            var cnt = Interlocked.Decrement(ref m_subscriptionCounter);
            // The timestamp moves on every decrement, not only when the count reaches zero.
            m_lastUnSubscriptionTimestamp = DateTime.Now;
            if (cnt == 0)
            {
                // Logged only when the last subscription is released.
                m_logger.Trace("Unsubscribed: " + m_functionKey?.Name);
            }
        }

        /// <summary>
        /// Null when no function key is held.
        /// </summary>
        internal string FunctionKeyName
        {
            get { return m_functionKey?.Name; }
        }

        internal bool IsSubscribed
        {
            get
            {
                return m_subscriptionCounter > 0;
            }
        }

        internal DateTime UnsubscriptionTimestamp
        {
            get
            {
                return m_lastUnSubscriptionTimestamp;
            }
        }

        internal string SearchRequestId
        {
            get
            {
                return m_searchRequestId;
            }
        }

        #region IContact Members

        /// <summary>
        /// Looks up each requested type through GetContactInformation. A type whose lookup throws,
        /// such as one reaching the NotImplementedException at the end, is left out, and the rest
        /// of the batch still fills. A type that returns null is still added with a null value.
        /// Repeated types keep their first value. Example: [DisplayName, Fax, DisplayName] gives
        /// two entries, the name and Fax with null.
        /// </summary>
        public ContactInformationDictionary BatchGetContactInformation(ContactInformationType[] _contactInformationTypes)
        {
            UcOfficeContactInformationDictionary dic = new UcOfficeContactInformationDictionary();
            foreach (var key in _contactInformationTypes)
            {
                object value = null;
                try
                {
                    value = GetContactInformation(key);
                    dic.AddValue(key, value);
                }
                catch (Exception)
                {
                }
            }
            return dic;
        }

        public bool CanChangeSetting(ContactSetting _contactSetting)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Reports that the contact cannot be moved, whatever groups are passed.
        /// </summary>
        public bool CanMoveToGroup(Group _targetGroup, Group _sourceGroup)
        {
            return false;
        }

        /// <summary>
        /// Voice is always allowed, and messaging follows the static flag on
        /// UcOfficeContactManager. Any other value, including a combination of these two, returns
        /// false.
        /// </summary>
        public bool CanStart(ModalityTypes _modalityTypes)
        {
            switch (_modalityTypes)
            {
                case ModalityTypes.ModalityTypeMessaging:
                    return UcOfficeContactManager.m_isInstanstMessagingEnabled;
                case ModalityTypes.ModalityTypeVoice:
                    return true;
                default:
                    return false;
            }
        }

        public AsynchronousOperation ChangeSetting(ContactSetting _contactSettingType, object _contactSettingValue, [Optional, MarshalAs(UnmanagedType.IUnknown), System.Runtime.CompilerServices.IUnknownConstant] object _contactCallback, [Optional] object _state)
        {
            throw new NotImplementedException();
        }

        public Microsoft.Office.Uc.ContactManager ContactManager
        {
            get
            {
                throw new NotImplementedException();
            }
        }

        public ContactEndpoint CreateContactEndpoint(string _telephoneUri)
        {
            throw new NotImplementedException();
        }

        public GroupCollection CustomGroups
        {
            // No custom groups are reported.
            get { 
                return null; 
            }
        }

        /// <summary>
        /// Maps chat presence to a token string: Available becomes "Free", Away and ExtendedAway
        /// both become "Away", and DoNotDisturb becomes "DoNotDisturb". Unavailable and any state
        /// not listed become "Offline".
        /// </summary>
        private string GetPresencTypeToken(UccFunctionKey functionKey)
        {
            switch (functionKey.UserState.ChatPresence)
            {
                case UccXmppPresenceState.Available:
                    return "Free";
                    return "Free";

                case UccXmppPresenceState.Away:
                    return "Away";
                case UccXmppPresenceState.ExtendedAway:
                    return "Away";

                case UccXmppPresenceState.DoNotDisturb:
                    return "DoNotDisturb";

                case UccXmppPresenceState.Unavailable:                    
                default:
                    return "Offline";
            }
        }

        /// <summary>
        /// The DoNotDisturb flag is checked before the telephony state, so a contact in
        /// do-not-disturb gets the first cast value even while its phone rings. Otherwise, Ringing
        /// maps to Busy, Active and QueuePause map to Free, and every other state gets the second
        /// cast value.
        /// </summary>
        private ContactAvailability GetContactAvailability(UccFunctionKey functionKey)
        { 
            if (functionKey.UserState.DoNotDisturb)
            {
                return (ContactAvailability)9500;

            }

            switch (functionKey.UserState.TelephonyState)
            {
                case UccTelephonyUserState.Ringing:
                    return ContactAvailability.ContactAvailabilityBusy;

                case UccTelephonyUserState.Active:
                case UccTelephonyUserState.QueuePause:
                    return ContactAvailability.ContactAvailabilityFree;
                default:
                    return (ContactAvailability)18500;
            }
        }

        /// <summary>
        /// Answers one information type from the current function key and the fields copied from
        /// it. Types that depend on the key return null or None while it is null. Types not listed
        /// in the switch fall through to the exception at the end, which BatchGetContactInformation
        /// catches for each type.
        /// </summary>
        public object GetContactInformation(ContactInformationType _contactInformationType)
        {
            switch (_contactInformationType)
            {
                case ContactInformationType.ContactInformationTypeAvailability:
                    {
                        if (m_functionKey == null)
                        {
                            return ContactAvailability.ContactAvailabilityNone;
                        }
                        // Recomputed from the current key on every request; nothing is cached
                        // between calls.
                        ContactAvailability availability = GetContactAvailability(m_functionKey);
                        m_logger.Trace(string.Format("Availability: {0} -> {1}", m_functionKey.Name, availability));
                        return availability;
                    }
                case ContactInformationType.ContactInformationTypeCustomPresenceToken:
                    {
                        if (m_functionKey == null)
                        {
                            return null;
                        }

                        string extendedToken = GetPresencTypeToken(m_functionKey);
                        m_logger.Trace("Presence: " + m_functionKey.Name + " -> " + extendedToken);
                        return extendedToken;
                    }
                // Answered with the same presence token string as CustomPresenceToken, not with
                // the IM address list.
                case ContactInformationType.ContactInformationTypeDefaultImAddress:
                    if (m_functionKey == null)
                    {
                        return null;
                    }

                    return GetPresencTypeToken(m_functionKey);

                        

                case ContactInformationType.ContactInformationTypeDisplayName:
                    if (m_functionKey == null)
                    {
                        return null;
                    }

                    m_logger.Trace(m_functionKey.Name + " -> Display name");                    
                    return m_functionKey.Name;
                // Both types return the stored email, which is null if the key had none.
                case ContactInformationType.ContactInformationTypeEmailAddresses:
                case ContactInformationType.ContactInformationTypeEnhancedByLine:
                    return m_eMail;
                // A new bitmap stream is built for each request. If building it throws, the answer
                // is null, the same as when there is no avatar.
                case ContactInformationType.ContactInformationTypePhoto:
                    {
                        if (m_functionKey == null)
                        {
                            return null;
                        }

                        if (m_functionKey.Avatar == null)
                        {
                            return null;
                        }

                        try
                        {
                            var result = new UcOfficeBitmap(m_functionKey.Avatar);
                            m_logger.Trace(m_functionKey.Name + " -> Avatar");
                            return result;
                        }
                        catch (Exception)
                        {
                        }
                        return null;
                    }
                case ContactInformationType.ContactInformationTypeNote:
                    return DefaultNoteType.DefaultNote;
                case ContactInformationType.ContactInformationTypeAllContactEndpoints:
                    // A fresh array, so callers can't change the internal list, though the
                    // endpoint objects inside are shared.
                    return m_contactEndpoints.ToArray();
                // The number is returned as stored: only null is turned into null, so an empty
                // string passes through, unlike PrimaryPhoneNumber, which skips empty values.
                case ContactInformationType.ContactInformationTypeHomeNumber:
                    {
                        if (m_functionKey == null)
                        {
                            return null;
                        }
                        if (m_functionKey.HomePhone == null)
                        {
                            return null;
                        }
                        return m_functionKey.HomePhone;
                    }
                case ContactInformationType.ContactInformationTypeMobileNumber:
                    {
                        if (m_functionKey == null)
                        {
                            return null;
                        }
                        if (m_functionKey.MobilePhone == null)
                        {
                            return null;
                        }

                        return m_functionKey.MobilePhone;
                    }

                // WorkNumber answers with Phone, while WorkPhoneNumber below answers with
                // InternalPhone.
                case ContactInformationType.ContactInformationTypeWorkNumber:
                    {
                        if (m_functionKey == null)
                        {
                            return null;
                        }

                        if (m_functionKey.Phone == null)
                        {
                            return null;
                        }
                        return m_functionKey.Phone;
                    }
                // Returns the free-text presence message from the user state, or null if there is
                // none.
                case ContactInformationType.ContactInformationTypePresenceStatus:
                    {
                        if (m_functionKey == null)
                        {
                            return null;
                        }

                        if (m_functionKey.UserState.ChatPresenceMessage == null)
                        {
                            return null;
                        }
                         
                        return m_functionKey.UserState.ChatPresenceMessage;
                    }
                case ContactInformationType.ContactInformationTypeWorkPhoneNumber:
                    {
                        if (m_functionKey == null)
                        {
                            return null;
                        }

                        if (m_functionKey.InternalPhone == null)
                        {
                            return null;
                        }

                        return m_functionKey.InternalPhone;
                    }

                // Each of these types is answered with null.
                case ContactInformationType.ContactInformationTypeAby:
                case ContactInformationType.ContactInformationTypeAction:
                case ContactInformationType.ContactInformationTypeActivityId:
                case ContactInformationType.ContactInformationTypeActivityTimestamp:
                case ContactInformationType.ContactInformationTypeAutoReplyEnabled:
                case ContactInformationType.ContactInformationTypeBirthDay:
                case ContactInformationType.ContactInformationTypeCapabilities:
                case ContactInformationType.ContactInformationTypeCity:
                case ContactInformationType.ContactInformationTypeCompany:
                case ContactInformationType.ContactInformationTypeCountryRegionCode:
                case ContactInformationType.ContactInformationTypeFax:
                case ContactInformationType.ContactInformationTypeGridItemId:
                case ContactInformationType.ContactInformationTypeIsAutoReplyOnly:
                case ContactInformationType.ContactInformationTypeIsFavorite:
                case ContactInformationType.ContactInformationTypeOfficeLocation:
                case ContactInformationType.ContactInformationTypeOrganization:
                case ContactInformationType.ContactInformationTypePostalCode:
                case ContactInformationType.ContactInformationTypeProtocolVersionSupported:
                case ContactInformationType.ContactInformationTypeSource:
                case ContactInformationType.ContactInformationTypeState:
                case ContactInformationType.ContactInformationTypeStreet:
                case ContactInformationType.ContactInformationTypeTime:
                case ContactInformationType.ContactInformationTypeSupportedMediaTypes:
                case ContactInformationType.ContactInformationTypeSupportedLocalMediaTypes:
                case ContactInformationType.ContactInformationTypeSystemId:
                case ContactInformationType.ContactInformationTypeCustomActivityId:
                    return null;
                // These types get fixed answers that don't depend on the key.
                case ContactInformationType.ContactInformationTypeAddressBookPhotoEtag:
                case ContactInformationType.ContactInformationTypeAvailabilityNumber:
                case ContactInformationType.ContactInformationTypeOutOfOfficeState:
                case ContactInformationType.ContactInformationTypePhotoEtag:
                    return 0;
                case ContactInformationType.ContactInformationTypeCapabilitiesNumber:
                case ContactInformationType.ContactInformationTypeOfflineFeatures:
                    return 6;
                // Both IM address types return the same array copy of the one-entry list.
                case ContactInformationType.ContactInformationTypeImAddresses:
                case ContactInformationType.ContactInformationTypeConfiguredImAddresses:
                    if (m_instantMessagingAddresses.Count == 0)
                    {
                        return null;
                    }
                    return m_instantMessagingAddresses.ToArray();
                case ContactInformationType.ContactInformationTypeSortName:
                    return null;
                case ContactInformationType.ContactInformationTypeContactTypeNumber:
                    return ContactType.ContactTypeOffice;
                case ContactInformationType.ContactInformationTypeSupportedModalities:
                    return (ContactCapabilities)31;
                default:
                    break;
            }

            // Reached for every type not handled above.
            throw new NotImplementedException();
        }

        public string Email
        {
            get { return m_eMail; }
        }

        public ContactInformationDictionary GetMultipleContactInformation(ContactInformationType[] _contactInformationTypes)
        {
            throw new NotImplementedException();
        }

        public AsynchronousOperation GetOrganizationInformation(OrganizationStructureTypes _orgInfoTypes, [Optional, MarshalAs(UnmanagedType.IUnknown), System.Runtime.CompilerServices.IUnknownConstant] object _contactCallback, [Optional] object _state)
        {
            throw new NotImplementedException();
        }

        public AsynchronousOperation MoveToGroup(Group _targetGroup, Group _sourceGroup, [Optional, MarshalAs(UnmanagedType.IUnknown), System.Runtime.CompilerServices.IUnknownConstant] object _contactCallback, [Optional] object _state)
        {
            throw new NotImplementedException();
        }

        public ContactSettingDictionary Settings
        {
            get { return m_contactSettingDictionary; }
        }

        public UnifiedCommunicationType UnifiedCommunicationType
        {
            get { return UnifiedCommunicationType.UnifiedCommunicationTypeOCS; }
        }

        public string Uri
        {
            get { return m_sipUri; }
        }

        #endregion

        #region IContactEvents Members

        /// <summary>
        /// Raised by SignalNewState after each search update and state event.
        /// </summary>
        public event _IContactEvents_OnContactInformationChangedEventHandler OnContactInformationChanged;

        public event _IContactEvents_OnSettingChangedEventHandler OnSettingChanged;

        public event _IContactEvents_OnUriChangedEventHandler OnUriChanged;

        /// <summary>
        /// One shared instance is passed with every notification. It always lists the same four
        /// types, whichever fields actually changed.
        /// </summary>
        MyContactInformationChangedEventData changedData = new MyContactInformationChangedEventData();

        public string JabberId { get { return m_jabberId; } }

        /// <summary>
        /// Declared here but filled by UpdateWithNewSearchResult, which the constructor calls.
        /// </summary>
        private List<string> m_instantMessagingAddresses = null;
        private string m_eMail = null;
        private string m_jabberId = null;

        /// <summary>
        /// Returns the first non-empty number, checked in the order InternalPhone, Phone, Phone2,
        /// MobilePhone, HomePhone. This differs from the endpoint order, which puts MobilePhone
        /// before Phone. Example: InternalPhone empty, Phone "200", MobilePhone "300" gives "200".
        /// With no key or no numbers, the result is an empty string.
        /// </summary>
        internal string PrimaryPhoneNumber
        {
            get
            {
                if(m_functionKey == null)
                {
                    return string.Empty;
                }

                if (! string.IsNullOrEmpty(m_functionKey.InternalPhone))
                {
                    return m_functionKey.InternalPhone;
                }
                if (!string.IsNullOrEmpty(m_functionKey.Phone))
                {
                    return m_functionKey.Phone;
                }
                if (!string.IsNullOrEmpty(m_functionKey.Phone2))
                {
                    return m_functionKey.Phone2;
                }

                if (!string.IsNullOrEmpty(m_functionKey.MobilePhone))
                {
                    return m_functionKey.MobilePhone;
                }
                if (!string.IsNullOrEmpty(m_functionKey.HomePhone))
                {
                    return m_functionKey.HomePhone;
                }

                return string.Empty;
            }
        }

        #endregion


        /// <summary>
        /// Ignored until a function key has been set. After that, the key is replaced by the
        /// event's key, but email, jabber id, SIP URI and endpoints stay as copied from the last
        /// search result.
        /// </summary>
        internal void OnUccEvent(UccFunctionKeyStateEvent uccFunctionKeyEvent)
        {
            if (m_functionKey == null)
            {
                return;
            }
            m_functionKey = uccFunctionKeyEvent.FunctionKey;
            SignalNewState();
        }

        /// <summary>
        /// The delegate is copied to a local so that a handler removed concurrently can't leave it
        /// null between the check and the call. Each handler is invoked separately, so one that
        /// throws doesn't stop the others from being notified.
        /// </summary>
        private void SignalNewState()
        {
            try
            {
                var ev = OnContactInformationChanged;
                if (ev == null)
                {
                    return;
                }
                Delegate[] delegateList = ev.GetInvocationList();
                foreach (_IContactEvents_OnContactInformationChangedEventHandler mdelegate in delegateList)
                {
                    try
                    {
                        mdelegate(this, changedData);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// A single phone number with its endpoint type; DisplayName and Uri both return the raw number
    /// unchanged.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class UcOfficeContactEndpoint : ContactEndpoint, IContactEndpoint
    {
        internal UcOfficeContactEndpoint(string phoneNumber, ContactEndpointType endpointType)
        {
            m_phoneNumber = phoneNumber;
            m_contactEndpointType = endpointType;
        }

        #region IContactEndpoint Members

        /// <summary>
        /// Uses the same rules and the same static messaging flag as UcOfficeContact.CanStart.
        /// </summary>
        public bool CanStart(ModalityTypes _modalityTypes)
        {

            switch (_modalityTypes)
            {
                case ModalityTypes.ModalityTypeMessaging:
                    return UcOfficeContactManager.m_isInstanstMessagingEnabled;
                case ModalityTypes.ModalityTypeVoice:
                    return true;
                default:
                    return false;
            }
        }

        public string DisplayName
        {
            get { return m_phoneNumber; }
        }

        public ContactEndpointType Type
        {
            get { return m_contactEndpointType; }
        }

        public string Uri
        {
            get { return m_phoneNumber; }
        }

        #endregion

        private string m_phoneNumber;
        private ContactEndpointType m_contactEndpointType;
    }

    /// <summary>
    /// Read-only COM stream over the avatar encoded as BMP bytes; only Read and Stat return data,
    /// and the other members throw.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class UcOfficeBitmap : System.Runtime.InteropServices.ComTypes.IStream
    {
        /// <summary>
        /// Filled once in the constructor, with cbSize equal to the byte count and all timestamps
        /// zero.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.STATSTG m_statstg;
        private byte[] m_byteArray;

        /// <summary>
        /// If Save or any later step throws, m_byteArray stays null and the stat block keeps its
        /// defaults, so Read then throws InvalidDataException.
        /// </summary>
        internal UcOfficeBitmap(System.Drawing.Image bmp)
        {
            try
            {
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);

                // Closing first is fine, because MemoryStream.ToArray still returns the contents
                // after the stream is closed.
                ms.Close();
                m_byteArray = ms.ToArray();

                m_statstg.atime.dwHighDateTime = 0;
                m_statstg.atime.dwLowDateTime = 0;
                m_statstg.cbSize = m_byteArray.Length;
                m_statstg.clsid = Guid.Empty;
                m_statstg.ctime.dwHighDateTime = 0;
                m_statstg.ctime.dwLowDateTime = 0;
                m_statstg.grfLocksSupported = 1;
                m_statstg.grfMode = 0;
                m_statstg.grfStateBits = 0;
                m_statstg.mtime.dwHighDateTime = 0;
                m_statstg.mtime.dwLowDateTime = 0;
                m_statstg.pwcsName = null;
                m_statstg.reserved = 0;
                m_statstg.type = 2;
            }
            catch (Exception)
            {
            }
        }

        #region IStream Members

        public void Clone(out System.Runtime.InteropServices.ComTypes.IStream ppstm)
        {
            throw new NotImplementedException();
        }

        public void Commit(int grfCommitFlags)
        {
            throw new NotImplementedException();
        }

        public void CopyTo(System.Runtime.InteropServices.ComTypes.IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
        {
            throw new NotImplementedException();
        }

        public void LockRegion(long libOffset, long cb, int dwLockType)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// No stream position is kept, so every call copies from offset 0. For a 1000-byte image, a
        /// request of 1000 returns all of it and writes 1000 to pcbRead. A request of 1200 throws.
        /// Two requests of 400 return the same first 400 bytes.
        /// </summary>
        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            if (m_byteArray == null)
            {
                throw new System.IO.InvalidDataException();
            }

            if (cb > pv.Length)
            {
                throw new IndexOutOfRangeException();
            }

            if (cb > m_byteArray.Length)
            {
                throw new IndexOutOfRangeException();
            }

            Buffer.BlockCopy(m_byteArray, 0, pv, 0, cb);
            // pcbRead must point to writable memory, since the count is written there directly.
            Marshal.WriteInt32(pcbRead, cb);
        }

        public void Revert()
        {
            throw new NotImplementedException();
        }

        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            throw new NotImplementedException();
        }

        public void SetSize(long libNewSize)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// grfStatFlag is ignored, and because STATSTG is a struct, the caller receives a copy of
        /// the stored block.
        /// </summary>
        public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
        {
            pstatstg = m_statstg;
        }

        public void UnlockRegion(long libOffset, long cb, int dwLockType)
        {
            throw new NotImplementedException();
        }

        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

    /// <summary>
    /// Event data that always reports availability, custom presence token, default IM address and
    /// presence status as changed.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class MyContactInformationChangedEventData : ContactInformationChangedEventData, IContactInformationChangedEventData
    {
        private List<ContactInformationType> m_changedInformationTypes;

        internal MyContactInformationChangedEventData()
        {
            m_changedInformationTypes = new List<ContactInformationType>();
            m_changedInformationTypes.Add(ContactInformationType.ContactInformationTypeAvailability);
            m_changedInformationTypes.Add(ContactInformationType.ContactInformationTypeCustomPresenceToken);
            m_changedInformationTypes.Add(ContactInformationType.ContactInformationTypeDefaultImAddress);
            m_changedInformationTypes.Add(ContactInformationType.ContactInformationTypePresenceStatus);
        }

        #region IContactInformationChangedEventData Members

        public ContactInformationType[] ChangedContactInformation
        {
            // A new array is built on every read.
            get { return m_changedInformationTypes.ToArray(); }
        }

        #endregion
    }

    /// <summary>
    /// Read-only information dictionary that keeps insertion order: the map answers lookups by key,
    /// and two parallel lists answer GetKeyAt and GetValueAt by index.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    class UcOfficeContactInformationDictionary : ContactInformationDictionary, IContactInformationDictionary
    {
        /// <summary>
        /// The first value for a key wins and later ones are dropped, which keeps the map and both
        /// lists the same length. Adding DisplayName twice leaves Count at 1 with the first value.
        /// </summary>
        internal void AddValue(ContactInformationType key, object val)
        {
            if (m_dictionary.ContainsKey(key))
            {
                return;
            }
            m_dictionary[key] = val;
            m_keys.Add(key);
            m_values.Add(val);
        }

        #region IContactInformationDictionary Members

        public bool ContainsKey(ContactInformationType _key)
        {
            return m_dictionary.ContainsKey(_key);
        }

        public int Count
        {
            get
            {
                return m_dictionary.Count;
            }
        }

        /// <summary>
        /// An index outside 0 to Count-1 returns ContactInformationTypeNone rather than throwing;
        /// GetValueAt returns null in the same cases.
        /// </summary>
        public ContactInformationType GetKeyAt(int _index)
        {
            if (_index < 0)
            {
                return ContactInformationType.ContactInformationTypeNone;
            }
            if (_index >= m_keys.Count)
            {
                return ContactInformationType.ContactInformationTypeNone;
            }

            return m_keys[_index];
        }

        public object GetValueAt(int _index)
        {
            if (_index < 0)
            {
                return null;
            }
            if (_index >= m_values.Count)
            {
                return null;
            }

            return m_values[_index];
        }

        public ContactInformationType[] Keys
        {
            get { return m_keys.ToArray(); }
        }

        public bool TryGetValue(ContactInformationType _key, out object _value)
        {
            return m_dictionary.TryGetValue(_key, out _value);
        }

        public object[] Values
        {
            get { return m_values.ToArray(); }
        }

        /// <summary>
        /// Returns null both for a missing key and for a key stored with a null value; ContainsKey
        /// or TryGetValue tells the two apart.
        /// </summary>
        public object this[ContactInformationType _key]
        {
            get
            {
                object result = null;
                m_dictionary.TryGetValue(_key, out result);
                return result;
            }
        }

        /// <summary>
        /// The map and the two lists are written only by AddValue, which adds to all three
        /// together.
        /// </summary>
        private Dictionary<ContactInformationType, object> m_dictionary = new Dictionary<ContactInformationType, object>();
        private List<ContactInformationType> m_keys = new List<ContactInformationType>();
        private List<object> m_values = new List<object>();
        #endregion
    }
}
