/*
 * Holds the data of one call list entry: an id, called and caller numbers, a description, a start
 * time, an int duration, direction and result values, a voicemail id and a group id. Each field
 * carries the RpcValue annotation and is set and read without checks. isGroupCall derives a flag
 * from groupId alone. equals and hashCode cover all ten fields with null-safe checks, and
 * CallList's own equality and hash call into them through its entries list. .NET serialization
 * goes through the IKVM Serialization helper in both directions.
 */
using System.Runtime.Serialization;
using System.Security;

using de.cyteren.com.rpc.annotation;
using de.cyteren.integration.uci.java.v22.values;
using ikvm.@internal;
using IKVM.Attributes;
using java.lang;
using java.util;

using __IKVM_System_Runtime_Serialization_ISerializable = System.Runtime.Serialization.ISerializable;

namespace de.cyteren.integration.uci.java.v22.types
{
	
	[System.Serializable]
	[RpcValueObject(new object[]
	{
		(byte)64,
		"Lde/cyteren/com/rpc/annotation/RpcValueObject;"
	})]
	[Implements(new string[] { "java.io.Serializable" })]
	public class CallListEntry : global::java.lang.Object, global::java.io.Serializable.__Interface, __IKVM_System_Runtime_Serialization_ISerializable
	{
		// Java serialization version id; a stream written with a different value is rejected on
		// read.
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private string id;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private string calledNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private string callerNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private string callDescription;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private Date startTime;

		// Stored as given, with no unit or range check; the default is 0.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private int duration;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private CallListEntryDirection direction;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private CallListEntryResult result;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private string voicemailId;

		// Unlike the other fields, its RpcValue annotation carries an extra minVersion argument of
		// 22.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 22 })]
		private string groupId;
		
		// Five string fields start as empty strings. id and startTime stay null, duration stays 0,
		// and direction and result stay null.
		public CallListEntry()
		{
			this.calledNumber = "";
			this.callerNumber = "";
			this.callDescription = "";
			this.voicemailId = "";
			this.groupId = "";
		}
		
		public virtual string getId()
		{
			return this.id;
		}
		
		public virtual void setId(string id)
		{
			this.id = id;
		}
		
		public virtual string getCalledNumber()
		{
			return this.calledNumber;
		}
		
		public virtual void setCalledNumber(string calledNumber)
		{
			this.calledNumber = calledNumber;
		}
		
		public virtual string getCallerNumber()
		{
			return this.callerNumber;
		}
		
		public virtual void setCallerNumber(string callerNumber)
		{
			this.callerNumber = callerNumber;
		}
		
		public virtual string getCallDescription()
		{
			return this.callDescription;
		}
		
		public virtual void setCallDescription(string callDescription)
		{
			this.callDescription = callDescription;
		}
		
		public virtual Date getStartTime()
		{
			return this.startTime;
		}
		
		public virtual void setStartTime(Date startTime)
		{
			this.startTime = startTime;
		}
		
		public virtual int getDuration()
		{
			return this.duration;
		}
		
		public virtual void setDuration(int duration)
		{
			this.duration = duration;
		}
		
		public virtual CallListEntryDirection getDirection()
		{
			return this.direction;
		}
		
		public virtual void setDirection(CallListEntryDirection direction)
		{
			this.direction = direction;
		}
		
		public virtual CallListEntryResult getResult()
		{
			return this.result;
		}
		
		public virtual void setResult(CallListEntryResult result)
		{
			this.result = result;
		}
		
		public virtual string getVoicemailId()
		{
			return this.voicemailId;
		}
		
		public virtual void setVoicemailId(string voicemailId)
		{
			this.voicemailId = voicemailId;
		}
		
		public virtual string getGroupId()
		{
			return this.groupId;
		}
		
		public virtual void setGroupId(string groupId)
		{
			this.groupId = groupId;
		}
		
		// True only when groupId is non-null and non-empty, so it is false after the constructor.
		// setGroupId with any non-empty text, even a single space, makes it true. setGroupId(null)
		// or setGroupId("") makes it false again.
		public virtual bool isGroupCall()
		{
			return this.groupId != null && !"".Equals(this.groupId);
		}
		
		// Null fields print as "null" through Java's StringBuilder.
		public override string toString()
		{
			return new StringBuilder().append("CallListEntry [id=").append(this.id).append(", calledNumber=").append(this.calledNumber).append(", callerNumber=").append(this.callerNumber).append(", callDescription=").append(this.callDescription).append(", startTime=").append((object)this.startTime).append(", duration=").append(this.duration).append(", direction=").append((object)this.direction).append(", result=").append((object)this.result).append(", voicemailId=").append(this.voicemailId).append(", groupId=").append(this.groupId).append("]").toString();
		}
		
		// Uses a 31-multiplier chain over the ten fields that equals compares, with null
		// references counting as 0. duration is added fifth and is then multiplied by 31 five more
		// times, so changing it by 1 changes the result by 31^5 = 28629151 in int arithmetic.
		// voicemailId is added last, with no multiplier.
		public override int hashCode()
		{
			int num = 1;
			num = 31 * num + ((this.callDescription == null) ? 0 : String.instancehelper_hashCode(this.callDescription));
			num = 31 * num + ((this.calledNumber == null) ? 0 : String.instancehelper_hashCode(this.calledNumber));
			num = 31 * num + ((this.callerNumber == null) ? 0 : String.instancehelper_hashCode(this.callerNumber));
			num = 31 * num + ((this.direction == null) ? 0 : this.direction.hashCode());
			num = 31 * num + this.duration;
			num = 31 * num + ((this.groupId == null) ? 0 : String.instancehelper_hashCode(this.groupId));
			num = 31 * num + ((this.id == null) ? 0 : String.instancehelper_hashCode(this.id));
			num = 31 * num + ((this.result == null) ? 0 : this.result.hashCode());
			num = 31 * num + ((this.startTime == null) ? 0 : this.startTime.hashCode());
			return 31 * num + ((this.voicemailId == null) ? 0 : String.instancehelper_hashCode(this.voicemailId));
		}
		
		// Requires the exact same runtime type, then checks the same ten fields that hashCode
		// reads, so entries that compare equal also hash alike.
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
			if (this.GetType() != obj.GetType())
			{
				return false;
			}
			CallListEntry callListEntry = (CallListEntry)obj;
			// Each string field uses a content comparison. Two nulls match, but a null never
			// matches a value.
			if (this.callDescription == null)
			{
				if (callListEntry.callDescription != null)
				{
					return false;
				}
			}
			else if (!String.instancehelper_equals(this.callDescription, callListEntry.callDescription))
			{
				return false;
			}
			if (this.calledNumber == null)
			{
				if (callListEntry.calledNumber != null)
				{
					return false;
				}
			}
			else if (!String.instancehelper_equals(this.calledNumber, callListEntry.calledNumber))
			{
				return false;
			}
			if (this.callerNumber == null)
			{
				if (callListEntry.callerNumber != null)
				{
					return false;
				}
			}
			else if (!String.instancehelper_equals(this.callerNumber, callListEntry.callerNumber))
			{
				return false;
			}
			// direction, and result further down, are compared by reference identity rather than
			// through equals.
			if (this.direction != callListEntry.direction)
			{
				return false;
			}
			if (this.duration != callListEntry.duration)
			{
				return false;
			}
			if (this.groupId == null)
			{
				if (callListEntry.groupId != null)
				{
					return false;
				}
			}
			else if (!String.instancehelper_equals(this.groupId, callListEntry.groupId))
			{
				return false;
			}
			if (this.id == null)
			{
				if (callListEntry.id != null)
				{
					return false;
				}
			}
			else if (!String.instancehelper_equals(this.id, callListEntry.id))
			{
				return false;
			}
			if (this.result != callListEntry.result)
			{
				return false;
			}
			// startTime uses Date.equals, which compares the stored instants rather than the
			// references.
			if (this.startTime == null)
			{
				if (callListEntry.startTime != null)
				{
					return false;
				}
			}
			else if (!this.startTime.equals(callListEntry.startTime))
			{
				return false;
			}
			if (this.voicemailId == null)
			{
				if (callListEntry.voicemailId != null)
				{
					return false;
				}
			}
			else if (!String.instancehelper_equals(this.voicemailId, callListEntry.voicemailId))
			{
				return false;
			}
			return true;
		}
		
		// Runs on the write side of .NET serialization and passes the whole entry to the IKVM
		// Serialization helper.
		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}
		
		// Forwards to the protected virtual method, so a subclass can override the write step.
		void __IKVM_System_Runtime_Serialization_ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			this.GetObjectData(p0, p1);
		}
		
		// Deserialization constructor. It skips the default constructor, so the five strings get
		// no empty-string start and hold only what the stream supplies.
		[HideFromJava]
		protected CallListEntry(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
