/*
 * Process-wide table that maps server names to executor factories, shared through one static
 * instance created when the class initializes. Servers register a factory under a unique name,
 * request processors look it up by name, and servers remove it again. Each operation reports a
 * mismatch by throwing RpcException. The backing ConcurrentHashMap makes each single operation
 * atomic, and a null name passed to lookup or register, or a null factory passed to register,
 * raises NullPointerException from the map instead of an RpcException.
 */
namespace de.cyteren.com.rpc.direct
{
	internal class DirectRpcRequestExecutorFactoryRegistry : global::java.lang.Object
	{
		
		/// <summary>
		/// Created once in the static constructor and handed out by getInstance.
		/// </summary>
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		private static global::de.cyteren.com.rpc.direct.DirectRpcRequestExecutorFactoryRegistry singletonInstance;
		
		/// <summary>
		/// Keys are server names and values are the factories registered under them; at most one
		/// factory exists per name.
		/// </summary>
		[global::IKVM.Attributes.Signature("Ljava/util/concurrent/ConcurrentMap<Ljava/lang/String;Lde/cyteren/com/rpc/server/Request" +
		                                   "ExecutorFactory<Lde/cyteren/com/rpc/direct/DirectTransportToken;>;>;")]
		private global::java.util.concurrent.ConcurrentMap serverNameToExecutor;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 165, 232, 73 })]
		internal DirectRpcRequestExecutorFactoryRegistry()
		{
			this.serverNameToExecutor = new global::java.util.concurrent.ConcurrentHashMap();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Throws(new string[] {
    "de.cyteren.com.rpc.RpcException"})]
		[global::IKVM.Attributes.Signature("(Lde/cyteren/com/rpc/server/RequestExecutorFactory<Lde/cyteren/com/rpc/direct/Direct" +
		                                   "TransportToken;>;Ljava/lang/String;)V")]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 9, 142, 99, 191, 21 })]
		internal virtual void unregisterExecutorFactoryWithName(global::de.cyteren.com.rpc.server.RequestExecutorFactory executorFactory, string serverName)
		{
			// Removal happens only if the name is currently mapped to an equal factory, so passing
			// a different factory leaves the entry in place. A false result throws RpcException
			// with code 201.
			bool result = this.serverNameToExecutor.remove(serverName, executorFactory);
			if (!result)
			{
				int code = 201;
				string message = new global::java.lang.StringBuilder().append("A server with the name ").append(serverName).append(" has not been registered.").toString();
				throw new global::de.cyteren.com.rpc.RpcException(code, message);
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/lang/String;)Lde/cyteren/com/rpc/server/RequestExecutorFactory<Lde/cyteren/com/" +
		                                   "rpc/direct/DirectTransportToken;>;")]
		[global::IKVM.Attributes.Throws(new string[] {
    "de.cyteren.com.rpc.RpcException"})]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 189, 146, 99, 223, 21 })]
		internal virtual global::de.cyteren.com.rpc.server.RequestExecutorFactory lookupExecutorFactoryWithName(string serverName)
		{
			// A missing name throws RpcException with code -201 instead of returning null. For
			// example, looking up alpha before it is registered fails with the message "A server
			// with the name alpha is not available."
			global::de.cyteren.com.rpc.server.RequestExecutorFactory executorFactory = (global::de.cyteren.com.rpc.server.RequestExecutorFactory) ((global::java.util.Map) this.serverNameToExecutor).get(serverName);
			if (executorFactory == null)
			{
				int code = -201;
				string message = new global::java.lang.StringBuilder().append("A server with the name ").append(serverName).append(" is not available.").toString();
				throw new global::de.cyteren.com.rpc.RpcException(code, message);
			}
			return executorFactory;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Lde/cyteren/com/rpc/server/RequestExecutorFactory<Lde/cyteren/com/rpc/direct/Direct" +
		                                   "TransportToken;>;Ljava/lang/String;)V")]
		[global::IKVM.Attributes.Throws(new string[] {
    "de.cyteren.com.rpc.RpcException"})]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 178, 179, 99, 191, 21 })]
		internal virtual void registerExecutorFactoryWithName(global::de.cyteren.com.rpc.server.RequestExecutorFactory executorFactory, string serverName)
		{
			// putIfAbsent checks and inserts in one atomic step, so when two registrations under
			// one name race, exactly one succeeds. The other sees the existing factory, leaves it
			// in place and throws RpcException with code 202.
			global::de.cyteren.com.rpc.server.RequestExecutorFactory existingExecutorFactory = (global::de.cyteren.com.rpc.server.RequestExecutorFactory) this.serverNameToExecutor.putIfAbsent(serverName, executorFactory);
			if (existingExecutorFactory != null)
			{
				int code = 202;
				string message = new global::java.lang.StringBuilder().append("A server with the name ").append(serverName).append(" is already registered.").toString();
				throw new global::de.cyteren.com.rpc.RpcException(code, message);
			}
		}
		
		/// <summary>
		/// Returns the instance built during static initialization, so repeated calls yield the
		/// same object.
		/// </summary>
		internal static global::de.cyteren.com.rpc.direct.DirectRpcRequestExecutorFactoryRegistry getInstance()
		{
			return global::de.cyteren.com.rpc.direct.DirectRpcRequestExecutorFactoryRegistry.singletonInstance;
		}
		
		[global::IKVM.Attributes.LineNumberTable(25)]
		static DirectRpcRequestExecutorFactoryRegistry()
		{
			singletonInstance = new global::de.cyteren.com.rpc.direct.DirectRpcRequestExecutorFactoryRegistry();
		}
	}
}
