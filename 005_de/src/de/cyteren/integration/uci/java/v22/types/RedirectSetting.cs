/*
 * Carries one redirect configuration as a serializable RPC value object. It records what kind of
 * redirect it is, which called number and group it belongs to, whether it is enabled, where it
 * points (a destination and its type, a mailbox list, a timeout), and the last destination mailbox
 * and number. Several fields carry minVersion or maxVersion entries in their RPC attributes. Two
 * of them also carry alternative value names. equals, hashCode and toString each cover every one
 * of the eleven fields, and the ISerializable members pass the object to IKVM's Java serialization
 * helpers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v22.types
{

	[SerializableAttribute()]
	[Implements(new string[] {
		"java.io.Serializable"})]
	[de.cyteren.com.rpc.annotation.RpcValueObjectAttribute()]
	public class RedirectSetting : global::java.lang.Object, global::java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		
		// Java serialization stamp. Changing it breaks reading streams written with the old value.
		private const long serialVersionUID = (long)0x1L;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private de.cyteren.integration.uci.java.v22.values.RedirectSettingType type;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private string calledNumber;

		// Its RpcValue attribute carries minVersion 22, as do the attributes of
		// lastDestinationMailbox and lastDestinationNumber. The other plainly marked fields have
		// no version entry.
		[de.cyteren.com.rpc.annotation.RpcValueAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 22 })]
		private string calledNumberId;

		// Two RpcValue entries apply here. One has maxVersion 21 and names the value isGroupCall
		// with rpcType Boolean. The other has minVersion 22 and no rename. The field itself is a
		// string, and nothing in this class converts between it and a Boolean.
		[de.cyteren.com.rpc.annotation.RpcValuesAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValues;", "value", new object[] { (byte)91,
			new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "value", "isGroupCall", "rpcType", new object[] { (byte)101, "Lde/cyteren/com/rpc/annotation/RpcValueType, uci-all/net, Version=0/0/0/0, Culture=neutral, PublicKeyToken=9059f27aa1ae4da0;", "Boolean" }, "maxVersion", 21 },
			new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 22 } } })]
		private string groupId;

		// Also paired: the entry with maxVersion 21 names the value isEnabled, and the entry with
		// minVersion 22 has no rename.
		[de.cyteren.com.rpc.annotation.RpcValuesAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValues;", "value", new object[] { (byte)91,
			new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "value", "isEnabled", "maxVersion", 21 },
			new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 22 } } })]
		private bool enabled;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private de.cyteren.integration.uci.java.v22.values.RedirectSettingDestinationType destinationType;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private string destination;

		// The Signature attribute records List<Mailbox> for Java callers. The .NET field is a raw
		// java.util.List, so element types are not checked here.
		[Signature("Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/Mailbox;>;")]
		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private global::java.util.List mailboxes;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private int timeout;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 22 })]
		private string lastDestinationMailbox;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 22 })]
		private string lastDestinationNumber;

		[LineNumberTable(new byte[]
			{
				159, 165, 232, 85, 235, 85, 235, 82,
				203
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RedirectSetting()
		{
			// Four string fields start as empty strings. calledNumber, calledNumberId, type,
			// destinationType and mailboxes start as null, enabled starts false and timeout 0.
			// Because groupId starts as "", a new instance is not a group redirect.
			groupId = "";
			destination = "";
			lastDestinationMailbox = "";
			lastDestinationNumber = "";
		}

		[LineNumberTable(92)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Null references print as the text null, and the mailbox list prints through its own
			// toString.
			return new global::java.lang.StringBuilder().append("RedirectSetting [type=").append(type).append(", calledNumber=").append(calledNumber).append(", calledNumberId=").append(calledNumberId).append(", groupId=").append(groupId).append(", enabled=").append(enabled).append(", destinationType=").append(destinationType).append(", destination=").append(destination).append(", mailboxes=").append(mailboxes).append(", timeout=").append(timeout).append(", lastDestinationMailbox=").append(lastDestinationMailbox).append(", lastDestinationNumber=").append(lastDestinationNumber).append("]").toString();
		}

		public virtual de.cyteren.integration.uci.java.v22.values.RedirectSettingType getType()
		{
			return type;
		}

		public virtual void setType(de.cyteren.integration.uci.java.v22.values.RedirectSettingType type)
		{
			this.type = type;
		}

		public virtual string getCalledNumber()
		{
			return calledNumber;
		}

		public virtual void setCalledNumber(string calledNumber)
		{
			this.calledNumber = calledNumber;
		}

		public virtual bool isEnabled()
		{
			return enabled;
		}

		public virtual void setEnabled(bool enabled)
		{
			this.enabled = enabled;
		}

		public virtual de.cyteren.integration.uci.java.v22.values.RedirectSettingDestinationType getDestinationType()
		{
			return destinationType;
		}

		public virtual void setDestinationType(de.cyteren.integration.uci.java.v22.values.RedirectSettingDestinationType destinationType)
		{
			this.destinationType = destinationType;
		}

		public virtual string getDestination()
		{
			return destination;
		}

		public virtual void setDestination(string destination)
		{
			this.destination = destination;
		}

		[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/Mailbox;>;")]
		public virtual global::java.util.List getMailboxes()
		{
			return mailboxes;
		}

		[Signature("(Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/Mailbox;>;)V")]
		public virtual void setMailboxes(global::java.util.List mailboxes)
		{
			// Keeps the caller's list object, not a copy. Later changes to that list affect
			// toString, equals and hashCode.
			this.mailboxes = mailboxes;
		}

		public virtual int getTimeout()
		{
			return timeout;
		}

		public virtual void setTimeout(int timeout)
		{
			this.timeout = timeout;
		}

		[LineNumberTable((ushort)156)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isGroupRedirect()
		{
			// Same rule as for a phone number: null or "" gives false, and any other string, even
			// whitespace, gives true.
			return groupId != null && !global::java.lang.String.instancehelper_equals("", groupId);
		}

		public virtual string getGroupId()
		{
			return groupId;
		}

		public virtual void setGroupId(string groupId)
		{
			this.groupId = groupId;
		}

		public virtual string getLastDestinationMailbox()
		{
			return lastDestinationMailbox;
		}

		public virtual void setLastDestinationMailbox(string lastDestinationMailbox)
		{
			this.lastDestinationMailbox = lastDestinationMailbox;
		}

		public virtual string getLastDestinationNumber()
		{
			return lastDestinationNumber;
		}

		public virtual void setLastDestinationNumber(string lastDestinationNumber)
		{
			this.lastDestinationNumber = lastDestinationNumber;
		}

		public virtual string getCalledNumberId()
		{
			return calledNumberId;
		}

		public virtual void setCalledNumberId(string calledNumberId)
		{
			this.calledNumberId = calledNumberId;
		}

		[LineNumberTable(new byte[]
			{
				160, 79, 99, 98, 124, 124, 124, 124,
				122, 124, 117, 103, 117, 103, 124, 108,
				124
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Folds the eleven fields in alphabetical name order with the 31 multiplier, null
			// counting as 0. enabled adds 1231 for true and 1237 for false, the constants
			// java.lang.Boolean.hashCode uses. For example, with calledNumber, calledNumberId,
			// destination and destinationType all null, num reaches 31^4 = 923521; enabled true
			// then gives 31 * 923521 + 1231 = 28630382.
			int num = 1;
			num = 31 * num + ((calledNumber != null) ? global::java.lang.String.instancehelper_hashCode(calledNumber) : 0);
			num = 31 * num + ((calledNumberId != null) ? global::java.lang.String.instancehelper_hashCode(calledNumberId) : 0);
			num = 31 * num + ((destination != null) ? global::java.lang.String.instancehelper_hashCode(destination) : 0);
			num = 31 * num + ((!(destinationType == null)) ? destinationType.hashCode() : 0);
			num = 31 * num + (enabled ? 1231 : 1237);
			num = 31 * num + ((groupId != null) ? global::java.lang.String.instancehelper_hashCode(groupId) : 0);
			num = 31 * num + ((lastDestinationMailbox != null) ? global::java.lang.String.instancehelper_hashCode(lastDestinationMailbox) : 0);
			num = 31 * num + ((lastDestinationNumber != null) ? global::java.lang.String.instancehelper_hashCode(lastDestinationNumber) : 0);
			num = 31 * num + ((!(mailboxes == null)) ? mailboxes.hashCode() : 0);
			num = 31 * num + timeout;
			num = 31 * num + ((!(type == null)) ? type.hashCode() : 0);
			return num;
		}

		[LineNumberTable(new byte[]
			{
				160, 99, 100, 130, 99, 130, 110, 130,
				103, 104, 104, 130, 115, 130, 104, 104,
				130, 115, 130, 104, 104, 130, 115, 130,
				110, 130, 110, 130, 104, 104, 130, 115,
				130, 104, 104, 130, 115, 130, 104, 104,
				130, 115, 130, 104, 104, 130, 115, 130,
				110, 130, 110, 130
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// Exact runtime type match is required, so a subclass instance never equals a
			// RedirectSetting.
			if (base.GetType() != obj.GetType())
			{
				return false;
			}
			RedirectSetting redirectSetting2 = (RedirectSetting)obj;
			// Each string field follows the same rule: both null is equal, one null is not,
			// otherwise case-sensitive Java string equality. The checks run in the same order as
			// hashCode and return false at the first mismatch.
			if (calledNumber == null)
			{
				if (redirectSetting2.calledNumber != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(calledNumber, redirectSetting2.calledNumber))
			{
				return false;
			}
			if (calledNumberId == null)
			{
				if (redirectSetting2.calledNumberId != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(calledNumberId, redirectSetting2.calledNumberId))
			{
				return false;
			}
			if (destination == null)
			{
				if (redirectSetting2.destination != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(destination, redirectSetting2.destination))
			{
				return false;
			}
			// destinationType and type are compared with != rather than equals. enabled and
			// timeout are compared as plain values.
			if (destinationType != redirectSetting2.destinationType)
			{
				return false;
			}
			if (enabled != redirectSetting2.enabled)
			{
				return false;
			}
			if (groupId == null)
			{
				if (redirectSetting2.groupId != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(groupId, redirectSetting2.groupId))
			{
				return false;
			}
			if (lastDestinationMailbox == null)
			{
				if (redirectSetting2.lastDestinationMailbox != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(lastDestinationMailbox, redirectSetting2.lastDestinationMailbox))
			{
				return false;
			}
			if (lastDestinationNumber == null)
			{
				if (redirectSetting2.lastDestinationNumber != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(lastDestinationNumber, redirectSetting2.lastDestinationNumber))
			{
				return false;
			}
			// A non-null mailboxes list uses java.util.List.equals, which by the List contract
			// means the same elements in the same order. Two null lists count as equal.
			if (mailboxes == null)
			{
				if (redirectSetting2.mailboxes != null)
				{
					return false;
				}
			}
			else if (!mailboxes.equals(redirectSetting2.mailboxes))
			{
				return false;
			}
			if (timeout != redirectSetting2.timeout)
			{
				return false;
			}
			if (type != redirectSetting2.type)
			{
				return false;
			}
			return true;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Hands the object to IKVM's Java serialization bridge to fill info.
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Forwards to the protected virtual method, so a subclass can override what is
			// written.
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected RedirectSetting(SerializationInfo info, StreamingContext context)
		{
			// This is the deserialization constructor. It does not run the public constructor's
			// empty-string defaults, so fields hold only what readObject restores.
			global::ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
