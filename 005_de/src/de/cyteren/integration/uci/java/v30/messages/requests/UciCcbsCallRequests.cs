/*
 * Declares the ccbs call request service "ucp.v30.requests.ccbscall": two synchronous methods
 * keyed by a call id, each declaring UciException.
 */
using IKVM.Attributes;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.java.v30.values;
using RpcAsynchronous = de.cyteren.com.rpc.annotation.RpcAsynchronousAttribute;
using RpcInterface = de.cyteren.com.rpc.annotation.RpcInterfaceAttribute;
using RpcValueTranslation = de.cyteren.com.rpc.annotation.RpcValueTranslationAttribute;
using UciService = de.cyteren.integration.uci.java.v30.UciService;

namespace de.cyteren.integration.uci.java.v30.messages.requests
{
	/// <summary>
	/// Call completion on busy subscriber.
	/// </summary>
	[UciService("ucp.v30.requests.ccbscall")]
	[RpcInterface("ucp.v30.requests.ccbscall")]
	[RpcValueTranslation(version=30)]
	public interface UciCcbsCallRequests
	{
		/// <summary>
		/// Returns a bool for the given call id, while removeAvailableCcbs for the same kind of id
		/// returns nothing.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		bool ccbs(string callId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void removeAvailableCcbs(string callId);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.requests.ccbscall";
		}
	}
}
