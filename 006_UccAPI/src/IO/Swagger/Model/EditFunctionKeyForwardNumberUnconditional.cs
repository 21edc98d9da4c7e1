using System.Collections.Generic;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyForwardNumberUnconditional
    /// </summary>
    [DataContract]
    public class EditFunctionKeyForwardNumberUnconditional
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyForwardNumberUnconditional" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyForwardNumberUnconditional() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyForwardNumberUnconditional" /> class.
        /// </summary>
        public EditFunctionKeyForwardNumberUnconditional(List<EditFunctionKeyForwardNumberUnconditionalNumberSetting> editCalledNumbers = default(List<EditFunctionKeyForwardNumberUnconditionalNumberSetting>), string name = default(string))
        {
            this.EditCalledNumbers = editCalledNumbers;
            this.Name = name;
        }

        /// <summary>
        /// Gets or Sets EditCalledNumbers
        /// </summary>
        [DataMember(Name="editCalledNumbers", EmitDefaultValue=false)]
        public List<EditFunctionKeyForwardNumberUnconditionalNumberSetting> EditCalledNumbers { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }
    }
}
