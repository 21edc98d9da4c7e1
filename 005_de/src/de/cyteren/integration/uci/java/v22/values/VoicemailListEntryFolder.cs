/*
 * Defines a Java-style enumeration of three constants, INBOX, PRIVATE and OLD, built on
 * java.lang.Enum with ordinals 0, 1 and 2. The static constructor creates them and then stores
 * them in ordinal order in a private array. values() returns copies of that array, and valueOf
 * resolves an exact name through java.lang.Enum. The properties return the same shared objects,
 * and __Enum lists the names in the same order.
 */
using System;

namespace de.cyteren.integration.uci.java.v22.values
{
    [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/VoicemailListEntryFolder;>;")]
    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum | global::IKVM.Attributes.Modifiers.Public)]
    [Serializable]
    public sealed partial class VoicemailListEntryFolder : global::java.lang.Enum
    {
        /// <summary>
        /// Holds INBOX, ordinal 0. It is set once in the static constructor and read through the
        /// INBOX property.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder cwx;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder cwy;
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        internal readonly static global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder cwz;
        /// <summary>
        /// Holds the three constants in ordinal order. Only clones of it are handed out.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
        private static global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder[] cxa;
        
        /// <summary>
        /// The private constructor means the three constants below are the only instances. a is the
        /// name and b the ordinal, both passed straight to java.lang.Enum.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Signature("()V")]
        [global::IKVM.Attributes.LineNumberTable((ushort)25)]
        private VoicemailListEntryFolder(string a, int b)
            : base((string)a, (int)b)
        {
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns a shallow copy. For example, values().Length is 3 and values()[2] is OLD.
        /// Overwriting an element affects only the caller's copy.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable((ushort)25)]
        public static global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder[] values()
        {
            return (global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder[])cxa.Clone();
        }

        /// <summary>
        /// The lookup is exact and case-sensitive. valueOf("PRIVATE") returns the PRIVATE constant,
        /// while "Private" matches none and java.lang.Enum.valueOf throws.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable((ushort)25)]
        public static global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder valueOf(string name)
        {
            return (global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder)(object)global::java.lang.Enum.valueOf((global::java.lang.Class)ikvm.@internal.ClassLiteral<de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder>.Value, (string)name);
        }
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 
		159, 169, 176, 176, 240, 56
	})]
        static VoicemailListEntryFolder()
        {
            cwx = new global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder("INBOX", 0);
            cwy = new global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder("PRIVATE", 1);
            cwz = new global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder("OLD", 2);
            // Built only after all three fields are assigned; earlier it would contain nulls.
            cxa = new de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder[] { (global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder)cwx, (global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder)cwy, (global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder)cwz };
        }

        /// <summary>
        /// Returns the shared field. HideFromJava keeps this getter out of the Java view of the
        /// class.
        /// </summary>
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder INBOX {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder.cwx;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder PRIVATE {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder.cwy;
            }
        }
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder OLD {
            [global::IKVM.Attributes.HideFromJava]
            get {
                return de.cyteren.integration.uci.java.v22.values.VoicemailListEntryFolder.cwz;
            }
        }
        /// <summary>
        /// The members get the values 0 to 2 from declaration order, matching the ordinals passed
        /// above. Keep both lists in the same order.
        /// </summary>
        [global::System.Serializable]
        [global::IKVM.Attributes.HideFromJava]
        public enum __Enum
        {
            INBOX,
            PRIVATE,
            OLD
        }

    }
}
