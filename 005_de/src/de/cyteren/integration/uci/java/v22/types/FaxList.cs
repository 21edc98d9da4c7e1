/*
 * Stores the filter, ordering and paging values of a fax listing together with the listed entries,
 * as a serializable value object for an RPC layer. Each field carries an RpcValue attribute and
 * the class an RpcValueObject attribute. The class does no work beyond storing values through
 * getter and setter pairs. equals and hashCode walk the same fields in the same order, and the
 * .NET ISerializable members hand the whole object to IKVM's Java serialization helpers.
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
	public class FaxList : global::java.lang.Object, global::java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		
		// Java serialization stamp. Changing it makes streams written under the old value fail to
		// deserialize.
		private const long serialVersionUID = (long)0x1L;

		// Stored by reference, and java.util.Date is mutable. A caller who changes the Date after
		// setting it also changes this object's equals and hashCode results.
		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private global::java.util.Date receivedBefore;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private global::java.util.Date receivedAfter;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private de.cyteren.integration.uci.java.v22.values.FaxListEntryFolder folderRestriction;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private string groupRestriction;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private de.cyteren.integration.uci.java.v22.values.FaxListEntryProperties orderProperty;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private de.cyteren.integration.uci.java.v22.values.OrderDirection orderDirection;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private int countOffset;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private int countLimit;

		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private int totalCount;

		// The Signature attribute keeps the Java generic type List<FaxListEntry> for Java callers.
		// On the .NET side the field is a raw java.util.List, so nothing here checks the element
		// type.
		[Signature("Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/FaxListEntry;>;")]
		[de.cyteren.com.rpc.annotation.RpcValueAttribute()]
		private global::java.util.List entries;

		[LineNumberTable(new byte[] { 159, 181, 232, 87 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FaxList()
		{
			// Only groupRestriction gets a non-null default. The dates, folder, order values and
			// entries start as null, and the three int counters start at 0.
			groupRestriction = "";
		}

		public virtual global::java.util.Date getReceivedBefore()
		{
			return receivedBefore;
		}

		public virtual void setReceivedBefore(global::java.util.Date receivedBefore)
		{
			this.receivedBefore = receivedBefore;
		}

		public virtual global::java.util.Date getReceivedAfter()
		{
			return receivedAfter;
		}

		public virtual void setReceivedAfter(global::java.util.Date receivedAfter)
		{
			this.receivedAfter = receivedAfter;
		}

		public virtual de.cyteren.integration.uci.java.v22.values.FaxListEntryFolder getFolderRestriction()
		{
			return folderRestriction;
		}

		public virtual void setFolderRestriction(de.cyteren.integration.uci.java.v22.values.FaxListEntryFolder folderRestriction)
		{
			this.folderRestriction = folderRestriction;
		}

		public virtual de.cyteren.integration.uci.java.v22.values.FaxListEntryProperties getOrderProperty()
		{
			return orderProperty;
		}

		public virtual void setOrderProperty(de.cyteren.integration.uci.java.v22.values.FaxListEntryProperties orderProperty)
		{
			this.orderProperty = orderProperty;
		}

		public virtual de.cyteren.integration.uci.java.v22.values.OrderDirection getOrderDirection()
		{
			return orderDirection;
		}

		public virtual void setOrderDirection(de.cyteren.integration.uci.java.v22.values.OrderDirection orderDirection)
		{
			this.orderDirection = orderDirection;
		}

		public virtual int getCountOffset()
		{
			return countOffset;
		}

		public virtual void setCountOffset(int countOffset)
		{
			this.countOffset = countOffset;
		}

		public virtual int getCountLimit()
		{
			return countLimit;
		}

		public virtual void setCountLimit(int countLimit)
		{
			this.countLimit = countLimit;
		}

		public virtual int getTotalCount()
		{
			return totalCount;
		}

		public virtual void setTotalCount(int totalCount)
		{
			this.totalCount = totalCount;
		}

		[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/FaxListEntry;>;")]
		public virtual global::java.util.List getEntries()
		{
			return entries;
		}

		[Signature("(Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/FaxListEntry;>;)V")]
		public virtual void setEntries(global::java.util.List entries)
		{
			// Keeps the caller's list object rather than a copy. Later changes to that list
			// therefore show up in getEntries, toString, equals and hashCode.
			this.entries = entries;
		}

		public virtual string getGroupRestriction()
		{
			return groupRestriction;
		}

		public virtual void setGroupRestriction(string groupRestriction)
		{
			this.groupRestriction = groupRestriction;
		}

		[LineNumberTable(188)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Null fields print as the text null, because java.lang.StringBuilder.append renders a
			// null reference that way. The entry list and nested values print through their own
			// toString.
			return new global::java.lang.StringBuilder().append("FaxList [receivedBefore=").append(receivedBefore).append(", receivedAfter=").append(receivedAfter).append(", folderRestriction=").append(folderRestriction).append(", orderProperty=").append(orderProperty).append(", orderDirection=").append(orderDirection).append(", countOffset=").append(countOffset).append(", countLimit=").append(countLimit).append(", totalCount=").append(totalCount).append(", entries=").append(entries).append("]").toString();
		}

		[LineNumberTable(new byte[]
			{
				160, 83, 99, 98, 108, 108, 124, 124,
				124, 124, 124, 124, 108
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Uses the 31-multiplier scheme: start at 1, then for each field num = 31 * num +
			// fieldHash, with 0 for a null reference. For example, countLimit 10 and countOffset 0
			// give 1 -> 41 -> 1271 before entries is folded in. Equal objects must keep equal
			// hashes, so a field added to equals has to be added here too.
			int num = 1;
			num = 31 * num + countLimit;
			num = 31 * num + countOffset;
			num = 31 * num + ((!(entries == null )) ? entries.hashCode() : 0);
			num = 31 * num + ((!(folderRestriction == null)) ? folderRestriction.hashCode() : 0);
			num = 31 * num + ((!(orderDirection == null)) ? orderDirection.hashCode() : 0);
			num = 31 * num + ((!(orderProperty == null)) ? orderProperty.hashCode() : 0);
			num = 31 * num + ((!(receivedAfter == null)) ? receivedAfter.hashCode() : 0);
			num = 31 * num + ((!(receivedBefore == null)) ? receivedBefore.hashCode() : 0);
			num = 31 * num + totalCount;
			return num;
		}

		[LineNumberTable(new byte[]
			{
				160, 99, 100, 130, 99, 130, 110, 130,
				103, 110, 130, 110, 130, 104, 104, 130,
				115, 130, 110, 130, 110, 130, 110, 130,
				104, 104, 130, 115, 130, 104, 104, 130,
				115, 130, 110, 130
			})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			// The same instance short-cuts to true before any field is read.
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// Requires the exact same runtime type, so a subclass instance never equals a plain
			// FaxList, even with identical field values.
			if (base.GetType() != obj.GetType())
			{
				return false;
			}
			FaxList faxList2 = (FaxList)obj;
			// The dates and the entry list use equals with a null check on this side, so two nulls
			// count as equal. The folder, order direction and order property are compared with the
			// == operator, and the counters as ints. The && chain stops at the first mismatch.
			return countLimit == faxList2.countLimit && (countOffset == faxList2.countOffset && (!(entries == null) ? entries.equals(faxList2.entries) : faxList2.entries == null)) && (folderRestriction == faxList2.folderRestriction && (orderDirection == faxList2.orderDirection && (orderProperty == faxList2.orderProperty && (!(receivedAfter == null) ? receivedAfter.equals(faxList2.receivedAfter) : faxList2.receivedAfter == null))) && (!(receivedBefore == null) ? receivedBefore.equals(faxList2.receivedBefore) : faxList2.receivedBefore == null) && totalCount == faxList2.totalCount);
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Passes the object to IKVM's Java serialization bridge, which fills the .NET
			// SerializationInfo. The context argument is not used.
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		void System.Runtime.Serialization.ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// This explicit interface member forwards to the protected virtual method, so a
			// subclass can override what gets written.
			GetObjectData(info, context);
		}

		[HideFromJava]
		protected FaxList(SerializationInfo info, StreamingContext context)
		{
			// This is the deserialization constructor for .NET serialization. It does not chain to
			// the public constructor, so groupRestriction gets only what readObject restores from
			// info.
			global::ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
