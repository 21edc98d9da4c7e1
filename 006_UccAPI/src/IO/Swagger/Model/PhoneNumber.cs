using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model {
    /// <summary>
    /// PhoneNumber
    /// </summary>
    [DataContract]
    public class PhoneNumber
    {
        /// <summary>
        /// Defines Type
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum TypeEnum
        {
            [EnumMember(Value = "INTERNAL")]
            INTERNAL = 1,
            [EnumMember(Value = "EXTERNAL")]
            EXTERNAL = 2
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PhoneNumber" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected PhoneNumber() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="PhoneNumber" /> class.
        /// </summary>
        public PhoneNumber(bool? assigned = default(bool?), int? assignedGroupAccountId = default(int?), string assignedModuleInstanceId = default(string), int? assignedUserAccountId = default(int?), string exitCode = default(string), int? id = default(int?), string localPrefix = default(string), string nationalPrefix = default(string), string number = default(string), int? numberBlockId = default(int?), TypeEnum type = default(TypeEnum))
        {
            this.Assigned = assigned;
            this.AssignedGroupAccountId = assignedGroupAccountId;
            this.AssignedModuleInstanceId = assignedModuleInstanceId;
            this.AssignedUserAccountId = assignedUserAccountId;
            this.ExitCode = exitCode;
            this.Id = id;
            this.LocalPrefix = localPrefix;
            this.NationalPrefix = nationalPrefix;
            this.Number = number;
            this.NumberBlockId = numberBlockId;
            this.Type = type;
        }

        /// <summary>
        /// Gets or Sets Assigned
        /// </summary>
        [DataMember(Name="assigned", EmitDefaultValue=false)]
        public bool? Assigned { get; set; }

        /// <summary>
        /// Gets or Sets AssignedGroupAccountId
        /// </summary>
        [DataMember(Name="assignedGroupAccountId", EmitDefaultValue=false)]
        public int? AssignedGroupAccountId { get; set; }

        /// <summary>
        /// Gets or Sets AssignedModuleInstanceId
        /// </summary>
        [DataMember(Name="assignedModuleInstanceId", EmitDefaultValue=false)]
        public string AssignedModuleInstanceId { get; set; }

        /// <summary>
        /// Gets or Sets AssignedUserAccountId
        /// </summary>
        [DataMember(Name="assignedUserAccountId", EmitDefaultValue=false)]
        public int? AssignedUserAccountId { get; set; }

        /// <summary>
        /// Gets or Sets ExitCode
        /// </summary>
        [DataMember(Name="exitCode", EmitDefaultValue=false)]
        public string ExitCode { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets LocalPrefix
        /// </summary>
        [DataMember(Name="localPrefix", EmitDefaultValue=false)]
        public string LocalPrefix { get; set; }

        /// <summary>
        /// Gets or Sets NationalPrefix
        /// </summary>
        [DataMember(Name="nationalPrefix", EmitDefaultValue=false)]
        public string NationalPrefix { get; set; }

        /// <summary>
        /// Gets or Sets Number
        /// </summary>
        [DataMember(Name="number", EmitDefaultValue=false)]
        public string Number { get; set; }

        /// <summary>
        /// Gets or Sets NumberBlockId
        /// </summary>
        [DataMember(Name="numberBlockId", EmitDefaultValue=false)]
        public int? NumberBlockId { get; set; }

        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [DataMember(Name="type", EmitDefaultValue=false)]
        public TypeEnum Type { get; set; }
    }
}
