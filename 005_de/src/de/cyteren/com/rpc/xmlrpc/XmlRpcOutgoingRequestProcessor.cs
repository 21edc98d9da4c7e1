/*
 * Turns an XML-RPC fault into a thrown RpcException for the outgoing request processors that
 * derive from this abstract class. throwExceptionOnXmlRpcFault is the entry point. It asks
 * resolveThrowableFromXmlRpcFault to rebuild the remote exception from the fault message by
 * reflection, then rethrows or wraps that exception.
 */
using de.cyteren.com.rpc;
using de.cyteren.com.rpc.client;
using de.cyteren.com.rpc.common;
using IKVM.Attributes;
using ikvm.@internal;
using java.lang;
using java.lang.reflect;

namespace de.cyteren.com.rpc.xmlrpc
{
	public abstract class XmlRpcOutgoingRequestProcessor : OutgoingRequestProcessorBase
	{
		public XmlRpcOutgoingRequestProcessor()
		{
		}

		/// <summary>
		/// Expects the fault message as a class name, a colon and the message: "a.b.SomeException:
		/// text" gives class a.b.SomeException and message "text". The class is loaded without
		/// initialization and must derive from System.Exception. RpcException is built from an int
		/// and a string, and any other class from a single string. Any failure other than an Error,
		/// such as a missing colon, an unknown class or no matching constructor, yields null.
		/// </summary>
		private static System.Exception resolveThrowableFromXmlRpcFault(string cause, int faultCode)
		{
			try
			{
				int num = cause.IndexOf(':');
				string text = cause.Substring(0, num).Trim();
				string message = cause.Substring(num + 1).Trim();
				Class @class;
				if (text.Equals("de.fensavex.com.xmlrpc.XmlRpcException"))
				{
					@class = ClassLiteral<RpcException>.Value;
				}
				else
				{
					@class = Class.forName(text, false, ClassLiteral<XmlRpcOutgoingRequestProcessor>.Value.getClassLoader());
					if (!ClassLiteral<System.Exception>.Value.isAssignableFrom(@class))
					{
						return null;
					}
				}
				Throwable ex;
				if (@class.Equals(ClassLiteral<RpcException>.Value))
				{
					ex = (Throwable)@class.getConstructor(new Class[]
					{
						Integer.TYPE,
						ClassLiteral<string>.Value
					}).newInstance(new object[]
					{
						Integer.valueOf(faultCode),
						message
					});
				}
				else
				{
					ex = (Throwable)@class.getConstructor(new Class[]
					{
						ClassLiteral<string>.Value
					}).newInstance(new object[]
					{
						message
					});
				}
				// Replaces the local frames captured during reflective construction with an empty
				// trace.
				ex.setStackTrace(new StackTraceElement[0]);
				return ex;
			}
			catch (System.Exception e) when (!(e is Error))
			{
			}
			return null;
		}

		/// <summary>
		/// Returns normally for a response that is not a fault. A resolved RpcException is rethrown
		/// as it is. Any other resolved exception is wrapped, with a message chosen by fault code:
		/// 1, 16, or any other. An unresolvable fault becomes an RpcException that holds the raw
		/// fault message.
		/// </summary>
		[Throws(new string[] { "de.cyteren.com.rpc.RpcException" })]
		protected internal static void throwExceptionOnXmlRpcFault(XmlRpcResponse response)
		{
			if (response.isFault())
			{
				string faultMessage = response.getFaultMessage();
				int faultCode = response.getFaultCode();
				System.Exception ex = resolveThrowableFromXmlRpcFault(faultMessage, faultCode);
				if (ex != null)
				{
					if (ex is RpcException)
					{
						throw (RpcException)ex;
					}
					if (faultCode == 1)
					{
						throw new RpcException(faultCode, "The remote procedure threw an exception during execution", ex);
					}
					if (faultCode == 16)
					{
						throw new RpcException(faultCode, "The server code prepared a throwable to be thrown on the client", ex);
					}
					throw new RpcException(faultCode, "Unexpected Exception transmission from RPC server", ex);
				}
				else
				{
					throw new RpcException(faultCode, faultMessage);
				}
			}
		}
	}
}
