/*
 * Defines sixteen fixed contact-information field constants as a java.lang.Enum subclass, each
 * carrying only a name and an ordinal with no value class attached. The static constructor creates
 * them in ordinal order, from firstName at 0 to country at 15, then collects them into a private
 * array. values() returns a copy of that array, and valueOf maps an exact name back to its
 * constant through java.lang.Enum.valueOf. Each constant is reached through a read-only static
 * property of the same name, and the nested __Enum lists the same names so its numeric values
 * equal the ordinals.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.java.v30.values
{
    /// <summary>
    /// Sealed, and its constructor is private, so the sixteen constants built here are the whole
    /// set. Ordinals follow the constructor call order, so inserting a constant in the middle
    /// shifts the ordinal of every one after it.
    /// </summary>
    [Serializable]
    [Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/ContactInfoProperties;>;")]
    [ModifiersAttribute(Modifiers.Public | Modifiers.Super | Modifiers.Final | Modifiers.Enum)]
    public sealed class ContactInfoProperties : global::java.lang.Enum
    {
        /// <summary>
        /// First of the sixteen constants. Like the fields after it, it is assigned only in the
        /// static constructor and read through the matching static property.
        /// </summary>
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ContactInfoProperties _firstName;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ContactInfoProperties _familyName;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ContactInfoProperties _company;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ContactInfoProperties _jobTitle;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ContactInfoProperties _internalPhone;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ContactInfoProperties _phone;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ContactInfoProperties _mobilePhone;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ContactInfoProperties _homePhone;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ContactInfoProperties _phone2;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ContactInfoProperties _fax;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ContactInfoProperties _eMail;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ContactInfoProperties _jabberId;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ContactInfoProperties _street;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ContactInfoProperties _postCode;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ContactInfoProperties _city;

        /*final*/
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static ContactInfoProperties _country;

        /// <summary>
        /// Holds every constant at the index equal to its ordinal. It stays private, and values()
        /// copies it, so callers cannot change what later calls return.
        /// </summary>
        [ModifiersAttribute(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static ContactInfoProperties[] _allValues;

        /// <summary>
        /// Hands name and ordinal to java.lang.Enum, which keeps them for name(), ordinal(),
        /// toString and compareTo. Nothing else is stored per constant.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()V")]
        private ContactInfoProperties(string name, int ordinal)
            : base(name, ordinal)
        {
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Clones the shared array on each call, so a caller that sorts or overwrites the result
        /// affects only its own copy. The order runs firstName to country, 16 entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ContactInfoProperties[] values()
        {
            return (ContactInfoProperties[]) _allValues.Clone();
        }

        /// <summary>
        /// Lookup is exact and case-sensitive: "eMail" resolves but "email" does not, and
        /// java.lang.Enum.valueOf throws for a name it cannot match instead of returning null. The
        /// cast through object converts the base method's java.lang.Enum result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ContactInfoProperties valueOf(string name)
        {
            return (ContactInfoProperties) (object)
                global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<ContactInfoProperties>.Value, name);
        }

        /// <summary>
        /// Runs once before first use and creates each constant with the ordinal written beside it.
        /// For example, phone2 gets 8, between homePhone at 7 and fax at 9.
        /// </summary>
        static ContactInfoProperties()
        {
            _firstName = new ContactInfoProperties("firstName", 0);
            _familyName = new ContactInfoProperties("familyName", 1);
            _company = new ContactInfoProperties("company", 2);
            _jobTitle = new ContactInfoProperties("jobTitle", 3);
            _internalPhone = new ContactInfoProperties("internalPhone", 4);
            _phone = new ContactInfoProperties("phone", 5);
            _mobilePhone = new ContactInfoProperties("mobilePhone", 6);
            _homePhone = new ContactInfoProperties("homePhone", 7);
            _phone2 = new ContactInfoProperties("phone2", 8);
            _fax = new ContactInfoProperties("fax", 9);
            _eMail = new ContactInfoProperties("eMail", 10);
            _jabberId = new ContactInfoProperties("jabberId", 11);
            _street = new ContactInfoProperties("street", 12);
            _postCode = new ContactInfoProperties("postCode", 13);
            _city = new ContactInfoProperties("city", 14);
            _country = new ContactInfoProperties("country", 15);
            // Filled only after all sixteen fields are assigned, so no element is null. The
            // element order must equal the ordinals used above.
            _allValues = new[]
            {
                _firstName, _familyName, _company, _jobTitle, _internalPhone, _phone, _mobilePhone, _homePhone,
                _phone2, _fax, _eMail, _jabberId, _street, _postCode, _city, _country
            };
        }

        /// <summary>
        /// Each static property returns the field set in the static constructor. Its getter is
        /// marked to be hidden from Java callers, so these properties serve .NET code.
        /// </summary>
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ContactInfoProperties firstName
        {
            [HideFromJava]
            get { return _firstName; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ContactInfoProperties familyName
        {
            [HideFromJava]
            get { return _familyName; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ContactInfoProperties company
        {
            [HideFromJava]
            get { return _company; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ContactInfoProperties jobTitle
        {
            [HideFromJava]
            get { return _jobTitle; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ContactInfoProperties internalPhone
        {
            [HideFromJava]
            get { return _internalPhone; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ContactInfoProperties phone
        {
            [HideFromJava]
            get { return _phone; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ContactInfoProperties mobilePhone
        {
            [HideFromJava]
            get { return _mobilePhone; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ContactInfoProperties homePhone
        {
            [HideFromJava]
            get { return _homePhone; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ContactInfoProperties phone2
        {
            [HideFromJava]
            get { return _phone2; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ContactInfoProperties fax
        {
            [HideFromJava]
            get { return _fax; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ContactInfoProperties eMail
        {
            [HideFromJava]
            get { return _eMail; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ContactInfoProperties jabberId
        {
            [HideFromJava]
            get { return _jabberId; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ContactInfoProperties street
        {
            [HideFromJava]
            get { return _street; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ContactInfoProperties postCode
        {
            [HideFromJava]
            get { return _postCode; }
        }

        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ContactInfoProperties city
        {
            [HideFromJava]
            get { return _city; }
        }

        /// <summary>
        /// country is the last constant, ordinal 15, which makes values() return 16 elements.
        /// </summary>
        [ModifiersAttribute(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static ContactInfoProperties country
        {
            [HideFromJava]
            get { return _country; }
        }

        /// <summary>
        /// Declared after the properties, yet its member order still follows the ordinals:
        /// (int)__Enum.firstName is 0 and (int)__Enum.country is 15, matching the constructor
        /// calls. Changing this list without the constants, or the reverse, breaks that match.
        /// </summary>
        [Serializable]
        [HideFromJava]
        public enum __Enum
        {
            firstName,
            familyName,
            company,
            jobTitle,
            internalPhone,
            phone,
            mobilePhone,
            homePhone,
            phone2,
            fax,
            eMail,
            jabberId,
            street,
            postCode,
            city,
            country
        }
    }
}
