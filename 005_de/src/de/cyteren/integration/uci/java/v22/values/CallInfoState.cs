/*
 * Defines a Java-style enum of three call-info states, RINGING, ACTIVE and ON_HOLD, as a sealed
 * subclass of java.lang.Enum. The static constructor creates one instance per constant, with
 * ordinals 0 to 2, and stores them in internal fields and in an ordered array. The public
 * properties, values() and valueOf() all hand out those same instances, so reference equality
 * identifies a constant. A nested .NET enum lists the same names in the same order.
 */
namespace de.cyteren.integration.uci.java.v22.values
{
	
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/CallInfoState;>;")]
	[global::System.Serializable]
	public sealed class CallInfoState : global::java.lang.Enum
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CallInfoState ringingValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CallInfoState activeValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CallInfoState onHoldValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static CallInfoState[] allValues;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::System.Runtime.CompilerServices.SpecialName]
		public static void cxt()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.SignatureAttribute("()V")]
		[global::IKVM.Attributes.LineNumberTableAttribute(9)]
		private CallInfoState(string name, int ordinal) : base(name, ordinal)
		{
			// Only keeps the new instance reachable up to this point; the base constructor has
			// already stored the name and ordinal.
			global::System.GC.KeepAlive(this);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(9)]
		public static CallInfoState[] values()
		{
			// Returns a fresh copy on each call, so a caller that reorders or overwrites the
			// result leaves allValues and later calls unchanged.
			return (CallInfoState[])allValues.Clone();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(9)]
		public static CallInfoState valueOf(string name)
		{
			// Matches the exact name string given at construction, so "ON_HOLD" matches but
			// "onHold" does not; an unknown name makes java.lang.Enum.valueOf throw
			// IllegalArgumentException.
			return (CallInfoState)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<CallInfoState>.Value, name);
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[]{ 159, 153, 240, 70, 176, 240, 53
 })]
		static CallInfoState()
		{
			ringingValue = new CallInfoState("RINGING", 0);
			activeValue = new CallInfoState("ACTIVE", 1);
			onHoldValue = new CallInfoState("ON_HOLD", 2);
			// Lists the constants in ordinal order (0, 1, 2), because values() returns this order
			// and callers may index it by ordinal.
			allValues = new CallInfoState[]{ringingValue, activeValue, onHoldValue};
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CallInfoState RINGING
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return ringingValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CallInfoState ACTIVE
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return activeValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CallInfoState ON_HOLD
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return onHoldValue;
			}
		}
		
		[global::System.Serializable(), global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// Members follow the same order, so their default numeric values 0, 1 and 2 equal the
			/// ordinals of the matching constants; for example, ON_HOLD is 2 in both.
			/// </summary>
			RINGING, ACTIVE, ON_HOLD
		}
	}
}
