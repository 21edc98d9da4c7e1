/*
 * Defines a Java-style enum of seven call states, from REQUESTED through HANGUP, as a sealed
 * subclass of java.lang.Enum. The static constructor creates each constant once, with ordinals 0
 * to 6, and records them in internal fields and in an ordered private array. Read-only properties
 * expose those fields, values() returns copies of the array, and valueOf() resolves a name through
 * java.lang.Enum, so every path yields the same shared instances. A nested .NET enum mirrors the
 * names and their order.
 */
namespace de.cyteren.integration.uci.java.v22.values
{
	
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/CallState;>;")]
	[global::System.Serializable]
	public sealed class CallState : global::java.lang.Enum
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CallState requestedValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CallState incomingValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CallState proceedingValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CallState ringingValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CallState ringbackValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CallState connectedValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static CallState hangupValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static CallState[] allValues;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::System.Runtime.CompilerServices.SpecialName]
		public static void cxo()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.SignatureAttribute("()V")]
		[global::IKVM.Attributes.LineNumberTableAttribute(9)]
		private CallState(string name, int ordinal) : base(name, ordinal)
		{
			// Does no work of its own: the base constructor stores the name and ordinal, and this
			// call only keeps the new instance reachable until it returns.
			global::System.GC.KeepAlive(this);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(9)]
		public static CallState[] values()
		{
			// Clone makes a new seven-element array on each call. The elements are the shared
			// constants, so callers can change the copy freely and identity comparisons still
			// work.
			return (CallState[])allValues.Clone();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(9)]
		public static CallState valueOf(string name)
		{
			// Matches the constant name exactly and case-sensitively: "CONNECTED" returns the
			// ordinal-5 constant, while "Connected" fails. A name that no constant has causes
			// IllegalArgumentException, and a null name causes NullPointerException, both from
			// java.lang.Enum.valueOf.
			return (CallState)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<CallState>.Value, name);
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[]{ 159, 156, 240, 70, 240, 70, 
240, 69, 240, 69, 240, 70, 240, 69, 240, 26
 })]
		static CallState()
		{
			// Construction order fixes the ordinals: REQUESTED is 0 and each following line adds
			// one, ending with HANGUP at 6. Java enum comparison sorts constants by these
			// ordinals.
			requestedValue = new CallState("REQUESTED", 0);
			incomingValue = new CallState("INCOMING", 1);
			proceedingValue = new CallState("PROCEEDING", 2);
			ringingValue = new CallState("RINGING", 3);
			ringbackValue = new CallState("RINGBACK", 4);
			connectedValue = new CallState("CONNECTED", 5);
			hangupValue = new CallState("HANGUP", 6);
			// Built last, after every field is set, so no slot is null; its order must match the
			// ordinals assigned above.
			allValues = new CallState[]{requestedValue, incomingValue, proceedingValue, ringingValue, ringbackValue, connectedValue, hangupValue};
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CallState REQUESTED
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				// The properties return the stored field and create nothing, so
				// CallState.REQUESTED == CallState.valueOf("REQUESTED") holds.
				return requestedValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CallState INCOMING
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return incomingValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CallState PROCEEDING
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return proceedingValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CallState RINGING
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return ringingValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CallState RINGBACK
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return ringbackValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CallState CONNECTED
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return connectedValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static CallState HANGUP
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return hangupValue;
			}
		}
		
		[global::System.Serializable(), global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// Same names in the same order, so each member's default value equals the ordinal of
			/// its counterpart; for example, RINGBACK is 4 in both. Reordering either list breaks
			/// that match.
			/// </summary>
			REQUESTED, INCOMING, PROCEEDING, RINGING, RINGBACK, CONNECTED, HANGUP
		}
	}
}
