/*
 * Describes one function key of the user as an RPC value object: its position, type, state,
 * contact numbers and addresses, and a UserState. Every field is annotated with RpcValue and
 * minVersion 30, and all of them are read-only from outside the assembly. Values therefore come
 * from internal field access or from the serialization constructor, which restores them through
 * the IKVM runtime. FunctionKeySearchResult collects these objects in a map.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using de.cyteren.com.rpc.annotation;
using de.cyteren.integration.uci.java.v30.values;

namespace de.cyteren.integration.uci.java.v30.types
{
	/// <summary>
	/// A function key of the user: its type, target and state.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class FunctionKey : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		// A string id, and null on a new instance.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string id;

		// Primitive int, so an unset position reads as 0.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int position;

		// The type, state and userState fields hold references to their value types and are null
		// until assigned.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal FunctionKeyType type;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal FunctionKeyState state;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string name;

		// Each number and address field is an independent string; none of them is derived from
		// another, and any of them may be null.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string phoneNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string phoneNumber2;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string internalPhoneNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string homePhoneNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string mobilePhoneNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string fax;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string email;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string chatId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string imageHash;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal UserState userState;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FunctionKey()
		{
		}

		// Runs during .NET deserialization; readObject fills all fifteen fields from info.
		[HideFromJava]
		protected FunctionKey(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		// This getter and the ones below return the stored field directly, with no defaulting of
		// null values.
		public virtual string getId()
		{
			return id;
		}

		public virtual int getPosition()
		{
			return position;
		}

		public virtual FunctionKeyType getType()
		{
			return type;
		}

		public virtual FunctionKeyState getState()
		{
			return state;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual string getPhoneNumber()
		{
			return phoneNumber;
		}

		public virtual string getPhoneNumber2()
		{
			return phoneNumber2;
		}

		public virtual string getInternalPhoneNumber()
		{
			return internalPhoneNumber;
		}

		public virtual string getHomePhoneNumber()
		{
			return homePhoneNumber;
		}

		public virtual string getMobilePhoneNumber()
		{
			return mobilePhoneNumber;
		}

		public virtual string getFax()
		{
			return fax;
		}

		public virtual string getEmail()
		{
			return email;
		}

		public virtual string getChatId()
		{
			return chatId;
		}

		public virtual string getImageHash()
		{
			return imageHash;
		}

		public virtual UserState getUserState()
		{
			return userState;
		}

		// Lets an instance be passed wherever java.io.Serializable is expected without an explicit
		// cast.
		[HideFromJava]
		public static implicit operator global::java.io.Serializable(FunctionKey obj)
		{
			return global::java.io.Serializable.Cast(obj);
		}

		// The explicit ISerializable method forwards here, so a subclass override controls what is
		// written.
		[System.Security.SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.writeObject((object)this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}
	}
}
