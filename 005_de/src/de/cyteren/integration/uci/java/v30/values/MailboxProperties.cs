/*
 * Defines two named constants, id and name, as java.lang.Enum instances with ordinals 0 and 1,
 * each tied to java.lang.String as its class. The static constructor creates both, then stores
 * them in the private array that values() clones. valueOf looks names up through java.lang.Enum,
 * getType returns the stored class, and two public properties expose the shared instances. The
 * nested __Enum gives the same ordinals as a .NET enum.
 */
#pragma warning disable 1591

namespace de.cyteren.integration.uci.java.v30.values
{
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/MailboxProperties;>;")]
	[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::System.Serializable]
	public sealed partial class MailboxProperties : global::java.lang.Enum
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.MailboxProperties _id;
#pragma warning restore 0109
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
#pragma warning disable 0109
		internal new static readonly de.cyteren.integration.uci.java.v30.values.MailboxProperties _name;
#pragma warning restore 0109
		/// <summary>
		/// Per-constant class given to the constructor and returned unchanged by getType; String
		/// for both constants.
		/// </summary>
		[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Class<*>;")]
		private global::java.lang.Class type;
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static global::de.cyteren.integration.uci.java.v30.values.MailboxProperties[] __values;
		
		/// <summary>
		/// Empty body; calling it still triggers the explicit static constructor first, so both
		/// constants exist afterwards.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[System.Runtime.CompilerServices.SpecialName]
		public static void ClassInit()
		{
		}
		
		/// <summary>
		/// Private, so id and name are the only instances that can exist.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/lang/Class<*>;)V")]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[]{ 159, 168, 106, 103 })]
		private MailboxProperties(string id, int ord, global::java.lang.Class type) : 
				base(id, ord)
		{
			global::de.cyteren.integration.uci.java.v30.values.MailboxProperties __dummy = this;
			this.type = type;
			global::System.GC.KeepAlive(this);
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(17)]
		public static de.cyteren.integration.uci.java.v30.values.MailboxProperties[] values()
		{
			// Returns a new two-element array on each call, so edits by the caller leave __values
			// intact.
			return (de.cyteren.integration.uci.java.v30.values.MailboxProperties[])global::de.cyteren.integration.uci.java.v30.values.MailboxProperties.__values.Clone();
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(17)]
		public static de.cyteren.integration.uci.java.v30.values.MailboxProperties valueOf(string name)
		{
			// "name" yields the ordinal-1 constant; unmatched names throw
			// IllegalArgumentException, and null throws NullPointerException.
			return (MailboxProperties)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.MailboxProperties>.Value, name);
		}
		
		[global::IKVM.Attributes.SignatureAttribute("()Ljava/lang/Class<*>;")]
		public global::java.lang.Class getType()
		{
			return type;
		}
		
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 161, 181, 245, 59 })]
		static MailboxProperties()
		{
			// Both constants receive String's class literal, so getType cannot tell them apart;
			// ordinal() can.
			_id = new de.cyteren.integration.uci.java.v30.values.MailboxProperties("id", 0, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			_name = new de.cyteren.integration.uci.java.v30.values.MailboxProperties("name", 1, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
			// Needs both assignments above first, otherwise its slots would be null.
			__values = new global::de.cyteren.integration.uci.java.v30.values.MailboxProperties[]{_id, _name};
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.MailboxProperties id
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.MailboxProperties._id;
			}
		}

		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static de.cyteren.integration.uci.java.v30.values.MailboxProperties name
		{
			[global::IKVM.Attributes.HideFromJavaAttribute]
			get
			{
				return global::de.cyteren.integration.uci.java.v30.values.MailboxProperties._name;
			}
		}

		/// <summary>
		/// .NET mirror: id is 0 and name is 1, matching the constants' ordinals.
		/// </summary>
		[global::System.Serializable]
		[global::IKVM.Attributes.HideFromJavaAttribute]
		public enum __Enum
		{
			id = 0,
			name = 1
		}
	}
}
