using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyCcbs
    /// </summary>
    [DataContract]
    public class EditFunctionKeyCcbs : IEquatable<EditFunctionKeyCcbs>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyCcbs" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyCcbs() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyCcbs" /> class.
        /// </summary>
        /// <param name="name">Name.</param>
        public EditFunctionKeyCcbs(string name = null)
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
            sb.Append("class EditFunctionKeyCcbs {\n");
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
            return this.Equals(input as EditFunctionKeyCcbs);
        }

        /// <summary>
        /// Returns true if EditFunctionKeyCcbs instances are equal
        /// </summary>
        /// <param name="input">Instance of EditFunctionKeyCcbs to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(EditFunctionKeyCcbs input)
        {
            if (input == null)
                return false;

            // Two instances are equal when both names are null or the names match ordinally with
            // case taken into account; a null name never equals a non-null one.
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
                // With Name null the hash is 41, and with Name set it is 41 * 59 +
                // Name.GetHashCode(). String hashes differ between processes on .NET Framework
                // when randomized string hashing is turned on, so the value must not be stored.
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
