using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// ContactSummary
    /// </summary>
    [DataContract]
    public class ContactSummary
    {
        /// <summary>
        /// Gets or Sets AdditionalValues
        /// </summary>
        [DataMember(Name="additionalValues", EmitDefaultValue=false)]
        public Dictionary<string, string> AdditionalValues { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }
    }
}
