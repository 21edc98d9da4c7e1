using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyForwardCall
    /// </summary>
    [DataContract]
    public class EditFunctionKeyForwardCall
    {
        /// <summary>
        /// Defines ForwardType
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum ForwardTypeEnum
        {
            [EnumMember(Value = "ALWAYS")]
            ALWAYS = 1,
            [EnumMember(Value = "BUSY")]
            BUSY = 2,
            [EnumMember(Value = "TIMEOUT")]
            TIMEOUT = 3
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyForwardCall" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyForwardCall() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyForwardCall" /> class.
        /// </summary>
        public EditFunctionKeyForwardCall(ForwardTypeEnum forwardType = default(ForwardTypeEnum), List<string> forwardTypes = default(List<string>), string name = default(string))
        {
            this.ForwardType = forwardType;
            this.ForwardTypes = forwardTypes;
            this.Name = name;
        }

        /// <summary>
        /// Gets or Sets ForwardType
        /// </summary>
        [DataMember(Name="forwardType", EmitDefaultValue=false)]
        public ForwardTypeEnum ForwardType { get; set; }

        /// <summary>
        /// Gets or Sets ForwardTypes
        /// </summary>
        [DataMember(Name="forwardTypes", EmitDefaultValue=false)]
        public List<string> ForwardTypes { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
    }
}
