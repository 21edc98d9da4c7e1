/*
 * Declares the three callbacks of the call events service, each returning nothing and marked
 * RpcAsynchronous. The service name is written three times, in UciService, RpcInterface and
 * SERVICE_NAME, so renaming it means changing all three.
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
	/// Calls of the user changed.
	/// </summary>
	[UciService("ucp.v30.events.call")]
	[RpcInterface("ucp.v30.events.call")]
	[RpcValueTranslation(version=30)]
	public interface UciCallEvents
	{
		[RpcAsynchronous]
		void receiveCallState(Call call);

		/// <summary>
		/// Carries a CallIdChanges value rather than a whole Call.
		/// </summary>
		[RpcAsynchronous]
		void callChangesIdEvent(CallIdChanges changes);

		[RpcAsynchronous]
		void newMessageWaitingIndicationEvent(MessageWaitingIndicationInfo info);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.events.call";
		}
	}
}
