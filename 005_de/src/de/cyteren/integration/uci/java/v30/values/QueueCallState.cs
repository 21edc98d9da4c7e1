/*
 * Defines four call states as java.lang.Enum singletons: waiting, ringing, connected and exited,
 * with ordinals 0 to 3. The static constructor creates each instance once and then copies them
 * into a private array in ordinal order. values() returns a copy of that array and valueOf() looks
 * a state up by its exact name. A nested .NET enum repeats the names with matching numbers.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using ikvm.runtime;

namespace de.cyteren.integration.uci.java.v30.values
{
    /// <summary>
    /// Described to Java as a final enum over itself. The class is sealed and its constructor
    /// private, so the four states built below are the only instances.
    /// </summary>
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum), Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/QueueCallState;>;")]
    [Serializable()]
    public sealed class QueueCallState : global::java.lang.Enum
    {
        /// <summary>
        /// Backing field for waiting, assigned once in the static constructor and read by the
        /// waiting property.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.QueueCallState waitingValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.QueueCallState ringingValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.QueueCallState connectedValue;
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.QueueCallState exitedValue;
        /// <summary>
        /// States in ordinal order, kept private; values() hands out clones of it.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static global::de.cyteren.integration.uci.java.v30.values.QueueCallState[] allValues;
        
        /// <summary>
        /// Creates the states before building the array. The fields must be set first, or the array
        /// would hold nulls.
        /// </summary>
        [LineNumberTable(new byte[] {
            159, 155, 208, 208, 208, 
            240, 48
        })]
        static QueueCallState() {
            // Ordinals run 0 to 3 in declaration order, and each equals the state's index in
            // allValues and its __Enum number. For example, connectedValue has ordinal 2 and
            // __Enum.connected = 2.
            waitingValue = new global::de.cyteren.integration.uci.java.v30.values.QueueCallState("waiting", 0);
            ringingValue = new global::de.cyteren.integration.uci.java.v30.values.QueueCallState("ringing", 1);
            connectedValue = new global::de.cyteren.integration.uci.java.v30.values.QueueCallState("connected", 2);
            exitedValue = new global::de.cyteren.integration.uci.java.v30.values.QueueCallState("exited", 3);
            allValues = (new global::de.cyteren.integration.uci.java.v30.values.QueueCallState[] {
                    waitingValue, 
                    ringingValue, 
                    connectedValue, 
                    exitedValue});
        }
        
        /// <summary>
        /// A .NET-only mirror of the states, hidden from Java. No code here converts between it and
        /// the instances, so a new state has to be added in both places with the same number.
        /// </summary>
        [Serializable()]
        [HideFromJava()]
        public enum __Enum
        {
            
            waiting = 0, 
            
            ringing = 1, 
            
            connected = 2, 
            
            exited = 3, 
        }
        
        /// <summary>
        /// Returns the shared singleton, so a reference comparison is enough to test for waiting.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.QueueCallState waiting {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.QueueCallState.waitingValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.QueueCallState ringing {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.QueueCallState.ringingValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.QueueCallState connected {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.QueueCallState.connectedValue;
            }
        }
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.QueueCallState exited {
            [HideFromJava()]
            get {
                return global::de.cyteren.integration.uci.java.v30.values.QueueCallState.exitedValue;
            }
        }
        
        /// <summary>
        /// Each call returns a new four-element shallow copy. Changes a caller makes to that array
        /// do not reach allValues.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(9)]
        public static global::de.cyteren.integration.uci.java.v30.values.QueueCallState[] values() {
            return (global::de.cyteren.integration.uci.java.v30.values.QueueCallState[])global::de.cyteren.integration.uci.java.v30.values.QueueCallState.allValues.Clone();
        }
        
        /// <summary>
        /// Matches case-sensitively against the lower-case names given to the constructor, so
        /// "ringing" returns ringingValue while "RINGING" does not match. Java's Enum.valueOf
        /// throws IllegalArgumentException when no name matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(9)]
        public static global::de.cyteren.integration.uci.java.v30.values.QueueCallState valueOf(string name) {
            return ((global::de.cyteren.integration.uci.java.v30.values.QueueCallState)(object)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<QueueCallState>.Value, name));
        }
        
        /// <summary>
        /// Only the name and ordinal are stored, both in java.lang.Enum; this type has no fields of
        /// its own per instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()V")]
        [LineNumberTable(9)]
        private QueueCallState(string name, int ordinal) : 
                base(name, ordinal) {
            global::System.GC.KeepAlive(this);
        }
    }
}
