/*
 * Holds one call list entry as a serializable RPC value: start time, duration, numbers, direction,
 * result, group data, answering party, voicemail link, and the comment and called-back marks with
 * their authors and times. Every field is RpcValue with minVersion 30. Only groupCall and
 * calledBack have public setters; all other fields are read through getters. Serialization goes
 * through ikvm.internal.Serialization, reading in the protected constructor and writing in
 * GetObjectData.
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
	/// One entry of the call list (a call detail record).
	/// </summary>
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class CallListEntry : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string id;

		// The three java.util.Date fields can be null. Getters return the stored Date objects, and
		// java.util.Date is mutable, so changing a returned date also changes this entry.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.util.Date startTime;

		// An int, so a default-constructed entry reports 0.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal int duration;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string callerNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string calledNumber;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string callDescription;

		// Direction and result are reference-typed enumeration values and can be null when unset.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal CallListEntryDirection direction;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal CallListEntryResult result;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string groupId;

		// A primitive bool, so an unset value reads as false.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool groupCall;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string answeredBy;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string callerJabberId;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string voicemailId;

		// The comment text, its author and its modification time form one group. The called-back
		// flag, its author and its time below form a similar group.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string comment;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string commentAuthor;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.util.Date commentModified;

		// One of only two bool fields here with a public setter, the other being groupCall.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal bool calledBack;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal string calledBackAuthor;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;", "minVersion", 30 })]
		internal global::java.util.Date calledBackModified;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CallListEntry()
		{
		}

		[HideFromJava]
		protected CallListEntry(SerializationInfo info, StreamingContext context)
		{
			global::ikvm.@internal.Serialization.readObject((object)this, info);
		}

		public virtual string getId()
		{
			return id;
		}

		public virtual global::java.util.Date getStartTime()
		{
			return startTime;
		}

		public virtual int getDuration()
		{
			return duration;
		}

		public virtual string getCallerNumber()
		{
			return callerNumber;
		}

		public virtual string getCalledNumber()
		{
			return calledNumber;
		}

		public virtual string getCallDescription()
		{
			return callDescription;
		}

		public virtual CallListEntryDirection getDirection()
		{
			return direction;
		}

		public virtual CallListEntryResult getResult()
		{
			return result;
		}

		public virtual string getGroupId()
		{
			return groupId;
		}

		public virtual bool isGroupCall()
		{
			return groupCall;
		}

		// Changes only this local object. Nothing in this class sends the new value anywhere.
		public virtual void setGroupCall(bool groupCall)
		{
			this.groupCall = groupCall;
		}

		public virtual string getAnsweredBy()
		{
			return answeredBy;
		}

		public virtual string getCallerJabberId()
		{
			return callerJabberId;
		}

		public virtual string getVoicemailId()
		{
			return voicemailId;
		}

		public virtual string getComment()
		{
			return comment;
		}

		public virtual string getCommentAuthor()
		{
			return commentAuthor;
		}

		public virtual global::java.util.Date getCommentModified()
		{
			return commentModified;
		}

		public virtual bool isCalledBack()
		{
			return calledBack;
		}

		// Sets only the flag. calledBackAuthor and calledBackModified are left as they are.
		public virtual void setCalledBack(bool calledBack)
		{
			this.calledBack = calledBack;
		}

		public virtual string getCalledBackAuthor()
		{
			return calledBackAuthor;
		}

		public virtual global::java.util.Date getCalledBackModified()
		{
			return calledBackModified;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(CallListEntry obj)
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
