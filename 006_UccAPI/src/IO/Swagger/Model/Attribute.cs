/*
 * Holds one field of a contact block as it is read from or written to JSON. The wire names come
 * from the DataMember attributes, and DisplayKey travels as a string through StringEnumConverter,
 * which uses each member's EnumMember value. Many DisplayKeyEnum members are aliases that reuse an
 * earlier member's number, so after reading they can no longer be told apart. Block keeps these
 * attributes in its Attributes list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model {
    /// <summary>
    /// Attribute
    /// </summary>
    [DataContract]
    public class Attribute
    {
        /// <summary>
        /// Defines DisplayKey. The client reads one field under several names (contact search, address book
        /// list and entry, conference participants): those names share the field's value.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum DisplayKeyEnum
        {
            /// <summary>
            /// Numbering starts at 1, so a DisplayKey that was never set holds 0, which matches no
            /// member.
            /// </summary>
            [EnumMember(Value = "SALUTATION")]
            SALUTATION = 1,
            [EnumMember(Value = "TITLE")]
            TITLE = 2,
            [EnumMember(Value = "NAME")]
            NAME = 3,
            [EnumMember(Value = "SURNAME")]
            SURNAME = 4,
            [EnumMember(Value = "COMPANY")]
            COMPANY = 5,
            [EnumMember(Value = "JOBTITLE")]
            JOBTITLE = 6,
            [EnumMember(Value = "EMAIL")]
            EMAIL = 7,
            [EnumMember(Value = "MESSENGER")]
            MESSENGER = 8,
            [EnumMember(Value = "BIRTHDAY")]
            BIRTHDAY = 9,
            [EnumMember(Value = "NOTE")]
            NOTE = 10,
            [EnumMember(Value = "FAXNUMBER")]
            FAXNUMBER = 11,
            [EnumMember(Value = "PHONENUMBER")]
            PHONENUMBER = 12,
            [EnumMember(Value = "OFFICEPHONENUMBER")]
            OFFICEPHONENUMBER = 13,
            [EnumMember(Value = "PRIVATEPHONENUMBER")]
            PRIVATEPHONENUMBER = 14,
            [EnumMember(Value = "MOBILEPHONENUMBER")]
            MOBILEPHONENUMBER = 15,
            /// <summary>
            /// From here on, a member set to another member's name is the same number. For example,
            /// FIRSTNAME is 3 like NAME, so DisplayKey == FIRSTNAME is true for a value read from
            /// "NAME".
            /// </summary>
            [EnumMember(Value = "FIRSTNAME")]
            FIRSTNAME = NAME,
            [EnumMember(Value = "LASTNAME")]
            LASTNAME = SURNAME,
            [EnumMember(Value = "FAMILYNAME")]
            FAMILYNAME = SURNAME,
            [EnumMember(Value = "COMPANYNAME")]
            COMPANYNAME = COMPANY,
            /// <summary>
            /// DEPARTMENTNAME through TELEPHONE10 have their own values, 20 to 23, and are not
            /// aliases.
            /// </summary>
            [EnumMember(Value = "DEPARTMENTNAME")]
            DEPARTMENTNAME = 20,
            [EnumMember(Value = "EXTERNALID")]
            EXTERNALID = 21,
            [EnumMember(Value = "TELEPHONE1")]
            TELEPHONE1 = 22,
            [EnumMember(Value = "TELEPHONE10")]
            TELEPHONE10 = 23,
            /// <summary>
            /// The mixed-case strings are different JSON strings but share numbers with the
            /// upper-case keys. "Email" and "EMAIL" both give 7, and "Phone_work" gives 13 like
            /// OFFICEPHONENUMBER.
            /// </summary>
            [EnumMember(Value = "Email")]
            Email = EMAIL,
            [EnumMember(Value = "Phone")]
            Phone = PHONENUMBER,
            [EnumMember(Value = "Phone_home")]
            Phone_home = PRIVATEPHONENUMBER,
            [EnumMember(Value = "Phone_mobile")]
            Phone_mobile = MOBILEPHONENUMBER,
            [EnumMember(Value = "Phone_work")]
            Phone_work = OFFICEPHONENUMBER,
            [EnumMember(Value = "PhoneNumberMobile")]
            PhoneNumberMobile = MOBILEPHONENUMBER,
            [EnumMember(Value = "PhoneNumberPrivate")]
            PhoneNumberPrivate = PRIVATEPHONENUMBER,
            [EnumMember(Value = "PhoneNumberWork")]
            PhoneNumberWork = OFFICEPHONENUMBER,
            [EnumMember(Value = "Title_first")]
            Title_first = NAME,
            [EnumMember(Value = "Title_last")]
            Title_last = SURNAME,
            /// <summary>
            /// Has its own value, 34, and shares it with no other member.
            /// </summary>
            [EnumMember(Value = "FreeCustomDisplayKey1")]
            FreeCustomDisplayKey1 = 34,
            [EnumMember(Value = "ADDRESSBOOK_FAX")]
            ADDRESSBOOK_FAX = FAXNUMBER,
            [EnumMember(Value = "ADDRESSBOOK_MOBILE")]
            ADDRESSBOOK_MOBILE = MOBILEPHONENUMBER,
            /// <summary>
            /// This maps to PHONENUMBER (12), so it shares that value with "Phone" and
            /// "ADDRESSBOOK_OTHER_PHONE" and has no value of its own.
            /// </summary>
            [EnumMember(Value = "ADDRESSBOOK_OTHER_PHONE")]
            ADDRESSBOOK_OTHER_PHONE = PHONENUMBER,
            [EnumMember(Value = "ADDRESSBOOK_PRIVATE")]
            ADDRESSBOOK_PRIVATE = PRIVATEPHONENUMBER,
            [EnumMember(Value = "ADDRESSBOOK_WORK")]
            ADDRESSBOOK_WORK = OFFICEPHONENUMBER
        }

        /// <summary>
        /// Gets or Sets AdditionalValues
        /// </summary>
        [DataMember(Name="additionalValues", EmitDefaultValue=false)]
        public Dictionary<string, string> AdditionalValues { get; set; }

        /// <summary>
        /// Gets or Sets DisplayKey
        /// </summary>
        [DataMember(Name="displayKey", EmitDefaultValue=false)]
        public DisplayKeyEnum DisplayKey { get; set; }

        /// <summary>
        /// Gets or Sets I18nDisplayName
        /// </summary>
        [DataMember(Name="i18nDisplayName", EmitDefaultValue=false)]
        public string I18nDisplayName { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets Value
        /// </summary>
        [DataMember(Name="value", EmitDefaultValue=false)]
        public string Value { get; set; }
    }
}
