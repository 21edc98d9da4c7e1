using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyModuleActivationModuleSettings
    /// </summary>
    [DataContract]
    public class EditFunctionKeyModuleActivationModuleSettings
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyModuleActivationModuleSettings" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyModuleActivationModuleSettings() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyModuleActivationModuleSettings" /> class.
        /// </summary>
        public EditFunctionKeyModuleActivationModuleSettings(bool? activated = default(bool?), string moduleId = default(string), string name = default(string))
        {
            this.Activated = activated;
            this.ModuleId = moduleId;
            this.Name = name;
        }

        /// <summary>
        /// Gets or Sets Activated
        /// </summary>
        [DataMember(Name="activated", EmitDefaultValue=false)]
        public bool? Activated { get; set; }

        /// <summary>
        /// Gets or Sets ModuleId
        /// </summary>
        [DataMember(Name="moduleId", EmitDefaultValue=false)]
        public string ModuleId { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
    }
}
