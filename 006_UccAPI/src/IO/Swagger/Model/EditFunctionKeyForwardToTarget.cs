using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyForwardToTarget
    /// </summary>
    [DataContract]
    public class EditFunctionKeyForwardToTarget
    {
        /// <summary>
        /// Defines ForwardTargetType
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum ForwardTargetTypeEnum
        {
            [EnumMember(Value = "ADDRESS")]
            ADDRESS = 1,
            [EnumMember(Value = "MAILBOX")]
            MAILBOX = 2
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyForwardToTarget" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyForwardToTarget() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyForwardToTarget" /> class.
        /// </summary>
        public EditFunctionKeyForwardToTarget(string forwardTarget = default(string), ForwardTargetTypeEnum forwardTargetType = default(ForwardTargetTypeEnum), string name = default(string), List<string> redirectNumberIds = default(List<string>))
        {
            this.ForwardTarget = forwardTarget;
            this.ForwardTargetType = forwardTargetType;
            this.Name = name;
            this.RedirectNumberIds = redirectNumberIds;
        }

        /// <summary>
        /// Gets or Sets ForwardTarget
        /// </summary>
        [DataMember(Name="forwardTarget", EmitDefaultValue=false)]
        public string ForwardTarget { get; set; }

        /// <summary>
        /// Gets or Sets ForwardTargetType
        /// </summary>
        [DataMember(Name="forwardTargetType", EmitDefaultValue=false)]
        public ForwardTargetTypeEnum ForwardTargetType { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets RedirectNumberIds
        /// </summary>
        [DataMember(Name="redirectNumberIds", EmitDefaultValue=false)]
        public List<string> RedirectNumberIds { get; set; }
    }
}
