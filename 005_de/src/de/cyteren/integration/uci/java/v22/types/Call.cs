/*
 * Holds one call's id, state, timestamp, called and calling numbers and names, and group id as a
 * mutable value object that goes over RPC and through both Java and .NET serialization. Callers
 * fill it through the setters. equals and hashCode read the same eight fields, so two calls that
 * compare equal also hash alike, as long as no setter runs while the call is stored as a map key.
 * isGroupCall looks at groupId alone. GetObjectData and the serialization constructor pass all
 * field data to the IKVM runtime as a matching pair.
 */
using System;

namespace de.cyteren.integration.uci.java.v22.types
{
	/// <summary>
	/// The fields are protected internal, so subclasses and code in the same assembly can change
	/// them directly without going through the setters.
	/// </summary>
	[Serializable]
	[global::de.cyteren.com.rpc.annotation.RpcValueObject]
	[global::IKVM.Attributes.Implements(new string[] { "java.io.Serializable" })]
	public class Call : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		// The four name and number strings and groupId start empty, while id, state and timestamp
		// stay null, so a fresh call reports isGroupCall as false.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 160, 232, 80, 203, 203, 203, 235, 70
		})]
		public Call()
			: base()
		{
			calledNumber = "";
			calledName = "";
			callerNumber = "";
			callerName = "";
			groupId = "";
		}

		// Java's StringBuilder appends a null field as the text null, so this also works on a call
		// that is only partly filled.
		[global::IKVM.Attributes.LineNumberTable(57)]
		public override string toString()
		{
			return new global::java.lang.StringBuilder().append("Call [id=").append(id).append(", state=").append((object)state)
				.append(", timestamp=")
				.append((object)timestamp)
				.append(", calledNumber=")
				.append(calledNumber)
				.append(", calledName=")
				.append(calledName)
				.append(", callerNumber=")
				.append(callerNumber)
				.append(", callerName=")
				.append(callerName)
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

		public virtual global::de.cyteren.integration.uci.java.v22.values.CallState getState()
		{
			return state;
		}

		public virtual void setState(global::de.cyteren.integration.uci.java.v22.values.CallState state)
		{
			this.state = state;
		}

		public virtual global::java.util.Date getTimestamp()
		{
			return timestamp;
		}

		public virtual void setTimestamp(global::java.util.Date timestamp)
		{
			this.timestamp = timestamp;
		}

		public virtual string getCalledNumber()
		{
			return calledNumber;
		}

		public virtual void setCalledNumber(string calledNumber)
		{
			this.calledNumber = calledNumber;
		}

		public virtual string getCalledName()
		{
			return calledName;
		}

		public virtual void setCalledName(string calledName)
		{
			this.calledName = calledName;
		}

		public virtual string getCallerNumber()
		{
			return callerNumber;
		}

		public virtual void setCallerNumber(string callerNumber)
		{
			this.callerNumber = callerNumber;
		}

		public virtual string getCallerName()
		{
			return callerName;
		}

		public virtual void setCallerName(string callerName)
		{
			this.callerName = callerName;
		}

		public virtual string getGroupId()
		{
			return groupId;
		}

		public virtual void setGroupId(string groupId)
		{
			this.groupId = groupId;
		}

		// A null groupId and an empty groupId both mean the call is not a group call. The empty
		// literal is the receiver of equals, so that call never runs on a null string.
		[global::IKVM.Attributes.LineNumberTable(127)]
		public virtual bool isGroupCall()
		{
			return groupId != null && !global::java.lang.String.instancehelper_equals("", (object)groupId);
		}

		// Folds each field in with num = 31 * num + fieldHash, in a fixed order, using 0 for a
		// null field. For a fresh call, each string is empty, and an empty string hashes to 0,
		// while the other fields are null. Every step then adds 0, and the result is 31 to the
		// eighth power wrapped into int range. A field added here must also be added to equals.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			82, 99, 98, 124, 124, 124, 124, 124, 124, 124,
			124
		})]
		public override int hashCode()
		{
			int num = 1;
			num = 31 * num + ((calledName != null) ? global::java.lang.String.instancehelper_hashCode(calledName) : 0);
			num = 31 * num + ((calledNumber != null) ? global::java.lang.String.instancehelper_hashCode(calledNumber) : 0);
			num = 31 * num + ((callerName != null) ? global::java.lang.String.instancehelper_hashCode(callerName) : 0);
			num = 31 * num + ((callerNumber != null) ? global::java.lang.String.instancehelper_hashCode(callerNumber) : 0);
			num = 31 * num + ((groupId != null) ? global::java.lang.String.instancehelper_hashCode(groupId) : 0);
			num = 31 * num + ((id != null) ? global::java.lang.String.instancehelper_hashCode(id) : 0);
			num = 31 * num + ((object)state != null ? state.hashCode() : 0);
			num = 31 * num + ((object)timestamp != null ? timestamp.hashCode() : 0);
			return num;
		}

		// The runtime types must match exactly, so a subclass instance never equals a plain Call.
		// Strings and timestamp are compared by value, with null equal only to null, while state
		// is compared by reference.
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			97, 100, 130, 99, 130, 110, 130, 103, 104, 104,
			130, 115, 130, 104, 104, 130, 115, 130, 104, 104,
			130, 115, 130, 104, 104, 130, 115, 130, 104, 104,
			130, 115, 130, 104, 104, 130, 115, 130, 110, 130,
			104, 104, 130, 115, 130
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
			Call other = (Call)obj;
			if (calledName == null)
			{
				if (other.calledName != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(calledName, (object)other.calledName))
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
			if (callerName == null)
			{
				if (other.callerName != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(callerName, (object)other.callerName))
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
			if ((object)state != (object)other.state)
			{
				return false;
			}
			if ((object)timestamp == null)
			{
				if ((object)other.timestamp != null)
				{
					return false;
				}
			}
			else if (!timestamp.equals((object)other.timestamp))
			{
				return false;
			}
			return true;
		}

		// Wraps the call in the java.io.Serializable struct so it can be passed where that Java
		// interface type is expected.
		[global::IKVM.Attributes.HideFromJava]
		public static implicit operator global::java.io.Serializable(Call value)
		{
			global::java.io.Serializable serializable = default(global::java.io.Serializable);
			serializable.__n419d09ce27d40ccf8a2fb2a7 = value;
			return serializable;
		}

		// Protected and virtual so subclasses can extend what gets written. The explicit interface
		// method below routes here, and the data is read back by the serialization constructor.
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

		// Restores the fields written by GetObjectData. This path does not run the public
		// constructor, so its empty-string defaults are not applied.
		[global::IKVM.Attributes.HideFromJava]
		protected Call(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject((object)this, info);
		}

		// Java serialization version of the class; changing it makes data serialized earlier
		// incompatible.
		private const long serialVersionUID = 1L;

		[global::de.cyteren.com.rpc.annotation.RpcValue]
		protected internal string id;

		[global::de.cyteren.com.rpc.annotation.RpcValue]
		protected internal global::de.cyteren.integration.uci.java.v22.values.CallState state;

		[global::de.cyteren.com.rpc.annotation.RpcValue]
		protected internal global::java.util.Date timestamp;

		[global::de.cyteren.com.rpc.annotation.RpcValue]
		protected internal string calledNumber;

		[global::de.cyteren.com.rpc.annotation.RpcValue]
		protected internal string calledName;

		[global::de.cyteren.com.rpc.annotation.RpcValue]
		protected internal string callerNumber;

		[global::de.cyteren.com.rpc.annotation.RpcValue]
		protected internal string callerName;

		// Unlike the other fields, groupId's annotation carries a minVersion of 22.
		[global::de.cyteren.com.rpc.annotation.RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 22 })]
		protected internal string groupId;
	}
}
