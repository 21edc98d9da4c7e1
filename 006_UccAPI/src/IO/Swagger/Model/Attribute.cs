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
        /// Defines DisplayKey
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum DisplayKeyEnum
        {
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
            [EnumMember(Value = "FIRSTNAME")]
            FIRSTNAME = 16,
            [EnumMember(Value = "LASTNAME")]
            LASTNAME = 17,
            [EnumMember(Value = "FAMILYNAME")]
            FAMILYNAME = 18,
            [EnumMember(Value = "COMPANYNAME")]
            COMPANYNAME = 19,
            [EnumMember(Value = "DEPARTMENTNAME")]
            DEPARTMENTNAME = 20,
            [EnumMember(Value = "EXTERNALID")]
            EXTERNALID = 21,
            [EnumMember(Value = "TELEPHONE1")]
            TELEPHONE1 = 22,
            [EnumMember(Value = "TELEPHONE10")]
            TELEPHONE10 = 23,
            [EnumMember(Value = "Email")]
            Email = 24,
            [EnumMember(Value = "Phone")]
            Phone = 25,
            [EnumMember(Value = "Phone_home")]
            Phone_home = 26,
            [EnumMember(Value = "Phone_mobile")]
            Phone_mobile = 27,
            [EnumMember(Value = "Phone_work")]
            Phone_work = 28,
            [EnumMember(Value = "PhoneNumberMobile")]
            PhoneNumberMobile = 29,
            [EnumMember(Value = "PhoneNumberPrivate")]
            PhoneNumberPrivate = 30,
            [EnumMember(Value = "PhoneNumberWork")]
            PhoneNumberWork = 31,
            [EnumMember(Value = "Title_first")]
            Title_first = 32,
            [EnumMember(Value = "Title_last")]
            Title_last = 33,
            [EnumMember(Value = "FreeCustomDisplayKey1")]
            FreeCustomDisplayKey1 = 34,
            [EnumMember(Value = "ADDRESSBOOK_FAX")]
            ADDRESSBOOK_FAX = 35,
            [EnumMember(Value = "ADDRESSBOOK_MOBILE")]
            ADDRESSBOOK_MOBILE = 36,
            [EnumMember(Value = "ADDRESSBOOK_OTHER_PHONE")]
            ADDRESSBOOK_OTHER_PHONE = 37,
            [EnumMember(Value = "ADDRESSBOOK_PRIVATE")]
            ADDRESSBOOK_PRIVATE = 38,
            [EnumMember(Value = "ADDRESSBOOK_WORK")]
            ADDRESSBOOK_WORK = 39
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
