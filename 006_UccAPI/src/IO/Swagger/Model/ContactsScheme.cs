using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IO.Swagger.Model {
    /// <summary>
    /// ContactsScheme
    /// </summary>
    [DataContract]
    public class ContactsScheme
    {
        /// <summary>
        /// Gets or Sets DetailBlocks
        /// </summary>
        [DataMember(Name="detailBlocks", EmitDefaultValue=false)]
        public List<Block> DetailBlocks { get; set; }
    }
}
