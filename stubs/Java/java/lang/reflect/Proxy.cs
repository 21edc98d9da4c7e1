// Stand-in for java.lang.reflect.Proxy: emits (System.Reflection.Emit) a class implementing the given interfaces
// whose every method hands the call to the InvocationHandler, as Java's dynamic proxies do.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;

namespace java.lang.reflect
{
    [Serializable]
    public class Proxy : java.lang.Object
    {
        private static readonly object Sync = new object();
        private static readonly Dictionary<string, global::System.Type> ProxyTypes = new Dictionary<string, global::System.Type>();
        private static readonly Dictionary<global::System.Type, Method[]> ProxyMethods = new Dictionary<global::System.Type, Method[]>();
        private static ModuleBuilder module;
        private static int counter;

        private static readonly Method EqualsMethod = new Method(typeof(java.lang.Object).GetMethod("equals"));
        private static readonly Method HashCodeMethod = new Method(typeof(java.lang.Object).GetMethod("hashCode"));
        private static readonly Method ToStringMethod = new Method(typeof(java.lang.Object).GetMethod("toString"));

        protected InvocationHandler h;

        protected Proxy(InvocationHandler h) { this.h = h; }

        /// <summary>
        /// The loader argument is ignored here and in getProxyClass, unlike Java, which defines the
        /// proxy class in that loader and throws IllegalArgumentException if an interface is not
        /// visible from it.
        /// </summary>
        public static object newProxyInstance(java.lang.ClassLoader loader, java.lang.Class[] interfaces, InvocationHandler h)
        {
            if (h == null)
                throw new java.lang.NullPointerException();
            global::System.Type proxyType = getProxyType(interfaces);
            return Activator.CreateInstance(proxyType, h);
        }

        public static object newProxyInstance(java.lang.ClassLoader loader, java.lang.Class[] interfaces, InvocationHandler h, ikvm.@internal.CallerID callerId) =>
            newProxyInstance(loader, interfaces, h);

        public static java.lang.Class getProxyClass(java.lang.ClassLoader loader, params java.lang.Class[] interfaces) => java.lang.Class.forType(getProxyType(interfaces));

        public static bool isProxyClass(java.lang.Class cl)
        {
            lock (Sync)
                return ProxyMethods.ContainsKey(cl.type);
        }

        public static InvocationHandler getInvocationHandler(object proxy)
        {
            if (!(proxy is Proxy p) || !isProxyClass(p.getClass()))
                throw new java.lang.IllegalArgumentException("not a proxy instance");
            return p.h;
        }

        public override bool equals(object obj) => (bool)JavaBoxing.FromJava(h.invoke(this, EqualsMethod, new[] { obj }), typeof(bool));

        public override int hashCode() => (int)JavaBoxing.FromJava(h.invoke(this, HashCodeMethod, new object[0]), typeof(int));

        public override string toString() => (string)h.invoke(this, ToStringMethod, new object[0]);

        // Called by the emitted methods: hands the call with Java-boxed arguments to the handler and
        // converts the result to the method's return type.
        public static object __Dispatch(Proxy proxy, int methodIndex, object[] args)
        {
            Method method;
            lock (Sync)
                method = ProxyMethods[proxy.GetType()][methodIndex];
            for (int i = 0; i < args.Length; i++)
                args[i] = JavaBoxing.ToJava(args[i]);
            object result;
            try
            {
                result = proxy.h.invoke(proxy, method, args.Length == 0 ? null : args);
            }
            catch (global::System.Exception e) when (!(e is java.lang.RuntimeException) && !(e is java.lang.Error) && e is java.lang.Throwable
                && !method.getExceptionTypes().Any(t => t.isInstance(e)))
            {
                throw new UndeclaredThrowableException(e);
            }
            return JavaBoxing.FromJava(result, method.method.ReturnType);
        }

        private static global::System.Type getProxyType(java.lang.Class[] interfaces)
        {
            string key = string.Join("|", interfaces.Select(i => i.type.AssemblyQualifiedName));
            lock (Sync)
            {
                if (ProxyTypes.TryGetValue(key, out global::System.Type existing))
                    return existing;
                foreach (var i in interfaces)
                {
                    if (!i.type.IsInterface)
                        throw new java.lang.IllegalArgumentException(i.getName() + " is not an interface");
                }
                if (module == null)
                {
                    var assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("JavaProxies"), AssemblyBuilderAccess.Run);
                    module = assembly.DefineDynamicModule("JavaProxies");
                }
                // An interface listed twice is silently merged by Distinct, unlike Java, which
                // throws IllegalArgumentException when the same Class appears twice in the array.
                var all = interfaces.Select(i => i.type).SelectMany(t => new[] { t }.Concat(t.GetInterfaces())).Distinct().ToArray();
                TypeBuilder tb = module.DefineType("$Proxy" + counter++, TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.Class, typeof(Proxy), all);

                ConstructorInfo baseCtor = typeof(Proxy).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(InvocationHandler) }, null);
                ConstructorBuilder ctor = tb.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new[] { typeof(InvocationHandler) });
                ILGenerator cil = ctor.GetILGenerator();
                cil.Emit(OpCodes.Ldarg_0);
                cil.Emit(OpCodes.Ldarg_1);
                cil.Emit(OpCodes.Call, baseCtor);
                cil.Emit(OpCodes.Ret);

                MethodInfo dispatch = typeof(Proxy).GetMethod(nameof(__Dispatch));
                var methods = new List<Method>();
                // Each interface gets its own override and Method, so a method with the same name
                // and parameters in two interfaces reaches the handler with the Method of the
                // interface it was called through, unlike Java, which always passes the one from
                // the foremost interface.
                foreach (global::System.Type iface in all)
                {
                    foreach (MethodInfo m in iface.GetMethods())
                    {
                        if (!m.IsAbstract)
                            continue;
                        ParameterInfo[] ps = m.GetParameters();
                        MethodBuilder mb = tb.DefineMethod(iface.FullName + "." + m.Name,
                            MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
                            m.ReturnType, ps.Select(p => p.ParameterType).ToArray());
                        ILGenerator il = mb.GetILGenerator();
                        LocalBuilder args = il.DeclareLocal(typeof(object[]));
                        il.Emit(OpCodes.Ldc_I4, ps.Length);
                        il.Emit(OpCodes.Newarr, typeof(object));
                        il.Emit(OpCodes.Stloc, args);
                        for (int i = 0; i < ps.Length; i++)
                        {
                            global::System.Type pt = ps[i].ParameterType;
                            il.Emit(OpCodes.Ldloc, args);
                            il.Emit(OpCodes.Ldc_I4, i);
                            if (pt.IsByRef)
                            {
                                il.Emit(OpCodes.Ldnull);
                            }
                            else
                            {
                                il.Emit(OpCodes.Ldarg, i + 1);
                                if (pt.IsValueType)
                                    il.Emit(OpCodes.Box, pt);
                            }
                            il.Emit(OpCodes.Stelem_Ref);
                        }
                        il.Emit(OpCodes.Ldarg_0);
                        il.Emit(OpCodes.Ldc_I4, methods.Count);
                        il.Emit(OpCodes.Ldloc, args);
                        il.Emit(OpCodes.Call, dispatch);
                        if (m.ReturnType == typeof(void))
                            il.Emit(OpCodes.Pop);
                        else
                            il.Emit(OpCodes.Unbox_Any, m.ReturnType);
                        il.Emit(OpCodes.Ret);
                        tb.DefineMethodOverride(mb, m);
                        methods.Add(new Method(m));
                    }
                }
                global::System.Type type = tb.CreateType();
                ProxyTypes[key] = type;
                ProxyMethods[type] = methods.ToArray();
                return type;
            }
        }
    }
}
