using de.cyteren.com.rpc.common;

namespace de.cyteren.com.rpc.xmlrpc.http
{
	/// <summary>
	/// Address of an XML-RPC server over HTTP, with the user and the auth hash a call carries.
	/// </summary>
	[IKVM.Attributes.Implements(new string[] { "de.cyteren.com.rpc.common.RpcTransportToken" })]
	public class URL : global::java.lang.Object, RpcTransportToken
	{
		private Protocol protocol;

		private string host;

		// Boxed so that null can stand for no explicit port; in that case no port appears in the
		// address.
		private global::java.lang.Integer port;

		// Never null. It is appended directly after host and port without any separator being
		// added.
		private string path;

		private string user;

		private string auth;

		/// <summary>
		/// A null port means the protocol's default port.
		/// </summary>
		public URL(Protocol protocol, string host, global::java.lang.Integer port, string path)
		{
			// Validate throws for a null protocol and for a null or empty host, so both fields are
			// always set.
			org.apache.commons.lang3.Validate.notNull(protocol, "protocol=null", new object[0]);
			org.apache.commons.lang3.Validate.notEmpty(host, "host=empty", new object[0]);
			this.protocol = protocol;
			this.host = host;
			this.port = port;
			this.path = path ?? "";
		}

		public virtual void setUser(string user)
		{
			this.user = user;
		}

		public virtual string getUser()
		{
			return this.user;
		}

		public virtual void setAuth(string auth)
		{
			this.auth = auth;
		}

		public virtual string getAuth()
		{
			return this.auth;
		}

		/// <summary>
		/// The address without the credentials.
		/// </summary>
		public virtual string getIdentifierString()
		{
			return this.protocol.name().ToLowerInvariant() + "://" + this.host + (this.port == null ? "" : ":" + this.port.intValue()) + this.path;
		}

		/// <summary>
		/// The address a request is posted to; user and auth hash travel as query parameters.
		/// </summary>
		public virtual string toRequestString()
		{
			string query = "";
			if (this.user != null)
			{
				// Uri.EscapeDataString percent-encodes reserved characters, so a value containing
				// & or = cannot split the query.
				query += "user=" + global::System.Uri.EscapeDataString(this.user);
			}
			if (this.auth != null)
			{
				// The & separator is added only when user was written first; with auth alone the
				// query is just auth=....
				query += (query.Length == 0 ? "" : "&") + "auth=" + global::System.Uri.EscapeDataString(this.auth);
			}
			// With neither user nor auth set, the result equals the identifier and has no question
			// mark.
			return this.getIdentifierString() + (query.Length == 0 ? "" : "?" + query);
		}

		public override int hashCode()
		{
			// Uses the identifier only; URLs that are equal always share the identifier, so the
			// hash agrees with equals.
			return global::java.lang.String.instancehelper_hashCode(this.getIdentifierString());
		}

		public override bool equals(object obj)
		{
			// Object.Equals makes two null users match.
			return obj is URL other && this.getIdentifierString().Equals(other.getIdentifierString()) && global::System.Object.Equals(this.user, other.user);
		}

		public override string toString()
		{
			return this.getIdentifierString();
		}

		[global::System.Serializable]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
		public sealed class Protocol : global::java.lang.Enum
		{
			/// <summary>
			/// The lowercased enum name becomes the URL scheme, for example http.
			/// </summary>
			public static readonly Protocol HTTP = new Protocol("HTTP", 0);

			public static readonly Protocol HTTPS = new Protocol("HTTPS", 1);

			private Protocol(string name, int ordinal) : base(name, ordinal)
			{
			}

			/// <summary>
			/// Returns a new array on each call, in ordinal order.
			/// </summary>
			public static Protocol[] values()
			{
				return new Protocol[] { HTTP, HTTPS };
			}
		}
	}
}
