using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeySignalNumber
    /// </summary>
    [DataContract]
    public class EditFunctionKeySignalNumber
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeySignalNumber" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeySignalNumber() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeySignalNumber" /> class.
        /// </summary>
        public EditFunctionKeySignalNumber(string name = default(string), string phoneNumber = default(string), int? phoneNumberId = default(int?), List<PhoneNumber> possibleSignalnumbers = default(List<PhoneNumber>))
        {
            this.Name = name;
            this.PhoneNumber = phoneNumber;
            this.PhoneNumberId = phoneNumberId;
            this.PossibleSignalnumbers = possibleSignalnumbers;
        }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets PhoneNumber
        /// </summary>
        [DataMember(Name="phoneNumber", EmitDefaultValue=false)]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Gets or Sets PhoneNumberId
        /// </summary>
        [DataMember(Name="phoneNumberId", EmitDefaultValue=false)]
        public int? PhoneNumberId { get; set; }

        /// <summary>
        /// Gets or Sets PossibleSignalnumbers
        /// </summary>
        [DataMember(Name="possibleSignalnumbers", EmitDefaultValue=false)]
        public List<PhoneNumber> PossibleSignalnumbers { get; set; }
    }
}
