using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKeyCallList
    /// </summary>
    [DataContract]
    public class EditFunctionKeyCallList : IEquatable<EditFunctionKeyCallList>, IValidatableObject
    {
        /// <summary>
        /// Defines CallListRequest
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public enum CallListRequestEnum
        {
            
            /// <summary>
            /// Enum INCOMING for "INCOMING"
            /// </summary>
            [EnumMember(Value = "INCOMING")]
            INCOMING = 1,
            
            /// <summary>
            /// Enum OUTGOING for "OUTGOING"
            /// </summary>
            [EnumMember(Value = "OUTGOING")]
            OUTGOING = 2,
            
            /// <summary>
            /// Enum MISSED for "MISSED"
            /// </summary>
            [EnumMember(Value = "MISSED")]
            MISSED = 3
        }

        /// <summary>
        /// Gets or Sets CallListRequest
        /// </summary>
        [DataMember(Name="callListRequest", EmitDefaultValue=false)]
        public CallListRequestEnum CallListRequest { get; set; }
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyCallList" /> class.
        /// </summary>
        [JsonConstructorAttribute]
        protected EditFunctionKeyCallList() { }
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKeyCallList" /> class.
        /// </summary>
        /// <param name="callListRequest">CallListRequest.</param>
        /// <param name="callListRequests">CallListRequests.</param>
        /// <param name="name">Name.</param>
        public EditFunctionKeyCallList(CallListRequestEnum callListRequest = default(CallListRequestEnum), List<string> callListRequests = null, string name = null)
        {
            // With the default argument this is default(CallListRequestEnum), which is 0 and
            // matches no member, since the members start at 1. StringEnumConverter then writes it
            // as the number 0 instead of a name. EmitDefaultValue=false also drops a 0 value from
            // JSON written by DataContract serializers.
            this.CallListRequest = callListRequest;
            this.CallListRequests = callListRequests;
            this.Name = name;
        }
        
        /// <summary>
        /// Gets or Sets CallListRequests
        /// </summary>
        [DataMember(Name="callListRequests", EmitDefaultValue=false)]
        public List<string> CallListRequests { get; set; }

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
            sb.Append("class EditFunctionKeyCallList {\n");
            sb.Append("  CallListRequest: ").Append(CallListRequest).Append("\n");
            sb.Append("  CallListRequests: ").Append(CallListRequests).Append("\n");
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
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as EditFunctionKeyCallList);
        }

        /// <summary>
        /// Returns true if EditFunctionKeyCallList instances are equal
        /// </summary>
        /// <param name="input">Instance of EditFunctionKeyCallList to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(EditFunctionKeyCallList input)
        {
            if (input == null)
                return false;

            // The enum is a value type and can never be null; a plain value comparison covers it,
            // so the Equals call after || adds no new case.
            return 
                (
                    this.CallListRequest == input.CallListRequest ||
                    (this.CallListRequest.Equals(input.CallListRequest))
                ) && 
                (
                    this.CallListRequests == input.CallListRequests ||
                    this.CallListRequests != null &&
                    input.CallListRequests != null &&
                    this.CallListRequests.SequenceEqual(input.CallListRequests)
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
                int hashCode = 41;
                // The enum is always hashed, even at 0, because it cannot be null. For INCOMING
                // (1) this step gives 41 * 59 + 1 = 2420.
                hashCode = hashCode * 59 + this.CallListRequest.GetHashCode();
                // The list contributes its reference hash, not its contents, so equal instances
                // holding distinct lists with the same strings can still hash differently.
                if (this.CallListRequests != null)
                    hashCode = hashCode * 59 + this.CallListRequests.GetHashCode();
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
            // No rules are checked, so an undefined enum value also passes validation.
            yield break;
        }
    }
}
