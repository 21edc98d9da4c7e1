/*
 * Defines the two sort directions, ASCENDING with ordinal 0 and DESCENDING with ordinal 1, as a
 * Java-style enum. Its static constructor must complete before the list property enums build their
 * constants, because each of those passes one of these instances. The runtime runs it when one of
 * its static fields is first read. values() copies the two-element array, and valueOf maps a name
 * to the same instances.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using java.lang;

namespace de.cyteren.integration.uci.java.v30.values
{
	[Serializable]
	[Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/OrderDirection;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class OrderDirection : global::java.lang.Enum
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static OrderDirection ascendingInstance;

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		internal static OrderDirection descendingInstance;

		// The names the values classes read the constants under.
		internal static OrderDirection asc => ascendingInstance;
		/// <summary>
		/// asc and cwq both return ascendingInstance, and desc and cwr both return
		/// descendingInstance. Any of these names therefore yields the same reference as ASCENDING
		/// or DESCENDING and compares equal with ==.
		/// </summary>
		internal static OrderDirection cwq => ascendingInstance;

		internal static OrderDirection desc => descendingInstance;
		internal static OrderDirection cwr => descendingInstance;

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
		private static OrderDirection[] valuesArray;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void StaticInit()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()V")]
		[LineNumberTable(14)]
		private OrderDirection(string name, int ordinal) : base(name, ordinal)
		{
			GC.KeepAlive(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(14)]
		public static OrderDirection[] values()
		{
			// Returns a new two-element copy each call, so callers cannot alter the stored order.
			return (OrderDirection[])valuesArray.Clone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(14)]
		public static OrderDirection valueOf(string name)
		{
			// Only the exact names "ASCENDING" and "DESCENDING" resolve; lowercase forms such as
			// "ascending" make java.lang.Enum.valueOf throw.
			return (OrderDirection)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<OrderDirection>.Value, name);
		}

		[LineNumberTable(new byte[] { 159, 158, 176, 240, 59 })]
		static OrderDirection()
		{
			ascendingInstance = new OrderDirection("ASCENDING", 0);
			descendingInstance = new OrderDirection("DESCENDING", 1);
			// Built after both instances exist, and in ordinal order.
			valuesArray = new OrderDirection[2] { ascendingInstance, descendingInstance };
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static OrderDirection ASCENDING
		{
			[HideFromJava]
			get
			{
				return ascendingInstance;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
		public static OrderDirection DESCENDING
		{
			[HideFromJava]
			get
			{
				return descendingInstance;
			}
		}

		[Serializable]
		[HideFromJava]
		public enum __Enum
		{
			ASCENDING,
			DESCENDING
		}
	}
}
