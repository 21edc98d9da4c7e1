/*
 * Declares the single callback of the conference call events service, which is void, marked
 * RpcAsynchronous and takes one ConferenceCall. The name "ucp.v30.events.conferencecall" stands in
 * UciService, RpcInterface and SERVICE_NAME alike, so a rename has to touch all three.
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
	/// Participant calls of a conference changed.
	/// </summary>
	[UciService("ucp.v30.events.conferencecall")]
	[RpcInterface("ucp.v30.events.conferencecall")]
	[RpcValueTranslation(version=30)]
	public interface UciConferenceCallEvents
	{
		[RpcAsynchronous]
		void receiveConferenceCallState(ConferenceCall call);

		/// <summary>
		/// HideFromJava keeps this constant holder out of the Java view of the interface.
		/// </summary>
		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.events.conferencecall";
		}
	}
}
