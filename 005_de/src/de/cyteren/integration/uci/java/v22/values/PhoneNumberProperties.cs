/*
 * Names three phone-number properties, id, number and groupId, as a Java-style enum whose
 * instances also record the Java class of their value, which is String for all three. The static
 * constructor builds the instances with ordinals 0 to 2 and then valuesArray. values() returns a
 * copy, valueOf maps the exact camel-case name back to an instance, and getType exposes the
 * recorded class. The nested __Enum repeats the ordinals as .NET enum values.
 */
namespace de.cyteren.integration.uci.java.v22.values {
    [System.Serializable]
    [IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/PhoneNumberProperties;>;")]
    [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16433)]
    public sealed class PhoneNumberProperties : global::java.lang.Enum {
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static PhoneNumberProperties idValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static PhoneNumberProperties numberValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static PhoneNumberProperties groupIdValue;
        /// <summary>
        /// Value class for this key, set once by the constructor and returned by getType.
        /// </summary>
        [IKVM.Attributes.SignatureAttribute("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;
        /// <summary>
        /// All three constants in ordinal order; kept private so callers only ever see copies.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)4122)]
        private static PhoneNumberProperties[] valuesArray;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void InitializeClass() {
        }
        
        /// <summary>
        /// Private, so only the three static instances exist; name and ordinal go to
        /// java.lang.Enum, and the value class is kept in the type field.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.SignatureAttribute("(Ljava/lang/Class<*>;)V")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 185, 106, 103})]
        private PhoneNumberProperties(string name, int ordinal, global::java.lang.Class type) : 
                base(name, ordinal) {
            PhoneNumberProperties self = this;
            this.type = type;
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Builds a new three-element array on each call, with id first, so changes made by a
        /// caller never leak into valuesArray.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)28)]
        public static PhoneNumberProperties[] values() {
            return ((PhoneNumberProperties[])(PhoneNumberProperties.valuesArray.Clone()));
        }
        
        /// <summary>
        /// Case-sensitive on the name given to the constructor: valueOf("groupId") returns
        /// groupIdValue, while "groupid" or "GROUP_ID" make java.lang.Enum.valueOf throw, as does
        /// null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)28)]
        public static PhoneNumberProperties valueOf(string name) {
            return ((PhoneNumberProperties)(global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<PhoneNumberProperties>.Value, name)));
        }
        
        /// <summary>
        /// Returns the String class for every constant defined here, because the static constructor
        /// passes String for all three.
        /// </summary>
        [IKVM.Attributes.SignatureAttribute("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType() {
            return this.type;
        }
        
        /// <summary>
        /// Constructs id, number and groupId in that order, so their ordinals are 0, 1 and 2, then
        /// collects them; the array must come last to avoid null entries.
        /// </summary>
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 172, 181, 245, 70, 245, 53})]
        static PhoneNumberProperties() {
            PhoneNumberProperties.idValue = new PhoneNumberProperties("id", 0, ikvm.@internal.ClassLiteral<string>.Value);
            PhoneNumberProperties.numberValue = new PhoneNumberProperties("number", 1, ikvm.@internal.ClassLiteral<string>.Value);
            PhoneNumberProperties.groupIdValue = new PhoneNumberProperties("groupId", 2, ikvm.@internal.ClassLiteral<string>.Value);
            PhoneNumberProperties.valuesArray = new PhoneNumberProperties[] {
                    PhoneNumberProperties.idValue,
                    PhoneNumberProperties.numberValue,
                    PhoneNumberProperties.groupIdValue};
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static PhoneNumberProperties id {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return PhoneNumberProperties.idValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static PhoneNumberProperties number {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return PhoneNumberProperties.numberValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static PhoneNumberProperties groupId {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return PhoneNumberProperties.groupIdValue;
            }
        }
        
        /// <summary>
        /// These numbers equal the ordinals from the static constructor; for example, groupId = 2
        /// matches new PhoneNumberProperties("groupId", 2, ...).
        /// </summary>
        [System.Serializable]
        [IKVM.Attributes.HideFromJavaAttribute]
        public enum __Enum : int {
            
            id = 0,
            
            number = 1,
            
            groupId = 2,
        }
    }
}
