/*
 * Defines a Java-style enumeration of ten named keys, each tied to the java.lang.Class of the
 * value it stands for. Two keys map to java.util.Date, four to java.lang.String, three to
 * java.lang.Integer and one to java.util.List. The static constructor builds every constant with
 * its name, ordinal and class, then collects them in ordinal order into a private array that
 * values() copies. Callers can resolve a key from its exact name with valueOf and then ask getType
 * which class a matching value should have. The public properties return the same shared instances
 * as the internal fields, and the nested __Enum repeats the names in the same order.
 */
using System;

namespace de.cyteren.integration.uci.java.v22.values
{
    [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/FaxListProperties;>;")]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
    [Serializable]
    public sealed partial class FaxListProperties : global::java.lang.Enum
    {
        /// <summary>
        /// This is the first of ten internal constant fields. Each is assigned exactly once in the
        /// static constructor and returned by the property of the same name. cwd is receivedBefore,
        /// ordinal 0, whose type is java.util.Date.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties cwd;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties cwe;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties cwf;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties cwg;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties cwh;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties cwi;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties cwj;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties cwk;
        /// <summary>
        /// cwl is totalCount (ordinal 8). The next field, cwm, is entries (ordinal 9), the only
        /// constant typed with a collection class rather than a single-value class.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties cwl;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties cwm;
        /// <summary>
        /// Holds the class of the value for each constant and is set once by the constructor. The
        /// signature attribute presents it to Java as Class&lt;?&gt;. The enum only reports this
        /// class through getType and does not inspect any value itself.
        /// </summary>
        [global::IKVM.Attributes.Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;
        /// <summary>
        /// Holds all ten constants in ordinal order. values() returns clones, so this array itself
        /// is never handed out.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties[] cwn;
        
        /// <summary>
        /// a becomes the name, b the ordinal and c the value class. Because the constructor is
        /// private, the ten constants made in the static constructor are the only instances.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("(Ljava/lang/Class<*>;)V")]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 
		40, 106, 103
	})]
        private FaxListProperties(string a, int b, global::java.lang.Class c)
            : base((string)a, (int)b)
        {
            this.type = c;
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns a shallow copy. For example, values().Length is 10 and values()[7] is the
        /// countLimit constant. Replacing an element in the returned array does not affect later
        /// calls.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(32)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties[] values()
        {
            return (global::de.cyteren.integration.uci.java.v22.values.FaxListProperties[])cwn.Clone();
        }

        /// <summary>
        /// The lookup through java.lang.Enum.valueOf is exact and case-sensitive.
        /// valueOf("countLimit") returns the countLimit constant, while "CountLimit" or
        /// "count_limit" match nothing and cause an exception.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(32)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties valueOf(string name)
        {
            return (global::de.cyteren.integration.uci.java.v22.values.FaxListProperties)(object)global::java.lang.Enum.valueOf((global::java.lang.Class)ikvm.@internal.ClassLiteral<de.cyteren.integration.uci.java.v22.values.FaxListProperties>.Value, (string)name);
        }

        /// <summary>
        /// Returns the class fixed at construction. For example, countOffset.getType() yields the
        /// java.lang.Integer class and receivedAfter.getType() the java.util.Date class. The result
        /// is a Java Class object, not a System.Type.
        /// </summary>
        [global::IKVM.Attributes.Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType()
        {
            return this.type;
        }
        /// <summary>
        /// Runs once before any static member is used, so the properties and values() never see
        /// unset fields.
        /// </summary>
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 
		159, 176, 181, 245, 70, 245, 71, 245, 70, 245, 
		70, 245, 70, 245, 70, 245, 70, 245, 70, 246, 
		10
	})]
        static FaxListProperties()
        {
            // The two date bounds come first, with ordinals 0 and 1. The ordinal passed here must
            // equal the constant's index in the array built at the end and its position in __Enum.
            cwd = new global::de.cyteren.integration.uci.java.v22.values.FaxListProperties("receivedBefore", 0, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
            cwe = new global::de.cyteren.integration.uci.java.v22.values.FaxListProperties("receivedAfter", 1, ikvm.@internal.ClassLiteral<global::java.util.Date>.Value);
            // Four String-typed keys follow, with ordinals 2 to 5.
            cwf = new global::de.cyteren.integration.uci.java.v22.values.FaxListProperties("folderRestriction", 2, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            cwg = new global::de.cyteren.integration.uci.java.v22.values.FaxListProperties("groupRestriction", 3, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            cwh = new global::de.cyteren.integration.uci.java.v22.values.FaxListProperties("orderProperty", 4, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            cwi = new global::de.cyteren.integration.uci.java.v22.values.FaxListProperties("orderDirection", 5, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            // Three Integer-typed keys use ordinals 6 to 8: countOffset, countLimit and
            // totalCount.
            cwj = new global::de.cyteren.integration.uci.java.v22.values.FaxListProperties("countOffset", 6, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            cwk = new global::de.cyteren.integration.uci.java.v22.values.FaxListProperties("countLimit", 7, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            cwl = new global::de.cyteren.integration.uci.java.v22.values.FaxListProperties("totalCount", 8, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            // The last constant, ordinal 9, is typed with the raw java.util.List class, so getType
            // reports only that the value is a list and nothing about its elements.
            cwm = new global::de.cyteren.integration.uci.java.v22.values.FaxListProperties("entries", 9, ikvm.@internal.ClassLiteral<global::java.util.List>.Value);
            // Filled only after all ten fields are assigned. Moving this line up would put nulls
            // into the array and therefore into every copy from values().
            cwn = new de.cyteren.integration.uci.java.v22.values.FaxListProperties[] { (global::de.cyteren.integration.uci.java.v22.values.FaxListProperties)cwd, (global::de.cyteren.integration.uci.java.v22.values.FaxListProperties)cwe, (global::de.cyteren.integration.uci.java.v22.values.FaxListProperties)cwf, (global::de.cyteren.integration.uci.java.v22.values.FaxListProperties)cwg, (global::de.cyteren.integration.uci.java.v22.values.FaxListProperties)cwh, (global::de.cyteren.integration.uci.java.v22.values.FaxListProperties)cwi, (global::de.cyteren.integration.uci.java.v22.values.FaxListProperties)cwj, (global::de.cyteren.integration.uci.java.v22.values.FaxListProperties)cwk, (global::de.cyteren.integration.uci.java.v22.values.FaxListProperties)cwl, (global::de.cyteren.integration.uci.java.v22.values.FaxListProperties)cwm };
        }

        /// <summary>
        /// Each property returns its internal field. HideFromJava on the getter keeps the accessor
        /// out of the Java view of the class, where the Modifiers attribute presents the constant
        /// as a public static final field.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties receivedBefore {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.FaxListProperties.cwd;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties receivedAfter {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.FaxListProperties.cwe;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties folderRestriction {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.FaxListProperties.cwf;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties groupRestriction {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.FaxListProperties.cwg;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties orderProperty {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.FaxListProperties.cwh;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties orderDirection {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.FaxListProperties.cwi;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties countOffset {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.FaxListProperties.cwj;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties countLimit {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.FaxListProperties.cwk;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties totalCount {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.FaxListProperties.cwl;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.FaxListProperties entries {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.FaxListProperties.cwm;
            }
        }
        /// <summary>
        /// C# mirror of the ten names. Members get the values 0 to 9 from declaration order, the
        /// same as the ordinals above, so entries is 9 here and at values()[9].
        /// </summary>
        [global::System.Serializable]
        [global::IKVM.Attributes.HideFromJava]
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
            entries
        }

    }
}
