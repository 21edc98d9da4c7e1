/*
 * Emulates a Java enum of nine forward types as a sealed java.lang.Enum subclass. It has static
 * instances with ordinals 0 to 8, same-named properties, values() and valueOf for lookup, and a
 * hidden __Enum in the same order, with NONE first at ordinal 0.
 */
namespace de.cyteren.integration.uci.java.v30.values
{
	/// <summary>
	/// Java enum of how a call was forwarded to the user.
	/// </summary>
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/ForwardType;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class ForwardType : global::java.lang.Enum
	{
		/// <summary>
		/// A new constant needs its own instance with the next ordinal, a property, an entry in
		/// values() and an __Enum member, all at the same position; otherwise ordinals and __Enum
		/// numbers stop matching.
		/// </summary>
		internal static readonly ForwardType NONEInstance = new ForwardType("NONE", 0);

		internal static readonly ForwardType CFIInstance = new ForwardType("CFI", 1);

		internal static readonly ForwardType CFUInstance = new ForwardType("CFU", 2);

		internal static readonly ForwardType CFBInstance = new ForwardType("CFB", 3);

		internal static readonly ForwardType CFNRInstance = new ForwardType("CFNR", 4);

		internal static readonly ForwardType PICKUPInstance = new ForwardType("PICKUP", 5);

		internal static readonly ForwardType BLINDTRANSFERInstance = new ForwardType("BLINDTRANSFER", 6);

		internal static readonly ForwardType TRANSFERInstance = new ForwardType("TRANSFER", 7);

		internal static readonly ForwardType BL_BACKInstance = new ForwardType("BL_BACK", 8);

		private ForwardType(string name, int ordinal) : base(name, ordinal)
		{
		}

		public static ForwardType NONE => NONEInstance;

		public static ForwardType CFI => CFIInstance;

		public static ForwardType CFU => CFUInstance;

		public static ForwardType CFB => CFBInstance;

		public static ForwardType CFNR => CFNRInstance;

		public static ForwardType PICKUP => PICKUPInstance;

		public static ForwardType BLINDTRANSFER => BLINDTRANSFERInstance;

		public static ForwardType TRANSFER => TRANSFERInstance;

		public static ForwardType BL_BACK => BL_BACKInstance;

		public static ForwardType[] values()
		{
			// Returns nine elements in ordinal order, in a freshly allocated array on each call.
			return new ForwardType[] { NONEInstance, CFIInstance, CFUInstance, CFBInstance, CFNRInstance, PICKUPInstance, BLINDTRANSFERInstance, TRANSFERInstance, BL_BACKInstance };
		}

		public static ForwardType valueOf(string name)
		{
			// Matches the exact constant name, so valueOf("CFNR") returns CFNRInstance. A name not
			// listed makes java.lang.Enum.valueOf throw IllegalArgumentException, and a null name
			// makes it throw NullPointerException.
			return (ForwardType)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<ForwardType>.Value, name);
		}

		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			NONE, CFI, CFU, CFB, CFNR, PICKUP, BLINDTRANSFER, TRANSFER, BL_BACK
		}
	}
}
