/*
 * Declares the fax request service "ucp.v30.requests.fax". It lists fax ids, reads a fax's state,
 * and sends a fax with text and PDF java.io.File arguments. automaticFileTransfer=true is set
 * alongside version 30.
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
	/// Sending faxes and their state.
	/// </summary>
	[UciService("ucp.v30.requests.fax")]
	[RpcInterface("ucp.v30.requests.fax")]
	[RpcValueTranslation(version=30, automaticFileTransfer=true)]
	public interface UciFaxRequests
	{
		/// <summary>
		/// Signature types the result as List&lt;String&gt;; the ids are strings, as getFaxState
		/// expects.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		global::java.util.List getFaxIds();

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		Fax getFaxState(string faxId);

		/// <summary>
		/// sendFax returns a string, while sendFaxAsync takes the same four arguments but returns
		/// void. Neither carries RpcAsynchronous, and both declare UciException.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		string sendFax(string number, string faxId, global::java.io.File text, global::java.io.File pdf);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void sendFaxAsync(string number, string faxId, global::java.io.File text, global::java.io.File pdf);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.requests.fax";
		}
	}
}
