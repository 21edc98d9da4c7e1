/*
 * Describes one call redirection: the called number and group it applies to, its type, whether it
 * is on, where calls go and after how long, plus the mailboxes and last destinations on record.
 * Unlike most value objects here, it has setters for groupRedirect, enabled, destinationType,
 * destination and timeout. A caller can edit those and pass the object on, while the other fields
 * stay as delivered. Serialization in both directions goes through the IKVM helper.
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
	/// A call redirection of the user or a group.
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class RedirectSetting : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string calledNumberId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string calledNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string groupId;

		// Stored independently of groupId; nothing here ties setting this flag to groupId being
		// non-null.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool groupRedirect;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal RedirectSettingType type;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool enabled;

		// Destination type and destination are set by separate calls and nothing keeps them
		// consistent, so changing one leaves the other as it was.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal RedirectSettingDestinationType destinationType;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string destination;

		// Plain int with no unit or range check here; 0 is also what a value that was never
		// delivered reads as.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int timeout;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		[Signature("Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/Mailbox;>;")]
		internal global::java.util.List mailboxes;

		// Read-only, unlike destination: setDestination does not update these two fields, so after
		// an edit they still show the earlier values.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string lastDestinationNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string lastDestinationMailbox;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RedirectSetting()
		{
		}

		[HideFromJava]
		protected RedirectSetting(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual string getCalledNumberId()
		{
			return calledNumberId;
		}

		public virtual string getCalledNumber()
		{
			return calledNumber;
		}

		public virtual string getGroupId()
		{
			return groupId;
		}

		public virtual bool isGroupRedirect()
		{
			return groupRedirect;
		}

		public virtual void setGroupRedirect(bool groupRedirect)
		{
			this.groupRedirect = groupRedirect;
		}

		public virtual RedirectSettingType getType()
		{
			return type;
		}

		public virtual bool isEnabled()
		{
			return enabled;
		}

		public virtual void setEnabled(bool enabled)
		{
			this.enabled = enabled;
		}

		public virtual RedirectSettingDestinationType getDestinationType()
		{
			return destinationType;
		}

		public virtual void setDestinationType(RedirectSettingDestinationType destinationType)
		{
			this.destinationType = destinationType;
		}

		public virtual string getDestination()
		{
			return destination;
		}

		// Accepts any string, including null or empty, without checking it against
		// destinationType.
		public virtual void setDestination(string destination)
		{
			this.destination = destination;
		}

		public virtual int getTimeout()
		{
			return timeout;
		}

		// Stores any int, including negative values, without validation.
		public virtual void setTimeout(int timeout)
		{
			this.timeout = timeout;
		}

		// Returns the stored list of Mailbox objects, not a copy, and null if unset.
		[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/Mailbox;>;")]
		public virtual global::java.util.List getMailboxes()
		{
			return mailboxes;
		}

		public virtual string getLastDestinationNumber()
		{
			return lastDestinationNumber;
		}

		public virtual string getLastDestinationMailbox()
		{
			return lastDestinationMailbox;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(RedirectSetting obj)
		{
			return global::java.io.Serializable.Cast(obj);
		}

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
