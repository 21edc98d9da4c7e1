using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// AuthToken
    /// </summary>
    [DataContract]
    public class AuthToken
    {
        /// <summary>
        /// Gets or Sets Token
        /// </summary>
        [DataMember(Name="token", EmitDefaultValue=false)]
        public string Token { get; set; }
    }
}
