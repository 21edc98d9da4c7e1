/*
 * Declares three void, RpcAsynchronous callbacks of the function key events service, which take
 * one key, a list of keys, or the id of a search. The name string is repeated in both attributes
 * and in SERVICE_NAME.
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
	/// Function keys changed, or a key search ended.
	/// </summary>
	[UciService("ucp.v30.events.functionkey")]
	[RpcInterface("ucp.v30.events.functionkey")]
	[RpcValueTranslation(version=30)]
	public interface UciFunctionKeyEvents
	{
		[RpcAsynchronous]
		void receiveFunctionKeyState(FunctionKey key);

		/// <summary>
		/// Several keys arrive in one List, typed by the Signature as FunctionKey.
		/// </summary>
		[RpcAsynchronous]
		[Signature("(Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/FunctionKey;>;)V")]
		void functionKeysChanged(global::java.util.List keys);

		/// <summary>
		/// Gets only the search id as a string, with no keys.
		/// </summary>
		[RpcAsynchronous]
		void functionKeySearchTerminates(string searchId);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.events.functionkey";
		}
	}
}
