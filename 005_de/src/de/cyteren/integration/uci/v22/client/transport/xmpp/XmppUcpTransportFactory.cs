/*
 * Builds XMPP-backed transports from four connection settings held by an immutable factory. The
 * nested Configurator reads those settings as strings from a map under the four property keys. It
 * rejects missing keys and a non-numeric port with UciProxyConfigurationFailedException and passes
 * the parsed values to the constructor, which validates them again. createUcpTransport then pairs
 * the stored settings with a caller's login id and password to create one XmppUcpTransport per
 * call.
 */
namespace de.cyteren.integration.uci.v22.client.transport.xmpp
{
	#region Apache Commons Lang, Version=3.8.1, Culture=neutral
	using org.apache.commons.lang3;
	#endregion
	
	#region IKVM.Attributes, Version=0.0.0.0, Culture=neutral
	using IKVM.Attributes;
	#endregion
	
	#region System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.Runtime.CompilerServices;
	#endregion
	
	#region uci.v22-xmpp-0.4, Version=0.4.0.0, Culture=neutral
	using de.cyteren.integration.uci.v22.client;
	#endregion
	
	
	
	public partial class XmppUcpTransportFactory : UcpTransportFactory
	{
		/// <summary>
		/// Map keys read by Configurator; the values must be strings.
		/// </summary>
		public const string SERVER_HOST_PROPERTY = "xmppUcpTransportFactory.serverHost";

		public const string SERVER_PORT_PROPERTY = "xmppUcpTransportFactory.serverPort";

		public const string USE_SSL_PROPERTY = "xmppUcpTransportFactory.useSsl";

		public const string APPLICATION_NAME_PROPERTY = "xmppUcpTransportFactory.applicationName";

		/// <summary>
		/// Set once by the constructor after validation and shared by every transport this factory
		/// creates.
		/// </summary>
		private readonly string applicationName;

		private readonly string host;

		private readonly int port;

		private readonly bool useSsl;

		
		[LineNumberTable(new byte[] { 34, 127, 16, 146 })]
		public override UcpTransport createUcpTransport(string loginId, string password)
		{
			Validate.notEmpty(global::java.lang.CharSequence.Cast(loginId), "loginId=empty", new object[0]);
			// The password may be empty but not null, while the loginId must be non-empty.
			Validate.notNull((object)password, "password=null", new object[0]);
			return new XmppUcpTransport(applicationName, host, port, useSsl, loginId, password);
		}
		
		[LineNumberTable(new byte[] { 159, 129, 67, 104, 127, 18, 109, 176, 127, 18, 100, 
			176, 103, 103, 103, 103 })]
		public XmppUcpTransportFactory(string applicationName, string serverHost, int serverPort, bool useSsl)
		{
			int num = (useSsl ? 1 : 0);
			Validate.notEmpty(global::java.lang.CharSequence.Cast(applicationName), "applicationName=empty", new object[0]);
			// Only word characters, hyphens and dots are allowed across the whole name, so
			// "my-app.v2" passes and "my app" is rejected.
			if (!global::java.lang.String.instancehelper_matches(applicationName, "\\A[\\-\\w\\.]+\\z"))
			{
				throw new global::java.lang.IllegalArgumentException("applicationName must not contain any characters other than word charactrs, the hyphen and the dot");
			}
			Validate.notEmpty(global::java.lang.CharSequence.Cast(serverHost), "host=empty", new object[0]);
			// Only the lower bound is enforced; any positive int is accepted.
			if (serverPort <= 0)
			{
				throw new global::java.lang.IllegalArgumentException("port must not be less or equal to zero");
			}
			this.applicationName = applicationName;
			host = serverHost;
			port = serverPort;
			this.useSsl = num != 0;
		}
		
		public partial class Configurator : global::java.lang.Object, UcpTransportFactory.Configurator
		{
			
			[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException" })]
			[Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)Lde/cyteren/integration/uci/v22/client/transport/xmpp/XmppUcpTransportFactory;")]
			[LineNumberTable(new byte[] { 78, 113, 113, 113, 209, 122, 176, 122, 176, 122, 
				176, 122, 240, 69, 211, 226, 61, 97, 176, 136 })]
			public virtual XmppUcpTransportFactory configureFromMap(global::java.util.Map configuration)
			{
				string text = (string)configuration.get(SERVER_HOST_PROPERTY);
				string text2 = (string)configuration.get(SERVER_PORT_PROPERTY);
				string text3 = (string)configuration.get(USE_SSL_PROPERTY);
				string text4 = (string)configuration.get(APPLICATION_NAME_PROPERTY);
				// Checks run in host, port, SSL flag, application name order, so the first missing
				// key is the one reported.
				if (StringUtils.isEmpty(global::java.lang.CharSequence.Cast(text)))
				{
					throw new UciProxyConfigurationFailedException("configuration property xmppUcpTransportFactory.serverHost is not set");
				}
				if (StringUtils.isEmpty(global::java.lang.CharSequence.Cast(text2)))
				{
					throw new UciProxyConfigurationFailedException("configuration property xmppUcpTransportFactory.serverPort is not set");
				}
				if (StringUtils.isEmpty(global::java.lang.CharSequence.Cast(text3)))
				{
					throw new UciProxyConfigurationFailedException("configuration property xmppUcpTransportFactory.useSsl is not set");
				}
				if (StringUtils.isEmpty(global::java.lang.CharSequence.Cast(text4)))
				{
					throw new UciProxyConfigurationFailedException("configuration property xmppUcpTransportFactory.applicationName is not set");
				}
				int result;
				try
				{
					// For example "5222" becomes 5222 and "abc" becomes a configuration failure,
					// but "-1" parses and is then rejected by the constructor with
					// IllegalArgumentException instead.
					result = global::java.lang.Integer.parseInt(text2);
				}
				catch (global::java.lang.NumberFormatException)
				{
					throw new UciProxyConfigurationFailedException("configuration property xmppUcpTransportFactory.serverPort is not set to a port number");
				}
				// parseBoolean yields true only for "true" in any letter case; "yes" or "1"
				// silently mean no SSL.
				int num = (global::java.lang.Boolean.parseBoolean(text3) ? 1 : 0);
				return new XmppUcpTransportFactory(text4, text, result, num != 0);
			}
			
			[LineNumberTable(107)]
			public Configurator()
			{
			}
			
			/// <summary>
			/// Interface entry point that forwards to the typed overload, which returns the
			/// concrete factory type.
			/// </summary>
			UcpTransportFactory UcpTransportFactory.Configurator.configureFromMap(global::java.util.Map m)
			{
				return configureFromMap(m);
			}
		}
	}
}
