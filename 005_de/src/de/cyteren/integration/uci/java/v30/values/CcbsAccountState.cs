/*
 * Defines three account states, AVAILABLE, ACTIVE and INACTIVE, as a sealed java.lang.Enum
 * subclass with ordinals 0, 1 and 2. The static constructor creates each instance once and then
 * lists them in allValues. The properties, values() and valueOf all read that static state. The
 * names are the same as in CcbsCallState, but the two are separate types, so an instance of one
 * never equals an instance of the other. Moving between them takes a lookup by name, such as
 * CcbsCallState.valueOf(state.name()).
 */
namespace de.cyteren.integration.uci.java.v30.values
{
	using global::de.cyteren.integration.uci.java.v30.values;
	
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/CcbsAccountState;>;")]
	[global::System.Serializable()]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class CcbsAccountState : global::java.lang.Enum
	{
		/// <summary>
		/// Holds the only AVAILABLE instance, ordinal 0. The Modifiers attribute shows this
		/// internal field to the Java view as a public static final enum constant.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState available;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState active;
		/// <summary>
		/// INACTIVE has ordinal 2, so it sorts after ACTIVE under compareTo, which compares
		/// ordinals.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState inactive;
		/// <summary>
		/// Private list of the three instances in ordinal order. Only values() reads it.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState[] allValues;
		
		/// <summary>
		/// The call itself does nothing, but the runtime runs the static constructor before it, so
		/// the three instances are created by the time it returns.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName()]
		public static void Initialize()
		{
		}
		
		/// <summary>
		/// Returns the shared AVAILABLE instance. The getter is hidden from the Java view, where
		/// the field is used instead.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState AVAILABLE
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState.available;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState ACTIVE
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState.active;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState INACTIVE
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState.inactive;
			}
		}
		
		/// <summary>
		/// Only the static constructor calls this, which keeps the count at three instances. a
		/// becomes name() and b becomes ordinal().
		/// </summary>
		[global::IKVM.Attributes.Signature("()V")]
		[global::IKVM.Attributes.LineNumberTable(15)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CcbsAccountState(string a, int b) : 
				base(a, b)
		{
			global::System.GC.KeepAlive(this);
		}
		
		[global::IKVM.Attributes.LineNumberTable(15)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState[] values()
		{
			// Returns a shallow copy. Callers may change the returned array freely, but its
			// elements are the shared instances.
			return (global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState[])global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState.allValues.Clone();
		}
		
		[global::IKVM.Attributes.LineNumberTable(15)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState valueOf(string name)
		{
			// Matches the exact constant name: "ACTIVE" finds ACTIVE, "Active" raises
			// IllegalArgumentException, and null raises NullPointerException.
			return (global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState>.Value, name);
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 161, 240, 69, 240, 69, 240, 50 })]
		static CcbsAccountState()
		{
			global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState.available = new global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState("AVAILABLE", 0);
			global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState.active = new global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState("ACTIVE", 1);
			global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState.inactive = new global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState("INACTIVE", 2);
			// Must follow the three assignments above, otherwise its entries would be null.
			global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState.allValues = new global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState[] {global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState.available, global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState.active, global::de.cyteren.integration.uci.java.v30.values.CcbsAccountState.inactive};
		}
		
		/// <summary>
		/// A plain .NET enum with values 0, 1, 2 that match the ordinals, so AVAILABLE is
		/// default(__Enum). Nothing in this class converts between the two forms.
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
