/*
 * Defines a fixed Java-style enumeration of ten voicemail list entry attributes, each carrying the
 * Java class of its value and a default OrderDirection. The value class is java.util.Date for
 * startTime, java.lang.Integer for duration, and java.lang.String for the other eight. Every
 * constant uses OrderDirection.cym as its default direction except startTime, which uses
 * OrderDirection.cyn. The static constructor builds the constants once, in ordinal order, then
 * fills the private array that values() copies. valueOf finds a constant by its exact name, and
 * the two getters return what the constructor stored.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.@java.v22.values
{
    /// <summary>
    /// The class is sealed and has only a private constructor, so the ten constants made in the
    /// static constructor are the only instances.
    /// </summary>
    [Serializable]
    [Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/VoicemailListEntryProperties;>;")]
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    public sealed class VoicemailListEntryProperties : global::java.lang.Enum
    {
        /// <summary>
        /// Each property returns a static field that the static constructor sets; id has ordinal 0
        /// and groupId ordinal 9.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static VoicemailListEntryProperties id { [HideFromJava] get { return idValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static VoicemailListEntryProperties mailboxId { [HideFromJava] get { return mailboxIdValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static VoicemailListEntryProperties mailboxName { [HideFromJava] get { return mailboxNameValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static VoicemailListEntryProperties folder { [HideFromJava] get { return folderValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static VoicemailListEntryProperties calledNumber { [HideFromJava] get { return calledNumberValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static VoicemailListEntryProperties callerNumber { [HideFromJava] get { return callerNumberValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static VoicemailListEntryProperties callDescription { [HideFromJava] get { return callDescriptionValue; } }

        /// <summary>
        /// startTime is the only constant whose default direction is OrderDirection.cyn rather than
        /// OrderDirection.cym.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static VoicemailListEntryProperties startTime { [HideFromJava] get { return startTimeValue; } }

        /// <summary>
        /// duration is the only constant whose value class is java.lang.Integer.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static VoicemailListEntryProperties duration { [HideFromJava] get { return durationValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static VoicemailListEntryProperties groupId { [HideFromJava] get { return groupIdValue; } }
        
        /// <summary>
        /// The Modifiers attribute presents these internal fields to Java as public static final
        /// enum constants. C# code outside the assembly reaches them through the properties.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static VoicemailListEntryProperties idValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static VoicemailListEntryProperties mailboxIdValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static VoicemailListEntryProperties mailboxNameValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static VoicemailListEntryProperties folderValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static VoicemailListEntryProperties calledNumberValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static VoicemailListEntryProperties callerNumberValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static VoicemailListEntryProperties callDescriptionValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static VoicemailListEntryProperties startTimeValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static VoicemailListEntryProperties durationValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static VoicemailListEntryProperties groupIdValue;

        /// <summary>
        /// The default direction is stored per constant by the constructor and returned unchanged
        /// by getDefaultOrderDirection; nothing in this class changes it later.
        /// </summary>
        private OrderDirection defaultOrderDirection;

        /// <summary>
        /// The class of the value this attribute holds, set once by the constructor and returned by
        /// getType.
        /// </summary>
        [Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;

        /// <summary>
        /// Holds the ten constants in ordinal order; only copies of it leave the class.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static VoicemailListEntryProperties[] allValues;

        /// <summary>
        /// name and ordinal go to java.lang.Enum, and the direction and value class are stored in
        /// fields. The argument order is direction first, then class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lde/cyteren/integration/uci/java/v22/values/OrderDirection;Ljava/lang/Class<*>;)V")]
        [LineNumberTable(new byte[] { 24, 106, 103, 104 })]
        private VoicemailListEntryProperties(string name, int ordinal, OrderDirection orderDirection, global::java.lang.Class valueType) : base(name, ordinal)
        {
            defaultOrderDirection = orderDirection;
            type = valueType;
            GC.KeepAlive(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(30)]
        public static VoicemailListEntryProperties[] values()
        {
            // Each call returns a new shallow copy, so callers cannot change allValues. For
            // example, values()[7] is startTime.
            return (VoicemailListEntryProperties[]) allValues.Clone();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(30)]
        public static VoicemailListEntryProperties valueOf(string name)
        {
            // Only the exact declared spelling, such as "callerNumber", matches; any other string
            // makes java.lang.Enum.valueOf throw IllegalArgumentException.
            return (VoicemailListEntryProperties) global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<VoicemailListEntryProperties>.Value, name);
        }

        public OrderDirection getDefaultOrderDirection()
        {
            // For example, startTime.getDefaultOrderDirection() returns OrderDirection.cyn, and
            // folder.getDefaultOrderDirection() returns OrderDirection.cym.
            return defaultOrderDirection;
        }

        [Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType()
        {
            // For example, duration.getType() returns the class of java.lang.Integer, and
            // startTime.getType() returns that of java.util.Date.
            return type;
        }

        [LineNumberTable(new byte[] { 159, 174, 186, 186, 250, 70, 186, 186, 186, 250, 70, 186, 250, 70, 251, 26 })]
        static VoicemailListEntryProperties()
        {
            // Constants are created in ordinal order, 0 to 9, before allValues, because its
            // initializer reads these fields and would store null for any not yet set.
            idValue = new VoicemailListEntryProperties("id", 0, OrderDirection.cym, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            mailboxIdValue = new VoicemailListEntryProperties("mailboxId", 1, OrderDirection.cym, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            mailboxNameValue = new VoicemailListEntryProperties("mailboxName", 2, OrderDirection.cym, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            folderValue = new VoicemailListEntryProperties("folder", 3, OrderDirection.cym, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            calledNumberValue = new VoicemailListEntryProperties("calledNumber", 4, OrderDirection.cym, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            callerNumberValue = new VoicemailListEntryProperties("callerNumber", 5, OrderDirection.cym, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            callDescriptionValue = new VoicemailListEntryProperties("callDescription", 6, OrderDirection.cym, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            startTimeValue = new VoicemailListEntryProperties("startTime", 7, OrderDirection.cyn, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
            durationValue = new VoicemailListEntryProperties("duration", 8, OrderDirection.cym, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            groupIdValue = new VoicemailListEntryProperties("groupId", 9, OrderDirection.cym, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            // A new constant added above must also be listed here at its ordinal position, or
            // values() will not return it.
            allValues = new VoicemailListEntryProperties[]
            {
                idValue, mailboxIdValue, mailboxNameValue, folderValue, calledNumberValue, callerNumberValue, callDescriptionValue, startTimeValue, durationValue, 
                groupIdValue
            };
        }
    }
}
