/*
 * Lists the nine fields of a fax list entry as a Java-style enum. Each constant carries a default
 * sort direction and the Java class of that field's values. The static constructor creates the
 * constants in ordinal order 0 to 8 and then stores them in the array behind values(). Because it
 * reads OrderDirection's instances, the runtime initialises OrderDirection first. Callers choose a
 * constant by property or by valueOf and read getDefaultOrderDirection and getType. receptionTime
 * is the only constant whose default is descending.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using java.lang;
using java.util;

namespace de.cyteren.integration.uci.java.v30.values
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/FaxListEntryProperties;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class FaxListEntryProperties : global::java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties idInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties calledNumberInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties callerNumberInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties callDescriptionInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties folderInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties receptionTimeInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties partialInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties groupIdInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties callerJabberIdInstance;

		/// <summary>
		/// Set once by the private constructor to one of the two OrderDirection instances. It is
		/// never reassigned afterwards.
		/// </summary>
		private OrderDirection defaultOrderDirection;

		[Signature("Ljava/lang/Class<*>;")]
		private Class type;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static FaxListEntryProperties[] valuesArray;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void StaticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lde/cyteren/integration/uci/java/v30/values/OrderDirection;Ljava/lang/Class<*>;)V")]
		[LineNumberTable(new byte[] { 19, 106, 103, 104 })]
		private FaxListEntryProperties(string name, int ordinal, OrderDirection defaultOrderDirection, Class type)
			: base(name, ordinal)
		{
			this.defaultOrderDirection = defaultOrderDirection;
			this.type = type;
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(21)]
		public static FaxListEntryProperties[] values()
		{
			// Returns a fresh nine-element copy each call, so changes a caller makes to the result
			// cannot affect later calls or the order of the constants.
			return (FaxListEntryProperties[])valuesArray.Clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(21)]
		public static FaxListEntryProperties valueOf(string name)
		{
			// Matches the constant name exactly, so valueOf("receptionTime") returns the same
			// reference as the receptionTime property and can be compared with ==. Names with
			// other casing, such as "ReceptionTime", or unknown names make java.lang.Enum.valueOf
			// throw.
			return (FaxListEntryProperties)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<FaxListEntryProperties>.Value, name);
		}

		public OrderDirection getDefaultOrderDirection()
		{
			// Returns the direction fixed at construction: DESCENDING for receptionTime and
			// ASCENDING for the other eight constants.
			return defaultOrderDirection;
		}

		[Signature("()Ljava/lang/Class<*>;")]
		public Class getType()
		{
			// Returns the class literal recorded at construction. For example, partial gives
			// Boolean and receptionTime gives java.util.Date.
			return type;
		}

		[LineNumberTable(new byte[]
		{
			159, 170, 186, 186, 186, 250, 70, 250, 70, 186,
			250, 70, 250, 69, 250, 22
		})]
		static FaxListEntryProperties()
		{
			// The ordinals passed here must run from 0 upward without gaps and must match both the
			// array below and __Enum, because Java enum code treats ordinal() as the position in
			// values().
			idInstance = new FaxListEntryProperties("id", 0, OrderDirection.ascendingInstance, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			calledNumberInstance = new FaxListEntryProperties("calledNumber", 1, OrderDirection.ascendingInstance, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			callerNumberInstance = new FaxListEntryProperties("callerNumber", 2, OrderDirection.ascendingInstance, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			callDescriptionInstance = new FaxListEntryProperties("callDescription", 3, OrderDirection.ascendingInstance, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			folderInstance = new FaxListEntryProperties("folder", 4, OrderDirection.ascendingInstance, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// The only constant here with a descending default, and the only one whose values are
			// java.util.Date.
			receptionTimeInstance = new FaxListEntryProperties("receptionTime", 5, OrderDirection.descendingInstance, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
			partialInstance = new FaxListEntryProperties("partial", 6, OrderDirection.ascendingInstance, ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			groupIdInstance = new FaxListEntryProperties("groupId", 7, OrderDirection.ascendingInstance, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			callerJabberIdInstance = new FaxListEntryProperties("callerJabberId", 8, OrderDirection.ascendingInstance, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// Assigned only after all nine constants exist; moving this line earlier would store
			// null entries.
			valuesArray = new FaxListEntryProperties[9] { idInstance, calledNumberInstance, callerNumberInstance, callDescriptionInstance, folderInstance, receptionTimeInstance, partialInstance, groupIdInstance, callerJabberIdInstance };
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties id
		{
			// C# callers read the constants through these properties. HideFromJava keeps the
			// getters out of the Java view, which sees the fields instead.
			[HideFromJava]
			get
			{
				return idInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties calledNumber
		{
			[HideFromJava]
			get
			{
				return calledNumberInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties callerNumber
		{
			[HideFromJava]
			get
			{
				return callerNumberInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties callDescription
		{
			[HideFromJava]
			get
			{
				return callDescriptionInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties folder
		{
			[HideFromJava]
			get
			{
				return folderInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties receptionTime
		{
			[HideFromJava]
			get
			{
				return receptionTimeInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties @partial
		{
			[HideFromJava]
			get
			{
				return partialInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties groupId
		{
			[HideFromJava]
			get
			{
				return groupIdInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties callerJabberId
		{
			[HideFromJava]
			get
			{
				return callerJabberIdInstance;
			}
		}

		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// Mirrors the constants by name and in ordinal order, so each member's integer value
			/// equals that constant's ordinal(). A constant added above needs the same position
			/// here.
			/// </summary>
			id,
			calledNumber,
			callerNumber,
			callDescription,
			folder,
			receptionTime,
			/// <summary>
			/// The @ only escapes the C# keyword; the constant's name is still "partial".
			/// </summary>
			@partial,
			groupId,
			callerJabberId
		}
	}
}
