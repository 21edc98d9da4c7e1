/*
 * Emulates a Java enum of six function key states, INVALID through QUEUE_PAUSE with ordinals 0 to
 * 5. It is a sealed java.lang.Enum subclass with same-named properties, values(), valueOf and a
 * hidden __Enum in the same order.
 */
namespace de.cyteren.integration.uci.java.v30.values
{
	/// <summary>
	/// Java enum of the states a function key shows.
	/// </summary>
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/FunctionKeyState;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class FunctionKeyState : global::java.lang.Enum
	{
		/// <summary>
		/// INVALID takes ordinal 0, so it is the first element of values() and sorts lowest under
		/// Java's compareTo.
		/// </summary>
		internal static readonly FunctionKeyState INVALIDInstance = new FunctionKeyState("INVALID", 0);

		internal static readonly FunctionKeyState UNAVAILABLEInstance = new FunctionKeyState("UNAVAILABLE", 1);

		internal static readonly FunctionKeyState INACTIVEInstance = new FunctionKeyState("INACTIVE", 2);

		internal static readonly FunctionKeyState FLASHYInstance = new FunctionKeyState("FLASHY", 3);

		internal static readonly FunctionKeyState ACTIVEInstance = new FunctionKeyState("ACTIVE", 4);

		internal static readonly FunctionKeyState QUEUE_PAUSEInstance = new FunctionKeyState("QUEUE_PAUSE", 5);

		/// <summary>
		/// Only this class can create instances, so each state exists exactly once.
		/// </summary>
		private FunctionKeyState(string name, int ordinal) : base(name, ordinal)
		{
		}

		public static FunctionKeyState INVALID => INVALIDInstance;

		public static FunctionKeyState UNAVAILABLE => UNAVAILABLEInstance;

		public static FunctionKeyState INACTIVE => INACTIVEInstance;

		public static FunctionKeyState FLASHY => FLASHYInstance;

		public static FunctionKeyState ACTIVE => ACTIVEInstance;

		public static FunctionKeyState QUEUE_PAUSE => QUEUE_PAUSEInstance;

		public static FunctionKeyState[] values()
		{
			// Allocates a fresh six-element array in ordinal order on each call.
			return new FunctionKeyState[] { INVALIDInstance, UNAVAILABLEInstance, INACTIVEInstance, FLASHYInstance, ACTIVEInstance, QUEUE_PAUSEInstance };
		}

		public static FunctionKeyState valueOf(string name)
		{
			// Looks the name up exactly: valueOf("FLASHY") gives FLASHYInstance, and an unknown
			// name throws IllegalArgumentException.
			return (FunctionKeyState)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<FunctionKeyState>.Value, name);
		}

		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// These are numbered 0 to 5, so (int)__Enum.ACTIVE is 4, the same as ACTIVE.ordinal().
			/// </summary>
			INVALID, UNAVAILABLE, INACTIVE, FLASHY, ACTIVE, QUEUE_PAUSE
		}
	}
}
