/*
 * Declares the voicemail part of the remote request API, bound to
 * "ucp.v30.requests.voicemaillist". Unlike the other request interfaces, its RpcValueTranslation
 * also sets automaticFileTransfer=true. Callers list mailboxes, page through a VoicemailList,
 * fetch a recording as a File or as a URL string, delete or move entries singly or in batches, and
 * start playback calls. Every method declares UciException.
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
	/// Voicemail boxes and messages.
	/// </summary>
	[UciService("ucp.v30.requests.voicemaillist")]
	[RpcInterface("ucp.v30.requests.voicemaillist")]
	[RpcValueTranslation(version=30, automaticFileTransfer=true)]
	public interface UciVoicemailListRequests
	{
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/Mailbox;>;")]
		global::java.util.List getMailboxes();

		/// <summary>
		/// endDate comes before startDate in the parameter list, so positional callers must keep
		/// that order. The remaining arguments pick a mailbox and folder, a sort key and direction,
		/// and an offset and a count.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		VoicemailList getVoicemailList(global::java.util.Date endDate, global::java.util.Date startDate, string mailboxId, VoicemailListEntryFolder folder, VoicemailListEntryProperties orderBy, OrderDirection orderDirection, int startOffset, int requestCount);

		/// <summary>
		/// Returns a java.io.File, whereas getVoicemailFileUrl takes the same id and returns a
		/// string instead.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		global::java.io.File getVoicemailFile(string id);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		string getVoicemailFileUrl(string id);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void deleteVoicemailListEntry(string id);

		/// <summary>
		/// The batch form takes a raw List of String ids, as the Signature attribute records.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		void deleteVoicemailListEntries(global::java.util.List ids);

		/// <summary>
		/// The single move returns a string, while moveVoicemailListEntries returns a raw List of
		/// VoicemailListEntryMovedData.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		string moveVoicemailListEntry(string id, VoicemailListEntryFolder folder);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;Lde/cyteren/integration/uci/java/v30/values/VoicemailListEntryFolder;)Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/VoicemailListEntryMovedData;>;")]
		global::java.util.List moveVoicemailListEntries(global::java.util.List ids, VoicemailListEntryFolder folder);

		/// <summary>
		/// The four call methods cover each pairing of target (mailbox id or voicemail id) with how
		/// to reach the user (phone id or number).
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void callMailboxWithPhone(string mailboxId, string phoneId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void callMailboxWithNumber(string mailboxId, string number);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void callVoicemailWithPhone(string voicemailId, string phoneId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void callVoicemailWithNumber(string voicemailId, string number);

		[HideFromJava]
		public static class __Fields
		{
			/// <summary>
			/// Must equal the service name in both attributes above.
			/// </summary>
			public const string SERVICE_NAME = "ucp.v30.requests.voicemaillist";
		}
	}
}
