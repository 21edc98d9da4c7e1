/*
 * Defines three search-related keys as a Java-style enum, each tied to the Class of its value:
 * searchId to java.util.UUID, resultList to java.util.List and searchTerm to String. The static
 * constructor creates the three instances with ordinals 0 to 2 and then gathers them into
 * enumValues, which values() copies and valueOf searches by name through java.lang.Enum. The
 * public properties return those same instances, and the nested __Enum repeats the names in
 * ordinal order.
 */
#pragma warning disable 1591

namespace de.cyteren.integration.uci.java.v30.values
{
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/FunctionKeySearchProperties;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class FunctionKeySearchProperties : global::java.lang.Enum
	{
		/// <summary>
		/// Readonly backing field, assigned only in the static constructor and exposed through
		/// searchId. Its getType is UUID, the only key in this class typed as neither String nor
		/// List.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties searchIdValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties resultListValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties searchTermValue;
		/// <summary>
		/// Set once per constant by the constructor and read back by getType. It is recorded to
		/// Java as Class&lt;?&gt;.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/lang/Class<*>;")]
		private global::java.lang.Class _type;
		/// <summary>
		/// Holds the three constants in ordinal order: searchId, resultList, searchTerm.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties[] enumValues;
		
		/// <summary>
		/// a and b go to java.lang.Enum as name and ordinal, and c is kept as the value type. Being
		/// private, the constructor is called only from the static constructor.
		/// </summary>
		[global::IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 172, 106, 103 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private FunctionKeySearchProperties(string a, int b, global::java.lang.Class c)
			 : base(a, b)
		{
			this._type = c;
			global::System.GC.KeepAlive(this);
		}
		
		[global::IKVM.Attributes.LineNumberTable(18)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties[] values()
		{
			// Returns a three-element copy, so callers that change the array leave enumValues
			// intact.
			return (global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties[])enumValues.Clone();
		}
		
		[global::IKVM.Attributes.LineNumberTable(18)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties valueOf(string name)
		{
			// Exact-name lookup: "resultList" yields the constant with ordinal 1, while any other
			// spelling fails inside java.lang.Enum.valueOf rather than returning null.
			return (global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties)(object)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties>.Value, name);
		}
		
		[global::IKVM.Attributes.Signature("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			return this._type;
		}
		
		/// <summary>
		/// Runs before the first use of any static member. The array is built last because it reads
		/// the three fields just assigned.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 162, 181, 181, 245, 56 })]
		static FunctionKeySearchProperties()
		{
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties.searchIdValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties("searchId", 0, ikvm.@internal.ClassLiteral<global::java.util.UUID>.Value);
			// resultList records the raw List class, so getType gives no element type for the
			// list.
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties.resultListValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties("resultList", 1, ikvm.@internal.ClassLiteral<global::java.util.List>.Value);
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties.searchTermValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties("searchTerm", 2, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties.enumValues = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties[] { global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties.searchIdValue, global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties.resultListValue, global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties.searchTermValue };
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties searchId
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return searchIdValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties resultList
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return resultListValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeySearchProperties searchTerm
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return searchTermValue;
			}
		}
		
		/// <summary>
		/// Mirrors the constants with default values 0 to 2, equal to their ordinals. A reorder
		/// here or in the static constructor must be matched in the other.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			searchId,
			resultList,
			searchTerm
		}
	}
}

#pragma warning restore 1591
