/*
 * Supplies a transport factory that needs no settings: each createUcpTransport call checks only
 * the login id and returns a new LoggingDummyUcpTransport bound to it. Its nested Configurator
 * ignores the configuration map and returns a fresh factory.
 */
namespace de.cyteren.integration.uci.v22.client.transport.logging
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
	
	#region uci.v22-logging-dummy-0.4, Version=0.4.0.0, Culture=neutral
	using de.cyteren.integration.uci.v22.client;
	#endregion
	
	
	
	public class LoggingDummyUcpTransportFactory : UcpTransportFactory
	{
		
		[LineNumberTable(26)]
		public LoggingDummyUcpTransportFactory()
		{
		}
		
		[LineNumberTable(new byte[] { 159, 183, 159, 16 })]
		public override UcpTransport createUcpTransport(string loginId, string password)
		{
			// The password is neither checked nor passed on; a null or empty loginId is rejected
			// by Validate before any transport is created.
			Validate.notEmpty(global::java.lang.CharSequence.Cast(loginId), "loginId=empty", new object[0]);
			return new LoggingDummyUcpTransport(loginId);
		}
		
		public class Configurator : global::java.lang.Object, UcpTransportFactory.Configurator
		{
			
			[Throws(new string[] { "de.cyteren.integration.uci.v22.client.UciProxyConfigurationFailedException" })]
			[Signature("(Ljava/util/Map<Ljava/lang/String;Ljava/lang/String;>;)Lde/cyteren/integration/uci/v22/client/transport/logging/LoggingDummyUcpTransportFactory;")]
			[LineNumberTable(68)]
			public virtual LoggingDummyUcpTransportFactory configureFromMap(global::java.util.Map configuration)
			{
				// The map is never read, so an empty or null map still yields a factory.
				return new LoggingDummyUcpTransportFactory();
			}
			
			[LineNumberTable(55)]
			public Configurator()
			{
			}
			
			/// <summary>
			/// Interface entry point; forwards to the typed overload so callers holding the
			/// concrete Configurator get a LoggingDummyUcpTransportFactory without a cast.
			/// </summary>
			UcpTransportFactory UcpTransportFactory.Configurator.configureFromMap(global::java.util.Map m)
			{
				return configureFromMap(m);
			}
		}
	}
}
