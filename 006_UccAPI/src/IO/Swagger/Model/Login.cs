using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model {
    /// <summary>
    /// Login
    /// </summary>
    [DataContract]
    public class Login
    {
        /// <summary>
        /// Defines LoginType
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum LoginTypeEnum
        {
            [EnumMember(Value = "ActiveDirectory")]
            ActiveDirectory = 1
        }

        /// <summary>
        /// Gets or Sets LoginType
        /// </summary>
        [DataMember(Name="loginType", EmitDefaultValue=false)]
        public LoginTypeEnum? LoginType { get; set; }

        /// <summary>
        /// Gets or Sets Nonce
        /// </summary>
        [DataMember(Name="nonce", EmitDefaultValue=false)]
        public string Nonce { get; set; }

        /// <summary>
        /// Gets or Sets Secret
        /// </summary>
        [DataMember(Name="secret", EmitDefaultValue=false)]
        public string Secret { get; set; }
    }
}
