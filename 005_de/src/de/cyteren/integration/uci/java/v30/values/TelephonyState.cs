/*
 * Defines five telephony states as java.lang.Enum singletons: UNAVAILABLE, AVAILABLE, RINGING,
 * ACTIVE and QUEUE_PAUSE, with ordinals 0 to 4. The static constructor creates each state once,
 * then stores all of them in a private array in that order. values() returns a copy of the array
 * and valueOf() resolves a state from its exact name. The nested __Enum gives .NET code the same
 * names with numbers equal to the ordinals.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.runtime;

namespace de.cyteren.integration.uci.java.v30.values
{
    /// <summary>
    /// Described to Java as a final enum over itself. The class is sealed and its constructor
    /// private, so the five states below are the full set.
    /// </summary>
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum), Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/TelephonyState;>;")]
    [Serializable()]
    public sealed class TelephonyState : global::java.lang.Enum
    {
        /// <summary>
        /// Backing field for UNAVAILABLE, ordinal 0, assigned only in the static constructor.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.TelephonyState unavailableValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.TelephonyState availableValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.TelephonyState ringingValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.TelephonyState activeValue;
        /// <summary>
        /// Backing field for the state named "QUEUE_PAUSE". The field name drops the underscore,
        /// but name() and valueOf() use the underscored string.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.TelephonyState queuePauseValue;
        /// <summary>
        /// All five states in ordinal order, private so that only copies leave the class.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static global::de.cyteren.integration.uci.java.v30.values.TelephonyState[] allValues;
        
        /// <summary>
        /// Creates the states first and builds the array afterwards, so every slot refers to a
        /// constructed instance rather than null.
        /// </summary>
        [LineNumberTable(new byte[] {
            159, 152, 112, 112, 112, 
            112, 240, 59
        })]
        static TelephonyState() {
            // Ordinals rise by one in declaration order. UNAVAILABLE is 0 and QUEUE_PAUSE is 4,
            // matching both the allValues index and the __Enum numbers.
            unavailableValue = new global::de.cyteren.integration.uci.java.v30.values.TelephonyState("UNAVAILABLE", 0);
            availableValue = new global::de.cyteren.integration.uci.java.v30.values.TelephonyState("AVAILABLE", 1);
            ringingValue = new global::de.cyteren.integration.uci.java.v30.values.TelephonyState("RINGING", 2);
            activeValue = new global::de.cyteren.integration.uci.java.v30.values.TelephonyState("ACTIVE", 3);
            // The string "QUEUE_PAUSE" is the constant's Java name; valueOf("QUEUE_PAUSE") returns
            // this instance.
            queuePauseValue = new global::de.cyteren.integration.uci.java.v30.values.TelephonyState("QUEUE_PAUSE", 4);
            allValues = (new global::de.cyteren.integration.uci.java.v30.values.TelephonyState[] {
                    unavailableValue, 
                    availableValue, 
                    ringingValue, 
                    activeValue, 
                    queuePauseValue});
        }
        
        /// <summary>
        /// A .NET mirror of the states, hidden from Java, with numbers matching the ordinals. No
        /// code here converts between it and the instances, so a new state has to be added to both
        /// with the same number.
        /// </summary>
        [Serializable()]
        [HideFromJava()]
        public enum __Enum
        {
            
            UNAVAILABLE = 0, 
            
            AVAILABLE = 1, 
            
            RINGING = 2, 
            
            ACTIVE = 3, 
            
            /// <summary>
            /// Matches the ordinal 4 given to queuePauseValue.
            /// </summary>
            QUEUE_PAUSE = 4, 
        }
        
        /// <summary>
        /// Returns the shared UNAVAILABLE instance. Because each state exists once, comparing
        /// references is enough to test it.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.TelephonyState UNAVAILABLE {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.TelephonyState.unavailableValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.TelephonyState AVAILABLE {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.TelephonyState.availableValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.TelephonyState RINGING {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.TelephonyState.ringingValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.TelephonyState ACTIVE {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.TelephonyState.activeValue;
            }
        }
        
        /// <summary>
        /// Returns queuePauseValue. The property keeps the underscore of the state's name.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.TelephonyState QUEUE_PAUSE {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.TelephonyState.queuePauseValue;
            }
        }
        
        /// <summary>
        /// Returns a new five-element shallow copy of allValues on each call. The elements are the
        /// shared singletons, but the array belongs to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(9)]
        public static global::de.cyteren.integration.uci.java.v30.values.TelephonyState[] values() {
            return (global::de.cyteren.integration.uci.java.v30.values.TelephonyState[])global::de.cyteren.integration.uci.java.v30.values.TelephonyState.allValues.Clone();
        }
        
        /// <summary>
        /// Matching is exact and case-sensitive against the constructor names: "ACTIVE" returns
        /// activeValue, while "Active" or "QUEUEPAUSE" find nothing, and Java's Enum.valueOf throws
        /// IllegalArgumentException for those.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(9)]
        public static global::de.cyteren.integration.uci.java.v30.values.TelephonyState valueOf(string name) {
            return ((global::de.cyteren.integration.uci.java.v30.values.TelephonyState)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<TelephonyState>.Value, name));
        }
        
        /// <summary>
        /// Private, so the static constructor is the only place that creates states. The name and
        /// ordinal are kept by java.lang.Enum.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()V")]
        [LineNumberTable(9)]
        private TelephonyState(string name, int ordinal) : 
                base(name, ordinal) {
            global::System.GC.KeepAlive(this);
        }
    }
}
