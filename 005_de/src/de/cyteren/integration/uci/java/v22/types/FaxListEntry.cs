/*
 * Holds one fax list entry: id, called and calling numbers, a description, the folder it sits in,
 * its reception time, a partial flag and an optional group id. It is a mutable value object sent
 * over RPC and serializable through both Java and .NET serialization. The setters fill it, and
 * equals and hashCode compare and hash the same eight fields. isGroupFax depends only on groupId
 * and isIncomingFax only on folder, so setting those fields changes what the two methods report.
 */
using System;

namespace de.cyteren.integration.uci.java.v22.types
{
	/// <summary>
	/// All state lives in private fields, reachable only through the accessors and the
	/// serialization hooks.
	/// </summary>
	[Serializable]
	[global::de.cyteren.com.rpc.annotation.RpcValueObject]
	[global::IKVM.Attributes.Implements(new string[] { "java.io.Serializable" })]
	public class FaxListEntry : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		// The three text fields and groupId start empty, while id, folder and receptionTime stay
		// null and partial is false, so a fresh entry is not a group fax.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 182, 232, 77, 203, 203, 235, 88
		})]
		public FaxListEntry()
			: base()
		{
			calledNumber = "";
			callerNumber = "";
			callDescription = "";
			groupId = "";
		}

		// folder and receptionTime are printed through their own toString, or as null when they
		// are unset.
		[global::IKVM.Attributes.LineNumberTable(90)]
		public override string toString()
		{
			return new global::java.lang.StringBuilder().append("FaxListEntry [id=").append(id).append(", calledNumber=")
				.append(calledNumber)
				.append(", callerNumber=")
				.append(callerNumber)
				.append(", callDescription=")
				.append(callDescription)
				.append(", folder=")
				.append((object)folder)
				.append(", receptionTime=")
				.append((object)receptionTime)
				.append(", partial=")
				.append(partial)
				.append(", groupId=")
				.append(groupId)
				.append("]")
				.toString();
		}

		public virtual string getId()
		{
			return id;
		}

		public virtual void setId(string id)
		{
			this.id = id;
		}

		public virtual string getCalledNumber()
		{
			return calledNumber;
		}

		public virtual void setCalledNumber(string calledNumber)
		{
			this.calledNumber = calledNumber;
		}

		public virtual string getCallerNumber()
		{
			return callerNumber;
		}

		public virtual void setCallerNumber(string callerNumber)
		{
			this.callerNumber = callerNumber;
		}

		public virtual string getCallDescription()
		{
			return callDescription;
		}

		public virtual void setCallDescription(string callDescription)
		{
			this.callDescription = callDescription;
		}

		public virtual global::de.cyteren.integration.uci.java.v22.values.FaxListEntryFolder getFolder()
		{
			return folder;
		}

		public virtual void setFolder(global::de.cyteren.integration.uci.java.v22.values.FaxListEntryFolder folder)
		{
			this.folder = folder;
		}

		public virtual global::java.util.Date getReceptionTime()
		{
			return receptionTime;
		}

		public virtual void setReceptionTime(global::java.util.Date receptionTime)
		{
			this.receptionTime = receptionTime;
		}

		public virtual bool isPartial()
		{
			return partial;
		}

		public virtual void setPartial(bool partial)
		{
			this.partial = partial;
		}

		public virtual string getGroupId()
		{
			return groupId;
		}

		public virtual void setGroupId(string groupId)
		{
			this.groupId = groupId;
		}

		// A null groupId and an empty groupId both mean the entry is not a group fax.
		[global::IKVM.Attributes.LineNumberTable(161)]
		public virtual bool isGroupFax()
		{
			return groupId != null && !global::java.lang.String.instancehelper_equals("", (object)groupId);
		}

		// Returns true for any folder reference other than cyx, so an entry whose folder is still
		// null counts as incoming unless cyx is itself null.
		[global::IKVM.Attributes.LineNumberTable(165)]
		public virtual bool isIncomingFax()
		{
			return (object)folder != (object)global::de.cyteren.integration.uci.java.v22.values.FaxListEntryFolder.cyx;
		}

		// Uses the same 31-based fold as in equals. partial adds 1231 when true and 1237 when
		// false. Example: two entries that differ only in partial differ by 6 at the seventh step,
		// and one more multiply by 31 makes the final hashes differ by 186, modulo int wraparound.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			120, 99, 98, 124, 124, 124, 124, 124, 124, 122,
			124
		})]
		public override int hashCode()
		{
			int num = 1;
			num = 31 * num + ((callDescription != null) ? global::java.lang.String.instancehelper_hashCode(callDescription) : 0);
			num = 31 * num + ((calledNumber != null) ? global::java.lang.String.instancehelper_hashCode(calledNumber) : 0);
			num = 31 * num + ((callerNumber != null) ? global::java.lang.String.instancehelper_hashCode(callerNumber) : 0);
			num = 31 * num + ((object)folder != null ? folder.hashCode() : 0);
			num = 31 * num + ((groupId != null) ? global::java.lang.String.instancehelper_hashCode(groupId) : 0);
			num = 31 * num + ((id != null) ? global::java.lang.String.instancehelper_hashCode(id) : 0);
			num = 31 * num + (partial ? 1231 : 1237);
			num = 31 * num + ((object)receptionTime != null ? receptionTime.hashCode() : 0);
			return num;
		}

		// Checks callDescription, calledNumber, callerNumber, folder, groupId, id, partial and
		// receptionTime in that order and returns at the first mismatch. folder is compared by
		// reference, while the strings and the Date are compared by value. The runtime types must
		// match exactly.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			160, 71, 100, 130, 99, 130, 110, 130, 103, 104,
			104, 130, 115, 130, 104, 104, 130, 115, 130, 104,
			104, 130, 115, 130, 110, 130, 104, 104, 130, 115,
			130, 104, 104, 130, 115, 130, 110, 130, 104, 104,
			130, 115, 130
		})]
		public override bool equals(object obj)
		{
			if ((object)this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			if ((object)GetType() != (object)obj.GetType())
			{
				return false;
			}
			FaxListEntry other = (FaxListEntry)obj;
			if (callDescription == null)
			{
				if (other.callDescription != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(callDescription, (object)other.callDescription))
			{
				return false;
			}
			if (calledNumber == null)
			{
				if (other.calledNumber != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(calledNumber, (object)other.calledNumber))
			{
				return false;
			}
			if (callerNumber == null)
			{
				if (other.callerNumber != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(callerNumber, (object)other.callerNumber))
			{
				return false;
			}
			if ((object)folder != (object)other.folder)
			{
				return false;
			}
			if (groupId == null)
			{
				if (other.groupId != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(groupId, (object)other.groupId))
			{
				return false;
			}
			if (id == null)
			{
				if (other.id != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(id, (object)other.id))
			{
				return false;
			}
			if (partial != other.partial)
			{
				return false;
			}
			if ((object)receptionTime == null)
			{
				if ((object)other.receptionTime != null)
				{
					return false;
				}
			}
			else if (!receptionTime.equals((object)other.receptionTime))
			{
				return false;
			}
			return true;
		}

		// Wraps the entry in the java.io.Serializable struct for code that expects that Java
		// interface type.
		[global::IKVM.Attributes.HideFromJava]
		public static implicit operator global::java.io.Serializable(FaxListEntry value)
		{
			global::java.io.Serializable serializable = default(global::java.io.Serializable);
			serializable.__n419d09ce27d40ccf8a2fb2a7 = value;
			return serializable;
		}

		// Protected and virtual so subclasses can extend what gets written. The explicit interface
		// method below routes here.
		[global::IKVM.Attributes.HideFromJava]
		[global::System.Security.SecurityCritical]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject((object)this, info);
		}

		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			GetObjectData(info, context);
		}

		// Restores the fields written by GetObjectData. The public constructor's empty-string
		// defaults do not apply on this path.
		[global::IKVM.Attributes.HideFromJava]
		protected FaxListEntry(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject((object)this, info);
		}

		// Java serialization version; changing it makes data serialized earlier incompatible.
		private const long serialVersionUID = 1L;

		[global::de.cyteren.com.rpc.annotation.RpcValue]
		private string id;

		[global::de.cyteren.com.rpc.annotation.RpcValue]
		private string calledNumber;

		[global::de.cyteren.com.rpc.annotation.RpcValue]
		private string callerNumber;

		[global::de.cyteren.com.rpc.annotation.RpcValue]
		private string callDescription;

		[global::de.cyteren.com.rpc.annotation.RpcValue]
		private global::de.cyteren.integration.uci.java.v22.values.FaxListEntryFolder folder;

		[global::de.cyteren.com.rpc.annotation.RpcValue]
		private global::java.util.Date receptionTime;

		// partial carries two RpcValue entries: one names isPartial with minVersion 22, and the
		// other has maxVersion 21. The flag is therefore described separately for the two version
		// ranges.
		[global::de.cyteren.com.rpc.annotation.RpcValues(new object[]
		{
			(byte)64, "Lde/cyteren/com/rpc/annotation/RpcValues;", "value", new object[]
			{
				(byte)91,
				new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "value", "isPartial", "minVersion", 22 },
				new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "maxVersion", 21 }
			}
		})]
		private bool partial;

		// Only groupId, besides partial, carries a version bound: minVersion 22.
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 22 })]
		private string groupId;
	}
}
