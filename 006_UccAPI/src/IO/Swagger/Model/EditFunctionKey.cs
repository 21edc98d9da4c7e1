/*
 * A data-contract model for a function-key edit request that carries sixteen optional sub-objects,
 * one per key variant (busy lamp field, call list, DTMF, forwarding, quick dial and so on). The
 * constructor stores whatever subset the caller passes, and every unset member stays null. Because
 * each member is marked EmitDefaultValue=false, null members are left out when Newtonsoft.Json
 * serializes through ToJson, so the JSON holds only the variants that were set. Equality and
 * hashing walk the same sixteen members in the same order and delegate to each sub-object's own
 * Equals and GetHashCode. Validation adds no rules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace IO.Swagger.Model {
    /// <summary>
    /// EditFunctionKey
    /// </summary>
    [DataContract]
    public class EditFunctionKey : IEquatable<EditFunctionKey>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFunctionKey" /> class.
        /// </summary>
        /// <param name="editFunctionKeyBusyLampField">EditFunctionKeyBusyLampField.</param>
        /// <param name="editFunctionKeyCallList">EditFunctionKeyCallList.</param>
        /// <param name="editFunctionKeyCcbs">EditFunctionKeyCcbs.</param>
        /// <param name="editFunctionKeyDnd">EditFunctionKeyDnd.</param>
        /// <param name="editFunctionKeyDtmf">EditFunctionKeyDtmf.</param>
        /// <param name="editFunctionKeyForwardCall">EditFunctionKeyForwardCall.</param>
        /// <param name="editFunctionKeyForwardNumberUnconditional">EditFunctionKeyForwardNumberUnconditional.</param>
        /// <param name="editFunctionKeyForwardToTarget">EditFunctionKeyForwardToTarget.</param>
        /// <param name="editFunctionKeyGenericUrl">EditFunctionKeyGenericUrl.</param>
        /// <param name="editFunctionKeyGroupLogin">EditFunctionKeyGroupLogin.</param>
        /// <param name="editFunctionKeyModuleActivation">EditFunctionKeyModuleActivation.</param>
        /// <param name="editFunctionKeyParkAndOrbit">EditFunctionKeyParkAndOrbit.</param>
        /// <param name="editFunctionKeyPhoneContact">EditFunctionKeyPhoneContact.</param>
        /// <param name="editFunctionKeyQuickDial">EditFunctionKeyQuickDial.</param>
        /// <param name="editFunctionKeySeperator">EditFunctionKeySeperator.</param>
        /// <param name="editFunctionKeySignalNumber">EditFunctionKeySignalNumber.</param>
        public EditFunctionKey(EditFunctionKeyBusyLampField editFunctionKeyBusyLampField = null, EditFunctionKeyCallList editFunctionKeyCallList = null, EditFunctionKeyCcbs editFunctionKeyCcbs = null, EditFunctionKeyDnd editFunctionKeyDnd = null, EditFunctionKeyDtmf editFunctionKeyDtmf = null, EditFunctionKeyForwardCall editFunctionKeyForwardCall = null, EditFunctionKeyForwardNumberUnconditional editFunctionKeyForwardNumberUnconditional = null, EditFunctionKeyForwardToTarget editFunctionKeyForwardToTarget = null, EditFunctionKeyGenericUrl editFunctionKeyGenericUrl = null, EditFunctionKeyGroupLogin editFunctionKeyGroupLogin = null, EditFunctionKeyModuleActivation editFunctionKeyModuleActivation = null, EditFunctionKeyParkAndOrbit editFunctionKeyParkAndOrbit = null, EditFunctionKeyPhoneContact editFunctionKeyPhoneContact = null, EditFunctionKeyQuickDial editFunctionKeyQuickDial = null, EditFunctionKeySeperator editFunctionKeySeperator = null, EditFunctionKeySignalNumber editFunctionKeySignalNumber = null)
        {
            // Each argument is stored by reference as given, with no check on how many are set, so
            // any combination is accepted, including none or all sixteen. Later changes through
            // the caller's reference to a sub-object show up in this instance, and so in its JSON,
            // Equals and GetHashCode results.
            this.EditFunctionKeyBusyLampField = editFunctionKeyBusyLampField;
            this.EditFunctionKeyCallList = editFunctionKeyCallList;
            this.EditFunctionKeyCcbs = editFunctionKeyCcbs;
            this.EditFunctionKeyDnd = editFunctionKeyDnd;
            this.EditFunctionKeyDtmf = editFunctionKeyDtmf;
            this.EditFunctionKeyForwardCall = editFunctionKeyForwardCall;
            this.EditFunctionKeyForwardNumberUnconditional = editFunctionKeyForwardNumberUnconditional;
            this.EditFunctionKeyForwardToTarget = editFunctionKeyForwardToTarget;
            this.EditFunctionKeyGenericUrl = editFunctionKeyGenericUrl;
            this.EditFunctionKeyGroupLogin = editFunctionKeyGroupLogin;
            this.EditFunctionKeyModuleActivation = editFunctionKeyModuleActivation;
            this.EditFunctionKeyParkAndOrbit = editFunctionKeyParkAndOrbit;
            this.EditFunctionKeyPhoneContact = editFunctionKeyPhoneContact;
            this.EditFunctionKeyQuickDial = editFunctionKeyQuickDial;
            this.EditFunctionKeySeperator = editFunctionKeySeperator;
            this.EditFunctionKeySignalNumber = editFunctionKeySignalNumber;
        }
        
        /// <summary>
        /// Gets or Sets EditFunctionKeyBusyLampField
        /// </summary>
        [DataMember(Name="editFunctionKeyBusyLampField", EmitDefaultValue=false)]
        public EditFunctionKeyBusyLampField EditFunctionKeyBusyLampField { get; set; }

        /// <summary>
        /// Gets or Sets EditFunctionKeyCallList
        /// </summary>
        [DataMember(Name="editFunctionKeyCallList", EmitDefaultValue=false)]
        public EditFunctionKeyCallList EditFunctionKeyCallList { get; set; }

        /// <summary>
        /// Gets or Sets EditFunctionKeyCcbs
        /// </summary>
        [DataMember(Name="editFunctionKeyCcbs", EmitDefaultValue=false)]
        public EditFunctionKeyCcbs EditFunctionKeyCcbs { get; set; }

        /// <summary>
        /// Gets or Sets EditFunctionKeyDnd
        /// </summary>
        [DataMember(Name="editFunctionKeyDnd", EmitDefaultValue=false)]
        public EditFunctionKeyDnd EditFunctionKeyDnd { get; set; }

        /// <summary>
        /// Gets or Sets EditFunctionKeyDtmf
        /// </summary>
        [DataMember(Name="editFunctionKeyDtmf", EmitDefaultValue=false)]
        public EditFunctionKeyDtmf EditFunctionKeyDtmf { get; set; }

        /// <summary>
        /// Gets or Sets EditFunctionKeyForwardCall
        /// </summary>
        [DataMember(Name="editFunctionKeyForwardCall", EmitDefaultValue=false)]
        public EditFunctionKeyForwardCall EditFunctionKeyForwardCall { get; set; }

        /// <summary>
        /// Gets or Sets EditFunctionKeyForwardNumberUnconditional
        /// </summary>
        [DataMember(Name="editFunctionKeyForwardNumberUnconditional", EmitDefaultValue=false)]
        public EditFunctionKeyForwardNumberUnconditional EditFunctionKeyForwardNumberUnconditional { get; set; }

        /// <summary>
        /// Gets or Sets EditFunctionKeyForwardToTarget
        /// </summary>
        [DataMember(Name="editFunctionKeyForwardToTarget", EmitDefaultValue=false)]
        public EditFunctionKeyForwardToTarget EditFunctionKeyForwardToTarget { get; set; }

        /// <summary>
        /// Gets or Sets EditFunctionKeyGenericUrl
        /// </summary>
        [DataMember(Name="editFunctionKeyGenericUrl", EmitDefaultValue=false)]
        public EditFunctionKeyGenericUrl EditFunctionKeyGenericUrl { get; set; }

        /// <summary>
        /// Gets or Sets EditFunctionKeyGroupLogin
        /// </summary>
        [DataMember(Name="editFunctionKeyGroupLogin", EmitDefaultValue=false)]
        public EditFunctionKeyGroupLogin EditFunctionKeyGroupLogin { get; set; }

        /// <summary>
        /// Gets or Sets EditFunctionKeyModuleActivation
        /// </summary>
        [DataMember(Name="editFunctionKeyModuleActivation", EmitDefaultValue=false)]
        public EditFunctionKeyModuleActivation EditFunctionKeyModuleActivation { get; set; }

        /// <summary>
        /// Gets or Sets EditFunctionKeyParkAndOrbit
        /// </summary>
        [DataMember(Name="editFunctionKeyParkAndOrbit", EmitDefaultValue=false)]
        public EditFunctionKeyParkAndOrbit EditFunctionKeyParkAndOrbit { get; set; }

        /// <summary>
        /// Gets or Sets EditFunctionKeyPhoneContact
        /// </summary>
        [DataMember(Name="editFunctionKeyPhoneContact", EmitDefaultValue=false)]
        public EditFunctionKeyPhoneContact EditFunctionKeyPhoneContact { get; set; }

        /// <summary>
        /// Gets or Sets EditFunctionKeyQuickDial
        /// </summary>
        [DataMember(Name="editFunctionKeyQuickDial", EmitDefaultValue=false)]
        public EditFunctionKeyQuickDial EditFunctionKeyQuickDial { get; set; }

        /// <summary>
        /// Gets or Sets EditFunctionKeySeperator
        /// </summary>
        [DataMember(Name="editFunctionKeySeperator", EmitDefaultValue=false)]
        public EditFunctionKeySeperator EditFunctionKeySeperator { get; set; }

        /// <summary>
        /// Gets or Sets EditFunctionKeySignalNumber
        /// </summary>
        [DataMember(Name="editFunctionKeySignalNumber", EmitDefaultValue=false)]
        public EditFunctionKeySignalNumber EditFunctionKeySignalNumber { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // The text form is one line per member, in declaration order, between a "class
            // EditFunctionKey {" header and a closing brace. It is meant for reading in logs and
            // is never parsed back.
            var sb = new StringBuilder();
            sb.Append("class EditFunctionKey {\n");
            // StringBuilder.Append(object) appends nothing for null, so an unset member prints as
            // its label followed by an empty value. A set member prints its own ToString
            // unchanged. For the sub-types that produce multi-line "class ... {" blocks, that
            // block is embedded without extra indentation.
            sb.Append("  EditFunctionKeyBusyLampField: ").Append(EditFunctionKeyBusyLampField).Append("\n");
            sb.Append("  EditFunctionKeyCallList: ").Append(EditFunctionKeyCallList).Append("\n");
            sb.Append("  EditFunctionKeyCcbs: ").Append(EditFunctionKeyCcbs).Append("\n");
            sb.Append("  EditFunctionKeyDnd: ").Append(EditFunctionKeyDnd).Append("\n");
            sb.Append("  EditFunctionKeyDtmf: ").Append(EditFunctionKeyDtmf).Append("\n");
            sb.Append("  EditFunctionKeyForwardCall: ").Append(EditFunctionKeyForwardCall).Append("\n");
            sb.Append("  EditFunctionKeyForwardNumberUnconditional: ").Append(EditFunctionKeyForwardNumberUnconditional).Append("\n");
            sb.Append("  EditFunctionKeyForwardToTarget: ").Append(EditFunctionKeyForwardToTarget).Append("\n");
            sb.Append("  EditFunctionKeyGenericUrl: ").Append(EditFunctionKeyGenericUrl).Append("\n");
            sb.Append("  EditFunctionKeyGroupLogin: ").Append(EditFunctionKeyGroupLogin).Append("\n");
            sb.Append("  EditFunctionKeyModuleActivation: ").Append(EditFunctionKeyModuleActivation).Append("\n");
            sb.Append("  EditFunctionKeyParkAndOrbit: ").Append(EditFunctionKeyParkAndOrbit).Append("\n");
            sb.Append("  EditFunctionKeyPhoneContact: ").Append(EditFunctionKeyPhoneContact).Append("\n");
            sb.Append("  EditFunctionKeyQuickDial: ").Append(EditFunctionKeyQuickDial).Append("\n");
            sb.Append("  EditFunctionKeySeperator: ").Append(EditFunctionKeySeperator).Append("\n");
            sb.Append("  EditFunctionKeySignalNumber: ").Append(EditFunctionKeySignalNumber).Append("\n");
            // Every line ends with "\n" rather than Environment.NewLine, so the output is the same
            // on every platform.
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Newtonsoft.Json honours the DataContract and DataMember attributes, so properties
            // are written under their camel-case DataMember names, and null members are skipped
            // because of EmitDefaultValue=false. For example, an instance with only
            // EditFunctionKeyDnd set serializes to a single "editFunctionKeyDnd" property
            // containing that object's own members. Indented formatting affects only whitespace.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast turns a null argument or an object of any other type into null, which
            // the typed overload then rejects. Instances of a derived class pass the cast and are
            // compared member by member.
            return this.Equals(input as EditFunctionKey);
        }

        /// <summary>
        /// Returns true if EditFunctionKey instances are equal
        /// </summary>
        /// <param name="input">Instance of EditFunctionKey to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(EditFunctionKey input)
        {
            // A null argument is never equal, so a.Equals(null) is false even when every member of
            // a is null.
            if (input == null)
                return false;

            // Each member must match, and the && chain stops at the first mismatch. A member
            // matches when both references are identical, which also covers both being null, or
            // when this side is non-null and its Equals accepts the other side. For example, if
            // this.EditFunctionKeyDtmf is null and input.EditFunctionKeyDtmf is set, the first
            // test fails and the second needs a non-null left side, so the whole result is false.
            // Two separate sub-objects with equal contents match through their Equals.
            return 
                (
                    this.EditFunctionKeyBusyLampField == input.EditFunctionKeyBusyLampField ||
                    (this.EditFunctionKeyBusyLampField != null &&
                    this.EditFunctionKeyBusyLampField.Equals(input.EditFunctionKeyBusyLampField))
                ) && 
                (
                    this.EditFunctionKeyCallList == input.EditFunctionKeyCallList ||
                    (this.EditFunctionKeyCallList != null &&
                    this.EditFunctionKeyCallList.Equals(input.EditFunctionKeyCallList))
                ) && 
                (
                    this.EditFunctionKeyCcbs == input.EditFunctionKeyCcbs ||
                    (this.EditFunctionKeyCcbs != null &&
                    this.EditFunctionKeyCcbs.Equals(input.EditFunctionKeyCcbs))
                ) && 
                (
                    this.EditFunctionKeyDnd == input.EditFunctionKeyDnd ||
                    (this.EditFunctionKeyDnd != null &&
                    this.EditFunctionKeyDnd.Equals(input.EditFunctionKeyDnd))
                ) && 
                (
                    this.EditFunctionKeyDtmf == input.EditFunctionKeyDtmf ||
                    (this.EditFunctionKeyDtmf != null &&
                    this.EditFunctionKeyDtmf.Equals(input.EditFunctionKeyDtmf))
                ) && 
                (
                    this.EditFunctionKeyForwardCall == input.EditFunctionKeyForwardCall ||
                    (this.EditFunctionKeyForwardCall != null &&
                    this.EditFunctionKeyForwardCall.Equals(input.EditFunctionKeyForwardCall))
                ) && 
                (
                    this.EditFunctionKeyForwardNumberUnconditional == input.EditFunctionKeyForwardNumberUnconditional ||
                    (this.EditFunctionKeyForwardNumberUnconditional != null &&
                    this.EditFunctionKeyForwardNumberUnconditional.Equals(input.EditFunctionKeyForwardNumberUnconditional))
                ) && 
                (
                    this.EditFunctionKeyForwardToTarget == input.EditFunctionKeyForwardToTarget ||
                    (this.EditFunctionKeyForwardToTarget != null &&
                    this.EditFunctionKeyForwardToTarget.Equals(input.EditFunctionKeyForwardToTarget))
                ) && 
                (
                    this.EditFunctionKeyGenericUrl == input.EditFunctionKeyGenericUrl ||
                    (this.EditFunctionKeyGenericUrl != null &&
                    this.EditFunctionKeyGenericUrl.Equals(input.EditFunctionKeyGenericUrl))
                ) && 
                (
                    this.EditFunctionKeyGroupLogin == input.EditFunctionKeyGroupLogin ||
                    (this.EditFunctionKeyGroupLogin != null &&
                    this.EditFunctionKeyGroupLogin.Equals(input.EditFunctionKeyGroupLogin))
                ) && 
                (
                    this.EditFunctionKeyModuleActivation == input.EditFunctionKeyModuleActivation ||
                    (this.EditFunctionKeyModuleActivation != null &&
                    this.EditFunctionKeyModuleActivation.Equals(input.EditFunctionKeyModuleActivation))
                ) && 
                (
                    this.EditFunctionKeyParkAndOrbit == input.EditFunctionKeyParkAndOrbit ||
                    (this.EditFunctionKeyParkAndOrbit != null &&
                    this.EditFunctionKeyParkAndOrbit.Equals(input.EditFunctionKeyParkAndOrbit))
                ) && 
                (
                    this.EditFunctionKeyPhoneContact == input.EditFunctionKeyPhoneContact ||
                    (this.EditFunctionKeyPhoneContact != null &&
                    this.EditFunctionKeyPhoneContact.Equals(input.EditFunctionKeyPhoneContact))
                ) && 
                (
                    this.EditFunctionKeyQuickDial == input.EditFunctionKeyQuickDial ||
                    (this.EditFunctionKeyQuickDial != null &&
                    this.EditFunctionKeyQuickDial.Equals(input.EditFunctionKeyQuickDial))
                ) && 
                (
                    this.EditFunctionKeySeperator == input.EditFunctionKeySeperator ||
                    (this.EditFunctionKeySeperator != null &&
                    this.EditFunctionKeySeperator.Equals(input.EditFunctionKeySeperator))
                ) && 
                (
                    this.EditFunctionKeySignalNumber == input.EditFunctionKeySignalNumber ||
                    (this.EditFunctionKeySignalNumber != null &&
                    this.EditFunctionKeySignalNumber.Equals(input.EditFunctionKeySignalNumber))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Repeated multiplication by 59 overflows int quickly. Even with the added hashes
            // ignored, 41 multiplied by 59 five times is about 29.3 billion, far past
            // int.MaxValue. The unchecked block makes the arithmetic wrap instead of throwing,
            // even in a build that enables overflow checking.
            unchecked // Overflow is fine, just wrap
            {
                // The seed is 41, so an instance with every member null hashes to 41. With only
                // one member set, whose hash is h, the result is 41 * 59 + h = 2419 + h.
                int hashCode = 41;
                // A null member is skipped rather than folded in as a placeholder value. The
                // result therefore depends on which members are set and in what order they are
                // visited, so a new member must be added at the same place here and in Equals.
                if (this.EditFunctionKeyBusyLampField != null)
                    hashCode = hashCode * 59 + this.EditFunctionKeyBusyLampField.GetHashCode();
                if (this.EditFunctionKeyCallList != null)
                    hashCode = hashCode * 59 + this.EditFunctionKeyCallList.GetHashCode();
                if (this.EditFunctionKeyCcbs != null)
                    hashCode = hashCode * 59 + this.EditFunctionKeyCcbs.GetHashCode();
                if (this.EditFunctionKeyDnd != null)
                    hashCode = hashCode * 59 + this.EditFunctionKeyDnd.GetHashCode();
                if (this.EditFunctionKeyDtmf != null)
                    hashCode = hashCode * 59 + this.EditFunctionKeyDtmf.GetHashCode();
                if (this.EditFunctionKeyForwardCall != null)
                    hashCode = hashCode * 59 + this.EditFunctionKeyForwardCall.GetHashCode();
                if (this.EditFunctionKeyForwardNumberUnconditional != null)
                    hashCode = hashCode * 59 + this.EditFunctionKeyForwardNumberUnconditional.GetHashCode();
                if (this.EditFunctionKeyForwardToTarget != null)
                    hashCode = hashCode * 59 + this.EditFunctionKeyForwardToTarget.GetHashCode();
                if (this.EditFunctionKeyGenericUrl != null)
                    hashCode = hashCode * 59 + this.EditFunctionKeyGenericUrl.GetHashCode();
                if (this.EditFunctionKeyGroupLogin != null)
                    hashCode = hashCode * 59 + this.EditFunctionKeyGroupLogin.GetHashCode();
                if (this.EditFunctionKeyModuleActivation != null)
                    hashCode = hashCode * 59 + this.EditFunctionKeyModuleActivation.GetHashCode();
                if (this.EditFunctionKeyParkAndOrbit != null)
                    hashCode = hashCode * 59 + this.EditFunctionKeyParkAndOrbit.GetHashCode();
                if (this.EditFunctionKeyPhoneContact != null)
                    hashCode = hashCode * 59 + this.EditFunctionKeyPhoneContact.GetHashCode();
                if (this.EditFunctionKeyQuickDial != null)
                    hashCode = hashCode * 59 + this.EditFunctionKeyQuickDial.GetHashCode();
                if (this.EditFunctionKeySeperator != null)
                    hashCode = hashCode * 59 + this.EditFunctionKeySeperator.GetHashCode();
                if (this.EditFunctionKeySignalNumber != null)
                    hashCode = hashCode * 59 + this.EditFunctionKeySignalNumber.GetHashCode();
                // Equal instances have the same members set and those members compare equal, so
                // they give the same hash only if each sub-object's GetHashCode agrees with its
                // Equals.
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
            // The iterator ends at once, so validation of this object yields an empty sequence and
            // always passes. The sub-objects are not validated through this method.
            yield break;
        }
    }
}
