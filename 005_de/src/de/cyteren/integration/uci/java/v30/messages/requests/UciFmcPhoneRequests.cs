/*
 * Declares the FMC phone request service "ucp.v30.requests.fmcphone": it reads the list of
 * FmcPhone objects, saves one and deletes one, each call declaring UciException.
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
	/// The FMC phones of the user.
	/// </summary>
	[UciService("ucp.v30.requests.fmcphone")]
	[RpcInterface("ucp.v30.requests.fmcphone")]
	[RpcValueTranslation(version=30)]
	public interface UciFmcPhoneRequests
	{
		/// <summary>
		/// Signature types the raw List as List&lt;FmcPhone&gt;; the method takes no parameter.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/FmcPhone;>;")]
		global::java.util.List getFmcPhones();

		/// <summary>
		/// saveFmcPhone returns an FmcPhone, while deleteFmcPhone takes the whole object, not an
		/// id, and returns nothing.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		FmcPhone saveFmcPhone(FmcPhone fmcPhone);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void deleteFmcPhone(FmcPhone fmcPhone);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.requests.fmcphone";
		}
	}
}
