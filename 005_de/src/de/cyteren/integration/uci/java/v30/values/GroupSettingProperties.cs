/*
 * Defines five group-setting keys as a Java-style enum, each tied to the Class of its value: id,
 * name and logonId carry String, loggedOn carries java.lang.Boolean, and phoneNumbers carries
 * java.util.List. The static constructor creates the instances with ordinals 0 to 4 and then fills
 * enumValues. values() returns a copy of that array, valueOf resolves names through
 * java.lang.Enum, and the static properties return the shared instances. __Enum repeats the names
 * in ordinal order.
 */
#pragma warning disable 1591

namespace de.cyteren.integration.uci.java.v30.values
{
	/// <summary>
	/// Sealed with only a private constructor, so the five instances from the static constructor
	/// are the only ones this code creates; the IKVM attributes describe it to Java as a public
	/// final enum.
	/// </summary>
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/GroupSettingProperties;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class GroupSettingProperties : global::java.lang.Enum
	{
		/// <summary>
		/// Backing field for id, ordinal 0, value type String. It is readonly, like the four after
		/// it, and is set only in the static constructor.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties idValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties nameValue;
		/// <summary>
		/// loggedOn, ordinal 2, is the only key here whose getType yields java.lang.Boolean.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties loggedOnValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties logonIdValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties phoneNumbersValue;
		/// <summary>
		/// Value type for the constant, set once by the constructor and read back by getType; it is
		/// recorded to Java as Class&lt;?&gt;.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/lang/Class<*>;")]
		private global::java.lang.Class type;
		/// <summary>
		/// The five constants in ordinal order: id, name, loggedOn, logonId, phoneNumbers.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties[] enumValues;
		
		/// <summary>
		/// Through the java.lang.Enum base, a becomes the name and b the ordinal, and c is stored
		/// as the value type. The constructor is private, so only the static constructor calls it.
		/// </summary>
		[global::IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 183, 106, 103 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private GroupSettingProperties(string a, int b, global::java.lang.Class c)
			 : base(a, b)
		{
			this.type = c;
			global::System.GC.KeepAlive(this);
		}
		
		[global::IKVM.Attributes.LineNumberTable(20)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties[] values()
		{
			// Returns a five-element copy, so changes to the returned array leave enumValues
			// untouched.
			return (global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties[])enumValues.Clone();
		}
		
		[global::IKVM.Attributes.LineNumberTable(20)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties valueOf(string name)
		{
			// Exact, case-sensitive lookup: "logonId" gives ordinal 3, while a name that is not
			// one of the five fails inside java.lang.Enum.valueOf rather than returning null.
			return (global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties)(object)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties>.Value, name);
		}
		
		[global::IKVM.Attributes.Signature("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			// Returns the stored Class; for example, loggedOn.getType() is the Boolean class and
			// phoneNumbers.getType() is the List class.
			return this.type;
		}
		
		/// <summary>
		/// Runs before the first use of any static member and assigns ordinals 0 to 4 in order. The
		/// array comes last because it reads the fields just assigned.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 164, 181, 181, 181, 245, 70, 245, 47 })]
		static GroupSettingProperties()
		{
			global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties.idValue = new global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties("id", 0, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties.nameValue = new global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties("name", 1, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties.loggedOnValue = new global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties("loggedOn", 2, ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
			global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties.logonIdValue = new global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties("logonId", 3, ikvm.@internal.ClassLiteral<string>.Value);
			// phoneNumbers records the raw List class, so no element type is kept for its value.
			global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties.phoneNumbersValue = new global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties("phoneNumbers", 4, ikvm.@internal.ClassLiteral<global::java.util.List>.Value);
			global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties.enumValues = new global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties[] { global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties.idValue, global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties.nameValue, global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties.loggedOnValue, global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties.logonIdValue, global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties.phoneNumbersValue };
		}
		
		/// <summary>
		/// Returns idValue unchanged; the other four properties do likewise, so every read gives
		/// the single shared instance and == compares constants.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties id
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return idValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties name
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return nameValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties loggedOn
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return loggedOnValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties logonId
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return logonIdValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.GroupSettingProperties phoneNumbers
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return phoneNumbersValue;
			}
		}
		
		/// <summary>
		/// A C# enum with the same five names in the same order, so its default values 0 to 4 equal
		/// the ordinals and ordinal 2 casts to __Enum.loggedOn. Any reorder must be made here and
		/// in the static constructor together.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			id,
			name,
			loggedOn,
			logonId,
			phoneNumbers
		}
	}
}

#pragma warning restore 1591
