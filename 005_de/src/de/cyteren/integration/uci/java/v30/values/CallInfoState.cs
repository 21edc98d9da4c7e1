/*
 * Defines a fixed set of three call states as a Java-style enum that .NET code can use: RINGING,
 * ACTIVE and ON_HOLD, with ordinals 0, 1 and 2. The static constructor creates each singleton once
 * and then fills the array that values() copies. valueOf resolves a name to those same singletons
 * through java.lang.Enum. Public properties expose the instances to C#, and the nested __Enum
 * repeats the names in ordinal order.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using java.lang;

namespace de.cyteren.integration.uci.java.v30.values
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/CallInfoState;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class CallInfoState : global::java.lang.Enum
	{
		/// <summary>
		/// One singleton per constant. The Modifiers attribute shows it to Java as a public static
		/// final field, while C# code reaches it through the matching property below.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CallInfoState ringingInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CallInfoState activeInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static CallInfoState onHoldInstance;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static CallInfoState[] valuesArray;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void StaticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()V")]
		[LineNumberTable(15)]
		private CallInfoState(string name, int ordinal) : base(name, ordinal)
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(15)]
		public static CallInfoState[] values()
		{
			// Returns a copy, so a caller that writes into the result cannot reorder or replace
			// the shared constants. Each call allocates a new three-element array.
			return (CallInfoState[])valuesArray.Clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(15)]
		public static CallInfoState valueOf(string name)
		{
			// Lookup uses the exact, case-sensitive constant name. For example, "ON_HOLD"
			// resolves, but "OnHold" makes java.lang.Enum.valueOf throw IllegalArgumentException.
			return (CallInfoState)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<CallInfoState>.Value, name);
		}

		[LineNumberTable(new byte[] { 159, 159, 240, 70, 176, 240, 53 })]
		static CallInfoState()
		{
			ringingInstance = new CallInfoState("RINGING", 0);
			activeInstance = new CallInfoState("ACTIVE", 1);
			onHoldInstance = new CallInfoState("ON_HOLD", 2);
			// Built only after all three instances exist; building it earlier would store null
			// entries.
			valuesArray = new CallInfoState[3] { ringingInstance, activeInstance, onHoldInstance };
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CallInfoState RINGING
		{
			[HideFromJava]
			get
			{
				return ringingInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CallInfoState ACTIVE
		{
			[HideFromJava]
			get
			{
				return activeInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CallInfoState ON_HOLD
		{
			[HideFromJava]
			get
			{
				return onHoldInstance;
			}
		}

		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			RINGING,
			ACTIVE,
			ON_HOLD
		}
	}
}
