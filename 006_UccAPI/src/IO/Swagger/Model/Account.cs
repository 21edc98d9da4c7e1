using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// Account
    /// </summary>
    [DataContract]
    public class Account
    {
        /// <summary>
        /// Gets or Sets AccountId
        /// </summary>
        [DataMember(Name="accountId", EmitDefaultValue=false)]
        public int? AccountId { get; set; }

        /// <summary>
        /// Gets or Sets DisplayInformation
        /// </summary>
        [DataMember(Name="displayInformation", EmitDefaultValue=false)]
        public string DisplayInformation { get; set; }

        /// <summary>
        /// Gets or Sets PrimaryInternalPhoneNumber
        /// </summary>
        [DataMember(Name="primaryInternalPhoneNumber", EmitDefaultValue=false)]
        public string PrimaryInternalPhoneNumber { get; set; }
    }
}
