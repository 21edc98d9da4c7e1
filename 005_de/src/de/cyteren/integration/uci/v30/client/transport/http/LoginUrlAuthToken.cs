/*
 * Builds the login identity and endpoint that the XML-RPC client uses for one account on one
 * server. The constructor first checks its arguments. It then sends a single GET to the server
 * information page and reads the JSON flag activeDirectory from the reply, which decides how login
 * and password become authHash. Last, it creates the endpoint URL on the /xml-rpc path and stores
 * the hash and login on it; getUrl and getLoginId expose the result. Equality and hashing depend
 * on the login ID alone.
 */
using System.Runtime.CompilerServices;
using de.cyteren.com.rpc.xmlrpc.http;
using de.cyteren.integration.uci.v30.client.utils;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.security;
using java.util;
using javax.net.ssl;
using net.sf.json;
using org.apache.http;
using org.apache.http.client.config;
using org.apache.http.client.methods;
using org.apache.http.conn;
using org.apache.http.conn.ssl;
using org.apache.http.impl.client;
using org.apache.http.util;
using org.apache.http.protocol;
using org.apache.commons.lang3;

namespace de.cyteren.integration.uci.v30.client.transport.http
{
	internal class LoginUrlAuthToken : Object, de.cyteren.com.rpc.common.authentication.RpcAuthToken
	{
		/// <summary>
		/// Path appended to host and port by createServerUrl for the RPC endpoint.
		/// </summary>
		private const string ENDPOINT = "/xml-rpc";

		private string loginId;

		private string authHash;

		private URL url;

		[LineNumberTable(new byte[] { 159, 124, 66, 104, 127, 19, 115, 127, 18, 100, 176, 131, 127, 23, 99, 159, 23, 103, 131, 191, 39, 2, 98, 135, 103, 115, 108, 106, 106, 106, 101, 135, 103, 103, 103, 103, 101, 103, 137, 107, 105, 106, 119, 255, 40, 60, 255, 160, 94, 69, 255, 15, 51, 255, 94, 79, 2, 98, 167, 136, 100, 127, 5, 119, 98, 105, 127, 26, 223, 23, 2, 98, 135, 111, 113, 109 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal LoginUrlAuthToken(string serverHost, int serverPort, bool useHttps, string loginId, string loginPassword)
		{
			// Validate.notEmpty throws NullPointerException for null and IllegalArgumentException
			// for an empty string; the password may be empty but not null. All checks run before
			// any network access.
			Validate.notEmpty(CharSequence.Cast(loginId), "loginId=empty", new object[0]);
			Validate.notNull(loginPassword, "password=null", new object[0]);
			Validate.notEmpty(CharSequence.Cast(serverHost), "serverHost=empty", new object[0]);
			if (serverPort <= 0)
			{
				string message = "serverPort must not be less or equal to zero";
				throw new IllegalArgumentException(message);
			}
			// Stays false unless the probe below succeeds and reports true, so any failure there
			// falls back to the non Active Directory hashing.
			bool activeDirectory = false;
			// The probe address defaults to https and is rebuilt with http when useHttps is false;
			// both forms are scheme, host, colon, port and the same server information path.
			string startUrl = new StringBuilder().append("https://").append(serverHost).append(":")
				.append(serverPort)
				.append("/ucp-free/info/serverinformations/")
				.toString();
			if (!useHttps)
			{
				startUrl = new StringBuilder().append("http://").append(serverHost).append(":")
					.append(serverPort)
					.append("/ucp-free/info/serverinformations/")
					.toString();
			}
			HostnameVerifier hostnameVerifier = SSLConnectionSocketFactory.getDefaultHostnameVerifier();
			SSLContext sslContext = null;
			try
			{
				sslContext = org.apache.http.ssl.SSLContexts.custom().build();
			}
			catch (NoSuchAlgorithmException exception)
			{
				exception.printStackTrace();
			}
			catch (KeyManagementException exception2)
			{
				exception2.printStackTrace();
			}
			SSLConnectionSocketFactory sslConnectionSocketFactory = new SSLConnectionSocketFactory((SSLContext)Objects.requireNonNull(sslContext), hostnameVerifier);
			ConnectionKeepAliveStrategy keepAliveStrategy = new KeepAliveStrategy();
			// Up to 10 retries on I/O failure, none once a request has been fully sent; the 2000
			// ms connect timeout and 1000 ms socket timeout bound each try.
			DefaultHttpRequestRetryHandler retryHandler = new DefaultHttpRequestRetryHandler(10, false);
			RequestConfig defaultRequestConfig = RequestConfig.custom().setConnectTimeout(2000).setSocketTimeout(1000)
				.build();
			try
			{
				// This client serves only the one probe; the finally blocks close the response and
				// then the client, whether the request succeeds or fails.
				CloseableHttpClient closeableHttpClient = HttpClients.custom().setSSLSocketFactory(sslConnectionSocketFactory).setKeepAliveStrategy(keepAliveStrategy)
					.setRetryHandler(retryHandler)
					.setDefaultRequestConfig(defaultRequestConfig)
					.build();
				try
				{
					HttpGet httpGet = new HttpGet(startUrl);
					CloseableHttpResponse response = closeableHttpClient.execute(httpGet);
					try
					{
						HttpEntity entity = ((HttpResponse)response).getEntity();
						activeDirectory = isActiveDirectoryActivated(entity);
						// Consuming the entity after parsing lets the connection be released
						// before the client is closed.
						EntityUtils.consume(entity);
					}
					finally
					{
						if (response != null)
						{
							((Closeable)response).close();
						}
					}
				}
				finally
				{
					if (closeableHttpClient != null)
					{
						closeableHttpClient.close();
					}
				}
			}
			catch (System.Exception ex)
			{
				// Exceptions that map to a Java Exception are printed and swallowed, leaving
				// activeDirectory false; anything that does not map is rethrown.
				Exception exception3 = ByteCodeHelper.MapException<Exception>(ex, ByteCodeHelper.MapFlags.None);
				if (exception3 == null)
				{
					throw;
				}
				exception3.printStackTrace();
			}
			this.loginId = loginId;
			try
			{
				string credentials;
				// With Active Directory, authHash is the Base64 text of the bytes of loginId, an
				// asterisk and the password joined together.
				if (activeDirectory)
				{
					credentials = new StringBuilder().append(loginId).append("*").append(loginPassword).toString();
					this.authHash = Base64.getEncoder().encodeToString(String.instancehelper_getBytes(credentials));
				}
				else
				{
					// Otherwise the password is encrypted first, and authHash becomes loginId, a
					// colon, and the encryption of loginId, an asterisk and that encrypted
					// password.
					credentials = EncryptionUtils.encryptFromString(loginPassword);
					this.authHash = new StringBuilder().append(loginId).append(":").append(EncryptionUtils.encryptFromString(new StringBuilder().append(loginId).append("*").append(credentials)
						.toString()))
						.toString();
				}
			}
			catch (NoSuchAlgorithmException value2)
			{
				value2.printStackTrace();
			}
			catch (UnsupportedEncodingException value3)
			{
				value3.printStackTrace();
			}
			// The endpoint uses the same scheme choice as the probe but the /xml-rpc path, and
			// carries both the hash and the login ID.
			url = createServerUrl(serverHost, serverPort, useHttps);
			url.setAuth(authHash);
			url.setUser(loginId);
		}

		[Throws(new string[] { "java.io.IOException" })]
		[LineNumberTable(new byte[] { 88, 102, 108, 140, 106, 153, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isActiveDirectoryActivated(HttpEntity entity)
		{
			// JSON needs no line breaks between tokens, so joining the lines without separators
			// keeps the text parseable.
			string result = "";
			DataInputStream stream = new DataInputStream(entity.getContent());
			BufferedReader bufferedReader = new BufferedReader(new InputStreamReader(stream));
			while (true)
			{
				if (bufferedReader.readLine() is string text)
				{
					result = new StringBuilder().append(result).append(text).toString();
					continue;
				}
				break;
			}
			JSONObject jSONObject = JSONObject.fromObject(result);
			// The reply must be a JSON object with an activeDirectory member; errors here reach
			// the constructor's catch, which treats them as false.
			return jSONObject.getBoolean("activeDirectory");
		}

		[LineNumberTable(new byte[] { 159, 95, 162, 99, 153 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private URL createServerUrl(string serverHost, int serverPort, bool useHttps)
		{
			if (useHttps)
			{
				return new URL(URL.Protocol.HTTPS, serverHost, Integer.valueOf(serverPort), ENDPOINT);
			}
			return new URL(URL.Protocol.HTTP, serverHost, Integer.valueOf(serverPort), ENDPOINT);
		}

		/// <summary>
		/// Every connection is kept alive for 1000 ms, whatever keep-alive header the response
		/// carries.
		/// </summary>
		private static long getDefaultKeepAliveDuration(HttpResponse response, HttpContext context)
		{
			return 1000L;
		}

		internal virtual string getLoginId()
		{
			return loginId;
		}

		internal virtual URL getUrl()
		{
			return url;
		}

		[LineNumberTable(new byte[] { 110, 99, 98, 124 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Standard 31-based hash over loginId alone: a null loginId gives 31, and loginId "a"
			// gives 31 + 97 = 128.
			int num = 1;
			num = 31 * num + ((loginId != null) ? String.instancehelper_hashCode(loginId) : 0);
			return num;
		}

		[LineNumberTable(new byte[] { 123, 100, 130, 99, 130, 110, 130, 103, 104, 141 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object @object)
		{
			if ((object)this == @object)
			{
				return true;
			}
			if (@object == null)
			{
				return false;
			}
			// Requires the exact same runtime type, so an instance of a subclass never equals an
			// instance of this class.
			if (GetType() != @object.GetType())
			{
				return false;
			}
			LoginUrlAuthToken loginUrlAuthToken2 = (LoginUrlAuthToken)@object;
			// Tokens are equal when their login IDs match, whatever host, port or hash they carry;
			// two null IDs also count as equal.
			if (loginId == null)
			{
				return (loginUrlAuthToken2.loginId != null) ? false : true;
			}
			return String.instancehelper_equals(loginId, loginUrlAuthToken2.loginId);
		}

		/// <summary>
		/// Answers HttpClient's keep-alive queries by forwarding each one to
		/// getDefaultKeepAliveDuration.
		/// </summary>
		private sealed class KeepAliveStrategy : ConnectionKeepAliveStrategy
		{
			internal KeepAliveStrategy()
			{
			}

			public long getKeepAliveDuration(HttpResponse response, HttpContext context)
			{
				return LoginUrlAuthToken.getDefaultKeepAliveDuration(response, context);
			}
		}
	}
}
