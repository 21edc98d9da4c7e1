using System;

namespace de.cyteren.integration.uci.v22.client.transport.http
{
	using StringUtils = org.apache.commons.lang3.StringUtils;

	using UciProxyConfigurationFailedException = de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException;
	using UcpTransport = de.cyteren.integration.uci.v22.client.transport.UcpTransport;
	using UcpTransportFactory = de.cyteren.integration.uci.v22.client.transport.UcpTransportFactory;

	/// <summary>
	/// {@link UcpTransportFactory} for HTTP
	/// </summary>
	public class HttpUcpTransportFactory : UcpTransportFactory
	{

		/// <summary>
		/// Null when built without an application host. Transports from this factory then reject
		/// registerUcpEventListener.
		/// </summary>
		private HttpUcpTransportServer transportCommons;

		private readonly string serverHost;

		private readonly int serverPort;

		private readonly bool useSsl;

		private readonly LoginUrlAuthTokenConverter authTokenConverter;

		/// <summary>
		/// Constructor for the client (<b>without</b> UCI events)
		/// </summary>
		/// <param name="serverHost"> hostname or IP address of the server </param>
		/// <param name="serverPort"> port number of the server </param>
		/// <param name="useSsl"> {@code false} for HTTPv1, {@code true} for HTTPS </param>
		public HttpUcpTransportFactory(string serverHost, int serverPort, bool useSsl)
		{
			// Each factory owns one converter, and it is shared by every transport it creates.
			this.authTokenConverter = new LoginUrlAuthTokenConverter();
			this.serverHost = serverHost;
			this.serverPort = serverPort;
			this.useSsl = useSsl;
			this.transportCommons = null;
		}

		/// <summary>
		/// Constructor for the client (<b>with</b> UCI events)
		/// </summary>
		/// <param name="applicationHost"> hostname or IP address of this application </param>
		/// <param name="applicationPort"> TCP port number where this application accepts events </param>
		/// <param name="serverHost"> hostname or IP address of the server </param>
		/// <param name="serverPort"> port number of the server </param>
		/// <param name="useSsl"> {@code false} for HTTPv1, {@code true} for HTTPS </param>
		/// <param name="keyStorePath"> path to the Java keystore file (used for 2-way HTTPS) </param>
		/// <param name="keyStorePassword"> password of the keystore (used for 2-way HTTPS) </param>
		public HttpUcpTransportFactory(string applicationHost, int applicationPort, global::System.String serverHost, int serverPort, bool useSsl, string keyStorePath, string keyStorePassword)
		{
			this.authTokenConverter = new LoginUrlAuthTokenConverter();
			// One events server per factory, shared by all its transports. The same useSsl flag
			// applies to inbound events and outbound calls.
			this.transportCommons = new HttpUcpTransportServer(this.authTokenConverter, applicationHost, applicationPort, useSsl, keyStorePath, keyStorePassword);
			this.useSsl = useSsl;
			this.serverHost = serverHost;
			this.serverPort = serverPort;
		}

		/// <summary>
		/// {@inheritDoc}
		/// </summary>
		public override UcpTransport createUcpTransport(string loginId, string password)
		{
			// LoginUrlAuthToken validates here. An empty loginId or host, a null password or a
			// port of zero or below fails on this call, not when the factory is configured.
			return new HttpUcpTransport(this.transportCommons, this.authTokenConverter, this.serverHost, this.serverPort, this.useSsl, loginId, password);
		}

		/// <summary>
		/// Configurator for {@link HttpUcpTransportFactory} which reads settings from a Map.
		/// </summary>
		public class Configurator : UcpTransportFactory.Configurator
		{

			// property names for configuration
			private const string SERVER_HOST_PROPERTY = "httpUcpTransportFactory.serverHost";
			private const string SERVER_PORT_PROPERTY = "httpUcpTransportFactory.serverPort";
			private const string APPLICATION_HOST_PROPERTY = "httpUcpTransportFactory.applicationHost";
			private const string APPLICATION_PORT_PROPERTY = "httpUcpTransportFactory.applicationPort";
			private const string USE_SSL_PROPERTY = "httpUcpTransportFactory.useSsl";
			private const string KEYSTORE_PATH_PROPERTY = "httpUcpTransportFactory.keyStorePath";
			private const string KEYSTORE_PASSWORD_PROPERTY = "httpUcpTransportFactory.keyStorePassword";

			/// <summary>
			/// The map values must be strings. A boxed number such as an Integer port fails the
			/// cast instead of being converted.
			/// </summary>
			public virtual HttpUcpTransportFactory configureFromMap(global::java.util.Map configuration)
			{
				string serverHost = (string)configuration.get(SERVER_HOST_PROPERTY);
				string serverPort = (string)configuration.get(SERVER_PORT_PROPERTY);
				string applicationHost = (string)configuration.get(APPLICATION_HOST_PROPERTY);
				string applicationPort = (string)configuration.get(APPLICATION_PORT_PROPERTY);
				string useSsl = (string)configuration.get(USE_SSL_PROPERTY);
				string keyStorePath = (string)configuration.get(KEYSTORE_PATH_PROPERTY);
				string keyStorePassword = (string)configuration.get(KEYSTORE_PASSWORD_PROPERTY);

				if (org.apache.commons.lang3.StringUtils.isEmpty(serverHost))
				{
					throw new UciProxyConfigurationFailedException("configuration property httpUcpTransportFactory.serverHost is not set");
				}
				if (org.apache.commons.lang3.StringUtils.isEmpty(serverPort))
				{
					throw new UciProxyConfigurationFailedException("configuration property httpUcpTransportFactory.serverPort is not set");
				}
				if (org.apache.commons.lang3.StringUtils.isEmpty(useSsl))
				{
					throw new UciProxyConfigurationFailedException("configuration property httpUcpTransportFactory.useSsl is not set");
				}
				int serverPortNumber;
				try
				{
					// Any integer passes here, including "0" or "-1". The positive-port check only
					// runs when a transport is created.
					serverPortNumber = global::java.lang.Integer.parseInt(serverPort);
				}
				catch (global::java.lang.NumberFormatException)
				{
					throw new UciProxyConfigurationFailedException("configuration property httpUcpTransportFactory.serverPort is not set to a port number");
				}
				// parseBoolean yields true only for "true" in any letter case. "yes" or "1"
				// silently means plain HTTP without an error.
				bool useSslValue = global::java.lang.Boolean.parseBoolean(useSsl);
				if (useSslValue)
				{
					// Keystore settings are required only when SSL is on. They are passed along
					// even for the client-only constructor path, where they go unused.
					if (org.apache.commons.lang3.StringUtils.isEmpty(keyStorePath))
					{
						throw new UciProxyConfigurationFailedException("configuration property httpUcpTransportFactory.keyStorePath is not set");
					}
					// An empty password is accepted; only a missing one is rejected.
					if (keyStorePassword == null)
					{
						throw new UciProxyConfigurationFailedException("configuration property httpUcpTransportFactory.keyStorePassword is not set");
					}
				}

				// The application host alone decides whether events are enabled. An application
				// port set without a host is ignored.
				if (!org.apache.commons.lang3.StringUtils.isEmpty(applicationHost))
				{
					if (org.apache.commons.lang3.StringUtils.isEmpty(applicationPort))
					{
						throw new UciProxyConfigurationFailedException("configuration property httpUcpTransportFactory.applicationPort is not set");
					}
					int appPortNumber;
					try
					{
						appPortNumber = global::java.lang.Integer.parseInt(applicationPort);
					}
					catch (global::java.lang.NumberFormatException)
					{
						throw new UciProxyConfigurationFailedException("configuration property httpUcpTransportFactory.applicationPort is not set to a port number");
					}
					return new HttpUcpTransportFactory(applicationHost, appPortNumber, serverHost, serverPortNumber, useSslValue, keyStorePath, keyStorePassword);
				}

				return new HttpUcpTransportFactory(serverHost, serverPortNumber, useSslValue);
			}

			/// <summary>
			/// The interface method forwards to the typed overload, so both return the same
			/// configured factory.
			/// </summary>
			UcpTransportFactory UcpTransportFactory.Configurator.configureFromMap(global::java.util.Map configuration)
			{
				return configureFromMap(configuration);
			}
		}
	}
}
