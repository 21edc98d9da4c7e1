using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// PhoneNumberAssignment
    /// </summary>
    [DataContract]
    public class PhoneNumberAssignment
    {
        /// <summary>
        /// Gets or Sets PhoneNumberId
        /// </summary>
        [DataMember(Name="phoneNumberId", EmitDefaultValue=false)]
        public int? PhoneNumberId { get; set; }

        /// <summary>
        /// Gets or Sets ServiceId
        /// </summary>
        [DataMember(Name="serviceId", EmitDefaultValue=false)]
        public int? ServiceId { get; set; }
    }
}
