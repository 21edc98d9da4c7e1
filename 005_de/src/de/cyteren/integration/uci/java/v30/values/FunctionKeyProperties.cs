/*
 * Defines a closed, Java-style enumeration of fifteen property keys, each pairing a name and an
 * ordinal with the java.lang.Class of the value that key stands for. The static constructor builds
 * every instance once, in ordinal order, and then collects them into the private enumValues array.
 * The public static properties hand out those same instances, values() returns a copy of the
 * array, and valueOf resolves a name through java.lang.Enum. getType reports String for every key
 * except userState (Map) and position (Integer), and the nested __Enum lists the same names in the
 * same order, so its numeric values equal the ordinals.
 */
#pragma warning disable 1591

namespace de.cyteren.integration.uci.java.v30.values
{
	/// <summary>
	/// Sealed, with only a private constructor, so the fifteen instances made in the static
	/// constructor are the only ones this code creates. The IKVM Signature and Modifiers attributes
	/// describe the class to Java code as a public final enum over itself, and Serializable marks
	/// it for .NET serialization.
	/// </summary>
	[global::System.Serializable]
	[global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/FunctionKeyProperties;>;")]
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	public sealed class FunctionKeyProperties : global::java.lang.Enum
	{
		/// <summary>
		/// Backing field for the id constant, which has ordinal 0 and value type String. Like the
		/// fourteen fields after it, it is readonly, so only the static constructor can assign it,
		/// and outside code reads it through the public id property.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties idValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties nameValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties stateValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties typeValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties chatIdValue;
		/// <summary>
		/// userState is the one key here whose getType yields java.util.Map rather than String.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties userStateValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties imageHashValue;
		/// <summary>
		/// getType for position yields java.lang.Integer, the only numeric type among these keys.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties positionValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties emailValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties phoneNumberValue;
		/// <summary>
		/// phoneNumber2 is a separate constant with its own ordinal 10, not an alias of
		/// phoneNumber. Because valueOf matches the full name, "phoneNumber" never resolves to it.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties phoneNumber2Value;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties mobilePhoneNumberValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties homePhoneNumberValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties internalPhoneNumberValue;
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static readonly global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties faxValue;
		/// <summary>
		/// Class of the value this key carries, set once in the constructor and returned unchanged
		/// by getType. The Signature attribute records it to Java as Class&lt;?&gt;, so no
		/// compile-time link ties a key to its value type.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/lang/Class<*>;")]
		private global::java.lang.Class _type;
		/// <summary>
		/// Every constant in ordinal order, filled at the end of the static constructor and kept
		/// private. Index i holds the constant whose ordinal is i; for example, index 7 is
		/// position.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties[] enumValues;
		
		/// <summary>
		/// Private, so no instances exist beyond those created in the static constructor. Through
		/// the java.lang.Enum base constructor, a becomes the constant's name and b its ordinal,
		/// and c is kept as the Class that getType reports.
		/// </summary>
		[global::IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 46, 106, 103 })]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private FunctionKeyProperties(string a, int b, global::java.lang.Class c)
			 : base(a, b)
		{
			this._type = c;
			// GC.KeepAlive(this) keeps the new instance reachable until the constructor has
			// finished and has no other effect.
			global::System.GC.KeepAlive(this);
		}
		
		/// <summary>
		/// Returns the constants in ordinal order as a fresh array of fifteen elements.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(19)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties[] values()
		{
			// Clone gives each caller its own shallow copy, so writing into the returned array
			// cannot reorder or null out enumValues. The elements are still the shared singleton
			// instances.
			return (global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties[])enumValues.Clone();
		}
		
		/// <summary>
		/// Looks a constant up by its exact, case-sensitive name: "email" gives the instance with
		/// ordinal 8, while "Email" matches nothing. As with Java's Enum.valueOf, an unknown name
		/// raises IllegalArgumentException and a null name raises NullPointerException.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(19)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties valueOf(string name)
		{
			// java.lang.Enum.valueOf returns the base Enum type, so the result is cast through
			// object to this class. The class literal selects which enum's constants are searched.
			return (global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties)(object)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties>.Value, name);
		}
		
		/// <summary>
		/// Returns the Class stored for this constant; for example, position.getType() is the
		/// Integer class and userState.getType() is the Map class.
		/// </summary>
		[global::IKVM.Attributes.Signature("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			return this._type;
		}
		
		/// <summary>
		/// Runs once before the first access to any static member, so the properties, values() and
		/// valueOf never see unset fields. Each constant is built with the next ordinal, 0 to 14,
		/// and the array is filled last because it reads those fields.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 163, 181, 245, 70, 245, 70, 245, 69, 245, 71, 245, 70, 181, 245, 69, 245, 69, 246, 69, 246, 69, 246, 69, 246, 69, 246, 69, 246, 159, 183 })]
		static FunctionKeyProperties()
		{
			// Ordinals are assigned by hand here. Each must equal the constant's index in
			// enumValues and its position in __Enum, and no two may repeat.
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.idValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties("id", 0, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.nameValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties("name", 1, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.stateValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties("state", 2, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.typeValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties("type", 3, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.chatIdValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties("chatId", 4, ikvm.@internal.ClassLiteral<string>.Value);
			// userState takes the raw Map class literal, so no key or value types are recorded for
			// it.
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.userStateValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties("userState", 5, ikvm.@internal.ClassLiteral<global::java.util.Map>.Value);
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.imageHashValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties("imageHash", 6, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.positionValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties("position", 7, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.emailValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties("email", 8, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.phoneNumberValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties("phoneNumber", 9, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.phoneNumber2Value = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties("phoneNumber2", 10, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.mobilePhoneNumberValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties("mobilePhoneNumber", 11, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.homePhoneNumberValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties("homePhoneNumber", 12, ikvm.@internal.ClassLiteral<string>.Value);
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.internalPhoneNumberValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties("internalPhoneNumber", 13, ikvm.@internal.ClassLiteral<string>.Value);
			// fax gets ordinal 14, the last one. A new constant would take 15 and need its own
			// field, property, array entry and __Enum member.
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.faxValue = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties("fax", 14, ikvm.@internal.ClassLiteral<string>.Value);
			// This order is what values() reports and must follow the ordinals; listing the fields
			// out of order would make values()[i].ordinal() differ from i.
			global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.enumValues = new global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties[] { global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.idValue, global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.nameValue, global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.stateValue, global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.typeValue, global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.chatIdValue, global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.userStateValue, global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.imageHashValue, global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.positionValue, global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.emailValue, global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.phoneNumberValue, global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.phoneNumber2Value, global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.mobilePhoneNumberValue, global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.homePhoneNumberValue, global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.internalPhoneNumberValue, global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties.faxValue };
		}
		
		/// <summary>
		/// Public face of idValue. The fourteen properties below follow the same pattern, each
		/// returning its backing field unchanged, so repeated reads give the same instance and ==
		/// compares constants.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties id
		{
			// HideFromJava keeps this getter out of the Java view of the class, where the
			// Modifiers attribute presents id as a public static final enum constant.
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return idValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties name
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return nameValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties state
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return stateValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties type
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return typeValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties chatId
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return chatIdValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties userState
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return userStateValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties imageHash
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return imageHashValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties position
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return positionValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties email
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return emailValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties phoneNumber
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return phoneNumberValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties phoneNumber2
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return phoneNumber2Value;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties mobilePhoneNumber
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return mobilePhoneNumberValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties homePhoneNumber
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return homePhoneNumberValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties internalPhoneNumber
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return internalPhoneNumberValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.FunctionKeyProperties fax
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return faxValue;
			}
		}
		
		/// <summary>
		/// A plain C# enum naming the same fifteen constants in the same order. With default
		/// numbering its values run 0 to 14 and match the ordinals, so an ordinal cast to __Enum
		/// names the same constant; for example, 5 is __Enum.userState.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			id,
			name,
			state,
			type,
			chatId,
			userState,
			imageHash,
			position,
			email,
			phoneNumber,
			phoneNumber2,
			mobilePhoneNumber,
			homePhoneNumber,
			internalPhoneNumber,
			/// <summary>
			/// fax is 14 here and ordinal 14 in the static constructor. Inserting a member anywhere
			/// above shifts every later value, so both lists must change together.
			/// </summary>
			fax
		}
	}
}

#pragma warning restore 1591
