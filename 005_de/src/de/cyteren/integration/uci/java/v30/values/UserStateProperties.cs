/*
 * Lists six user-state property keys as a Java-style enum class. Each constant pairs a name and an
 * ordinal with a java.lang.Class for the value stored under that key: two keys take
 * java.lang.Boolean and four take java.lang.String. The static constructor creates the constants
 * with ordinals 0 to 5 and then records them in a private array that values() copies out. valueOf
 * looks names up through java.lang.Enum, and .NET code uses the static properties or the nested
 * __Enum, whose numbers match the ordinals.
 */
namespace de.cyteren.integration.uci.java.v30.values
{
	/// <summary>
	/// To Java the class appears as a public final enum over itself; to .NET it is a sealed
	/// subclass of java.lang.Enum.
	/// </summary>
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/UserSta"
		+ "teProperties;>;")]
	[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::System.Serializable]
	public sealed class UserStateProperties : global::java.lang.Enum
	{
		/// <summary>
		/// The body is empty. A call only makes sure the static constructor has run, since the
		/// class is initialised before any static member is first used.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void EnsureInitialized()
		{
		}

		/// <summary>
		/// Holds doNotDisturbSetting, whose value type is java.lang.Boolean, the boxed class rather
		/// than primitive boolean. It is assigned only in the static constructor.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
			doNotDisturbSettingValue;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
			redirectAlwaysActiveValue;

		/// <summary>
		/// chatPresence is typed as java.lang.String, so presence is carried as text, not as a
		/// dedicated state class.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
			chatPresenceValue;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
			chatPresenceMessageValue;

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
			avatarHashValue;

		/// <summary>
		/// telephonyState also carries java.lang.String, unlike the state key of
		/// UciQueueCallProperties, which carries QueueCallState.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
			telephonyStateValue;

		/// <summary>
		/// Value type chosen for this constant at construction and returned by getType. It is not
		/// changed after the constructor.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Class<*>;")]
		private global::java.lang.Class type;

		/// <summary>
		/// All six constants in ordinal order. This array is private and is only copied out by
		/// values().
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
			[] ENUM;

		/// <summary>
		/// The constructor is private, so the static constructor's six instances are the only ones.
		/// The name and ordinal go to java.lang.Enum, and c is kept as the value type.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/lang/Class<*>;)V")]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 189, 106, 103 }
			)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
			)]
		private UserStateProperties(string a, int b, global::java.lang.Class c) : base(a, 
			b)
		{
			this.type = c;
			global::System.GC.KeepAlive(this);
		}

		/// <summary>
		/// Creates the constants in ordinal order and only afterwards builds ENUM from them, so the
		/// array holds no null entries.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 161, 181, 245, 
			70, 181, 245, 70, 245, 70, 245, 38 })]
		static UserStateProperties()
		{
			// Ordinal 0, with a Boolean value type. redirectAlwaysActive follows as ordinal 1 with
			// the same type.
			global::de.cyteren.integration.uci.java.v30.values.UserStateProperties.doNotDisturbSettingValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
				("doNotDisturbSetting", 0, ikvm.@internal.ClassLiteral<global::java.lang.Boolean
				>.Value);
			global::de.cyteren.integration.uci.java.v30.values.UserStateProperties.redirectAlwaysActiveValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
				("redirectAlwaysActive", 1, ikvm.@internal.ClassLiteral<global::java.lang.Boolean
				>.Value);
			// Ordinals 2 to 5 all carry java.lang.String.
			global::de.cyteren.integration.uci.java.v30.values.UserStateProperties.chatPresenceValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UserStateProperties(
				"chatPresence", 2, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			global::de.cyteren.integration.uci.java.v30.values.UserStateProperties.chatPresenceMessageValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UserStateProperties(
				"chatPresenceMessage", 3, ikvm.@internal.ClassLiteral<global::java.lang.String>
				.Value);
			global::de.cyteren.integration.uci.java.v30.values.UserStateProperties.avatarHashValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UserStateProperties(
				"avatarHash", 4, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// telephonyState takes ordinal 5, the last one, giving six constants in all.
			global::de.cyteren.integration.uci.java.v30.values.UserStateProperties.telephonyStateValue
				 = new global::de.cyteren.integration.uci.java.v30.values.UserStateProperties(
				"telephonyState", 5, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value
				);
			// Order here matches the ordinals; for example, ENUM[4] is avatarHashValue, built with
			// ordinal 4.
			global::de.cyteren.integration.uci.java.v30.values.UserStateProperties.ENUM = new 
				global::de.cyteren.integration.uci.java.v30.values.UserStateProperties[] { global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
				.doNotDisturbSettingValue, global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
				.redirectAlwaysActiveValue, global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
				.chatPresenceValue, global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
				.chatPresenceMessageValue, global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
				.avatarHashValue, global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
				.telephonyStateValue };
		}

		/// <summary>
		/// For example, doNotDisturbSetting.getType() gives the Class for java.lang.Boolean, and
		/// avatarHash.getType() gives the Class for java.lang.String.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			return this.type;
		}

		/// <summary>
		/// Finds a constant by its exact name through java.lang.Enum.valueOf. valueOf("avatarHash")
		/// returns avatarHashValue, while an unmatched name raises IllegalArgumentException, as
		/// java.lang.Enum.valueOf does.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)17)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
			)]
		public static global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
			valueOf(string name)
		{
			// The lookup returns java.lang.Enum, so the result is cast through object to this
			// class.
			return (global::de.cyteren.integration.uci.java.v30.values.UserStateProperties)(
				object)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
				>.Value, name);
		}

		/// <summary>
		/// .NET access to the constant. The getter is hidden from Java, which sees the constant
		/// through the enum modifiers instead.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
			doNotDisturbSetting
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				// Always returns the one shared instance, so constants can be compared by
				// reference.
				return global::de.cyteren.integration.uci.java.v30.values.UserStateProperties.doNotDisturbSettingValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
			redirectAlwaysActive
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.UserStateProperties.redirectAlwaysActiveValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
			chatPresence
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.UserStateProperties.chatPresenceValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
			chatPresenceMessage
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.UserStateProperties.chatPresenceMessageValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
			avatarHash
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.UserStateProperties.avatarHashValue;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
			telephonyState
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.UserStateProperties.telephonyStateValue;
			}
		}

		/// <summary>
		/// A .NET enum whose numbers repeat the constants' ordinals; for example, chatPresence = 2
		/// matches ordinal 2. It is not linked to the constants, so both must be kept aligned by
		/// hand.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJavaAttribute]
		public enum __Enum
		{
			doNotDisturbSetting = 0,
			redirectAlwaysActive = 1,
			chatPresence = 2,
			chatPresenceMessage = 3,
			avatarHash = 4,
			/// <summary>
			/// telephonyState = 5 is the highest member, matching the last ordinal.
			/// </summary>
			telephonyState = 5,
		}

		/// <summary>
		/// Hands out a shallow copy of ENUM, so changing the returned array leaves ENUM and later
		/// calls unaffected.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)17)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining
			)]
		public static global::de.cyteren.integration.uci.java.v30.values.UserStateProperties
			[] values()
		{
			// Clone returns object, so the result is cast back to the array type.
			return (global::de.cyteren.integration.uci.java.v30.values.UserStateProperties[
				])global::de.cyteren.integration.uci.java.v30.values.UserStateProperties.ENUM.
				Clone();
		}
	}
}
