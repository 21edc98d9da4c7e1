/*
 * Declares two void, RpcAsynchronous callbacks of the CCBS events service: one takes a CcbsCall
 * and the other a CcbsAccountState. The service name string occurs in UciService, RpcInterface and
 * SERVICE_NAME.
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
	/// CCBS requests changed.
	/// </summary>
	[UciService("ucp.v30.events.ccbscall")]
	[RpcInterface("ucp.v30.events.ccbscall")]
	[RpcValueTranslation(version=30)]
	public interface UciCcbsCallEvents
	{
		[RpcAsynchronous]
		void receiveCcbsCallState(CcbsCall call);

		/// <summary>
		/// Reports the account state as its own value, apart from any single CcbsCall.
		/// </summary>
		[RpcAsynchronous]
		void receiveCcbsAccountState(CcbsAccountState state);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.events.ccbscall";
		}
	}
}
