/*
 * Describes one soft phone by an id, a codec list held as a single string, and a NAT type of
 * SoftPhoneNatType. The one-argument constructor fills in the codec text "alaw, ulaw" and
 * DEFAULT_NATTYPE. The no-argument constructor chains to it with an empty id, so both start with
 * the defaults rather than nulls for codecs and the NAT type. The static defaultNatType field, set
 * in the static constructor, backs the DEFAULT_NATTYPE property those constructors read. equals
 * and hashCode cover codecs, natType and softPhoneId, and the setters can replace any of them
 * later.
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
	public class SoftPhoneSetting : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		// Backs DEFAULT_NATTYPE; set once in the static constructor to DEFAULT.
		internal static global::de.cyteren.integration.uci.java.v30.values.SoftPhoneNatType defaultNatType;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		private string softPhoneId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		private string codecs;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		private global::de.cyteren.integration.uci.java.v30.values.SoftPhoneNatType natType;

		// The one-argument constructor passes the same text as a literal rather than through this
		// constant, so editing the constant alone does not change that constructor's default.
		public const string DEFAULT_CODECS = "alaw, ulaw";

		[HideFromJava]
		protected SoftPhoneSetting(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject((object)this, info);
		}

		[LineNumberTable(new byte[] { 159, 180, 104, 103, 103, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SoftPhoneSetting(string softPhoneId, string codecs, global::de.cyteren.integration.uci.java.v30.values.SoftPhoneNatType natType)
		{
			this.softPhoneId = softPhoneId;
			this.codecs = codecs;
			this.natType = natType;
		}

		[LineNumberTable(new byte[] { 159, 187, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SoftPhoneSetting(string softPhoneId)
			: this(softPhoneId, "alaw, ulaw", global::de.cyteren.integration.uci.java.v30.types.SoftPhoneSetting.DEFAULT_NATTYPE)
		{
		}

		[LineNumberTable(new byte[] { 159, 191, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SoftPhoneSetting()
			: this("")
		{
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::de.cyteren.integration.uci.java.v30.values.SoftPhoneNatType DEFAULT_NATTYPE
		{
			[HideFromJava]
			get
			{
				return defaultNatType;
			}
		}

		public virtual string getSoftPhoneId()
		{
			return softPhoneId;
		}

		public virtual void setSoftPhoneId(string softPhoneId)
		{
			this.softPhoneId = softPhoneId;
		}

		public virtual string getCodecs()
		{
			return codecs;
		}

		public virtual void setCodecs(string codecs)
		{
			this.codecs = codecs;
		}

		public virtual global::de.cyteren.integration.uci.java.v30.values.SoftPhoneNatType getNatType()
		{
			return natType;
		}

		public virtual void setNatType(global::de.cyteren.integration.uci.java.v30.values.SoftPhoneNatType natType)
		{
			this.natType = natType;
		}

		[LineNumberTable(new byte[] { 52, 99, 98, 124, 124, 124 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Uses the same 31-multiplier accumulation as the other value objects here, in the
			// order codecs, natType, softPhoneId. With the no-argument defaults, the empty id adds
			// 0 in the last step, giving 31 * (31 * (31 + hash(codecs)) + hash(natType)).
			int num = 1;
			int num2 = 31;
			int num3 = ((codecs != null) ? global::java.lang.String.instancehelper_hashCode(codecs) : 0);
			num = num2 * num + num3;
			num2 = 31;
			// A null natType contributes 0; otherwise the value comes from the object's own
			// hashCode. equals compares natType by reference, and the same reference always yields
			// the same hash.
			num3 = ((natType == null) ? 0 : natType.hashCode());
			num = num2 * num + num3;
			num2 = 31;
			num3 = ((softPhoneId != null) ? global::java.lang.String.instancehelper_hashCode(softPhoneId) : 0);
			return num2 * num + num3;
		}

		[LineNumberTable(new byte[] { 65, 100, 130, 99, 130, 110, 130, 103, 104, 104, 130, 115, 130, 110, 130, 104, 104, 130, 115, 130 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			SoftPhoneSetting softPhoneSetting = this;
			if ((object)this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			if (softPhoneSetting.GetType() != obj.GetType())
			{
				return false;
			}
			SoftPhoneSetting softPhoneSetting2 = (SoftPhoneSetting)obj;
			if (codecs == null)
			{
				if (softPhoneSetting2.codecs != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(codecs, softPhoneSetting2.codecs))
			{
				return false;
			}
			// Compares natType by reference, so two settings match only when they hold the very
			// same SoftPhoneNatType object. Instances built with DEFAULT_NATTYPE share that object
			// and therefore compare equal on this field.
			if (natType != softPhoneSetting2.natType)
			{
				return false;
			}
			if (softPhoneId == null)
			{
				if (softPhoneSetting2.softPhoneId != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(softPhoneId, softPhoneSetting2.softPhoneId))
			{
				return false;
			}
			return true;
		}

		[LineNumberTable(150)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// natType is appended as an object, so its own toString supplies the text, and a null
			// prints as null.
			return new global::java.lang.StringBuilder().append("SoftPhoneSetting [softPhoneId=").append(softPhoneId)
				.append(", codecs=")
				.append(codecs)
				.append(", natType=")
				.append((object)natType)
				.append("]")
				.toString();
		}

		[LineNumberTable(26)]
		static SoftPhoneSetting()
		{
			// Runs once, before the first use of the class; the defaulting constructors depend on
			// it through DEFAULT_NATTYPE.
			defaultNatType = global::de.cyteren.integration.uci.java.v30.values.SoftPhoneNatType.DEFAULT;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(SoftPhoneSetting value)
		{
			global::java.io.Serializable result = default(global::java.io.Serializable);
			result.__n419d09ce27d40ccf8a2fb2a7 = value;
			// Wraps this instance in the java.io.Serializable struct for code that expects that
			// interface type.
			return result;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject((object)this, info);
		}

		// Forwards to the protected virtual overload so that a subclass override also runs during
		// .NET serialization.
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}
	}
}
