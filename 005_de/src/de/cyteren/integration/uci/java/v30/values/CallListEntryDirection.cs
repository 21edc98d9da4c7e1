/*
 * Defines three call-list directions, INBOUND, OUTBOUND and BOTH, as a sealed subclass of
 * java.lang.Enum with ordinals 0, 1 and 2. The static constructor creates one instance per
 * constant and then stores all of them in allValues. Every other member reads that shared static
 * state: the properties return the single instances, values() returns a copy of the array, and
 * valueOf looks a name up through the base class. The nested __Enum repeats the same names as a
 * plain .NET enum.
 */
namespace de.cyteren.integration.uci.java.v30.values
{
	using global::de.cyteren.integration.uci.java.v30.values;
	
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/CallListEntryDirection;>;")]
	[global::System.Serializable()]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class CallListEntryDirection : global::java.lang.Enum
	{
		/// <summary>
		/// Holds the only INBOUND instance, ordinal 0. The Modifiers attribute shows this internal
		/// field to the Java view as a public static final enum constant, while .NET callers use
		/// the INBOUND property.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection inbound;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection outbound;
		/// <summary>
		/// BOTH is a constant of its own, ordinal 2, and not a combination of INBOUND and OUTBOUND,
		/// because each instance carries exactly one ordinal.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection both;
		/// <summary>
		/// Holds all instances in ordinal order for values(). It is private and never handed out
		/// directly.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection[] allValues;
		
		/// <summary>
		/// The body is empty, but any call makes the runtime run the static constructor first, so
		/// all three instances exist once it returns.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName()]
		public static void Initialize()
		{
		}
		
		/// <summary>
		/// The getter is hidden from the Java view, which reads the field instead. Every call
		/// returns the same object, so a reference comparison is enough to test for INBOUND.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection INBOUND
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection.inbound;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection OUTBOUND
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection.outbound;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection BOTH
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection.both;
			}
		}
		
		/// <summary>
		/// Only the static constructor calls this, so no other instances can exist. a becomes the
		/// value of name() and toString(), and b becomes the ordinal used by ordinal() and
		/// compareTo.
		/// </summary>
		[global::IKVM.Attributes.Signature("()V")]
		[global::IKVM.Attributes.LineNumberTable(15)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CallListEntryDirection(string a, int b) : 
				base(a, b)
		{
			global::System.GC.KeepAlive(this);
		}
		
		[global::IKVM.Attributes.LineNumberTable(15)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection[] values()
		{
			// Returns a shallow copy in the order INBOUND, OUTBOUND, BOTH. A caller may overwrite
			// slots in the result without affecting later calls, but the elements are the shared
			// instances.
			return (global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection[])global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection.allValues.Clone();
		}
		
		[global::IKVM.Attributes.LineNumberTable(15)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection valueOf(string name)
		{
			// Lookup is exact and case-sensitive: "OUTBOUND" yields OUTBOUND, "Outbound" raises
			// IllegalArgumentException, and a null name raises NullPointerException.
			return (global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection>.Value, name);
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 159, 176, 176, 240, 56 })]
		static CallListEntryDirection()
		{
			global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection.inbound = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection("INBOUND", 0);
			global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection.outbound = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection("OUTBOUND", 1);
			global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection.both = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection("BOTH", 2);
			// Must come after the three assignments above, or the array would hold null entries.
			// Its order must match the ordinals 0, 1, 2.
			global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection.allValues = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection[] {global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection.inbound, global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection.outbound, global::de.cyteren.integration.uci.java.v30.values.CallListEntryDirection.both};
		}
		
		/// <summary>
		/// This enum is hidden from the Java view. Its implicit values 0, 1, 2 line up with the
		/// ordinals above, so INBOUND is also default(__Enum). Nothing in this class converts
		/// between the two, so adding or reordering a constant means editing both lists.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava()]
		[global::System.Serializable()]
		public enum __Enum
		{
			INBOUND,
			OUTBOUND,
			BOTH,
		}
	}
}
