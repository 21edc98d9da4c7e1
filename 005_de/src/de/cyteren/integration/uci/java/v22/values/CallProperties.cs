/*
 * Defines a fixed Java-style enumeration of eight call attributes, each paired with the Java class
 * its value is expected to have: java.util.Date for timestamp and java.lang.String for the other
 * seven. The static constructor builds every constant once, in ordinal order, and then fills the
 * private array that values() copies. valueOf resolves a name through java.lang.Enum. The
 * per-constant Class is set only in the constructor and is the only per-constant data exposed,
 * through getType.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.@java.v22.values
{
    /// <summary>
    /// The Signature naming java.lang.Enum&lt;CallProperties&gt; lets Java code treat the class as
    /// an ordinary enum. Because it is sealed and has only a private constructor, the eight
    /// constants made in the static constructor are the only instances.
    /// </summary>
    [Serializable]
    [Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/CallProperties;>;")]
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    public sealed class CallProperties : global::java.lang.Enum
    {
        /// <summary>
        /// Each property returns the static field filled by the static constructor. The order of
        /// these constants matches their ordinals, with id at 0 and groupId at 7.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static CallProperties id { [HideFromJava] get { return idValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static CallProperties state { [HideFromJava] get { return stateValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static CallProperties timestamp { [HideFromJava] get { return timestampValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static CallProperties calledNumber { [HideFromJava] get { return calledNumberValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static CallProperties calledName { [HideFromJava] get { return calledNameValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static CallProperties callerNumber { [HideFromJava] get { return callerNumberValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static CallProperties callerName { [HideFromJava] get { return callerNameValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static CallProperties groupId { [HideFromJava] get { return groupIdValue; } }
        
        /// <summary>
        /// The Modifiers attribute presents these backing fields to Java as public static final
        /// enum constants. In C# they are internal, so code outside the assembly reaches them only
        /// through the properties above.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static CallProperties idValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static CallProperties stateValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static CallProperties timestampValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static CallProperties calledNumberValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static CallProperties calledNameValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static CallProperties callerNumberValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static CallProperties callerNameValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static CallProperties groupIdValue;

        /// <summary>
        /// A Class object is set once per constant in the constructor and returned by getType. For
        /// timestamp it is java.util.Date, and for every other constant it is java.lang.String.
        /// </summary>
        [Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;

        /// <summary>
        /// Holds the constants in declaration order. It is never handed out directly, so its
        /// contents stay fixed.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static CallProperties[] allValues;

        /// <summary>
        /// name and ordinal go to java.lang.Enum, which uses them for name(), ordinal(), compareTo
        /// and valueOf lookup. Because the constructor is private, only the static constructor
        /// calls it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Class<*>;)V")]
        [LineNumberTable(new byte[] { 159, 185, 106, 103 })]
        private CallProperties(string name, int ordinal, global::java.lang.Class valueType) : base(name, ordinal)
        {
            type = valueType;
            // GC.KeepAlive keeps this instance reachable until the constructor has finished and
            // has no other effect.
            GC.KeepAlive(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(13)]
        public static CallProperties[] values()
        {
            // Clone gives a new shallow copy on each call, so a caller that reorders or overwrites
            // the returned array cannot disturb allValues or later callers. The constants
            // themselves are shared. For example, values()[2] is timestamp.
            return (CallProperties[]) allValues.Clone();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(13)]
        public static CallProperties valueOf(string name)
        {
            // Lookup is by the exact declared name, such as "callerName". A name with different
            // case, or no match, makes java.lang.Enum.valueOf throw IllegalArgumentException.
            return (CallProperties) global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<CallProperties>.Value, name);
        }

        [Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType()
        {
            // Returns the Class passed at construction, which never changes afterwards; for
            // example, timestamp.getType() is the class of java.util.Date.
            return type;
        }

        [LineNumberTable(new byte[] { 159, 157, 181, 181, 181, 181, 181, 181, 245, 70, 245, 38 })]
        static CallProperties()
        {
            // Constants are created in ordinal order and before allValues is built, because the
            // array initializer reads these fields and would store null for any not yet set.
            idValue = new CallProperties("id", 0, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            stateValue = new CallProperties("state", 1, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            timestampValue = new CallProperties("timestamp", 2, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
            calledNumberValue = new CallProperties("calledNumber", 3, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            calledNameValue = new CallProperties("calledName", 4, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            callerNumberValue = new CallProperties("callerNumber", 5, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            callerNameValue = new CallProperties("callerName", 6, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            groupIdValue = new CallProperties("groupId", 7, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            // A constant added above must also be placed here at its ordinal position, or values()
            // will not return it.
            allValues = new CallProperties[]
            {
                idValue, stateValue, timestampValue, calledNumberValue, calledNameValue, callerNumberValue, 
                callerNameValue, groupIdValue
            };
        }
    }
}
