/*
 * Builds UCI proxies from configuration. The static creators choose where the transport
 * configuration comes from (an existing transport factory, the default properties file, a named
 * file, a File, or a string map) and hand it to the base class, which holds the resulting
 * transport factory. The constructors are private, so these creators are the only way to get an
 * instance. createUciProxy then builds one transport per call, wraps it in a connection manager
 * and a request facade, and returns both behind the proxy interface.
 */
using System.Runtime.CompilerServices;
using de.cyteren.integration.uci.v22.client.impl;
using de.cyteren.integration.uci.v22.client.transport;
using IKVM.Attributes;
using java.io;
using java.util;

namespace de.cyteren.integration.uci.v22.client
{
	public class UciProxyFactory : UciProxyFactoryBase
	{
		[LineNumberTable(new byte[] { 159, 175, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private UciProxyFactory(UcpTransportFactory ucpTransportFactory)
			: base(ucpTransportFactory)
		{
		}

		/// <summary>
		/// Relies on the base's parameterless constructor, which loads the default properties file;
		/// configuration failures come out as the declared exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 171, 104 })]
		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException" })]
		private UciProxyFactory()
		{
		}

		[LineNumberTable(new byte[] { 159, 179, 105 })]
		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private UciProxyFactory(string filename)
			: base(filename)
		{
		}

		[LineNumberTable(new byte[] { 159, 183, 105 })]
		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private UciProxyFactory(global::java.io.File file)
			: base(file)
		{
		}

		[LineNumberTable(new byte[] { 159, 187, 105 })]
		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException" })]
		[Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private UciProxyFactory(Map properties)
			: base(properties)
		{
		}

		/// <summary>
		/// Reads no properties at all; the base rejects a null factory with a NullPointerException
		/// from Validate.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(60)]
		public static UciProxyFactory createWithTransportFactory(UcpTransportFactory ucpTransportFactory)
		{
			return new UciProxyFactory(ucpTransportFactory);
		}

		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException" })]
		[LineNumberTable(78)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UciProxyFactory createFromDefaultPropertiesFile()
		{
			return new UciProxyFactory();
		}

		[LineNumberTable(100)]
		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UciProxyFactory createFromPropertiesFile(string filename)
		{
			return new UciProxyFactory(filename);
		}

		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException" })]
		[LineNumberTable(121)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UciProxyFactory createFromPropertiesFile(global::java.io.File file)
		{
			return new UciProxyFactory(file);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException" })]
		[Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)Lde/cyteren/integration/uci/v22/client/UciProxyFactory;")]
		[LineNumberTable(143)]
		public static UciProxyFactory createFromPropertiesMap(Map properties)
		{
			return new UciProxyFactory(properties);
		}

		/// <summary>
		/// Each call builds its own transport from the given credentials, so two proxies never
		/// share a connection manager; the base rejects a null or empty login id and a null
		/// password before the transport factory is asked.
		/// </summary>
		[LineNumberTable(new byte[] { 111, 137, 103, 135 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual UciProxy createUciProxy(string loginId, string password)
		{
			UcpTransport transport = this.createUcpTransport(loginId, password);
			UcpConnectionManager connectionManager = new UcpConnectionManager(transport);
			// The request facade and the returned proxy facade are built on the same connection
			// manager instance.
			UciServiceRequestsFacade serviceRequests = new UciServiceRequestsFacade(connectionManager);
			return (UciProxy)new UciProxyFacade(connectionManager, serviceRequests);
		}
	}
}
