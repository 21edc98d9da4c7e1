using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// PhoneNumberConfig
    /// </summary>
    [DataContract]
    public class PhoneNumberConfig
    {
        /// <summary>
        /// Gets or Sets PrimaryExternalNumberId
        /// </summary>
        [DataMember(Name="primaryExternalNumberId", EmitDefaultValue=false)]
        public int? PrimaryExternalNumberId { get; set; }
    }
}
