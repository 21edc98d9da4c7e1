/*
 * Defines three call states, AVAILABLE, ACTIVE and INACTIVE, as a sealed java.lang.Enum subclass
 * with ordinals 0, 1 and 2. The static constructor builds one instance per name and collects them
 * into allValues. The properties return the instances, values() copies the array, and valueOf
 * resolves names. CcbsAccountState uses the same three names, but its instances are of a different
 * type. A CcbsCallState is therefore never equal to, nor assignable from, a CcbsAccountState.
 */
namespace de.cyteren.integration.uci.java.v30.values
{
	using global::de.cyteren.integration.uci.java.v30.values;
	
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/CcbsCallState;>;")]
	[global::System.Serializable()]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class CcbsCallState : global::java.lang.Enum
	{
		/// <summary>
		/// Holds the single AVAILABLE call state, ordinal 0. The field is internal here but is
		/// shown to the Java view as a public static final enum constant.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CcbsCallState available;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CcbsCallState active;
		/// <summary>
		/// INACTIVE call state, ordinal 2, the last entry in allValues.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CcbsCallState inactive;
		/// <summary>
		/// The three instances in ordinal order, shared by all calls to values() and never returned
		/// directly.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.CcbsCallState[] allValues;
		
		/// <summary>
		/// Calling this empty method still forces the static constructor to run first, creating the
		/// three instances ahead of first use.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName()]
		public static void Initialize()
		{
		}
		
		/// <summary>
		/// Each call returns the same AVAILABLE object, so reference comparison identifies it. The
		/// getter is hidden from the Java view.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CcbsCallState AVAILABLE
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CcbsCallState.available;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CcbsCallState ACTIVE
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CcbsCallState.active;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CcbsCallState INACTIVE
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CcbsCallState.inactive;
			}
		}
		
		/// <summary>
		/// Private, so no instances exist beyond the three made in the static constructor. a is the
		/// name used by valueOf and b is the ordinal.
		/// </summary>
		[global::IKVM.Attributes.Signature("()V")]
		[global::IKVM.Attributes.LineNumberTable(15)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CcbsCallState(string a, int b) : 
				base(a, b)
		{
			global::System.GC.KeepAlive(this);
		}
		
		[global::IKVM.Attributes.LineNumberTable(15)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.CcbsCallState[] values()
		{
			// Copies the shared array so that a caller writing into the result leaves later
			// values() calls unaffected. The elements are still the same instances.
			return (global::de.cyteren.integration.uci.java.v30.values.CcbsCallState[])global::de.cyteren.integration.uci.java.v30.values.CcbsCallState.allValues.Clone();
		}
		
		[global::IKVM.Attributes.LineNumberTable(15)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.CcbsCallState valueOf(string name)
		{
			// Exact, case-sensitive name lookup: "INACTIVE" returns INACTIVE, "inactive" raises
			// IllegalArgumentException, and a null name raises NullPointerException.
			return (global::de.cyteren.integration.uci.java.v30.values.CcbsCallState)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.CcbsCallState>.Value, name);
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 161, 240, 69, 240, 69, 240, 50 })]
		static CcbsCallState()
		{
			global::de.cyteren.integration.uci.java.v30.values.CcbsCallState.available = new global::de.cyteren.integration.uci.java.v30.values.CcbsCallState("AVAILABLE", 0);
			global::de.cyteren.integration.uci.java.v30.values.CcbsCallState.active = new global::de.cyteren.integration.uci.java.v30.values.CcbsCallState("ACTIVE", 1);
			global::de.cyteren.integration.uci.java.v30.values.CcbsCallState.inactive = new global::de.cyteren.integration.uci.java.v30.values.CcbsCallState("INACTIVE", 2);
			// Placed after the three assignments so that it contains the instances rather than
			// nulls. Its order defines what values() returns.
			global::de.cyteren.integration.uci.java.v30.values.CcbsCallState.allValues = new global::de.cyteren.integration.uci.java.v30.values.CcbsCallState[] {global::de.cyteren.integration.uci.java.v30.values.CcbsCallState.available, global::de.cyteren.integration.uci.java.v30.values.CcbsCallState.active, global::de.cyteren.integration.uci.java.v30.values.CcbsCallState.inactive};
		}
		
		/// <summary>
		/// Hidden from the Java view. Implicit values 0, 1, 2 match the ordinals above, and adding
		/// a constant means updating both lists, since nothing here links them.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava()]
		[global::System.Serializable()]
		public enum __Enum
		{
			AVAILABLE,
			ACTIVE,
			INACTIVE,
		}
	}
}
