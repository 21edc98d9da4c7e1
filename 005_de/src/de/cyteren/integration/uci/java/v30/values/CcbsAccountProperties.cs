/*
 * Defines a Java-style enumeration with a single constant, ccbsAccountState, built in the static
 * constructor with ordinal 0 and java.lang.String as the class getType() returns. The constant
 * sits in an internal static field behind a read-only property and is the only entry of the array
 * that values() copies. valueOf() finds it by its exact name through java.lang.Enum.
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
	[SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/CcbsAccountProperties;>;")]
	[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
	public sealed class CcbsAccountProperties : global::java.lang.Enum
	{
		/// <summary>
		/// C# counterpart of the constant; its one member has value 0, matching the ordinal.
		/// </summary>
		[Serializable, HideFromJava]
		public enum __Enum
		{
			ccbsAccountState,
		}
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		public static CcbsAccountProperties ccbsAccountState
		{
			[HideFromJava]
			get
			{
				return ccbsAccountState_Renamed_Field;
			}
			
		}
		
		#region Constant fields
		
		[Modifiers(Modifiers.Final | Modifiers.Public | Modifiers.Static | Modifiers.Enum)]
		internal static CcbsAccountProperties ccbsAccountState_Renamed_Field;
		#endregion
		
		[SignatureAttribute("Ljava/lang/Class<*>;")]
		private global::java.lang.Class type;
		
		/// <summary>
		/// Returns a new one-element array on each call, so changes to it don't reach the shared
		/// array.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CcbsAccountProperties[] values()
		{
			return (CcbsAccountProperties[]) ((CcbsAccountProperties[]) CcbsAccountProperties_Fields.Instance.ValuesField.Clone());
		}
		
		/// <summary>
		/// Only "ccbsAccountState" resolves; any other name makes java.lang.Enum.valueOf throw
		/// IllegalArgumentException, and null throws NullPointerException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static CcbsAccountProperties valueOf(string name_Renamed)
		{
			return (CcbsAccountProperties) global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<CcbsAccountProperties>.Value, name_Renamed);
		}
		
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		[SignatureAttribute("(Ljava/lang/Class<*>;)V")]
		private CcbsAccountProperties(string _enum, int index, global::java.lang.Class type) : 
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
		/// Creates the constant before building the array, so the array's single slot is never
		/// null.
		/// </summary>
		static CcbsAccountProperties()
		{
			ccbsAccountState_Renamed_Field = new CcbsAccountProperties("ccbsAccountState", 0, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			CcbsAccountProperties_Fields.Instance.ValuesField = new CcbsAccountProperties[]{ccbsAccountState_Renamed_Field};
		}
		
		class CcbsAccountProperties_Fields
		{
			private CcbsAccountProperties_Fields()
			{
			}
			
			public CcbsAccountProperties[] ValuesField;
			public static CcbsAccountProperties_Fields Instance = new CcbsAccountProperties_Fields();
		}
	}
}
