/*
 * Carries a phone number entry with an id, the number text and a group id, and each of the three
 * is tagged with the RpcValue attribute. isGroupNumber derives group membership from groupId
 * alone, treating null and the empty string alike. equals and hashCode cover all three fields, and
 * toString lists them. Serialization is handed to the IKVM runtime helpers as in the other value
 * types here.
 */
using System;
using System.Runtime.Serialization;

namespace de.cyteren.integration.uci.java.v30.types
{
	[Serializable]
	[global::de.cyteren.com.rpc.annotation.RpcValueObject(new object[] {
		(byte)64,
		"Lde/cyteren/com/rpc/annotation/RpcValueObject;"
	})]
	[global::IKVM.Attributes.Implements(new string[] {
		"java.io.Serializable"
	})]
	public class PhoneNumber : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string id;
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string number;
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string groupId;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 164, 232, 78
		})]
		public PhoneNumber() {
			// A new instance starts with an empty group id rather than null, so isGroupNumber is
			// false until setGroupId stores a non-empty value.
			groupId = "";
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(41)]
		public override string toString() {
			// Null fields appear as the text null, so a fresh instance prints its id and number as
			// null and its groupId as an empty value.
			return new global::java.lang.StringBuilder().append("PhoneNumber [id=").append(id).append(", number=").append(number).append(", groupId=").append(groupId).append("]").toString();
		}

		public virtual string getId() {
			return id;
		}

		public virtual void setId(string id) {
			this.id = id;
		}

		public virtual string getGroupId() {
			return groupId;
		}

		public virtual void setGroupId(string groupId) {
			this.groupId = groupId;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(61)]
		public virtual bool isGroupNumber() {
			// True only when groupId is neither null nor the empty string. For example, a fresh
			// instance with groupId "" gives false, after setGroupId(null) it is still false, and
			// after setGroupId("7") it is true. A groupId of only spaces also counts as a group
			// number.
			return (groupId == null || global::java.lang.String.instancehelper_equals("", (object)groupId) ? 0 : 1) != 0;
		}

		public virtual string getNumber() {
			return number;
		}

		public virtual void setNumber(string number) {
			this.number = number;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			24, 99, 98, 124, 124,
			124
		})]
		public override int hashCode() {
			int num = 1;
			// Uses 31-multiplier hashing with null adding 0. An empty string's hash is also 0, so
			// the groupId values "" and null give the same hash code even though equals tells them
			// apart.
			num = 31 * num + (groupId != null ? global::java.lang.String.instancehelper_hashCode(groupId) : 0);
			num = 31 * num + (id != null ? global::java.lang.String.instancehelper_hashCode(id) : 0);
			num = 31 * num + (number != null ? global::java.lang.String.instancehelper_hashCode(number) : 0);
			return num;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			34, 100, 130, 99, 130, 110, 130, 103, 104, 104,
			130, 115, 130, 104, 104, 130, 115, 130, 104, 104,
			130, 115, 130
		})]
		public override bool equals(object obj) {
			PhoneNumber phoneNumber = this;
			if ((object)this == obj) {
				return true;
			}
			if (obj == null) {
				return false;
			}
			if ((object)phoneNumber.GetType() != (object)obj.GetType()) {
				return false;
			}
			PhoneNumber phoneNumber2 = (PhoneNumber)obj;
			// Fields are compared exactly, so an instance with groupId "" is not equal to one with
			// groupId null, although isGroupNumber returns false for both.
			if (groupId == null) {
				if (phoneNumber2.groupId != null) {
					return false;
				}
			} else if (!global::java.lang.String.instancehelper_equals(groupId, (object)phoneNumber2.groupId)) {
				return false;
			}
			if (id == null) {
				if (phoneNumber2.id != null) {
					return false;
				}
			} else if (!global::java.lang.String.instancehelper_equals(id, (object)phoneNumber2.id)) {
				return false;
			}
			if (number == null) {
				if (phoneNumber2.number != null) {
					return false;
				}
			} else if (!global::java.lang.String.instancehelper_equals(number, (object)phoneNumber2.number)) {
				return false;
			}
			return true;
		}

		[global::IKVM.Attributes.HideFromJava]
		public static implicit operator global::java.io.Serializable(PhoneNumber arg_06_0) {
			// Lets a PhoneNumber be used as a java.io.Serializable through the IKVM
			// Serializable.Cast helper.
			return global::java.io.Serializable.Cast(arg_06_0);
		}

		[global::System.Security.SecurityCritical]
		[global::IKVM.Attributes.HideFromJava]
		protected virtual void GetObjectData(SerializationInfo arg_06_0, StreamingContext arg_06_1) {
			// The IKVM runtime writes the object's state into the SerializationInfo. The explicit
			// ISerializable implementation below forwards here.
			global::ikvm.@internal.Serialization.writeObject(this, arg_06_0);
		}

		void ISerializable.GetObjectData(SerializationInfo arg_06_0, StreamingContext arg_06_1) {
			GetObjectData(arg_06_0, arg_06_1);
		}

		[global::IKVM.Attributes.HideFromJava]
		protected PhoneNumber(SerializationInfo arg_06_0, StreamingContext arg_06_1) {
			// Deserialization constructor: the fields come from readObject, and the public
			// constructor, with its empty-string default for groupId, does not run on this path.
			global::ikvm.@internal.Serialization.readObject(this, arg_06_0);
		}
	}
}
