/*
 * Defines three named constants, id, number and groupId, as java.lang.Enum instances with ordinals
 * 0 to 2, each paired with java.lang.String as its class. The static constructor creates them in
 * that order and then fills the private array that values() clones. valueOf finds a constant by
 * exact name via java.lang.Enum, getType returns its stored class, and public properties hand out
 * the shared instances. The nested __Enum mirrors the ordinals as a .NET enum.
 */
#pragma warning disable 1591

namespace de.cyteren.integration.uci.java.v30.values
{
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/PhoneNumberProperties;>;")]
	[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::System.Serializable]
	public sealed partial class PhoneNumberProperties : global::java.lang.Enum
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties _id;
#pragma warning restore 0109
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties _number;
#pragma warning restore 0109
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties _groupId;
#pragma warning restore 0109
		/// <summary>
		/// Set by the private constructor and read by getType; String for every constant in this
		/// set.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Class<*>;")]
		private global::java.lang.Class type;
		/// <summary>
		/// Ordinal-ordered store of id, number and groupId, handed out only as copies.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties[] __values;
		
		/// <summary>
		/// Empty body, but a call still forces the explicit static constructor to run beforehand.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void ClassInit()
		{
		}
		
		/// <summary>
		/// Private, so no instances beyond the three built in the static constructor can be made;
		/// name and ordinal pass to java.lang.Enum.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/lang/Class<*>;)V")]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]{ 159, 174, 106, 103 })]
		private PhoneNumberProperties(string id, int ord, global::java.lang.Class type) : 
				base(id, ord)
		{
			global::de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties __dummy = this;
			// Stored as given, with no null check.
			this.type = type;
			global::System.GC.KeepAlive(this);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(17)]
		public static de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties[] values()
		{
			// New three-element copy per call, so changes by a caller never reach __values.
			return (de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties[])global::de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties.__values.Clone();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(17)]
		public static de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties valueOf(string name)
		{
			// "groupId" returns the ordinal-2 constant; a name such as "group_id" that matches no
			// constant throws IllegalArgumentException, and null throws NullPointerException.
			return (PhoneNumberProperties)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties>.Value, name);
		}
		
		[global::IKVM.Attributes.SignatureAttribute("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			// Because all three constants share String, this value alone does not identify the
			// constant; name() or ordinal() does.
			return type;
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 161, 181, 245, 70, 245, 53 })]
		static PhoneNumberProperties()
		{
			// The order of these lines fixes the ordinals: id 0, number 1, groupId 2.
			_id = new de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties("id", 0, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_number = new de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties("number", 1, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_groupId = new de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties("groupId", 2, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// Needs all three constants assigned first, or values() would return null slots.
			__values = new global::de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties[]{_id, _number, _groupId};
		}

		/// <summary>
		/// Same instance on every read, as for the other two properties below.
		/// </summary>
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties id
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties._id;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties number
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties._number;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties groupId
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.PhoneNumberProperties._groupId;
			}
		}

		/// <summary>
		/// .NET mirror: number is 1 both here and as the constant's ordinal.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJavaAttribute]
		public enum __Enum
		{
			id = 0,
			number = 1,
			groupId = 2
		}
	}
}
