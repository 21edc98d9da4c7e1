/*
 * Defines three named constants, prefix, internalNumberRangeStart and internalNumberRangeEnd, as
 * java.lang.Enum instances that each carry a java.lang.Class. The static constructor builds them
 * in ordinal order with String as the class for every one, then fills the private array that
 * values() copies. valueOf resolves names through java.lang.Enum, getType reads back the stored
 * class, and the public properties hand out the shared instances. The nested __Enum repeats the
 * ordinals as a plain .NET enum, so all three listings must keep the same order.
 */
#pragma warning disable 1591

namespace de.cyteren.integration.uci.java.v30.values
{
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/InternalNumberBlockProperties;>;")]
	[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::System.Serializable]
	public sealed partial class InternalNumberBlockProperties : global::java.lang.Enum
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties _prefix;
#pragma warning restore 0109
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties _internalNumberRangeStart;
#pragma warning restore 0109
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties _internalNumberRangeEnd;
#pragma warning restore 0109
		/// <summary>
		/// Set only by the private constructor and read only by getType; each constant keeps its
		/// own value.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Class<*>;")]
		private global::java.lang.Class type;
		/// <summary>
		/// Ordinal-ordered store of all three constants, copied rather than returned by values().
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties[] __values;
		
		/// <summary>
		/// Empty, but calling it forces the explicit static constructor to run first, so the
		/// constants and __values exist afterwards.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void ClassInit()
		{
		}
		
		/// <summary>
		/// Private, so only the static constructor can create instances; name and ordinal go to
		/// java.lang.Enum, while the class is kept per instance.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/lang/Class<*>;)V")]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]{ 159, 159, 106, 103 })]
		private InternalNumberBlockProperties(string id, int ord, global::java.lang.Class type) : 
				base(id, ord)
		{
			global::de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties __dummy = this;
			// No null check; the class passed in is stored as given.
			this.type = type;
			global::System.GC.KeepAlive(this);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(10)]
		public static de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties[] values()
		{
			// A fresh three-element copy per call; callers may change it without affecting
			// __values or later calls.
			return (de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties[])global::de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties.__values.Clone();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(10)]
		public static de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties valueOf(string name)
		{
			// Exact-name lookup: "internalNumberRangeEnd" returns the ordinal-2 constant; an
			// unmatched name throws IllegalArgumentException and null throws NullPointerException.
			return (InternalNumberBlockProperties)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties>.Value, name);
		}
		
		[global::IKVM.Attributes.SignatureAttribute("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			// Returns String's class for all three constants in this set.
			return type;
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 153, 117, 117, 245, 61 })]
		static InternalNumberBlockProperties()
		{
			// Each constant gets the class literal of java.lang.String, so getType on any of them
			// returns that class.
			_prefix = new de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties("prefix", 0, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_internalNumberRangeStart = new de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties("internalNumberRangeStart", 1, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_internalNumberRangeEnd = new de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties("internalNumberRangeEnd", 2, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// Assembled after all three constants exist, in ordinal order 0, 1, 2; listing them
			// out of order would make values()[i].ordinal() differ from i.
			__values = new global::de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties[]{_prefix, _internalNumberRangeStart, _internalNumberRangeEnd};
		}

		/// <summary>
		/// Same instance on every read, as for the other two properties below.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties prefix
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties._prefix;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties internalNumberRangeStart
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties._internalNumberRangeStart;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties internalNumberRangeEnd
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.InternalNumberBlockProperties._internalNumberRangeEnd;
			}
		}

		/// <summary>
		/// .NET mirror of the ordinals, e.g. internalNumberRangeStart is 1 here and on the
		/// constant.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJavaAttribute]
		public enum __Enum
		{
			prefix = 0,
			internalNumberRangeStart = 1,
			internalNumberRangeEnd = 2
		}
	}
}
