/*
 * Defines a fixed set of twelve named keys, each paired with the Java class its value is expected
 * to have, as a java.lang.Enum that runs on .NET through IKVM. The static constructor creates
 * every instance with a name, an ordinal and a value class, then stores them in ordinal order in a
 * private array. values() hands out copies of that array and valueOf() finds a key by its exact
 * name. .NET callers reach the same instances through the static properties or through the nested
 * __Enum, while Java callers see the fields as public static final constants. An instance holds
 * nothing but its name, ordinal and value class, and none of these change after construction.
 */
using System;

namespace de.cyteren.integration.uci.java.v30.values
{
	/// <summary>
	/// The class is sealed and its only constructor is private, so the twelve instances built in
	/// the static constructor are the whole set, and comparing keys with == is enough to tell them
	/// apart.
	/// </summary>
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/CcbsCallProperties;>;")]
	[Serializable]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Final)]
	public sealed class CcbsCallProperties : global::java.lang.Enum
	{
		/// <summary>
		/// Ordinal 0, value class java.lang.String. The field is internal, so .NET code outside the
		/// assembly uses the id property, while the Modifiers attribute shows it to Java as a
		/// public constant.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CcbsCallProperties _id;

		/// <summary>
		/// Ordinal 1, value class java.lang.String.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CcbsCallProperties _ccbsCallState;

		/// <summary>
		/// Ordinal 2; the only key in this set whose value class is java.util.Date.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CcbsCallProperties _timestamp;

		/// <summary>
		/// Ordinal 3, java.lang.String; the called and caller number/name keys at ordinals 3 to 6
		/// all use String.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CcbsCallProperties _calledNumber;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CcbsCallProperties _calledName;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CcbsCallProperties _callerNumber;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CcbsCallProperties _callerName;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CcbsCallProperties _groupId;

		/// <summary>
		/// Ordinal 8; this key and channelNames at ordinal 9 record the raw java.util.List class,
		/// so getType() says nothing about the element type.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CcbsCallProperties _peerNames;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CcbsCallProperties _channelNames;

		/// <summary>
		/// Ordinal 10, value class java.lang.Boolean.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CcbsCallProperties _caller;

		/// <summary>
		/// Ordinal 11, the last entry in _values, with value class java.lang.Long.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CcbsCallProperties _duration;

		/// <summary>
		/// Set once by the constructor and returned as-is by getType(); it holds a Class object,
		/// such as the String class, not a value of that class.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/lang/Class<*>;")]
		private global::java.lang.Class type;

		/// <summary>
		/// Master list in ordinal order, so index i holds the instance whose ordinal is i. It is
		/// never returned directly; values() only hands out copies.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static CcbsCallProperties[] _values;

		/// <summary>
		/// The body is empty. Because the type declares an explicit static constructor, any call to
		/// this method first runs that constructor, which makes it a way to force the constants
		/// into existence; NoInlining keeps the call in place.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void __clinit()
		{
		}

		/// <summary>
		/// The name and ordinal go to the java.lang.Enum base, which backs name() and ordinal().
		/// The name string has to match the key later passed to valueOf() character for character.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			12,
			106,
			103
		})]
		private CcbsCallProperties(string name, int ordinal, global::java.lang.Class valueType) : base(name, ordinal)
		{
			type = valueType;
			global::System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns a shallow copy: each call allocates a new array, so callers can sort or
		/// overwrite it without touching _values, but the elements are the same shared instances.
		/// The result always has length 12, with timestamp at index 2.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(20)]
		public static CcbsCallProperties[] values()
		{
			return (CcbsCallProperties[])_values.Clone();
		}

		/// <summary>
		/// Resolves through java.lang.Enum.valueOf using this class's Class literal, and matches
		/// case-sensitively. "callerName" yields the ordinal 6 instance, while "CallerName" or an
		/// unknown name throws IllegalArgumentException and a null name throws
		/// NullPointerException.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(20)]
		public static CcbsCallProperties valueOf(string name)
		{
			return (CcbsCallProperties)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<CcbsCallProperties>.Value, name);
		}

		/// <summary>
		/// Lets a consumer check or convert a value before pairing it with this key; for example
		/// duration returns the Long class and caller returns the Boolean class.
		/// </summary>
		[global::IKVM.Attributes.Signature("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			return type;
		}

		/// <summary>
		/// Runs once, before the type is first used. Every instance must be created before the
		/// array literal reads the fields, or _values would hold nulls. The explicit ordinals run 0
		/// to 11 without gaps, in the same order as the array, so ordinal() and the index in
		/// values() agree.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			164,
			181,
			181,
			181,
			181,
			181,
			181,
			245,
			70,
			181,
			181,
			182,
			182,
			246,
			26
		})]
		static CcbsCallProperties()
		{
			_id = new CcbsCallProperties("id", 0, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_ccbsCallState = new CcbsCallProperties("ccbsCallState", 1, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_timestamp = new CcbsCallProperties("timestamp", 2, global::ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
			_calledNumber = new CcbsCallProperties("calledNumber", 3, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_calledName = new CcbsCallProperties("calledName", 4, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_callerNumber = new CcbsCallProperties("callerNumber", 5, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_callerName = new CcbsCallProperties("callerName", 6, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_groupId = new CcbsCallProperties("groupId", 7, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_peerNames = new CcbsCallProperties("peerNames", 8, global::ikvm.@internal.ClassLiteral<global::java.util.List>.Value);
			_channelNames = new CcbsCallProperties("channelNames", 9, global::ikvm.@internal.ClassLiteral<global::java.util.List>.Value);
			_caller = new CcbsCallProperties("caller", 10, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			_duration = new CcbsCallProperties("duration", 11, global::ikvm.@internal.ClassLiteral<global::java.lang.Long>.Value);
			_values = new CcbsCallProperties[]
			{
				_id,
				_ccbsCallState,
				_timestamp,
				_calledNumber,
				_calledName,
				_callerNumber,
				_callerName,
				_groupId,
				_peerNames,
				_channelNames,
				_caller,
				_duration
			};
		}

		/// <summary>
		/// A plain .NET enum with the same names, whose numeric values equal the ordinals:
		/// __Enum.timestamp is 2, matching timestamp.ordinal(). It is hidden from Java so only .NET
		/// code switches on it, and any reordering of the keys must be made in both lists together.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			id,
			ccbsCallState,
			timestamp,
			calledNumber,
			calledName,
			callerNumber,
			callerName,
			groupId,
			peerNames,
			channelNames,
			caller,
			duration
		}

		/// <summary>
		/// .NET-facing access to the ordinal 0 instance. The getter is hidden from Java, which
		/// reads the field directly. Every property in this group returns the cached field and
		/// allocates nothing.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CcbsCallProperties id
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _id;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CcbsCallProperties ccbsCallState
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _ccbsCallState;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CcbsCallProperties timestamp
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _timestamp;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CcbsCallProperties calledNumber
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _calledNumber;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CcbsCallProperties calledName
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _calledName;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CcbsCallProperties callerNumber
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _callerNumber;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CcbsCallProperties callerName
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _callerName;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CcbsCallProperties groupId
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _groupId;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CcbsCallProperties peerNames
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _peerNames;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CcbsCallProperties channelNames
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _channelNames;
			}
		}

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CcbsCallProperties caller
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _caller;
			}
		}

		/// <summary>
		/// Returns the ordinal 11 instance, the last of the properties; a new key needs a field, a
		/// constructor call, an array entry, an __Enum member and a property like this one.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CcbsCallProperties duration
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return _duration;
			}
		}
	}
}
