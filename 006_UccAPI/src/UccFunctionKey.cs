/*
 * Copies a function key from the Java UCI type into a serializable object. An object is either
 * built from a FunctionKey and later refreshed in place by UpdateUccFunctionKey, or created
 * locally from a type and a name with empty fields. Each single phone, fax and e-mail field has a
 * private backing field, and the UpdateField helpers keep it in step with the matching
 * PhoneNumbers, FaxNumbers or EMailAddresses list by removing the old value and adding or retyping
 * the new one. User state is read only for busy lamp field keys, and GetPrimaryPhoneNumber and
 * GetPrimaryFaxNumber pick the first non-empty number in a fixed order.
 */
using de.cyteren.integration.uci.java.v30.types;
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;
using System.Runtime.Serialization;
using System.Drawing;
using Image = System.Drawing.Image;

namespace UccAPI
{
    /// <summary>
    /// Serialized under the contract name UccFunctionKey; only members marked DataMember are part
    /// of the contract, so Avatar and TimeStamp are left out.
    /// </summary>
    [DataContract(Name = "UccFunctionKey")]
    public class UccFunctionKey
    {
        /// <summary>
        /// Backing fields for the single-value properties; UpdateField takes them by ref so it can
        /// compare the old and new values and patch the matching list in one step.
        /// </summary>
        private string m_homePhone;
        private string m_internalPhone;
        private string m_mobilePhone;
        private string m_phone;
        private string m_phone2;
        private string m_fax;
        /// <summary>
        /// PhoneNumbers is shared by the home, internal, mobile and both other phone fields, while
        /// FaxNumbers is used by Fax only; both stay null after the parameterless constructor until
        /// an Update method creates them.
        /// </summary>
        private List<UccPhoneNumber> m_phoneNumbers;
        private List<UccPhoneNumber> m_faxNumbers;
        private List<string> m_eMailAddresses;
        private string m_email;


        private static NLog.Logger m_logger = LogManager.GetCurrentClassLogger();

        /* For data contract */
        public UccFunctionKey() { }

        /// <summary>
        /// Builds the key from a Java FunctionKey; every backing field starts null, so each
        /// non-empty incoming value counts as a change and is added to its list by the Update
        /// calls.
        /// </summary>
        internal UccFunctionKey(FunctionKey funcKey)
        {
            this.Id = funcKey.getId();
            // TimeStamp holds the local time of the last build or refresh.
            this.TimeStamp = System.DateTime.Now;
            this.ImageHash = funcKey.getImageHash();

            this.Name = funcKey.getName();
            this.Position = funcKey.getPosition();

            this.State = UccUtils.ConvertFunctionKeyState(funcKey.getState());
            this.KeyType = UccUtils.ConvertFunctionKeyType(funcKey.getType());

            UpdateEMailAddresses(funcKey);
            UpdatePhoneNumbers(funcKey);
            UpdateFaxNumbers(funcKey);

            this.JabberId = funcKey.getChatId();

            /* If this phone is the same as the internal phone, remove it. Can be present
             * when function key is conference user or conference room. */
            if (Phone == InternalPhone) Phone = string.Empty;

            // The Phone clear above only empties the field through its setter, so the PhoneNumbers
            // entry for that number stays, typed PhoneNumberOther because the phone fields are
            // processed after the internal one. Only busy lamp field keys read user state from the
            // Java key; every other type gets a fresh default UccUserState.
            if (KeyType == UccFunctionKeyType.TypeBusyLampField)
            {
                this.UserState = new UccUserState(funcKey.getUserState());

                // Trace output depends on the static presence-logging flag on UccFunctionKeys.
                if (UccFunctionKeys.m_logPresence)
                {
                    m_logger.Trace(string.Format("Key {0}, name: {1}, type: {2}, state: {3}", Id, Name, KeyType, State));
                    m_logger.Trace(string.Format("TelState: {0}, XMPP ({1}): {2}, msg:\"{3}\", DND: {4}, Redirect always: {5}",
                        UserState.TelephonyState, JabberId, UserState.ChatPresence, UserState.ChatPresenceMessage,
                        UserState.DoNotDisturb, UserState.RedirectAlways));
                }
            }
            else
            {
                this.UserState = new UccUserState();

                if (UccFunctionKeys.m_logPresence)
                    m_logger.Trace(string.Format("Key {0}, name: {1}, type: {2}, state: {3}", Id, Name, KeyType, State));
            }
        }

        /// <summary>
        /// Creates a key with no Java counterpart: a random GUID as Id, an inactive state, the
        /// largest int as Position, and every string and list set empty rather than null, so the
        /// Update helpers always have a list to work on.
        /// </summary>
        public UccFunctionKey(UccFunctionKeyType keyType, string name)
        {
            Id = Guid.NewGuid().ToString();
            TimeStamp = System.DateTime.Now;
            ImageHash = string.Empty;

            Name = name;
            Position = int.MaxValue;

            State = UccFunctionKeyState.FunctionKeyStateInactive;
            KeyType = keyType;

            UserState = new UccUserState();
            Email = string.Empty;
            HomePhone = string.Empty;
            InternalPhone = string.Empty;
            JabberId = string.Empty;
            MobilePhone = string.Empty;
            Phone = string.Empty;
            Phone2 = string.Empty;
            Fax = string.Empty;

            PhoneNumbers = new List<UccPhoneNumber>();
            FaxNumbers = new List<UccPhoneNumber>();
            EMailAddresses = new List<string>();
        }

        /// <summary>
        /// Refreshes a key from a newer Java snapshot. Id, Position and KeyType keep their values
        /// from construction, so the busy lamp field test below uses the original type. The lists
        /// are patched by difference rather than rebuilt.
        /// </summary>
        internal void UpdateUccFunctionKey(FunctionKey funcKey)
        {
            this.TimeStamp = System.DateTime.Now;
            this.ImageHash = funcKey.getImageHash();
            this.Name = funcKey.getName();
            this.State = UccUtils.ConvertFunctionKeyState(funcKey.getState());

            UpdateEMailAddresses(funcKey);
            UpdatePhoneNumbers(funcKey);
            UpdateFaxNumbers(funcKey);

            this.JabberId = funcKey.getChatId();

            /* If this phone is the same as the internal phone, remove it. Can be present
             * when function key is conference user or conference room. */
            if (Phone == InternalPhone) Phone = string.Empty;

            // Because Phone may have been emptied after the last update, its backing field can be
            // empty while the incoming number is not; UpdateField then treats it as a change and
            // retypes the existing entry again. UserState is replaced on every refresh, not
            // modified.
            if (KeyType == UccFunctionKeyType.TypeBusyLampField)
            {
                this.UserState = new UccUserState(funcKey.getUserState());

                if (UccFunctionKeys.m_logPresence)
                {
                    m_logger.Trace(string.Format("Key {0}, name: {1}, type: {2}, state: {3}", Id, Name, KeyType, State));
                    m_logger.Trace(string.Format("TelState: {0}, XMPP ({1}): {2}, msg:\"{3}\", DND: {4}, Redirect always: {5}",
                        UserState.TelephonyState, JabberId, UserState.ChatPresence, UserState.ChatPresenceMessage,
                        UserState.DoNotDisturb, UserState.RedirectAlways));
                }
            }
            else
            {
                this.UserState = new UccUserState();

                if (UccFunctionKeys.m_logPresence)
                    m_logger.Trace(string.Format("Key {0}, name: {1}, type: {2}, state: {3}", Id, Name, KeyType, State));
            }
        }

        /* Handle phone number update */
        private void UpdatePhoneNumbers(FunctionKey functionKey)
        {
            // Guards against a null list left by the parameterless constructor or set through the
            // property.
            if (PhoneNumbers == null)
                PhoneNumbers = new List<UccPhoneNumber>();

            // Order matters when two fields share a number, because the last field processed sets
            // the entry's type. For example, equal internal and mobile numbers end up as one
            // PhoneNumberMobile entry.
            UpdateField(ref m_homePhone, functionKey.getHomePhoneNumber(), ref m_phoneNumbers, UccPhoneNumberType.PhoneNumberHome);
            UpdateField(ref m_internalPhone, functionKey.getInternalPhoneNumber(), ref m_phoneNumbers, UccPhoneNumberType.PhoneNumberInternal);
            UpdateField(ref m_mobilePhone, functionKey.getMobilePhoneNumber(), ref m_phoneNumbers, UccPhoneNumberType.PhoneNumberMobile);
            UpdateField(ref m_phone, functionKey.getPhoneNumber(), ref m_phoneNumbers, UccPhoneNumberType.PhoneNumberOther);
            // Phone and Phone2 both map to PhoneNumberOther.
            UpdateField(ref m_phone2, functionKey.getPhoneNumber2(), ref m_phoneNumbers, UccPhoneNumberType.PhoneNumberOther);
        }

        private void UpdateFaxNumbers(FunctionKey functionKey)
        {
            if (FaxNumbers == null)
                FaxNumbers = new List<UccPhoneNumber>();

            UpdateField(ref m_fax, functionKey.getFax(), ref m_faxNumbers, UccPhoneNumberType.PhoneNumberFax);
        }

        /// <summary>
        /// Moves one field from its old value to its new one and mirrors that in the list. Example:
        /// with a backing value of "100" and a new value of "200", the entry "100" is removed, the
        /// field becomes "200" and an entry for "200" with this type is added. With a new value of
        /// "" the old entry is only removed, and an equal value changes nothing. Going from null to
        /// "" stores "" and returns, because string.Equals treats them as different.
        /// </summary>
        private void UpdateField(ref string backingMember, string newValue, ref List<UccPhoneNumber> list, UccPhoneNumberType phoneNumberType)
        {
            if (string.Equals(backingMember, newValue)) return;

            string oldValue = backingMember;
            UccPhoneNumber foundNumber = null;

            /* First check if we need to remove the old value */
            if (!string.IsNullOrEmpty(oldValue))
            {
                // Removes only the first entry carrying the old number, whatever its type.
                foundNumber = list.Find(num => string.Equals(num.Number, oldValue) == true);
                if (foundNumber != null) list.Remove(foundNumber);
            }

            backingMember = newValue;

            /* Check if this is about removal */
            if (string.IsNullOrEmpty(newValue)) return;

            /* Check if we already have this number in our list */
            foundNumber = list.Find(num => string.Equals(num.Number, newValue) == true);
            // A number already present through another field is kept once and relabelled to this
            // field's type rather than duplicated.
            if (foundNumber != null) foundNumber.NumberType = phoneNumberType; /* Update to latest type */
            else list.Add(new UccPhoneNumber() { Number = newValue, NumberType = phoneNumberType }); /* New number */

        }

        /* Handle e-mail address updates */
        private void UpdateEMailAddresses(FunctionKey functionKey)
        {
            // Same null guard as for the phone and fax lists.
            if (EMailAddresses == null)
                EMailAddresses = new List<string>();

            UpdateField(ref m_email, functionKey.getEmail(), ref m_eMailAddresses); 
        }

        /// <summary>
        /// Follows the same old-to-new rule as the phone overload but without types: the first
        /// match of the old address is removed, and the new one is added only if it is not already
        /// in the list, so this method never adds a duplicate.
        /// </summary>
        private void UpdateField(ref string backingMember, string newValue, ref List<string> list)
        {
            if (string.Equals(backingMember, newValue)) return;

            string oldValue = backingMember;

            /* First check if we need to remove the old value */
            if (!string.IsNullOrEmpty(oldValue))
                list.Remove(oldValue);

            backingMember = newValue;

            /* Check if this is about removal */
            if (string.IsNullOrEmpty(newValue)) return;

            /* Check if we already have this email in our list */
            if (list.Contains(newValue)) return;

            /* New email */
            list.Add(newValue);
        }

        /// <summary>
        /// Internal and not serialized; set by the constructors and by each refresh.
        /// </summary>
        internal DateTime TimeStamp { get; private set; }

        /// <summary>
        /// Picks a number in a fixed order: internal, phone, phone2, mobile, then home. Example: an
        /// empty internal number, Phone "200" and MobilePhone "300" give "200". When all are null
        /// or empty the result is string.Empty, never null.
        /// </summary>
        public string GetPrimaryPhoneNumber()
        {
            if (!string.IsNullOrEmpty(InternalPhone))
                return InternalPhone;

            if (!string.IsNullOrEmpty(Phone))
                return Phone;

            if (!string.IsNullOrEmpty(Phone2))
                return Phone2;

            if (!string.IsNullOrEmpty(MobilePhone))
                return MobilePhone;

            if (!string.IsNullOrEmpty(HomePhone))
                return HomePhone;

            return string.Empty;
        }

        /// <summary>
        /// Fax order is Fax, then OtherFax, then HomeFax; the latter two are not filled from the
        /// Java key in this class, only through their setters or deserialization.
        /// </summary>
        public string GetPrimaryFaxNumber()
        {
            if (!string.IsNullOrEmpty(Fax))
                return Fax;

            if (!string.IsNullOrEmpty(OtherFax))
                return OtherFax;

            if (!string.IsNullOrEmpty(HomeFax))
                return HomeFax;

            return string.Empty;
        }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string ImageHash { get; set; }

        [IgnoreDataMember]
        public Image Avatar { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Comes from the Java key, or is int.MaxValue for local keys; refreshes leave it
        /// unchanged.
        /// </summary>
        [DataMember]
        public int Position { get; set; }

        [DataMember]
        public UccFunctionKeyState State { get; set; }

        [DataMember]
        public UccFunctionKeyType KeyType { get; set; }

        [DataMember]
        public UccUserState UserState { get; set; }

        /* Below are properties that each function key contains - populated based on the key type */
        [DataMember]
        public string Email
        {
            // The properties write the backing fields directly and leave the lists alone; only
            // UpdateField keeps a list in step with its field.
            get { return m_email; }
            set { m_email = value; }
        }
        [DataMember]
        public string HomePhone
        {
            get { return m_homePhone; }
            set { m_homePhone = value; }
        }
        [DataMember]
        public string InternalPhone
        {
            get { return m_internalPhone; }
            set { m_internalPhone = value; }
        }
        /// <summary>
        /// Filled from the Java key's chat id and not mirrored into any list.
        /// </summary>
        [DataMember]
        public string JabberId { get; set; }
        [DataMember]
        public string MobilePhone
        {
            get { return m_mobilePhone; }
            set { m_mobilePhone = value; }
        }
        [DataMember]
        public string Phone
        {
            get { return m_phone; }
            set { m_phone = value; }
        }
        [DataMember]
        public string Phone2
        {
            get { return m_phone2; }
            set { m_phone2 = value; }
        }
        [DataMember]
        public string Fax
        {
            get { return m_fax; }
            set { m_fax = value; }
        }
        [DataMember]
        public string HomeFax { get; set; }
        [DataMember]
        public string OtherFax { get; set; }
        [DataMember]
        public List<UccPhoneNumber> PhoneNumbers
        {
            // The setter swaps the list object that UpdateField edits; a null set here is replaced
            // with a new list on the next update.
            get { return m_phoneNumbers; }
            set { m_phoneNumbers = value; }
        }

        [DataMember]
        public List<UccPhoneNumber> FaxNumbers
        {
            get { return m_faxNumbers; }
            set { m_faxNumbers = value; }
        }

        [DataMember]
        public List<string> EMailAddresses
        {
            get { return m_eMailAddresses; }
            set { m_eMailAddresses = value; }
        }
    }
}
