/*
 * Declares the single void, RpcAsynchronous callback of the group events service; the service name
 * appears in UciService, RpcInterface and SERVICE_NAME.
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
	/// Groups of the user changed.
	/// </summary>
	[UciService("ucp.v30.events.group")]
	[RpcInterface("ucp.v30.events.group")]
	[RpcValueTranslation(version=30)]
	public interface UciGroupEvents
	{
		/// <summary>
		/// All settings come in one List that the Signature types as GroupSetting, rather than one
		/// call per group.
		/// </summary>
		[RpcAsynchronous]
		[Signature("(Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/GroupSetting;>;)V")]
		void groupSettingsChanged(global::java.util.List settings);

		/// <summary>
		/// Hidden from Java, this holds the service name for .NET code.
		/// </summary>
		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.events.group";
		}
	}
}
