/*
 * Wraps an implementation object and the interface it is exposed through as one named RPC object,
 * and keeps the list of RPC methods bound to it. The constructor checks its inputs, computes the
 * object's name from the prefix and interface, and fixes the required auth token type, either as
 * given or as found by reflection. createRpcObjectWithInterfaceMethods then binds every public
 * method of the interface through createAndAddRpcMethod. createRpcObjectWithoutMethods leaves the
 * list empty so callers can add methods one at a time. The file transfer handlers and services are
 * later gathered from that same method list.
 */
using System.Runtime.CompilerServices;
using de.cyteren.com.rpc.common;
using de.cyteren.com.rpc.common.authentication;
using de.cyteren.com.rpc.common.valuetranslation;
using de.cyteren.com.rpc.services;
using de.cyteren.com.util;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.lang.reflect;
using java.util;
using org.apache.commons.lang3;
using Modifiers = IKVM.Attributes.Modifiers;

namespace de.cyteren.com.rpc.server
{
	/// <summary> 
    /// An terminal RPC object (not a RPC mount point).
    /// 
    /// A RPC object represents a view of the methods of the interface of a java object.
    /// The java object itself may implement several join interfaces. Perhaps you want
    /// to only export some of the methods the object implements to your gui?
    /// 
    /// RPC objects are available under certain prefixes.
    /// These prefixes can be just the name of the invoked service, or
    /// both a mount point prefix and the service name to be invoked. E.g.
    /// (prefix).(service.name) which is called the RPC object's name.
    /// 
    /// E.g. two RPC objects could be 
    ///   "nibbler"
    /// and
    ///   "user.BuddyService"
    /// One exposed by class BasicService with interface "nibbler",
    /// one exposed by BuddyService with interface "BuddyService" and
    /// available in the point /rpc/user/.
    /// </summary>
	[Signature("<RpcInterface:Ljava/lang/Object;>Ljava/lang/Object;")]
	public class RpcObject : java.lang.Object
	{
		
		/// <summary>
		/// Defines which methods may be exposed; createAndAddRpcMethod accepts only methods
		/// declared by this interface or one of its super-interfaces.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/lang/Class<TRpcInterface;>;")]
		private Class rpcInterface;
		
		/// <summary>
		/// The implementation passed in; the constructor rejects null.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("TRpcInterface;")]
		private object rpcInstance;
		
		/// <summary>
		/// Stored as given and not checked, so it may be null; the name field is derived from it.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private System.String namePrefix;
		
		/// <summary>
		/// Either the type the caller passed or, when that was null, the type determined by
		/// reflection from the instance or interface.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/lang/Class<+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;")]
		private Class requiredAuthType;
		
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private System.String name;
		
		/// <summary>
		/// Mutable, and getRpcMethods hands out this very list, so later additions and any changes
		/// made by callers are seen by everyone.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/List<Lde/cyteren/com/rpc/server/RpcMethod;>;")]
		private List rpcMethods;
		
		[Signature("<RpcInterface:Ljava/lang/Object;>(Ljava/lang/Class<TRpcInterface;>;TRpcInterface;Ljava/lang/String;Ljava/lang/Class<+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;)Lde/cyteren/com/rpc/server/RpcObject<TRpcInterface;>;")]
		[LineNumberTable(new byte[] { 13, 138, 102 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static RpcObject createRpcObjectWithInterfaceMethods(Class rpcInterface, object rpcInstance, System.String rpcNamePrefix, Class requiredAuthType)
		{
			RpcObject rpcObject = new RpcObject(rpcInterface, rpcInstance, rpcNamePrefix, requiredAuthType);
			// Must run after construction, because the constructor leaves the method list empty.
			rpcObject.computeRpcMethods();
			return rpcObject;
		}
		
		[Signature("(Ljava/lang/Class<TRpcInterface;>;TRpcInterface;Ljava/lang/String;Ljava/lang/Class<+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;)V")]
		[LineNumberTable(new byte[] { 43, 104, 114, 114, 118, 103, 103, 103, 109, 100, 138, 173, 124 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private RpcObject(Class rpcInterface, object rpcInstance, System.String rpcNamePrefix, Class requiredAuthType)
		{
			// All three checks run before any field is assigned, so bad input throws from Validate
			// and no object is built.
			Validate.notNull(rpcInterface, "The interface that defines the methods to register is required.");
			Validate.notNull(rpcInstance, "The implementation of the rpc methods is required.");
			Validate.isTrue(rpcInterface.isInterface(), "The rpc interface given is not an interface.");
			this.rpcInstance = rpcInstance;
			this.rpcInterface = rpcInterface;
			this.namePrefix = rpcNamePrefix;
			// Computed once from the prefix and interface, so the name cannot change later even
			// though the prefix getter exists.
			this.name = RpcObjectRegistry.computeRpcObjectName(rpcNamePrefix, rpcInterface);
			if (requiredAuthType != null)
			{
				this.requiredAuthType = requiredAuthType;
			}
			else
			{
				// Fallback when no explicit token type was given; whatever the helper returns is
				// stored unchecked.
				this.requiredAuthType = de.cyteren.com.rpc.common.ReflectionUtils.determineAuthTokenTypeOfRpcInstanceOrInterface(rpcInstance, rpcInterface);
			}
			// The method count is only the initial capacity; the list starts empty.
			this.rpcMethods = new ArrayList(rpcInterface.getMethods(getCallerId()).Length);
		}
		
		[LineNumberTable(new byte[] { 61, 107, 126, 41, 166 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void  computeRpcMethods()
		{
			// Clearing first means a repeated call rebuilds the list instead of doubling every
			// entry.
			rpcMethods.clear();
			// Class.getMethods returns the public methods, including those inherited from
			// super-interfaces, so all of them become RPC methods.
			Method[] methods = rpcInterface.getMethods(getCallerId());
			for (int i = 0; i < methods.Length; i++)
			{
				Method rpcMethod = methods[i];
				// A null suffix binds each method under its plain name.
				createAndAddRpcMethod(rpcMethod, null);
			}
		}
		
		[LineNumberTable(new byte[] { 78, 127, 4, 53, 133, 105, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual RpcMethod createAndAddRpcMethod(Method method, System.String rpcMethodNameSuffix)
		{
			// Validate.isTrue throws IllegalArgumentException for any method whose declaring class
			// is not the RPC interface or one of its super-interfaces, so methods from other classes
			// cannot slip into this object.
			Validate.isTrue(method.getDeclaringClass().isAssignableFrom(rpcInterface), new java.lang.StringBuilder().append("Cannot add methods that don't belong to this RPC object's RPC interface ").append(rpcInterface.getName()).toString());
			// A new binding is created on every call, and nothing rejects adding the same method
			// twice.
			ObjectBoundRpcMethod newMethod = new ObjectBoundRpcMethod(this, method, rpcMethodNameSuffix);
			rpcMethods.add(newMethod);
			return newMethod;
		}
		
		[Signature("()Ljava/util/List<Lde/cyteren/com/rpc/server/AutomaticFileTransfer;>;")]
		[LineNumberTable(new byte[] { 160, 75, 102, 127, 1, 103, 104, 141, 98 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual List getAutomaticFileTransfers()
		{
			// A fresh list on each call. Methods whose translator is null or is not an
			// AutomaticFileTransfer are skipped, because the type test is false for null.
			LinkedList automaticFileTransfers = new LinkedList();
			Iterator rpcMethodIterator = rpcMethods.iterator();
			while (rpcMethodIterator.hasNext())
			{
				RpcMethod rpcMethod = (RpcMethod) rpcMethodIterator.next();
				FileTranslator fileTranslator = rpcMethod.getFileTranslator();
				if (fileTranslator is AutomaticFileTransfer)
				{
					((List) automaticFileTransfers).add((AutomaticFileTransfer) fileTranslator);
				}
			}
			return automaticFileTransfers;
		}
		
		[Signature("<RpcInterface:Ljava/lang/Object;>(Ljava/lang/Class<TRpcInterface;>;TRpcInterface;Ljava/lang/String;Ljava/lang/Class<+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;)Lde/cyteren/com/rpc/server/RpcObject<TRpcInterface;>;")]
		[LineNumberTable(89)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static RpcObject createRpcObjectWithoutMethods(Class rpcInterface, object rpcInstance, System.String rpcNamePrefix, Class requiredAuthType)
		{
			// Same validation and naming as the other factory, but the method list stays empty
			// until createAndAddRpcMethod is called.
			return new RpcObject(rpcInterface, rpcInstance, rpcNamePrefix, requiredAuthType);
		}
		
		[Signature("()Ljava/lang/Class<TRpcInterface;>;")]
		public virtual Class getRpcInterface()
		{
			return rpcInterface;
		}
		
		[Signature("()TRpcInterface;")]
		public virtual object getRpcInstance()
		{
			return rpcInstance;
		}
		
		public virtual System.String getNamePrefix()
		{
			return namePrefix;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(152)]
		public override System.String toString()
		{
			// Leaves out the instance and the method list, so printing never calls into the
			// implementation.
			return new java.lang.StringBuilder().append("RpcObject [rpcInterface=").append(((object) rpcInterface)).append(", namePrefix=").append(namePrefix).append(", requiredAuthType=").append(((object) requiredAuthType)).append(", name=").append(name).append("]").toString();
		}
		
		[Signature("()Ljava/lang/Class<+Lde/cyteren/com/rpc/common/authentication/RpcAuthToken;>;")]
		public virtual Class getRequiredAuthType()
		{
			return requiredAuthType;
		}
		
		public virtual System.String getName()
		{
			return name;
		}
		
		[Signature("()Ljava/util/List<Lde/cyteren/com/rpc/server/RpcMethod;>;")]
		public virtual List getRpcMethods()
		{
			// Returns the live internal list, not a copy.
			return rpcMethods;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		[Signature("()Ljava/util/List<Lde/cyteren/com/rpc/services/RpcService;>;")]
		[LineNumberTable(new byte[] { 124, 102, 103, 123, 109, 98 })]
		internal virtual List getRpcServices()
		{
			// Flattens the services of every automatic file transfer, in method order; the same
			// service reached through two transfers appears twice.
			LinkedList services = new LinkedList();
			List automaticFileTransfers = getAutomaticFileTransfers();
			Iterator iterator = automaticFileTransfers.iterator();
			while (iterator.hasNext())
			{
				AutomaticFileTransfer transfer = (AutomaticFileTransfer) iterator.next();
				((List) services).addAll((Collection) transfer.getRpcServices());
			}
			return services;
		}
		
		/// <summary>
		/// Caller identity handed to the reflective getMethods calls in this class.
		/// </summary>
		private sealed class RpcObjectCallerId:CallerID
		{
			internal RpcObjectCallerId()
			{
			}
		}
		private static CallerID callerId;
		/// <summary>
		/// Created lazily on first use and reused by every later call.
		/// </summary>
		internal static CallerID getCallerId()
		{
			if (callerId == null)
				callerId = new RpcObjectCallerId();
			return callerId;
		}
	}
}
