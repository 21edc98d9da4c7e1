/*
 * Declares the user state part of the remote request API, bound to "ucp.v30.requests.userstate"
 * with version 30 values. It reads the user's state and name, and sets the do-not-disturb flag and
 * the chat presence message. Every method declares UciException.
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
	/// Presence and do-not-disturb of the user.
	/// </summary>
	[UciService("ucp.v30.requests.userstate")]
	[RpcInterface("ucp.v30.requests.userstate")]
	[RpcValueTranslation(version=30)]
	public interface UciUserStateRequests
	{
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		UserState getUserState();

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		string getUserName();

		/// <summary>
		/// Both setters return nothing, so callers learn of a rejected change only through
		/// UciException.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void setDoNotDisturbSetting(bool doNotDisturb);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void setChatPresenceMessage(string message);

		[HideFromJava]
		public static class __Fields
		{
			/// <summary>
			/// Must equal the service name in both attributes above.
			/// </summary>
			public const string SERVICE_NAME = "ucp.v30.requests.userstate";
		}
	}
}
