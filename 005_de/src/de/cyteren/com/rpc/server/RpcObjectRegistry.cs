/*
 * Maps RPC method names to RpcMethod entries and object names to RpcObject entries, and exposes
 * one shared default instance. Registering an object adds each of its methods to the method map
 * and registers each of its services. If any of those steps throws IllegalArgumentException, the
 * ones that succeeded are rolled back, and the object is stored under its name only after all of
 * them succeed. Unregistering by prefix and interface recomputes that name, removes the object and
 * undoes its methods and services. Object-level operations lock on the rpcObjects map, while
 * single-method register, unregister and lookup use the concurrent method map directly. Names join
 * an optional prefix, the RpcInterface annotation value and the RpcProcedure value or Java method
 * name with dots.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using System.Threading;
using IKVM.Attributes;
using IKVM.Runtime;
using org.apache.logging.log4j;

namespace de.cyteren.com.rpc.server
{
	[Implements(new string[] { "java.io.Serializable" })]
	[Serializable]
	public class RpcObjectRegistry : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		[LineNumberTable(new byte[]
		{
			159, 189, 175
		})]
		static RpcObjectRegistry()
		{
			// Both statics are created once when the class initialises, and DEFAULT_REGISTRY hands
			// out this same instance every time.
			global::de.cyteren.com.rpc.server.RpcObjectRegistry.log = global::org.apache.logging.log4j.LogManager.getLogger(global::ikvm.@internal.ClassLiteral<global::de.cyteren.com.rpc.server.RpcObjectRegistry>.Value);
			global::de.cyteren.com.rpc.server.RpcObjectRegistry.defaultRegistry = new global::de.cyteren.com.rpc.server.RpcObjectRegistry();
		}

		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static global::org.apache.logging.log4j.Logger log;

		[LineNumberTable(new byte[]
		{
			159, 186, 232, 72, 
			147
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RpcObjectRegistry()
		{
			// The method map is concurrent (capacity 32, load factor 0.75, concurrency level 1)
			// because it is also read and written outside the object lock. The HashMap of objects
			// is touched only while holding its own monitor.
			this.rpcMethods = new global::java.util.concurrent.ConcurrentHashMap(32, 0.75f, 1);
			this.rpcObjects = new global::java.util.HashMap();
		}

		[LineNumberTable(new byte[]
		{
			65, 170, 135
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<RpcInterface:Ljava/lang/Object;RpcInstance:TRpcInterface;AuthToken::Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>(TRpcInstance;Ljava/lang/Class<TRpcInterface;>;)Lde/cyteren/com/rpc/server/RpcObject<TRpcInterface;>;")]
		public virtual global::de.cyteren.com.rpc.server.RpcObject registerRpcObject(object rpcInstance, global::java.lang.Class rpcInterface)
		{
			// Builds the RpcObject from the interface's methods, passing null for both trailing
			// arguments. It then goes through the overload that rejects duplicate names and rolls
			// back on failure.
			global::de.cyteren.com.rpc.server.RpcObject rpcObject = global::de.cyteren.com.rpc.server.RpcObject.createRpcObjectWithInterfaceMethods(rpcInterface, rpcInstance, null, null);
			this.registerRpcObject(rpcObject);
			return rpcObject;
		}

		[LineNumberTable((ushort)237)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<RpcInterface:Ljava/lang/Object;>(Ljava/lang/Class<TRpcInterface;>;)Lde/cyteren/com/rpc/server/RpcObject<TRpcInterface;>;")]
		public virtual global::de.cyteren.com.rpc.server.RpcObject unregisterRpcObject(global::java.lang.Class rpcInterface)
		{
			// A null prefix leaves only the interface's RpcInterface annotation value in the
			// computed key. So this finds an object only if its registered name equals that value
			// alone.
			return this.unregisterRpcObject((string)null, rpcInterface);
		}

		[LineNumberTable(new byte[]
		{
			160, 68, 109, 127, 
			5
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::System.Boolean isEmpty()
		{
			object obj = this.rpcObjects;
			// Holding the object lock means the two checks cannot observe register, unregister or
			// clear halfway, since those take the same lock. The result is true only when both
			// maps are empty.
			Monitor.Enter(obj);
			int result;
			try
			{
				result = ((!this.rpcMethods.isEmpty() || !this.rpcObjects.isEmpty()) ? 0 : 1);
			}
			finally
			{
				Monitor.Exit(obj);
			}
			return result != 0;
		}

		[LineNumberTable(new byte[]
		{
			84, 146, 109, 115, 191, 16, 102, 134, 108, 159,
			15, 127, 2, 104, 105, 98, 127, 2, 104, 105,
			98, byte.MaxValue, 21, 70, 245, 59, 98, 103, 103, 127,
			5, 143, 115, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<RpcInterface:Ljava/lang/Object;>(Lde/cyteren/com/rpc/server/RpcObject<TRpcInterface;>;)V")]
		public virtual void registerRpcObject(global::de.cyteren.com.rpc.server.RpcObject rpcObject)
		{
			// The whole registration runs under the object lock, so two objects are never
			// registered or unregistered at the same time.
			global::org.apache.commons.lang3.Validate.notNull(rpcObject, "rpcObject=null", new object[0]);
			object obj = this.rpcObjects;
			Monitor.Enter(obj);
			try
			{
				// Duplicate object names are rejected before any method is added, so there is
				// nothing to roll back in this case.
				if (this.rpcObjects.containsKey(rpcObject.getName()))
				{
					string message = new global::java.lang.StringBuilder().append("An rpc object with the same name as ").append(rpcObject).append(" is already registered.").toString();
					throw new global::java.lang.IllegalArgumentException(message);
				}
				// These sets collect only the methods and services that registered successfully.
				// The catch block then removes exactly those and leaves entries owned by other
				// objects in place. Example: if the third method's name is already taken, the
				// first two are removed and the existing holder of the third name stays.
				global::java.util.Set set = new global::java.util.HashSet();
				global::java.util.Set set2 = new global::java.util.HashSet();
				try
				{
					if (global::de.cyteren.com.rpc.server.RpcObjectRegistry.log.isTraceEnabled())
					{
						global::de.cyteren.com.rpc.server.RpcObjectRegistry.log.trace(new global::java.lang.StringBuilder().append("Registering ").append(rpcObject).append("...").toString());
					}
					global::java.util.Iterator iterator = rpcObject.getRpcMethods().iterator();
					while (iterator.hasNext())
					{
						global::de.cyteren.com.rpc.server.RpcMethod rpcMethod = (global::de.cyteren.com.rpc.server.RpcMethod)iterator.next();
						this.registerRpcMethod(rpcMethod);
						set.add(rpcMethod);
					}
					global::java.util.Iterator iterator2 = rpcObject.getRpcServices().iterator();
					while (iterator2.hasNext())
					{
						global::de.cyteren.com.rpc.services.RpcService rpcService = (global::de.cyteren.com.rpc.services.RpcService)iterator2.next();
						this.registerRpcService(rpcService);
						set2.add(rpcService);
					}
					global::de.cyteren.com.rpc.server.RpcObjectRegistry.log.debug(new global::java.lang.StringBuilder().append("Successfully registered ").append(rpcObject).toString());
				}
				catch (global::java.lang.IllegalArgumentException)
				{
					// After rolling back, the same exception is rethrown to the caller, and the
					// object never reaches rpcObjects.
					this.unregisterRpcMethods(set);
					this.unregisterRpcServices(set2);
					global::de.cyteren.com.rpc.server.RpcObjectRegistry.log.debug(new global::java.lang.StringBuilder().append("Failed to register ").append(rpcObject).toString());
					throw;
				}
				// The object is recorded only after every method and service succeeded, so a
				// failed registration leaves no name behind.
				this.rpcObjects.put(rpcObject.getName(), rpcObject);
			}
			finally
			{
				Monitor.Exit(obj);
			}
		}

		[LineNumberTable(new byte[]
		{
			120, 109, 107, 107, 
			111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void clear()
		{
			object obj = this.rpcObjects;
			Monitor.Enter(obj);
			try
			{
				// Both maps are emptied under the object lock. Unlike unregisterRpcObject, no
				// RpcService.unregister call is made here.
				this.rpcObjects.clear();
				this.rpcMethods.clear();
			}
			finally
			{
				Monitor.Exit(obj);
			}
		}

		[LineNumberTable((ushort)270)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/lang/Class<*>;Ljava/lang/reflect/Method;)Ljava/lang/String;")]
		public static string computeRpcMethodName(string rpcNamePrefix, global::java.lang.Class rpcInterface, global::java.lang.reflect.Method method)
		{
			// With a null suffix, the last name part comes from the method's RpcProcedure
			// annotation, or from its Java name when there is none.
			return global::de.cyteren.com.rpc.server.RpcObjectRegistry.computeRpcMethodName(rpcNamePrefix, rpcInterface, method, null);
		}

		[LineNumberTable(new byte[]
		{
			160, 134, 114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Lde/cyteren/com/rpc/server/RpcObject<*>;)Z")]
		public virtual global::System.Boolean unregisterRpcObject(global::de.cyteren.com.rpc.server.RpcObject rpcObject)
		{
			global::org.apache.commons.lang3.Validate.notNull(rpcObject, "rpcObject=null", new object[0]);
			// The key is recomputed from the object's prefix and interface rather than taken from
			// getName. The result is true only if an object was found and removed under that key.
			return this.unregisterRpcObject(rpcObject.getNamePrefix(), rpcObject.getRpcInterface()) != null;
		}

		[LineNumberTable(new byte[]
		{
			160, 181, 102, 120, 
			130, 145, 102, 104, 121, 120,
			155, 184
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/lang/Class<*>;)Ljava/lang/String;")]
		public static string computeRpcObjectName(string rpcNamePrefix, global::java.lang.Class rpcInterface)
		{
			// A blank prefix is ignored. A non-blank annotation value is appended, with a dot only
			// when something precedes it. Example: prefix "a" with value "Svc" gives "a.Svc"; a
			// blank prefix with value "Svc" gives "Svc"; without the annotation only the prefix
			// remains.
			string result = "";
			if (global::org.apache.commons.lang3.StringUtils.isNotBlank(global::java.lang.CharSequence.Cast(rpcNamePrefix)))
			{
				result = rpcNamePrefix;
			}
			// The annotation is found through ReflectionUtils on the interface. A missing
			// annotation or a blank value leaves the result unchanged.
			global::de.cyteren.com.rpc.annotation.RpcInterface rpcInterface2 = (global::de.cyteren.com.rpc.annotation.RpcInterface)global::de.cyteren.com.rpc.common.ReflectionUtils.findRpcAnnotationFromInterface(global::ikvm.@internal.ClassLiteral<global::de.cyteren.com.rpc.annotation.RpcInterface>.Value, rpcInterface);
			if (rpcInterface2 != null)
			{
				string value = rpcInterface2.value();
				if (global::org.apache.commons.lang3.StringUtils.isNotBlank(global::java.lang.CharSequence.Cast(value)))
				{
					if (global::org.apache.commons.lang3.StringUtils.isNotEmpty(global::java.lang.CharSequence.Cast(result)))
					{
						result = new global::java.lang.StringBuilder().append(result).append(".").toString();
					}
					result = new global::java.lang.StringBuilder().append(result).append(value).toString();
				}
			}
			return result;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(global::de.cyteren.com.rpc.server.RpcObjectRegistry value)
		{
			return global::java.io.Serializable.Cast(value);
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			// .NET serialization is delegated to IKVM's Java-style writeObject. It pairs with the
			// protected constructor below, which calls readObject.
			global::ikvm.@internal.Serialization.writeObject(this, info);
		}

		[Throws(new string[]
		{
			"java.lang.IllegalArgumentException"
		})]
		[LineNumberTable(new byte[]
		{
			15, 146, 152, 99, 223, 22, 159, 7
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void registerRpcMethod(global::de.cyteren.com.rpc.server.RpcMethod rpcMethod)
		{
			global::org.apache.commons.lang3.Validate.notNull(rpcMethod, "rpcMethod=null", new object[0]);
			// putIfAbsent checks and inserts in one atomic step on the concurrent map. Of two
			// callers registering the same name, only one succeeds; the other gets the existing
			// entry back and throws, and the map is unchanged.
			global::de.cyteren.com.rpc.server.RpcMethod rpcMethod2 = (global::de.cyteren.com.rpc.server.RpcMethod)this.rpcMethods.putIfAbsent(rpcMethod.getName(), rpcMethod);
			if (rpcMethod2 != null)
			{
				string message = new global::java.lang.StringBuilder().append("Cannot register ").append(rpcMethod).append(". The following server method with the same name is already registered: ").append(rpcMethod2).toString();
				throw new global::java.lang.IllegalArgumentException(message);
			}
			global::de.cyteren.com.rpc.server.RpcObjectRegistry.log.debug(new global::java.lang.StringBuilder().append("Registered  ").append(rpcMethod).toString());
		}

		[LineNumberTable(new byte[]
		{
			160, 210, 114, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void registerRpcService(global::de.cyteren.com.rpc.services.RpcService rpcService)
		{
			global::org.apache.commons.lang3.Validate.notNull(rpcService, "rpcService=null", new object[0]);
			// The service registers itself against this registry, so what it adds depends on
			// RpcService.register.
			rpcService.register(this);
		}

		[LineNumberTable(new byte[]
		{
			160, 80, 146, 123, 104, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/Collection<Lde/cyteren/com/rpc/server/RpcMethod;>;)V")]
		public virtual void unregisterRpcMethods(global::java.util.Collection rpcMethods)
		{
			// Each method is removed by its name. A name that is not present just makes the
			// single-method overload report false, so the loop continues.
			global::org.apache.commons.lang3.Validate.notNull(rpcMethods, "rpcMethods=null", new object[0]);
			global::java.util.Iterator iterator = rpcMethods.iterator();
			while (iterator.hasNext())
			{
				global::de.cyteren.com.rpc.server.RpcMethod method = (global::de.cyteren.com.rpc.server.RpcMethod)iterator.next();
				this.unregisterRpcMethod(method);
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 232, 146, 123, 103, 98
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/util/Collection<Lde/cyteren/com/rpc/services/RpcService;>;)V")]
		public virtual void unregisterRpcServices(global::java.util.Collection rpcServices)
		{
			// Each service is asked in turn to unregister itself from this registry.
			global::org.apache.commons.lang3.Validate.notNull(rpcServices, "rpcServices=null", new object[0]);
			global::java.util.Iterator iterator = rpcServices.iterator();
			while (iterator.hasNext())
			{
				global::de.cyteren.com.rpc.services.RpcService service = (global::de.cyteren.com.rpc.services.RpcService)iterator.next();
				this.unregisterRpcService(service);
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 95, 146
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::System.Boolean unregisterRpcMethod(global::de.cyteren.com.rpc.server.RpcMethod rpcMethod)
		{
			global::org.apache.commons.lang3.Validate.notNull(rpcMethod, "rpcMethod=null", new object[0]);
			// Removal is by name only, so whatever RpcMethod is currently stored under that name
			// is removed, even if it is a different instance.
			return this.unregisterRpcMethod(rpcMethod.getName());
		}

		[LineNumberTable(new byte[]
		{
			160, 108, 127, 16
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::System.Boolean unregisterRpcMethod(string rpcMethodName)
		{
			// notEmpty throws for a null or empty name. remove returns the previous entry, so the
			// result is true only when a method was registered under the name.
			global::org.apache.commons.lang3.Validate.notEmpty(global::java.lang.CharSequence.Cast(rpcMethodName), "rpcMethodName=empty", new object[0]);
			return this.rpcMethods.remove(rpcMethodName) != null;
		}

		[LineNumberTable(new byte[]
		{
			160, 141, 146, 109, 120, 99, 108, 108, 138, 109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("<RpcInterface:Ljava/lang/Object;>(Ljava/lang/String;Ljava/lang/Class<TRpcInterface;>;)Lde/cyteren/com/rpc/server/RpcObject<TRpcInterface;>;")]
		private global::de.cyteren.com.rpc.server.RpcObject unregisterRpcObject(string rpcNamePrefix, global::java.lang.Class rpcInterface)
		{
			// Holding the object lock makes removing the object and undoing its methods and
			// services one step relative to registration.
			global::org.apache.commons.lang3.Validate.notNull(rpcInterface, "rpcInterface=null", new object[0]);
			object obj = this.rpcObjects;
			Monitor.Enter(obj);
			try
			{
				// Removal succeeds only if this recomputed key equals the name the RpcObject was
				// stored under, which was its getName value.
				global::de.cyteren.com.rpc.server.RpcObject rpcObject = (global::de.cyteren.com.rpc.server.RpcObject)this.rpcObjects.remove(global::de.cyteren.com.rpc.server.RpcObjectRegistry.computeRpcObjectName(rpcNamePrefix, rpcInterface));
				if (rpcObject != null)
				{
					// Methods and services are undone only when an object was actually removed.
					// Otherwise null is returned to the caller.
					this.unregisterRpcMethods(rpcObject.getRpcMethods());
					this.unregisterRpcServices(rpcObject.getRpcServices());
				}
				return rpcObject;
			}
			finally
			{
				Monitor.Exit(obj);
			}
		}

		[LineNumberTable(new byte[]
		{
			160, 161, 104, 120, 155, 120, 153, 145, 99, 158,
			220
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("(Ljava/lang/String;Ljava/lang/Class<*>;Ljava/lang/reflect/Method;Ljava/lang/String;)Ljava/lang/String;")]
		public static string computeRpcMethodName(string rpcNamePrefix, global::java.lang.Class rpcInterface, global::java.lang.reflect.Method method, string rpcMethodNameSuffix)
		{
			// Builds the object name, adds a dot if that name is non-empty, then appends the
			// suffix if given, else the RpcProcedure value, else the Java method name. Example:
			// prefix "a", an interface annotated "Svc", method foo with no annotation and no
			// suffix gives "a.Svc.foo".
			string result = global::de.cyteren.com.rpc.server.RpcObjectRegistry.computeRpcObjectName(rpcNamePrefix, rpcInterface);
			if (global::org.apache.commons.lang3.StringUtils.isNotEmpty(global::java.lang.CharSequence.Cast(result)))
			{
				result = new global::java.lang.StringBuilder().append(result).append(".").toString();
			}
			if (global::org.apache.commons.lang3.StringUtils.isNotEmpty(global::java.lang.CharSequence.Cast(rpcMethodNameSuffix)))
			{
				result = new global::java.lang.StringBuilder().append(result).append(rpcMethodNameSuffix).toString();
			}
			else
			{
				global::de.cyteren.com.rpc.annotation.RpcProcedure rpcProcedure = (global::de.cyteren.com.rpc.annotation.RpcProcedure)global::de.cyteren.com.rpc.common.ReflectionUtils.findRpcAnnotationFromMethod(global::ikvm.@internal.ClassLiteral<global::de.cyteren.com.rpc.annotation.RpcProcedure>.Value, method);
				if (rpcProcedure != null)
				{
					result = new global::java.lang.StringBuilder().append(result).append(rpcProcedure.value()).toString();
				}
				else
				{
					result = new global::java.lang.StringBuilder().append(result).append(method.getName()).toString();
				}
			}
			return result;
		}

		[LineNumberTable(new byte[]
		{
			160, 221, 114, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void unregisterRpcService(global::de.cyteren.com.rpc.services.RpcService rpcService)
		{
			global::org.apache.commons.lang3.Validate.notNull(rpcService, "rpcService=null", new object[0]);
			// The service undoes its own registration against this registry.
			rpcService.unregister(this);
		}

		[LineNumberTable(new byte[]
		{
			37, 159, 16, 127, 5
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual global::de.cyteren.com.rpc.server.RpcMethod lookupRpcMethod(string rpcMethodName)
		{
			// The lookup reads the concurrent map without taking the object lock. A null result
			// means no method is registered under that name.
			global::org.apache.commons.lang3.Validate.notEmpty(global::java.lang.CharSequence.Cast(rpcMethodName), "rpcMethodName=empty", new object[0]);
			global::de.cyteren.com.rpc.server.RpcObjectRegistry.log.trace(new global::java.lang.StringBuilder().append("Looking up server method with name ").append(rpcMethodName).toString());
			return (global::de.cyteren.com.rpc.server.RpcMethod)this.rpcMethods.get(rpcMethodName);
		}

		[LineNumberTable((ushort)314)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/Set<Ljava/lang/String;>;")]
		internal virtual global::java.util.Set getRegisteredRpcMethodNames()
		{
			// Returns a copy of the key set, so callers cannot change the registry through it, and
			// later registrations do not show up in it.
			return new global::java.util.HashSet(this.rpcMethods.keySet());
		}

		private const long serialVersionUID = 1L;

		// Maps method name to RpcMethod, with names unique across all registered objects.
		[Signature("Ljava/util/concurrent/ConcurrentMap<Ljava/lang/String;Lde/cyteren/com/rpc/server/RpcMethod;>;")]
		private global::java.util.concurrent.ConcurrentMap rpcMethods;

		// Maps object name to RpcObject. Its own monitor is the lock for every object-level
		// operation.
		[Signature("Ljava/util/Map<Ljava/lang/String;Lde/cyteren/com/rpc/server/RpcObject<*>;>;")]
		private global::java.util.Map rpcObjects;

		[HideFromJava]
		protected RpcObjectRegistry(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
		{
			// Fields are restored through IKVM's Java-style readObject rather than by running the
			// normal constructor.
			global::ikvm.@internal.Serialization.readObject(this, info);
		}

		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo p0, global::System.Runtime.Serialization.StreamingContext p1)
		{
			this.GetObjectData(p0, p1);
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::de.cyteren.com.rpc.server.RpcObjectRegistry DEFAULT_REGISTRY
		{
			[HideFromJava]
			get
			{
				return global::de.cyteren.com.rpc.server.RpcObjectRegistry.defaultRegistry;
			}
		}

		// Assigned once in the static constructor and returned by DEFAULT_REGISTRY.
		internal static global::de.cyteren.com.rpc.server.RpcObjectRegistry defaultRegistry;
	}
}
