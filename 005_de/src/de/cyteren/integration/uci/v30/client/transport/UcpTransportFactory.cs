/*
 * Builds a concrete UcpTransportFactory from key/value configuration without naming the
 * implementation in code. Every public entry point funnels into createFromPropertiesMap: a file
 * name becomes a File, a File becomes an input stream, the default resource is looked up on the
 * class path, and each stream is loaded into java.util.Properties. The map must name a
 * Configurator class under ucpTransportFactory.configuratorClass; that class is instantiated
 * through ConfigurationUtils and given the whole map to produce the factory. Configuration
 * problems surface as UciProxyConfigurationFailedException, while null or empty arguments are
 * rejected by the Validate checks first. Subclasses supply createUcpTransport.
 */
using IKVM.Attributes;

namespace de.cyteren.integration.uci.v30.client.transport {
	public abstract class UcpTransportFactory : global::java.lang.Object {
		/// <summary>
		/// This is the resource name that createFromDefaultPropertiesFile looks up through the
		/// system class loader.
		/// </summary>
		private const global::System.String DEFAULT_PROPERTIES_FILENAME = "ucp-transport.properties";

		/// <summary>
		/// Each transport supplies an implementation that reads its own keys from the same map that
		/// named it. Transport-specific settings can therefore sit next to
		/// ucpTransportFactory.configuratorClass.
		/// </summary>
		public interface Configurator {
			[global::IKVM.Attributes.Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)Lde/cyteren/integration/uci/v30/client/transport/UcpTransportFactory;")]
			[global::IKVM.Attributes.Throws(new global::System.String[] { "de.cyteren.integration.uci.v30.client.UciProxyConfigurationFailedException" })]
			global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory configureFromMap(global::java.util.Map m);
		}

		/// <summary>
		/// Creates a transport for one login. How the credentials are used is up to the subclass.
		/// </summary>
		public abstract global::de.cyteren.integration.uci.v30.client.transport.UcpTransport createUcpTransport(global::System.String loginId, global::System.String password);

		/// <summary>
		/// This is the shared tail of the file and default-resource paths. Properties.load reads
		/// the stream, and a read failure becomes a configuration failure that keeps the
		/// IOException as its cause.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 98, 114, 134, 185, 2, 97, 145 })]
		[global::IKVM.Attributes.Throws(new global::System.String[] { "de.cyteren.integration.uci.v30.client.UciProxyConfigurationFailedException" })]
		private static global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory createFromPropertiesFileStream(global::java.io.InputStream inputStream) {
			global::org.apache.commons.lang3.Validate.notNull((object)(inputStream), "inputStream=null", global::System.Linq.Enumerable.ToArray(global::System.Linq.Enumerable.Empty<global::System.Object>()));
			global::java.util.Properties properties = new global::java.util.Properties();
			try {
				properties.load(inputStream);
			} catch (global::java.io.IOException e) {
				throw new global::de.cyteren.integration.uci.v30.client.UciProxyConfigurationFailedException("Could not load configuration properties from file.", (global::System.Exception)(e));
			}
			// Properties is a Hashtable and therefore a Map, so a loaded file goes through exactly
			// the same checks as a map supplied directly.
			return (global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory.createFromPropertiesMap(properties));
		}

		/// <summary>
		/// Opens the file and delegates to the stream path. A file that cannot be opened is
		/// reported with its absolute path, which shows where a relative name was resolved.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 84, 178, 210, 226, 61, 97, 112, 154 })]
		[global::IKVM.Attributes.Throws(new global::System.String[] { "de.cyteren.integration.uci.v30.client.UciProxyConfigurationFailedException" })]
		public static global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory createFromPropertiesFile(global::java.io.File file) {
			global::org.apache.commons.lang3.Validate.notNull((object)(file), "file=null", global::System.Linq.Enumerable.ToArray(global::System.Linq.Enumerable.Empty<global::System.Object>()));
			global::java.io.FileInputStream inputStream;
			try {
				inputStream = new global::java.io.FileInputStream(file);
			} catch (global::java.io.FileNotFoundException) {
				// The FileNotFoundException is not attached as the cause; only the path reaches
				// the caller.
				throw new global::de.cyteren.integration.uci.v30.client.UciProxyConfigurationFailedException(new global::java.lang.StringBuilder().append("Could not find properties file ").append(file.getAbsolutePath()).toString());
			}
			return (global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory.createFromPropertiesFileStream(inputStream));
		}

		/// <summary>
		/// Example: a map whose ucpTransportFactory.configuratorClass entry names a class
		/// implementing Configurator yields whatever factory that configurator returns. If the key
		/// is missing or its value is empty, no class is loaded and configuration fails.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)Lde/cyteren/integration/uci/v30/client/transport/UcpTransportFactory;")]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 127, 114, 113, 120, 208, 177, 137 })]
		[global::IKVM.Attributes.Throws(new global::System.String[] { "de.cyteren.integration.uci.v30.client.UciProxyConfigurationFailedException" })]
		public static global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory createFromPropertiesMap(global::java.util.Map properties) {
			global::org.apache.commons.lang3.Validate.notNull((object)(properties), "properties=null", global::System.Linq.Enumerable.ToArray(global::System.Linq.Enumerable.Empty<global::System.Object>()));
			// The value is cast to String, so the map must hold string values, as its generic
			// signature declares.
			global::System.String configuratorClassName = (global::System.String)properties.get((object)("ucpTransportFactory.configuratorClass"));
			// StringUtils.isEmpty counts both null, meaning the key is absent, and an empty string
			// as unset.
			if (global::org.apache.commons.lang3.StringUtils.isEmpty(global::java.lang.CharSequence.Cast(configuratorClassName))) {
				throw new global::de.cyteren.integration.uci.v30.client.UciProxyConfigurationFailedException("The configuration property ucpTransportFactory.configuratorClass is not set.");
			}
			// Loads and instantiates the named class as a Configurator. What happens for an
			// unknown class, or one that does not implement the interface, is decided by
			// ConfigurationUtils.
			global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory.Configurator configurator = (global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory.Configurator)(object)(global::de.cyteren.integration.uci.v30.client.utils.ConfigurationUtils.getInterfaceImplementationForClassName(configuratorClassName, global::ikvm.@internal.ClassLiteral<global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory.Configurator>.Value));
			// The full map is passed, not just the configurator key, so the configurator can read
			// its remaining settings. Its own UciProxyConfigurationFailedException propagates
			// unchanged.
			global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory factory = configurator.configureFromMap(properties);
			return (factory);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute((ushort)29)]
		public UcpTransportFactory() : base() {
		}

		/// <summary>
		/// Searches through the system class loader rather than the file system, so the file must
		/// be on the class path.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 33, 107, 99, 176 })]
		[global::IKVM.Attributes.Throws(new global::System.String[] { "de.cyteren.integration.uci.v30.client.UciProxyConfigurationFailedException" })]
		public static global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory createFromDefaultPropertiesFile() {
			global::java.io.InputStream inputStream = global::java.lang.ClassLoader.getSystemResourceAsStream(DEFAULT_PROPERTIES_FILENAME);
			// getSystemResourceAsStream returns null instead of throwing when the resource is
			// absent, which is why this explicit check is needed.
			if ((object)(inputStream) == (global::System.Object)(null)) {
				throw new global::de.cyteren.integration.uci.v30.client.UciProxyConfigurationFailedException("The default configuration file ucp-transport.properties could not be found in the classpath.");
			}
			return (global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory.createFromPropertiesFileStream(inputStream));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 60, 127, 16, 104 })]
		[global::IKVM.Attributes.Throws(new global::System.String[] { "de.cyteren.integration.uci.v30.client.UciProxyConfigurationFailedException" })]
		public static global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory createFromPropertiesFile(global::System.String filename) {
			// Rejects null or empty names before any File is built. Any other name is taken as a
			// path, and a relative one is resolved against the working directory.
			global::org.apache.commons.lang3.Validate.notEmpty(global::java.lang.CharSequence.Cast(filename), "filename=empty", global::System.Linq.Enumerable.ToArray(global::System.Linq.Enumerable.Empty<global::System.Object>()));
			global::java.io.File file = new global::java.io.File(filename);
			return (global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory.createFromPropertiesFile(file));
		}
	}
}
