/*
 * Declares the group request service "ucp.v30.requests.group", with one synchronous method that
 * returns group settings. Like the other request methods, it declares UciException.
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
	/// Groups of the user.
	/// </summary>
	[UciService("ucp.v30.requests.group")]
	[RpcInterface("ucp.v30.requests.group")]
	[RpcValueTranslation(version=30)]
	public interface UciGroupRequests
	{
		/// <summary>
		/// Signature types the raw List as List&lt;GroupSetting&gt;; the method takes no parameter.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/GroupSetting;>;")]
		global::java.util.List getGroupSettings();

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.requests.group";
		}
	}
}
