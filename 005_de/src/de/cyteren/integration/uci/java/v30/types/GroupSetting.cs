/*
 * Holds one group membership record for RPC transfer: identifying strings, a logged-on flag and
 * the group's phone numbers. Only loggedOn has a public setter, so it is the one field a caller
 * can change through the public API. The other fields come from deserialization, which both the
 * protected constructor and GetObjectData route through the IKVM helper.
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
	/// A group the user belongs to and whether the user is logged on to it.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class GroupSetting : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string id;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string name;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string logonId;

		// Plain bool, so a record whose flag was never delivered reads as false, that is, not
		// logged on.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool loggedOn;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		[Signature("Ljava/util/List<Ljava/lang/String;>;")]
		internal global::java.util.List phoneNumbers;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GroupSetting()
		{
		}

		[HideFromJava]
		protected GroupSetting(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual string getId()
		{
			return id;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual string getLogonId()
		{
			return logonId;
		}

		public virtual bool isLoggedOn()
		{
			return loggedOn;
		}

		// Changes only this object's field; nothing here passes the new value on, so the object
		// itself has to be sent on for the change to matter elsewhere.
		public virtual void setLoggedOn(bool loggedOn)
		{
			this.loggedOn = loggedOn;
		}

		// Returns the stored list reference, not a copy, and null if unset; its String element
		// type is declared only by the Signature attribute.
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		public virtual global::java.util.List getPhoneNumbers()
		{
			return phoneNumbers;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(GroupSetting obj)
		{
			return global::java.io.Serializable.Cast(obj);
		}

		// The explicit ISerializable.GetObjectData forwards here, so a subclass override changes
		// what .NET serialization stores.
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
