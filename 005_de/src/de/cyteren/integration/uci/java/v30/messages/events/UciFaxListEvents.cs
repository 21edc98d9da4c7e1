/*
 * Declares the fax list callbacks, all void and RpcAsynchronous: a new entry arrives whole, while
 * deletions and moves arrive as lists. The service name sits in both attributes and in
 * SERVICE_NAME.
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
	/// The fax list changed.
	/// </summary>
	[UciService("ucp.v30.events.faxlist")]
	[RpcInterface("ucp.v30.events.faxlist")]
	[RpcValueTranslation(version=30)]
	public interface UciFaxListEvents
	{
		[RpcAsynchronous]
		void newFaxListEntry(FaxListEntry entry);

		/// <summary>
		/// Only ids are sent, typed by the Signature as a List of String.
		/// </summary>
		[RpcAsynchronous]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		void deletedFaxListEntries(global::java.util.List ids);

		/// <summary>
		/// Moves come as a List of FaxListEntryMovedData, per the Signature.
		/// </summary>
		[RpcAsynchronous]
		[Signature("(Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/FaxListEntryMovedData;>;)V")]
		void movedFaxListEntries(global::java.util.List movedData);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.events.faxlist";
		}
	}
}
