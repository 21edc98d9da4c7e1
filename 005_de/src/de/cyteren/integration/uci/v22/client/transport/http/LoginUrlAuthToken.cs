/*
 * Builds an authentication token that holds a login ID, a digest of login and password, and a
 * server URL at a fixed endpoint carrying both as user and auth. The constructor validates its
 * inputs, then derives the digest and the URL. Equality and hash code use only the login ID, so
 * tokens for the same login with different passwords or hosts compare equal.
 */
using System;

namespace de.cyteren.integration.uci.v22.client.transport.http
{

	using RpcAuthToken = de.cyteren.com.rpc.common.authentication.RpcAuthToken;
	using URL = de.cyteren.com.rpc.xmlrpc.http.URL;
	using StringUtils = org.apache.commons.lang3.StringUtils;
	using Validate = org.apache.commons.lang3.Validate;

	using MD5 = de.cyteren.integration.uci.v22.client.utils.MD5;

	/// <summary>
	/// Authentication token which uses the login URL scheme for authentication (HTTP HEADER AUTHENTICATION).
	/// </summary>
	internal class LoginUrlAuthToken : global::java.lang.Object, RpcAuthToken
	{

		private const string ENDPOINT = "/xml-rpc";

		private readonly string loginId;

		private readonly string authHash;

		private readonly de.cyteren.com.rpc.xmlrpc.http.URL url;

		internal LoginUrlAuthToken(string serverHost, int serverPort, bool useSsl, string loginId, string password)
		{
			Validate.notEmpty(loginId, "loginId=empty");
			Validate.notNull(password, "password=null");
			Validate.notEmpty(serverHost, "serverHost=empty");
			// Only zero and negative ports are rejected; no upper bound is checked here.
			if (serverPort <= 0)
			{
				throw new global::java.lang.IllegalArgumentException("serverPort must not be less or equal to zero");
			}
			this.loginId = loginId;
			// The digest input joins login and password with "*", so login "user" with password
			// "pw" digests "user*pw".
			this.authHash = MD5.toMd5Digest(loginId + "*" + password);
			this.url = createServerUrl(serverHost, serverPort, useSsl);
			// getUrl hands out this same instance with auth and user already set.
			this.url.setAuth(this.authHash);
			this.url.setUser(loginId);
		}

		private de.cyteren.com.rpc.xmlrpc.http.URL createServerUrl(string serverHost, int serverPort, bool useSsl)
		{
			// Only the protocol differs between branches; host, port and endpoint are identical.
			if (useSsl)
			{
				return new de.cyteren.com.rpc.xmlrpc.http.URL(de.cyteren.com.rpc.xmlrpc.http.URL.Protocol.HTTPS, serverHost, global::java.lang.Integer.valueOf(serverPort), ENDPOINT);
			}
			else
			{
				return new de.cyteren.com.rpc.xmlrpc.http.URL(de.cyteren.com.rpc.xmlrpc.http.URL.Protocol.HTTP, serverHost, global::java.lang.Integer.valueOf(serverPort), ENDPOINT);
			}

		}

		internal virtual string getLoginId()
		{
			return this.loginId;
		}

		internal virtual de.cyteren.com.rpc.xmlrpc.http.URL getUrl()
		{
			return this.url;
		}

		public override int hashCode()
		{
			int prime = 31;
			int result = 1;
			// With prime 31 and seed 1 the result is 31 plus the login ID's hash, or 31 when it is
			// null.
			result = prime * result + ((this.loginId == null) ? 0 : global::java.lang.String.instancehelper_hashCode(this.loginId));
			return result;
		}

		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// Exact runtime type comparison, so a subclass instance never equals a base instance.
			if (GetType() != obj.GetType())
			{
				return false;
			}
			LoginUrlAuthToken other = (LoginUrlAuthToken)obj;
			if (loginId == null)
			{
				if (other.loginId != null)
				{
					return false;
				}
			}
			else if (!loginId.Equals(other.loginId))
			{
				return false;
			}
			return true;
		}
	}

}
