using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// ContactList
    /// </summary>
    [DataContract]
    public class ContactList
    {
        /// <summary>
        /// Gets or Sets Contacts
        /// </summary>
        [DataMember(Name="contacts", EmitDefaultValue=false)]
        public List<ContactSummary> Contacts { get; set; }

        /// <summary>
        /// Gets or Sets PhoneNumbersBlockSchema
        /// </summary>
        [DataMember(Name="phoneNumbersBlockSchema", EmitDefaultValue=false)]
        public Block PhoneNumbersBlockSchema { get; set; }

        /// <summary>
        /// Gets or Sets SummaryBlockSchema
        /// </summary>
        [DataMember(Name="summaryBlockSchema", EmitDefaultValue=false)]
        public Block SummaryBlockSchema { get; set; }
    }
}
