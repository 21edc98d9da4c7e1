/*
 * Defines a fixed set of call-list entry fields as singletons of a java.lang.Enum subclass. Each
 * field pairs a name and ordinal with a default sort direction and the Java class of its values.
 * The static constructor creates all ten instances in ordinal order and then collects them into
 * allValues, which values() copies out, while valueOf looks a constant up by name through
 * java.lang.Enum. The static properties hand .NET callers the same instances, and the nested
 * __Enum repeats the ten names in the same order.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using ManagedSystem = System;
using ManagedThread = System.Threading.Thread;

namespace de.cyteren.integration.uci.java.v22.values
{
	#pragma warning disable 109, 1591

	[Serializable]
	public sealed class CallListEntryProperties : global::java.lang.Enum
	{
		internal static CallListEntryProperties idProperty;

		internal static CallListEntryProperties calledNumberProperty;

		internal static CallListEntryProperties callerNumberProperty;

		internal static CallListEntryProperties callDescriptionProperty;

		internal static CallListEntryProperties startTimeProperty;

		internal static CallListEntryProperties durationProperty;

		internal static CallListEntryProperties directionProperty;

		internal static CallListEntryProperties resultProperty;

		internal static CallListEntryProperties voicemailIdProperty;

		internal static CallListEntryProperties groupIdProperty;
		
		/// <summary>
		/// Sort direction returned by getDefaultOrderDirection; it is DESCENDING only for startTime
		/// and ASCENDING for the other nine constants.
		/// </summary>
		private readonly OrderDirection defaultOrderDirection;
		
		/// <summary>
		/// Java class of the values stored under this field: Integer for duration, Date for
		/// startTime and String for every other constant.
		/// </summary>
		[SignatureAttribute("Ljava/lang/Class<*>;")]
		private readonly global::java.lang.Class type;
		
		/// <summary>
		/// Holds the constants in ordinal order, and that order decides what values() returns, so a
		/// new constant must go in here at the position of its ordinal.
		/// </summary>
		private static CallListEntryProperties[] allValues;
		
		// Constructors from CallListEntryProperties
		[SignatureAttribute("(Lde/cyteren/integration/uci/java/v22/values/OrderDirection;Ljava/lang/Class<*>;)V")]
		[LineNumberTable(new byte[] {35, 106, 103, 104})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CallListEntryProperties(string name, int ordinal, OrderDirection orderDirection, global::java.lang.Class type) : base(name, ordinal)
		{
			// Both fields are set once here and never reassigned, so each constant keeps the same
			// sort direction and value class for the life of the program.
			defaultOrderDirection = orderDirection;
			this.type = type;
			GC.KeepAlive(this);
		}
		
		// Methods from CallListEntryProperties
		public OrderDirection getDefaultOrderDirection()
		{
			return defaultOrderDirection;
		}
		
		[SignatureAttribute("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			return type;
		}
		
		[LineNumberTable(32)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CallListEntryProperties[] values()
		{
			// Returns a clone so that a caller writing into the array cannot reorder or replace
			// the shared constants that later callers see.
			return (CallListEntryProperties[])allValues.Clone();
		}
		
		[LineNumberTable(32)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CallListEntryProperties valueOf(string name)
		{
			// Lookup matches the exact name string passed to the constructor, and those names are
			// camelCase here, so valueOf("startTime") yields startTimeProperty while
			// valueOf("START_TIME") matches nothing and java.lang.Enum.valueOf throws
			// IllegalArgumentException.
			return (CallListEntryProperties)(object)global::java.lang.Enum.valueOf(ClassLiteral<CallListEntryProperties>.Value, name);
		}
		
		// Static initializer
		[LineNumberTable(new byte[] {
                        159, 182, 186, 186, 186, 250, 70, 186, 250, 70, 250, 70, 
                        186, 250, 70, 251, 17
                    })]
		static CallListEntryProperties()
		{
			// Ordinals run from 0 to 9 in the order of these calls; each must stay unique and
			// match the constant's position in allValues and in __Enum.
			idProperty = new CallListEntryProperties("id", 0, OrderDirection.ASCENDING, ClassLiteral<global::java.lang.String>.Value);
			calledNumberProperty = new CallListEntryProperties("calledNumber", 1, OrderDirection.ASCENDING, ClassLiteral<global::java.lang.String>.Value);
			callerNumberProperty = new CallListEntryProperties("callerNumber", 2, OrderDirection.ASCENDING, ClassLiteral<global::java.lang.String>.Value);
			callDescriptionProperty = new CallListEntryProperties("callDescription", 3, OrderDirection.ASCENDING, ClassLiteral<global::java.lang.String>.Value);
			startTimeProperty = new CallListEntryProperties("startTime", 4, OrderDirection.DESCENDING, ClassLiteral<global::java.util.Date>.Value);
			durationProperty = new CallListEntryProperties("duration", 5, OrderDirection.ASCENDING, ClassLiteral<global::java.lang.Integer>.Value);
			directionProperty = new CallListEntryProperties("direction", 6, OrderDirection.ASCENDING, ClassLiteral<global::java.lang.String>.Value);
			resultProperty = new CallListEntryProperties("result", 7, OrderDirection.ASCENDING, ClassLiteral<global::java.lang.String>.Value);
			voicemailIdProperty = new CallListEntryProperties("voicemailId", 8, OrderDirection.ASCENDING, ClassLiteral<global::java.lang.String>.Value);
			groupIdProperty = new CallListEntryProperties("groupId", 9, OrderDirection.ASCENDING, ClassLiteral<global::java.lang.String>.Value);
			// Built last, after every constant exists, so the array holds no null entries.
			allValues = new CallListEntryProperties[]{idProperty, calledNumberProperty, callerNumberProperty, callDescriptionProperty, startTimeProperty, durationProperty, directionProperty, resultProperty, voicemailIdProperty, groupIdProperty};
		}

		public static CallListEntryProperties id
		{
			[HideFromJava]
			get { return idProperty; }
		}

		public static CallListEntryProperties calledNumber
		{
			[HideFromJava]
			get { return calledNumberProperty; }
		}

		public static CallListEntryProperties callerNumber
		{
			[HideFromJava]
			get { return callerNumberProperty; }
		}

		public static CallListEntryProperties callDescription
		{
			[HideFromJava]
			get { return callDescriptionProperty; }
		}

		public static CallListEntryProperties startTime
		{
			[HideFromJava]
			get { return startTimeProperty; }
		}

		public static CallListEntryProperties duration
		{
			[HideFromJava]
			get { return durationProperty; }
		}

		public static CallListEntryProperties direction
		{
			[HideFromJava]
			get { return directionProperty; }
		}

		public static CallListEntryProperties result
		{
			[HideFromJava]
			get { return resultProperty; }
		}

		public static CallListEntryProperties voicemailId
		{
			[HideFromJava]
			get { return voicemailIdProperty; }
		}

		public static CallListEntryProperties groupId
		{
			[HideFromJava]
			get { return groupIdProperty; }
		}

		// Nested type __Enum
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// Default numbering gives id 0 through groupId 9, so converting a member to int gives
			/// the ordinal of the like-named constant only while both orders match.
			/// </summary>
			id,
			calledNumber,
			callerNumber,
			callDescription,
			startTime,
			duration,
			direction,
			result,
			voicemailId,
			groupId
		}
	}
}
