// Stand-in for java.lang.Enum: the base of IKVM-rendered Java enums (constants registered by name and ordinal per enum class).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace java.lang
{
    [Serializable]
    public abstract class Enum : Object, Comparable, java.io.Serializable.__Interface
    {
        private static readonly Dictionary<Type, List<Enum>> Constants = new Dictionary<Type, List<Enum>>();
        private readonly string enumName;
        private readonly int enumOrdinal;

        protected Enum(string name, int ordinal)
        {
            enumName = name;
            enumOrdinal = ordinal;
            lock (Constants)
            {
                Type enumType = EnumType(GetType());
                if (!Constants.TryGetValue(enumType, out List<Enum> list))
                    Constants[enumType] = list = new List<Enum>();
                list.Add(this);
            }
        }

        // The class declaring the constants (a constant with a body is a subclass of it).
        private static Type EnumType(Type type)
        {
            while (type.BaseType != null && type.BaseType != typeof(Enum))
                type = type.BaseType;
            return type;
        }

        public string name() => enumName;

        public int ordinal() => enumOrdinal;

        public override string toString() => enumName;

        public override bool equals(object other) => ReferenceEquals(this, other);

        public override int hashCode() => base.hashCode();

        /// <summary>
        /// The stub subtracts the ordinals of any two constants. Java throws ClassCastException
        /// when the two belong to different enum classes.
        /// </summary>
        public int compareTo(object o) => enumOrdinal - ((Enum)o).enumOrdinal;

        public Class getDeclaringClass() => Class.forType(EnumType(GetType()));

        internal static Enum[] GetConstants(Type type)
        {
            Type enumType = EnumType(type);
            RuntimeHelpers.RunClassConstructor(enumType.TypeHandle);
            lock (Constants)
            {
                if (!Constants.TryGetValue(enumType, out List<Enum> list))
                    return new Enum[0];
                var result = list.ToArray();
                global::System.Array.Sort(result, (a, b) => a.enumOrdinal - b.enumOrdinal);
                return result;
            }
        }

        public static Enum valueOf(Class enumType, string name)
        {
            if (name == null)
                throw new NullPointerException("Name is null");
            foreach (Enum e in GetConstants(enumType.type))
            {
                if (e.enumName == name)
                    return e;
            }
            throw new IllegalArgumentException("No enum constant " + enumType.getCanonicalName() + "." + name);
        }
    }
}
