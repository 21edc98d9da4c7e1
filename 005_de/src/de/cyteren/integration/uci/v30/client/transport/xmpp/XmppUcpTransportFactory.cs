/*
 * Builds XMPP UCP transports that share one server host, port, SSL flag and application name. The
 * Configurator reads four string entries from a Java map and rejects any that are missing or
 * empty. It then converts the port and the SSL flag and calls the constructor, which validates the
 * name, host and port before storing them. createUcpTransport checks each login's credentials and
 * passes the stored settings, plus the login id and password, to a new XmppUcpTransport.
 */
using IKVM.Attributes;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using org.apache.commons.lang3;
using de.cyteren.integration.uci.v30.client;

namespace de.cyteren.integration.uci.v30.client.transport.xmpp
{
	public partial class XmppUcpTransportFactory : UcpTransportFactory
	{
		public const string SERVER_HOST_PROPERTY = "xmppUcpTransportFactory.serverHost";

		public const string SERVER_PORT_PROPERTY = "xmppUcpTransportFactory.serverPort";

		public const string USE_SSL_PROPERTY = "xmppUcpTransportFactory.useSsl";

		public const string APPLICATION_NAME_PROPERTY = "xmppUcpTransportFactory.applicationName";

		/// <summary>
		/// These four fields are set once by the constructor and passed unchanged to every
		/// transport this factory creates.
		/// </summary>
		private readonly string applicationName;

		private readonly string host;

		private readonly int port;

		private readonly bool useSsl;

		public class Configurator : global::java.lang.Object, UcpTransportFactory.Configurator
		{
			public virtual XmppUcpTransportFactory configureFromMap(global::java.util.Map configuration)
			{
				string text = (string)configuration.get((object)XmppUcpTransportFactory.SERVER_HOST_PROPERTY);
				string text2 = (string)configuration.get((object)XmppUcpTransportFactory.SERVER_PORT_PROPERTY);
				string text3 = (string)configuration.get((object)XmppUcpTransportFactory.USE_SSL_PROPERTY);
				string text4 = (string)configuration.get((object)XmppUcpTransportFactory.APPLICATION_NAME_PROPERTY);
				// The checks run in the order host, port, SSL flag, application name, so only the
				// first missing entry is reported.
				if (StringUtils.isEmpty((global::java.lang.CharSequence)text))
				{
					UciProxyConfigurationFailedException ex = new UciProxyConfigurationFailedException("configuration property xmppUcpTransportFactory.serverHost is not set");
					throw ex;
				}
				if (StringUtils.isEmpty((global::java.lang.CharSequence)text2))
				{
					UciProxyConfigurationFailedException ex2 = new UciProxyConfigurationFailedException("configuration property xmppUcpTransportFactory.serverPort is not set");
					throw ex2;
				}
				if (StringUtils.isEmpty((global::java.lang.CharSequence)text3))
				{
					UciProxyConfigurationFailedException ex3 = new UciProxyConfigurationFailedException("configuration property xmppUcpTransportFactory.useSsl is not set");
					throw ex3;
				}
				if (StringUtils.isEmpty((global::java.lang.CharSequence)text4))
				{
					UciProxyConfigurationFailedException ex4 = new UciProxyConfigurationFailedException("configuration property xmppUcpTransportFactory.applicationName is not set");
					throw ex4;
				}
				int result;
				try
				{
					// parseInt accepts a sign but not surrounding spaces. "5222" gives 5222, while
					// " 5222" or "abc" lands in the catch. "-1" parses here and is rejected later
					// by the constructor with IllegalArgumentException.
					result = global::java.lang.Integer.parseInt(text2);
				}
				catch (global::java.lang.NumberFormatException)
				{
					UciProxyConfigurationFailedException ex6 = new UciProxyConfigurationFailedException("configuration property xmppUcpTransportFactory.serverPort is not set to a port number");
					throw ex6;
				}
				// parseBoolean gives true only for "true" in any letter case. Values such as "yes"
				// or "1" give false rather than an error.
				int use_ssl = global::java.lang.Boolean.parseBoolean(text3) ? 1 : 0;
				return new XmppUcpTransportFactory(text4, text, result, use_ssl != 0);
			}

			[HideFromJava, EditorBrowsable(EditorBrowsableState.Never)]
			UcpTransportFactory UcpTransportFactory.Configurator.configureFromMap(global::java.util.Map map)
			{
				return configureFromMap(map);
			}
		}
		public override UcpTransport createUcpTransport(string loginId, string password)
		{
			string text = loginId;
			Validate.notEmpty((global::java.lang.CharSequence)text, "loginId=empty", new object[0]);
			// As in the direct factory, an empty password is allowed and only null is rejected.
			Validate.notNull((object)password, "password=null", new object[0]);
			return new XmppUcpTransport(applicationName, host, port, useSsl, loginId, password);
		}

		public XmppUcpTransportFactory(
			string applicationName,
			string serverHost, 
			int serverPort, 
			bool useSsl)
		{
			string text = applicationName;
			Validate.notEmpty((global::java.lang.CharSequence)text, "applicationName=empty", new object[0]);
			// This is the same name rule as the direct factory: ASCII letters, digits, underscore,
			// hyphen and dot only, across the whole string.
			if (!global::java.lang.String.instancehelper_matches(applicationName, "\\A[\\-\\w\\.]+\\z"))
			{
				throw new global::java.lang.IllegalArgumentException("applicationName must not contain any characters other than word charactrs, the hyphen and the dot");
			}
			text = serverHost;
			Validate.notEmpty((global::java.lang.CharSequence)text, "host=empty", new object[0]);
			// Zero and negative ports such as 0 or -1 are rejected here.
			if (serverPort <= 0)
			{
				throw new global::java.lang.IllegalArgumentException("port must not be less or equal to zero");
			}
			this.applicationName = applicationName;
			host = serverHost;
			port = serverPort;
			this.useSsl = useSsl;
		}
	}
}
