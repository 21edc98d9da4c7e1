/*
 * Defines seven Java-style enum constants, each linking a name and ordinal to the java.lang.Class
 * of its value: Integer, String, Boolean or List. Static initializers build the constants in
 * order, and allValues collects them for values(). valueOf resolves names through java.lang.Enum,
 * and .NET callers reach the same instances through static properties and the nested __Enum.
 * Unlike a fixed enum, each constant's class goes through a public setType, which both the
 * constructor and outside callers can use, so the class a constant reports is shared, changeable
 * state.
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
    /// Sealed with a private constructor, so only the seven static instances exist; identity
    /// comparison distinguishes them.
    /// </summary>
    [Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/FmcPhoneProperties;>;")]
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    [Serializable]
    public sealed class FmcPhoneProperties : global::java.lang.Enum
    {
        /// <summary>
        /// fmcId and telephoneId, ordinals 0 and 1, carry java.lang.Integer. Each ordinal must
        /// equal the constant's index in allValues and its value in __Enum.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties _fmcId = new global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties("fmcId", 0, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties _telephoneId = new global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties("telephoneId", 1, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);

        /// <summary>
        /// number, ordinal 2, carries java.lang.String, and delay, ordinal 3, carries
        /// java.lang.Integer.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties _number = new global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties("number", 2, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties _delay = new global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties("delay", 3, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);

        /// <summary>
        /// active and confirm, ordinals 4 and 5, carry java.lang.Boolean.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties _active = new global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties("active", 4, ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties _confirm = new global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties("confirm", 5, ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);

        /// <summary>
        /// schedules, ordinal 6, carries the raw java.util.List class with no element type
        /// recorded.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties _schedules = new global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties("schedules", 6, ikvm.@internal.ClassLiteral<global::java.util.List>.Value);

        /// <summary>
        /// Placed after all seven constants because static initializers run in textual order;
        /// placed earlier, it would hold nulls. Its order, fmcId through schedules, is what
        /// values() returns.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties[] allValues = new global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties[]{global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties._fmcId, global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties._telephoneId, global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties._number, global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties._delay, global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties._active, global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties._confirm, global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties._schedules};

        /// <summary>
        /// Current value class of this constant, first set by the constructor through setType and
        /// replaceable later, so getType() reports whatever was assigned last.
        /// </summary>
        [Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;

        /// <summary>
        /// Read-only .NET access to the single shared instance; hidden from Java, which uses the
        /// field.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties fmcId
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties._fmcId;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties telephoneId
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties._telephoneId;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties number
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties._number;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties delay
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties._delay;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties active
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties._active;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties confirm
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties._confirm;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties schedules
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties._schedules;
            }
        }
        
        /// <summary>
        /// Same names in the same order as the constants, so the numbers 0 to 6 equal the ordinals;
        /// for example __Enum.confirm is 5, matching confirm.ordinal().
        /// </summary>
        [HideFromJava]
        [Serializable]
        public enum __Enum
        {
            fmcId,

            telephoneId,

            number,

            delay,

            active,

            confirm,

            schedules,
        }

        /// <summary>
        /// Replaces the class on this constant. Since each constant is a single shared instance,
        /// the change is seen by every caller that later calls getType() on it. No null check is
        /// made.
        /// </summary>
        [Signature("(Ljava/lang/Class<*>;)V")]
        public void setType(global::java.lang.Class type)
        {
            this.type = type;
        }

        /// <summary>
        /// Private; only the static initializers create constants. Name and ordinal are handed to
        /// java.lang.Enum for name(), toString() and ordinal().
        /// </summary>
        [Signature("(Ljava/lang/Class<*>;)V")]
        [LineNumberTable(new byte[]{159, 164, 106, 103})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private FmcPhoneProperties(string str, int num, global::java.lang.Class type) : 
                base(str, num)
        {
            // The initial class goes through setType rather than a direct field write, so anything
            // setType does also applies at construction.
            this.setType(type);
            // Keeps this instance reachable until the constructor body ends.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns a fresh copy of the seven constants in ordinal order; writing into the copy
        /// leaves allValues and later results unchanged.
        /// </summary>
        [LineNumberTable(11)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties[] values()
        {
            return (global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties[])global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties.allValues.Clone();
        }

        /// <summary>
        /// Case-sensitive lookup by exact name; for example "delay" returns the ordinal 3 constant.
        /// Per java.lang.Enum.valueOf, unknown names throw IllegalArgumentException and null throws
        /// NullPointerException.
        /// </summary>
        [LineNumberTable(11)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new static global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties valueOf(string name)
        {
            return (global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties)(object)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.FmcPhoneProperties>.Value, name);
        }

        /// <summary>
        /// Returns the class from the last setType call; before any outside call, that is the
        /// constructor's argument, for example java.lang.Boolean for active.
        /// </summary>
        [Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType()
        {
            return this.type;
        }

        /// <summary>
        /// This explicit static constructor makes C# run the field initializers above when the type
        /// is first accessed.
        /// </summary>
        [LineNumberTable(new byte[]{159, 154, 117, 117, 117, 117, 117, 117, 245, 57})]
        static FmcPhoneProperties()
        {
        }
    }
}
