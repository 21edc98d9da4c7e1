/*
 * Defines fourteen call-list entry properties as java.lang.Enum singletons. Each one carries a
 * default OrderDirection and the java.lang.Class of the values that property holds. The static
 * constructor creates every instance once, with ordinals 0 through 13, and then gathers them into
 * a private array in the same order. The public static properties and values() read those fields,
 * and valueOf() finds a constant by name through the base Enum lookup. The nested __Enum repeats
 * the same names and numbers for .NET callers. The constructor is private, so the instances built
 * here are the only ones.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.runtime;

namespace de.cyteren.integration.uci.java.v30.values
{
    /// <summary>
    /// The Modifiers and Signature attributes describe the type to the Java side as a public final
    /// enum over itself. The .NET class is sealed, so no subclass can add constants.
    /// </summary>
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum), Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/CallListEntryProperties;>;")]
    [Serializable()]
    public sealed class CallListEntryProperties : global::java.lang.Enum
    {
        /// <summary>
        /// Backing field for the id constant, assigned once in the static constructor. It is
        /// internal in .NET but flagged public static final through Modifiers, and .NET code
        /// reaches it through the id property.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties idValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties calledNumberValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties callerNumberValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties callDescriptionValue;
        /// <summary>
        /// Backing field for startTime, the only constant built with OrderDirection.cwr and with
        /// java.util.Date as its type.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties startTimeValue;
        /// <summary>
        /// Backing field for duration, the only constant whose type is java.lang.Integer.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties durationValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties directionValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties resultValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties voicemailIdValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties groupIdValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties callerJabberIdValue;
        /// <summary>
        /// Backing field for calledBack, the only constant whose type is java.lang.Boolean.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties calledBackValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties commentValue;
        /// <summary>
        /// Backing field for answeredBy, the last constant: ordinal 13 and the final slot of
        /// allValues.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties answeredByValue;
        /// <summary>
        /// Per-instance default sort direction, set only by the constructor and returned by
        /// getDefaultOrderDirection. What cwq and cwr mean is defined in OrderDirection.
        /// </summary>
        private global::de.cyteren.integration.uci.java.v30.values.OrderDirection defaultOrderDirection;
        /// <summary>
        /// Java class of the values this property holds. Among the constants here it is String,
        /// Date, Integer or Boolean.
        /// </summary>
        [Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;
        /// <summary>
        /// All constants in ordinal order. The array is never handed out directly; values() returns
        /// a copy, so callers cannot reorder or overwrite the shared array.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties[] allValues;
        
        /// <summary>
        /// Runs once before the type is first used. Every field must be assigned before the array
        /// is built; if a field were assigned later, its slot in the array would stay null.
        /// </summary>
        [LineNumberTable(new byte[] {
            159, 171, 186, 186, 186, 
            250, 70, 186, 250, 70, 
            250, 70, 186, 250, 70, 
            251, 69, 251, 69, 251, 
            69, 251, 69, 251, 159, 
            189
        })]
        static CallListEntryProperties() {
            // The ordinal passed here is 0, and each following constant adds one. The same number
            // is the constant's position in allValues and its value in __Enum. For example,
            // durationValue gets ordinal 5, sits at allValues[5] and matches __Enum.duration = 5.
            idValue = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties("id", 0, global::de.cyteren.integration.uci.java.v30.values.OrderDirection.cwq, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            calledNumberValue = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties("calledNumber", 1, global::de.cyteren.integration.uci.java.v30.values.OrderDirection.cwq, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            callerNumberValue = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties("callerNumber", 2, global::de.cyteren.integration.uci.java.v30.values.OrderDirection.cwq, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            callDescriptionValue = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties("callDescription", 3, global::de.cyteren.integration.uci.java.v30.values.OrderDirection.cwq, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            // Unlike every other constant, startTime gets OrderDirection.cwr rather than cwq, so
            // its default sort direction differs from all the rest. Its type is java.util.Date
            // rather than a String.
            startTimeValue = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties("startTime", 4, global::de.cyteren.integration.uci.java.v30.values.OrderDirection.cwr, global::ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
            // duration is stored as a java.lang.Integer, so code that checks getType() should
            // expect Integer here, not String.
            durationValue = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties("duration", 5, global::de.cyteren.integration.uci.java.v30.values.OrderDirection.cwq, global::ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            directionValue = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties("direction", 6, global::de.cyteren.integration.uci.java.v30.values.OrderDirection.cwq, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            resultValue = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties("result", 7, global::de.cyteren.integration.uci.java.v30.values.OrderDirection.cwq, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            voicemailIdValue = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties("voicemailId", 8, global::de.cyteren.integration.uci.java.v30.values.OrderDirection.cwq, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            groupIdValue = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties("groupId", 9, global::de.cyteren.integration.uci.java.v30.values.OrderDirection.cwq, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            callerJabberIdValue = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties("callerJabberId", 10, global::de.cyteren.integration.uci.java.v30.values.OrderDirection.cwq, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            // calledBack is stored as a java.lang.Boolean.
            calledBackValue = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties("calledBack", 11, global::de.cyteren.integration.uci.java.v30.values.OrderDirection.cwq, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);
            commentValue = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties("comment", 12, global::de.cyteren.integration.uci.java.v30.values.OrderDirection.cwq, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            answeredByValue = new global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties("answeredBy", 13, global::de.cyteren.integration.uci.java.v30.values.OrderDirection.cwq, global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            // The array order must match the ordinals passed above. Adding a constant therefore
            // means adding it here, in __Enum and as a property, with the next ordinal (14).
            allValues = (new global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties[] {
                    idValue, 
                    calledNumberValue, 
                    callerNumberValue, 
                    callDescriptionValue, 
                    startTimeValue, 
                    durationValue, 
                    directionValue, 
                    resultValue, 
                    voicemailIdValue, 
                    groupIdValue, 
                    callerJabberIdValue, 
                    calledBackValue, 
                    commentValue, 
                    answeredByValue});
        }
        
        /// <summary>
        /// A plain .NET enum, hidden from Java, with the same names as the constants and numbers
        /// equal to their ordinals. Nothing in this class converts between it and the instances, so
        /// the two lists must be kept in step by hand.
        /// </summary>
        [Serializable()]
        [HideFromJava()]
        public enum __Enum
        {
            
            id = 0, 
            
            calledNumber = 1, 
            
            callerNumber = 2, 
            
            callDescription = 3, 
            
            /// <summary>
            /// Equals the ordinal given to startTimeValue, so a cast of this number matches
            /// values()[4].
            /// </summary>
            startTime = 4, 
            
            duration = 5, 
            
            direction = 6, 
            
            result = 7, 
            
            voicemailId = 8, 
            
            groupId = 9, 
            
            callerJabberId = 10, 
            
            calledBack = 11, 
            
            comment = 12, 
            
            answeredBy = 13, 
        }
        
        /// <summary>
        /// Returns the shared instance, so comparing by reference is enough to test for this
        /// constant. The getter is hidden from Java, where the field is the member exposed as
        /// public through Modifiers.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties id {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.idValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties calledNumber {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.calledNumberValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties callerNumber {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.callerNumberValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties callDescription {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.callDescriptionValue;
            }
        }
        
        /// <summary>
        /// Returns the same object as values()[4] and valueOf("startTime").
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties startTime {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.startTimeValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties duration {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.durationValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties direction {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.directionValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties result {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.resultValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties voicemailId {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.voicemailIdValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties groupId {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.groupIdValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties callerJabberId {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.callerJabberIdValue;
            }
        }
        
        /// <summary>
        /// The only property whose getType() is Boolean.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties calledBack {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.calledBackValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties comment {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.commentValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties answeredBy {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.answeredByValue;
            }
        }
        
        /// <summary>
        /// Returns a new shallow copy of allValues on each call: fourteen elements in ordinal
        /// order, each the shared singleton. A caller that writes result[0] = null changes only its
        /// own copy, not later results.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(21)]
        public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties[] values() {
            return (global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties[])global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.allValues.Clone();
        }
        
        /// <summary>
        /// Delegates to java.lang.Enum.valueOf with this type's class literal. It matches the exact
        /// name string given to the constructor: "callerJabberId" returns callerJabberIdValue, but
        /// "CallerJabberId" matches nothing, and Java's Enum.valueOf throws
        /// IllegalArgumentException for such a name. The cast goes through object because the base
        /// method returns a java.lang.Enum.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(21)]
        public static global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties valueOf(string name) {
            return ((global::de.cyteren.integration.uci.java.v30.values.CallListEntryProperties)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<CallListEntryProperties>.Value, name));
        }
        
        /// <summary>
        /// Returns the direction fixed at construction: cwr for startTime and cwq for every other
        /// constant.
        /// </summary>
        public global::de.cyteren.integration.uci.java.v30.values.OrderDirection getDefaultOrderDirection() {
            return this.defaultOrderDirection;
        }
        
        /// <summary>
        /// Returns the class fixed at construction. The Signature attribute exposes it to Java as
        /// Class&lt;?&gt;.
        /// </summary>
        [Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType() {
            return this.type;
        }
        
        /// <summary>
        /// Private, so only the static constructor can create instances. The name and ordinal go to
        /// java.lang.Enum, which uses them for name(), ordinal() and the valueOf lookup.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lde/cyteren/integration/uci/java/v30/values/OrderDirection;Ljava/lang/Class<*>;)V")]
        [LineNumberTable(new byte[] {
            46, 106, 103, 104
        })]
        private CallListEntryProperties(string name, int ordinal, global::de.cyteren.integration.uci.java.v30.values.OrderDirection defaultOrderDirection, global::java.lang.Class type) : 
                base(name, ordinal) {
            this.defaultOrderDirection = defaultOrderDirection;
            this.type = type;
            global::System.GC.KeepAlive(this);
        }
    }
}
