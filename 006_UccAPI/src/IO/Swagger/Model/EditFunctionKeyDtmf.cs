using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyDtmf
    /// </summary>
    [DataContract]
    public class EditFunctionKeyDtmf : IEquatable<EditFunctionKeyDtmf>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyDtmf" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyDtmf() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyDtmf" /> class.
        /// </summary>
        /// <param name="dtmf">Dtmf.</param>
        /// <param name="name">Name.</param>
        public EditFunctionKeyDtmf(string dtmf = null, string name = null)
        {
            // Dtmf is stored as given, and its characters are not checked here or in Validate.
            this.Dtmf = dtmf;
            this.Name = name;
        }
        
        /// <summary>
        /// Gets or Sets Dtmf
        /// </summary>
        [DataMember(Name="dtmf", EmitDefaultValue=false)]
        public string Dtmf { get; set; }

        /// <summary>
        /// Gets or Sets Name
        /// </summary>
        [DataMember(Name="name", EmitDefaultValue=false)]
        public string Name { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class EditFunctionKeyDtmf {\n");
            sb.Append("  Dtmf: ").Append(Dtmf).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Either member that is null is left out of the JSON; with both null, an empty object
            // is written.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as EditFunctionKeyDtmf);
        }

        /// <summary>
        /// Returns true if EditFunctionKeyDtmf instances are equal
        /// </summary>
        /// <param name="input">Instance of EditFunctionKeyDtmf to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(EditFunctionKeyDtmf input)
        {
            if (input == null)
                return false;

            // Both strings are compared ordinally with case taken into account, and null equals
            // only null. Dtmf is compared first, and the comparison stops at the first mismatch.
            return 
                (
                    this.Dtmf == input.Dtmf ||
                    (this.Dtmf != null &&
                    this.Dtmf.Equals(input.Dtmf))
                ) && 
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                    this.Name.Equals(input.Name))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // With only Dtmf set, the hash is 41 * 59 + Dtmf.GetHashCode(). With only Name
                // set, it is the same formula using Name's hash, so swapping the two values can
                // collide in the hash while Equals still tells them apart.
                int hashCode = 41;
                if (this.Dtmf != null)
                    hashCode = hashCode * 59 + this.Dtmf.GetHashCode();
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> IValidatableObject.Validate(System.ComponentModel.DataAnnotations.ValidationContext validationContext)
        {
            // No rules are checked; every instance validates.
            yield break;
        }
    }
}
