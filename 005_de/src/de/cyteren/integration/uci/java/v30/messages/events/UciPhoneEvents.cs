/*
 * Declares the phone event service, three void methods marked RpcAsynchronous that report phone
 * changes under the name "ucp.v30.events.phone". The same string is given to UciService, to
 * RpcInterface and to the SERVICE_NAME constant.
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
	/// The phones of the user changed.
	/// </summary>
	[UciService("ucp.v30.events.phone")]
	[RpcInterface("ucp.v30.events.phone")]
	[RpcValueTranslation(version=30)]
	public interface UciPhoneEvents
	{
		/// <summary>
		/// In C# the parameter is a raw java.util.List. The Signature attribute records its Java
		/// type as List&lt;String&gt;, so every element should be a string id.
		/// </summary>
		[RpcAsynchronous]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		void phonesChangedEvent(global::java.util.List phoneIds);

		[RpcAsynchronous]
		void primaryPhoneChangedEvent(string phoneId);

		[RpcAsynchronous]
		void newSoftPhoneRegisteredEvent(SoftPhoneRegistrationInfo info);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.events.phone";
		}
	}
}
