/*
 * Models a voicemail listing as one mutable value object. It pairs filter and sort settings
 * (start-time bounds, mailbox and folder restrictions, order property and direction) with paging
 * numbers (offset, limit, total) and a list of VoicemailListEntry items. Setters store the given
 * references without copying them. equals and hashCode walk all ten fields in alphabetical order,
 * and they reach every element of entries through the java.util.List contract, so the result
 * depends on each entry's own equals and hashCode. Serialization is delegated to the ikvm
 * serialization helper through GetObjectData and a protected constructor.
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
	public class VoicemailList : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		// The setter keeps the caller's Date object itself, so mutating that Date later changes
		// this object's equals and hashCode results.
		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private global::java.util.Date startBefore;

		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private global::java.util.Date startAfter;

		// This is the only field with a non-null default (an empty string). The other reference
		// fields start null and the ints start at 0.
		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private string mailboxRestriction;

		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private VoicemailListEntryFolder folderRestriction;

		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private VoicemailListEntryProperties orderProperty;

		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private OrderDirection orderDirection;

		// countOffset, countLimit and totalCount are plain ints with no range check in this class.
		// Zero and negative values are stored exactly as given.
		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private int countOffset;

		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private int countLimit;

		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private int totalCount;

		// A raw java.util.List whose Signature attribute declares it as List<VoicemailListEntry>.
		// Nothing in this class enforces that element type, and the field stays null until
		// setEntries is called.
		[Signature("Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/VoicemailListEntry;>;")]
		[RpcValue(new object[]
		{
			(byte)64, 
			"Lde/cyteren/com/rpc/annotation/RpcValue;"
		})]
		private global::java.util.List entries;

		[LineNumberTable(new byte[]
		{
			159, 180, 232, 79
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public VoicemailList()
		{
			this.mailboxRestriction = "";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(106)]
		public override string toString() {
			// Appending entries prints every contained entry through its own toString, so the text
			// grows with the list. A null list or Date prints as null.
			return new global::java.lang.StringBuilder().append("VoicemailList [startBefore=").append(this.startBefore).append(", startAfter=").append(this.startAfter).append(", mailboxRestriction=").append(this.mailboxRestriction).append(", folderRestriction=").append(this.folderRestriction).append(", orderProperty=").append(this.orderProperty).append(", orderDirection=").append(this.orderDirection).append(", countOffset=").append(this.countOffset).append(", countLimit=").append(this.countLimit).append(", totalCount=").append(this.totalCount).append(", entries=").append(this.entries).append("]").toString();
		}

		public virtual global::java.util.Date getStartBefore() {
			return this.startBefore;
		}

		public virtual void setStartBefore(global::java.util.Date startBefore) {
			this.startBefore = startBefore;
		}

		public virtual global::java.util.Date getStartAfter() {
			return this.startAfter;
		}

		public virtual void setStartAfter(global::java.util.Date startAfter) {
			this.startAfter = startAfter;
		}

		public virtual string getMailboxRestriction() {
			return this.mailboxRestriction;
		}

		public virtual void setMailboxRestriction(string mailboxRestriction) {
			this.mailboxRestriction = mailboxRestriction;
		}

		public virtual VoicemailListEntryFolder getFolderRestriction() {
			return this.folderRestriction;
		}

		public virtual void setFolderRestriction(VoicemailListEntryFolder folderRestriction) {
			this.folderRestriction = folderRestriction;
		}

		public virtual VoicemailListEntryProperties getOrderProperty() {
			return this.orderProperty;
		}

		public virtual void setOrderProperty(VoicemailListEntryProperties orderProperty) {
			this.orderProperty = orderProperty;
		}

		public virtual OrderDirection getOrderDirection() {
			return this.orderDirection;
		}

		public virtual void setOrderDirection(OrderDirection orderDirection) {
			this.orderDirection = orderDirection;
		}

		public virtual int getCountOffset() {
			return this.countOffset;
		}

		public virtual void setCountOffset(int countOffset) {
			this.countOffset = countOffset;
		}

		public virtual int getCountLimit() {
			return this.countLimit;
		}

		public virtual void setCountLimit(int countLimit) {
			this.countLimit = countLimit;
		}

		public virtual int getTotalCount() {
			return this.totalCount;
		}

		public virtual void setTotalCount(int totalCount) {
			this.totalCount = totalCount;
		}

		[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/VoicemailListEntry;>;")]
		public virtual global::java.util.List getEntries() {
			return this.entries;
		}

		[Signature("(Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/VoicemailListEntry;>;)V")]
		public virtual void setEntries(global::java.util.List entries) {
			this.entries = entries;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 81, 99, 98, 108, 108, 124, 124, 117, 103,
			124, 124, 124, 124, 108
		})]
		public override int hashCode() {
			// Uses a 31-multiplier hash over all ten fields in alphabetical order, matching the
			// order in equals. Ints add their raw value and null references add 0. Example: with
			// countLimit 5 and countOffset 2, num goes 31*1+5 = 36, then 31*36+2 = 1118, before
			// entries is mixed in. Overflow wraps.
			int num = 1;
			num = 31 * num + this.countLimit;
			num = 31 * num + this.countOffset;
			// The list's hashCode combines the hashCode of every entry, so the cost of hashing
			// grows with the number of entries.
			num = 31 * num + ((this.entries == null) ? 0 : this.entries.hashCode());
			num = 31 * num + ((this.folderRestriction == null) ? 0 : this.folderRestriction.hashCode());
			num = 31 * num + (this.mailboxRestriction != null ? global::java.lang.String.instancehelper_hashCode(this.mailboxRestriction) : 0);
			num = 31 * num + ((this.orderDirection == null) ? 0 : this.orderDirection.hashCode());
			num = 31 * num + ((this.orderProperty == null) ? 0 : this.orderProperty.hashCode());
			num = 31 * num + ((this.startAfter == null) ? 0 : this.startAfter.hashCode());
			num = 31 * num + ((this.startBefore == null) ? 0 : this.startBefore.hashCode());
			return 31 * num + this.totalCount;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			160, 99, 100, 130, 99, 130, 110, 130, 103, 110,
			130, 110, 130, 104, 104, 130, 115, 130, 110, 130,
			104, 104, 130, 115, 130, 110, 130, 110, 130, 104,
			104, 130, 115, 130, 104, 104, 130, 115, 130, 110,
			130
		})]
		public override bool equals(object obj) {
			VoicemailList voicemailList = this;
			// Returns early for the same reference and for null. The runtime type must then match
			// exactly, so an instance of a subclass never equals a VoicemailList.
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			if (voicemailList.GetType() != obj.GetType())
			{
				return false;
			}
			VoicemailList voicemailList2 = (VoicemailList)obj;
			// The two int fields are checked before the list, so a page with a different limit or
			// offset returns false without walking entries.
			if (this.countLimit != voicemailList2.countLimit)
			{
				return false;
			}
			if (this.countOffset != voicemailList2.countOffset)
			{
				return false;
			}
			if (this.entries == null)
			{
				if (voicemailList2.entries != null)
				{
					return false;
				}
			}
			else
			{
				// List.equals compares the size and then each element in order using
				// VoicemailListEntry.equals, so the same entries in a different order do not
				// match.
				if (!this.entries.equals(voicemailList2.entries))
				{
					return false;
				}
			}
			// folderRestriction, orderDirection and orderProperty are compared by reference. The
			// Dates, the string and the list are compared with equals.
			if (this.folderRestriction != voicemailList2.folderRestriction)
			{
				return false;
			}
			if (this.mailboxRestriction == null)
			{
				if (voicemailList2.mailboxRestriction != null)
				{
					return false;
				}
			}
			else
			{
				if (!global::java.lang.String.instancehelper_equals(this.mailboxRestriction, voicemailList2.mailboxRestriction))
				{
					return false;
				}
			}
			if (this.orderDirection != voicemailList2.orderDirection)
			{
				return false;
			}
			if (this.orderProperty != voicemailList2.orderProperty)
			{
				return false;
			}
			if (this.startAfter == null)
			{
				if (voicemailList2.startAfter != null)
				{
					return false;
				}
			}
			else
			{
				// Date.equals compares the instants, so two separate Date objects for the same
				// moment match.
				if (!this.startAfter.equals(voicemailList2.startAfter))
				{
					return false;
				}
			}
			if (this.startBefore == null)
			{
				if (voicemailList2.startBefore != null)
				{
					return false;
				}
			}
			else
			{
				if (!this.startBefore.equals(voicemailList2.startBefore))
				{
					return false;
				}
			}
			if (this.totalCount != voicemailList2.totalCount)
			{
				return false;
			}
			return true;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(VoicemailList value)
		{
			// Lets a VoicemailList be passed wherever java.io.Serializable is expected.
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
		protected VoicemailList(SerializationInfo info, StreamingContext context)
		{
			// This constructor does not call the public one, so the empty-string default is not
			// applied. The fields come only from readObject.
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
