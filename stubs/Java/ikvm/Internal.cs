// Stand-in for IKVM's ikvm.internal and ikvm.runtime helpers: class literals, caller ids, ISerializable support,
// the attribute form of Java annotations and Class lookup from .NET types.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace ikvm.@internal
{
    // Java "X.class".
    public static class ClassLiteral<T>
    {
        public static java.lang.Class Value => java.lang.Class.forType(typeof(T));
    }

    // Identity of the caller handed to caller-sensitive reflection calls.
    public abstract class CallerID
    {
        protected CallerID() { }
    }

    // Writes and reads the instance fields of a Java object for .NET ISerializable.
    public static class Serialization
    {
        private static IEnumerable<FieldInfo> SerialFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(object) && t != typeof(java.lang.Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsNotSerialized)
                        yield return f;
                }
            }
        }

        public static void writeObject(object obj, SerializationInfo info)
        {
            foreach (FieldInfo f in SerialFields(obj.GetType()))
                info.AddValue(f.DeclaringType.FullName + "." + f.Name, f.GetValue(obj), f.FieldType);
        }

        public static void readObject(object obj, SerializationInfo info)
        {
            foreach (FieldInfo f in SerialFields(obj.GetType()))
            {
                try
                {
                    f.SetValue(obj, info.GetValue(f.DeclaringType.FullName + "." + f.Name, f.FieldType));
                }
                catch (SerializationException)
                {
                    // field missing in the stream: keeps its default
                }
            }
        }
    }

    // Base of the attribute form of Java annotations. The definition array is IKVM's encoding:
    // { (byte)'@', "Lpkg/Type;", name1, value1, name2, value2, ... } where values may be
    // { (byte)'[', elements... } arrays, { (byte)'e', "Lpkg/Enum;", "CONSTANT" } enum constants or nested '@' annotations.
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public abstract class AnnotationAttributeBase : Attribute, java.lang.annotation.Annotation
    {
        private readonly java.lang.Class annotationClass;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        protected AnnotationAttributeBase(java.lang.Class annotationType)
        {
            this.annotationClass = annotationType;
        }

        public java.lang.Class annotationType() => annotationClass;

        protected internal void setDefinition(object[] array)
        {
            for (int i = 2; i + 1 < array.Length; i += 2)
                values[(string)array[i]] = Decode(array[i + 1]);
        }

        protected internal object getValue(string name)
        {
            values.TryGetValue(name, out object value);
            return value;
        }

        protected internal void setValue(string name, object value)
        {
            values[name] = value;
        }

        protected internal bool getBooleanValue(string name) => getValue(name) is bool b && b;

        protected internal int getIntValue(string name) => getValue(name) is object v ? Convert.ToInt32(v) : 0;

        protected internal long getLongValue(string name) => getValue(name) is object v ? Convert.ToInt64(v) : 0L;

        private static object Decode(object value)
        {
            if (!(value is object[] array) || array.Length == 0 || !(array[0] is byte tag))
                return value;
            switch ((char)tag)
            {
                case '[':
                    {
                        var items = new List<object>();
                        for (int i = 1; i < array.Length; i++)
                            items.Add(Decode(array[i]));
                        Type elementType = CommonElementType(items);
                        Array result = Array.CreateInstance(elementType, items.Count);
                        for (int i = 0; i < items.Count; i++)
                            result.SetValue(items[i], i);
                        return result;
                    }
                case 'e':
                    {
                        java.lang.Class enumClass = java.lang.Class.forDescriptor((string)array[1]);
                        return java.lang.Enum.valueOf(enumClass, (string)array[2]);
                    }
                case '@':
                    {
                        java.lang.Class annotationClass = java.lang.Class.forDescriptor((string)array[1]);
                        Type attributeType = annotationClass.type.Assembly.GetType(annotationClass.type.FullName + "Attribute")
                            ?? java.lang.Class.findType(annotationClass.type.FullName + "Attribute");
                        return Activator.CreateInstance(attributeType, new object[] { array });
                    }
                case 'c':
                    return java.lang.Class.forDescriptor((string)array[1]);
                default:
                    return value;
            }
        }

        private static Type CommonElementType(List<object> items)
        {
            if (items.Count == 0)
                return typeof(object);
            Type first = items[0].GetType();
            if (items.TrueForAll(i => i.GetType() == first) && !(items[0] is AnnotationAttributeBase))
                return first;
            if (items[0] is AnnotationAttributeBase a)
            {
                Type iface = a.annotationClass.type;
                if (items.TrueForAll(i => iface.IsInstanceOfType(i)))
                    return iface;
            }
            return typeof(object);
        }
    }
}

namespace ikvm.runtime
{
    public static class Util
    {
        public static java.lang.Class getClassFromTypeHandle(RuntimeTypeHandle handle) => java.lang.Class.forType(Type.GetTypeFromHandle(handle));

        public static java.lang.Class getClassFromObject(object o) => java.lang.Class.forObject(o);

        public static java.lang.Class getFriendlyClassFromType(Type type) => java.lang.Class.forType(type);
    }
}

namespace ikvm.@internal.stub
{
    // IKVM's namespace of stub helpers, named by a using directive of 005_de; no member of it is called.
    public static class StubNamespace
    {
    }
}
