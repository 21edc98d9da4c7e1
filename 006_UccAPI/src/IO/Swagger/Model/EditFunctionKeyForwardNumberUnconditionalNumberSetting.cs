using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyForwardNumberUnconditionalNumberSetting
    /// </summary>
    [DataContract]
    public class EditFunctionKeyForwardNumberUnconditionalNumberSetting
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyForwardNumberUnconditionalNumberSetting" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyForwardNumberUnconditionalNumberSetting() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyForwardNumberUnconditionalNumberSetting" /> class.
        /// </summary>
        public EditFunctionKeyForwardNumberUnconditionalNumberSetting(bool? activated = default(bool?), bool? group = default(bool?), string number = default(string), int? numberId = default(int?))
        {
            this.Activated = activated;
            this.Group = group;
            this.Number = number;
            this.NumberId = numberId;
        }

        /// <summary>
        /// Gets or Sets Activated
        /// </summary>
        [DataMember(Name="activated", EmitDefaultValue=false)]
        public bool? Activated { get; set; }

        /// <summary>
        /// Gets or Sets Group
        /// </summary>
        [DataMember(Name="group", EmitDefaultValue=false)]
        public bool? Group { get; set; }

        /// <summary>
        /// Gets or Sets Number
        /// </summary>
        [DataMember(Name="number", EmitDefaultValue=false)]
        public string Number { get; set; }

        /// <summary>
        /// Gets or Sets NumberId
        /// </summary>
        [DataMember(Name="numberId", EmitDefaultValue=false)]
        public int? NumberId { get; set; }
    }
}
