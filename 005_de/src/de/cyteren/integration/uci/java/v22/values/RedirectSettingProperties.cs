/*
 * Java-style enum of the ten properties of a redirect setting, each paired with a default
 * OrderDirection and the Java class of its value, which is stored in the field clazz and returned
 * by getType. The static constructor builds the constants with ordinals 0 to 9, matching __Enum,
 * and keeps them in _values; values() hands out a copy and valueOf looks constants up by name. The
 * public static properties return those same stored instances.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;

namespace de.cyteren.integration.uci.java.v22.values
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/RedirectSettingProperties;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class RedirectSettingProperties : global::java.lang.Enum
	{
		/// <summary>
		/// Each number must equal the ordinal given in the static constructor, for example timeout
		/// = 7 pairs with _timeout built with ordinal 7; changing one side alone breaks the
		/// mapping.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum : int
		{
			type = 0,

			calledNumber = 1,

			groupId = 2,

			enabled = 3,

			destinationType = 4,

			destination = 5,

			mailboxes = 6,

			timeout = 7,

			lastDestinationMailbox = 8,

			lastDestinationNumber = 9
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RedirectSettingProperties _type;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RedirectSettingProperties _calledNumber;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RedirectSettingProperties _groupId;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RedirectSettingProperties _enabled;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RedirectSettingProperties _destinationType;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RedirectSettingProperties _destination;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RedirectSettingProperties _mailboxes;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RedirectSettingProperties _timeout;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RedirectSettingProperties _lastDestinationMailbox;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RedirectSettingProperties _lastDestinationNumber;

		/// <summary>
		/// Default sort direction; every constant here is built with OrderDirection.cym.
		/// </summary>
		private OrderDirection defaultOrderDirection;

		/// <summary>
		/// Value class returned by getType: String for most, java.lang.Boolean for enabled,
		/// java.util.List for mailboxes and java.lang.Integer for timeout.
		/// </summary>
		[Signature("Ljava/lang/Class<*>;")]
		private global::java.lang.Class clazz;

		/// <summary>
		/// Constants in ordinal order, type first and lastDestinationNumber last; only copies leave
		/// the class.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static RedirectSettingProperties[] _values;

		/// <summary>
		/// Has no body; referencing it runs the static constructor first, so calling it is enough
		/// to build all ten constants.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureStaticInit()
		{
		}

		/// <summary>
		/// Private and called only from the static constructor, so the ten constants are the only
		/// instances; name and ordinal go to java.lang.Enum and the other two arguments are stored
		/// unchanged.
		/// </summary>
		[Signature("(Lde/cyteren/integration/uci/java/v22/values/OrderDirection;Ljava/lang/Class<*>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			38, 106, 103, 104
		})]
		private RedirectSettingProperties(string name, int ordinal, OrderDirection defaultOrderDirection, global::java.lang.Class clazz)
			: base(name, ordinal)
		{
			this.defaultOrderDirection = defaultOrderDirection;
			this.clazz = clazz;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Copying keeps callers from reordering or nulling entries of the shared array used by
		/// later calls.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(31)]
		public static RedirectSettingProperties[] values()
		{
			return (RedirectSettingProperties[])_values.Clone();
		}

		/// <summary>
		/// Exact lookup through java.lang.Enum.valueOf: "destinationType" returns _destinationType,
		/// while an unknown name throws IllegalArgumentException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(31)]
		public static RedirectSettingProperties valueOf(string name)
		{
			return (RedirectSettingProperties)global::java.lang.Enum.valueOf(ClassLiteral<RedirectSettingProperties>.Value, name);
		}

		public OrderDirection getDefaultOrderDirection()
		{
			return defaultOrderDirection;
		}

		/// <summary>
		/// Named getType though the backing field is clazz; it returns the Class passed to the
		/// constructor, e.g. the Integer class for timeout.
		/// </summary>
		[Signature("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			return clazz;
		}

		/// <summary>
		/// Builds the constants one by one and only then collects them into _values, so the array
		/// never holds a null entry.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 179, 250, 70, 186, 186, 250, 70, 250, 72,
			250, 71, 250, 70, 186, 186, 251, 13
		})]
		static RedirectSettingProperties()
		{
			// The constant named type is one property among ten and is unrelated to getType, which
			// reports a value class; for type itself that class is String.
			_type = new RedirectSettingProperties("type", 0, OrderDirection.cym, ClassLiteral<string>.Value);
			_calledNumber = new RedirectSettingProperties("calledNumber", 1, OrderDirection.cym, ClassLiteral<string>.Value);
			_groupId = new RedirectSettingProperties("groupId", 2, OrderDirection.cym, ClassLiteral<string>.Value);
			_enabled = new RedirectSettingProperties("enabled", 3, OrderDirection.cym, ClassLiteral<global::java.lang.Boolean>.Value);
			_destinationType = new RedirectSettingProperties("destinationType", 4, OrderDirection.cym, ClassLiteral<string>.Value);
			_destination = new RedirectSettingProperties("destination", 5, OrderDirection.cym, ClassLiteral<string>.Value);
			_mailboxes = new RedirectSettingProperties("mailboxes", 6, OrderDirection.cym, ClassLiteral<global::java.util.List>.Value);
			_timeout = new RedirectSettingProperties("timeout", 7, OrderDirection.cym, ClassLiteral<global::java.lang.Integer>.Value);
			_lastDestinationMailbox = new RedirectSettingProperties("lastDestinationMailbox", 8, OrderDirection.cym, ClassLiteral<string>.Value);
			_lastDestinationNumber = new RedirectSettingProperties("lastDestinationNumber", 9, OrderDirection.cym, ClassLiteral<string>.Value);
			_values = new RedirectSettingProperties[]
			{
				_type, _calledNumber, _groupId, _enabled, _destinationType, _destination, _mailboxes, _timeout, _lastDestinationMailbox, _lastDestinationNumber
			};
		}

		/// <summary>
		/// Like the other nine properties, returns the instance made by the static constructor, so
		/// == comparison between constants is reliable.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties type
		{
			[HideFromJava]
			get
			{
				return _type;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties calledNumber
		{
			[HideFromJava]
			get
			{
				return _calledNumber;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties groupId
		{
			[HideFromJava]
			get
			{
				return _groupId;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties enabled
		{
			[HideFromJava]
			get
			{
				return _enabled;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties destinationType
		{
			[HideFromJava]
			get
			{
				return _destinationType;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties destination
		{
			[HideFromJava]
			get
			{
				return _destination;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties mailboxes
		{
			[HideFromJava]
			get
			{
				return _mailboxes;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties timeout
		{
			[HideFromJava]
			get
			{
				return _timeout;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties lastDestinationMailbox
		{
			[HideFromJava]
			get
			{
				return _lastDestinationMailbox;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties lastDestinationNumber
		{
			[HideFromJava]
			get
			{
				return _lastDestinationNumber;
			}
		}
	}
}
