/*
 * Declares the redirect event service "ucp.v30.events.redirect", with one asynchronous void method
 * that delivers a list of redirect settings.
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
	/// Call redirections changed.
	/// </summary>
	[UciService("ucp.v30.events.redirect")]
	[RpcInterface("ucp.v30.events.redirect")]
	[RpcValueTranslation(version=30)]
	public interface UciRedirectEvents
	{
		/// <summary>
		/// The whole list arrives in one call. Signature marks its elements as RedirectSetting,
		/// which the raw C# List type does not show.
		/// </summary>
		[RpcAsynchronous]
		[Signature("(Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/RedirectSetting;>;)V")]
		void redirectSettingsChanged(global::java.util.List settings);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.events.redirect";
		}
	}
}
