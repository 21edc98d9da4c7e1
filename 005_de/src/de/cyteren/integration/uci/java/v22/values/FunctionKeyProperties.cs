/*
 * Defines a fixed Java-style enumeration of seven function key attributes, each tied to the Java
 * class of its value: java.util.Map for userState, java.lang.Integer for position, and
 * java.lang.String for id, name, state, type and imageHash. The static constructor builds every
 * constant once, in ordinal order, then fills the private array that values() copies. valueOf
 * finds a constant by its exact name through java.lang.Enum, and getType returns the class given
 * at construction.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace de.cyteren.integration.uci.@java.v22.values
{
    /// <summary>
    /// The class is sealed and has only a private constructor, so the seven constants are the only
    /// instances and can be compared by reference.
    /// </summary>
    [Serializable]
    [Signature("Ljava/lang/Enum<Lde/cyteren/integration/uci/java/v22/values/FunctionKeyProperties;>;")]
    [Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
    public sealed class FunctionKeyProperties : global::java.lang.Enum
    {
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FunctionKeyProperties id { [HideFromJava] get { return idValue; } }

        /// <summary>
        /// This constant named "name" is separate from java.lang.Enum.name(); name.name() returns
        /// the string "name".
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FunctionKeyProperties name { [HideFromJava] get { return nameValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FunctionKeyProperties state { [HideFromJava] get { return stateValue; } }

        /// <summary>
        /// The constant called type is unrelated to getType; type.getType() returns the class of
        /// java.lang.String. A C# field named type would clash with this property, so the Class is
        /// kept in _type instead.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FunctionKeyProperties type { [HideFromJava] get { return typeValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FunctionKeyProperties userState { [HideFromJava] get { return userStateValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FunctionKeyProperties imageHash { [HideFromJava] get { return imageHashValue; } }

        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        public static FunctionKeyProperties position { [HideFromJava] get { return positionValue; } }
        
        /// <summary>
        /// The Modifiers attribute presents these internal fields to Java as public static final
        /// enum constants. C# callers outside the assembly go through the properties.
        /// </summary>
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FunctionKeyProperties idValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FunctionKeyProperties nameValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FunctionKeyProperties stateValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FunctionKeyProperties typeValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FunctionKeyProperties userStateValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FunctionKeyProperties imageHashValue;
        
        [Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
        internal static FunctionKeyProperties positionValue;

        /// <summary>
        /// Set once by the constructor and read only by getType.
        /// </summary>
        [Signature("Ljava/lang/Class<*>;")]
        private global::java.lang.Class _type;

        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final | Modifiers.Synthetic)]
        private static FunctionKeyProperties[] allValues;

        /// <summary>
        /// name and ordinal go to java.lang.Enum for name(), ordinal() and compareTo, and valueType
        /// goes into _type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Ljava/lang/Class<*>;)V")]
        [LineNumberTable(new byte[] { 0, 106, 103 })]
        private FunctionKeyProperties(string name, int ordinal, global::java.lang.Class valueType) : base(name, ordinal)
        {
            _type = valueType;
            GC.KeepAlive(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(13)]
        public static FunctionKeyProperties[] values()
        {
            // Returns a fresh shallow copy on each call, so callers cannot alter allValues. For
            // example, values()[6] is position.
            return (FunctionKeyProperties[]) allValues.Clone();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(13)]
        public static FunctionKeyProperties valueOf(string name)
        {
            // Needs the exact declared spelling, such as "imageHash"; any other string makes
            // java.lang.Enum.valueOf throw IllegalArgumentException.
            return (FunctionKeyProperties) global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<FunctionKeyProperties>.Value, name);
        }

        [Signature("()Ljava/lang/Class<*>;")]
        public global::java.lang.Class getType()
        {
            // Returns the class given at construction: java.util.Map for userState,
            // java.lang.Integer for position, and java.lang.String for the rest.
            return _type;
        }

        [LineNumberTable(new byte[] { 159, 157, 181, 245, 70, 245, 70, 245, 71, 245, 70, 181, 245, 31 })]
        static FunctionKeyProperties()
        {
            // The order here fixes the ordinals 0 to 6, and every field must be set before the
            // allValues initializer reads it.
            idValue = new FunctionKeyProperties("id", 0, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            nameValue = new FunctionKeyProperties("name", 1, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            stateValue = new FunctionKeyProperties("state", 2, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            typeValue = new FunctionKeyProperties("type", 3, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            userStateValue = new FunctionKeyProperties("userState", 4, ikvm.@internal.ClassLiteral<global::java.util.Map>.Value);
            imageHashValue = new FunctionKeyProperties("imageHash", 5, ikvm.@internal.ClassLiteral<global::java.lang.String>.Value);
            positionValue = new FunctionKeyProperties("position", 6, ikvm.@internal.ClassLiteral<global::java.lang.Integer>.Value);
            // A constant added above must also be listed here at its ordinal position, or values()
            // will not return it.
            allValues = new FunctionKeyProperties[]
            {
                idValue, nameValue, stateValue, typeValue, userStateValue, imageHashValue, 
                positionValue
            };
        }
    }
}
