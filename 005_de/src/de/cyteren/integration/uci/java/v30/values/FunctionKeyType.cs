/*
 * Emulates a Java enum of twenty-three function key kinds as a sealed subclass of java.lang.Enum.
 * Each kind is one static instance created with its name and an ordinal equal to its position,
 * from 0 for BUSY_LAMP_FIELD up to 22 for COMMAND_EXECUTION, and a property of the same name
 * returns it. values() lists the instances in ordinal order, valueOf finds one by name through
 * java.lang.Enum, and the hidden nested __Enum repeats the names in the same order for .NET code.
 * These four lists must stay aligned for ordinals and __Enum numbers to agree.
 */
namespace de.cyteren.integration.uci.java.v30.values
{
	/// <summary>
	/// Java enum of the kinds of function keys.
	/// </summary>
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/FunctionKeyType;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class FunctionKeyType : global::java.lang.Enum
	{
		/// <summary>
		/// The static fields are initialized in the order written, before any static member is
		/// used. Each instance therefore exists before a property, values() or valueOf can hand it
		/// out.
		/// </summary>
		internal static readonly FunctionKeyType BUSY_LAMP_FIELDInstance = new FunctionKeyType("BUSY_LAMP_FIELD", 0);

		internal static readonly FunctionKeyType QUICK_DIALInstance = new FunctionKeyType("QUICK_DIAL", 1);

		internal static readonly FunctionKeyType GROUP_LOGINInstance = new FunctionKeyType("GROUP_LOGIN", 2);

		internal static readonly FunctionKeyType SIGNAL_NUMBERInstance = new FunctionKeyType("SIGNAL_NUMBER", 3);

		internal static readonly FunctionKeyType MODULE_ACTIVATIONInstance = new FunctionKeyType("MODULE_ACTIVATION", 4);

		/// <summary>
		/// DO_NOT_DISTURB here, at ordinal 5, is a distinct object from
		/// ChatPresence.DO_NOT_DISTURB. The two never compare equal even though their names match.
		/// </summary>
		internal static readonly FunctionKeyType DO_NOT_DISTURBInstance = new FunctionKeyType("DO_NOT_DISTURB", 5);

		internal static readonly FunctionKeyType COMPLETION_OF_CALLS_TO_BUSY_SUBSCRIBERInstance = new FunctionKeyType("COMPLETION_OF_CALLS_TO_BUSY_SUBSCRIBER", 6);

		internal static readonly FunctionKeyType PARK_AND_ORBITInstance = new FunctionKeyType("PARK_AND_ORBIT", 7);

		internal static readonly FunctionKeyType FORWARD_CALL_UNCONDITIONALInstance = new FunctionKeyType("FORWARD_CALL_UNCONDITIONAL", 8);

		internal static readonly FunctionKeyType FORWARD_CALL_BUSYInstance = new FunctionKeyType("FORWARD_CALL_BUSY", 9);

		internal static readonly FunctionKeyType FORWARD_CALL_NO_RESPONSEInstance = new FunctionKeyType("FORWARD_CALL_NO_RESPONSE", 10);

		internal static readonly FunctionKeyType FORWARD_NUMBER_UNCONDITIONALInstance = new FunctionKeyType("FORWARD_NUMBER_UNCONDITIONAL", 11);

		/// <summary>
		/// Inserting a constant before SEPARATOR, at ordinal 12, would shift it and every later
		/// ordinal by one, and the __Enum numbers with them. That changes what ordinal() and
		/// compareTo return for those kinds.
		/// </summary>
		internal static readonly FunctionKeyType SEPARATORInstance = new FunctionKeyType("SEPARATOR", 12);

		internal static readonly FunctionKeyType CONTACT_SEARCHInstance = new FunctionKeyType("CONTACT_SEARCH", 13);

		internal static readonly FunctionKeyType PHONE_CONTACT_LISTInstance = new FunctionKeyType("PHONE_CONTACT_LIST", 14);

		internal static readonly FunctionKeyType PHONE_CALL_LIST_INCOMINGInstance = new FunctionKeyType("PHONE_CALL_LIST_INCOMING", 15);

		internal static readonly FunctionKeyType PHONE_CALL_LIST_MISSEDInstance = new FunctionKeyType("PHONE_CALL_LIST_MISSED", 16);

		internal static readonly FunctionKeyType PHONE_CALL_LIST_OUTGOINGInstance = new FunctionKeyType("PHONE_CALL_LIST_OUTGOING", 17);

		internal static readonly FunctionKeyType PHONE_GENERIC_URLInstance = new FunctionKeyType("PHONE_GENERIC_URL", 18);

		internal static readonly FunctionKeyType PHONE_DTMFInstance = new FunctionKeyType("PHONE_DTMF", 19);

		internal static readonly FunctionKeyType FORWARD_TO_TARGETInstance = new FunctionKeyType("FORWARD_TO_TARGET", 20);

		internal static readonly FunctionKeyType UCC_CLIENT_ADD_NEW_FUNCTION_KEYInstance = new FunctionKeyType("UCC_CLIENT_ADD_NEW_FUNCTION_KEY", 21);

		/// <summary>
		/// COMMAND_EXECUTION is last, at ordinal 22. A new kind appended after it gets ordinal 23
		/// and must also be added at the end of values() and __Enum.
		/// </summary>
		internal static readonly FunctionKeyType COMMAND_EXECUTIONInstance = new FunctionKeyType("COMMAND_EXECUTION", 22);

		/// <summary>
		/// The constructor is private, so the twenty-three instances above are the only
		/// FunctionKeyType objects and can be compared by reference.
		/// </summary>
		private FunctionKeyType(string name, int ordinal) : base(name, ordinal)
		{
		}

		/// <summary>
		/// Each property returns the single static instance, so FunctionKeyType.QUICK_DIAL ==
		/// FunctionKeyType.valueOf("QUICK_DIAL") holds.
		/// </summary>
		public static FunctionKeyType BUSY_LAMP_FIELD => BUSY_LAMP_FIELDInstance;

		public static FunctionKeyType QUICK_DIAL => QUICK_DIALInstance;

		public static FunctionKeyType GROUP_LOGIN => GROUP_LOGINInstance;

		public static FunctionKeyType SIGNAL_NUMBER => SIGNAL_NUMBERInstance;

		public static FunctionKeyType MODULE_ACTIVATION => MODULE_ACTIVATIONInstance;

		public static FunctionKeyType DO_NOT_DISTURB => DO_NOT_DISTURBInstance;

		public static FunctionKeyType COMPLETION_OF_CALLS_TO_BUSY_SUBSCRIBER => COMPLETION_OF_CALLS_TO_BUSY_SUBSCRIBERInstance;

		public static FunctionKeyType PARK_AND_ORBIT => PARK_AND_ORBITInstance;

		public static FunctionKeyType FORWARD_CALL_UNCONDITIONAL => FORWARD_CALL_UNCONDITIONALInstance;

		public static FunctionKeyType FORWARD_CALL_BUSY => FORWARD_CALL_BUSYInstance;

		public static FunctionKeyType FORWARD_CALL_NO_RESPONSE => FORWARD_CALL_NO_RESPONSEInstance;

		public static FunctionKeyType FORWARD_NUMBER_UNCONDITIONAL => FORWARD_NUMBER_UNCONDITIONALInstance;

		public static FunctionKeyType SEPARATOR => SEPARATORInstance;

		public static FunctionKeyType CONTACT_SEARCH => CONTACT_SEARCHInstance;

		public static FunctionKeyType PHONE_CONTACT_LIST => PHONE_CONTACT_LISTInstance;

		public static FunctionKeyType PHONE_CALL_LIST_INCOMING => PHONE_CALL_LIST_INCOMINGInstance;

		public static FunctionKeyType PHONE_CALL_LIST_MISSED => PHONE_CALL_LIST_MISSEDInstance;

		public static FunctionKeyType PHONE_CALL_LIST_OUTGOING => PHONE_CALL_LIST_OUTGOINGInstance;

		public static FunctionKeyType PHONE_GENERIC_URL => PHONE_GENERIC_URLInstance;

		public static FunctionKeyType PHONE_DTMF => PHONE_DTMFInstance;

		public static FunctionKeyType FORWARD_TO_TARGET => FORWARD_TO_TARGETInstance;

		public static FunctionKeyType UCC_CLIENT_ADD_NEW_FUNCTION_KEY => UCC_CLIENT_ADD_NEW_FUNCTION_KEYInstance;

		public static FunctionKeyType COMMAND_EXECUTION => COMMAND_EXECUTIONInstance;

		public static FunctionKeyType[] values()
		{
			// Builds a new 23-element array on every call, with each index equal to the ordinal.
			// So values()[5] is DO_NOT_DISTURB, and changing the array affects no other caller.
			return new FunctionKeyType[] { BUSY_LAMP_FIELDInstance, QUICK_DIALInstance, GROUP_LOGINInstance, SIGNAL_NUMBERInstance, MODULE_ACTIVATIONInstance, DO_NOT_DISTURBInstance, COMPLETION_OF_CALLS_TO_BUSY_SUBSCRIBERInstance, PARK_AND_ORBITInstance, FORWARD_CALL_UNCONDITIONALInstance, FORWARD_CALL_BUSYInstance, FORWARD_CALL_NO_RESPONSEInstance, FORWARD_NUMBER_UNCONDITIONALInstance, SEPARATORInstance, CONTACT_SEARCHInstance, PHONE_CONTACT_LISTInstance, PHONE_CALL_LIST_INCOMINGInstance, PHONE_CALL_LIST_MISSEDInstance, PHONE_CALL_LIST_OUTGOINGInstance, PHONE_GENERIC_URLInstance, PHONE_DTMFInstance, FORWARD_TO_TARGETInstance, UCC_CLIENT_ADD_NEW_FUNCTION_KEYInstance, COMMAND_EXECUTIONInstance };
		}

		public static FunctionKeyType valueOf(string name)
		{
			// Matches the constant names exactly and case-sensitively. valueOf("PHONE_DTMF")
			// returns PHONE_DTMFInstance, while "phone_dtmf" or an unknown name throws
			// IllegalArgumentException and a null name throws NullPointerException.
			return (FunctionKeyType)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<FunctionKeyType>.Value, name);
		}

		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// These are numbered 0 to 22 in the same order as the instances, so
			/// (int)__Enum.QUICK_DIAL is 1, the same as QUICK_DIAL.ordinal().
			/// </summary>
			BUSY_LAMP_FIELD, QUICK_DIAL, GROUP_LOGIN, SIGNAL_NUMBER, MODULE_ACTIVATION, DO_NOT_DISTURB, COMPLETION_OF_CALLS_TO_BUSY_SUBSCRIBER, PARK_AND_ORBIT, FORWARD_CALL_UNCONDITIONAL, FORWARD_CALL_BUSY, FORWARD_CALL_NO_RESPONSE, FORWARD_NUMBER_UNCONDITIONAL, SEPARATOR, CONTACT_SEARCH, PHONE_CONTACT_LIST, PHONE_CALL_LIST_INCOMING, PHONE_CALL_LIST_MISSED, PHONE_CALL_LIST_OUTGOING, PHONE_GENERIC_URL, PHONE_DTMF, FORWARD_TO_TARGET, UCC_CLIENT_ADD_NEW_FUNCTION_KEY, COMMAND_EXECUTION
		}
	}
}
