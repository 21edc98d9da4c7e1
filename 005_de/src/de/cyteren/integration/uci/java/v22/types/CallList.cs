/*
 * Bundles two date bounds, direction, result and group values, an ordering field and direction,
 * three int counters and a list of CallListEntry items into one serializable value object. Each
 * field carries the RpcValue annotation and is reached only through plain getters and setters that
 * do no validation, so any value is stored as given, including null or a negative int. equals and
 * hashCode cover the same eleven fields, so equal instances hash alike. .NET serialization is
 * handed to the IKVM Serialization helper in both directions.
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
	
	/// <summary>
	/// Marked serializable twice: as a .NET Serializable type and, through the Implements
	/// attribute, as java.io.Serializable. It also carries the RpcValueObject annotation.
	/// </summary>
	[System.Serializable]
	[RpcValueObject(new object[]
	{
		(byte)64,
		"Lde/cyteren/com/rpc/annotation/RpcValueObject;"
	})]
	[Implements(new string[] { "java.io.Serializable" })]
	public class CallList : global::java.lang.Object, global::java.io.Serializable.__Interface, __IKVM_System_Runtime_Serialization_ISerializable
	{
		// Java serialization version id; by Java serialization rules, a stream written with a
		// different value is rejected on read.
		private const long serialVersionUID = 1L;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private Date startBefore;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private Date startAfter;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private CallListEntryDirection directionRestriction;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private CallListEntryResult resultRestriction;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private string groupRestriction;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private CallListEntryProperties orderProperty;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private OrderDirection orderDirection;

		// None of the three int fields is range-checked; each stays 0 until its setter runs.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private int countOffset;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private int countLimit;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private int totalCount;

		// The Signature attribute records CallListEntry as the element type, but the field is a
		// raw List, so nothing here stops other element types from being stored.
		[Signature("Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/CallListEntry;>;")]
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private List entries;
		
		// Only groupRestriction gets a start value; the dates and the other reference fields stay
		// null and the ints stay 0.
		public CallList()
		{
			this.groupRestriction = "";
		}
		
		public virtual Date getStartBefore()
		{
			return this.startBefore;
		}
		
		public virtual void setStartBefore(Date startBefore)
		{
			this.startBefore = startBefore;
		}
		
		public virtual Date getStartAfter()
		{
			return this.startAfter;
		}
		
		public virtual void setStartAfter(Date startAfter)
		{
			this.startAfter = startAfter;
		}
		
		public virtual CallListEntryDirection getDirectionRestriction()
		{
			return this.directionRestriction;
		}
		
		public virtual void setDirectionRestriction(CallListEntryDirection directionRestriction)
		{
			this.directionRestriction = directionRestriction;
		}
		
		public virtual CallListEntryResult getResultRestriction()
		{
			return this.resultRestriction;
		}
		
		public virtual void setResultRestriction(CallListEntryResult resultRestriction)
		{
			this.resultRestriction = resultRestriction;
		}
		
		public virtual CallListEntryProperties getOrderProperty()
		{
			return this.orderProperty;
		}
		
		public virtual void setOrderProperty(CallListEntryProperties orderProperty)
		{
			this.orderProperty = orderProperty;
		}
		
		public virtual OrderDirection getOrderDirection()
		{
			return this.orderDirection;
		}
		
		public virtual void setOrderDirection(OrderDirection orderDirection)
		{
			this.orderDirection = orderDirection;
		}
		
		public virtual int getCountOffset()
		{
			return this.countOffset;
		}
		
		public virtual void setCountOffset(int countOffset)
		{
			this.countOffset = countOffset;
		}
		
		public virtual int getCountLimit()
		{
			return this.countLimit;
		}
		
		public virtual void setCountLimit(int countLimit)
		{
			this.countLimit = countLimit;
		}
		
		public virtual int getTotalCount()
		{
			return this.totalCount;
		}
		
		public virtual void setTotalCount(int totalCount)
		{
			this.totalCount = totalCount;
		}
		
		// Returns the stored list reference itself, so changes a caller makes to it show up in
		// this object and in its equals and hashCode.
		[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/CallListEntry;>;")]
		public virtual List getEntries()
		{
			return this.entries;
		}
		
		// Keeps the caller's list reference, so later changes to that list are visible here.
		[Signature("(Ljava/util/List<Lde/cyteren/integration/uci/java/v22/types/CallListEntry;>;)V")]
		public virtual void setEntries(List entries)
		{
			this.entries = entries;
		}
		
		public virtual string getGroupRestriction()
		{
			return this.groupRestriction;
		}
		
		public virtual void setGroupRestriction(string groupRestriction)
		{
			this.groupRestriction = groupRestriction;
		}
		
		// Java's StringBuilder prints null fields as "null", and entries is rendered through each
		// element's own toString.
		public override string toString()
		{
			return new StringBuilder().append("CallList [startBefore=").append((object)this.startBefore).append(", startAfter=").append((object)this.startAfter).append(", directionRestriction=").append((object)this.directionRestriction).append(", resultRestriction=").append((object)this.resultRestriction).append(", groupRestriction=").append(this.groupRestriction).append(", orderProperty=").append((object)this.orderProperty).append(", orderDirection=").append((object)this.orderDirection).append(", countOffset=").append(this.countOffset).append(", countLimit=").append(this.countLimit).append(", totalCount=").append(this.totalCount).append(", entries=").append((object)this.entries).append("]").toString();
		}
		
		// Uses a 31-multiplier chain over the same fields that equals compares, with null
		// references counting as 0. totalCount is added last with no multiplier, so raising it by
		// 1 raises the result by exactly 1. countLimit is added first and is then multiplied by 31
		// ten more times, so a change of 1 there shifts the result by 31^10 in int arithmetic.
		public override int hashCode()
		{
			int num = 1;
			num = 31 * num + this.countLimit;
			num = 31 * num + this.countOffset;
			num = 31 * num + ((this.directionRestriction == null) ? 0 : this.directionRestriction.hashCode());
			// Hashing the list calls hashCode on every CallListEntry in it, so the cost grows with
			// the number of entries.
			num = 31 * num + ((this.entries == null) ? 0 : this.entries.hashCode());
			num = 31 * num + ((this.groupRestriction == null) ? 0 : String.instancehelper_hashCode(this.groupRestriction));
			num = 31 * num + ((this.orderDirection == null) ? 0 : this.orderDirection.hashCode());
			num = 31 * num + ((this.orderProperty == null) ? 0 : this.orderProperty.hashCode());
			num = 31 * num + ((this.resultRestriction == null) ? 0 : this.resultRestriction.hashCode());
			num = 31 * num + ((this.startAfter == null) ? 0 : this.startAfter.hashCode());
			return 31 * (31 * num + ((this.startBefore == null) ? 0 : this.startBefore.hashCode())) + this.totalCount;
		}
		
		// Requires the exact same runtime type, so a subclass instance never equals a CallList,
		// even when every field matches.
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
			CallList callList = (CallList)obj;
			if (this.countLimit != callList.countLimit)
			{
				return false;
			}
			if (this.countOffset != callList.countOffset)
			{
				return false;
			}
			// directionRestriction, orderDirection, orderProperty and resultRestriction are
			// compared by reference identity, while the dates and the list go through equals.
			if (this.directionRestriction != callList.directionRestriction)
			{
				return false;
			}
			// Two null lists match. Otherwise List.equals compares the elements pairwise in order,
			// using CallListEntry.equals.
			if (this.entries == null)
			{
				if (callList.entries != null)
				{
					return false;
				}
			}
			else if (!this.entries.equals(callList.entries))
			{
				return false;
			}
			// Uses .NET string Equals, an ordinal match, so text that differs only in letter case
			// counts as unequal.
			if (this.groupRestriction == null)
			{
				if (callList.groupRestriction != null)
				{
					return false;
				}
			}
			else if (!this.groupRestriction.Equals(callList.groupRestriction))
			{
				return false;
			}
			if (this.orderDirection != callList.orderDirection)
			{
				return false;
			}
			if (this.orderProperty != callList.orderProperty)
			{
				return false;
			}
			if (this.resultRestriction != callList.resultRestriction)
			{
				return false;
			}
			if (this.startAfter == null)
			{
				if (callList.startAfter != null)
				{
					return false;
				}
			}
			else if (!this.startAfter.equals(callList.startAfter))
			{
				return false;
			}
			if (this.startBefore == null)
			{
				if (callList.startBefore != null)
				{
					return false;
				}
			}
			else if (!this.startBefore.equals(callList.startBefore))
			{
				return false;
			}
			if (this.totalCount != callList.totalCount)
			{
				return false;
			}
			return true;
		}
		
		// Runs on the write side of .NET serialization and passes the whole object to the IKVM
		// Serialization helper instead of adding fields one by one.
		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject(this, info);
		}
		
		// The explicit interface implementation forwards to the protected virtual method, so a
		// subclass can override the write step.
		void __IKVM_System_Runtime_Serialization_ISerializable.GetObjectData(SerializationInfo p0, StreamingContext p1)
		{
			this.GetObjectData(p0, p1);
		}
		
		// Deserialization constructor paired with GetObjectData. It does not run the default
		// constructor, so groupRestriction comes only from the stream.
		[HideFromJava]
		protected CallList(SerializationInfo info, StreamingContext context)
		{
			Serialization.readObject(this, info);
		}
	}
}
