/*
 * Builds the outgoing IQ for an XML-RPC call and also carries a parsed incoming call. The
 * constructor stores the name and parameters and marks the IQ as type set. getChildElementXML
 * writes the query element containing the methodCall.
 */
using org.jivesoftware.smack.packet;

namespace de.cyteren.com.rpc.xmlrpc.smack
{
	/// <summary>
	/// An XML-RPC call in an IQ set stanza (XEP-0009): &lt;query xmlns='jabber:iq:rpc'&gt; with a methodCall.
	/// </summary>
	public class XmlRpcRequestPacket : IQ
	{
		private string methodName;

		private object[] parameters;

		public XmlRpcRequestPacket(string methodName, object[] parameters)
		{
			this.methodName = methodName;
			// Null parameters become an empty array, so neither getParameters nor the loop in
			// getChildElementXML ever sees null.
			this.parameters = parameters ?? new object[0];
			this.setType(IQ.Type.SET);
		}

		public virtual string getMethodName()
		{
			return this.methodName;
		}

		public virtual object[] getParameters()
		{
			return this.parameters;
		}

		public override string getChildElementXML()
		{
			global::java.lang.StringBuilder xml = new global::java.lang.StringBuilder();
			xml.append("<query xmlns=\"jabber:iq:rpc\"><methodCall><methodName>").append(org.apache.commons.text.StringEscapeUtils.escapeXml10(this.methodName)).append("</methodName><params>");
			foreach (object parameter in this.parameters)
			{
				xml.append("<param>").append(XmlRpcObjectSerializer.serialize(parameter)).append("</param>");
			}
			return xml.append("</params></methodCall></query>").toString();
		}
	}
}
