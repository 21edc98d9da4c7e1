using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyQuickDial
    /// </summary>
    [DataContract]
    public class EditFunctionKeyQuickDial
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyQuickDial" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyQuickDial() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyQuickDial" /> class.
        /// </summary>
        public EditFunctionKeyQuickDial(string name = default(string), string number = default(string))
        {
            this.Name = name;
            this.Number = number;
        }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets Number
        /// </summary>
        [DataMember(Name="number", EmitDefaultValue=false)]
        public string Number { get; set; }
    }
}
