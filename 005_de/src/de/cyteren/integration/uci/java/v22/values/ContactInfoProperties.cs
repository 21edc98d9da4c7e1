/*
 * Defines a Java-style enum of sixteen contact-detail keys, such as firstName, phone2, eMail and
 * country, as a sealed subclass of java.lang.Enum. Unlike the two call-state enums, the constant
 * names are camelCase strings, and these exact strings are what name(), toString() and valueOf()
 * work with. The static constructor creates one instance per key, with ordinals 0 to 15, stores
 * each in an internal field and collects all of them in a private ordered array. Public
 * properties, values() and valueOf() all return those same instances, and a nested .NET enum
 * repeats the names in matching order.
 */
namespace de.cyteren.integration.uci.java.v22.values
{
	
	[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
	[global::IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/ContactInfoProperties;>;")]
	[global::System.Serializable]
	public sealed class ContactInfoProperties : global::java.lang.Enum
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ContactInfoProperties firstNameValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ContactInfoProperties familyNameValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ContactInfoProperties companyValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ContactInfoProperties jobTitleValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ContactInfoProperties internalPhoneValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ContactInfoProperties phoneValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ContactInfoProperties mobilePhoneValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ContactInfoProperties homePhoneValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ContactInfoProperties phone2Value;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ContactInfoProperties faxValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ContactInfoProperties eMailValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ContactInfoProperties jabberIdValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ContactInfoProperties streetValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ContactInfoProperties postCodeValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ContactInfoProperties cityValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		internal static ContactInfoProperties countryValue;
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
		private static ContactInfoProperties[] allValues;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::System.Runtime.CompilerServices.SpecialName]
		public static void cyl()
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::IKVM.Attributes.SignatureAttribute("()V")]
		[global::IKVM.Attributes.LineNumberTableAttribute(11)]
		private ContactInfoProperties(string name, int ordinal) : base(name, ordinal)
		{
			// Only keeps the instance reachable until the constructor ends; the base
			// java.lang.Enum constructor has already stored the name and ordinal.
			global::System.GC.KeepAlive(this);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(11)]
		public static ContactInfoProperties[] values()
		{
			// Each call clones the array, so callers get a new sixteen-element array of the shared
			// constants; changing the copy does not change what the next call returns.
			return (ContactInfoProperties[])allValues.Clone();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(11)]
		public static ContactInfoProperties valueOf(string name)
		{
			// Resolves by exact, case-sensitive name within this type's constants, using the class
			// literal; the base Enum result is then cast back to this type. For example,
			// "postCode" returns the ordinal-13 constant, while "postcode" or "POST_CODE" throws
			// IllegalArgumentException, and a null name throws NullPointerException.
			return (ContactInfoProperties)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<ContactInfoProperties>.Value, name);
		}
		
		[global::IKVM.Attributes.LineNumberTable(new byte[]{ 159, 155, 176, 176, 176, 176, 176, 176, 176, 176, 
176, 177, 177, 177, 177, 177, 177, 241, 17
 })]
		static ContactInfoProperties()
		{
			// The second argument is the ordinal, assigned in source order from 0; Java enum
			// comparison and the nested __Enum both rely on this sequence.
			firstNameValue = new ContactInfoProperties("firstName", 0);
			familyNameValue = new ContactInfoProperties("familyName", 1);
			companyValue = new ContactInfoProperties("company", 2);
			jobTitleValue = new ContactInfoProperties("jobTitle", 3);
			internalPhoneValue = new ContactInfoProperties("internalPhone", 4);
			phoneValue = new ContactInfoProperties("phone", 5);
			mobilePhoneValue = new ContactInfoProperties("mobilePhone", 6);
			homePhoneValue = new ContactInfoProperties("homePhone", 7);
			// phone2 gets ordinal 8, so it sorts after homePhone (7) and before fax (9), not next
			// to phone (5).
			phone2Value = new ContactInfoProperties("phone2", 8);
			faxValue = new ContactInfoProperties("fax", 9);
			eMailValue = new ContactInfoProperties("eMail", 10);
			jabberIdValue = new ContactInfoProperties("jabberId", 11);
			// The address keys street, postCode, city and country take ordinals 12 to 15, the last
			// four slots of allValues.
			streetValue = new ContactInfoProperties("street", 12);
			postCodeValue = new ContactInfoProperties("postCode", 13);
			cityValue = new ContactInfoProperties("city", 14);
			countryValue = new ContactInfoProperties("country", 15);
			// Assigned after all sixteen fields are set, so no slot is null. A constant added
			// above must also be added here, at the index equal to its ordinal, or values() will
			// disagree with ordinal().
			allValues = new ContactInfoProperties[]{firstNameValue, familyNameValue, companyValue, jobTitleValue, internalPhoneValue, phoneValue, mobilePhoneValue, homePhoneValue, phone2Value, faxValue, 
eMailValue, jabberIdValue, streetValue, postCodeValue, cityValue, countryValue};
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static ContactInfoProperties firstName
		{
			// HideFromJava keeps this getter out of the Java view of the class, where the constant
			// is read as the field instead; C# callers use the property.
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				// Returns the stored instance rather than a new one, so
				// ContactInfoProperties.firstName == ContactInfoProperties.valueOf("firstName") is
				// true.
				return firstNameValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static ContactInfoProperties familyName
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return familyNameValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static ContactInfoProperties company
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return companyValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static ContactInfoProperties jobTitle
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return jobTitleValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static ContactInfoProperties internalPhone
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return internalPhoneValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static ContactInfoProperties phone
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return phoneValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static ContactInfoProperties mobilePhone
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return mobilePhoneValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static ContactInfoProperties homePhone
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return homePhoneValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static ContactInfoProperties phone2
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return phone2Value;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static ContactInfoProperties fax
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return faxValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static ContactInfoProperties eMail
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return eMailValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static ContactInfoProperties jabberId
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return jabberIdValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static ContactInfoProperties street
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return streetValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static ContactInfoProperties postCode
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return postCodeValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static ContactInfoProperties city
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				return cityValue;
			}
		}
		
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public static ContactInfoProperties country
		{
			[global::IKVM.Attributes.HideFromJava]
			get
			{
				// Last constant, with ordinal 15, which equals values().length - 1.
				return countryValue;
			}
		}
		
		[global::System.Serializable(), global::IKVM.Attributes.HideFromJava]
		public enum __Enum
		{
			/// <summary>
			/// Names and order match the Java constants, so each member's default value equals the
			/// ordinal of its counterpart: firstName is 0, eMail is 10 and country is 15.
			/// </summary>
			firstName, familyName, company, jobTitle, internalPhone, phone, mobilePhone, homePhone, 
			/// <summary>
			/// Continues the same sequence, from phone2 at 8 through country at 15. Inserting or
			/// moving a member here without the same change in the static constructor breaks the
			/// value-to-ordinal match.
			/// </summary>
			phone2, fax, eMail, jabberId, street, postCode, city, country
		}
	}
}
