/*
 * Defines nine fax states, WAITING through FAILED, as a sealed java.lang.Enum subclass with
 * ordinals 0 to 8. The static constructor creates each instance once, assigns it to its field, and
 * then collects all nine into allValues in the same order. The properties return the single
 * instances, values() returns a copy of the array, and valueOf turns a name string back into an
 * instance. Several name strings run words together, such as NOFILE, NOANSWER and NOFAX, while
 * their fields use camel case. A nested .NET enum repeats the nine names with matching integer
 * values.
 */
namespace de.cyteren.integration.uci.java.v30.values
{
	using global::de.cyteren.integration.uci.java.v30.values;
	
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/FaxState;>;")]
	[global::System.Serializable()]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class FaxState : global::java.lang.Enum
	{
		/// <summary>
		/// Holds the only WAITING instance, ordinal 0. The Modifiers attribute shows this internal
		/// field to the Java view as a public static final enum constant.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.FaxState waiting;
		/// <summary>
		/// NOFILE instance, ordinal 1. The field is noFile, but the name string has no underscore,
		/// so valueOf accepts "NOFILE" and rejects "NO_FILE".
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.FaxState noFile;
		/// <summary>
		/// PROCEEDING instance, ordinal 2.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.FaxState proceeding;
		/// <summary>
		/// NOANSWER instance, ordinal 3, named without an underscore like NOFILE.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.FaxState noAnswer;
		/// <summary>
		/// BUSY instance, ordinal 4.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.FaxState busy;
		/// <summary>
		/// SENDING instance, ordinal 5.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.FaxState sending;
		/// <summary>
		/// NOFAX instance, ordinal 6, again without an underscore in its name string.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.FaxState noFax;
		/// <summary>
		/// SENT instance, ordinal 7.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.FaxState sent;
		/// <summary>
		/// FAILED instance, ordinal 8, the last slot of allValues.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.FaxState failed;
		/// <summary>
		/// The nine instances in ordinal order. It is private and handed out only as a copy by
		/// values().
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.FaxState[] allValues;
		
		/// <summary>
		/// The body is empty, but a call forces the static constructor to run first, so all nine
		/// instances exist when it returns.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName()]
		public static void Initialize()
		{
		}
		
		/// <summary>
		/// Returns the shared WAITING instance. The getter is hidden from the Java view, which
		/// reads the field. Reference comparison is enough to test for it.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FaxState WAITING
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.FaxState.waiting;
			}
		}
		
		/// <summary>
		/// The property is named NOFILE to match the constant's name string, not the camel-case
		/// field it returns.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FaxState NOFILE
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.FaxState.noFile;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FaxState PROCEEDING
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.FaxState.proceeding;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FaxState NOANSWER
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.FaxState.noAnswer;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FaxState BUSY
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.FaxState.busy;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FaxState SENDING
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.FaxState.sending;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FaxState NOFAX
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.FaxState.noFax;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FaxState SENT
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.FaxState.sent;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FaxState FAILED
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.FaxState.failed;
			}
		}
		
		/// <summary>
		/// Private, so the static constructor is the only place instances come from, nine in total.
		/// a is the name for name() and valueOf, and b is the ordinal, so under compareTo BUSY (4)
		/// sorts before SENDING (5).
		/// </summary>
		[global::IKVM.Attributes.Signature("()V")]
		[global::IKVM.Attributes.LineNumberTable(16)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private FaxState(string a, int b) : 
				base(a, b)
		{
			global::System.GC.KeepAlive(this);
		}
		
		[global::IKVM.Attributes.LineNumberTable(16)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.FaxState[] values()
		{
			// Shallow copy in ordinal order. For example, index 3 is NOANSWER and index 7 is SENT.
			// Changing the returned array leaves later calls unaffected, though its elements are
			// the shared instances.
			return (global::de.cyteren.integration.uci.java.v30.values.FaxState[])global::de.cyteren.integration.uci.java.v30.values.FaxState.allValues.Clone();
		}
		
		[global::IKVM.Attributes.LineNumberTable(16)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.FaxState valueOf(string name)
		{
			// Case-sensitive exact match on the name string: "NOANSWER" returns NOANSWER, while
			// "NO_ANSWER" or "noAnswer" raises IllegalArgumentException, and a null name raises
			// NullPointerException.
			return (global::de.cyteren.integration.uci.java.v30.values.FaxState)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.FaxState>.Value, name);
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 162, 240, 69, 240, 69, 240, 69, 240, 69, 240, 69, 240, 69, 240, 69, 240, 69, 240, 20 })]
		static FaxState()
		{
			// The ordinals are passed by hand and must run 0 to 8 without gaps or repeats, in the
			// same order as allValues and __Enum.
			global::de.cyteren.integration.uci.java.v30.values.FaxState.waiting = new global::de.cyteren.integration.uci.java.v30.values.FaxState("WAITING", 0);
			global::de.cyteren.integration.uci.java.v30.values.FaxState.noFile = new global::de.cyteren.integration.uci.java.v30.values.FaxState("NOFILE", 1);
			global::de.cyteren.integration.uci.java.v30.values.FaxState.proceeding = new global::de.cyteren.integration.uci.java.v30.values.FaxState("PROCEEDING", 2);
			global::de.cyteren.integration.uci.java.v30.values.FaxState.noAnswer = new global::de.cyteren.integration.uci.java.v30.values.FaxState("NOANSWER", 3);
			global::de.cyteren.integration.uci.java.v30.values.FaxState.busy = new global::de.cyteren.integration.uci.java.v30.values.FaxState("BUSY", 4);
			global::de.cyteren.integration.uci.java.v30.values.FaxState.sending = new global::de.cyteren.integration.uci.java.v30.values.FaxState("SENDING", 5);
			global::de.cyteren.integration.uci.java.v30.values.FaxState.noFax = new global::de.cyteren.integration.uci.java.v30.values.FaxState("NOFAX", 6);
			global::de.cyteren.integration.uci.java.v30.values.FaxState.sent = new global::de.cyteren.integration.uci.java.v30.values.FaxState("SENT", 7);
			global::de.cyteren.integration.uci.java.v30.values.FaxState.failed = new global::de.cyteren.integration.uci.java.v30.values.FaxState("FAILED", 8);
			// Built after all nine assignments. Moving it earlier would leave null entries in the
			// array.
			global::de.cyteren.integration.uci.java.v30.values.FaxState.allValues = new global::de.cyteren.integration.uci.java.v30.values.FaxState[] {global::de.cyteren.integration.uci.java.v30.values.FaxState.waiting, global::de.cyteren.integration.uci.java.v30.values.FaxState.noFile, global::de.cyteren.integration.uci.java.v30.values.FaxState.proceeding, global::de.cyteren.integration.uci.java.v30.values.FaxState.noAnswer, global::de.cyteren.integration.uci.java.v30.values.FaxState.busy, global::de.cyteren.integration.uci.java.v30.values.FaxState.sending, global::de.cyteren.integration.uci.java.v30.values.FaxState.noFax, global::de.cyteren.integration.uci.java.v30.values.FaxState.sent, global::de.cyteren.integration.uci.java.v30.values.FaxState.failed};
		}
		
		/// <summary>
		/// This enum is hidden from the Java view. Its implicit values 0 to 8 equal the ordinals
		/// above, so WAITING is default(__Enum) and FAILED is 8 in both. Nothing in this class
		/// converts between the two, so any added or reordered state must change both lists
		/// together.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava()]
		[global::System.Serializable()]
		public enum __Enum
		{
			/// <summary>
			/// Value 0, matching ordinal 0 of WAITING and the default of any uninitialized __Enum
			/// variable.
			/// </summary>
			WAITING,
			NOFILE,
			PROCEEDING,
			NOANSWER,
			BUSY,
			SENDING,
			NOFAX,
			SENT,
			FAILED,
		}
	}
}
