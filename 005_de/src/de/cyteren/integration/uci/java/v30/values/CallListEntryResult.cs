/*
 * Defines seven call-list results, ANSWERED through NOT_CALLED_BACK, as a sealed java.lang.Enum
 * subclass with ordinals 0 to 6. All state is static. The static constructor creates one instance
 * per name, stores each in its own field, and then collects them into allValues. The properties
 * return those instances, values() returns a copy of the array, and valueOf maps a name string
 * back to its instance. The class gives no constant any behavior beyond its name and ordinal, and
 * a nested .NET enum repeats the names as a value type.
 */
namespace de.cyteren.integration.uci.java.v30.values
{
	using global::de.cyteren.integration.uci.java.v30.values;
	
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/CallListEntryResult;>;")]
	[global::System.Serializable()]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class CallListEntryResult : global::java.lang.Enum
	{
		/// <summary>
		/// Holds the only ANSWERED instance, ordinal 0. The field is internal in C#, but the
		/// Modifiers attribute presents it to the Java view as a public static final enum constant.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult answered;
		/// <summary>
		/// MISSED instance, ordinal 1, which sorts after ANSWERED under compareTo.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult missed;
		/// <summary>
		/// BOTH is a separate constant, ordinal 2, and not a union of ANSWERED and MISSED.
		/// java.lang.Enum instances hold one ordinal each and cannot be combined as flags.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult both;
		/// <summary>
		/// WITH_COMMENT instance, ordinal 3. Its name string contains an underscore and its field
		/// name does not, and valueOf accepts only the underscored form.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult withComment;
		/// <summary>
		/// CALLED_BACK instance, ordinal 4.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult calledBack;
		/// <summary>
		/// WITHOUT_COMMENT has ordinal 5 and follows CALLED_BACK. The comment pair and the
		/// call-back pair are therefore interleaved in ordinal order rather than grouped.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult withoutComment;
		/// <summary>
		/// NOT_CALLED_BACK instance, ordinal 6, which is the last slot of allValues.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult notCalledBack;
		/// <summary>
		/// Holds all seven instances in ordinal order. It is private, and values() exposes it only
		/// through a copy.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult[] allValues;
		
		/// <summary>
		/// The body is empty, but a call forces the static constructor to finish first, so all
		/// seven instances exist afterwards.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName()]
		public static void Initialize()
		{
		}
		
		/// <summary>
		/// The getter is hidden from the Java view, which reads the field directly. Each call
		/// returns the same instance, so a reference comparison identifies ANSWERED.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult ANSWERED
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.answered;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult MISSED
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.missed;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult BOTH
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.both;
			}
		}
		
		/// <summary>
		/// The property name matches the constant's name string WITH_COMMENT, unlike the camel-case
		/// backing field it returns.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult WITH_COMMENT
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.withComment;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult CALLED_BACK
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.calledBack;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult WITHOUT_COMMENT
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.withoutComment;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult NOT_CALLED_BACK
		{
			[global::IKVM.Attributes.HideFromJava()]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.notCalledBack;
			}
		}
		
		/// <summary>
		/// Only the static constructor calls this private constructor, so exactly seven instances
		/// exist. a is what name() and toString() report, and b is the ordinal compareTo uses, so
		/// MISSED (1) sorts before BOTH (2).
		/// </summary>
		[global::IKVM.Attributes.Signature("()V")]
		[global::IKVM.Attributes.LineNumberTable(16)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private CallListEntryResult(string a, int b) : 
				base(a, b)
		{
			global::System.GC.KeepAlive(this);
		}
		
		[global::IKVM.Attributes.LineNumberTable(16)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult[] values()
		{
			// The copy stops callers from rearranging the shared list. Slot 3 of the result is
			// WITH_COMMENT and slot 6 is NOT_CALLED_BACK, matching their ordinals.
			return (global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult[])global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.allValues.Clone();
		}
		
		[global::IKVM.Attributes.LineNumberTable(16)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult valueOf(string name)
		{
			// Lookup is exact and case-sensitive: "CALLED_BACK" returns CALLED_BACK, while
			// "calledBack" or "Called_Back" raises IllegalArgumentException, and a null name
			// raises NullPointerException.
			return (global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult>.Value, name);
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 160, 176, 176, 176, 176, 176, 176, 240, 44 })]
		static CallListEntryResult()
		{
			// The ordinals are passed explicitly and must run 0, 1, 2 and onward in declaration
			// order. A gap or a duplicate would break the match with positions in allValues and
			// with the values in __Enum.
			global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.answered = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult("ANSWERED", 0);
			global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.missed = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult("MISSED", 1);
			global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.both = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult("BOTH", 2);
			global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.withComment = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult("WITH_COMMENT", 3);
			global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.calledBack = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult("CALLED_BACK", 4);
			global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.withoutComment = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult("WITHOUT_COMMENT", 5);
			global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.notCalledBack = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult("NOT_CALLED_BACK", 6);
			// Built only after all seven assignments. Placed earlier, it would be filled with null
			// entries.
			global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.allValues = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult[] {global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.answered, global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.missed, global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.both, global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.withComment, global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.calledBack, global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.withoutComment, global::de.cyteren.integration.uci.java.v30.values.CallListEntryResult.notCalledBack};
		}
		
		/// <summary>
		/// This enum is hidden from the Java view. Its members take implicit values 0 to 6,
		/// matching the ordinals, so WITHOUT_COMMENT is 5 in both places. Nothing here converts
		/// between the two, so both lists must change together.
		/// </summary>
		[global::IKVM.Attributes.HideFromJava()]
		[global::System.Serializable()]
		public enum __Enum
		{
			ANSWERED,
			MISSED,
			BOTH,
			WITH_COMMENT,
			CALLED_BACK,
			WITHOUT_COMMENT,
			NOT_CALLED_BACK,
		}
	}
}
