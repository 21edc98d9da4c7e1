/*
 * Declares the system event service "ucp.v30.events.system", with one asynchronous void method
 * that passes a GlobalLineConfiguration. RpcValueTranslation sets version 30, as on the other
 * services.
 */
using IKVM.Attributes;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.java.v30.values;
using RpcAsynchronous = de.cyteren.com.rpc.annotation.RpcAsynchronousAttribute;
using RpcInterface = de.cyteren.com.rpc.annotation.RpcInterfaceAttribute;
using RpcValueTranslation = de.cyteren.com.rpc.annotation.RpcValueTranslationAttribute;
using UciService = de.cyteren.integration.uci.java.v30.UciService;

namespace de.cyteren.integration.uci.java.v30.messages.events
{
	/// <summary>
	/// Facts about the server changed.
	/// </summary>
	[UciService("ucp.v30.events.system")]
	[RpcInterface("ucp.v30.events.system")]
	[RpcValueTranslation(version=30)]
	public interface UciSystemEvents
	{
		/// <summary>
		/// Being void and marked RpcAsynchronous, this call gives no return value back to the
		/// sender.
		/// </summary>
		[RpcAsynchronous]
		void receiveGlobalLineConfigChange(GlobalLineConfiguration configuration);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.events.system";
		}
	}
}
