/*
 * Lists five states a function key can be in, as a Java-style enum ordered INVALID, UNAVAILABLE,
 * INACTIVE, FLASHY, ACTIVE. The static constructor creates each shared instance with its ordinal
 * and then builds valuesArray. values() returns a copy of that array, valueOf resolves a name, and
 * the properties hand out the instances. The nested __Enum gives the same ordinals as ordinary
 * .NET values.
 */
namespace de.cyteren.integration.uci.java.v22.values {
    [System.Serializable]
    [IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/FunctionKeyState;>;")]
    [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16433)]
    public sealed class FunctionKeyState : global::java.lang.Enum {
        /// <summary>
        /// INVALID has ordinal 0, so it is the first element of values() and the smallest in
        /// ordinal comparison.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static FunctionKeyState invalidValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static FunctionKeyState unavailableValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static FunctionKeyState inactiveValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static FunctionKeyState flashyValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static FunctionKeyState activeValue;
        /// <summary>
        /// Master list in ordinal order; values() copies it instead of exposing it.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)4122)]
        private static FunctionKeyState[] valuesArray;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void InitializeClass() {
        }
        
        /// <summary>
        /// Private, so the five instances created in the static constructor are the only ones; no
        /// state beyond name and ordinal is kept.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.SignatureAttribute("()V")]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)10)]
        private FunctionKeyState(string name, int ordinal) : 
                base(name, ordinal) {
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Returns a fresh five-element copy on each call, so writes to the result never reach
        /// valuesArray.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)10)]
        public static FunctionKeyState[] values() {
            return ((FunctionKeyState[])(FunctionKeyState.valuesArray.Clone()));
        }
        
        /// <summary>
        /// Needs the exact upper-case name; for example, "FLASHY" yields flashyValue with ordinal
        /// 3, and any other spelling, or null, makes java.lang.Enum.valueOf throw.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)10)]
        public static FunctionKeyState valueOf(string name) {
            return ((FunctionKeyState)(global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<FunctionKeyState>.Value, name)));
        }
        
        /// <summary>
        /// Ordinals 0 to 4 follow construction order, so compareTo ranks INACTIVE below FLASHY and
        /// FLASHY below ACTIVE; valuesArray is assigned only after all five fields, so it contains
        /// no null entries.
        /// </summary>
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 157, 240, 70, 240, 69, 240, 69, 240, 69, 240, 38})]
        static FunctionKeyState() {
            FunctionKeyState.invalidValue = new FunctionKeyState("INVALID", 0);
            FunctionKeyState.unavailableValue = new FunctionKeyState("UNAVAILABLE", 1);
            FunctionKeyState.inactiveValue = new FunctionKeyState("INACTIVE", 2);
            FunctionKeyState.flashyValue = new FunctionKeyState("FLASHY", 3);
            FunctionKeyState.activeValue = new FunctionKeyState("ACTIVE", 4);
            FunctionKeyState.valuesArray = new FunctionKeyState[] {
                    FunctionKeyState.invalidValue,
                    FunctionKeyState.unavailableValue,
                    FunctionKeyState.inactiveValue,
                    FunctionKeyState.flashyValue,
                    FunctionKeyState.activeValue};
        }
        
        /// <summary>
        /// Each property returns the same cached instance every time, so callers can compare states
        /// by reference.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static FunctionKeyState INVALID {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return FunctionKeyState.invalidValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static FunctionKeyState UNAVAILABLE {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return FunctionKeyState.unavailableValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static FunctionKeyState INACTIVE {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return FunctionKeyState.inactiveValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static FunctionKeyState FLASHY {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return FunctionKeyState.flashyValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static FunctionKeyState ACTIVE {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return FunctionKeyState.activeValue;
            }
        }
        
        /// <summary>
        /// Mirrors the ordinals one to one, from INVALID 0 to ACTIVE 4; a new state needs a
        /// matching entry both here and in the static constructor.
        /// </summary>
        [System.Serializable]
        [IKVM.Attributes.HideFromJavaAttribute]
        public enum __Enum : int {
            
            INVALID = 0,
            
            UNAVAILABLE = 1,
            
            INACTIVE = 2,
            
            FLASHY = 3,
            
            ACTIVE = 4,
        }
    }
}
