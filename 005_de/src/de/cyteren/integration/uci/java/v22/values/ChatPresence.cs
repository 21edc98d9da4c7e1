/*
 * Models six chat presence states as a Java-style enum that holds no data beyond name and ordinal.
 * The static constructor creates UNAVAILABLE through DO_NOT_DISTURB with ordinals 0 to 5 and then
 * collects them into valuesArray, which values() copies out. valueOf maps an exact upper-case name
 * back to the shared instance, and the public properties expose each instance. The nested __Enum
 * repeats the same ordinals as ordinary .NET enum values.
 */
namespace de.cyteren.integration.uci.java.v22.values {
    [System.Serializable]
    [IKVM.Attributes.SignatureAttribute("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/ChatPresence;>;")]
    [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16433)]
    public sealed class ChatPresence : global::java.lang.Enum {
        /// <summary>
        /// Instance for UNAVAILABLE with ordinal 0; it is assigned once in the static constructor
        /// and returned by the UNAVAILABLE property.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static ChatPresence unavailableValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static ChatPresence availableValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static ChatPresence freeForChatValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static ChatPresence awayValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static ChatPresence extendedAwayValue;
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        internal static ChatPresence doNotDisturbValue;
        /// <summary>
        /// All six constants in ordinal order; the array is never handed out directly.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)4122)]
        private static ChatPresence[] valuesArray;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Runtime.CompilerServices.SpecialName]
        public static void InitializeClass() {
        }
        
        /// <summary>
        /// Private, so no presence values exist beyond the six built in the static constructor;
        /// only the name and the ordinal are passed up to java.lang.Enum.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.SignatureAttribute("()V")]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)8)]
        private ChatPresence(string name, int ordinal) : 
                base(name, ordinal) {
            System.GC.KeepAlive(this);
        }
        
        /// <summary>
        /// Clones on every call, so callers may sort or overwrite the returned six-element array
        /// without affecting later calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)8)]
        public static ChatPresence[] values() {
            return ((ChatPresence[])(ChatPresence.valuesArray.Clone()));
        }
        
        /// <summary>
        /// Matches the exact constant name, including underscores and case:
        /// valueOf("FREE_FOR_CHAT") returns freeForChatValue, whereas "free_for_chat" or
        /// "FreeForChat" make java.lang.Enum.valueOf throw, as does null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [IKVM.Attributes.LineNumberTableAttribute((ushort)8)]
        public static ChatPresence valueOf(string name) {
            return ((ChatPresence)(global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<ChatPresence>.Value, name)));
        }
        
        /// <summary>
        /// The order of the six constructions fixes the ordinals, and java.lang.Enum compares
        /// constants by ordinal, so AVAILABLE sorts before AWAY; valuesArray is filled last because
        /// it needs every field already set.
        /// </summary>
        [IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 151, 112, 112, 112, 112, 112, 240, 58})]
        static ChatPresence() {
            ChatPresence.unavailableValue = new ChatPresence("UNAVAILABLE", 0);
            ChatPresence.availableValue = new ChatPresence("AVAILABLE", 1);
            ChatPresence.freeForChatValue = new ChatPresence("FREE_FOR_CHAT", 2);
            ChatPresence.awayValue = new ChatPresence("AWAY", 3);
            ChatPresence.extendedAwayValue = new ChatPresence("EXTENDED_AWAY", 4);
            ChatPresence.doNotDisturbValue = new ChatPresence("DO_NOT_DISTURB", 5);
            ChatPresence.valuesArray = new ChatPresence[] {
                    ChatPresence.unavailableValue,
                    ChatPresence.availableValue,
                    ChatPresence.freeForChatValue,
                    ChatPresence.awayValue,
                    ChatPresence.extendedAwayValue,
                    ChatPresence.doNotDisturbValue};
        }
        
        /// <summary>
        /// The property accessors return the cached instances, so two reads of UNAVAILABLE give the
        /// same reference and identity comparison works.
        /// </summary>
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static ChatPresence UNAVAILABLE {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return ChatPresence.unavailableValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static ChatPresence AVAILABLE {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return ChatPresence.availableValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static ChatPresence FREE_FOR_CHAT {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return ChatPresence.freeForChatValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static ChatPresence AWAY {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return ChatPresence.awayValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static ChatPresence EXTENDED_AWAY {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return ChatPresence.extendedAwayValue;
            }
        }
        
        [IKVM.Attributes.ModifiersAttribute((IKVM.Attributes.Modifiers)16409)]
        public static ChatPresence DO_NOT_DISTURB {
            [IKVM.Attributes.HideFromJavaAttribute]
            get {
                return ChatPresence.doNotDisturbValue;
            }
        }
        
        /// <summary>
        /// These numbers mirror the ordinals from the static constructor; for example, AWAY = 3
        /// matches new ChatPresence("AWAY", 3), and the two lists must be kept in step.
        /// </summary>
        [System.Serializable]
        [IKVM.Attributes.HideFromJavaAttribute]
        public enum __Enum : int {
            
            UNAVAILABLE = 0,
            
            AVAILABLE = 1,
            
            FREE_FOR_CHAT = 2,
            
            AWAY = 3,
            
            EXTENDED_AWAY = 4,
            
            DO_NOT_DISTURB = 5,
        }
    }
}
