/*
 * Defines seven update kinds for call detail records as a sealed java.lang.Enum subclass. UNKNOWN
 * has ordinal 0, the comment events CREATED, MODIFIED and CLEARED have 1 to 3, and the called-back
 * events in the same order have 4 to 6. The static constructor creates every instance once and
 * then gathers them into allValues. The properties expose the single instances, values() returns a
 * copy in ordinal order, and valueOf resolves a name string. A nested .NET enum mirrors the same
 * seven names.
 */
namespace de.cyteren.integration.uci.java.v30.values
{
	using global::de.cyteren.integration.uci.java.v30.values;
	
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/CdrUpdateType;>;")]
	[global::System.Serializable()]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class CdrUpdateType : global::java.lang.Enum
	{
		/// <summary>
		/// Holds the only UNKNOWN instance, ordinal 0. The Modifiers attribute shows this internal
		/// field to the Java view as a public static final enum constant.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType unknown;
		/// <summary>
		/// COMMENT_CREATED, ordinal 1, is the first of the three comment events.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType commentCreated;
		/// <summary>
		/// COMMENT_MODIFIED, ordinal 2.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType commentModified;
		/// <summary>
		/// COMMENT_CLEARED, ordinal 3, which closes the comment group.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType commentCleared;
		/// <summary>
		/// CALLED_BACK_CREATED, ordinal 4, opens the called-back group. It mirrors COMMENT_CREATED
		/// at ordinal 1, an offset of exactly 3.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType calledBackCreated;
		/// <summary>
		/// CALLED_BACK_MODIFIED, ordinal 5.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType calledBackModified;
		/// <summary>
		/// CALLED_BACK_CLEARED, ordinal 6, the last constant.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType calledBackCleared;
		/// <summary>
		/// All seven instances in ordinal order. It is private and read only by values().
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType[] allValues;
		
		/// <summary>
		/// Has no body, but a call makes the runtime finish the static constructor first, so all
		/// seven instances are ready afterwards.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName()]
		public static void Initialize()
		{
		}
		
		/// <summary>
		/// Returns the shared UNKNOWN instance. The getter is hidden from the Java view, which uses
		/// the field.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType UNKNOWN
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.unknown;
			}
		}
		
		/// <summary>
		/// Each call yields the same COMMENT_CREATED object, so reference comparison identifies it.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType COMMENT_CREATED
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.commentCreated;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType COMMENT_MODIFIED
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.commentModified;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType COMMENT_CLEARED
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.commentCleared;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType CALLED_BACK_CREATED
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.calledBackCreated;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType CALLED_BACK_MODIFIED
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.calledBackModified;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType CALLED_BACK_CLEARED
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.calledBackCleared;
			}
		}
		
		/// <summary>
		/// Only the static constructor calls this, so exactly seven instances exist. a is what
		/// name() reports and valueOf matches, and b is the ordinal used by compareTo, so
		/// COMMENT_CLEARED (3) sorts before CALLED_BACK_CREATED (4).
		/// </summary>
		[global::IKVM.Attributes.Signature("()V")]
		[global::IKVM.Attributes.LineNumberTable(15)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CdrUpdateType(string a, int b) : 
				base(a, b)
		{
			global::System.GC.KeepAlive(this);
		}
		
		[global::IKVM.Attributes.LineNumberTable(15)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType[] values()
		{
			// Shallow copy of allValues: index 0 is UNKNOWN and index 6 is CALLED_BACK_CLEARED.
			// Writing into the result does not change what later calls return.
			return (global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType[])global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.allValues.Clone();
		}
		
		[global::IKVM.Attributes.LineNumberTable(15)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType valueOf(string name)
		{
			// Exact, case-sensitive lookup by name: "COMMENT_MODIFIED" returns COMMENT_MODIFIED,
			// while "commentModified" raises IllegalArgumentException and a null name raises
			// NullPointerException.
			return (global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType>.Value, name);
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 161, 240, 69, 240, 69, 240, 69, 240, 69, 240, 69, 240, 69, 240, 30 })]
		static CdrUpdateType()
		{
			// Ordinals are passed by hand and must stay consecutive from 0 in declaration order to
			// match allValues positions and __Enum values.
			global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.unknown = new global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType("UNKNOWN", 0);
			global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.commentCreated = new global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType("COMMENT_CREATED", 1);
			global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.commentModified = new global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType("COMMENT_MODIFIED", 2);
			global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.commentCleared = new global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType("COMMENT_CLEARED", 3);
			global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.calledBackCreated = new global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType("CALLED_BACK_CREATED", 4);
			global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.calledBackModified = new global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType("CALLED_BACK_MODIFIED", 5);
			global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.calledBackCleared = new global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType("CALLED_BACK_CLEARED", 6);
			// Must follow the seven assignments above, or it would hold null entries.
			global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.allValues = new global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType[] {global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.unknown, global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.commentCreated, global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.commentModified, global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.commentCleared, global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.calledBackCreated, global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.calledBackModified, global::de.cyteren.integration.uci.java.v30.values.CdrUpdateType.calledBackCleared};
		}
		
		/// <summary>
		/// This enum is hidden from the Java view. Its implicit values 0 to 6 match the ordinals,
		/// so default(__Enum) is UNKNOWN and CALLED_BACK_MODIFIED is 5 in both. Nothing in this
		/// class converts between the forms, so both lists must be edited together.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava()]
		[global::System.Serializable()]
		public enum __Enum
		{
			/// <summary>
			/// Value 0, which is also what an uninitialized __Enum field holds.
			/// </summary>
			UNKNOWN,
			COMMENT_CREATED,
			COMMENT_MODIFIED,
			COMMENT_CLEARED,
			CALLED_BACK_CREATED,
			CALLED_BACK_MODIFIED,
			CALLED_BACK_CLEARED,
		}
	}
}
