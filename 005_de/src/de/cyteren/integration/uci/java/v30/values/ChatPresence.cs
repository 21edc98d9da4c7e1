/*
 * Emulates a Java enum of six chat presence values as a sealed java.lang.Enum subclass. There is
 * one static instance per value, with ordinals 0 to 5 in the order shown; same-named properties
 * return the instances and the hidden __Enum mirrors them.
 */
namespace de.cyteren.integration.uci.java.v30.values
{
	/// <summary>
	/// Java enum of the chat presence of a user.
	/// </summary>
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/ChatPresence;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class ChatPresence : global::java.lang.Enum
	{
		/// <summary>
		/// UNAVAILABLE holds ordinal 0 and DO_NOT_DISTURB ordinal 5. ChatPresence.DO_NOT_DISTURB is
		/// a different object from FunctionKeyType.DO_NOT_DISTURB and is never equal to it.
		/// </summary>
		internal static readonly ChatPresence UNAVAILABLEInstance = new ChatPresence("UNAVAILABLE", 0);

		internal static readonly ChatPresence AVAILABLEInstance = new ChatPresence("AVAILABLE", 1);

		internal static readonly ChatPresence CHATInstance = new ChatPresence("CHAT", 2);

		internal static readonly ChatPresence AWAYInstance = new ChatPresence("AWAY", 3);

		internal static readonly ChatPresence EXTENDED_AWAYInstance = new ChatPresence("EXTENDED_AWAY", 4);

		internal static readonly ChatPresence DO_NOT_DISTURBInstance = new ChatPresence("DO_NOT_DISTURB", 5);

		private ChatPresence(string name, int ordinal) : base(name, ordinal)
		{
		}

		public static ChatPresence UNAVAILABLE => UNAVAILABLEInstance;

		public static ChatPresence AVAILABLE => AVAILABLEInstance;

		public static ChatPresence CHAT => CHATInstance;

		public static ChatPresence AWAY => AWAYInstance;

		public static ChatPresence EXTENDED_AWAY => EXTENDED_AWAYInstance;

		public static ChatPresence DO_NOT_DISTURB => DO_NOT_DISTURBInstance;

		public static ChatPresence[] values()
		{
			// Returns a fresh six-element array in ordinal order on each call.
			return new ChatPresence[] { UNAVAILABLEInstance, AVAILABLEInstance, CHATInstance, AWAYInstance, EXTENDED_AWAYInstance, DO_NOT_DISTURBInstance };
		}

		public static ChatPresence valueOf(string name)
		{
			// Looks the name up exactly and case-sensitively: valueOf("AWAY") gives AWAYInstance,
			// and an unknown name throws IllegalArgumentException.
			return (ChatPresence)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<ChatPresence>.Value, name);
		}

		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			UNAVAILABLE, AVAILABLE, CHAT, AWAY, EXTENDED_AWAY, DO_NOT_DISTURB
		}
	}
}
