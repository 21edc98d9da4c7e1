/*
 * Defines a Java-style enumeration with two constants, INBOUND and OUTBOUND, built on
 * java.lang.Enum so that Java and C# code share the same instances. The static constructor creates
 * both instances with ordinals 0 and 1 and stores them in that order in a private array. values()
 * hands out copies of that array, and valueOf finds a constant by its exact name. The properties
 * expose the same two objects to C# code, and the nested __Enum repeats the names in the same
 * order.
 */
using System;

namespace de.cyteren.integration.uci.java.v22.values
{
    [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/CallListEntryDirection;>;")]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
    [Serializable]
    public sealed partial class CallListEntryDirection : global::java.lang.Enum
    {
        /// <summary>
        /// Holds the INBOUND instance. It is assigned once in the static constructor and returned
        /// by the INBOUND property, so reference comparisons against it are reliable.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.CallListEntryDirection cxc;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.CallListEntryDirection cxd;
        /// <summary>
        /// Lists all constants in ordinal order, INBOUND at index 0 and OUTBOUND at index 1. It is
        /// never returned directly, only cloned.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static global::de.cyteren.integration.uci.java.v22.values.CallListEntryDirection[] cxe;
        
        /// <summary>
        /// The constructor is private, so the two objects made in the static constructor are the
        /// only instances. a is the constant's name and b its ordinal, both passed unchanged to
        /// java.lang.Enum.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("()V")]
        [global::IKVM.Attributes.LineNumberTable((ushort)25)]
        private CallListEntryDirection(string a, int b)
            : base((string)a, (int)b)
        {
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns a shallow copy of the array, so a caller that overwrites an element changes only
        /// its own copy. The elements are still the shared constants.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable((ushort)25)]
        public static global::de.cyteren.integration.uci.java.v22.values.CallListEntryDirection[] values()
        {
            return (global::de.cyteren.integration.uci.java.v22.values.CallListEntryDirection[])cxe.Clone();
        }

        /// <summary>
        /// The lookup is exact and case-sensitive. valueOf("OUTBOUND") returns the same object as
        /// the OUTBOUND property, while "outbound" matches no constant and java.lang.Enum.valueOf
        /// throws.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable((ushort)25)]
        public static global::de.cyteren.integration.uci.java.v22.values.CallListEntryDirection valueOf(string name)
        {
            return (global::de.cyteren.integration.uci.java.v22.values.CallListEntryDirection)(object)global::java.lang.Enum.valueOf((global::java.lang.Class)ikvm.@internal.ClassLiteral<de.cyteren.integration.uci.java.v22.values.CallListEntryDirection>.Value, (string)name);
        }
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 
		159, 169, 176, 240, 59
	})]
        static CallListEntryDirection()
        {
            cxc = new global::de.cyteren.integration.uci.java.v22.values.CallListEntryDirection("INBOUND", 0);
            cxd = new global::de.cyteren.integration.uci.java.v22.values.CallListEntryDirection("OUTBOUND", 1);
            // Built after both constants exist; creating it earlier would store nulls.
            cxe = new de.cyteren.integration.uci.java.v22.values.CallListEntryDirection[] { (global::de.cyteren.integration.uci.java.v22.values.CallListEntryDirection)cxc, (global::de.cyteren.integration.uci.java.v22.values.CallListEntryDirection)cxd };
        }

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.CallListEntryDirection INBOUND {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.CallListEntryDirection.cxc;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.CallListEntryDirection OUTBOUND {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.CallListEntryDirection.cxd;
            }
        }
        /// <summary>
        /// The members take the values 0 and 1 from declaration order, which matches the ordinals
        /// given above. Reordering either list breaks that match.
        /// </summary>
        [global::System.Serializable]
        [global::IKVM.Attributes.HideFromJava]
        public enum __Enum
        {
            INBOUND,
            OUTBOUND
        }

    }
}
