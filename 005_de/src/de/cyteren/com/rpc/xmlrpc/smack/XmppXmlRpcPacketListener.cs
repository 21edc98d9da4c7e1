/*
 * Receives packets from the XMPP connection and hands each XML-RPC request to the server's thread
 * pool as a new XmlRpcRequestHandler, so the connection's listener thread does no RPC work itself.
 * Packets of other types are ignored.
 */
using System;

namespace de.cyteren.com.rpc.xmlrpc.smack
{
	public partial class XmppXmlRpcServer
	{
		private sealed class XmppXmlRpcPacketListener : global::java.lang.Object, global::org.jivesoftware.smack.PacketListener
		{
			private readonly XmppXmlRpcServer server;

			internal XmppXmlRpcPacketListener(XmppXmlRpcServer server)
			{
				this.server = server;
			}

			public void processPacket(global::org.jivesoftware.smack.packet.Packet packet)
			{
				if (packet is XmlRpcRequestPacket)
				{
					if (log.isTraceEnabled())
					{
						log.trace((object)("XmppXmlRpcPacketListener.processPacket: Recieved xml-rpc call: " + packet.toXML()));
					}
					try
					{
						// ThreadPoolExecutor throws RejectedExecutionException once all threads
						// are busy and the bounded queue is full; the request is then dropped
						// without any reply.
						server._executor.execute(new XmlRpcRequestHandler(server, (XmlRpcRequestPacket)packet));
					}
					catch (global::java.util.concurrent.RejectedExecutionException e)
					{
						log.error((object)"XmppXmlRpcPacketListener.processPacket: XmlRpcRequestHandler rejected.", e);
						// A thread dump is logged at most once per hour per server, using volatile
						// reads and writes of lastTimeStackTrace. For example, a rejection 30
						// minutes after the last dump logs only the error.
						if (global::java.lang.System.currentTimeMillis() - global::System.Threading.Volatile.Read(ref server.lastTimeStackTrace) > global::java.util.concurrent.TimeUnit.HOURS.toMillis(1L))
						{
							global::System.Threading.Volatile.Write(ref server.lastTimeStackTrace, global::java.lang.System.currentTimeMillis());
							object threadDump = (object)server.rpcThreadFactory.printStackTracesOfLiveThreads();
							log.error((object)"===============Thread dump==================");
							log.error(threadDump);
							log.error((object)"=============Thread dump end================");
						}
					}
				}
			}
		}
	}
}
