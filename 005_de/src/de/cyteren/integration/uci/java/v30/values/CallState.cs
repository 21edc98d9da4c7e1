/*
 * Emulates a Java enum of sixteen call states as a sealed subclass of java.lang.Enum. Each state
 * is one static instance built with its name and an ordinal equal to its position, and a property
 * of the same name returns it. values() and valueOf give Java's lookup by position and by name,
 * and the hidden nested __Enum repeats the names in the same order for .NET code. The private
 * constructor is the only way to make an instance, so each state exists once and can be compared
 * by reference.
 */
namespace de.cyteren.integration.uci.java.v30.values
{
	/// <summary>
	/// Java enum of the states of a call; the order is the order of the client's call states.
	/// </summary>
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/CallState;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class CallState : global::java.lang.Enum
	{
		/// <summary>
		/// Ordinals run from 0 here to 15 at HANGUP with no gaps. Java's compareTo orders states by
		/// them, so RINGING (2) sorts before CONNECTED (4).
		/// </summary>
		internal static readonly CallState INCOMINGInstance = new CallState("INCOMING", 0);

		internal static readonly CallState OUTGOINGInstance = new CallState("OUTGOING", 1);

		internal static readonly CallState RINGINGInstance = new CallState("RINGING", 2);

		internal static readonly CallState RINGBACKInstance = new CallState("RINGBACK", 3);

		internal static readonly CallState CONNECTEDInstance = new CallState("CONNECTED", 4);

		internal static readonly CallState PARKEDInstance = new CallState("PARKED", 5);

		internal static readonly CallState CONFERENCE_ACTIVEInstance = new CallState("CONFERENCE_ACTIVE", 6);

		internal static readonly CallState LOGIN_LOGOUTInstance = new CallState("LOGIN_LOGOUT", 7);

		internal static readonly CallState MUSIC_ON_HOLD_TESTInstance = new CallState("MUSIC_ON_HOLD_TEST", 8);

		internal static readonly CallState VOICEMAIL_LINKEDInstance = new CallState("VOICEMAIL_LINKED", 9);

		internal static readonly CallState VOICEMAIL_MAINInstance = new CallState("VOICEMAIL_MAIN", 10);

		internal static readonly CallState CONSULTInstance = new CallState("CONSULT", 11);

		internal static readonly CallState CONFERENCE_CONSULTInstance = new CallState("CONFERENCE_CONSULT", 12);

		internal static readonly CallState CONFERENCE_INACTIVEInstance = new CallState("CONFERENCE_INACTIVE", 13);

		internal static readonly CallState CCBSInstance = new CallState("CCBS", 14);

		internal static readonly CallState HANGUPInstance = new CallState("HANGUP", 15);

		/// <summary>
		/// Passes the name and ordinal to java.lang.Enum, which keeps them for name(), ordinal()
		/// and toString().
		/// </summary>
		private CallState(string name, int ordinal) : base(name, ordinal)
		{
		}

		public static CallState INCOMING => INCOMINGInstance;

		public static CallState OUTGOING => OUTGOINGInstance;

		public static CallState RINGING => RINGINGInstance;

		public static CallState RINGBACK => RINGBACKInstance;

		public static CallState CONNECTED => CONNECTEDInstance;

		public static CallState PARKED => PARKEDInstance;

		public static CallState CONFERENCE_ACTIVE => CONFERENCE_ACTIVEInstance;

		public static CallState LOGIN_LOGOUT => LOGIN_LOGOUTInstance;

		public static CallState MUSIC_ON_HOLD_TEST => MUSIC_ON_HOLD_TESTInstance;

		public static CallState VOICEMAIL_LINKED => VOICEMAIL_LINKEDInstance;

		public static CallState VOICEMAIL_MAIN => VOICEMAIL_MAINInstance;

		public static CallState CONSULT => CONSULTInstance;

		public static CallState CONFERENCE_CONSULT => CONFERENCE_CONSULTInstance;

		public static CallState CONFERENCE_INACTIVE => CONFERENCE_INACTIVEInstance;

		public static CallState CCBS => CCBSInstance;

		public static CallState HANGUP => HANGUPInstance;

		public static CallState[] values()
		{
			// Builds a new array on every call, so a caller that changes it does not affect other
			// callers. A new state must also be added here, at its ordinal's position.
			return new CallState[] { INCOMINGInstance, OUTGOINGInstance, RINGINGInstance, RINGBACKInstance, CONNECTEDInstance, PARKEDInstance, CONFERENCE_ACTIVEInstance, LOGIN_LOGOUTInstance, MUSIC_ON_HOLD_TESTInstance, VOICEMAIL_LINKEDInstance, VOICEMAIL_MAINInstance, CONSULTInstance, CONFERENCE_CONSULTInstance, CONFERENCE_INACTIVEInstance, CCBSInstance, HANGUPInstance };
		}

		public static CallState valueOf(string name)
		{
			// Looks the name up through java.lang.Enum.valueOf with the class literal. The match
			// is exact and case-sensitive: valueOf("HANGUP") returns HANGUPInstance, while
			// "hangup" or an unknown name throws IllegalArgumentException.
			return (CallState)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<CallState>.Value, name);
		}

		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// These are numbered 0 to 15 in the same order as the instances, so
			/// (int)__Enum.CONNECTED is 4, matching CONNECTED.ordinal().
			/// </summary>
			INCOMING, OUTGOING, RINGING, RINGBACK, CONNECTED, PARKED, CONFERENCE_ACTIVE, LOGIN_LOGOUT, MUSIC_ON_HOLD_TEST, VOICEMAIL_LINKED, VOICEMAIL_MAIN, CONSULT, CONFERENCE_CONSULT, CONFERENCE_INACTIVE, CCBS, HANGUP
		}
	}
}
