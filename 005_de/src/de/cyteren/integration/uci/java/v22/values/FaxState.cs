/*
 * Defines a fixed Java-style enumeration of nine fax states, from WAITING through FAILED, with no
 * data beyond the name and ordinal held by java.lang.Enum. The static constructor makes each
 * constant once, in ordinal order, and then fills the private array that values() copies. valueOf
 * looks a constant up by its exact name. Because each state exists as a single instance, reference
 * equality between two FaxState values is the same as equality of their names.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.@java.v22.values
{
    /// <summary>
    /// The class is sealed and has only a private constructor, so the nine constants made in the
    /// static constructor are the only FaxState instances.
    /// </summary>
    [Serializable]
    [Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/FaxState;>;")]
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    public sealed class FaxState : global::java.lang.Enum
    {
        /// <summary>
        /// Property names match the upper-case names stored in each constant, so WAITING.name() is
        /// "WAITING" and valueOf needs that same spelling.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FaxState WAITING { [HideFromJava] get { return waitingValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FaxState NOFILE { [HideFromJava] get { return noFileValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FaxState PROCEEDING { [HideFromJava] get { return proceedingValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FaxState NOANSWER { [HideFromJava] get { return noAnswerValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FaxState BUSY { [HideFromJava] get { return busyValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FaxState SENDING { [HideFromJava] get { return sendingValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FaxState NOFAX { [HideFromJava] get { return noFaxValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FaxState SENT { [HideFromJava] get { return sentValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FaxState FAILED { [HideFromJava] get { return failedValue; } }
        
        /// <summary>
        /// The Modifiers attribute gives these backing fields Java public static final enum
        /// modifiers. In C# they are internal, so outside C# code reads them through the
        /// properties.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FaxState waitingValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FaxState noFileValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FaxState proceedingValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FaxState noAnswerValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FaxState busyValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FaxState sendingValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FaxState noFaxValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FaxState sentValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FaxState failedValue;

        /// <summary>
        /// Kept private and handed out only as a copy, so its order, WAITING at 0 to FAILED at 8,
        /// cannot be changed by callers.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static FaxState[] allValues;

        /// <summary>
        /// Passes name and ordinal to java.lang.Enum, which stores them for name(), ordinal() and
        /// compareTo; nothing else is kept per state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()V")]
        [LineNumberTable(10)]
        private FaxState(string name, int ordinal) : base(name, ordinal)
        {
            GC.KeepAlive(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        public static FaxState[] values()
        {
            // Each call returns a fresh shallow copy. For example, values().Length is 9 and
            // values()[7] is SENT.
            return (FaxState[]) allValues.Clone();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        public static FaxState valueOf(string name)
        {
            // An unknown or differently cased name, such as "sent", makes java.lang.Enum.valueOf
            // throw IllegalArgumentException.
            return (FaxState) global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<FaxState>.Value, name);
        }

        [LineNumberTable(new byte[] { 159, 156, 240, 69, 240, 69, 240, 69, 240, 69, 240, 69, 240, 69, 240, 69, 240, 69, 
            240, 20 })]
        static FaxState()
        {
            // Ordinals run 0 to 8 in this order, so compareTo places WAITING before SENDING and
            // SENT before FAILED.
            waitingValue = new FaxState("WAITING", 0);
            noFileValue = new FaxState("NOFILE", 1);
            proceedingValue = new FaxState("PROCEEDING", 2);
            noAnswerValue = new FaxState("NOANSWER", 3);
            busyValue = new FaxState("BUSY", 4);
            sendingValue = new FaxState("SENDING", 5);
            noFaxValue = new FaxState("NOFAX", 6);
            sentValue = new FaxState("SENT", 7);
            failedValue = new FaxState("FAILED", 8);
            // Built after all nine fields are set, so no entry is null. A new state must be added
            // both above and here.
            allValues = new FaxState[]
            {
                waitingValue, noFileValue, proceedingValue, noAnswerValue, busyValue, sendingValue, 
                noFaxValue, sentValue, failedValue
            };
        }
    }
}
