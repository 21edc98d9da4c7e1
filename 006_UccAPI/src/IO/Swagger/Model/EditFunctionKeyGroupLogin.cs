using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyGroupLogin
    /// </summary>
    [DataContract]
    public class EditFunctionKeyGroupLogin
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyGroupLogin" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyGroupLogin() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyGroupLogin" /> class.
        /// </summary>
        public EditFunctionKeyGroupLogin(List<EditFunctionKeyGroupLoginGroupSettings> editFunctionKeyGlGroupSettings = default(List<EditFunctionKeyGroupLoginGroupSettings>), string name = default(string))
        {
            this.EditFunctionKeyGlGroupSettings = editFunctionKeyGlGroupSettings;
            this.Name = name;
        }

        /// <summary>
        /// Gets or Sets EditFunctionKeyGlGroupSettings
        /// </summary>
        [DataMember(Name="editFunctionKeyGlGroupSettings", EmitDefaultValue=false)]
        public List<EditFunctionKeyGroupLoginGroupSettings> EditFunctionKeyGlGroupSettings { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
    }
}
