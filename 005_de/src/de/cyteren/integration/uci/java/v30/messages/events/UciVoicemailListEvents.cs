/*
 * Declares the voicemail list event service "ucp.v30.events.voicemaillist", with three
 * asynchronous void methods. One passes a single new entry; the other two pass lists, of string
 * ids for deletions and of VoicemailListEntryMovedData for moves.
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
	/// The voicemail list changed.
	/// </summary>
	[UciService("ucp.v30.events.voicemaillist")]
	[RpcInterface("ucp.v30.events.voicemaillist")]
	[RpcValueTranslation(version=30)]
	public interface UciVoicemailListEvents
	{
		[RpcAsynchronous]
		void newVoicemailListEntry(VoicemailListEntry entry);

		/// <summary>
		/// Deleted entries are sent as ids only, typed List&lt;String&gt; by the Signature
		/// attribute.
		/// </summary>
		[RpcAsynchronous]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		void deletedVoicemailListEntries(global::java.util.List ids);

		/// <summary>
		/// Unlike deletions, moves carry VoicemailListEntryMovedData objects rather than bare ids,
		/// per Signature.
		/// </summary>
		[RpcAsynchronous]
		[Signature("(Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/VoicemailListEntryMovedData;>;)V")]
		void movedVoicemailListEntries(global::java.util.List movedData);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.events.voicemaillist";
		}
	}
}
