/*
 * Declares the phone request service "ucp.v30.requests.phone". It lists phone ids, reads and sets
 * the primary phone id, lists available server addresses, and registers a SIP phone, returning a
 * SoftPhoneConfig.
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
	/// The phones of the user and the soft phone registration.
	/// </summary>
	[UciService("ucp.v30.requests.phone")]
	[RpcInterface("ucp.v30.requests.phone")]
	[RpcValueTranslation(version=30)]
	public interface UciPhoneRequests
	{
		/// <summary>
		/// Signature types the result as List&lt;String&gt;, so phone ids are strings.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		global::java.util.List getPhoneIds();

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		string getPrimaryPhoneId();

		/// <summary>
		/// Takes the same string id type that getPrimaryPhoneId returns, and returns nothing.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void setPrimaryPhoneId(string phoneId);

		/// <summary>
		/// Signature types this result as a List&lt;String&gt; as well.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		global::java.util.List getAvailableServerAddresses();

		/// <summary>
		/// Takes a SoftPhoneSetting and returns a SoftPhoneConfig, two different types.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		SoftPhoneConfig registerSipPhone(SoftPhoneSetting setting);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.requests.phone";
		}
	}
}
