/*
 * Describes one voicemail message: its id, owning mailbox id and name, folder, called and caller
 * numbers, a description, start time, duration and an optional group id. An entry is built with
 * the default constructor and filled through setters. isGroupCall derives a yes/no answer from
 * groupId alone. equals and hashCode cover all ten fields in alphabetical order, and VoicemailList
 * relies on both when it compares or hashes its entries list. Serialization in both directions is
 * handed to the ikvm serialization helper.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using ikvm.@internal;
using IKVM.Attributes;
using de.cyteren.com.rpc.annotation;
using de.cyteren.integration.uci.java.v22.values;

namespace de.cyteren.integration.uci.java.v22.types
{
	[Implements(new string[]
	{
		"java.io.Serializable"
	})]
	[RpcValueObject(new object[]
	{
		(byte)64, 
		"Lde/cyteren/com/rpc/annotation/RpcValueObject;"
	})]
	[Serializable]
	public class VoicemailListEntry : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		// This and the other identifier and number strings start null. equals and hashCode treat
		// null as a value that matches only another null.
		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string id;

		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string mailboxId;

		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string mailboxName;

		// Compared by reference in equals and hashed with its own hashCode.
		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private VoicemailListEntryFolder folder;

		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string calledNumber;

		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string callerNumber;

		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string callDescription;

		// The setter keeps the caller's Date object, so mutating it later changes the result of
		// equals and hashCode.
		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private global::java.util.Date startTime;

		// Stored exactly as given with no range check, and it enters hashCode as its raw value.
		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private int duration;

		// This is the only field whose RpcValue attribute carries an extra minVersion argument of
		// 22. Its default is an empty string rather than null.
		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;",
			"minVersion", 22
		})]
		private string groupId;

		[LineNumberTable(new byte[]
		{
			159, 179, 232, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public VoicemailListEntry()
		{
			// An empty default makes isGroupCall return false for a new entry. Every other field
			// stays at null or 0.
			this.groupId = "";
		}

		public virtual string getId() {
			return this.id;
		}

		public virtual void setId(string id) {
			this.id = id;
		}

		public virtual string getMailboxId() {
			return this.mailboxId;
		}

		public virtual void setMailboxId(string mailboxId) {
			this.mailboxId = mailboxId;
		}

		public virtual string getMailboxName() {
			return this.mailboxName;
		}

		public virtual void setMailboxName(string mailboxName) {
			this.mailboxName = mailboxName;
		}

		public virtual VoicemailListEntryFolder getFolder() {
			return this.folder;
		}

		public virtual void setFolder(VoicemailListEntryFolder folder) {
			this.folder = folder;
		}

		public virtual string getCalledNumber() {
			return this.calledNumber;
		}

		public virtual void setCalledNumber(string calledNumber) {
			this.calledNumber = calledNumber;
		}

		public virtual string getCallerNumber() {
			return this.callerNumber;
		}

		public virtual void setCallerNumber(string callerNumber) {
			this.callerNumber = callerNumber;
		}

		public virtual string getCallDescription() {
			return this.callDescription;
		}

		public virtual void setCallDescription(string callDescription) {
			this.callDescription = callDescription;
		}

		public virtual global::java.util.Date getStartTime() {
			return this.startTime;
		}

		public virtual void setStartTime(global::java.util.Date startTime) {
			this.startTime = startTime;
		}

		public virtual int getDuration() {
			return this.duration;
		}

		public virtual void setDuration(int duration) {
			this.duration = duration;
		}

		public virtual string getGroupId() {
			return this.groupId;
		}

		public virtual void setGroupId(string groupId) {
			// Accepts null, which isGroupCall treats the same as an empty string.
			this.groupId = groupId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(168)]
		public virtual bool isGroupCall() {
			// Returns true only when groupId is a non-empty string: "g1" gives true, while both
			// null and "" give false. The null test runs first and equals is called on the
			// literal, so no null reference is ever dereferenced.
			return !(this.groupId == null || global::java.lang.String.instancehelper_equals("", this.groupId));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(173)]
		public override string toString() {
			// Prints the fields in declaration order. Null fields appear as null, and startTime
			// uses the Date's own text form.
			return new global::java.lang.StringBuilder().append("VoicemailListEntry [id=").append(this.id).append(", mailboxId=").append(this.mailboxId).append(", mailboxName=").append(this.mailboxName).append(", folder=").append(this.folder).append(", calledNumber=").append(this.calledNumber).append(", callerNumber=").append(this.callerNumber).append(", callDescription=").append(this.callDescription).append(", startTime=").append(this.startTime).append(", duration=").append(this.duration).append(", groupId=").append(this.groupId).append("]").toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 67, 99, 98, 124, 124, 124, 108, 124, 124,
			124, 124, 124, 124
		})]
		public override int hashCode() {
			int num = 1;
			// Uses a 31-multiplier hash in alphabetical field order, matching equals. Null strings
			// add 0 and duration adds its raw value. Example: with callDescription, calledNumber
			// and callerNumber null and duration 30, num goes 1 → 31 → 961 → 29791 → 31*29791+30 =
			// 923551. Overflow wraps.
			num = 31 * num + (this.callDescription != null ? global::java.lang.String.instancehelper_hashCode(this.callDescription) : 0);
			num = 31 * num + (this.calledNumber != null ? global::java.lang.String.instancehelper_hashCode(this.calledNumber) : 0);
			num = 31 * num + (this.callerNumber != null ? global::java.lang.String.instancehelper_hashCode(this.callerNumber) : 0);
			num = 31 * num + this.duration;
			num = 31 * num + ((this.folder == null) ? 0 : this.folder.hashCode());
			num = 31 * num + (this.groupId != null ? global::java.lang.String.instancehelper_hashCode(this.groupId) : 0);
			num = 31 * num + (this.id != null ? global::java.lang.String.instancehelper_hashCode(this.id) : 0);
			num = 31 * num + (this.mailboxId != null ? global::java.lang.String.instancehelper_hashCode(this.mailboxId) : 0);
			num = 31 * num + (this.mailboxName != null ? global::java.lang.String.instancehelper_hashCode(this.mailboxName) : 0);
			return 31 * num + ((this.startTime == null) ? 0 : this.startTime.hashCode());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 84, 100, 130, 99, 130, 110, 130, 103, 104,
			104, 130, 115, 130, 104, 104, 130, 115, 130, 104,
			104, 130, 115, 130, 110, 130, 110, 130, 104, 104,
			130, 115, 130, 104, 104, 130, 115, 130, 104, 104,
			130, 115, 130, 104, 104, 130, 115, 130, 104, 104,
			130, 115, 130
		})]
		public override bool equals(object obj) {
			VoicemailListEntry voicemailListEntry = this;
			// Returns early for the same reference and for null. The runtime type must then match
			// exactly, so instances of subclasses never compare equal to an entry.
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			if (voicemailListEntry.GetType() != obj.GetType())
			{
				return false;
			}
			VoicemailListEntry voicemailListEntry2 = (VoicemailListEntry)obj;
			// Every string field follows the same pattern: null equals only null, and otherwise
			// String.equals decides, which is case-sensitive.
			if (this.callDescription == null)
			{
				if (voicemailListEntry2.callDescription != null)
				{
					return false;
				}
			}
			else
			{
				if (!global::java.lang.String.instancehelper_equals(this.callDescription, voicemailListEntry2.callDescription))
				{
					return false;
				}
			}
			if (this.calledNumber == null)
			{
				if (voicemailListEntry2.calledNumber != null)
				{
					return false;
				}
			}
			else
			{
				if (!global::java.lang.String.instancehelper_equals(this.calledNumber, voicemailListEntry2.calledNumber))
				{
					return false;
				}
			}
			if (this.callerNumber == null)
			{
				if (voicemailListEntry2.callerNumber != null)
				{
					return false;
				}
			}
			else
			{
				if (!global::java.lang.String.instancehelper_equals(this.callerNumber, voicemailListEntry2.callerNumber))
				{
					return false;
				}
			}
			if (this.duration != voicemailListEntry2.duration)
			{
				return false;
			}
			// folder is compared by reference, unlike the strings and the Date.
			if (this.folder != voicemailListEntry2.folder)
			{
				return false;
			}
			if (this.groupId == null)
			{
				if (voicemailListEntry2.groupId != null)
				{
					return false;
				}
			}
			else
			{
				if (!global::java.lang.String.instancehelper_equals(this.groupId, voicemailListEntry2.groupId))
				{
					return false;
				}
			}
			if (this.id == null)
			{
				if (voicemailListEntry2.id != null)
				{
					return false;
				}
			}
			else
			{
				if (!global::java.lang.String.instancehelper_equals(this.id, voicemailListEntry2.id))
				{
					return false;
				}
			}
			if (this.mailboxId == null)
			{
				if (voicemailListEntry2.mailboxId != null)
				{
					return false;
				}
			}
			else
			{
				if (!global::java.lang.String.instancehelper_equals(this.mailboxId, voicemailListEntry2.mailboxId))
				{
					return false;
				}
			}
			if (this.mailboxName == null)
			{
				if (voicemailListEntry2.mailboxName != null)
				{
					return false;
				}
			}
			else
			{
				if (!global::java.lang.String.instancehelper_equals(this.mailboxName, voicemailListEntry2.mailboxName))
				{
					return false;
				}
			}
			if (this.startTime == null)
			{
				if (voicemailListEntry2.startTime != null)
				{
					return false;
				}
			}
			else
			{
				// Date.equals compares the instants, so two separate Date objects for the same
				// moment match.
				if (!this.startTime.equals(voicemailListEntry2.startTime))
				{
					return false;
				}
			}
			return true;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(VoicemailListEntry value)
		{
			// Lets an entry be passed wherever java.io.Serializable is expected.
			return global::java.io.Serializable.Cast(value);
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The explicit ISerializable method below forwards here, so an override in a subclass
			// takes effect.
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			GetObjectData(p0, p1);
		}

		[HideFromJava]
		protected VoicemailListEntry(SerializationInfo info, StreamingContext context)
		{
			// This constructor does not call the public one, so the empty groupId default is not
			// applied. The fields come only from readObject.
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
