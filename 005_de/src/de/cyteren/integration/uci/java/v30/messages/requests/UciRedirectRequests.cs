/*
 * Declares the redirect part of the remote request API. It is bound to "ucp.v30.requests.redirect"
 * and tied to version 30 values. A caller reads RedirectSetting objects filtered and sorted by the
 * given arguments, then writes them back one at a time or as a list. Every method declares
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
	/// Call redirections of the user and the groups.
	/// </summary>
	[UciService("ucp.v30.requests.redirect")]
	[RpcInterface("ucp.v30.requests.redirect")]
	[RpcValueTranslation(version=30)]
	public interface UciRedirectRequests
	{
		/// <summary>
		/// Returns a raw List whose elements are RedirectSetting, as the Signature attribute
		/// records. The type and groupId arguments select which settings are returned, and orderBy
		/// with orderDirection sets the sort.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("(Lde/cyteren/integration/uci/java/v30/values/RedirectSettingType;Ljava/lang/String;Lde/cyteren/integration/uci/java/v30/values/RedirectSettingProperties;Lde/cyteren/integration/uci/java/v30/values/OrderDirection;)Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/RedirectSetting;>;")]
		global::java.util.List getRedirectSettings(RedirectSettingType type, string groupId, RedirectSettingProperties orderBy, OrderDirection orderDirection);

		/// <summary>
		/// Writes a single setting. setRedirectSettings below takes a raw List of RedirectSetting
		/// for the same work in one call.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void setRedirectSetting(RedirectSetting setting);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("(Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/RedirectSetting;>;)V")]
		void setRedirectSettings(global::java.util.List settings);

		[HideFromJava]
		public static class __Fields
		{
			/// <summary>
			/// Must equal the name in the UciService and RpcInterface attributes above.
			/// </summary>
			public const string SERVICE_NAME = "ucp.v30.requests.redirect";
		}
	}
}
