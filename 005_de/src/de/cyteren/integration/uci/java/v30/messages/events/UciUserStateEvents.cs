/*
 * Declares the user state event service "ucp.v30.events.userstate", whose single method hands a
 * UserState object to the receiver. The nested __Fields class carries HideFromJava, so its name
 * constant is visible to .NET code but hidden from Java.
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
	/// Presence and telephony state of the user changed.
	/// </summary>
	[UciService("ucp.v30.events.userstate")]
	[RpcInterface("ucp.v30.events.userstate")]
	[RpcValueTranslation(version=30)]
	public interface UciUserStateEvents
	{
		/// <summary>
		/// Takes one UserState per call and returns nothing, so the sender gets no result back.
		/// </summary>
		[RpcAsynchronous]
		void userStateChanged(UserState state);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.events.userstate";
		}
	}
}
