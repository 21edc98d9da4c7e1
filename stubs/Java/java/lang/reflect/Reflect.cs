// Stand-in for java.lang.reflect (Method, Field, Constructor, generic types, Array) over System.Reflection.
// Generic types come from IKVM's Signature attributes; primitives cross invoke() boxed as java.lang.Integer etc.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IKVM.Attributes;

namespace java.lang.reflect
{
    public interface Type
    {
        string getTypeName();
    }

    public interface ParameterizedType : Type
    {
        Type[] getActualTypeArguments();
        Type getRawType();
        Type getOwnerType();
    }

    public interface TypeVariable : Type
    {
        string getName();
    }

    public interface WildcardType : Type
    {
        Type[] getUpperBounds();
        Type[] getLowerBounds();
    }

    public interface GenericArrayType : Type
    {
        Type getGenericComponentType();
    }

    public interface AnnotatedElement
    {
        java.lang.annotation.Annotation getAnnotation(java.lang.Class annotationClass);
        bool isAnnotationPresent(java.lang.Class annotationClass);
    }

    public interface Member
    {
        java.lang.Class getDeclaringClass();
        string getName();
        int getModifiers();
    }

    public interface InvocationHandler
    {
        object invoke(object proxy, Method method, object[] args);
    }

    public static class Modifier
    {
        public const int PUBLIC = 0x1, PRIVATE = 0x2, PROTECTED = 0x4, STATIC = 0x8, FINAL = 0x10, ABSTRACT = 0x400, INTERFACE = 0x200;

        public static bool isPublic(int mod) => (mod & PUBLIC) != 0;
        public static bool isStatic(int mod) => (mod & STATIC) != 0;
        public static bool isFinal(int mod) => (mod & FINAL) != 0;
        public static bool isAbstract(int mod) => (mod & ABSTRACT) != 0;
        public static bool isPrivate(int mod) => (mod & PRIVATE) != 0;
    }

    [Serializable]
    public class InvocationTargetException : java.lang.ReflectiveOperationException
    {
        private readonly global::System.Exception target;

        public InvocationTargetException(global::System.Exception target) : base(null, target) { this.target = target; }

        public InvocationTargetException(global::System.Exception target, string message) : base(message, target) { this.target = target; }

        public global::System.Exception getTargetException() => target;

        public override global::System.Exception getCause() => target;
    }

    [Serializable]
    public class UndeclaredThrowableException : java.lang.RuntimeException
    {
        public UndeclaredThrowableException(global::System.Exception undeclared) : base(null, undeclared) { }

        public global::System.Exception getUndeclaredThrowable() => getCause();
    }

    // Conversions between Java boxed values and the .NET primitive values the methods take.
    internal static class JavaBoxing
    {
        internal static object ToJava(object value)
        {
            switch (value)
            {
                case int i: return java.lang.Integer.valueOf(i);
                case long l: return java.lang.Long.valueOf(l);
                case bool b: return java.lang.Boolean.valueOf(b);
                case double d: return java.lang.Double.valueOf(d);
                case float f: return java.lang.Float.valueOf(f);
                case short s: return java.lang.Short.valueOf(s);
                case byte by: return java.lang.Byte.valueOf(by);
                case char c: return java.lang.Character.valueOf(c);
                default: return value;
            }
        }

        internal static object FromJava(object value, global::System.Type target)
        {
            if (target == typeof(void))
                return null;
            if (value == null)
            {
                if (target.IsValueType)
                    throw new java.lang.NullPointerException("null value for primitive " + target.Name);
                return null;
            }
            if (!target.IsPrimitive || target.IsInstanceOfType(value))
                return value;
            switch (value)
            {
                // Java's reflection rejects narrowing with IllegalArgumentException, but this stub
                // converts any Number to any numeric primitive. A java.lang.Long holding 5 passed
                // for an int parameter becomes 5 through intValue(), and large values are
                // truncated rather than refused. A Character for an int, which Java widens, is
                // refused here.
                case java.lang.Number n:
                    if (target == typeof(int)) return n.intValue();
                    if (target == typeof(long)) return n.longValue();
                    if (target == typeof(double)) return n.doubleValue();
                    if (target == typeof(float)) return n.floatValue();
                    if (target == typeof(short)) return n.shortValue();
                    if (target == typeof(byte)) return n.byteValue();
                    break;
                case java.lang.Boolean b when target == typeof(bool):
                    return b.booleanValue();
                case java.lang.Character c when target == typeof(char):
                    return c.charValue();
            }
            throw new java.lang.IllegalArgumentException("argument type mismatch");
        }

        internal static object[] ArgumentsFor(ParameterInfo[] parameters, object[] args)
        {
            args = args ?? new object[0];
            if (args.Length != parameters.Length)
                throw new java.lang.IllegalArgumentException("wrong number of arguments");
            var result = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
                result[i] = FromJava(args[i], parameters[i].ParameterType);
            return result;
        }

        internal static global::System.Exception Unwrap(TargetInvocationException e) =>
            new InvocationTargetException(IKVM.Runtime.ByteCodeHelper.MapToJava(e.InnerException));
    }

    [Serializable]
    public sealed class Method : java.lang.Object, Member, AnnotatedElement
    {
        internal readonly MethodInfo method;

        internal Method(MethodInfo method) { this.method = method; }

        public string getName() => method.Name;

        public java.lang.Class getDeclaringClass() => java.lang.Class.forType(method.DeclaringType);

        public java.lang.Class getReturnType() => java.lang.Class.forType(method.ReturnType);

        public java.lang.Class[] getParameterTypes() => method.GetParameters().Select(p => java.lang.Class.forType(p.ParameterType)).ToArray();

        public int getParameterCount() => method.GetParameters().Length;

        public int getModifiers()
        {
            var m = method.GetCustomAttribute<ModifiersAttribute>();
            if (m != null)
                return (int)m.Modifiers;
            int mods = method.IsPublic ? Modifier.PUBLIC : method.IsPrivate ? Modifier.PRIVATE : Modifier.PROTECTED;
            if (method.IsStatic) mods |= Modifier.STATIC;
            if (method.IsAbstract) mods |= Modifier.ABSTRACT;
            return mods;
        }

        public Type getGenericReturnType()
        {
            string signature = method.GetCustomAttribute<SignatureAttribute>()?.Signature;
            return signature != null ? GenericSignature.MethodReturnType(signature) : getReturnType();
        }

        public Type[] getGenericParameterTypes()
        {
            string signature = method.GetCustomAttribute<SignatureAttribute>()?.Signature;
            return signature != null ? GenericSignature.MethodParameterTypes(signature) : getParameterTypes();
        }

        public java.lang.Class[] getExceptionTypes()
        {
            var throws = method.GetCustomAttribute<ThrowsAttribute>();
            if (throws == null)
                return new java.lang.Class[0];
            if (throws.Types != null)
                return throws.Types.Select(java.lang.Class.forType).ToArray();
            var result = new List<java.lang.Class>();
            foreach (string name in throws.Classes)
            {
                global::System.Type t = java.lang.Class.findType(name);
                if (t != null)
                    result.Add(java.lang.Class.forType(t));
            }
            return result.ToArray();
        }

        public java.lang.annotation.Annotation getAnnotation(java.lang.Class annotationClass) => java.lang.Class.FindAnnotation(method, annotationClass);

        public bool isAnnotationPresent(java.lang.Class annotationClass) => getAnnotation(annotationClass) != null;

        public java.lang.annotation.Annotation[] getAnnotations() => java.lang.Class.FindAnnotations(method);

        /// <summary>
        /// The flag is ignored and nothing here checks access, so private members can be invoked,
        /// read and written without setAccessible(true). Java throws IllegalAccessException for
        /// them.
        /// </summary>
        public void setAccessible(bool flag) { }

        public object invoke(object obj, object[] args)
        {
            if (!method.IsStatic && obj == null)
                throw new java.lang.NullPointerException();
            try
            {
                return JavaBoxing.ToJava(method.Invoke(obj, JavaBoxing.ArgumentsFor(method.GetParameters(), args)));
            }
            catch (TargetInvocationException e)
            {
                throw JavaBoxing.Unwrap(e);
            }
            catch (TargetException)
            {
                throw new java.lang.IllegalArgumentException("object is not an instance of declaring class");
            }
        }

        public object invoke(object obj, object[] args, ikvm.@internal.CallerID callerId) => invoke(obj, args);

        public override bool equals(object obj) => obj is Method m && m.method.MetadataToken == method.MetadataToken && m.method.Module == method.Module;

        public override int hashCode() => method.MetadataToken ^ method.Name.GetHashCode();

        /// <summary>
        /// Unlike Java's Method.toString, this leaves out the modifiers and the throws clause,
        /// giving "int pkg.Foo.bar(int)" rather than "public static int pkg.Foo.bar(int)".
        /// </summary>
        public override string toString() => getReturnType().getTypeName() + " " + getDeclaringClass().getName() + "." + method.Name + "(" + string.Join(",", getParameterTypes().Select(p => p.getTypeName())) + ")";
    }

    [Serializable]
    public sealed class Constructor : java.lang.Object, Member
    {
        private readonly ConstructorInfo ctor;

        internal Constructor(ConstructorInfo ctor) { this.ctor = ctor; }

        public string getName() => java.lang.Class.forType(ctor.DeclaringType).getName();

        public java.lang.Class getDeclaringClass() => java.lang.Class.forType(ctor.DeclaringType);

        /// <summary>
        /// Only PUBLIC or 0 is reported, while Java's Constructor.getModifiers also gives PRIVATE,
        /// PROTECTED and the other flags.
        /// </summary>
        public int getModifiers() => ctor.IsPublic ? Modifier.PUBLIC : 0;

        public java.lang.Class[] getParameterTypes() => ctor.GetParameters().Select(p => java.lang.Class.forType(p.ParameterType)).ToArray();

        public void setAccessible(bool flag) { }

        public object newInstance(params object[] args)
        {
            try
            {
                return ctor.Invoke(JavaBoxing.ArgumentsFor(ctor.GetParameters(), args));
            }
            catch (TargetInvocationException e)
            {
                throw JavaBoxing.Unwrap(e);
            }
        }

        public object newInstance(object[] args, ikvm.@internal.CallerID callerId) => newInstance(args);
    }

    [Serializable]
    public sealed class Field : java.lang.Object, Member, AnnotatedElement
    {
        private readonly FieldInfo field;

        internal Field(FieldInfo field) { this.field = field; }

        public string getName() => field.Name;

        public java.lang.Class getDeclaringClass() => java.lang.Class.forType(field.DeclaringType);

        public java.lang.Class getType() => java.lang.Class.forType(field.FieldType);

        public Type getGenericType()
        {
            string signature = field.GetCustomAttribute<SignatureAttribute>()?.Signature;
            return signature != null ? GenericSignature.FieldType(signature) : getType();
        }

        public int getModifiers()
        {
            var m = field.GetCustomAttribute<ModifiersAttribute>();
            if (m != null)
                return (int)m.Modifiers;
            int mods = field.IsPublic ? Modifier.PUBLIC : field.IsPrivate ? Modifier.PRIVATE : Modifier.PROTECTED;
            if (field.IsStatic) mods |= Modifier.STATIC;
            if (field.IsInitOnly || field.IsLiteral) mods |= Modifier.FINAL;
            return mods;
        }

        public java.lang.annotation.Annotation getAnnotation(java.lang.Class annotationClass) => java.lang.Class.FindAnnotation(field, annotationClass);

        public bool isAnnotationPresent(java.lang.Class annotationClass) => getAnnotation(annotationClass) != null;

        public void setAccessible(bool flag) { }

        public object get(object obj) => JavaBoxing.ToJava(field.GetValue(obj));

        public object get(object obj, ikvm.@internal.CallerID callerId) => get(obj);

        public void set(object obj, object value) => field.SetValue(obj, JavaBoxing.FromJava(value, field.FieldType));

        public void set(object obj, object value, ikvm.@internal.CallerID callerId) => set(obj, value);

        public override bool equals(object obj) => obj is Field f && f.field == field;

        public override int hashCode() => field.GetHashCode();

        /// <summary>
        /// Modifiers are left out here, unlike Java's Field.toString, which starts with them, such
        /// as "private static final".
        /// </summary>
        public override string toString() => getType().getTypeName() + " " + getDeclaringClass().getName() + "." + field.Name;
    }

    public static class Array
    {
        public static object newInstance(java.lang.Class componentType, int length) => global::System.Array.CreateInstance(componentType.type, length);

        /// <summary>
        /// A non-array argument fails with InvalidCastException from the cast, where Java's
        /// Array.getLength throws IllegalArgumentException. Likewise, get and set report a bad
        /// index with IndexOutOfRangeException rather than ArrayIndexOutOfBoundsException.
        /// </summary>
        public static int getLength(object array) => ((global::System.Array)array).Length;

        public static object get(object array, int index) => JavaBoxing.ToJava(((global::System.Array)array).GetValue(index));

        public static void set(object array, int index, object value)
        {
            var a = (global::System.Array)array;
            a.SetValue(JavaBoxing.FromJava(value, a.GetType().GetElementType()), index);
        }
    }

    // Reads Java generic signatures ("Ljava/util/List<Lpkg/Item;>;", "(ILjava/lang/String;)V") into reflect types.
    internal sealed class GenericSignature
    {
        private readonly string s;
        private int pos;

        private GenericSignature(string s) { this.s = s; }

        internal static Type FieldType(string signature) => new GenericSignature(signature).ReadType();

        internal static Type[] MethodParameterTypes(string signature)
        {
            var p = new GenericSignature(signature);
            p.SkipTypeParameters();
            p.Expect('(');
            var result = new List<Type>();
            while (p.s[p.pos] != ')')
                result.Add(p.ReadType());
            return result.ToArray();
        }

        internal static Type MethodReturnType(string signature)
        {
            var p = new GenericSignature(signature);
            p.SkipTypeParameters();
            p.Expect('(');
            while (p.s[p.pos] != ')')
                p.ReadType();
            p.pos++;
            return p.ReadType();
        }

        private void Expect(char c)
        {
            if (s[pos] != c)
                throw new java.lang.IllegalArgumentException("bad signature " + s);
            pos++;
        }

        private void SkipTypeParameters()
        {
            if (s[pos] != '<')
                return;
            int depth = 0;
            do
            {
                if (s[pos] == '<') depth++;
                else if (s[pos] == '>') depth--;
                pos++;
            }
            while (depth > 0);
        }

        private Type ReadType()
        {
            char c = s[pos++];
            switch (c)
            {
                case 'I': return java.lang.Integer.TYPE;
                case 'J': return java.lang.Long.TYPE;
                case 'Z': return java.lang.Boolean.TYPE;
                case 'D': return java.lang.Double.TYPE;
                case 'F': return java.lang.Float.TYPE;
                case 'S': return java.lang.Short.TYPE;
                case 'B': return java.lang.Byte.TYPE;
                case 'C': return java.lang.Character.TYPE;
                case 'V': return java.lang.Void.TYPE;
                case '[':
                    {
                        Type component = ReadType();
                        if (component is java.lang.Class cls)
                            return java.lang.Class.forType(cls.type.MakeArrayType());
                        return new GenericArrayTypeImpl(component);
                    }
                case 'T':
                    {
                        int end = s.IndexOf(';', pos);
                        string name = s.Substring(pos, end - pos);
                        pos = end + 1;
                        return new TypeVariableImpl(name);
                    }
                case '*':
                    return new WildcardTypeImpl(new Type[] { java.lang.Class.forType(typeof(object)) }, new Type[0]);
                case '+':
                    return new WildcardTypeImpl(new[] { ReadType() }, new Type[0]);
                case '-':
                    return new WildcardTypeImpl(new Type[] { java.lang.Class.forType(typeof(object)) }, new[] { ReadType() });
                case 'L':
                    {
                        int start = pos;
                        while (s[pos] != '<' && s[pos] != ';')
                            pos++;
                        string name = s.Substring(start, pos - start).Replace('/', '.');
                        java.lang.Class raw = java.lang.Class.forName(name);
                        if (s[pos] == ';')
                        {
                            pos++;
                            return raw;
                        }
                        pos++;
                        var args = new List<Type>();
                        while (s[pos] != '>')
                            args.Add(ReadType());
                        pos++;
                        Expect(';');
                        return new ParameterizedTypeImpl(raw, args.ToArray());
                    }
                default:
                    throw new java.lang.IllegalArgumentException("bad signature " + s);
            }
        }

        private sealed class ParameterizedTypeImpl : java.lang.Object, ParameterizedType
        {
            private readonly java.lang.Class raw;
            private readonly Type[] args;

            internal ParameterizedTypeImpl(java.lang.Class raw, Type[] args) { this.raw = raw; this.args = args; }

            public Type[] getActualTypeArguments() => (Type[])args.Clone();
            public Type getRawType() => raw;
            /// <summary>
            /// Always null, even for a member class such as Map.Entry, where Java returns the
            /// enclosing type.
            /// </summary>
            public Type getOwnerType() => null;
            public string getTypeName() => raw.getName() + "<" + string.Join(", ", args.Select(a => a.getTypeName())) + ">";
            public override string toString() => getTypeName();
        }

        private sealed class TypeVariableImpl : java.lang.Object, TypeVariable
        {
            private readonly string name;

            internal TypeVariableImpl(string name) { this.name = name; }

            public string getName() => name;
            public string getTypeName() => name;
            public override string toString() => name;
        }

        private sealed class WildcardTypeImpl : java.lang.Object, WildcardType
        {
            private readonly Type[] upper, lower;

            internal WildcardTypeImpl(Type[] upper, Type[] lower) { this.upper = upper; this.lower = lower; }

            public Type[] getUpperBounds() => upper;
            public Type[] getLowerBounds() => lower;
            public string getTypeName() => lower.Length > 0 ? "? super " + lower[0].getTypeName() : "? extends " + upper[0].getTypeName();
            public override string toString() => getTypeName();
        }

        private sealed class GenericArrayTypeImpl : java.lang.Object, GenericArrayType
        {
            private readonly Type component;

            internal GenericArrayTypeImpl(Type component) { this.component = component; }

            public Type getGenericComponentType() => component;
            public string getTypeName() => component.getTypeName() + "[]";
            public override string toString() => getTypeName();
        }
    }
}

namespace java.lang.annotation
{
    public interface Annotation
    {
        java.lang.Class annotationType();
    }

}
