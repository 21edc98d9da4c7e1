/*
 * Defines a closed set of four call-information keys as a Java-style enum, and each key carries
 * the Java class of the value stored under it: state, number and description map to String, and
 * duration maps to Integer. The static constructor builds the four instances in ordinal order and
 * only then fills the shared valuesArray. values() hands out copies of that array, valueOf
 * resolves an instance by its exact name string, and getType reads the per-instance class. The
 * nested __Enum repeats the same ordinals as a plain .NET enum.
 */
namespace de.cyteren.integration.uci.java.v22.values {
    [System.Serializable]
    [IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/CallInfoProperties;>;")]
    [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16433)]
    public sealed class CallInfoProperties : global::java.lang.Enum {
        /// <summary>
        /// Backing field for the state constant, assigned once by the static constructor and
        /// returned by the public state property.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static CallInfoProperties stateValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static CallInfoProperties durationValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static CallInfoProperties numberValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static CallInfoProperties descriptionValue;
        [IKVM.Attributes.SignatureAttribute("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)4122)]
        private static CallInfoProperties[] valuesArray;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void InitializeClass() {
        }
        
        /// <summary>
        /// Private, so the four instances built in the static constructor are the only ones; name
        /// and ordinal go up to java.lang.Enum, which uses them for name(), ordinal(), comparison
        /// and valueOf lookup.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.SignatureAttribute("(Ljava/lang/Class<*>;)V")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 169, 106, 103})]
        private CallInfoProperties(string name, int ordinal, global::java.lang.Class type) : 
                base(name, ordinal) {
            CallInfoProperties self = this;
            // Records the value class, for example Integer for duration and String for the other
            // three.
            this.type = type;
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Returns a clone, so a caller that overwrites entries in the result cannot corrupt the
        /// shared array; the result has four elements in ordinal order, with state first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)11)]
        public static CallInfoProperties[] values() {
            return ((CallInfoProperties[])(CallInfoProperties.valuesArray.Clone()));
        }
        
        /// <summary>
        /// Matches the exact name passed to the constructor, so valueOf("duration") yields
        /// durationValue, while "Duration" or "durationValue" fail; java.lang.Enum.valueOf throws
        /// for an unknown name and for null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)11)]
        public static CallInfoProperties valueOf(string name) {
            return ((CallInfoProperties)(global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<CallInfoProperties>.Value, name)));
        }
        
        /// <summary>
        /// Returns the class recorded at construction, so callers can check what kind of value
        /// belongs under this key, for example String for number.
        /// </summary>
        [IKVM.Attributes.SignatureAttribute("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType() {
            return this.type;
        }
        
        /// <summary>
        /// Creates the constants with ordinals 0 to 3 in declaration order, then builds
        /// valuesArray; building the array before the fields are set would capture null entries.
        /// The ordinals here must stay equal to the __Enum numbers below.
        /// </summary>
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 156, 181, 181, 181, 245, 52})]
        static CallInfoProperties() {
            CallInfoProperties.stateValue = new CallInfoProperties("state", 0, ikvm.@internal.ClassLiteral<string>.Value);
            CallInfoProperties.durationValue = new CallInfoProperties("duration", 1, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            CallInfoProperties.numberValue = new CallInfoProperties("number", 2, ikvm.@internal.ClassLiteral<string>.Value);
            CallInfoProperties.descriptionValue = new CallInfoProperties("description", 3, ikvm.@internal.ClassLiteral<string>.Value);
            CallInfoProperties.valuesArray = new CallInfoProperties[] {
                    CallInfoProperties.stateValue,
                    CallInfoProperties.durationValue,
                    CallInfoProperties.numberValue,
                    CallInfoProperties.descriptionValue};
        }
        
        /// <summary>
        /// Each of these four properties returns the same cached instance on every call, so
        /// comparing constants by reference is enough.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static CallInfoProperties state {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return CallInfoProperties.stateValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static CallInfoProperties duration {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return CallInfoProperties.durationValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static CallInfoProperties number {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return CallInfoProperties.numberValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static CallInfoProperties description {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return CallInfoProperties.descriptionValue;
            }
        }
        
        /// <summary>
        /// Plain .NET enum whose numbers equal the ordinals given in the static constructor, from
        /// state 0 to description 3; adding or reordering a constant means changing both places.
        /// </summary>
        [System.Serializable]
        [IKVM.Attributes.HideFromJavaAttribute]
        public enum __Enum : int {
            
            state = 0,
            
            duration = 1,
            
            number = 2,
            
            description = 3,
        }
    }
}
