/*
 * Holds a single SIP user id, tagged with the RpcValue attribute and a minVersion value of 30.
 * Equality, hashing and the text form all depend on that one string, so two instances with the
 * same id are interchangeable as keys in hash-based collections. Serialization is handed to the
 * IKVM runtime's writeObject and readObject helpers.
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
	public class SoftPhoneRegistrationInfo : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;
		// The only state of the object. Stays null until setSipUserId is called, and the setter
		// stores any value, including null or an empty string.
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] {
			(byte)64,
			"Lde/cyteren/com/rpc/annotation/RpcValue;",
			"minVersion",
			30
		})]
		private string sipUserId;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 173, 104
		})]
		public SoftPhoneRegistrationInfo() {
		}

		public virtual string getSipUserId() {
			return sipUserId;
		}

		public virtual void setSipUserId(string sipUserId) {
			this.sipUserId = sipUserId;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			4, 99, 98, 124
		})]
		public override int hashCode() {
			int num = 1;
			// The result is 31 plus the string's hash. A null id gives 31, and "a", whose Java
			// string hash is 97, gives 128.
			num = 31 * num + (sipUserId != null ? global::java.lang.String.instancehelper_hashCode(sipUserId) : 0);
			return num;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			15, 100, 130, 99, 130, 110, 130, 103, 104, 104,
			130, 115, 130
		})]
		public override bool equals(object obj) {
			SoftPhoneRegistrationInfo softPhoneRegistrationInfo = this;
			if ((object)this == obj) {
				return true;
			}
			if (obj == null) {
				return false;
			}
			// Requires the exact same runtime type, so an instance of a subclass is never equal to
			// a plain SoftPhoneRegistrationInfo.
			if ((object)softPhoneRegistrationInfo.GetType() != (object)obj.GetType()) {
				return false;
			}
			SoftPhoneRegistrationInfo softPhoneRegistrationInfo2 = (SoftPhoneRegistrationInfo)obj;
			// Null matches only null, and other ids are compared with case-sensitive String
			// equality, so "Alice" and "alice" are different.
			if (sipUserId == null) {
				if (softPhoneRegistrationInfo2.sipUserId != null) {
					return false;
				}
			} else if (!global::java.lang.String.instancehelper_equals(sipUserId, (object)softPhoneRegistrationInfo2.sipUserId)) {
				return false;
			}
			return true;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(90)]
		public override string toString() {
			// A null id is written as the text null, for example SoftPhoneRegistrationInfo
			// [sipUserId=null].
			return new global::java.lang.StringBuilder().append("SoftPhoneRegistrationInfo [sipUserId=").append(sipUserId).append("]").toString();
		}

		[global::IKVM.Attributes.HideFromJava]
		public static implicit operator global::java.io.Serializable(SoftPhoneRegistrationInfo arg_06_0) {
			// Lets an instance be used as a java.io.Serializable through the IKVM
			// Serializable.Cast helper.
			return global::java.io.Serializable.Cast(arg_06_0);
		}

		[global::System.Security.SecurityCritical]
		[global::IKVM.Attributes.HideFromJava]
		protected virtual void GetObjectData(SerializationInfo arg_06_0, StreamingContext arg_06_1) {
			// The IKVM runtime writes sipUserId into the SerializationInfo. The explicit
			// ISerializable implementation below forwards here, so an override in a subclass is
			// reached as well.
			global::ikvm.@internal.Serialization.writeObject(this, arg_06_0);
		}

		void ISerializable.GetObjectData(SerializationInfo arg_06_0, StreamingContext arg_06_1) {
			GetObjectData(arg_06_0, arg_06_1);
		}

		[global::IKVM.Attributes.HideFromJava]
		protected SoftPhoneRegistrationInfo(SerializationInfo arg_06_0, StreamingContext arg_06_1) {
			// Deserialization constructor: readObject restores sipUserId, and the public
			// constructor does not run.
			global::ikvm.@internal.Serialization.readObject(this, arg_06_0);
		}
	}
}
