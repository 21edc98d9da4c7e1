using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyGenericUrl
    /// </summary>
    [DataContract]
    public class EditFunctionKeyGenericUrl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyGenericUrl" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyGenericUrl() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyGenericUrl" /> class.
        /// </summary>
        public EditFunctionKeyGenericUrl(string genericURL = default(string), string name = default(string))
        {
            this.GenericURL = genericURL;
            this.Name = name;
        }

        /// <summary>
        /// Gets or Sets GenericURL
        /// </summary>
        [DataMember(Name="genericURL", EmitDefaultValue=false)]
        public string GenericURL { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
    }
}
