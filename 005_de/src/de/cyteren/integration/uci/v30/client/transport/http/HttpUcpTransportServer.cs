using de.cyteren.com.rpc;
using de.cyteren.com.rpc.server;
using de.cyteren.com.rpc.xmlrpc;

namespace de.cyteren.integration.uci.v30.client.transport.http
{
	/// <summary>
	/// The HTTP server that receives the UCP server's event calls (XML-RPC) for the logins of this
	/// application: the events of a login arrive on the path /loginId/ and go to the listeners
	/// registered for that login.
	/// </summary>
	internal class HttpUcpTransportServer : global::java.lang.Object
	{
		private static global::org.apache.logging.log4j.Logger log = global::org.apache.logging.log4j.LogManager.getLogger(global::ikvm.@internal.ClassLiteral<HttpUcpTransportServer>.Value);

		private LoginUrlAuthTokenConverter authTokenConverter;

		private string prefix;

		private global::System.Net.HttpListener listener;

		private global::java.util.Map registries = new global::java.util.concurrent.ConcurrentHashMap();

		private global::java.util.Map tokens = new global::java.util.concurrent.ConcurrentHashMap();

		/// <summary>
		/// With SSL the listener needs the certificate bound to the port by the host; the key store
		/// of the Java runtime has no meaning here.
		/// </summary>
		internal HttpUcpTransportServer(LoginUrlAuthTokenConverter authTokenConverter, string applicationHost, int applicationPort, bool useSsl, string keyStorePath, string keyStorePassword)
		{
			org.apache.commons.lang3.Validate.notEmpty(applicationHost, "applicationHost=empty", new object[0]);
			this.authTokenConverter = authTokenConverter;
			this.prefix = (useSsl ? "https://" : "http://") + applicationHost + ":" + applicationPort + "/";
		}

		internal virtual void addCallbackUrl(LoginUrlAuthToken authToken)
		{
			// Entries are keyed by login id, so a second call for the same login replaces both its
			// token and its registry, dropping the listeners registered there.
			this.tokens.put(authToken.getLoginId(), authToken);
			this.registries.put(authToken.getLoginId(), new RpcObjectRegistry());
		}

		internal virtual void addEventsListener(LoginUrlAuthToken authToken, object listener, global::java.lang.Class eventsInterface)
		{
			((RpcObjectRegistry)this.registries.get(authToken.getLoginId())).registerRpcObject(listener, eventsInterface);
			// The HTTP listener starts only when the first events listener is registered; later
			// calls return at once.
			this.startListening();
		}

		internal virtual void removeEventsListener(LoginUrlAuthToken authToken, global::java.lang.Class eventsInterface)
		{
			RpcObjectRegistry registry = (RpcObjectRegistry)this.registries.get(authToken.getLoginId());
			if (registry != null)
			{
				registry.unregisterRpcObject(eventsInterface);
			}
		}

		internal virtual void removeEventsListeners(LoginUrlAuthToken authToken)
		{
			// After removal, calls on this login's path are answered with PROCEDURE_NOT_AVAILABLE;
			// the HTTP listener keeps running for the other logins.
			this.registries.remove(authToken.getLoginId());
			this.tokens.remove(authToken.getLoginId());
		}

		private void startListening()
		{
			lock (this)
			{
				if (this.listener != null)
				{
					return;
				}
				this.listener = new global::System.Net.HttpListener();
				this.listener.Prefixes.Add(this.prefix);
				this.listener.Start();
				this.listener.BeginGetContext(this.onRequest, null);
			}
		}

		private void onRequest(global::System.IAsyncResult result)
		{
			global::System.Net.HttpListenerContext context;
			try
			{
				// EndGetContext throws once the listener has stopped; returning without another
				// BeginGetContext ends the accept loop.
				context = this.listener.EndGetContext(result);
			}
			catch (global::System.Exception)
			{
				return;
			}
			// The next accept is posted before this request is handled, so one slow event call
			// does not hold up the others.
			this.listener.BeginGetContext(this.onRequest, null);
			string answer;
			try
			{
				answer = this.execute(context.Request);
			}
			catch (RpcException e)
			{
				log.warn("Event call failed.", e);
				// A failed call is still answered as XML-RPC, as a fault that carries faultCode
				// and faultString.
				answer = "<?xml version=\"1.0\"?><methodResponse><fault>" + XmlRpcObjectSerializer.serialize(faultOf(e)) + "</fault></methodResponse>";
			}
			byte[] body = global::System.Text.Encoding.UTF8.GetBytes(answer);
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.OutputStream.Write(body, 0, body.Length);
			context.Response.Close();
		}

		private string execute(global::System.Net.HttpListenerRequest request)
		{
			// The login id is the path without its slashes: "/abc/" gives "abc", while "/a/b/"
			// gives "a/b", which matches no registry.
			string loginId = request.Url.AbsolutePath.Trim('/');
			RpcObjectRegistry registry = (RpcObjectRegistry)this.registries.get(loginId);
			if (registry == null)
			{
				throw new RpcException(RpcException.Codes.Server.PROCEDURE_NOT_AVAILABLE, "No events are received for " + loginId);
			}
			CallBuilder call = new CallBuilder();
			using (global::System.IO.StreamReader reader = new global::System.IO.StreamReader(request.InputStream, global::System.Text.Encoding.UTF8))
			{
				org.xmlpull.v1.XmlPullParser parser = org.xmlpull.v1.XmlPullParserFactory.newInstance().newPullParser();
				parser.setInput(reader);
				// CallBuilder accepts only a method call; a response or fault in the body throws
				// IllegalArgumentException.
				new XmlRpcObjectParser(call, null).parse(parser);
			}
			XmlRpcRequestExecutor executor = new XmlRpcRequestExecutor();
			executor.setServerObjectRegistry(registry);
			executor.setAuthTokenConverter(this.authTokenConverter);
			object result;
			try
			{
				// The token's URL is what the executor receives as the auth token of the call.
				result = executor.execute(call.methodName, call.parameters, ((LoginUrlAuthToken)this.tokens.get(loginId)).getUrl());
			}
			catch (global::java.lang.Exception e)
			{
				// Any Java exception from the called listener becomes an RpcException, so
				// onRequest answers it with a fault.
				throw executor.convertExceptionToRpcException(e);
			}
			return "<?xml version=\"1.0\"?><methodResponse><params><param>" + XmlRpcObjectSerializer.serialize(result) + "</param></params></methodResponse>";
		}

		private static global::java.util.Map faultOf(RpcException e)
		{
			global::java.util.HashMap fault = new global::java.util.HashMap();
			fault.put("faultCode", global::java.lang.Integer.valueOf(e.getCode()));
			// A null message is sent as an empty string so that faultString always holds a string.
			fault.put("faultString", e.getMessage() ?? "");
			return fault;
		}

		private sealed class CallBuilder : global::java.lang.Object, XmlRpcObjectBuilder
		{
			internal string methodName;

			internal object[] parameters;

			public void createIncomingRequest(string methodName, object[] parameters)
			{
				this.methodName = methodName;
				this.parameters = parameters;
			}

			public void createIncomingResponse(object result)
			{
				throw new global::java.lang.IllegalArgumentException("An XML-RPC response came where a call was expected.");
			}

			public void createIncomingFaultResponse(int faultCode, string faultMessage)
			{
				throw new global::java.lang.IllegalArgumentException("An XML-RPC fault came where a call was expected.");
			}
		}
	}
}
