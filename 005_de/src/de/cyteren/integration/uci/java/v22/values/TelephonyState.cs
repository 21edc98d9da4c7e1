/*
 * Defines four telephony states, UNAVAILABLE, AVAILABLE, RINGING and ACTIVE, as java.lang.Enum
 * singletons with ordinals 0 to 3, built in that order by the static constructor. values() copies
 * the ordered array, valueOf resolves an upper-case name, and the properties and nested __Enum
 * expose the same four names to .NET code.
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
	public sealed class TelephonyState : global::java.lang.Enum
	{
		internal static TelephonyState unavailable;
		
		internal static TelephonyState available;
		
		internal static TelephonyState ringing;
		
		internal static TelephonyState active;
		
		private static TelephonyState[] allValues;
		
		// Constructors from TelephonyState
		[SignatureAttribute("()V")]
		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private TelephonyState(string name, int ordinal) : base(name, ordinal)
		{
			GC.KeepAlive(this);
		}
		
		// Methods from TelephonyState
		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TelephonyState[] values()
		{
			return (TelephonyState[])allValues.Clone();
		}
		
		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static TelephonyState valueOf(string name)
		{
			return (TelephonyState)(object)global::java.lang.Enum.valueOf(ClassLiteral<TelephonyState>.Value, name);
		}
		
		// Static initializer
		[LineNumberTable(new byte[] {159, 146, 112, 112, 112, 240, 60})]
		static TelephonyState()
		{
			unavailable = new TelephonyState("UNAVAILABLE", 0);
			available = new TelephonyState("AVAILABLE", 1);
			ringing = new TelephonyState("RINGING", 2);
			active = new TelephonyState("ACTIVE", 3);
			// Order here is ordinal order, so values() lists UNAVAILABLE first and ACTIVE last,
			// and compareTo ranks RINGING (2) above AVAILABLE (1).
			allValues = new TelephonyState[]{unavailable, available, ringing, active};
		}
		
		public static TelephonyState UNAVAILABLE
		{
			[HideFromJava]
			get { return unavailable; }
		}
		
		public static TelephonyState AVAILABLE
		{
			[HideFromJava]
			get { return available; }
		}
		
		public static TelephonyState RINGING
		{
			[HideFromJava]
			get { return ringing; }
		}
		
		public static TelephonyState ACTIVE
		{
			[HideFromJava]
			get { return active; }
		}
		
		// Nested type __Enum
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// Default numbering gives UNAVAILABLE 0 through ACTIVE 3, matching the ordinals, so
			/// this enum's int values and ordinal() agree member by member.
			/// </summary>
			UNAVAILABLE,
			AVAILABLE,
			RINGING,
			ACTIVE
		}
	}
}
