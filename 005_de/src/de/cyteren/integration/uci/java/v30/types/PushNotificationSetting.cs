/*
 * Holds a push service name and a push token as a mutable value object that both the Java-style
 * and the .NET serialization paths can carry. The constructor or the setters fill the two strings.
 * equals, hashCode and toString compare, hash and print exactly those two fields, so two instances
 * with the same strings, nulls included, behave as the same key. The ISerializable constructor and
 * GetObjectData pass the field state through the runtime Serialization helper, one in each
 * direction.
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
	public class PushNotificationSetting : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		private string pushService;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		private string pushToken;

		[HideFromJava]
		protected PushNotificationSetting(SerializationInfo info, StreamingContext context)
		{
			// Fills pushService and pushToken from the SerializationInfo that GetObjectData wrote;
			// no other constructor code runs on this path.
			Serialization.readObject((object)this, info);
		}

		[LineNumberTable(new byte[] { 159, 170, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PushNotificationSetting()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 174, 104, 103, 103 })]
		public PushNotificationSetting(string pushService, string pushToken)
		{
			this.pushService = pushService;
			this.pushToken = pushToken;
		}

		public virtual string getPushService()
		{
			return pushService;
		}

		public virtual void setPushService(string pushService)
		{
			this.pushService = pushService;
		}

		public virtual string getPushToken()
		{
			return pushToken;
		}

		public virtual void setPushToken(string pushToken)
		{
			this.pushToken = pushToken;
		}

		[LineNumberTable(new byte[] { 5, 100, 130, 113, 162, 135, 127, 6, 130 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			PushNotificationSetting pushNotificationSetting = this;
			if ((object)this == o)
			{
				return true;
			}
			// Requires an exact runtime type match, so a subclass instance never equals a
			// PushNotificationSetting, even with the same strings.
			if (o == null || pushNotificationSetting.GetType() != o.GetType())
			{
				return false;
			}
			PushNotificationSetting pushNotificationSetting2 = (PushNotificationSetting)o;
			// Null-safe comparison: two null services match, a null and a non-null do not, and
			// otherwise Java string content equality decides.
			if ((pushService != null) ? !global::java.lang.String.instancehelper_equals(pushService, pushNotificationSetting2.pushService) : (pushNotificationSetting2.pushService != null))
			{
				return false;
			}
			return (pushToken != null) ? global::java.lang.String.instancehelper_equals(pushToken, pushNotificationSetting2.pushToken) : (pushNotificationSetting2.pushToken == null);
		}

		[LineNumberTable(new byte[] { 23, 119, 124 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			int num = ((pushService != null) ? global::java.lang.String.instancehelper_hashCode(pushService) : 0);
			// Example: pushService "a" (hash 97) and a null token give 31 * 97 + 0 = 3007, and
			// both fields null give 0. The int arithmetic wraps on overflow in the default
			// unchecked context.
			return 31 * num + ((pushToken != null) ? global::java.lang.String.instancehelper_hashCode(pushToken) : 0);
		}

		[LineNumberTable(new byte[] { 30, 107, 126, 126, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			global::java.lang.StringBuilder obj = new global::java.lang.StringBuilder("PushNotificationSetting{");
			// A null field prints as the text null between the quotes, because
			// java.lang.StringBuilder.append writes that for a null string; the token is printed
			// in full.
			obj.append("pushService='").append(pushService).append('\'');
			obj.append(", pushToken='").append(pushToken).append('\'');
			obj.append('}');
			return obj.toString();
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(PushNotificationSetting value)
		{
			global::java.io.Serializable result = default(global::java.io.Serializable);
			// Wraps this instance in the java.io.Serializable struct so it can be passed where
			// that interface type is expected.
			result.__n419d09ce27d40ccf8a2fb2a7 = value;
			return result;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject((object)this, info);
		}

		// .NET serialization calls this explicit interface member, which forwards to the protected
		// virtual overload so that a subclass override still runs.
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}
	}
}
