// Stand-in for java.lang.Class over System.Type: Java names, lookup by name in the loaded assemblies, and Java reflection.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IKVM.Attributes;

namespace java.lang
{
    [Serializable]
    public sealed class Class : Object, java.lang.reflect.Type, java.lang.reflect.AnnotatedElement
    {
        private static readonly ConcurrentDictionary<Type, Class> Classes = new ConcurrentDictionary<Type, Class>();
        private static readonly ConcurrentDictionary<string, Type> TypesByName = new ConcurrentDictionary<string, Type>();

        private static readonly Dictionary<Type, string> PrimitiveNames = new Dictionary<Type, string>
        {
            { typeof(int), "int" }, { typeof(long), "long" }, { typeof(bool), "boolean" }, { typeof(double), "double" },
            { typeof(float), "float" }, { typeof(short), "short" }, { typeof(byte), "byte" }, { typeof(char), "char" },
            { typeof(void), "void" },
        };

        internal readonly Type type;

        private Class(Type type) { this.type = type; }

        // java.lang.Object and java.lang.String stand for System.Object and System.String, as in IKVM.
        // IKVM lets a System.Type stand where a java.lang.Class is expected.
        public static implicit operator Class(Type type) => type == null ? null : forType(type);

        internal static Class forType(Type type)
        {
            if (type == null)
                return null;
            if (type == typeof(Object))
                type = typeof(object);
            else if (type == typeof(String))
                type = typeof(string);
            return Classes.GetOrAdd(type, t => new Class(t));
        }

        internal static Class forObject(object o)
        {
            if (o == null)
                throw new NullPointerException();
            return forType(o.GetType());
        }

        // Class of a descriptor such as "Lpkg/Type;" (an assembly-qualified tail after ',' is ignored).
        internal static Class forDescriptor(string descriptor)
        {
            string name = descriptor;
            int comma = name.IndexOf(',');
            if (comma >= 0)
                name = name.Substring(0, comma);
            if (name.StartsWith("L"))
                name = name.Substring(1);
            name = name.TrimEnd(';').Replace('/', '.');
            return forName(name);
        }

        internal static Type findType(string name)
        {
            if (TypesByName.TryGetValue(name, out Type cached))
                return cached;
            string clrName = name.Replace('$', '+');
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = assembly.GetType(clrName, false);
                if (t != null)
                    return TypesByName[name] = t;
            }
            return null;
        }

        /// <summary>
        /// Java's one-argument forName initializes the class it returns, but this stub never runs
        /// the static constructor here. Only the overload that takes initialize set to true does.
        /// </summary>
        public static Class forName(string className)
        {
            if (className == null)
                throw new NullPointerException();
            switch (className)
            {
                case "java.lang.Object": return forType(typeof(object));
                case "java.lang.String": return forType(typeof(string));
            }
            if (className.StartsWith("["))
            {
                Class component = ComponentFromDescriptor(className.Substring(1));
                return forType(component.type.MakeArrayType());
            }
            Type t = findType(className);
            if (t == null)
                throw new ClassNotFoundException(className);
            return forType(t);
        }

        private static Class ComponentFromDescriptor(string d)
        {
            switch (d[0])
            {
                case 'I': return Integer.TYPE;
                case 'J': return Long.TYPE;
                case 'Z': return Boolean.TYPE;
                case 'D': return Double.TYPE;
                case 'F': return Float.TYPE;
                case 'S': return Short.TYPE;
                case 'B': return Byte.TYPE;
                case 'C': return Character.TYPE;
                case '[': return forType(ComponentFromDescriptor(d.Substring(1)).type.MakeArrayType());
                default: return forDescriptor(d);
            }
        }

        public static Class forName(string className, ikvm.@internal.CallerID callerId) => forName(className);

        /// <summary>
        /// The loader argument is ignored in this stub. Java loads the class through the given
        /// loader.
        /// </summary>
        public static Class forName(string className, bool initialize, ClassLoader loader)
        {
            Class c = forName(className);
            if (initialize)
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(c.type.TypeHandle);
            return c;
        }

        public static Class forName(string className, bool initialize, ClassLoader loader, ikvm.@internal.CallerID callerId) => forName(className, initialize, loader);

        public string getName()
        {
            if (PrimitiveNames.TryGetValue(type, out string primitive))
                return primitive;
            if (type.IsArray)
                return "[" + Descriptor(type.GetElementType()).Replace('/', '.');
            if (type == typeof(object))
                return "java.lang.Object";
            if (type == typeof(string))
                return "java.lang.String";
            return type.FullName.Replace('+', '$');
        }

        private static string Descriptor(Type t)
        {
            switch (PrimitiveNames.TryGetValue(t, out string p) ? p : null)
            {
                case "int": return "I";
                case "long": return "J";
                case "boolean": return "Z";
                case "double": return "D";
                case "float": return "F";
                case "short": return "S";
                case "byte": return "B";
                case "char": return "C";
            }
            if (t.IsArray)
                return "[" + Descriptor(t.GetElementType());
            return "L" + forType(t).getName() + ";";
        }

        public string getSimpleName()
        {
            if (type.IsArray)
                return getComponentType().getSimpleName() + "[]";
            string name = getName();
            int cut = global::System.Math.Max(name.LastIndexOf('.'), name.LastIndexOf('$'));
            return name.Substring(cut + 1);
        }

        public string getCanonicalName()
        {
            if (type.IsArray)
                return getComponentType().getCanonicalName() + "[]";
            return getName().Replace('$', '.');
        }

        public string getTypeName() => type.IsArray ? getComponentType().getTypeName() + "[]" : getName();

        public bool isInterface() => type.IsInterface;

        public bool isArray() => type.IsArray;

        public bool isPrimitive() => PrimitiveNames.ContainsKey(type);

        public bool isEnum() => type.BaseType == typeof(Enum);

        public bool isAnnotation() => type.IsInterface && typeof(java.lang.annotation.Annotation).IsAssignableFrom(type);

        public Class getComponentType() => type.IsArray ? forType(type.GetElementType()) : null;

        public bool isInstance(object obj) => obj != null && type.IsInstanceOfType(obj);

        public bool isAssignableFrom(Class cls) => type == cls.type || (!isPrimitive() && type.IsAssignableFrom(cls.type));

        public Class getSuperclass()
        {
            if (type.IsInterface || isPrimitive() || type == typeof(object))
                return null;
            // For an array type this gives the class of System.Array, while Java's getSuperclass
            // returns java.lang.Object for every array class.
            return forType(type.BaseType ?? typeof(object));
        }

        public Class[] getInterfaces()
        {
            Type[] all = type.GetInterfaces();
            // only the directly implemented ones, as Java reports them
            var direct = all.Where(i => !all.Any(o => o != i && i.IsAssignableFrom(o)) && (type.BaseType == null || !i.IsAssignableFrom(type.BaseType)));
            return direct.Select(forType).ToArray();
        }

        public object cast(object obj)
        {
            if (obj != null && !isInstance(obj))
                throw new ClassCastException("Cannot cast " + forObject(obj).getName() + " to " + getName());
            return obj;
        }

        public object newInstance()
        {
            if (type.IsAbstract || type.IsInterface)
                throw new InstantiationException(getName());
            // This stub also finds and invokes a non-public parameterless constructor. Java's
            // newInstance throws IllegalAccessException when the caller cannot access that
            // constructor.
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor == null)
                throw new InstantiationException(getName());
            try
            {
                return ctor.Invoke(null);
            }
            catch (TargetInvocationException e)
            {
                throw IKVM.Runtime.ByteCodeHelper.MapToJava(e.InnerException);
            }
        }

        public object newInstance(ikvm.@internal.CallerID callerId) => newInstance();

        /// <summary>
        /// The stub always returns the system loader. Java returns null for classes of the
        /// bootstrap loader, such as java.lang.String.
        /// </summary>
        public ClassLoader getClassLoader() => ClassLoader.SystemLoader;

        public ClassLoader getClassLoader(ikvm.@internal.CallerID callerId) => ClassLoader.SystemLoader;

        /// <summary>
        /// The name is passed on unchanged. Java resolves a relative name against this class's
        /// package and strips a leading '/'.
        /// </summary>
        public java.io.InputStream getResourceAsStream(string name) => ClassLoader.SystemLoader.getResourceAsStream(name);

        private static bool Hidden(MemberInfo m)
        {
            var hide = m.GetCustomAttribute<HideFromJavaAttribute>();
            return hide != null && (hide.Flags & HideFromJavaFlags.Reflection) != 0;
        }

        // Public methods including inherited ones (for an interface: those of its superinterfaces too).
        public java.lang.reflect.Method[] getMethods()
        {
            IEnumerable<MethodInfo> methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
            if (type.IsInterface)
                methods = methods.Concat(type.GetInterfaces().SelectMany(i => i.GetMethods()));
            return methods.Where(m => !m.IsSpecialName && !Hidden(m) && m.GetBaseDefinition().DeclaringType != typeof(object))
                .Select(m => new java.lang.reflect.Method(m)).ToArray();
        }

        public java.lang.reflect.Method[] getMethods(ikvm.@internal.CallerID callerId) => getMethods();

        public java.lang.reflect.Method[] getDeclaredMethods() =>
            type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
                .Where(m => !m.IsSpecialName && !Hidden(m)).Select(m => new java.lang.reflect.Method(m)).ToArray();

        public java.lang.reflect.Method getMethod(string name, params Class[] parameterTypes)
        {
            foreach (var m in getMethods())
            {
                if (m.getName() == name && m.getParameterTypes().SequenceEqual(parameterTypes ?? new Class[0]))
                    return m;
            }
            throw new NoSuchMethodException(getName() + "." + name);
        }

        public java.lang.reflect.Method getMethod(string name, Class[] parameterTypes, ikvm.@internal.CallerID callerId) => getMethod(name, parameterTypes);

        public java.lang.reflect.Field[] getDeclaredFields() =>
            type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly)
                .Where(f => !Hidden(f) && !f.Name.StartsWith("<")).Select(f => new java.lang.reflect.Field(f)).ToArray();

        public java.lang.reflect.Field[] getDeclaredFields(ikvm.@internal.CallerID callerId) => getDeclaredFields();

        public java.lang.reflect.Field[] getFields() =>
            type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static).Where(f => !Hidden(f)).Select(f => new java.lang.reflect.Field(f)).ToArray();

        public java.lang.reflect.Field getDeclaredField(string name)
        {
            FieldInfo f = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly);
            if (f == null)
                throw new NoSuchFieldException(name);
            return new java.lang.reflect.Field(f);
        }

        public java.lang.reflect.Constructor getConstructor(params Class[] parameterTypes)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public, null, (parameterTypes ?? new Class[0]).Select(c => c.type).ToArray(), null);
            if (ctor == null)
                throw new NoSuchMethodException(getName() + ".<init>");
            return new java.lang.reflect.Constructor(ctor);
        }

        public java.lang.reflect.Constructor getConstructor(Class[] parameterTypes, ikvm.@internal.CallerID callerId) => getConstructor(parameterTypes);

        public java.lang.reflect.Constructor getDeclaredConstructor(params Class[] parameterTypes)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, (parameterTypes ?? new Class[0]).Select(c => c.type).ToArray(), null);
            if (ctor == null)
                throw new NoSuchMethodException(getName() + ".<init>");
            return new java.lang.reflect.Constructor(ctor);
        }

        public object[] getEnumConstants() => isEnum() ? (object[])Enum.GetConstants(type).Select(e => (object)e).ToArray() : null;

        // Annotations are the attribute forms of the annotation interface (XxxAttribute implements Xxx).
        internal static java.lang.annotation.Annotation FindAnnotation(ICustomAttributeProvider provider, Class annotationClass)
        {
            foreach (object a in provider.GetCustomAttributes(true))
            {
                if (annotationClass.type.IsInstanceOfType(a) && a is java.lang.annotation.Annotation annotation)
                    return annotation;
            }
            return null;
        }

        internal static java.lang.annotation.Annotation[] FindAnnotations(ICustomAttributeProvider provider) =>
            provider.GetCustomAttributes(true).OfType<java.lang.annotation.Annotation>().ToArray();

        public java.lang.annotation.Annotation getAnnotation(Class annotationClass) => FindAnnotation(type, annotationClass);

        public bool isAnnotationPresent(Class annotationClass) => getAnnotation(annotationClass) != null;

        public java.lang.annotation.Annotation[] getAnnotations() => FindAnnotations(type);

        public int getModifiers()
        {
            var m = type.GetCustomAttribute<ModifiersAttribute>();
            if (m != null)
                return (int)m.Modifiers;
            // Without the attribute, the stub sets only the public, final, abstract and interface
            // bits. Java also reports private, protected and static for nested classes.
            int mods = type.IsPublic || type.IsNestedPublic ? 1 : 0;
            if (type.IsSealed) mods |= 0x10;
            if (type.IsAbstract) mods |= 0x400;
            if (type.IsInterface) mods |= 0x200;
            return mods;
        }

        /// <summary>
        /// This is always false here. Java answers from the assertion settings of the loader and
        /// the command line.
        /// </summary>
        public bool desiredAssertionStatus() => false;

        public override bool equals(object obj) => ReferenceEquals(this, obj);

        public override int hashCode() => type.GetHashCode();

        public override string toString() => (type.IsInterface ? "interface " : isPrimitive() ? "" : "class ") + getName();
    }
}
