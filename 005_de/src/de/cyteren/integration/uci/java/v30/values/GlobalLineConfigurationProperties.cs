/*
 * Defines eight line-configuration keys as a Java-style enum, each recording the java.lang.Class
 * of its value. The first five, countryCode through country, carry String, and the last three, the
 * two number-block keys and serviceNumbers, carry java.util.List. The static constructor creates
 * the instances with ordinals 0 to 7 and then fills enumValues, which backs values() as a copy;
 * valueOf finds a constant by name through java.lang.Enum. The public static properties return the
 * same instances, and __Enum repeats the names in ordinal order.
 */
#pragma warning disable 1591

namespace de.cyteren.integration.uci.java.v30.values
{
	/// <summary>
	/// Sealed with a private constructor, so the eight instances built in the static constructor
	/// are the only ones this code makes. The IKVM attributes present the class to Java as a public
	/// final enum over itself.
	/// </summary>
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/GlobalLineConfigurationProperties;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class GlobalLineConfigurationProperties : global::java.lang.Enum
	{
		/// <summary>
		/// Backing field for countryCode, ordinal 0, value type String. All eight of these fields
		/// are readonly, so only the static constructor assigns them.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties countryCodeValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties areaCodeValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties depositValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties externalPrefixValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties countryValue;
		/// <summary>
		/// From here on the keys carry java.util.List instead of String; localInternalNumberBlocks
		/// has ordinal 5.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties localInternalNumberBlocksValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties federationInternalNumberBlocksValue;
		/// <summary>
		/// serviceNumbers, ordinal 7, is the last constant and also carries a List.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties serviceNumbersValue;
		/// <summary>
		/// Named type, not _type as in the sibling key enums, but it plays the same role: set once
		/// in the constructor and returned by getType.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/lang/Class<*>;")]
		private global::java.lang.Class type;
		/// <summary>
		/// Private array of the eight constants in ordinal order, so index 5 holds
		/// localInternalNumberBlocks.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties[] enumValues;
		
		/// <summary>
		/// a and b pass to java.lang.Enum as name and ordinal, and c becomes the stored value type.
		/// Being private, the constructor is used only by the static constructor below.
		/// </summary>
		[global::IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 165, 106, 103 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private GlobalLineConfigurationProperties(string a, int b, global::java.lang.Class c)
			 : base(a, b)
		{
			this.type = c;
			// GC.KeepAlive(this) only keeps the new instance reachable until this point in the
			// constructor.
			global::System.GC.KeepAlive(this);
		}
		
		[global::IKVM.Attributes.LineNumberTable(11)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties[] values()
		{
			// Clone hands out a separate eight-element array, so a caller overwriting an entry
			// does not change what later values() calls return.
			return (global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties[])enumValues.Clone();
		}
		
		[global::IKVM.Attributes.LineNumberTable(11)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties valueOf(string name)
		{
			// Matches the exact constant name: "areaCode" gives ordinal 1, while "AreaCode" or an
			// unknown name fails in java.lang.Enum.valueOf instead of yielding null. The result is
			// cast through object because the base call returns java.lang.Enum.
			return (global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties)(object)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties>.Value, name);
		}
		
		[global::IKVM.Attributes.Signature("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			// Returns the Class set at construction; for example, country.getType() is the String
			// class and serviceNumbers.getType() is the List class.
			return this.type;
		}
		
		/// <summary>
		/// Runs once, before any static member is read, and assigns ordinals 0 through 7 in
		/// declaration order. enumValues is built last since it reads the fields assigned just
		/// before it.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 154, 117, 117, 117, 117, 117, 117, 117, 245, 56 })]
		static GlobalLineConfigurationProperties()
		{
			// Each ordinal here must match the constant's index in enumValues and its place in
			// __Enum; a gap or duplicate would break that correspondence.
			global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.countryCodeValue = new global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties("countryCode", 0, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.areaCodeValue = new global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties("areaCode", 1, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.depositValue = new global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties("deposit", 2, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.externalPrefixValue = new global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties("externalPrefix", 3, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.countryValue = new global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties("country", 4, ikvm.@internal.ClassLiteral<string>.Value);
			// The raw List class literal records only that the value is a list, not its element
			// type; the same holds for the next two keys.
			global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.localInternalNumberBlocksValue = new global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties("localInternalNumberBlocks", 5, ikvm.@internal.ClassLiteral<global::java.util.List>.Value);
			global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.federationInternalNumberBlocksValue = new global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties("federationInternalNumberBlocks", 6, ikvm.@internal.ClassLiteral<global::java.util.List>.Value);
			global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.serviceNumbersValue = new global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties("serviceNumbers", 7, ikvm.@internal.ClassLiteral<global::java.util.List>.Value);
			// The array lists the fields in ordinal order; reordering it would make
			// values()[i].ordinal() differ from i.
			global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.enumValues = new global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties[] { global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.countryCodeValue, global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.areaCodeValue, global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.depositValue, global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.externalPrefixValue, global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.countryValue, global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.localInternalNumberBlocksValue, global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.federationInternalNumberBlocksValue, global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties.serviceNumbersValue };
		}
		
		/// <summary>
		/// Returns countryCodeValue unchanged; the seven properties after it do the same for their
		/// fields, so each read yields the single shared instance.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties countryCode
		{
			// HideFromJava removes this getter from the Java view, where the Modifiers attribute
			// presents countryCode as a public static final enum constant.
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return countryCodeValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties areaCode
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return areaCodeValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties deposit
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return depositValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties externalPrefix
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return externalPrefixValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties country
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return countryValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties localInternalNumberBlocks
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return localInternalNumberBlocksValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties federationInternalNumberBlocks
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return federationInternalNumberBlocksValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.GlobalLineConfigurationProperties serviceNumbers
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return serviceNumbersValue;
			}
		}
		
		/// <summary>
		/// A plain C# enum with the same eight names in the same order; its default values 0 to 7
		/// equal the ordinals, so casting an ordinal such as 3 gives __Enum.externalPrefix.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			countryCode,
			areaCode,
			deposit,
			externalPrefix,
			country,
			localInternalNumberBlocks,
			federationInternalNumberBlocks,
			/// <summary>
			/// serviceNumbers is 7 here, as its ordinal is in the static constructor; adding a
			/// constant means extending both lists, the field set, the properties and enumValues
			/// together.
			/// </summary>
			serviceNumbers
		}
	}
}

#pragma warning restore 1591
