using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyGroupLoginGroupSettings
    /// </summary>
    [DataContract]
    public class EditFunctionKeyGroupLoginGroupSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyGroupLoginGroupSettings" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyGroupLoginGroupSettings() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyGroupLoginGroupSettings" /> class.
        /// </summary>
        public EditFunctionKeyGroupLoginGroupSettings(bool? activated = default(bool?), int? groupId = default(int?), string groupname = default(string))
        {
            this.Activated = activated;
            this.GroupId = groupId;
            this.Groupname = groupname;
        }

        /// <summary>
        /// Gets or Sets Activated
        /// </summary>
        [DataMember(Name="activated", EmitDefaultValue=false)]
        public bool? Activated { get; set; }

        /// <summary>
        /// Gets or Sets GroupId
        /// </summary>
        [DataMember(Name="groupId", EmitDefaultValue=false)]
        public int? GroupId { get; set; }

        /// <summary>
        /// Gets or Sets Groupname
        /// </summary>
        [DataMember(Name="groupname", EmitDefaultValue=false)]
        public string Groupname { get; set; }
    }
}
