/*
 * Defines three redirect setting types as java.lang.Enum singletons: ALWAYS, BUSY and TIMEOUT,
 * with ordinals 0, 1 and 2. The static constructor creates them in that order and then collects
 * them into a private array. values() returns a copy of that array and valueOf() finds a constant
 * by its upper-case name. A nested .NET enum repeats the names with numbers equal to the ordinals.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.runtime;

namespace de.cyteren.integration.uci.java.v30.values
{
    /// <summary>
    /// Described to Java as a final enum. The class is sealed and its constructor private, so the
    /// constants below are fixed at three.
    /// </summary>
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum), Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/RedirectSettingType;>;")]
    [Serializable()]
    public sealed class RedirectSettingType : global::java.lang.Enum
    {
        /// <summary>
        /// Backing field for ALWAYS, set once in the static constructor and exposed through the
        /// ALWAYS property.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType alwaysValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType busyValue;
        /// <summary>
        /// Backing field for TIMEOUT, the last constant, with ordinal 2.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType timeoutValue;
        /// <summary>
        /// The three constants in ordinal order. The array stays private and is handed out only as
        /// a clone.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType[] allValues;
        
        /// <summary>
        /// Assigns the three fields first, then builds the array from them. Reversing those steps
        /// would leave null entries in allValues.
        /// </summary>
        [LineNumberTable(new byte[] {
            159, 159, 176, 240, 70, 
            240, 53
        })]
        static RedirectSettingType() {
            // Ordinals follow declaration order: ALWAYS 0, BUSY 1, TIMEOUT 2. The same numbers
            // index allValues and appear in __Enum.
            alwaysValue = new global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType("ALWAYS", 0);
            busyValue = new global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType("BUSY", 1);
            timeoutValue = new global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType("TIMEOUT", 2);
            allValues = (new global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType[] {
                    alwaysValue, 
                    busyValue, 
                    timeoutValue});
        }
        
        /// <summary>
        /// A .NET-only copy of the names, hidden from Java. Nothing here ties it to the instances,
        /// so any new type must also be added here with its ordinal.
        /// </summary>
        [Serializable()]
        [HideFromJava()]
        public enum __Enum
        {
            
            ALWAYS = 0, 
            
            BUSY = 1, 
            
            TIMEOUT = 2, 
        }
        
        /// <summary>
        /// Returns the single shared ALWAYS instance.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType ALWAYS {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType.alwaysValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType BUSY {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType.busyValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType TIMEOUT {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType.timeoutValue;
            }
        }
        
        /// <summary>
        /// Returns a fresh three-element shallow copy, so a caller that changes it cannot affect
        /// other callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(15)]
        public static global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType[] values() {
            return (global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType[])global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType.allValues.Clone();
        }
        
        /// <summary>
        /// Looks the name up through java.lang.Enum: "BUSY" returns busyValue, but "busy" matches
        /// nothing, and Java's Enum.valueOf throws IllegalArgumentException in that case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(15)]
        public static global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType valueOf(string name) {
            return ((global::de.cyteren.integration.uci.java.v30.values.RedirectSettingType)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<RedirectSettingType>.Value, name));
        }
        
        /// <summary>
        /// Passes only the name and ordinal to the base. No other per-instance data exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()V")]
        [LineNumberTable(15)]
        private RedirectSettingType(string name, int ordinal) : 
                base(name, ordinal) {
            global::System.GC.KeepAlive(this);
        }
    }
}
