using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyParkAndOrbit
    /// </summary>
    [DataContract]
    public class EditFunctionKeyParkAndOrbit
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyParkAndOrbit" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyParkAndOrbit() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyParkAndOrbit" /> class.
        /// </summary>
        public EditFunctionKeyParkAndOrbit(string name = default(string), string parkAndOrbitNumber = default(string), List<string> parkAndOrbitNumbers = default(List<string>))
        {
            this.Name = name;
            this.ParkAndOrbitNumber = parkAndOrbitNumber;
            this.ParkAndOrbitNumbers = parkAndOrbitNumbers;
        }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or Sets ParkAndOrbitNumber
        /// </summary>
        [DataMember(Name="parkAndOrbitNumber", EmitDefaultValue=false)]
        public string ParkAndOrbitNumber { get; set; }

        /// <summary>
        /// Gets or Sets ParkAndOrbitNumbers
        /// </summary>
        [DataMember(Name="parkAndOrbitNumbers", EmitDefaultValue=false)]
        public List<string> ParkAndOrbitNumbers { get; set; }
    }
}
