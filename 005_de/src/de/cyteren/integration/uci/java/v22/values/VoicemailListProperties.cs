/*
 * Defines ten voicemail-list keys as a Java-style enum, each tagged with the Java class of its
 * value. startBefore and startAfter use java.util.Date; mailboxRestriction, folderRestriction,
 * orderProperty and orderDirection use String; countOffset, countLimit and totalCount use Integer;
 * and entries uses java.util.List. The static constructor creates the instances with ordinals 0 to
 * 9 and then valuesArray, which values() copies. valueOf resolves the exact camel-case name, and
 * getType reads the stored class. The nested __Enum repeats the ordinals as .NET values.
 */
namespace de.cyteren.integration.uci.java.v22.values {
    [System.Serializable]
    [IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/VoicemailListProperties;>;")]
    [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16433)]
    public sealed class VoicemailListProperties : global::java.lang.Enum {
        /// <summary>
        /// The startBefore constant, with ordinal 0 and value class Date; it is set by the static
        /// constructor and returned by the startBefore property.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static VoicemailListProperties startBeforeValue;
        /// <summary>
        /// Ordinal 1 and also Date-typed, so getType alone does not tell startBefore and startAfter
        /// apart; the name or ordinal does.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static VoicemailListProperties startAfterValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static VoicemailListProperties mailboxRestrictionValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static VoicemailListProperties folderRestrictionValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static VoicemailListProperties orderPropertyValue;
        /// <summary>
        /// Typed as String like orderProperty; nothing in this class limits which strings are
        /// accepted as a direction.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static VoicemailListProperties orderDirectionValue;
        /// <summary>
        /// The first of three Integer-typed keys, with ordinal 6; countLimit and totalCount follow
        /// at 7 and 8.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static VoicemailListProperties countOffsetValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static VoicemailListProperties countLimitValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static VoicemailListProperties totalCountValue;
        /// <summary>
        /// The last constant, with ordinal 9, typed as the raw java.util.List class, so getType
        /// says nothing about the element type of the list.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static VoicemailListProperties entriesValue;
        /// <summary>
        /// Value class for this key, assigned once in the constructor and returned by getType.
        /// </summary>
        [IKVM.Attributes.SignatureAttribute("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;
        /// <summary>
        /// All ten constants in ordinal order; kept private so that values() can hand out copies.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)4122)]
        private static VoicemailListProperties[] valuesArray;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void InitializeClass() {
        }
        
        /// <summary>
        /// Private, so the ten instances built in the static constructor are the only ones; name
        /// and ordinal go to java.lang.Enum, and the value class is stored locally.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.SignatureAttribute("(Ljava/lang/Class<*>;)V")]
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                40, 106, 103})]
        private VoicemailListProperties(string name, int ordinal, global::java.lang.Class type) : 
                base(name, ordinal) {
            VoicemailListProperties self = this;
            this.type = type;
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Returns a new ten-element array on each call, starting with startBefore and ending with
        /// entries, so callers cannot reorder or null out the shared list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)32)]
        public static VoicemailListProperties[] values() {
            return ((VoicemailListProperties[])(VoicemailListProperties.valuesArray.Clone()));
        }
        
        /// <summary>
        /// Matches the exact camel-case name: valueOf("countLimit") returns countLimitValue with
        /// ordinal 7, while "countlimit", "COUNT_LIMIT" or null make java.lang.Enum.valueOf throw.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)32)]
        public static VoicemailListProperties valueOf(string name) {
            return ((VoicemailListProperties)(global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<VoicemailListProperties>.Value, name)));
        }
        
        /// <summary>
        /// Returns the class chosen at construction; for example, startAfter gives Date, countLimit
        /// gives Integer and entries gives List.
        /// </summary>
        [IKVM.Attributes.SignatureAttribute("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType() {
            return this.type;
        }
        
        /// <summary>
        /// Constants are created in the order that fixes ordinals 0 to 9, and valuesArray is filled
        /// only after all ten exist so that it holds no nulls. Inserting a key in the middle shifts
        /// every later ordinal, and that shift must be repeated in __Enum.
        /// </summary>
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 176, 181, 245, 70, 245, 71, 245, 70, 245, 70, 245, 70, 245, 70, 245, 
                70, 245, 70, 246, 10})]
        static VoicemailListProperties() {
            VoicemailListProperties.startBeforeValue = new VoicemailListProperties("startBefore", 0, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
            VoicemailListProperties.startAfterValue = new VoicemailListProperties("startAfter", 1, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
            VoicemailListProperties.mailboxRestrictionValue = new VoicemailListProperties("mailboxRestriction", 2, ikvm.@internal.ClassLiteral<string>.Value);
            VoicemailListProperties.folderRestrictionValue = new VoicemailListProperties("folderRestriction", 3, ikvm.@internal.ClassLiteral<string>.Value);
            VoicemailListProperties.orderPropertyValue = new VoicemailListProperties("orderProperty", 4, ikvm.@internal.ClassLiteral<string>.Value);
            VoicemailListProperties.orderDirectionValue = new VoicemailListProperties("orderDirection", 5, ikvm.@internal.ClassLiteral<string>.Value);
            VoicemailListProperties.countOffsetValue = new VoicemailListProperties("countOffset", 6, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            VoicemailListProperties.countLimitValue = new VoicemailListProperties("countLimit", 7, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            VoicemailListProperties.totalCountValue = new VoicemailListProperties("totalCount", 8, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            VoicemailListProperties.entriesValue = new VoicemailListProperties("entries", 9, ikvm.@internal.ClassLiteral<global::java.util.List>.Value);
            VoicemailListProperties.valuesArray = new VoicemailListProperties[] {
                    VoicemailListProperties.startBeforeValue,
                    VoicemailListProperties.startAfterValue,
                    VoicemailListProperties.mailboxRestrictionValue,
                    VoicemailListProperties.folderRestrictionValue,
                    VoicemailListProperties.orderPropertyValue,
                    VoicemailListProperties.orderDirectionValue,
                    VoicemailListProperties.countOffsetValue,
                    VoicemailListProperties.countLimitValue,
                    VoicemailListProperties.totalCountValue,
                    VoicemailListProperties.entriesValue};
        }
        
        /// <summary>
        /// These ten properties return the cached instances, so every read of a key yields the same
        /// reference and identity comparison is enough.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static VoicemailListProperties startBefore {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return VoicemailListProperties.startBeforeValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static VoicemailListProperties startAfter {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return VoicemailListProperties.startAfterValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static VoicemailListProperties mailboxRestriction {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return VoicemailListProperties.mailboxRestrictionValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static VoicemailListProperties folderRestriction {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return VoicemailListProperties.folderRestrictionValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static VoicemailListProperties orderProperty {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return VoicemailListProperties.orderPropertyValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static VoicemailListProperties orderDirection {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return VoicemailListProperties.orderDirectionValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static VoicemailListProperties countOffset {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return VoicemailListProperties.countOffsetValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static VoicemailListProperties countLimit {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return VoicemailListProperties.countLimitValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static VoicemailListProperties totalCount {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return VoicemailListProperties.totalCountValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static VoicemailListProperties entries {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return VoicemailListProperties.entriesValue;
            }
        }
        
        /// <summary>
        /// Numbers equal the ordinals from the static constructor, for example totalCount = 8 and
        /// entries = 9; both lists must change together.
        /// </summary>
        [System.Serializable]
        [IKVM.Attributes.HideFromJavaAttribute]
        public enum __Enum : int {
            
            startBefore = 0,
            
            startAfter = 1,
            
            mailboxRestriction = 2,
            
            folderRestriction = 3,
            
            orderProperty = 4,
            
            orderDirection = 5,
            
            countOffset = 6,
            
            countLimit = 7,
            
            totalCount = 8,
            
            entries = 9,
        }
    }
}
