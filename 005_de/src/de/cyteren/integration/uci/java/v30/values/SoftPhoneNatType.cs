/*
 * Defines three NAT setting choices for a soft phone as a Java-style enum, where each constant
 * holds a fixed string that getValue returns. DEFAULT, YES and NO have ordinals 0 to 2, and their
 * strings are set in the static constructor. values() copies the array of all three. valueOf
 * resolves the constant name, not the held string.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using java.lang;

namespace de.cyteren.integration.uci.java.v30.values
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/SoftPhoneNatType;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class SoftPhoneNatType : global::java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SoftPhoneNatType defaultInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SoftPhoneNatType yesInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static SoftPhoneNatType noInstance;

		/// <summary>
		/// Set once per constant in the constructor. It is separate from name(), which holds
		/// DEFAULT, YES or NO.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private string value;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static SoftPhoneNatType[] valuesArray;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void StaticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;)V")]
		[LineNumberTable(new byte[] { 159, 160, 106, 103 })]
		private SoftPhoneNatType(string name, int ordinal, string value) : base(name, ordinal)
		{
			this.value = value;
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(9)]
		public static SoftPhoneNatType[] values()
		{
			return (SoftPhoneNatType[])valuesArray.Clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(9)]
		public static SoftPhoneNatType valueOf(string name)
		{
			// Matches constant names only. valueOf("NO").getValue() returns "no", but
			// valueOf("no") throws, because the held strings take no part in the lookup.
			return (SoftPhoneNatType)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<SoftPhoneNatType>.Value, name);
		}

		public string getValue()
		{
			// Returns the string exactly as the static constructor passed it.
			return value;
		}

		[LineNumberTable(new byte[] { 159, 152, 149, 149, 245, 59 })]
		static SoftPhoneNatType()
		{
			defaultInstance = new SoftPhoneNatType("DEFAULT", 0, "");
			// Stored as one string, comma included; nothing in this class splits it.
			yesInstance = new SoftPhoneNatType("YES", 1, "force_rport,comedia");
			noInstance = new SoftPhoneNatType("NO", 2, "no");
			// Filled after all three constants exist, so values() never returns null entries.
			valuesArray = new SoftPhoneNatType[3] { defaultInstance, yesInstance, noInstance };
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SoftPhoneNatType DEFAULT
		{
			[HideFromJava]
			get
			{
				return defaultInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SoftPhoneNatType YES
		{
			[HideFromJava]
			get
			{
				return yesInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static SoftPhoneNatType NO
		{
			[HideFromJava]
			get
			{
				return noInstance;
			}
		}

		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			DEFAULT,
			YES,
			NO
		}
	}
}
