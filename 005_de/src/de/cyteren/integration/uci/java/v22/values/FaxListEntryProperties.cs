/*
 * Java-style enum, built on java.lang.Enum, listing the eight properties of a fax list entry, each
 * paired with a default OrderDirection and the Java class of its value. The static constructor
 * creates every constant once, with ordinals matching the nested __Enum, and stores them in
 * _values in ordinal order. values() and valueOf work from that set, and the public static
 * properties return the stored instances.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;

namespace de.cyteren.integration.uci.java.v22.values
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/FaxListEntryProperties;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class FaxListEntryProperties : global::java.lang.Enum
	{
		/// <summary>
		/// Integer mirror of the constants for .NET callers; each number must equal the ordinal
		/// given to the matching instance in the static constructor, e.g. receptionTime = 5 pairs
		/// with _receptionTime built with ordinal 5.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum : int
		{
			id = 0,

			calledNumber = 1,

			callerNumber = 2,

			callDescription = 3,

			folder = 4,

			receptionTime = 5,

			@partial = 6,

			groupId = 7
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties _id;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties _calledNumber;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties _callerNumber;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties _callDescription;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties _folder;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties _receptionTime;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties _partial;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static FaxListEntryProperties _groupId;

		/// <summary>
		/// Default sort direction, set once in the constructor; only receptionTime gets
		/// OrderDirection.cyn, all others get cym.
		/// </summary>
		private OrderDirection defaultOrderDirection;

		/// <summary>
		/// Java class of the property's value: String for most, java.util.Date for receptionTime
		/// and java.lang.Boolean for partial.
		/// </summary>
		[Signature("Ljava/lang/Class<*>;")]
		private global::java.lang.Class type;

		/// <summary>
		/// All constants in ordinal order; only copies leave the class, so this order stays as the
		/// static constructor set it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static FaxListEntryProperties[] _values;

		/// <summary>
		/// Has no body; because the class has a static constructor, referencing any static member
		/// such as this one runs that constructor first, so calling it guarantees every constant is
		/// built.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureStaticInit()
		{
		}

		[Signature("(Lde/cyteren/integration/uci/java/v22/values/OrderDirection;Ljava/lang/Class<*>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			25, 106, 103, 104
		})]
		private FaxListEntryProperties(string name, int ordinal, OrderDirection defaultOrderDirection, global::java.lang.Class type)
			: base(name, ordinal)
		{
			this.defaultOrderDirection = defaultOrderDirection;
			this.type = type;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns a copy, so a caller writing into the result cannot change what later calls see.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(32)]
		public static FaxListEntryProperties[] values()
		{
			return (FaxListEntryProperties[])_values.Clone();
		}

		/// <summary>
		/// Goes through java.lang.Enum.valueOf, which matches the exact constant name such as
		/// "receptionTime" and throws IllegalArgumentException when no constant has that name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(32)]
		public static FaxListEntryProperties valueOf(string name)
		{
			return (FaxListEntryProperties)global::java.lang.Enum.valueOf(ClassLiteral<FaxListEntryProperties>.Value, name);
		}

		public OrderDirection getDefaultOrderDirection()
		{
			return defaultOrderDirection;
		}

		[Signature("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			return type;
		}

		/// <summary>
		/// Each constant is created before _values is filled; reversing that order would leave null
		/// entries in the array.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 181, 186, 186, 186, 250, 70, 250, 70, 186,
			250, 70, 250, 27
		})]
		static FaxListEntryProperties()
		{
			_id = new FaxListEntryProperties("id", 0, OrderDirection.cym, ClassLiteral<string>.Value);
			_calledNumber = new FaxListEntryProperties("calledNumber", 1, OrderDirection.cym, ClassLiteral<string>.Value);
			_callerNumber = new FaxListEntryProperties("callerNumber", 2, OrderDirection.cym, ClassLiteral<string>.Value);
			_callDescription = new FaxListEntryProperties("callDescription", 3, OrderDirection.cym, ClassLiteral<string>.Value);
			_folder = new FaxListEntryProperties("folder", 4, OrderDirection.cym, ClassLiteral<string>.Value);
			_receptionTime = new FaxListEntryProperties("receptionTime", 5, OrderDirection.cyn, ClassLiteral<global::java.util.Date>.Value);
			_partial = new FaxListEntryProperties("partial", 6, OrderDirection.cym, ClassLiteral<global::java.lang.Boolean>.Value);
			_groupId = new FaxListEntryProperties("groupId", 7, OrderDirection.cym, ClassLiteral<string>.Value);
			_values = new FaxListEntryProperties[]
			{
				_id, _calledNumber, _callerNumber, _callDescription, _folder, _receptionTime, _partial, _groupId
			};
		}

		/// <summary>
		/// Each public property returns the instance stored by the static constructor, so repeated
		/// reads give the same object and == comparison works.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties id
		{
			[HideFromJava]
			get
			{
				return _id;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties calledNumber
		{
			[HideFromJava]
			get
			{
				return _calledNumber;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties callerNumber
		{
			[HideFromJava]
			get
			{
				return _callerNumber;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties callDescription
		{
			[HideFromJava]
			get
			{
				return _callDescription;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties folder
		{
			[HideFromJava]
			get
			{
				return _folder;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties receptionTime
		{
			[HideFromJava]
			get
			{
				return _receptionTime;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties @partial
		{
			[HideFromJava]
			get
			{
				return _partial;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static FaxListEntryProperties groupId
		{
			[HideFromJava]
			get
			{
				return _groupId;
			}
		}
	}
}
