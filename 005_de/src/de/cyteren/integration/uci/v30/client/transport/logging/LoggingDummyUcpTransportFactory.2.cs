/*
 * Creates logging dummy transports: a transport is built from the login id alone, after a
 * non-empty check, and the password is never used. Calls through the UcpTransportFactory interface
 * pass from the explicit interface method to createUcpTransportBridge and then to the typed
 * createUcpTransport. The nested Configurator ignores its configuration map and returns a new
 * factory, and reaches its typed method through the same kind of chain. No state is shared, so
 * calls need no particular order.
 */
#pragma warning disable 109, 1591

namespace de.cyteren.integration.uci.v30.client.transport.logging
{
	/// <summary>
	/// The factory has no fields, so one instance can serve any number of createUcpTransport calls.
	/// </summary>
	public class LoggingDummyUcpTransportFactory : global::java.lang.Object, global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(24)]
		public LoggingDummyUcpTransportFactory() : base()
		{
		}

		/// <summary>
		/// The password argument is never read. For example, ("abc", null) yields a transport for
		/// "abc", and ("", "x") throws before any transport exists.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 180, 159, 16 })]
		public virtual global::de.cyteren.integration.uci.v30.client.transport.logging.LoggingDummyUcpTransport createUcpTransport(string loginId, string password)
		{
			global::de.cyteren.integration.uci.v30.client.transport.logging.LoggingDummyUcpTransport result = default(global::de.cyteren.integration.uci.v30.client.transport.logging.LoggingDummyUcpTransport);
			// Commons Lang's Validate.notEmpty throws NullPointerException for null and
			// IllegalArgumentException for "", both with the message "loginId=empty". A
			// whitespace-only id such as " " passes because it is not checked for blanks.
			org.apache.commons.lang3.Validate.notEmpty(
			 global::java.lang.CharSequence.Cast(loginId),
			 "loginId=empty",
			 new object[0]
			);

			// Each call builds a separate transport, and nothing is cached or reused between
			// calls.
			result = new global::de.cyteren.integration.uci.v30.client.transport.logging.LoggingDummyUcpTransport(loginId);
			return result;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable(24)]
		public virtual global::de.cyteren.integration.uci.v30.client.transport.UcpTransport createUcpTransportBridge(string str1, string str2)
		{
			// This widens the return type to UcpTransport. Because createUcpTransport is virtual,
			// a subclass override also changes what interface callers receive.
			return this.createUcpTransport(str1, str2);
		}

		[global::IKVM.Attributes.HideFromJava]
		global::de.cyteren.integration.uci.v30.client.transport.UcpTransport global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory.createUcpTransport(string loginId, string password)
		{
			// Callers holding the UcpTransportFactory interface arrive here and are routed through
			// the bridge to the typed method.
			return this.createUcpTransportBridge(loginId, password);
		}

		/// <summary>
		/// A configurator that builds factories from a string map, without reading any keys from
		/// it.
		/// </summary>
		[global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public)]
		[global::IKVM.Attributes.Implements(new string[]{"de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory$Configurator"})]
		[global::IKVM.Attributes.SourceFile("LoggingDummyUcpTransportFactory.java")]
		public class Configurator : global::java.lang.Object, global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory.Configurator
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]{"de.cyteren.integration.uci.v30.client.UciProxyConfigurationFailedException"})]
			[global::IKVM.Attributes.Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)Lde/cyteren/integration/uci/v30/client/transport/logging/LoggingDummyUcpTransportFactory;")]
			[global::IKVM.Attributes.LineNumberTable(64)]
			public virtual global::de.cyteren.integration.uci.v30.client.transport.logging.LoggingDummyUcpTransportFactory configureFromMap(global::java.util.Map configuration)
			{
				// The map is never read, so a null, empty or full map all give a new factory.
				// Nothing on this path throws the declared configuration exception.
				return new global::de.cyteren.integration.uci.v30.client.transport.logging.LoggingDummyUcpTransportFactory();
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(52)]
			public Configurator() : base()
			{
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.Throws(new string[]{"de.cyteren.integration.uci.v30.client.UciProxyConfigurationFailedException"})]
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Bridge | global::IKVM.Attributes.Modifiers.Synthetic)]
			[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::IKVM.Attributes.LineNumberTable(52)]
			public virtual global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory configureFromMapBridge(global::java.util.Map m)
			{
				// This widens the result to UcpTransportFactory by calling the virtual typed
				// configureFromMap.
				return this.configureFromMap(m);
			}

			[global::IKVM.Attributes.HideFromJava]
			global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory global::de.cyteren.integration.uci.v30.client.transport.UcpTransportFactory.Configurator.configureFromMap(global::java.util.Map __param0)
			{
				// Interface callers of Configurator.configureFromMap enter here and continue
				// through configureFromMapBridge.
				return this.configureFromMapBridge(__param0);
			}
		}
	}
}
