/*
 * Defines a Java-style enumeration of eleven constants. The static constructor builds each one
 * once with a name, an ordinal from 0 to 10 and a java.lang.Class that getType() later returns.
 * The constants live in internal static fields behind read-only static properties, and are then
 * gathered in ordinal order into an array kept by the nested holder class. values() hands out a
 * copy of that array, and valueOf() finds a constant by its exact name through java.lang.Enum. All
 * of these depend on the static constructor having run, which C# ensures before any static member
 * of a type with an explicit static constructor is touched.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;



using RemappedClassAttribute = IKVM.Attributes.RemappedClassAttribute;
using RemappedInterfaceMethodAttribute = IKVM.Attributes.RemappedInterfaceMethodAttribute;
using SignatureAttribute = global::IKVM.Attributes.SignatureAttribute;

namespace de.cyteren.integration.uci.java.v30.values
{
	[Serializable]
	[SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/CallListProperties;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class CallListProperties : global::java.lang.Enum
	{
		/// <summary>
		/// Plain C# counterpart of the constants: members are numbered from 0 upward, so each value
		/// equals the ordinal of the constant with the same name. For example, countLimit is 8 in
		/// both, so the two lists must stay in the same order.
		/// </summary>
		[Serializable, HideFromJava]
		public enum __Enum
		{
			startBefore,
			startAfter,
			directionRestriction,
			resultRestriction,
			groupRestriction,
			orderProperty,
			orderDirection,
			countOffset,
			countLimit,
			totalCount,
			entries,
		}
		
		/// <summary>
		/// This and each property below only return the field assigned in the static constructor
		/// and have no setter; the getter is hidden from Java code by HideFromJava.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallListProperties startBefore
		{
			[HideFromJava]
			get
			{
				return startBefore_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallListProperties startAfter
		{
			[HideFromJava]
			get
			{
				return startAfter_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallListProperties directionRestriction
		{
			[HideFromJava]
			get
			{
				return directionRestriction_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallListProperties resultRestriction
		{
			[HideFromJava]
			get
			{
				return resultRestriction_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallListProperties groupRestriction
		{
			[HideFromJava]
			get
			{
				return groupRestriction_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallListProperties orderProperty
		{
			[HideFromJava]
			get
			{
				return orderProperty_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallListProperties orderDirection
		{
			[HideFromJava]
			get
			{
				return orderDirection_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallListProperties countOffset
		{
			[HideFromJava]
			get
			{
				return countOffset_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallListProperties countLimit
		{
			[HideFromJava]
			get
			{
				return countLimit_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallListProperties totalCount
		{
			[HideFromJava]
			get
			{
				return totalCount_Renamed_Field;
			}
			
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CallListProperties entries
		{
			[HideFromJava]
			get
			{
				return entries_Renamed_Field;
			}
			
		}
		
		#region Constant fields
		
		/// <summary>
		/// These fields are not readonly in C#, so the Final modifier covers only the Java view;
		/// within this class they are assigned only in the static constructor.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallListProperties startBefore_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallListProperties startAfter_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallListProperties directionRestriction_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallListProperties resultRestriction_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallListProperties groupRestriction_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallListProperties orderProperty_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallListProperties orderDirection_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallListProperties countOffset_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallListProperties countLimit_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallListProperties totalCount_Renamed_Field;
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CallListProperties entries_Renamed_Field;
		#endregion
		
		/// <summary>
		/// Java class attached to one constant and returned unchanged by getType(); for example,
		/// startBefore holds java.util.Date and countOffset holds java.lang.Integer.
		/// </summary>
		[SignatureAttribute("Ljava/lang/Class<*>;")]
		private global::java.lang.Class type;
		
		/// <summary>
		/// Clones the shared array so that a caller writing into the result cannot change what
		/// later calls see; each call allocates a new 11-element array holding the same constant
		/// objects.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CallListProperties[] values()
		{
			return (CallListProperties[]) ((CallListProperties[]) CallListProperties_Fields.Instance.ValuesField.Clone());
		}
		
		/// <summary>
		/// Delegates to java.lang.Enum.valueOf with this class's Class object, so the name must
		/// match a constructor name exactly, including case. "countLimit" gives the ordinal-8
		/// constant, while "CountLimit" or an unknown name makes Java throw
		/// IllegalArgumentException, and a null name throws NullPointerException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CallListProperties valueOf(string name_Renamed)
		{
			return (CallListProperties) global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<CallListProperties>.Value, name_Renamed);
		}
		
		
		/// <summary>
		/// Private, so the constants made in the static constructor are the only instances; the
		/// base constructor stores the name and ordinal that java.lang.Enum uses for name(),
		/// ordinal() and compareTo().
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SignatureAttribute("(Ljava/lang/Class<*>;)V")]
		private CallListProperties(string _enum, int index, global::java.lang.Class type) : 
				base(_enum, index)
		{
			this.type = type;
			GC.KeepAlive(this);
		}
		
		[SignatureAttribute("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			return type;
		}
		/// <summary>
		/// Builds the constants in ordinal order and only then collects them into the values array;
		/// placing the array assignment before them would fill it with nulls. Inserting a constant
		/// anywhere but the end shifts the ordinals of all later ones, which also changes the
		/// __Enum numbering and any ordering based on ordinal().
		/// </summary>
		static CallListProperties()
		{
			startBefore_Renamed_Field = new CallListProperties("startBefore", 0, global::ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
			startAfter_Renamed_Field = new CallListProperties("startAfter", 1, global::ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
			directionRestriction_Renamed_Field = new CallListProperties("directionRestriction", 2, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			resultRestriction_Renamed_Field = new CallListProperties("resultRestriction", 3, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			groupRestriction_Renamed_Field = new CallListProperties("groupRestriction", 4, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			orderProperty_Renamed_Field = new CallListProperties("orderProperty", 5, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			orderDirection_Renamed_Field = new CallListProperties("orderDirection", 6, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// countOffset, countLimit and totalCount, ordinals 7 to 9, carry java.lang.Integer,
			// the boxed Java class rather than System.Int32, so checks against getType() must use
			// the Java class.
			countOffset_Renamed_Field = new CallListProperties("countOffset", 7, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			countLimit_Renamed_Field = new CallListProperties("countLimit", 8, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			totalCount_Renamed_Field = new CallListProperties("totalCount", 9, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			// entries carries the raw java.util.List class, so getType() says nothing about the
			// element type.
			entries_Renamed_Field = new CallListProperties("entries", 10, global::ikvm.@internal.ClassLiteral<global::java.util.List>.Value);
			CallListProperties_Fields.Instance.ValuesField = new CallListProperties[]{startBefore_Renamed_Field, startAfter_Renamed_Field, directionRestriction_Renamed_Field, resultRestriction_Renamed_Field, groupRestriction_Renamed_Field, orderProperty_Renamed_Field, orderDirection_Renamed_Field, countOffset_Renamed_Field, countLimit_Renamed_Field, totalCount_Renamed_Field, entries_Renamed_Field};
		}
		
		/// <summary>
		/// Holds the values array on a single instance created when this nested class is first
		/// used; the outer static constructor writes ValuesField and values() reads and clones it.
		/// </summary>
		class CallListProperties_Fields
		{
			private CallListProperties_Fields()
			{
			}
			
			public CallListProperties[] ValuesField;
			public static CallListProperties_Fields Instance = new CallListProperties_Fields();
		}
	}
}
