using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// Contact
    /// </summary>
    [DataContract]
    public class Contact
    {
        /// <summary>
        /// Gets or Sets Blocks
        /// </summary>
        [DataMember(Name="blocks", EmitDefaultValue=false)]
        public List<Block> Blocks { get; set; }

        /// <summary>
        /// Gets or Sets Editable
        /// </summary>
        [DataMember(Name="editable", EmitDefaultValue=false)]
        public bool? Editable { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="id", EmitDefaultValue=false)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or Sets JabberId
        /// </summary>
        [DataMember(Name="jabberId", EmitDefaultValue=false)]
        public string JabberId { get; set; }

        /// <summary>
        /// Gets or Sets Tags
        /// </summary>
        [DataMember(Name="tags", EmitDefaultValue=false)]
        public List<Tag> Tags { get; set; }
    }
}
