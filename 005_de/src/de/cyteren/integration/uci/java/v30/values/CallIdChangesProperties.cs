/*
 * Defines a two-constant Java-style enum, oldId and newId, where each constant also carries the
 * Java Class of its value (String for both). The static constructor builds the constants in
 * ordinal order and then the array that values() copies. valueOf finds a constant by its exact
 * name through java.lang.Enum.
 */
using System;
using System.Runtime.CompilerServices;
using global::java.lang;
using global::ikvm.@internal;
using global::IKVM.Attributes;
namespace de.cyteren.integration.uci.java.v30.values
{
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/CallIdChangesProperties;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	[Serializable]
	public sealed class CallIdChangesProperties : global::java.lang.Enum
	{
		/// <summary>
		/// Runs once before the type is first used. Both constants are assigned before valuesArray,
		/// so the array never holds a null entry. Each array index equals the ordinal passed in: 0
		/// for oldId, 1 for newId.
		/// </summary>
		static CallIdChangesProperties()
		{
			int num = 0;
			CallIdChangesProperties.oldIdConstant = new CallIdChangesProperties("oldId", num, ClassLiteral<string>.Value);
			int num2 = 1;
			CallIdChangesProperties.newIdConstant = new CallIdChangesProperties("newId", num2, ClassLiteral<string>.Value);
			CallIdChangesProperties.valuesArray = new CallIdChangesProperties[]
			{
				CallIdChangesProperties.oldIdConstant,
				CallIdChangesProperties.newIdConstant
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/Class<*>;)V")]
		private CallIdChangesProperties(string name, int ordinal, Class type) : base(name, ordinal)
		{
			this.type = type;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CallIdChangesProperties[] values()
		{
			// Returns a clone, so a caller writing into the result cannot change what later calls
			// see. Each call allocates a new two-element array.
			return (CallIdChangesProperties[])CallIdChangesProperties.valuesArray.Clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CallIdChangesProperties valueOf(string name)
		{
			// The name must match the string given to the constructor, so valueOf("newId") returns
			// newIdConstant. An unknown name makes java.lang.Enum.valueOf throw
			// IllegalArgumentException.
			return (CallIdChangesProperties)global::java.lang.Enum.valueOf(ClassLiteral<CallIdChangesProperties>.Value, name);
		}

		[Signature("()Ljava/lang/Class<*>;")]
		public Class getType()
		{
			return this.type;
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CallIdChangesProperties oldId
		{
			[HideFromJava]
			get
			{
				return CallIdChangesProperties.oldIdConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static CallIdChangesProperties newId
		{
			[HideFromJava]
			get
			{
				return CallIdChangesProperties.newIdConstant;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly CallIdChangesProperties oldIdConstant;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static readonly CallIdChangesProperties newIdConstant;

		[Signature("Ljava/lang/Class<*>;")]
		private Class type;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static CallIdChangesProperties[] valuesArray;

		/// <summary>
		/// Members are declared in the same order as the constants, so oldId is 0 and newId is 1,
		/// which equals their ordinals.
		/// </summary>
		[HideFromJava]
		[Serializable]
		public enum __Enum
		{
			oldId,
			newId
		}
	}
}
