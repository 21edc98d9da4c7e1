using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyBusyLampField
    /// </summary>
    [DataContract]
    public class EditFunctionKeyBusyLampField : IEquatable<EditFunctionKeyBusyLampField>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyBusyLampField" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyBusyLampField() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyBusyLampField" /> class.
        /// </summary>
        /// <param name="editFunctionKeyAvailableAccounts">AvailableAccounts.</param>
        /// <param name="blfAccountId">BlfAccountId.</param>
        /// <param name="blfDisplayInformation">BlfDisplayInformation.</param>
        /// <param name="name">Name.</param>
        /// <param name="number">Number.</param>
        public EditFunctionKeyBusyLampField(List<Account> editFunctionKeyAvailableAccounts = null, int? blfAccountId = null, string blfDisplayInformation = null, string name = null, string number = null)
        {
            // The list is stored as the caller's own reference; later changes the caller makes to
            // it show up in this object, in its equality and in its hash.
            this.BlfAccountId = blfAccountId;
            this.BlfDisplayInformation = blfDisplayInformation;
            this.Name = name;
            this.Number = number;
            this.AvailableAccounts = editFunctionKeyAvailableAccounts;
        }
        
        /// <summary>
        /// Gets or Sets AvailableAccounts
        /// </summary>
        [DataMember(Name="availableAccounts", EmitDefaultValue=false)]
        public List<Account> AvailableAccounts { get; set; }

        /// <summary>
        /// Gets or Sets BlfAccountId
        /// </summary>
        [DataMember(Name="blfAccountId", EmitDefaultValue=false)]
        public int? BlfAccountId { get; set; }

        /// <summary>
        /// Gets or Sets BlfDisplayInformation
        /// </summary>
        [DataMember(Name="blfDisplayInformation", EmitDefaultValue=false)]
        public string BlfDisplayInformation { get; set; }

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


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class EditFunctionKeyBusyLampField {\n");
            sb.Append("  AvailableAccounts: ").Append(AvailableAccounts).Append("\n");
            sb.Append("  BlfAccountId: ").Append(BlfAccountId).Append("\n");
            sb.Append("  BlfDisplayInformation: ").Append(BlfDisplayInformation).Append("\n");
            sb.Append("  Name: ").Append(Name).Append("\n");
            sb.Append("  Number: ").Append(Number).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as EditFunctionKeyBusyLampField);
        }

        /// <summary>
        /// Returns true if EditFunctionKeyBusyLampField instances are equal
        /// </summary>
        /// <param name="input">Instance of EditFunctionKeyBusyLampField to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(EditFunctionKeyBusyLampField input)
        {
            if (input == null)
                return false;

            // AvailableAccounts is compared item by item with SequenceEqual, so the order matters
            // and every Account is compared with its own Equals. If only one of the lists is null,
            // the instances are not equal.
            return 
                (
                    this.AvailableAccounts == input.AvailableAccounts ||
                    this.AvailableAccounts != null &&
                    input.AvailableAccounts != null &&
                    this.AvailableAccounts.SequenceEqual(input.AvailableAccounts)
                ) && 
                (
                    this.BlfAccountId == input.BlfAccountId ||
                    (this.BlfAccountId != null &&
                    this.BlfAccountId.Equals(input.BlfAccountId))
                ) && 
                (
                    this.BlfDisplayInformation == input.BlfDisplayInformation ||
                    (this.BlfDisplayInformation != null &&
                    this.BlfDisplayInformation.Equals(input.BlfDisplayInformation))
                ) && 
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                    this.Name.Equals(input.Name))
                ) && 
                (
                    this.Number == input.Number ||
                    (this.Number != null &&
                    this.Number.Equals(input.Number))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Overflow wraps instead of throwing, even when the build checks arithmetic.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // The hash of List<T> is the list's reference hash, not one built from its items,
                // so two instances that Equals treats as equal can still hash differently. Hashing
                // the same instance stays stable only while its list reference is not replaced.
                if (this.AvailableAccounts != null)
                    hashCode = hashCode * 59 + this.AvailableAccounts.GetHashCode();
                if (this.BlfAccountId != null)
                    hashCode = hashCode * 59 + this.BlfAccountId.GetHashCode();
                if (this.BlfDisplayInformation != null)
                    hashCode = hashCode * 59 + this.BlfDisplayInformation.GetHashCode();
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                if (this.Number != null)
                    hashCode = hashCode * 59 + this.Number.GetHashCode();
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
            // No rules are checked; every instance passes validation.
            yield break;
        }
    }
}
