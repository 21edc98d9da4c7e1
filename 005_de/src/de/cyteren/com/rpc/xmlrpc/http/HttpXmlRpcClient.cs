/*
 * HTTP XML-RPC client whose static factories set a default server, a callback server, or both. The
 * callback URL is read each time createOutgoingRequestProcessor runs.
 */
namespace de.cyteren.com.rpc.xmlrpc.http;

public class HttpXmlRpcClient : de.cyteren.com.rpc.client.RpcClientBase {
	/// <summary>
	/// Null means no callback server was configured; it is passed to the processor as is.
	/// </summary>
	internal URL callbackServerUrl;
	public HttpXmlRpcClient() {
		callbackServerUrl = null;
	}
	/// <summary>
	/// Private, so the callback URL can only be set by the static factories.
	/// </summary>
	private void setCallbackServerUrl(URL url) {
		callbackServerUrl = url;
	}
	public static de.cyteren.com.rpc.client.RpcClient createWithDefaultServer(URL defaultServerUrl) {
		HttpXmlRpcClient client = new HttpXmlRpcClient();
		client.setDefaultServerTransportToken(defaultServerUrl);
		return client;
	}
	/// <summary>
	/// No default server token is set here, so the caller presumably names the server per request.
	/// </summary>
	public static de.cyteren.com.rpc.client.RpcClient createWithCallbackServer(URL callbackServerUrl) {
		HttpXmlRpcClient client = new HttpXmlRpcClient();
		client.setCallbackServerUrl(callbackServerUrl);
		return client;
	}
	public static de.cyteren.com.rpc.client.RpcClient createWithDefaultAndCallbackServer(URL defaultServerUrl, URL callbackServerUrl) {
		HttpXmlRpcClient client = new HttpXmlRpcClient();
		client.setDefaultServerTransportToken(defaultServerUrl);
		client.setCallbackServerUrl(callbackServerUrl);
		return client;
	}
	protected internal override de.cyteren.com.rpc.client.OutgoingRequestProcessor createOutgoingRequestProcessor() {
		// Each call builds a new processor bound to the callback URL held at that moment, which
		// may be null.
		return new HttpXmlRpcOutgoingRequestProcessor(callbackServerUrl);
	}
}
