namespace de.cyteren.integration.uci.v22.client.transport
{
	/// <summary>Factory class for creating UCP transport objects.</summary>
	/// <remarks>
	/// Factory class for creating UCP transport objects.
	/// <p />
	/// Configuration: ucpTransportFactory.clientImplementation = [classname] is the
	/// class which should implement this factory.
	/// <p />
	/// ucpTransportFactory.configuratorClass = [classname] implements the UcpTransportFactoryConfigurator
	/// interface and can be used to configure this factory in various ways.
	/// </remarks>
	public abstract class UcpTransportFactory
	{
		private const string DEFAULT_PROPERTIES_FILENAME = "ucp-transport.properties";

		public interface Configurator
		{
			/// <exception cref="de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException"
			/// 	></exception>
			UcpTransportFactory configureFromMap(global::java.util.Map m);
		}

		public UcpTransportFactory()
		{
		}

		/// <exception cref="de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException"
		/// 	></exception>
		private static de.cyteren.integration.uci.v22.client.transport.UcpTransportFactory
			 createFromPropertiesFileStream(global::java.io.InputStream inputStream)
		{
			org.apache.commons.lang3.Validate.notNull(inputStream, "inputStream=null");
			global::java.util.Properties props = new global::java.util.Properties();
			try
			{
				// Properties.load on a byte stream reads ISO 8859-1 with escapes; a read failure
				// becomes a configuration failure.
				props.load(inputStream);
			}
			catch (global::java.io.IOException e)
			{
				throw new UciProxyConfigurationFailedException("Could not load configuration properties from file."
					, e);
			}
			return de.cyteren.integration.uci.v22.client.transport.UcpTransportFactory.createFromPropertiesMap
				(props);
		}

		/// <exception cref="de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException"
		/// 	></exception>
		public static UcpTransportFactory createFromPropertiesFile(global::java.io.File file)
		{
			org.apache.commons.lang3.Validate.notNull(file, "file=null");
			global::java.io.FileInputStream fis;
			try
			{
				// A missing file is reported with its absolute path.
				fis = new global::java.io.FileInputStream(file);
			}
			catch (global::java.io.FileNotFoundException)
			{
				throw new UciProxyConfigurationFailedException("Could not find properties file " 
					+ file.getAbsolutePath());
			}
			return createFromPropertiesFileStream(fis);
		}

		/// <exception cref="de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException"
		/// 	></exception>
		public static UcpTransportFactory createFromPropertiesMap(global::java.util.Map properties)
		{
			org.apache.commons.lang3.Validate.notNull(properties, "properties=null");
			// This key only picks the configurator class; the whole map is then handed to it to
			// read its own keys and build the factory. A non-string value fails the cast.
			string configuratorClassName = (string)properties.get("ucpTransportFactory.configuratorClass"
				);
			// Null and empty are both rejected here, before any class loading.
			if (org.apache.commons.lang3.StringUtils.isEmpty(global::java.lang.CharSequence.Cast(configuratorClassName)))
			{
				throw new UciProxyConfigurationFailedException("The configuration property ucpTransportFactory.configuratorClass is not set."
					);
			}
			// The named class must implement Configurator and have a no-argument constructor; a
			// new instance is made on every call.
			de.cyteren.integration.uci.v22.client.transport.UcpTransportFactory.Configurator
				 configurator = (de.cyteren.integration.uci.v22.client.transport.UcpTransportFactory.Configurator)de.cyteren.integration.uci.v22.client.utils.ConfigurationUtils.getInterfaceImplementationForClassName
				(configuratorClassName, ikvm.@internal.ClassLiteral<de.cyteren.integration.uci.v22.client.transport.UcpTransportFactory.Configurator
				>.Value);
			de.cyteren.integration.uci.v22.client.transport.UcpTransportFactory ucpTransportFactory
				 = configurator.configureFromMap(properties);
			return ucpTransportFactory;
		}

		/// <summary>Create a new UcpTransportFactory using a properties file which is located in the system classpath.
		/// 	</summary>
		/// <remarks>Create a new UcpTransportFactory using a properties file which is located in the system classpath.
		/// 	</remarks>
		/// <exception cref="de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException"
		/// 	/>
		/// <returns>An initialized UcpTransportFactory according to #createFromPropertiesMap(Map)
		/// 	</returns>
		public static UcpTransportFactory createFromDefaultPropertiesFile()
		{
			// Looked up through the system class loader only, so the file must sit at the root of
			// the application classpath.
			global::java.io.InputStream fis = global::java.lang.ClassLoader.getSystemResourceAsStream(DEFAULT_PROPERTIES_FILENAME
				);
			if (fis == null)
			{
				throw new UciProxyConfigurationFailedException("The default configuration file ucp-transport.properties could not be found in the classpath."
					);
			}
			return createFromPropertiesFileStream(fis);
		}

		/// <exception cref="de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException"
		/// 	></exception>
		public static UcpTransportFactory createFromPropertiesFile(string filename)
		{
			// Null or empty names are rejected before a File is built.
			org.apache.commons.lang3.Validate.notEmpty(global::java.lang.CharSequence.Cast(filename), "filename=empty");
			return createFromPropertiesFile(new global::java.io.File(filename));
		}

		/// <exception cref="de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException"
		/// 	></exception>
		public abstract de.cyteren.integration.uci.v22.client.transport.UcpTransport createUcpTransport
			(string host, string port);
	}
}
