/*
 * Java-style enum with two constants, VOICEMAIL and PHONENUMBER, that carry no data beyond the
 * name and ordinal kept by java.lang.Enum; the static constructor creates both, and values() and
 * valueOf expose them.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.@internal;

namespace de.cyteren.integration.uci.java.v22.values
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/RedirectSettingDestinationType;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class RedirectSettingDestinationType : global::java.lang.Enum
	{
		/// <summary>
		/// Ordinals mirrored for .NET code: VOICEMAIL is 0 and PHONENUMBER is 1, matching the
		/// constructor calls.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum : int
		{
			VOICEMAIL = 0,

			PHONENUMBER = 1
		}

		/// <summary>
		/// The field is named _voicemail but holds the constant whose name is "VOICEMAIL"; valueOf
		/// needs that upper-case name, not the field name.
		/// </summary>
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RedirectSettingDestinationType _voicemail;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static RedirectSettingDestinationType _phoneNumber;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static RedirectSettingDestinationType[] _values;

		/// <summary>
		/// Forces the static constructor to run, since the class has an explicit one; the method
		/// body itself does nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void EnsureStaticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()V")]
		[LineNumberTable(25)]
		private RedirectSettingDestinationType(string name, int ordinal)
			: base(name, ordinal)
		{
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Returns a fresh two-element copy on each call, in the order VOICEMAIL, PHONENUMBER.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(25)]
		public static RedirectSettingDestinationType[] values()
		{
			return (RedirectSettingDestinationType[])_values.Clone();
		}

		/// <summary>
		/// valueOf("PHONENUMBER") returns the second constant, while valueOf("phoneNumber") throws
		/// IllegalArgumentException because matching is exact.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(25)]
		public static RedirectSettingDestinationType valueOf(string name)
		{
			return (RedirectSettingDestinationType)global::java.lang.Enum.valueOf(ClassLiteral<RedirectSettingDestinationType>.Value, name);
		}

		[LineNumberTable(new byte[] { 159, 169, 176, 240, 59 })]
		static RedirectSettingDestinationType()
		{
			_voicemail = new RedirectSettingDestinationType("VOICEMAIL", 0);
			_phoneNumber = new RedirectSettingDestinationType("PHONENUMBER", 1);
			_values = new RedirectSettingDestinationType[]
			{
				_voicemail, _phoneNumber
			};
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingDestinationType VOICEMAIL
		{
			[HideFromJava]
			get
			{
				return _voicemail;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static RedirectSettingDestinationType PHONENUMBER
		{
			[HideFromJava]
			get
			{
				return _phoneNumber;
			}
		}
	}
}
