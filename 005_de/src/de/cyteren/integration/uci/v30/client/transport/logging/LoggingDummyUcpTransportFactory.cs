/*
 * Supplies LoggingDummyUcpTransport instances that need no settings. The Configurator ignores its
 * map and returns a new factory, and createUcpTransport checks only the login id before building a
 * transport from it.
 */
using IKVM.Attributes;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using de.cyteren.integration.uci.v30.client;
using org.apache.commons.lang3;

namespace de.cyteren.integration.uci.v30.client.transport.logging
{
	public class LoggingDummyUcpTransportFactory : UcpTransportFactory
	{
		public class Configurator : global::java.lang.Object, UcpTransportFactory.Configurator
		{
			public virtual LoggingDummyUcpTransportFactory configureFromMap(global::java.util.Map configuration) 
			{
				return new LoggingDummyUcpTransportFactory();
			}

			[HideFromJava, EditorBrowsable(EditorBrowsableState.Never)]
			UcpTransportFactory UcpTransportFactory.Configurator.configureFromMap(global::java.util.Map map)
			{
				return configureFromMap(map);
			}
		}

		public LoggingDummyUcpTransportFactory() 
		{
		}

		public override UcpTransport createUcpTransport(string loginId, string password)
		{
			string text = loginId;
			Validate.notEmpty((global::java.lang.CharSequence)text, "loginId=empty", new object[0]);
			// The password is neither validated nor passed on, so a null password is accepted
			// here, unlike in the direct and XMPP factories.
			return new LoggingDummyUcpTransport(loginId);
		}
	}
}
