/*
 * Describes the eight fields of a monitor list entry as a Java-style enum. Each constant holds a
 * default sort direction and the Java class of its values. The static constructor builds the
 * constants with ordinals 0 to 7 from OrderDirection's instances, which forces OrderDirection to
 * be initialised first, and then fills the array that values() copies. Callers look a property up
 * by property or by valueOf and then read its direction and type. monitortimestart and
 * monitortimeend are the two constants whose default is descending.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using java.lang;
using java.util;

namespace de.cyteren.integration.uci.java.v30.values
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/MonitorListEntryProperties;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class MonitorListEntryProperties : global::java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MonitorListEntryProperties idInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MonitorListEntryProperties callercalleridInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MonitorListEntryProperties calledcalleridInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MonitorListEntryProperties callbacknumberInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MonitorListEntryProperties fileInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MonitorListEntryProperties monitortimestartInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MonitorListEntryProperties monitortimeendInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static MonitorListEntryProperties durationInstance;

		/// <summary>
		/// Set once by the constructor to ascendingInstance or descendingInstance. Only the two
		/// monitor time constants receive descendingInstance.
		/// </summary>
		private OrderDirection defaultOrderDirection;

		/// <summary>
		/// Value class for this property: String for id, callercallerid, calledcallerid,
		/// callbacknumber and file, java.util.Date for the two monitor times, and Long for
		/// duration.
		/// </summary>
		[Signature("Ljava/lang/Class<*>;")]
		private Class type;

		/// <summary>
		/// Holds the eight constants in ordinal order; values() hands out copies of it and never
		/// the array itself.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static MonitorListEntryProperties[] valuesArray;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void StaticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lde/cyteren/integration/uci/java/v30/values/OrderDirection;Ljava/lang/Class<*>;)V")]
		[LineNumberTable(new byte[] { 6, 106, 103, 104 })]
		private MonitorListEntryProperties(string name, int ordinal, OrderDirection defaultOrderDirection, Class type)
			: base(name, ordinal)
		{
			this.defaultOrderDirection = defaultOrderDirection;
			this.type = type;
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(19)]
		public static MonitorListEntryProperties[] values()
		{
			// Copies the array so that writes to the returned array cannot change what later
			// callers see. Each call allocates eight slots.
			return (MonitorListEntryProperties[])valuesArray.Clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(19)]
		public static MonitorListEntryProperties valueOf(string name)
		{
			// The name must match exactly. valueOf("duration") returns durationInstance, whereas
			// "Duration" or a name not listed here makes java.lang.Enum.valueOf throw.
			return (MonitorListEntryProperties)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<MonitorListEntryProperties>.Value, name);
		}

		public OrderDirection getDefaultOrderDirection()
		{
			// Returns the direction fixed at construction. For example, monitortimeend gives
			// DESCENDING and duration gives ASCENDING.
			return defaultOrderDirection;
		}

		[Signature("()Ljava/lang/Class<*>;")]
		public Class getType()
		{
			// Returns the class literal stored at construction. For example, duration gives Long
			// and file gives String.
			return type;
		}

		[LineNumberTable(new byte[]
		{
			159, 163, 186, 186, 186, 250, 69, 250, 70, 250,
			70, 186, 250, 33
		})]
		static MonitorListEntryProperties()
		{
			// Each ordinal here must equal the constant's position in the array below and in
			// __Enum, counting from 0 with no gaps.
			idInstance = new MonitorListEntryProperties("id", 0, OrderDirection.ascendingInstance, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			callercalleridInstance = new MonitorListEntryProperties("callercallerid", 1, OrderDirection.ascendingInstance, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			calledcalleridInstance = new MonitorListEntryProperties("calledcallerid", 2, OrderDirection.ascendingInstance, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			callbacknumberInstance = new MonitorListEntryProperties("callbacknumber", 3, OrderDirection.ascendingInstance, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			fileInstance = new MonitorListEntryProperties("file", 4, OrderDirection.ascendingInstance, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// The two time constants default to descending order and hold java.util.Date values,
			// unlike the String-valued constants before them.
			monitortimestartInstance = new MonitorListEntryProperties("monitortimestart", 5, OrderDirection.descendingInstance, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
			monitortimeendInstance = new MonitorListEntryProperties("monitortimeend", 6, OrderDirection.descendingInstance, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
			// The only constant whose values are Long.
			durationInstance = new MonitorListEntryProperties("duration", 7, OrderDirection.ascendingInstance, ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value);
			// Assigned only after all eight constants exist; placing it earlier would store nulls.
			valuesArray = new MonitorListEntryProperties[8] { idInstance, callercalleridInstance, calledcalleridInstance, callbacknumberInstance, fileInstance, monitortimestartInstance, monitortimeendInstance, durationInstance };
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MonitorListEntryProperties id
		{
			// HideFromJava hides these getters from the Java view, which reads the fields, while
			// C# code uses the properties.
			[HideFromJava]
			get
			{
				return idInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MonitorListEntryProperties callercallerid
		{
			[HideFromJava]
			get
			{
				return callercalleridInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MonitorListEntryProperties calledcallerid
		{
			[HideFromJava]
			get
			{
				return calledcalleridInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MonitorListEntryProperties callbacknumber
		{
			[HideFromJava]
			get
			{
				return callbacknumberInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MonitorListEntryProperties @file
		{
			[HideFromJava]
			get
			{
				return fileInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MonitorListEntryProperties monitortimestart
		{
			[HideFromJava]
			get
			{
				return monitortimestartInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MonitorListEntryProperties monitortimeend
		{
			[HideFromJava]
			get
			{
				return monitortimeendInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static MonitorListEntryProperties duration
		{
			[HideFromJava]
			get
			{
				return durationInstance;
			}
		}

		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// Repeats the constant names in ordinal order, so each member's integer value equals
			/// its ordinal(). Any change above must be matched here.
			/// </summary>
			id,
			callercallerid,
			calledcallerid,
			callbacknumber,
			/// <summary>
			/// The @ only escapes the C# keyword; the constant's name stays "file".
			/// </summary>
			@file,
			monitortimestart,
			monitortimeend,
			duration
		}
	}
}
