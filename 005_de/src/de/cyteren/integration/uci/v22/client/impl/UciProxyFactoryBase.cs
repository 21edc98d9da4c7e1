/*
 * Holds the transport factory that proxy factories use. Each constructor obtains it in one way:
 * from the default properties file, a named file, a File or a string map, or by taking one
 * directly. createUcpTransport checks the credentials before passing them on, so subclasses get a
 * transport only for a non-empty login id and a non-null password.
 */
using System.Runtime.CompilerServices;
using de.cyteren.integration.uci.v22.client.transport;
using IKVM.Attributes;
using java.lang;
using java.util;
using org.apache.commons.lang3;
using java.io;

namespace de.cyteren.integration.uci.v22.client.impl
{
	public class UciProxyFactoryBase : global::java.lang.Object
	{
		/// <summary>
		/// Passed to the transport factory's file loader by the parameterless constructor.
		/// </summary>
		private const string DEFAULT_PROPERTIES_FILENAME = "uci-proxy.properties";

		/// <summary>
		/// Set once by whichever constructor runs and not reassigned afterwards.
		/// </summary>
		private UcpTransportFactory ucpTransportFactory;

		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException" })]
		[LineNumberTable(new byte[] { 159, 186, 104, 112 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal UciProxyFactoryBase()
		{
			ucpTransportFactory = UcpTransportFactory.createFromPropertiesFile(DEFAULT_PROPERTIES_FILENAME);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 14, 104, 108 })]
		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException" })]
		protected internal UciProxyFactoryBase(string filename)
		{
			ucpTransportFactory = UcpTransportFactory.createFromPropertiesFile(filename);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 34, 104, 108 })]
		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException" })]
		protected internal UciProxyFactoryBase(File file)
		{
			ucpTransportFactory = UcpTransportFactory.createFromPropertiesFile(file);
		}

		[LineNumberTable(new byte[] { 55, 104, 108 })]
		[Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)V")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException" })]
		protected internal UciProxyFactoryBase(Map properties)
		{
			this.ucpTransportFactory = UcpTransportFactory.createFromPropertiesMap(properties);
		}

		/// <summary>
		/// The only constructor that checks its argument for null; the others pass their argument
		/// straight to the transport factory's creators.
		/// </summary>
		[LineNumberTable(new byte[] { 71, 104, 114, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal UciProxyFactoryBase(UcpTransportFactory ucpTransportFactory)
		{
			Validate.notNull((object)ucpTransportFactory, "ucpTransportFactory=null", new object[0]);
			this.ucpTransportFactory = ucpTransportFactory;
		}

		[LineNumberTable(new byte[] { 89, 127, 16, 146 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual UcpTransport createUcpTransport(string loginId, string password)
		{
			// Wraps the string so commons-lang can check it as a character sequence: null gives a
			// NullPointerException and an empty string an IllegalArgumentException, both before
			// any transport is made.
			CharSequence loginIdSequence = CharSequence.Cast(loginId);
			Validate.notEmpty(loginIdSequence, "loginId=empty", new object[0]);
			Validate.notNull((object)password, "password=null", new object[0]);
			return this.ucpTransportFactory.createUcpTransport(loginId, password);
		}
	}
}
