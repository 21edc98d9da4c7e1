/*
 * Carries the answer to an XML-RPC IQ call; it is created for sending or by XmlRpcPacketProvider
 * when an answer is parsed. Because it also implements XmlRpcResponse, the client reads the result
 * or fault straight from the received packet. A fault makes the IQ type error and is written as a
 * struct with faultCode and faultString. Otherwise the IQ type is result and a single param holds
 * the value.
 */
using org.jivesoftware.smack.packet;

namespace de.cyteren.com.rpc.xmlrpc.smack
{
	/// <summary>
	/// The answer to an XmlRpcRequestPacket: an IQ result carrying a methodResponse with the return
	/// value, or an IQ error carrying the fault.
	/// </summary>
	public class XmlRpcResponsePacket : IQ, XmlRpcResponse
	{
		private object result;

		private bool fault;

		private int faultCode;

		private string faultMessage;

		/// <summary>
		/// Private, so a packet is created only through the two factory methods, either as a plain
		/// result or as a fault.
		/// </summary>
		private XmlRpcResponsePacket(object result, bool fault, int faultCode, string faultMessage)
		{
			this.result = result;
			this.fault = fault;
			this.faultCode = faultCode;
			this.faultMessage = faultMessage;
			this.setType(fault ? IQ.Type.ERROR : IQ.Type.RESULT);
		}

		public static XmlRpcResponsePacket createOutgoingResponse(object result)
		{
			return new XmlRpcResponsePacket(result, false, 0, null);
		}

		public static XmlRpcResponsePacket createOutgoingFaultResponse(int faultCode, string faultMessage)
		{
			return new XmlRpcResponsePacket(null, true, faultCode, faultMessage);
		}

		public virtual bool isFault()
		{
			return this.fault;
		}

		public virtual int getFaultCode()
		{
			return this.faultCode;
		}

		public virtual string getFaultMessage()
		{
			return this.faultMessage;
		}

		public virtual object getResult()
		{
			return this.result;
		}

		public override string getChildElementXML()
		{
			global::java.lang.StringBuilder xml = new global::java.lang.StringBuilder("<query xmlns=\"jabber:iq:rpc\"><methodResponse>");
			if (this.fault)
			{
				global::java.util.HashMap faultStruct = new global::java.util.HashMap();
				faultStruct.put("faultCode", global::java.lang.Integer.valueOf(this.faultCode));
				// faultString always appears in the struct, as an empty string when no message was
				// given.
				faultStruct.put("faultString", this.faultMessage ?? "");
				xml.append("<fault>").append(XmlRpcObjectSerializer.serialize(faultStruct)).append("</fault>");
			}
			else
			{
				xml.append("<params><param>").append(XmlRpcObjectSerializer.serialize(this.result)).append("</param></params>");
			}
			return xml.append("</methodResponse></query>").toString();
		}
	}
}
