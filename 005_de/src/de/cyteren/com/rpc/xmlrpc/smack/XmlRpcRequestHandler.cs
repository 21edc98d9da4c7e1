/*
 * Runs one incoming XML-RPC request on a pool thread and answers it over the same XMPP connection.
 * The handler first checks that the request is addressed to this connection's own user. It then
 * executes the named method using the server's object registry and auth-token converter. It
 * replies with either a result packet or a fault packet, which carries the request's packet ID and
 * has sender and recipient swapped. A request addressed to anyone else is dropped with a warning
 * and gets no reply.
 */
using System;

namespace de.cyteren.com.rpc.xmlrpc.smack
{
	public partial class XmppXmlRpcServer
	{
		private sealed class XmlRpcRequestHandler : global::java.lang.Object, global::java.lang.Runnable
		{
			private readonly XmppXmlRpcServer server;

			/// <summary>
			/// Each handler gets its own executor, which run configures from the server's current
			/// registry and converter just before executing.
			/// </summary>
			private readonly XmlRpcRequestExecutor executor;

			private readonly XmlRpcRequestPacket packet;

			public XmlRpcRequestHandler(XmppXmlRpcServer server, XmlRpcRequestPacket packet)
			{
				this.server = server;
				executor = new XmlRpcRequestExecutor();
				this.packet = packet;
			}

			/// <summary>
			/// Builds a log description such as getStatus([1, a]) for &lt;sender JID&gt;,
			/// formatting the parameter array with Arrays.toString.
			/// </summary>
			private string createRequestInfo(string jidString)
			{
				return packet.getMethodName() + "(" + global::java.util.Arrays.toString(packet.getParameters()) + ") for " + jidString;
			}

			public void run()
			{
				string text = packet.getTo();
				string requestSender = packet.getFrom();
				string user = server._connection.getUser();
				// The recipient is compared to the logged-in user as an exact string, so any
				// difference in the address counts as a mismatch; a null on either side is a
				// mismatch too.
				if (text != null && user != null && global::java.lang.String.instancehelper_equals(text, (object)user))
				{
					executor.setServerObjectRegistry(server.processorRegistry);
					executor.setAuthTokenConverter(server.authTokenConverter);
					XmlRpcResponsePacket xmlRpcResponsePacket = null;
					try
					{
						object obj = (object)executor.execute(packet.getMethodName(), packet.getParameters(), new JID(requestSender));
						xmlRpcResponsePacket = XmlRpcResponsePacket.createOutgoingResponse(obj);
						// Reusing the request's packet ID lets the caller match this reply to its
						// request.
						xmlRpcResponsePacket.setPacketID(packet.getPacketID());
						xmlRpcResponsePacket.setFrom(text);
						xmlRpcResponsePacket.setTo(requestSender);
					}
					catch (global::System.Exception caught)
					{
						// A caught exception that does not map to a java.lang.Exception comes back
						// null and is rethrown unchanged, so no reply is sent for it.
						global::java.lang.Exception ex = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(caught, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
						if (ex == null)
						{
							throw;
						}
						// If the cause's simple class name is UcpNotConnectedException, the
						// failure is logged at info level without a stack trace; every other
						// failure is logged as a warning with its stack trace.
						if (global::java.lang.Throwable.instancehelper_getCause(ex) != null && global::java.lang.String.instancehelper_equals("UcpNotConnectedException", (object)global::java.lang.Object.instancehelper_getClass((object)global::java.lang.Throwable.instancehelper_getCause(ex)).getSimpleName()))
						{
							if (log.isInfoEnabled())
							{
								log.info((object)(global::java.lang.Throwable.instancehelper_getMessage(ex) + ": " + global::java.lang.Throwable.instancehelper_getMessage(global::java.lang.Throwable.instancehelper_getCause(ex)) + " Request was " + createRequestInfo(requestSender)));
							}
						}
						else
						{
							log.warn((object)("The RPC procedure call " + createRequestInfo(requestSender) + " could not be completed."), ex);
						}
						// The fault's code and message come from the executor's conversion of the
						// caught exception.
						global::de.cyteren.com.rpc.RpcException ex2 = executor.convertExceptionToRpcException(ex);
						xmlRpcResponsePacket = XmlRpcResponsePacket.createOutgoingFaultResponse(ex2.getCode(), global::java.lang.Throwable.instancehelper_getMessage(ex2));
						xmlRpcResponsePacket.setPacketID(packet.getPacketID());
						xmlRpcResponsePacket.setFrom(text);
						xmlRpcResponsePacket.setTo(requestSender);
					}
					if (log.isTraceEnabled())
					{
						log.trace((object)("XmlRpcRequestHandler.run: Sending xml-rpc result: " + xmlRpcResponsePacket.toXML()));
					}
					// Both the success path and the fault path reach this point with a filled
					// packet.
					server._connection.sendPacket(xmlRpcResponsePacket);
				}
				else
				{
					log.warn((object)("XmlRpcRequestHandler.run: Dropping xml-rpc call for wrong XMPP user. Expected for: " + user + " Received for: " + text));
				}
			}
		}
	}
}
