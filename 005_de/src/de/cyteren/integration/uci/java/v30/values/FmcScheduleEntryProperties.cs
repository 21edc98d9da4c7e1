/*
 * Defines nine Java-style enum constants, each binding a name and ordinal to the java.lang.Class
 * of its value. The seven day-named constants carry Boolean, and the two time-named constants
 * carry String. Static initializers create the constants in declaration order and then fill
 * allValues, which values() copies. valueOf finds a constant by name through java.lang.Enum.
 * Static properties and the nested __Enum give .NET code the same set. The class each constant
 * reports lives in a field that the constructor sets through the public setType, and later callers
 * may change it.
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
    /// Sealed, with only a private constructor, so the nine static instances are the complete set
    /// and can be compared by reference.
    /// </summary>
    [Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v30/values/FmcScheduleEntryProperties;>;")]
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    [Serializable]
    public sealed class FmcScheduleEntryProperties : global::java.lang.Enum
    {
        /// <summary>
        /// monday, ordinal 0, is the first of seven consecutive day constants, ordinals 0 to 6,
        /// each carrying java.lang.Boolean. The ordinal passed here must equal the constant's index
        /// in allValues and its value in __Enum.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties _monday = new global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties("monday", 0, ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties _tuesday = new global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties("tuesday", 1, ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties _wednesday = new global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties("wednesday", 2, ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties _thursday = new global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties("thursday", 3, ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties _friday = new global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties("friday", 4, ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties _saturday = new global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties("saturday", 5, ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);

        /// <summary>
        /// sunday closes the day constants at ordinal 6, so the day constants' ordinals run from
        /// monday at 0 to sunday at 6.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties _sunday = new global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties("sunday", 6, ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value);

        /// <summary>
        /// timeBegin and timeEnd, ordinals 7 and 8, carry java.lang.String rather than a date or
        /// time class, so their text format is not fixed by this type.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties _timeBegin = new global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties("timeBegin", 7, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties _timeEnd = new global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties("timeEnd", 8, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);

        /// <summary>
        /// Declared after all nine constants because C# runs static initializers top to bottom;
        /// placed earlier, it would capture null entries. Its order, monday through timeEnd, is the
        /// order values() reports.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties[] allValues = new global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties[]{global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._monday, global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._tuesday, global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._wednesday, global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._thursday, global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._friday, global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._saturday, global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._sunday, global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._timeBegin, global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._timeEnd};

        /// <summary>
        /// Value class of the constant, first set through setType in the constructor. Because
        /// setType is public, this field may later hold a different class than the one declared
        /// above.
        /// </summary>
        [Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class type;

        /// <summary>
        /// Read-only .NET access that returns the same shared instance on every call; the getter is
        /// hidden from Java, which reaches the field directly.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties monday
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._monday;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties tuesday
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._tuesday;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties wednesday
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._wednesday;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties thursday
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._thursday;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties friday
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._friday;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties saturday
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._saturday;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties sunday
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._sunday;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties timeBegin
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._timeBegin;
            }
        }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties timeEnd
        {
            [HideFromJava]
            get
            {
                return global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties._timeEnd;
            }
        }
        
        /// <summary>
        /// Mirrors the nine names in constant order, so its default values 0 to 8 equal the
        /// ordinals; for example __Enum.sunday is 6 and __Enum.timeEnd is 8. A new constant must be
        /// added here at the same position to keep the numbers aligned.
        /// </summary>
        [HideFromJava]
        [Serializable]
        public enum __Enum
        {
            monday,

            tuesday,

            wednesday,

            thursday,

            friday,

            saturday,

            sunday,

            timeBegin,

            timeEnd,
        }

        /// <summary>
        /// Overwrites the class held by this shared constant, so every later getType() call on it,
        /// from any caller, returns the new class. Null is accepted without a check.
        /// </summary>
        [Signature("(Ljava/lang/Class<*>;)V")]
        public void setType(global::java.lang.Class type)
        {
            this.type = type;
        }

        /// <summary>
        /// Private, so only the static initializers above create constants. java.lang.Enum keeps
        /// the name and ordinal for name(), toString(), ordinal() and compareTo().
        /// </summary>
        [Signature("(Ljava/lang/Class<*>;)V")]
        [LineNumberTable(new byte[]{159, 165, 106, 103})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private FmcScheduleEntryProperties(string str, int num, global::java.lang.Class type) : 
                base(str, num)
        {
            // Routes the initial class through setType, so construction and later changes store
            // the class the same way.
            this.setType(type);
            // Keeps the instance reachable until the end of the constructor body.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Returns a new array holding all nine constants in ordinal order; changing it leaves
        /// allValues and the results of later calls untouched.
        /// </summary>
        [LineNumberTable(10)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties[] values()
        {
            // A shallow clone: the array is new, but its elements are the shared constants, so a
            // setType call on an element still affects every caller.
            return (global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties[])global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties.allValues.Clone();
        }

        /// <summary>
        /// Looks up a constant by exact, case-sensitive name; for example "friday" returns the
        /// ordinal 4 constant, while "Friday" matches nothing.
        /// </summary>
        [LineNumberTable(10)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new static global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties valueOf(string name)
        {
            // Per java.lang.Enum.valueOf, a name matching no constant throws
            // IllegalArgumentException and a null name throws NullPointerException. The class
            // literal selects this enum type, and the cast through object narrows the result.
            return (global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties)(object)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.java.v30.values.FmcScheduleEntryProperties>.Value, name);
        }

        /// <summary>
        /// Returns the most recently stored class; unless setType was called from outside, that is
        /// java.lang.Boolean for the day constants and java.lang.String for timeBegin and timeEnd.
        /// </summary>
        [Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType()
        {
            return this.type;
        }

        /// <summary>
        /// Under C# rules, this explicit static constructor, though empty, makes the field
        /// initializers run on the first access to the type.
        /// </summary>
        [LineNumberTable(new byte[]{159, 153, 117, 117, 117, 117, 117, 117, 117, 117, 245, 
  55})]
        static FmcScheduleEntryProperties()
        {
        }
    }
}
