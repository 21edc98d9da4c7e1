using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyDnd
    /// </summary>
    [DataContract]
    public class EditFunctionKeyDnd : IEquatable<EditFunctionKeyDnd>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyDnd" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyDnd() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyDnd" /> class.
        /// </summary>
        /// <param name="name">Name.</param>
        public EditFunctionKeyDnd(string name = null)
        {
            // Name may be null; a null Name is left out of JSON and appears as an empty value in
            // ToString.
            this.Name = name;
        }
        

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
            sb.Append("class EditFunctionKeyDnd {\n");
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
            // With Name null, the result is an empty JSON object, because the member is marked
            // EmitDefaultValue=false.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as EditFunctionKeyDnd);
        }

        /// <summary>
        /// Returns true if EditFunctionKeyDnd instances are equal
        /// </summary>
        /// <param name="input">Instance of EditFunctionKeyDnd to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(EditFunctionKeyDnd input)
        {
            if (input == null)
                return false;

            // Equality depends only on Name, compared ordinally with case taken into account; null
            // equals only null.
            return 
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
                // With Name null every instance hashes to 41, and otherwise to 41 * 59 +
                // Name.GetHashCode().
                int hashCode = 41;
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
