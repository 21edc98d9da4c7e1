using de.cyteren.com.rpc.common;
using de.cyteren.com.rpc.common.authentication;
using de.cyteren.com.rpc.xmlrpc.http;

namespace de.cyteren.integration.uci.v30.client.transport.http
{
	/// <summary>
	/// Turns a login into the URL its calls are sent to, and the URL of a call back into the login
	/// it was made for; the logins are remembered until they are cleared.
	/// </summary>
	[IKVM.Attributes.Implements(new string[] { "de.cyteren.com.rpc.common.authentication.RpcAuthTokenConverter" })]
	internal class LoginUrlAuthTokenConverter : global::java.lang.Object, RpcAuthTokenConverter
	{
		private global::java.util.Map tokensByUrl = new global::java.util.concurrent.ConcurrentHashMap();

		public virtual RpcTransportToken convert(RpcAuthToken authToken)
		{
			LoginUrlAuthToken token = (LoginUrlAuthToken)authToken;
			this.tokensByUrl.put(token.getUrl(), token);
			return token.getUrl();
		}

		public virtual RpcAuthToken convert(RpcTransportToken transportToken)
		{
			return (RpcAuthToken)this.tokensByUrl.get(transportToken);
		}

		public virtual global::java.lang.Class getTransportType()
		{
			return global::ikvm.@internal.ClassLiteral<URL>.Value;
		}

		public virtual global::java.lang.Class getAuthType()
		{
			return global::ikvm.@internal.ClassLiteral<LoginUrlAuthToken>.Value;
		}

		internal virtual void clearFromCache(LoginUrlAuthToken authToken)
		{
			this.tokensByUrl.remove(authToken.getUrl());
		}
	}
}
