/*
 * Holds an HTTP port, an HTTPS port and three switches for HTTP, HTTPS, and redirecting HTTP to
 * HTTPS. The no-argument constructor starts from port 80 with HTTP on, port 443 with HTTPS off,
 * and the redirect off. The setters then change single values with no cross-checks between them,
 * so any combination of ports and switches can be stored. equals and hashCode cover all five
 * fields, and the runtime Serialization helper carries the state for .NET serialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;
using global::ikvm.@internal;
using de.cyteren.com.rpc.annotation;

namespace de.cyteren.integration.uci.java.v30.types
{
	[Implements(new string[] { "java.io.Serializable" })]
	[RpcValueObject(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValueObject;" })]
	[Serializable]
	public class WebServerConfiguration : global::java.lang.Object, global::java.io.Serializable.__Interface, ISerializable
	{
		private const long serialVersionUID = 1L;

		// Unlike the soft phone and push types, these RpcValue annotations carry no minVersion
		// argument.
		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private int httpPort;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private int httpsPort;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private bool httpActive;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private bool httpsActive;

		[RpcValue(new object[] { (byte)64, "Lde/cyteren/com/rpc/annotation/RpcValue;" })]
		private bool redirectHttpToHttpsActive;

		[HideFromJava]
		protected WebServerConfiguration(SerializationInfo info, StreamingContext context)
		{
			// An instance rebuilt here takes all five values from the SerializationInfo and skips
			// the defaults that the public constructor sets.
			Serialization.readObject((object)this, info);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 160, 232, 70, 232, 70, 235, 70, 231, 70, 231, 70 })]
		public WebServerConfiguration()
		{
			// These defaults apply only through this constructor, and each setter later overrides
			// one of them.
			httpPort = 80;
			httpsPort = 443;
			httpActive = true;
			httpsActive = false;
			redirectHttpToHttpsActive = false;
		}

		public virtual int getHttpPort()
		{
			return httpPort;
		}

		// There is no range check, so a value outside 1 to 65535, including 0 or a negative
		// number, is stored as given.
		public virtual void setHttpPort(int httpPort)
		{
			this.httpPort = httpPort;
		}

		public virtual int getHttpsPort()
		{
			return httpsPort;
		}

		public virtual void setHttpsPort(int httpsPort)
		{
			this.httpsPort = httpsPort;
		}

		public virtual bool isHttpActive()
		{
			return httpActive;
		}

		public virtual void setHttpActive(bool httpActive)
		{
			// The round trip through an int 0 or 1 stores the same bool that was passed in.
			int flag = (httpActive ? 1 : 0);
			this.httpActive = flag != 0;
		}

		public virtual bool isHttpsActive()
		{
			return httpsActive;
		}

		public virtual void setHttpsActive(bool httpsActive)
		{
			int flag = (httpsActive ? 1 : 0);
			this.httpsActive = flag != 0;
		}

		public virtual bool isRedirectHttpToHttpsActive()
		{
			return redirectHttpToHttpsActive;
		}

		public virtual void setRedirectHttpToHttpsActive(bool redirectHttpToHttpsActive)
		{
			int flag = (redirectHttpToHttpsActive ? 1 : 0);
			this.redirectHttpToHttpsActive = flag != 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(93)]
		public override string toString()
		{
			// Prints every field, including the switches as true or false, in the declaration
			// order of the fields.
			return new global::java.lang.StringBuilder().append("WebServerConfiguration [httpPort=").append(httpPort)
				.append(", httpsPort=")
				.append(httpsPort)
				.append(", httpActive=")
				.append(httpActive)
				.append(", httpsActive=")
				.append(httpsActive)
				.append(", redirectHttpToHttpsActive=")
				.append(redirectHttpToHttpsActive)
				.append("]")
				.toString();
		}

		public override int hashCode()
		{
			// Worked example for the constructor defaults: 31 * 1 + 1231 = 1262, 31 * 1262 + 80 =
			// 39202, 31 * 39202 + 1237 = 1216499, 31 * 1216499 + 443 = 37711912, and 31 * 37711912
			// + 1237 = 1169070509.
			int num = 1;
			int num2 = 31;
			// Each boolean contributes 1231 when true and 1237 when false, the values Java's
			// Boolean.hashCode uses, and each port adds its int value directly.
			int num3 = (httpActive ? 1231 : 1237);
			num = num2 * num + num3;
			num = 31 * num + httpPort;
			num2 = 31;
			num3 = (httpsActive ? 1231 : 1237);
			num = num2 * num + num3;
			num = 31 * num + httpsPort;
			num2 = 31;
			num3 = (redirectHttpToHttpsActive ? 1231 : 1237);
			return num2 * num + num3;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 62, 100, 130, 99, 130, 110, 130, 103, 110, 130, 110, 130, 110, 130, 110, 130, 110, 130 })]
		public override bool equals(object obj)
		{
			WebServerConfiguration webServerConfiguration = this;
			if ((object)this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// Requires an exact runtime type match, so a subclass never compares equal to this
			// class.
			if (webServerConfiguration.GetType() != obj.GetType())
			{
				return false;
			}
			WebServerConfiguration webServerConfiguration2 = (WebServerConfiguration)obj;
			// Compares every field directly; the order only decides which mismatch ends the check
			// first.
			if (httpActive != webServerConfiguration2.httpActive)
			{
				return false;
			}
			if (httpPort != webServerConfiguration2.httpPort)
			{
				return false;
			}
			if (httpsActive != webServerConfiguration2.httpsActive)
			{
				return false;
			}
			if (httpsPort != webServerConfiguration2.httpsPort)
			{
				return false;
			}
			if (redirectHttpToHttpsActive != webServerConfiguration2.redirectHttpToHttpsActive)
			{
				return false;
			}
			return true;
		}

		[HideFromJava]
		public static implicit operator global::java.io.Serializable(WebServerConfiguration value)
		{
			global::java.io.Serializable result = default(global::java.io.Serializable);
			// Wraps this instance in the java.io.Serializable struct for code that expects that
			// interface type.
			result.__n419d09ce27d40ccf8a2fb2a7 = value;
			return result;
		}

		[HideFromJava]
		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			Serialization.writeObject((object)this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Forwards to the protected virtual overload so that a subclass override also runs
			// during .NET serialization.
			GetObjectData(info, context);
		}
	}
}
