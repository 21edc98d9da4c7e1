using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeySeperator
    /// </summary>
    [DataContract]
    public class EditFunctionKeySeperator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeySeperator" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeySeperator() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeySeperator" /> class.
        /// </summary>
        public EditFunctionKeySeperator(string name = default(string))
        {
            this.Name = name;
        }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
    }
}
