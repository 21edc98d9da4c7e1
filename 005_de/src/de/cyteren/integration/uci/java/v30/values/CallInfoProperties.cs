/*
 * Names the four properties of call information as a Java-style enum, and each constant records
 * the Java Class its value has. The static constructor creates state, duration, number and
 * description with ordinals 0 to 3, then stores them in that order in the array that values()
 * copies. getType() lets a caller tell the Integer duration apart from the three String
 * properties. valueOf resolves a constant from its exact name.
 */
using System;
using System.Runtime.CompilerServices;
using global::java.lang;
using global::ikvm.@internal;
using global::IKVM.Attributes;
namespace de.cyteren.integration.uci.java.v30.values
{
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/CallInfoProperties;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[Serializable]
	public sealed class CallInfoProperties : global::java.lang.Enum
	{
		/// <summary>
		/// Order matters: the constants are created before valuesArray is filled, and each one's
		/// position in the array equals its ordinal. For example, duration is built with ordinal 1
		/// and ClassLiteral&lt;Integer&gt;, and sits at index 1.
		/// </summary>
		static CallInfoProperties()
		{
			int num = 0;
			CallInfoProperties.stateConstant = new CallInfoProperties("state", num, ClassLiteral<string>.Value);
			int num2 = 1;
			CallInfoProperties.durationConstant = new CallInfoProperties("duration", num2, ClassLiteral<global::java.lang.Integer>.Value);
			int num3 = 2;
			CallInfoProperties.numberConstant = new CallInfoProperties("number", num3, ClassLiteral<string>.Value);
			int num4 = 3;
			CallInfoProperties.descriptionConstant = new CallInfoProperties("description", num4, ClassLiteral<string>.Value);
			CallInfoProperties.valuesArray = new CallInfoProperties[]
			{
				CallInfoProperties.stateConstant,
				CallInfoProperties.durationConstant,
				CallInfoProperties.numberConstant,
				CallInfoProperties.descriptionConstant
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/Class<*>;)V")]
		private CallInfoProperties(string name, int ordinal, Class type) : base(name, ordinal)
		{
			// Stored once at construction and never reassigned, so getType() returns the same
			// Class for a constant every time it is called.
			this.type = type;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CallInfoProperties[] values()
		{
			// Cloning keeps the shared array private. Changing the returned four-element array has
			// no effect on valuesArray or on later values() calls.
			return (CallInfoProperties[])CallInfoProperties.valuesArray.Clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CallInfoProperties valueOf(string name)
		{
			// Looks the constant up by the name passed to its constructor, so valueOf("number")
			// yields numberConstant. A name with different case, or one not listed here, makes
			// java.lang.Enum.valueOf throw IllegalArgumentException.
			return (CallInfoProperties)global::java.lang.Enum.valueOf(ClassLiteral<CallInfoProperties>.Value, name);
		}

		[Signature("()Ljava/lang/Class<*>;")]
		public Class getType()
		{
			return this.type;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CallInfoProperties state
		{
			[HideFromJava]
			get
			{
				// Returns the single instance built in the static constructor. Because every
				// access yields that same object, constants can be compared by reference.
				return CallInfoProperties.stateConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CallInfoProperties duration
		{
			[HideFromJava]
			get
			{
				return CallInfoProperties.durationConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CallInfoProperties number
		{
			[HideFromJava]
			get
			{
				return CallInfoProperties.numberConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CallInfoProperties description
		{
			[HideFromJava]
			get
			{
				return CallInfoProperties.descriptionConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly CallInfoProperties stateConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly CallInfoProperties durationConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly CallInfoProperties numberConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly CallInfoProperties descriptionConstant;

		[Signature("Ljava/lang/Class<*>;")]
		private Class type;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static CallInfoProperties[] valuesArray;

		/// <summary>
		/// Members follow the constants' order, so description is 3 here and also has ordinal 3.
		/// Adding a constant means keeping both lists in step.
		/// </summary>
		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			state,
			duration,
			number,
			description
		}
	}
}
