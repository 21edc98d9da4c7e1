/*
 * Defines three voicemail folders as java.lang.Enum singletons, named "INBOX", "Private" and
 * "Old", with ordinals 0 to 2. The static constructor creates them, then collects them into a
 * private array in ordinal order. values() returns a copy of that array and valueOf() resolves a
 * folder by its exact name. A nested .NET enum mirrors the names with the same numbers.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.runtime;

namespace de.cyteren.integration.uci.java.v30.values
{
    /// <summary>
    /// Described to Java as a final enum. The class is sealed and its constructor private, so only
    /// the three folders below exist.
    /// </summary>
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum), Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/VoicemailListEntryFolder;>;")]
    [Serializable()]
    public sealed class VoicemailListEntryFolder : global::java.lang.Enum
    {
        /// <summary>
        /// Backing field for INBOX, ordinal 0, set once in the static constructor.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder inboxValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder privateValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder oldValue;
        /// <summary>
        /// The three folders in ordinal order; values() hands out clones of it.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder[] allValues;
        
        /// <summary>
        /// Assigns the fields before building the array from them, so the array never holds nulls.
        /// </summary>
        [LineNumberTable(new byte[] {
            159, 159, 176, 176, 240, 
            56
        })]
        static VoicemailListEntryFolder() {
            // Folder names use mixed case: "INBOX" is all upper case, while "Private" and "Old"
            // are capitalised words. name() returns these exact strings.
            inboxValue = new global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder("INBOX", 0);
            privateValue = new global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder("Private", 1);
            oldValue = new global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder("Old", 2);
            allValues = (new global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder[] {
                    inboxValue, 
                    privateValue, 
                    oldValue});
        }
        
        /// <summary>
        /// A .NET mirror hidden from Java; its numbers equal the ordinals, and it must be kept in
        /// step by hand when folders change.
        /// </summary>
        [Serializable()]
        [HideFromJava()]
        public enum __Enum
        {
            
            INBOX = 0, 
            
            Private = 1, 
            
            Old = 2, 
        }
        
        /// <summary>
        /// Returns the shared INBOX instance, so reference equality identifies the folder.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder INBOX {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder.inboxValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder Private {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder.privateValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder Old {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder.oldValue;
            }
        }
        
        /// <summary>
        /// Each call returns a new three-element array with the shared folder instances.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(15)]
        public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder[] values() {
            return (global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder[])global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder.allValues.Clone();
        }
        
        /// <summary>
        /// Matching is case-sensitive on the mixed-case names: "Private" returns privateValue, but
        /// "PRIVATE" or "inbox" match nothing, and Java's Enum.valueOf throws
        /// IllegalArgumentException for them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(15)]
        public static global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder valueOf(string name) {
            return ((global::de.cyteren.integration.uci.java.v30.values.VoicemailListEntryFolder)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<VoicemailListEntryFolder>.Value, name));
        }
        
        /// <summary>
        /// Private, and it stores nothing beyond the name and ordinal held by java.lang.Enum.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()V")]
        [LineNumberTable(15)]
        private VoicemailListEntryFolder(string name, int ordinal) : 
                base(name, ordinal) {
            global::System.GC.KeepAlive(this);
        }
    }
}
