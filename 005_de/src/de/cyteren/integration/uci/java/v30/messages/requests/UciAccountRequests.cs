/*
 * Declares the account request service "ucp.v30.requests.account", with one synchronous query that
 * returns a bool. Unlike the event interfaces, it has no RpcAsynchronous mark and it declares
 * UciException.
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
	/// Account settings of the logged-in user.
	/// </summary>
	[UciService("ucp.v30.requests.account")]
	[RpcInterface("ucp.v30.requests.account")]
	[RpcValueTranslation(version=30)]
	public interface UciAccountRequests
	{
		/// <summary>
		/// Throws records UciException as a checked Java exception, so Java callers must catch or
		/// declare it; C# does not enforce this on .NET callers.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		bool getPasswordChangeRequired();

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.requests.account";
		}
	}
}
