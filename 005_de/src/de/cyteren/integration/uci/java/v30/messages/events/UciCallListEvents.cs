/*
 * Declares the call list callbacks: one for a new entry, one for an updated entry and one for
 * deleted entries, all void and marked RpcAsynchronous. The name "ucp.v30.events.calllist" appears
 * in both attributes and in SERVICE_NAME, so a rename touches all three.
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
	/// The call list changed.
	/// </summary>
	[UciService("ucp.v30.events.calllist")]
	[RpcInterface("ucp.v30.events.calllist")]
	[RpcValueTranslation(version=30)]
	public interface UciCallListEvents
	{
		[RpcAsynchronous]
		void newCallListEntry(CallListEntry entry);

		[RpcAsynchronous]
		void updatedCallListEntry(CallListEntry entry);

		/// <summary>
		/// Deletions carry only ids, as a List of String.
		/// </summary>
		[RpcAsynchronous]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		void deletedCallListEntries(global::java.util.List ids);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.events.calllist";
		}
	}
}
