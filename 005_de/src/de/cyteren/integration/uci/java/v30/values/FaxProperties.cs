/*
 * Defines six Java-style enum constants, each tying a name and ordinal to the java.lang.Class of
 * its value: String, Date or Integer. Static initializers create the instances in order, and
 * allValues then collects them. values() hands out a copy of that collection, and valueOf finds a
 * constant by name through java.lang.Enum. The .NET properties and the nested __Enum expose the
 * same set to .NET callers. getType() returns the class stored by the constructor.
 */
namespace de.cyteren.integration.uci.java.v30.values
{
    #region
    
    using System;
    using System.Runtime.CompilerServices;
    
    using global::IKVM.Attributes;
    
    using global::java.lang;
    
    #endregion
    
    /// <summary>
    /// Sealed with a private constructor, so the six static instances are the whole set of values
    /// and reference comparison is enough to tell them apart.
    /// </summary>
    [Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/FaxProperties;>;")]
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    [Serializable]
    public sealed class FaxProperties : global::java.lang.Enum
    {
        /// <summary>
        /// Ordinals 0 and 1, id and state, carry java.lang.String. Each ordinal here must equal the
        /// constant's index in allValues and its number in __Enum.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FaxProperties _id = new global::de.cyteren.integration.uci.java.v30.values.FaxProperties("id", 0, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FaxProperties _state = new global::de.cyteren.integration.uci.java.v30.values.FaxProperties("state", 1, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);

        /// <summary>
        /// timestamp, ordinal 2, is the only constant here whose value class is java.util.Date.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FaxProperties _timestamp = new global::de.cyteren.integration.uci.java.v30.values.FaxProperties("timestamp", 2, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FaxProperties _calledNumber = new global::de.cyteren.integration.uci.java.v30.values.FaxProperties("calledNumber", 3, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);

        /// <summary>
        /// sentPages and totalPages, ordinals 4 and 5, carry java.lang.Integer; getType() on either
        /// returns the Integer class.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FaxProperties _sentPages = new global::de.cyteren.integration.uci.java.v30.values.FaxProperties("sentPages", 4, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FaxProperties _totalPages = new global::de.cyteren.integration.uci.java.v30.values.FaxProperties("totalPages", 5, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);

        /// <summary>
        /// Must follow all six constants, since static initializers run top to bottom and an
        /// earlier position would capture null entries. Its order, id through totalPages, is the
        /// order values() returns.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static global::de.cyteren.integration.uci.java.v30.values.FaxProperties[] allValues = new global::de.cyteren.integration.uci.java.v30.values.FaxProperties[]{global::de.cyteren.integration.uci.java.v30.values.FaxProperties._id, global::de.cyteren.integration.uci.java.v30.values.FaxProperties._state, global::de.cyteren.integration.uci.java.v30.values.FaxProperties._timestamp, global::de.cyteren.integration.uci.java.v30.values.FaxProperties._calledNumber, global::de.cyteren.integration.uci.java.v30.values.FaxProperties._sentPages, global::de.cyteren.integration.uci.java.v30.values.FaxProperties._totalPages};

        /// <summary>
        /// Set only by the constructor; this type offers no setter, so each constant's class stays
        /// as constructed.
        /// </summary>
        [Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;

        /// <summary>
        /// Read-only .NET access to the shared constant; the getter is hidden from Java, which
        /// reaches the field directly.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FaxProperties id
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FaxProperties._id;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FaxProperties state
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FaxProperties._state;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FaxProperties timestamp
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FaxProperties._timestamp;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FaxProperties calledNumber
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FaxProperties._calledNumber;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FaxProperties sentPages
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FaxProperties._sentPages;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FaxProperties totalPages
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FaxProperties._totalPages;
            }
        }
        
        /// <summary>
        /// Names in the same order as the constants, so the default values 0 to 5 equal the
        /// ordinals; for example __Enum.timestamp is 2, as is timestamp.ordinal().
        /// </summary>
        [HideFromJava]
        [Serializable]
        public enum __Enum
        {
            id,

            state,

            timestamp,

            calledNumber,

            sentPages,

            totalPages,
        }

        /// <summary>
        /// Only the static initializers call this. The name and ordinal are stored by
        /// java.lang.Enum for name(), toString() and ordinal().
        /// </summary>
        [Signature("(Ljava/lang/Class<*>;)V")]
        [LineNumberTable(new byte[]{159, 179, 106, 103})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private FaxProperties(string str, int num, global::java.lang.Class type) : 
                base(str, num)
        {
            this.type = type;
            // Keeps the new instance reachable until the constructor body ends.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns a new array of the six constants in ordinal order; changing it leaves allValues
        /// untouched, though the elements are the shared instances.
        /// </summary>
        [LineNumberTable(16)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new static global::de.cyteren.integration.uci.java.v30.values.FaxProperties[] values()
        {
            return (global::de.cyteren.integration.uci.java.v30.values.FaxProperties[])global::de.cyteren.integration.uci.java.v30.values.FaxProperties.allValues.Clone();
        }

        /// <summary>
        /// Exact, case-sensitive lookup; for example "sentPages" returns the ordinal 4 constant.
        /// Per java.lang.Enum.valueOf, an unknown name throws IllegalArgumentException and null
        /// throws NullPointerException.
        /// </summary>
        [LineNumberTable(16)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new static global::de.cyteren.integration.uci.java.v30.values.FaxProperties valueOf(string name)
        {
            return (global::de.cyteren.integration.uci.java.v30.values.FaxProperties)(object)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.FaxProperties>.Value, name);
        }

        /// <summary>
        /// For example, timestamp returns the java.util.Date class and calledNumber returns the
        /// java.lang.String class.
        /// </summary>
        [Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType()
        {
            return this.type;
        }

        /// <summary>
        /// With this explicit static constructor present, C# runs the field initializers when the
        /// type is first accessed.
        /// </summary>
        [LineNumberTable(new byte[]{159, 160, 181, 181, 181, 181, 181, 245, 47})]
        static FaxProperties()
        {
        }
    }
}
