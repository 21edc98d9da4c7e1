/*
 * Builds direct UCP transports that all carry one validated application name. The nested
 * Configurator reads that name from a Java configuration map and passes it to the constructor,
 * which checks it once. createUcpTransport then checks each login's credentials and hands name,
 * login and password to a new DirectUcpTransport.
 */
using IKVM.Attributes;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using de.cyteren.integration.uci.v30.client;
using org.apache.commons.lang3;

namespace de.cyteren.integration.uci.v30.client.transport.direct
{
	public partial class DirectUcpTransportFactory : UcpTransportFactory
	{
		public const string APPLICATION_NAME_PROPERTY = "directUcpTransportFactory.applicationName";

		private readonly string applicationName;

		public class Configurator : global::java.lang.Object, UcpTransportFactory.Configurator
		{
			public virtual DirectUcpTransportFactory configureFromMap(global::java.util.Map configuration) 
			{
				// A missing key and an empty value both lead to the configuration failure below. A
				// non-empty name containing, say, a space still reaches the constructor and fails
				// there with IllegalArgumentException instead.
				string text = (string)configuration.get((object)DirectUcpTransportFactory.APPLICATION_NAME_PROPERTY);
				if (StringUtils.isEmpty((global::java.lang.CharSequence)text))
				{
					UciProxyConfigurationFailedException ex = new UciProxyConfigurationFailedException("configuration property directUcpTransportFactory.applicationName is not set");
					throw ex;
				}
				return new DirectUcpTransportFactory(text);
			}

			[HideFromJava, EditorBrowsable(EditorBrowsableState.Never)]
			UcpTransportFactory UcpTransportFactory.Configurator.configureFromMap(global::java.util.Map map)
			{
				return configureFromMap(map);
			}
		}

		public DirectUcpTransportFactory(string applicationName)
		{
			string text = applicationName;
			Validate.notEmpty((global::java.lang.CharSequence)text, "applicationName=empty", new object[0]);
			// \A and \z anchor the pattern to the whole string, which may hold only ASCII letters,
			// digits, underscore, hyphen and dot. For example, "app-1.test" passes and "app 1"
			// fails.
			if (!global::java.lang.String.instancehelper_matches(applicationName, "\\A[\\-\\w\\.]+\\z"))
			{
				throw new global::java.lang.IllegalArgumentException("applicationName must not contain any characters other than word charactrs, the hyphen and the dot");
			}
			this.applicationName = applicationName;
		}

		public override UcpTransport createUcpTransport(string loginId, string password)
		{
			string text = loginId;
			Validate.notEmpty((global::java.lang.CharSequence)text, "loginId=empty", new object[0]);
			// Only null is rejected for the password, so an empty password passes through to the
			// transport.
			Validate.notNull((object)password, "password=null", new object[0]);
			return new DirectUcpTransport(applicationName, loginId, password);
		}
	}
}
