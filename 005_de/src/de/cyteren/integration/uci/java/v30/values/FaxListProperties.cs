/*
 * Defines a closed set of Java-style enum constants, each pairing a name and an ordinal with the
 * java.lang.Class of the value it stands for, usable from both Java and .NET code. Static field
 * initializers build the ten instances in declaration order, and a private array then gathers
 * them. values() copies that array, and valueOf resolves a name through java.lang.Enum.valueOf.
 * Public static properties give .NET callers the same singleton instances, and the nested __Enum
 * mirrors the names with numbers equal to the ordinals. Each constant's class is fixed in the
 * constructor and read back through getType().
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
    /// Sealed and with only a private constructor, so the ten static instances are the only values
    /// that exist and can be compared by reference, as with any Java enum.
    /// </summary>
    [Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/FaxListProperties;>;")]
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    [Serializable]
    public sealed class FaxListProperties : global::java.lang.Enum
    {
        /// <summary>
        /// Ordinal 0; receivedBefore and receivedAfter both carry java.util.Date as their value
        /// class. The number passed here must match the constant's position in allValues and in
        /// __Enum, because ordinal() and compareTo() from java.lang.Enum use it.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties _receivedBefore = new global::de.cyteren.integration.uci.java.v30.values.FaxListProperties("receivedBefore", 0, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties _receivedAfter = new global::de.cyteren.integration.uci.java.v30.values.FaxListProperties("receivedAfter", 1, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);

        /// <summary>
        /// folderRestriction, groupRestriction, orderProperty and orderDirection, ordinals 2 to 5,
        /// all carry java.lang.String.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties _folderRestriction = new global::de.cyteren.integration.uci.java.v30.values.FaxListProperties("folderRestriction", 2, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties _groupRestriction = new global::de.cyteren.integration.uci.java.v30.values.FaxListProperties("groupRestriction", 3, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties _orderProperty = new global::de.cyteren.integration.uci.java.v30.values.FaxListProperties("orderProperty", 4, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties _orderDirection = new global::de.cyteren.integration.uci.java.v30.values.FaxListProperties("orderDirection", 5, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties _countOffset = new global::de.cyteren.integration.uci.java.v30.values.FaxListProperties("countOffset", 6, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);

        /// <summary>
        /// countOffset, countLimit and totalCount, ordinals 6 to 8, carry java.lang.Integer. For
        /// example, valueOf("countLimit") yields this instance, whose ordinal() is 7 and whose
        /// getType() returns the Integer class.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties _countLimit = new global::de.cyteren.integration.uci.java.v30.values.FaxListProperties("countLimit", 7, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties _totalCount = new global::de.cyteren.integration.uci.java.v30.values.FaxListProperties("totalCount", 8, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);

        /// <summary>
        /// Last constant, ordinal 9; it carries the raw java.util.List class, so the element type
        /// of the list is not recorded anywhere in this type.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties _entries = new global::de.cyteren.integration.uci.java.v30.values.FaxListProperties("entries", 9, ikvm.@internal.ClassLiteral<global::java.util.List>.Value);

        /// <summary>
        /// Declared after every constant because C# runs static field initializers in textual
        /// order. If this line were moved above a constant, that slot would hold null. Its order is
        /// the order values() reports, and it matches ordinals 0 to 9.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties[] allValues = new global::de.cyteren.integration.uci.java.v30.values.FaxListProperties[]{global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._receivedBefore, global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._receivedAfter, global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._folderRestriction, global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._groupRestriction, global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._orderProperty, global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._orderDirection, global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._countOffset, global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._countLimit, global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._totalCount, global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._entries};

        /// <summary>
        /// Value class for this constant, assigned once in the constructor and never reassigned in
        /// this type; the Signature attribute describes it to Java as Class&lt;?&gt;.
        /// </summary>
        [Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;

        /// <summary>
        /// Gives .NET callers read-only access to the static field; every call returns the same
        /// instance. The getter is hidden from Java, where the Modifiers attribute on the field
        /// marks it public static final.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties receivedBefore
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._receivedBefore;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties receivedAfter
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._receivedAfter;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties folderRestriction
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._folderRestriction;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties groupRestriction
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._groupRestriction;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties orderProperty
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._orderProperty;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties orderDirection
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._orderDirection;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties countOffset
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._countOffset;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties countLimit
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._countLimit;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties totalCount
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._totalCount;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties entries
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FaxListProperties._entries;
            }
        }
        
        /// <summary>
        /// Plain .NET enum with the same names in the same order, so its default numbering 0 to 9
        /// equals each constant's ordinal; for example __Enum.countLimit is 7, like
        /// countLimit.ordinal(). Adding a constant means adding its name here at the same position
        /// to keep the numbers aligned.
        /// </summary>
        [HideFromJava]
        [Serializable]
        public enum __Enum
        {
            receivedBefore,

            receivedAfter,

            folderRestriction,

            groupRestriction,

            orderProperty,

            orderDirection,

            countOffset,

            countLimit,

            totalCount,

            entries,
        }

        /// <summary>
        /// Private, so only the static initializers above create instances. The name and ordinal go
        /// to java.lang.Enum, which uses them for name(), toString() and ordinal(). No check is
        /// made on type, so null would be stored as is.
        /// </summary>
        [Signature("(Ljava/lang/Class<*>;)V")]
        [LineNumberTable(new byte[]{29, 106, 103})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private FaxListProperties(string str, int num, global::java.lang.Class type) : 
                base(str, num)
        {
            this.type = type;
            // GC.KeepAlive keeps this instance reachable until the end of the constructor body; it
            // does not change any field.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns a fresh array of all ten constants in ordinal order, so a caller that overwrites
        /// or sorts the result leaves the shared array and later calls unaffected.
        /// </summary>
        [LineNumberTable(21)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties[] values()
        {
            // Clone makes a shallow copy: the array is new but its elements are the same singleton
            // instances.
            return (global::de.cyteren.integration.uci.java.v30.values.FaxListProperties[])global::de.cyteren.integration.uci.java.v30.values.FaxListProperties.allValues.Clone();
        }

        /// <summary>
        /// Finds a constant by its exact, case-sensitive name; for example "totalCount" gives the
        /// ordinal 8 instance. As java.lang.Enum.valueOf is specified, an unknown name throws
        /// IllegalArgumentException and a null name throws NullPointerException.
        /// </summary>
        [LineNumberTable(21)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new static global::de.cyteren.integration.uci.java.v30.values.FaxListProperties valueOf(string name)
        {
            // The class literal tells java.lang.Enum which enum type to search. The cast through
            // object turns the general java.lang.Enum result into this type.
            return (global::de.cyteren.integration.uci.java.v30.values.FaxListProperties)(object)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.FaxListProperties>.Value, name);
        }

        /// <summary>
        /// Returns the class given at construction, for example java.util.Date for receivedBefore
        /// or java.util.List for entries.
        /// </summary>
        [Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType()
        {
            return this.type;
        }

        /// <summary>
        /// Under C# rules, an explicit static constructor, even an empty one, makes the static
        /// field initializers above run at the first access to this type rather than at an earlier
        /// point the runtime may pick.
        /// </summary>
        [LineNumberTable(new byte[]{159, 165, 181, 245, 70, 245, 71, 245, 70, 245, 70, 245, 
  70, 245, 70, 245, 70, 245, 70, 246, 10})]
        static FaxListProperties()
        {
        }
    }
}
