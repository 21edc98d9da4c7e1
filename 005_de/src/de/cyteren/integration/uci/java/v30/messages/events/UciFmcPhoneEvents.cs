/*
 * Declares one void, RpcAsynchronous callback of the FMC phone events service, under a name
 * written in UciService, RpcInterface and SERVICE_NAME alike.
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
	/// The FMC phones changed.
	/// </summary>
	[UciService("ucp.v30.events.fmcphone")]
	[RpcInterface("ucp.v30.events.fmcphone")]
	[RpcValueTranslation(version=30)]
	public interface UciFmcPhoneEvents
	{
		/// <summary>
		/// The phones arrive together as one List whose elements the Signature types as FmcPhone,
		/// not as one call per phone.
		/// </summary>
		[RpcAsynchronous]
		[Signature("(Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/FmcPhone;>;)V")]
		void fmcPhonesChangedEvent(global::java.util.List fmcPhones);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.events.fmcphone";
		}
	}
}
