/*
 * Lists the eleven properties of a redirect setting as a Java-style enum. Each constant carries a
 * default OrderDirection and the Java Class of its value. The static constructor creates the
 * constants with ordinals 0 to 10, then fills the array that values() copies. valueOf looks a
 * constant up by its exact name. Every constant is given OrderDirection.asc, so
 * getDefaultOrderDirection() returns asc for each one. getType() separates the String properties
 * from the Boolean enabled, the Integer timeout and the List mailboxes.
 */
using System;
using System.Runtime.CompilerServices;
using global::java.lang;
using global::ikvm.@internal;
using global::IKVM.Attributes;
namespace de.cyteren.integration.uci.java.v30.values
{
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/RedirectSettingProperties;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[Serializable]
	public sealed class RedirectSettingProperties : global::java.lang.Enum
	{
		/// <summary>
		/// Creates each constant with the next ordinal, from type at 0 to lastDestinationNumber at
		/// 10, and only then builds valuesArray. That ordering keeps the array free of nulls and
		/// makes each index equal the ordinal, for example timeout at 8. A new constant needs its
		/// ordinal, its array slot and its __Enum member to agree.
		/// </summary>
		static RedirectSettingProperties()
		{
			int num = 0;
			RedirectSettingProperties.typeConstant = new RedirectSettingProperties("type", num, OrderDirection.asc, ClassLiteral<string>.Value);
			int num2 = 1;
			RedirectSettingProperties.calledNumberConstant = new RedirectSettingProperties("calledNumber", num2, OrderDirection.asc, ClassLiteral<string>.Value);
			int num3 = 2;
			RedirectSettingProperties.distinctCalledNumberConstant = new RedirectSettingProperties("distinctCalledNumber", num3, OrderDirection.asc, ClassLiteral<string>.Value);
			int num4 = 3;
			RedirectSettingProperties.groupIdConstant = new RedirectSettingProperties("groupId", num4, OrderDirection.asc, ClassLiteral<string>.Value);
			int num5 = 4;
			// enabled is the only constant typed as Boolean. All others are String apart from
			// mailboxes (List) and timeout (Integer).
			RedirectSettingProperties.enabledConstant = new RedirectSettingProperties("enabled", num5, OrderDirection.asc, ClassLiteral<global::java.lang.Boolean>.Value);
			int num6 = 5;
			RedirectSettingProperties.destinationTypeConstant = new RedirectSettingProperties("destinationType", num6, OrderDirection.asc, ClassLiteral<string>.Value);
			int num7 = 6;
			RedirectSettingProperties.destinationConstant = new RedirectSettingProperties("destination", num7, OrderDirection.asc, ClassLiteral<string>.Value);
			int num8 = 7;
			// The Class is the raw java.util.List literal, so getType() does not say what the list
			// holds.
			RedirectSettingProperties.mailboxesConstant = new RedirectSettingProperties("mailboxes", num8, OrderDirection.asc, ClassLiteral<global::java.util.List>.Value);
			int num9 = 8;
			RedirectSettingProperties.timeoutConstant = new RedirectSettingProperties("timeout", num9, OrderDirection.asc, ClassLiteral<global::java.lang.Integer>.Value);
			int num10 = 9;
			RedirectSettingProperties.lastDestinationMailboxConstant = new RedirectSettingProperties("lastDestinationMailbox", num10, OrderDirection.asc, ClassLiteral<string>.Value);
			int num11 = 10;
			RedirectSettingProperties.lastDestinationNumberConstant = new RedirectSettingProperties("lastDestinationNumber", num11, OrderDirection.asc, ClassLiteral<string>.Value);
			RedirectSettingProperties.valuesArray = new RedirectSettingProperties[]
			{
				RedirectSettingProperties.typeConstant,
				RedirectSettingProperties.calledNumberConstant,
				RedirectSettingProperties.distinctCalledNumberConstant,
				RedirectSettingProperties.groupIdConstant,
				RedirectSettingProperties.enabledConstant,
				RedirectSettingProperties.destinationTypeConstant,
				RedirectSettingProperties.destinationConstant,
				RedirectSettingProperties.mailboxesConstant,
				RedirectSettingProperties.timeoutConstant,
				RedirectSettingProperties.lastDestinationMailboxConstant,
				RedirectSettingProperties.lastDestinationNumberConstant
			};
		}

		/// <summary>
		/// Takes the sort direction before the value class. The base Enum constructor records the
		/// name and ordinal, which valueOf and values() rely on.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lde/cyteren/integration/uci/java/v30/values/OrderDirection;Ljava/lang/Class<*>;)V")]
		private RedirectSettingProperties(string name, int ordinal, OrderDirection defaultOrderDirection, Class clazz) : base(name, ordinal)
		{
			this.defaultOrderDirection = defaultOrderDirection;
			this.clazz = clazz;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static RedirectSettingProperties[] values()
		{
			// Returns a fresh copy of the eleven constants on each call, so callers may reorder or
			// overwrite it without affecting the shared array.
			return (RedirectSettingProperties[])RedirectSettingProperties.valuesArray.Clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static RedirectSettingProperties valueOf(string name)
		{
			// Resolves by the exact constructor name, so valueOf("distinctCalledNumber") returns
			// distinctCalledNumberConstant. Any other spelling makes java.lang.Enum.valueOf throw
			// IllegalArgumentException.
			return (RedirectSettingProperties)global::java.lang.Enum.valueOf(ClassLiteral<RedirectSettingProperties>.Value, name);
		}

		public OrderDirection getDefaultOrderDirection()
		{
			// Returns the direction fixed in the static constructor. For every constant in this
			// enum that is OrderDirection.asc.
			return this.defaultOrderDirection;
		}

		[Signature("()Ljava/lang/Class<*>;")]
		public Class getType()
		{
			// Reads clazz rather than a field called type. The class already has a static property
			// named type for the first constant, and C# does not let two members share one name.
			return this.clazz;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties type
		{
			[HideFromJava]
			get
			{
				// Returns the one instance assigned in the static constructor, the same object
				// valueOf("type") and values()[0] give back, so reference comparison is valid.
				return RedirectSettingProperties.typeConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties calledNumber
		{
			[HideFromJava]
			get
			{
				return RedirectSettingProperties.calledNumberConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties distinctCalledNumber
		{
			[HideFromJava]
			get
			{
				return RedirectSettingProperties.distinctCalledNumberConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties groupId
		{
			[HideFromJava]
			get
			{
				return RedirectSettingProperties.groupIdConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties enabled
		{
			[HideFromJava]
			get
			{
				return RedirectSettingProperties.enabledConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties destinationType
		{
			[HideFromJava]
			get
			{
				return RedirectSettingProperties.destinationTypeConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties destination
		{
			[HideFromJava]
			get
			{
				return RedirectSettingProperties.destinationConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties mailboxes
		{
			[HideFromJava]
			get
			{
				// Gives the constant whose getType() is java.util.List, unlike the scalar-valued
				// constants around it.
				return RedirectSettingProperties.mailboxesConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties timeout
		{
			[HideFromJava]
			get
			{
				return RedirectSettingProperties.timeoutConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties lastDestinationMailbox
		{
			[HideFromJava]
			get
			{
				return RedirectSettingProperties.lastDestinationMailboxConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingProperties lastDestinationNumber
		{
			[HideFromJava]
			get
			{
				return RedirectSettingProperties.lastDestinationNumberConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly RedirectSettingProperties typeConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly RedirectSettingProperties calledNumberConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly RedirectSettingProperties distinctCalledNumberConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly RedirectSettingProperties groupIdConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly RedirectSettingProperties enabledConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly RedirectSettingProperties destinationTypeConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly RedirectSettingProperties destinationConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly RedirectSettingProperties mailboxesConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly RedirectSettingProperties timeoutConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly RedirectSettingProperties lastDestinationMailboxConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly RedirectSettingProperties lastDestinationNumberConstant;

		/// <summary>
		/// Set only in the constructor. Together with clazz, it is the only per-constant state
		/// besides the name and ordinal kept by the base Enum.
		/// </summary>
		private OrderDirection defaultOrderDirection;

		[Signature("Ljava/lang/Class<*>;")]
		private Class clazz;

		/// <summary>
		/// Holds the constants in ordinal order. It is never handed out directly; values() always
		/// returns a clone of it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static RedirectSettingProperties[] valuesArray;

		/// <summary>
		/// Mirrors the constants as a plain .NET enum in the same order, so each member's numeric
		/// value equals the ordinal, for instance timeout = 8.
		/// </summary>
		[HideFromJava]
		[Serializable]
		public enum __Enum
		{
			type,
			calledNumber,
			distinctCalledNumber,
			groupId,
			enabled,
			destinationType,
			destination,
			mailboxes,
			timeout,
			lastDestinationMailbox,
			lastDestinationNumber
		}
	}
}
