/*
 * Declares the function key request service "ucp.v30.requests.functionkey". It lists FunctionKey
 * objects, presses a key by id, and reads call info, an image and redirect settings for a key. It
 * also runs searches: the four search methods each take a caller-supplied searchId, the same kind
 * of string that terminateSearchRequest takes.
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
	/// Function keys: the user's keys, pressing them, and searching for keys.
	/// </summary>
	[UciService("ucp.v30.requests.functionkey")]
	[RpcInterface("ucp.v30.requests.functionkey")]
	[RpcValueTranslation(version=30)]
	public interface UciFunctionKeyRequests
	{
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/FunctionKey;>;")]
		global::java.util.List getFunctionKeys();

		/// <summary>
		/// pressKey is overloaded. One form takes only the key id, and the one below adds a string
		/// parameter.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void pressKey(string keyId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void pressKey(string keyId, string parameter);

		/// <summary>
		/// Signature types the result as List&lt;CallInfo&gt;.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("(Ljava/lang/String;)Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/CallInfo;>;")]
		global::java.util.List getCallInfoForKey(string keyId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		Image getImageForKey(string keyId);

		/// <summary>
		/// Returns RedirectSetting objects, the same element type that redirectSettingsChanged
		/// carries in the redirect events.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("(Ljava/lang/String;)Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/RedirectSetting;>;")]
		global::java.util.List getRedirectSettingsForKey(string keyId);

		/// <summary>
		/// Each search returns a FunctionKeySearchResult and differs from the others only in its
		/// first argument: a free term, an email, a jabber id or an account id.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		FunctionKeySearchResult searchFunctionKeys(string term, string searchId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		FunctionKeySearchResult searchFunctionKeysByEmail(string email, string searchId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		FunctionKeySearchResult searchFunctionKeysByJabberId(string jabberId, string searchId);

		/// <summary>
		/// accountId is a java.lang.Integer, not int, so the language permits null here.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		FunctionKeySearchResult searchFunctionKeysByAccountId(global::java.lang.Integer accountId, string searchId);

		/// <summary>
		/// Takes the searchId that was passed to a search method, and returns nothing.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void terminateSearchRequest(string searchId);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.requests.functionkey";
		}
	}
}
