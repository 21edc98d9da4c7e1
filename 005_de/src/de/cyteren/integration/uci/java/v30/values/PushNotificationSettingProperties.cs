/*
 * Defines two named constants, pushService and pushToken, as java.lang.Enum instances with
 * ordinals 0 and 1, each paired with java.lang.String as its class. The static constructor creates
 * both and then fills the private array that values() clones. valueOf resolves a name through
 * java.lang.Enum, getType returns the class kept in the clazz field, and two public properties
 * return the shared instances. The nested __Enum repeats the ordinals as a .NET enum.
 */
#pragma warning disable 1591

namespace de.cyteren.integration.uci.java.v30.values
{
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/PushNotificationSettingProperties;>;")]
	[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::System.Serializable]
	public sealed partial class PushNotificationSettingProperties : global::java.lang.Enum
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.PushNotificationSettingProperties _pushService;
#pragma warning restore 0109
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.PushNotificationSettingProperties _pushToken;
#pragma warning restore 0109
		/// <summary>
		/// Holds the per-constant class; unlike the other sets in this namespace it is named clazz,
		/// yet getType is still the accessor that returns it.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Class<*>;")]
		private global::java.lang.Class clazz;
		/// <summary>
		/// Both constants in ordinal order; callers only ever receive copies.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.PushNotificationSettingProperties[] __values;
		
		/// <summary>
		/// Empty, but calling it forces the explicit static constructor to run first, so both
		/// constants exist afterwards.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void ClassInit()
		{
		}
		
		/// <summary>
		/// Private, so pushService and pushToken are the only instances; the class argument is
		/// stored without a null check.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/lang/Class<*>;)V")]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]{ 159, 169, 106, 103 })]
		private PushNotificationSettingProperties(string id, int ord, global::java.lang.Class clazz) : 
				base(id, ord)
		{
			global::de.cyteren.integration.uci.java.v30.values.PushNotificationSettingProperties __dummy = this;
			this.clazz = clazz;
			global::System.GC.KeepAlive(this);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(14)]
		public static de.cyteren.integration.uci.java.v30.values.PushNotificationSettingProperties[] values()
		{
			// New two-element array per call; writes to it do not reach __values.
			return (de.cyteren.integration.uci.java.v30.values.PushNotificationSettingProperties[])global::de.cyteren.integration.uci.java.v30.values.PushNotificationSettingProperties.__values.Clone();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(14)]
		public static de.cyteren.integration.uci.java.v30.values.PushNotificationSettingProperties valueOf(string name)
		{
			// "pushToken" returns the ordinal-1 constant; unmatched names throw
			// IllegalArgumentException, and null throws NullPointerException.
			return (PushNotificationSettingProperties)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.PushNotificationSettingProperties>.Value, name);
		}
		
		[global::IKVM.Attributes.SignatureAttribute("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			// String's class for both constants here, so the result does not tell them apart.
			return clazz;
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 160, 245, 69, 245, 55 })]
		static PushNotificationSettingProperties()
		{
			_pushService = new de.cyteren.integration.uci.java.v30.values.PushNotificationSettingProperties("pushService", 0, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_pushToken = new de.cyteren.integration.uci.java.v30.values.PushNotificationSettingProperties("pushToken", 1, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// Must follow both assignments, or its slots would be null.
			__values = new global::de.cyteren.integration.uci.java.v30.values.PushNotificationSettingProperties[]{_pushService, _pushToken};
		}

		/// <summary>
		/// Same instance on every read, as for pushToken below.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.PushNotificationSettingProperties pushService
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.PushNotificationSettingProperties._pushService;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.PushNotificationSettingProperties pushToken
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.PushNotificationSettingProperties._pushToken;
			}
		}

		/// <summary>
		/// .NET mirror: pushService is 0 and pushToken is 1, matching the ordinals.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJavaAttribute]
		public enum __Enum
		{
			pushService = 0,
			pushToken = 1
		}
	}
}
