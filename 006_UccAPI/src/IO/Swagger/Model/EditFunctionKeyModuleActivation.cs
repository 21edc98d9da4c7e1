using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyModuleActivation
    /// </summary>
    [DataContract]
    public class EditFunctionKeyModuleActivation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyModuleActivation" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyModuleActivation() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyModuleActivation" /> class.
        /// </summary>
        public EditFunctionKeyModuleActivation(List<EditFunctionKeyModuleActivationModuleSettings> editFunctionKeyMaModuleSettings = default(List<EditFunctionKeyModuleActivationModuleSettings>), string name = default(string))
        {
            this.EditFunctionKeyMaModuleSettings = editFunctionKeyMaModuleSettings;
            this.Name = name;
        }

        /// <summary>
        /// Gets or Sets EditFunctionKeyMaModuleSettings
        /// </summary>
        [DataMember(Name="editFunctionKeyMaModuleSettings", EmitDefaultValue=false)]
        public List<EditFunctionKeyModuleActivationModuleSettings> EditFunctionKeyMaModuleSettings { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
    }
}
