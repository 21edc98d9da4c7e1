using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// NeonAuthentication
    /// </summary>
    [DataContract]
    public class NeonAuthentication
    {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets Token
        /// </summary>
        [DataMember(Name="token", EmitDefaultValue=false)]
        public string Token { get; set; }
    }
}
