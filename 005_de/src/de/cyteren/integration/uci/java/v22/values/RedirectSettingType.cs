/*
 * Enumerates three redirect setting kinds, ALWAYS, BUSY and TIMEOUT, as a Java-style enum with no
 * data beyond name and ordinal. The static constructor creates them with ordinals 0 to 2 and then
 * builds valuesArray. values() copies that array, valueOf finds an instance by exact name, and the
 * properties expose the shared instances. The nested __Enum repeats the ordinals as .NET values.
 */
namespace de.cyteren.integration.uci.java.v22.values {
    [System.Serializable]
    [IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/RedirectSettingType;>;")]
    [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16433)]
    public sealed class RedirectSettingType : global::java.lang.Enum {
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static RedirectSettingType alwaysValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static RedirectSettingType busyValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static RedirectSettingType timeoutValue;
        /// <summary>
        /// Constants in ordinal order, with ALWAYS first; only copies leave the class.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)4122)]
        private static RedirectSettingType[] valuesArray;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void InitializeClass() {
        }
        
        /// <summary>
        /// Private, so the three instances built in the static constructor are the only ones; only
        /// name and ordinal are passed up to java.lang.Enum.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.SignatureAttribute("()V")]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)25)]
        private RedirectSettingType(string name, int ordinal) : 
                base(name, ordinal) {
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Returns a fresh three-element copy on each call, so caller edits never change the shared
        /// array.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)25)]
        public static RedirectSettingType[] values() {
            return ((RedirectSettingType[])(RedirectSettingType.valuesArray.Clone()));
        }
        
        /// <summary>
        /// valueOf("BUSY") returns busyValue; a lower-case "busy", an unknown name or null makes
        /// java.lang.Enum.valueOf throw.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)25)]
        public static RedirectSettingType valueOf(string name) {
            return ((RedirectSettingType)(global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<RedirectSettingType>.Value, name)));
        }
        
        /// <summary>
        /// Construction order fixes the ordinals, so compareTo ranks ALWAYS before BUSY before
        /// TIMEOUT; valuesArray is built last, after every field is set.
        /// </summary>
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 169, 176, 240, 70, 240, 53})]
        static RedirectSettingType() {
            RedirectSettingType.alwaysValue = new RedirectSettingType("ALWAYS", 0);
            RedirectSettingType.busyValue = new RedirectSettingType("BUSY", 1);
            RedirectSettingType.timeoutValue = new RedirectSettingType("TIMEOUT", 2);
            RedirectSettingType.valuesArray = new RedirectSettingType[] {
                    RedirectSettingType.alwaysValue,
                    RedirectSettingType.busyValue,
                    RedirectSettingType.timeoutValue};
        }
        
        /// <summary>
        /// Returns the cached instance, so repeated reads give the same reference.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static RedirectSettingType ALWAYS {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return RedirectSettingType.alwaysValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static RedirectSettingType BUSY {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return RedirectSettingType.busyValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static RedirectSettingType TIMEOUT {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return RedirectSettingType.timeoutValue;
            }
        }
        
        /// <summary>
        /// Mirrors the ordinals from ALWAYS 0 to TIMEOUT 2; keep it in step with the static
        /// constructor.
        /// </summary>
        [System.Serializable]
        [IKVM.Attributes.HideFromJavaAttribute]
        public enum __Enum : int {
            
            ALWAYS = 0,
            
            BUSY = 1,
            
            TIMEOUT = 2,
        }
    }
}
