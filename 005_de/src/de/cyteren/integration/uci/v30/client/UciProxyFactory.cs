/*
 * Builds UCI proxies from a transport factory. Each createUciProxy call makes a new transport for
 * the login, wraps it in its own connection manager and service facade, and returns the proxy that
 * joins the two; proxies share nothing but the factory.
 */
using System.Runtime.CompilerServices;
using de.cyteren.integration.uci.v30.client.impl;
using de.cyteren.integration.uci.v30.client.transport;
using IKVM.Attributes;
using org.apache.commons.lang3;

namespace de.cyteren.integration.uci.v30.client
{
	/// <summary>
	/// Public entry point: holds the transport factory and creates one proxy per login, each with
	/// its own transport and connection manager.
	/// </summary>
	public class UciProxyFactory : global::java.lang.Object
	{
		private UcpTransportFactory ucpTransportFactory;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private UciProxyFactory(UcpTransportFactory ucpTransportFactory)
		{
			// A null factory is refused here, so createUciProxy can rely on having one.
			Validate.notNull((object)ucpTransportFactory, "ucpTransportFactory=null", new object[0]);
			this.ucpTransportFactory = ucpTransportFactory;
		}

		/// <summary>
		/// The only way to get a factory, since the constructor is private.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static UciProxyFactory createWithTransportFactory(UcpTransportFactory ucpTransportFactory)
		{
			return new UciProxyFactory(ucpTransportFactory);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual UciProxy createUciProxy(string loginId, string password)
		{
			Validate.notEmpty(global::java.lang.CharSequence.Cast(loginId), "loginId=empty", new object[0]);
			// The password may be empty, but not null.
			Validate.notNull((object)password, "password=null", new object[0]);
			UcpTransport transport = this.ucpTransportFactory.createUcpTransport(loginId, password);
			UcpConnectionManager connectionManager = new UcpConnectionManager(transport);
			UciServiceRequestsFacade serviceRequests = new UciServiceRequestsFacade(connectionManager);
			return new UciProxyFacade(connectionManager, serviceRequests);
		}
	}
}
