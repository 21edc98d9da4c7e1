/*
 * Defines two call outcomes, ANSWERED and MISSED, as a java.lang.Enum subclass whose static
 * constructor builds both singletons with ordinals 0 and 1 and stores them in allValues. values()
 * returns a copy of that array, valueOf finds a constant by its upper-case name, and the
 * properties and the nested __Enum expose the same two names to .NET code in the same order.
 */
using System;
using System.Runtime.CompilerServices;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using ManagedSystem = System;
using ManagedThread = System.Threading.Thread;

namespace de.cyteren.integration.uci.java.v22.values
{
	#pragma warning disable 109, 1591

	[Serializable]
	public sealed class CallListEntryResult : global::java.lang.Enum
	{
		internal static CallListEntryResult answered;
		
		internal static CallListEntryResult missed;
		
		private static CallListEntryResult[] allValues;
		
		// Constructors from CallListEntryResult
		[SignatureAttribute("()V")]
		[LineNumberTable(26)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private CallListEntryResult(string name, int ordinal) : base(name, ordinal)
		{
			GC.KeepAlive(this);
		}
		
		// Methods from CallListEntryResult
		[LineNumberTable(26)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CallListEntryResult[] values()
		{
			return (CallListEntryResult[])allValues.Clone();
		}
		
		[LineNumberTable(26)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CallListEntryResult valueOf(string name)
		{
			// Names are upper-case here, so valueOf("ANSWERED") returns answered, while
			// valueOf("answered") makes java.lang.Enum.valueOf throw IllegalArgumentException.
			return (CallListEntryResult)(object)global::java.lang.Enum.valueOf(ClassLiteral<CallListEntryResult>.Value, name);
		}
		
		// Static initializer
		[LineNumberTable(new byte[] {159, 170, 176, 240, 59})]
		static CallListEntryResult()
		{
			answered = new CallListEntryResult("ANSWERED", 0);
			missed = new CallListEntryResult("MISSED", 1);
			allValues = new CallListEntryResult[]{answered, missed};
		}
		
		public static CallListEntryResult ANSWERED
		{
			[HideFromJava]
			get { return answered; }
		}
		
		public static CallListEntryResult MISSED
		{
			[HideFromJava]
			get { return missed; }
		}
		
		// Nested type __Enum
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			ANSWERED,
			MISSED
		}
	}
}
