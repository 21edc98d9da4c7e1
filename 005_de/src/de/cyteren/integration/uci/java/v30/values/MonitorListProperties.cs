/*
 * Defines eight named constants as java.lang.Enum instances, each paired with a java.lang.Class:
 * Date for startBefore and startAfter, String for orderProperty and orderDirection, Integer for
 * countOffset, countLimit and totalCount, and List for entries. The static constructor builds them
 * in ordinal order 0 to 7 and then fills the private array that values() clones. valueOf resolves
 * a name through java.lang.Enum, getType reads a constant's class, and the public properties
 * return the shared instances. The nested __Enum repeats the ordinals as a .NET enum, so the
 * static constructor, __values and __Enum must list the constants in the same order.
 */
#pragma warning disable 1591

namespace de.cyteren.integration.uci.java.v30.values
{
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/MonitorListProperties;>;")]
	[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::System.Serializable]
	public sealed partial class MonitorListProperties : global::java.lang.Enum
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.MonitorListProperties _startBefore;
#pragma warning restore 0109
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.MonitorListProperties _startAfter;
#pragma warning restore 0109
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.MonitorListProperties _orderProperty;
#pragma warning restore 0109
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.MonitorListProperties _orderDirection;
#pragma warning restore 0109
		/// <summary>
		/// countOffset, countLimit and totalCount share Integer as their class, so getType alone
		/// cannot tell them apart; their ordinals 4, 5 and 6 do.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.MonitorListProperties _countOffset;
#pragma warning restore 0109
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.MonitorListProperties _countLimit;
#pragma warning restore 0109
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.MonitorListProperties _totalCount;
#pragma warning restore 0109
		/// <summary>
		/// Last constant, ordinal 7, and the only one paired with java.util.List.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.MonitorListProperties _entries;
#pragma warning restore 0109
		/// <summary>
		/// Per-constant class set by the constructor and returned unchanged by getType.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Class<*>;")]
		private global::java.lang.Class type;
		/// <summary>
		/// Eight-slot array in ordinal order; only copies of it leave the class.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.MonitorListProperties[] __values;
		
		/// <summary>
		/// Empty, yet calling it forces the explicit static constructor to run first, so all eight
		/// constants exist afterwards.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void ClassInit()
		{
		}
		
		/// <summary>
		/// Private, so the eight instances from the static constructor are the only ones; name and
		/// ordinal go to java.lang.Enum, the class is kept per instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/lang/Class<*>;)V")]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]{ 16, 106, 103 })]
		private MonitorListProperties(string id, int ord, global::java.lang.Class type) : 
				base(id, ord)
		{
			global::de.cyteren.integration.uci.java.v30.values.MonitorListProperties __dummy = this;
			this.type = type;
			global::System.GC.KeepAlive(this);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(21)]
		public static de.cyteren.integration.uci.java.v30.values.MonitorListProperties[] values()
		{
			// Each call returns a new eight-element array; callers may sort or overwrite it
			// without changing __values or what later calls return.
			return (de.cyteren.integration.uci.java.v30.values.MonitorListProperties[])global::de.cyteren.integration.uci.java.v30.values.MonitorListProperties.__values.Clone();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(21)]
		public static de.cyteren.integration.uci.java.v30.values.MonitorListProperties valueOf(string name)
		{
			// Case-sensitive exact match: "countLimit" gives the ordinal-5 constant whose getType
			// is Integer; "countlimit" or any other unmatched name throws
			// IllegalArgumentException, and null throws NullPointerException.
			return (MonitorListProperties)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.MonitorListProperties>.Value, name);
		}
		
		[global::IKVM.Attributes.SignatureAttribute("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			// For example orderDirection gives String's class and startAfter gives Date's.
			return type;
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 165, 181, 245, 70, 245, 70, 245, 70, 245, 70, 245, 70, 245, 70, 245, 23 })]
		static MonitorListProperties()
		{
			// The first two constants carry java.util.Date, at ordinals 0 and 1.
			_startBefore = new de.cyteren.integration.uci.java.v30.values.MonitorListProperties("startBefore", 0, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
			_startAfter = new de.cyteren.integration.uci.java.v30.values.MonitorListProperties("startAfter", 1, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
			// Ordinals 2 and 3 carry java.lang.String.
			_orderProperty = new de.cyteren.integration.uci.java.v30.values.MonitorListProperties("orderProperty", 2, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_orderDirection = new de.cyteren.integration.uci.java.v30.values.MonitorListProperties("orderDirection", 3, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// Ordinals 4 to 6 carry java.lang.Integer, a boxed type, so the stored class is
			// Integer and not the primitive int.
			_countOffset = new de.cyteren.integration.uci.java.v30.values.MonitorListProperties("countOffset", 4, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			_countLimit = new de.cyteren.integration.uci.java.v30.values.MonitorListProperties("countLimit", 5, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			_totalCount = new de.cyteren.integration.uci.java.v30.values.MonitorListProperties("totalCount", 6, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			// entries carries the raw java.util.List class; no element type is stored.
			_entries = new de.cyteren.integration.uci.java.v30.values.MonitorListProperties("entries", 7, ikvm.@internal.ClassLiteral<global::java.util.List>.Value);
			// Built only after all eight assignments; moving it up would leave null slots, and its
			// order must match the ordinals so values()[i].ordinal() equals i.
			__values = new global::de.cyteren.integration.uci.java.v30.values.MonitorListProperties[]{_startBefore, _startAfter, _orderProperty, _orderDirection, _countOffset, _countLimit, _totalCount, _entries};
		}

		/// <summary>
		/// Returns the same instance on every read, so == identity checks hold; the other seven
		/// properties below work the same way.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.MonitorListProperties startBefore
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.MonitorListProperties._startBefore;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.MonitorListProperties startAfter
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.MonitorListProperties._startAfter;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.MonitorListProperties orderProperty
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.MonitorListProperties._orderProperty;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.MonitorListProperties orderDirection
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.MonitorListProperties._orderDirection;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.MonitorListProperties countOffset
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.MonitorListProperties._countOffset;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.MonitorListProperties countLimit
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.MonitorListProperties._countLimit;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.MonitorListProperties totalCount
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.MonitorListProperties._totalCount;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.MonitorListProperties entries
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.MonitorListProperties._entries;
			}
		}

		/// <summary>
		/// .NET mirror of the ordinals, e.g. totalCount is 6 both here and on the constant; adding
		/// a constant means extending this list in the same position.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJavaAttribute]
		public enum __Enum
		{
			startBefore = 0,
			startAfter = 1,
			orderProperty = 2,
			orderDirection = 3,
			countOffset = 4,
			countLimit = 5,
			totalCount = 6,
			entries = 7
		}
	}
}
