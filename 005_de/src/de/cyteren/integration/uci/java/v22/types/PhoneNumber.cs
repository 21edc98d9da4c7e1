/*
 * Carries a phone number as a serializable RPC value object made of three strings: an id, the
 * number text and a group id, where a non-empty group id marks a group number. equals, hashCode
 * and toString all cover the same three fields. The ISerializable members pass the object to
 * IKVM's Java serialization helpers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v22.types
{

	[Implements(new string[] {
		"java.io.Serializable"})]
	[SerializableAttribute()]
	[de.cyteren.com.rpc.annotation.RpcValueObjectAttribute()]
	public class PhoneNumber : global::java.lang.Object, global::java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		
		// Java serialization stamp. Changing it breaks reading streams written with the old value.
		private const long serialVersionUID = (long)0x1L;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private string id;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private string number;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private string groupId;

		[LineNumberTable(new byte[]
			{
				159, 158, 232, 78
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PhoneNumber()
		{
			// groupId starts as the empty string, so a new instance reports isGroupNumber() as
			// false. id and number start as null.
			groupId = "";
		}

		[LineNumberTable(35)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Null id or number prints as the text null, through java.lang.StringBuilder.append.
			return new global::java.lang.StringBuilder().append("PhoneNumber [id=").append(id).append(", number=").append(number).append(", groupId=").append(groupId).append("]").toString();
		}

		public virtual string getId()
		{
			return id;
		}

		public virtual void setId(string id)
		{
			this.id = id;
		}

		public virtual string getGroupId()
		{
			return groupId;
		}

		public virtual void setGroupId(string groupId)
		{
			this.groupId = groupId;
		}

		[LineNumberTable((ushort)55)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isGroupNumber()
		{
			// True only for a non-null, non-empty groupId: null gives false, "" gives false, "g1"
			// gives true. A string of spaces counts as non-empty.
			return groupId != null && !global::java.lang.String.instancehelper_equals("", groupId);
		}

		public virtual string getNumber()
		{
			return number;
		}

		public virtual void setNumber(string number)
		{
			this.number = number;
		}

		[LineNumberTable(new byte[]
			{
				18, 99, 98, 124, 124, 124
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// A 31-based hash over groupId, id and number, with null counting as 0. A fresh
			// instance has groupId "" (Java hash 0) and null id and number, so it hashes 1 -> 31
			// -> 961 -> 29791.
			int num = 1;
			num = 31 * num + ((groupId != null) ? global::java.lang.String.instancehelper_hashCode(groupId) : 0);
			num = 31 * num + ((id != null) ? global::java.lang.String.instancehelper_hashCode(id) : 0);
			num = 31 * num + ((number != null) ? global::java.lang.String.instancehelper_hashCode(number) : 0);
			return num;
		}

		[LineNumberTable(new byte[]
			{
				28, 100, 130, 99, 130, 110, 130, 103,
				104, 104, 130, 115, 130, 104, 104, 130,
				115, 130, 104, 104, 130, 115, 130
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
			// PhoneNumber.
			if (base.GetType() != obj.GetType())
			{
				return false;
			}
			PhoneNumber phoneNumber2 = (PhoneNumber)obj;
			// Each string field follows the same rule: both null is equal, one null is not,
			// otherwise case-sensitive Java string equality. The method returns false at the first
			// differing field.
			if (groupId == null)
			{
				if (phoneNumber2.groupId != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(groupId, phoneNumber2.groupId))
			{
				return false;
			}
			if (id == null)
			{
				if (phoneNumber2.id != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(id, phoneNumber2.id))
			{
				return false;
			}
			if (number == null)
			{
				if (phoneNumber2.number != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(number, phoneNumber2.number))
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
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected PhoneNumber(SerializationInfo info, StreamingContext context)
		{
			// This is the deserialization constructor. Fields come only from readObject, because
			// the public constructor's defaults are not run here.
			global::ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
