/*
 * Defines a Java-style enumeration of six named keys, each paired with the java.lang.Class its
 * value is expected to have. Three keys map to java.lang.String, one to java.util.Date and two to
 * java.lang.Integer. The static constructor creates every constant with name, ordinal and class,
 * then gathers them in ordinal order into a private array. values() returns copies of that array,
 * valueOf resolves an exact name to one of the shared constants, and getType reads back the class
 * stored for it. The properties return the same instances to C# code, and __Enum repeats the names
 * in the same order.
 */
using System;

namespace de.cyteren.integration.uci.java.v22.values
{
    [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/FaxProperties;>;")]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
    [Serializable]
    public sealed partial class FaxProperties : global::java.lang.Enum
    {
        /// <summary>
        /// cwp is the id constant, ordinal 0, typed as String. Each of the six internal fields is
        /// written once in the static constructor and read by the property with the matching name.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.FaxProperties cwp;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.FaxProperties cwq;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.FaxProperties cwr;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.FaxProperties cws;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.FaxProperties cwt;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.FaxProperties cwu;
        /// <summary>
        /// Set only in the constructor and read only by getType. Its Java signature is the wildcard
        /// Class&lt;?&gt;.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;
        /// <summary>
        /// Holds all six constants in ordinal order. Only clones of it leave the class.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static global::de.cyteren.integration.uci.java.v22.values.FaxProperties[] cwv;
        
        /// <summary>
        /// a is passed as the name, b as the ordinal and c is kept as the value class. The private
        /// constructor limits the instances to the six built below.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)V")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 
		159, 173, 106, 103
	})]
        private FaxProperties(string a, int b, global::java.lang.Class c)
            : base((string)a, (int)b)
        {
            this.type = c;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns a shallow copy each call. For example, values().Length is 6 and values()[2] is
        /// timestamp. Writing into the returned array leaves the stored order intact.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(10)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxProperties[] values()
        {
            return (global::de.cyteren.integration.uci.java.v22.values.FaxProperties[])cwv.Clone();
        }

        /// <summary>
        /// Matching is exact and case-sensitive. valueOf("sentPages") gives the sentPages constant,
        /// while "SentPages" matches none and java.lang.Enum.valueOf throws.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(10)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxProperties valueOf(string name)
        {
            return (global::de.cyteren.integration.uci.java.v22.values.FaxProperties)(object)global::java.lang.Enum.valueOf((global::java.lang.Class)ikvm.@internal.ClassLiteral<de.cyteren.integration.uci.java.v22.values.FaxProperties>.Value, (string)name);
        }

        /// <summary>
        /// Returns the class given at construction. For example, timestamp.getType() is the
        /// java.util.Date class and totalPages.getType() the java.lang.Integer class.
        /// </summary>
        [global::IKVM.Attributes.Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType()
        {
            return this.type;
        }
        /// <summary>
        /// Runs once before first use of a static member, so the properties and values() always see
        /// assigned fields.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 
		159, 154, 181, 181, 181, 181, 181, 245, 47
	})]
        static FaxProperties()
        {
            // id and state, ordinals 0 and 1, are both String-typed.
            cwp = new global::de.cyteren.integration.uci.java.v22.values.FaxProperties("id", 0, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            cwq = new global::de.cyteren.integration.uci.java.v22.values.FaxProperties("state", 1, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            // timestamp, ordinal 2, is the only Date-typed key.
            cwr = new global::de.cyteren.integration.uci.java.v22.values.FaxProperties("timestamp", 2, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
            cws = new global::de.cyteren.integration.uci.java.v22.values.FaxProperties("calledNumber", 3, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            // sentPages and totalPages, ordinals 4 and 5, are the two Integer-typed keys.
            cwt = new global::de.cyteren.integration.uci.java.v22.values.FaxProperties("sentPages", 4, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            cwu = new global::de.cyteren.integration.uci.java.v22.values.FaxProperties("totalPages", 5, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            // Must follow the six assignments; placing it earlier would fill the array, and every
            // later copy, with nulls.
            cwv = new de.cyteren.integration.uci.java.v22.values.FaxProperties[] { (global::de.cyteren.integration.uci.java.v22.values.FaxProperties)cwp, (global::de.cyteren.integration.uci.java.v22.values.FaxProperties)cwq, (global::de.cyteren.integration.uci.java.v22.values.FaxProperties)cwr, (global::de.cyteren.integration.uci.java.v22.values.FaxProperties)cws, (global::de.cyteren.integration.uci.java.v22.values.FaxProperties)cwt, (global::de.cyteren.integration.uci.java.v22.values.FaxProperties)cwu };
        }

        /// <summary>
        /// Returns the internal field. HideFromJava keeps this getter out of the Java view, which
        /// reaches the constant as a field instead.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxProperties id {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.FaxProperties.cwp;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxProperties state {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.FaxProperties.cwq;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxProperties timestamp {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.FaxProperties.cwr;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxProperties calledNumber {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.FaxProperties.cws;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxProperties sentPages {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.FaxProperties.cwt;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxProperties totalPages {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.FaxProperties.cwu;
            }
        }
        /// <summary>
        /// Members get the values 0 to 5 from declaration order, matching the ordinals above.
        /// Reordering one list without the other breaks that match.
        /// </summary>
        [global::System.Serializable]
        [global::IKVM.Attributes.HideFromJava]
        public enum __Enum
        {
            id,
            state,
            timestamp,
            calledNumber,
            sentPages,
            totalPages
        }

    }
}
