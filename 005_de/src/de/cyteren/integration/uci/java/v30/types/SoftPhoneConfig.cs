/*
 * Holds a SIP user id, password, address and port as a mutable value object with no field-taking
 * constructor, so the values are set one at a time through setters. equals and hashCode both walk
 * the four fields in the same order (sipIP, sipPassword, sipPort, sipUserId), which keeps equal
 * instances at equal hashes. toString prints every field but hides the password. .NET
 * serialization goes through the runtime Serialization helper in both directions.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;
using global::ikvm.@internal;
using de.cyteren.com.rpc.annotation;

namespace de.cyteren.integration.uci.java.v30.types
{
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class SoftPhoneConfig : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		private string sipUserId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		private string sipPassword;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		private string sipIP;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		private int sipPort;

		[HideFromJava]
		protected SoftPhoneConfig(SerializationInfo info, StreamingContext context)
		{
			// Restores all four fields from the SerializationInfo written by GetObjectData,
			// without running the public constructor.
			Serialization.readObject((object)this, info);
		}

		[LineNumberTable(new byte[] { 159, 179, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SoftPhoneConfig()
		{
		}

		public virtual string getSipUserId()
		{
			return sipUserId;
		}

		public virtual void setSipUserId(string sipUserId)
		{
			this.sipUserId = sipUserId;
		}

		public virtual string getSipPassword()
		{
			return sipPassword;
		}

		public virtual void setSipPassword(string sipPassword)
		{
			this.sipPassword = sipPassword;
		}

		// The realm accessors read and write the sipIP field. getRealm therefore returns whatever
		// setRealm or deserialization last stored there, and equals, hashCode and toString see
		// that value under the sipIP name.
		public virtual string getRealm()
		{
			return sipIP;
		}

		public virtual void setRealm(string realm)
		{
			sipIP = realm;
		}

		public virtual int getSipPort()
		{
			return sipPort;
		}

		// There is no range check, so any int, including 0 or a negative value, is stored as
		// given.
		public virtual void setSipPort(int sipPort)
		{
			this.sipPort = sipPort;
		}

		[LineNumberTable(new byte[] { 55, 99, 98, 124, 124, 108, 124 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Folds each field into an accumulator that starts at 1, using num = 31 * num +
			// fieldHash. Example: with all strings null and sipPort 5060, the steps give 31, 961,
			// 29791 + 5060 = 34851, and finally 31 * 34851 + 0 = 1080381.
			int num = 1;
			int num2 = 31;
			int num3 = ((sipIP != null) ? global::java.lang.String.instancehelper_hashCode(sipIP) : 0);
			num = num2 * num + num3;
			num2 = 31;
			num3 = ((sipPassword != null) ? global::java.lang.String.instancehelper_hashCode(sipPassword) : 0);
			num = num2 * num + num3;
			num = 31 * num + sipPort;
			num2 = 31;
			num3 = ((sipUserId != null) ? global::java.lang.String.instancehelper_hashCode(sipUserId) : 0);
			return num2 * num + num3;
		}

		[LineNumberTable(new byte[] { 69, 100, 130, 99, 130, 110, 130, 103, 104, 104, 130, 115, 130, 104, 104, 130, 115, 130, 110, 130, 104, 104, 130, 115, 130 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			SoftPhoneConfig softPhoneConfig = this;
			if ((object)this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// Requires an exact runtime type match, so a subclass never compares equal to this
			// class.
			if (softPhoneConfig.GetType() != obj.GetType())
			{
				return false;
			}
			SoftPhoneConfig softPhoneConfig2 = (SoftPhoneConfig)obj;
			// Each string field follows the same rule: null matches only null, and otherwise Java
			// string content equality decides. The first mismatch returns false without checking
			// the later fields.
			if (sipIP == null)
			{
				if (softPhoneConfig2.sipIP != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(sipIP, softPhoneConfig2.sipIP))
			{
				return false;
			}
			if (sipPassword == null)
			{
				if (softPhoneConfig2.sipPassword != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(sipPassword, softPhoneConfig2.sipPassword))
			{
				return false;
			}
			if (sipPort != softPhoneConfig2.sipPort)
			{
				return false;
			}
			if (sipUserId == null)
			{
				if (softPhoneConfig2.sipUserId != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(sipUserId, softPhoneConfig2.sipUserId))
			{
				return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(161)]
		public override string toString()
		{
			// The password appears as **** when set and as null when unset, so its content and
			// length never reach the text. The user id and address are printed as stored, and the
			// port as a number.
			return new global::java.lang.StringBuilder().append("SoftPhoneConfig [sipUserId=").append(sipUserId)
				.append(", sipPassword=")
				.append((sipPassword != null) ? "****" : null)
				.append(", sipIP=")
				.append(sipIP)
				.append(", sipPort=")
				.append(sipPort)
				.append("]")
				.toString();
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(SoftPhoneConfig value)
		{
			global::java.io.Serializable result = default(global::java.io.Serializable);
			// Wraps this instance in the java.io.Serializable struct for code that expects that
			// interface type.
			result.__n419d09ce27d40ccf8a2fb2a7 = value;
			return result;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject((object)this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Forwards to the protected virtual overload so that a subclass override also runs
			// during .NET serialization.
			GetObjectData(info, context);
		}
	}
}
