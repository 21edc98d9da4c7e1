/*
 * Binds one reflected interface method to the instance of an RpcObject and exposes it as an
 * RpcMethod. The constructor fixes the RPC name and the required auth type. Where the interface
 * enables file transfer for the method, it also sets an AutomaticFileTransfer as file translator.
 * invoke calls the method reflectively on the object's instance and wraps failures in
 * RpcException.
 */
using de.cyteren.com.rpc;
using de.cyteren.com.rpc.common;
using de.cyteren.com.rpc.common.valuetranslation;
using de.cyteren.com.rpc.server;

namespace de.cyteren.com.util
{
	/// <summary>
	/// A method of an RPC object's interface, called on that object's instance.
	/// </summary>
	[IKVM.Attributes.Implements(new string[] { "de.cyteren.com.rpc.server.RpcMethod" })]
	public class ObjectBoundRpcMethod : global::java.lang.Object, RpcMethod
	{
		private RpcObject rpcObject;

		private global::java.lang.reflect.Method method;

		private string name;

		private global::java.lang.Class requiredAuthType;

		// Null unless automatic file transfer is enabled for this method.
		private FileTranslator fileTranslator;

		private static global::ikvm.@internal.CallerID callerId;

		public ObjectBoundRpcMethod(RpcObject rpcObject, global::java.lang.reflect.Method method, string rpcMethodNameSuffix)
		{
			this.rpcObject = rpcObject;
			this.method = method;
			// The name is computed once, and the same string is passed to AutomaticFileTransfer.
			this.name = RpcObjectRegistry.computeRpcMethodName(rpcObject.getNamePrefix(), rpcObject.getRpcInterface(), method, rpcMethodNameSuffix);
			// An annotation on the method takes precedence over the one on the object or interface.
			this.requiredAuthType = ReflectionUtils.determineAuthTokenTypeOfMethod(method) ?? rpcObject.getRequiredAuthType();
			if (de.cyteren.com.rpc.server.AutomaticFileTransfer.isFileTransferEnabledForMethod(rpcObject.getRpcInterface(), method))
			{
				// The translator receives the auth type the method resolved to, so it has to be
				// created after requiredAuthType is set.
				this.fileTranslator = new de.cyteren.com.rpc.server.AutomaticFileTransfer(this.name, this.requiredAuthType);
			}
		}

		public virtual FileTranslator getFileTranslator()
		{
			return this.fileTranslator;
		}

		public virtual string getName()
		{
			return this.name;
		}

		public virtual global::java.lang.reflect.Method getMethod()
		{
			return this.method;
		}

		public virtual global::java.lang.Class getRequiredAuthType()
		{
			return this.requiredAuthType;
		}

		public virtual global::java.lang.Class getRpcInterface()
		{
			return this.rpcObject.getRpcInterface();
		}

		/// <summary>
		/// An exception thrown by the method comes as RpcException APPLICATION_EXCEPTION with it as
		/// cause; a call that cannot be made comes as PROCEDURE_EXECUTION_FAILED.
		/// </summary>
		public virtual object invoke(object[] parameters)
		{
			try
			{
				// The instance is fetched from the RpcObject on each call, and the shared caller
				// id is passed to Method.invoke.
				return this.method.invoke(this.rpcObject.getRpcInstance(), parameters, getCallerId());
			}
			catch (global::java.lang.reflect.InvocationTargetException e)
			{
				// The method's own exception is taken out of InvocationTargetException and used as
				// cause, so the caller sees it instead of the reflection wrapper.
				throw new RpcException(RpcException.Codes.Server.APPLICATION_EXCEPTION, "The remote procedure threw an exception during execution", e.getCause());
			}
			catch (global::java.lang.Exception e) when (!(e is RpcException))
			{
				// Other reflection failures, such as a wrong argument count or type, become
				// PROCEDURE_EXECUTION_FAILED; an RpcException passes through unchanged.
				throw new RpcException(RpcException.Codes.Server.PROCEDURE_EXECUTION_FAILED, "The procedure " + this.name + " could not be executed.", e);
			}
		}

		public override string toString()
		{
			return "RpcMethod [name=" + this.name + ", method=" + this.method + "]";
		}

		internal static global::ikvm.@internal.CallerID getCallerId()
		{
			// Created on first use and kept in a static field shared by all instances.
			if (callerId == null)
			{
				callerId = new ObjectBoundRpcMethodCallerID();
			}
			return callerId;
		}

		private sealed class ObjectBoundRpcMethodCallerID : global::ikvm.@internal.CallerID
		{
			internal ObjectBoundRpcMethodCallerID()
			{
			}
		}
	}
}
