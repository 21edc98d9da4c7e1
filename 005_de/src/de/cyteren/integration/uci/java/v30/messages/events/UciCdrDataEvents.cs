/*
 * Declares the two callbacks of the CDR data events service, both void and marked RpcAsynchronous,
 * under a name repeated in both attributes and in SERVICE_NAME.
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
	/// Call detail records of running and ended calls.
	/// </summary>
	[UciService("ucp.v30.events.cdrdata")]
	[RpcInterface("ucp.v30.events.cdrdata")]
	[RpcValueTranslation(version=30)]
	public interface UciCdrDataEvents
	{
		[RpcAsynchronous]
		void callCdrEvent(CdrDataInfo info);

		/// <summary>
		/// Takes the same CdrDataInfo payload as callCdrEvent, with a CdrUpdateType value passed
		/// ahead of it.
		/// </summary>
		[RpcAsynchronous]
		void callCdrUpdatedEvent(CdrUpdateType type, CdrDataInfo info);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.events.cdrdata";
		}
	}
}
