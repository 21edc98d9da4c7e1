/*
 * Sends one XML-RPC call over HTTP. processRequest builds the methodCall text from the request's
 * method name and serialized parameters, then posts it as UTF-8 to the URL of the request's target
 * token. It reads the whole answer into a string and parses it with XmlRpcObjectParser into a
 * ResponseBuilder. throwExceptionOnXmlRpcFault then checks that builder; otherwise the parsed
 * value becomes the request's return value. Transport errors and unparsable answers become
 * RpcException, each with its own client code.
 */
using de.cyteren.com.rpc.common;

namespace de.cyteren.com.rpc.xmlrpc.http
{
	/// <summary>
	/// Posts an XML-RPC methodCall to the request's URL and reads the methodResponse. With a
	/// callback server URL, the server is told where to send its calls back to.
	/// </summary>
	public class HttpXmlRpcOutgoingRequestProcessor : XmlRpcOutgoingRequestProcessor
	{
		/// <summary>
		/// When not null, it is sent in the X-Callback-Url header of every call.
		/// </summary>
		private URL callbackServerUrl;

		public HttpXmlRpcOutgoingRequestProcessor(URL callbackServerUrl)
		{
			this.callbackServerUrl = callbackServerUrl;
		}

		protected internal override void processRequest()
		{
			// Here the target token has to be a URL; any other token type makes this cast throw.
			URL url = (URL)this.request.getTargetTransportToken();
			global::java.lang.StringBuilder call = new global::java.lang.StringBuilder("<?xml version=\"1.0\"?><methodCall><methodName>");
			// Only the method name is XML-escaped here; the parameter values are written by
			// XmlRpcObjectSerializer.
			call.append(org.apache.commons.text.StringEscapeUtils.escapeXml10(this.request.getRpcMethodName())).append("</methodName><params>");
			// Null parameters produce an empty params element.
			foreach (object parameter in this.request.getParameters() ?? new object[0])
			{
				call.append("<param>").append(XmlRpcObjectSerializer.serialize(parameter)).append("</param>");
			}
			call.append("</params></methodCall>");
			string answer;
			try
			{
				global::System.Net.HttpWebRequest post = (global::System.Net.HttpWebRequest)global::System.Net.WebRequest.Create(url.toRequestString());
				post.Method = "POST";
				post.ContentType = "text/xml; charset=utf-8";
				// HttpWebRequest.Timeout is an int of milliseconds while the call timeout is a
				// long, so the value is capped at int.MaxValue before the cast.
				post.Timeout = (int)global::System.Math.Min(int.MaxValue, this.getTimeoutForCall());
				if (this.callbackServerUrl != null)
				{
					// Only the address without user and auth goes into the header.
					post.Headers["X-Callback-Url"] = this.callbackServerUrl.getIdentifierString();
				}
				byte[] body = global::System.Text.Encoding.UTF8.GetBytes(call.toString());
				// The body is written and its stream closed before GetResponse asks for the
				// answer.
				using (global::System.IO.Stream stream = post.GetRequestStream())
				{
					stream.Write(body, 0, body.Length);
				}
				using (global::System.Net.WebResponse response = post.GetResponse())
				using (global::System.IO.StreamReader reader = new global::System.IO.StreamReader(response.GetResponseStream(), global::System.Text.Encoding.UTF8))
				{
					answer = reader.ReadToEnd();
				}
			}
			catch (global::System.Net.WebException e)
			{
				// Only WebException is mapped to TRANSPORT_FAILURE; it covers connection failures,
				// timeouts and HTTP error statuses.
				throw new RpcException(RpcException.Codes.Client.TRANSPORT_FAILURE, "The XML-RPC call to " + url + " failed: " + e.Message, e);
			}
			ResponseBuilder builder = new ResponseBuilder();
			try
			{
				org.xmlpull.v1.XmlPullParser parser = org.xmlpull.v1.XmlPullParserFactory.newInstance().newPullParser();
				parser.setInput(new global::System.IO.StringReader(answer));
				// No wrapping element name is given, because the HTTP answer is a bare
				// methodResponse; the XMPP provider passes query at this point instead.
				new XmlRpcObjectParser(builder, null).parse(parser);
			}
			catch (global::System.Exception e) when (!(e is RpcException))
			{
				// Any other exception becomes XML_PARSE_ERROR, including ResponseBuilder's
				// exception for an answer that is a methodCall. An RpcException passes through
				// unchanged.
				throw new RpcException(RpcException.Codes.Client.XML_PARSE_ERROR, "The answer of " + url + " is no XML-RPC response.", e);
			}
			throwExceptionOnXmlRpcFault(builder);
			this.request.setReturnValue(builder.getResult());
		}

		/// <summary>
		/// Collects the parser's callbacks and then serves as the XmlRpcResponse for the fault
		/// check. An answer with neither a value nor a fault leaves the result null and fault
		/// false.
		/// </summary>
		private sealed class ResponseBuilder : global::java.lang.Object, XmlRpcObjectBuilder, XmlRpcResponse
		{
			private object result;

			private bool fault;

			private int faultCode;

			private string faultMessage;

			public void createIncomingRequest(string methodName, object[] parameters)
			{
				// A server has to answer with a methodResponse; processRequest reports this
				// rejection as XML_PARSE_ERROR.
				throw new global::java.lang.IllegalArgumentException("An XML-RPC server answered with a call.");
			}

			public void createIncomingResponse(object result)
			{
				this.result = result;
			}

			public void createIncomingFaultResponse(int faultCode, string faultMessage)
			{
				this.fault = true;
				this.faultCode = faultCode;
				this.faultMessage = faultMessage;
			}

			public bool isFault()
			{
				return this.fault;
			}

			public int getFaultCode()
			{
				return this.faultCode;
			}

			public string getFaultMessage()
			{
				return this.faultMessage;
			}

			public object getResult()
			{
				return this.result;
			}
		}
	}
}
