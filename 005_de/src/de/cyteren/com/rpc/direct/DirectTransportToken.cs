/*
 * Identifies a target server by name, with an optional auth string, and is handled as a value
 * object. The public constructors reject null or empty values, equality and hashing cover both
 * fields, and both string forms show only the server name. The internal parameterless constructor
 * leaves both fields null and is used for the fallback callback token.
 */
namespace de.cyteren.com.rpc.direct
{
	public class DirectTransportToken : global::java.lang.Object, global::de.cyteren.com.rpc.common.RpcTransportToken
	{
		
		private string serverName;
		
		private string auth;
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 177, 105, 127, 16, 103 })]
		public DirectTransportToken(string serverName, string auth) : 
				this(serverName)
		{
			// The name has already been validated by the chained constructor. Auth then gets the
			// same check: null throws NullPointerException and empty throws
			// IllegalArgumentException.
			global::org.apache.commons.lang3.Validate.notEmpty((global::java.lang.CharSequence) auth, "auth=empty", new object[0]);
			this.auth = auth;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 171, 104, 127, 16, 103 })]
		public DirectTransportToken(string serverName)
		{
			// Validation runs before the field is set, so a rejected name never produces a token.
			global::org.apache.commons.lang3.Validate.notEmpty((global::java.lang.CharSequence) serverName, "serverName=empty", new object[0]);
			this.serverName = serverName;
		}
		
		/// <summary>
		/// Leaves serverName and auth null; it is reachable only inside this assembly and skips the
		/// public constructors' validation.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 167, 136 })]
		internal DirectTransportToken()
		{
		}
		
		public virtual string getServerName()
		{
			return this.serverName;
		}
		
		public virtual string getAuth()
		{
			return this.auth;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 5, 99, 98, 124, 124 })]
		public override int hashCode()
		{
			// Combines the fields with the multiplier 31, counting a null field as 0. With both
			// fields null the result is 31 * (31 * 1 + 0) + 0 = 961. It covers the same fields
			// that equals compares, so equal tokens always hash alike.
			const int prime = 31;
			int result = 1;
			result = prime * result + ((this.auth == null) ? 0 : global::java.lang.String.instancehelper_hashCode(this.auth));
			result = prime * result + ((this.serverName == null) ? 0 : global::java.lang.String.instancehelper_hashCode(this.serverName));
			return result;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 19, 100, 130, 99, 130, 110, 130, 103, 104, 104, 130, 115, 130, 104, 104, 130, 115, 130 })]
		public override bool equals(object obj)
		{
			if ((object) this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// Requires an exact runtime type match, so a subclass instance is never equal to a
			// DirectTransportToken even with the same fields.
			if (this.GetType() != obj.GetType())
			{
				return false;
			}
			global::de.cyteren.com.rpc.direct.DirectTransportToken other = (global::de.cyteren.com.rpc.direct.DirectTransportToken) obj;
			// Two null auth values match; a null on only one side does not.
			if (this.auth == null)
			{
				if (other.auth != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(this.auth, other.auth))
			{
				return false;
			}
			if (this.serverName == null)
			{
				if (other.serverName != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(this.serverName, other.serverName))
			{
				return false;
			}
			return true;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(103)]
		public override string toString()
		{
			return new global::java.lang.StringBuilder().append("direct://").append(this.serverName).toString();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(108)]
		public virtual string getIdentifierString()
		{
			// Produces the same text as toString.
			return new global::java.lang.StringBuilder().append("direct://").append(this.serverName).toString();
		}
	}
}
