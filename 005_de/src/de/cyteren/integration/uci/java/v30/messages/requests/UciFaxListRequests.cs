/*
 * Declares the fax list request service "ucp.v30.requests.faxlist", which pages fax entries,
 * fetches their files, and moves and deletes them. Its RpcValueTranslation also sets
 * automaticFileTransfer=true; this interface returns a java.io.File from getFaxFile.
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
	/// The fax list: pages of entries, files, moving and deleting.
	/// </summary>
	[UciService("ucp.v30.requests.faxlist")]
	[RpcInterface("ucp.v30.requests.faxlist")]
	[RpcValueTranslation(version=30, automaticFileTransfer=true)]
	public interface UciFaxListRequests
	{
		/// <summary>
		/// Unlike getCallList, there is no direction or result filter but a FaxListEntryFolder.
		/// endDate again precedes startDate, and startOffset and requestCount are non-nullable
		/// ints.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		FaxList getFaxList(global::java.util.Date endDate, global::java.util.Date startDate, FaxListEntryFolder folder, string groupId, FaxListEntryProperties orderBy, OrderDirection orderDirection, int startOffset, int requestCount);

		/// <summary>
		/// getFaxFile returns the fax as a java.io.File, while getFaxFileUrl returns a string for
		/// the same kind of id.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		global::java.io.File getFaxFile(string id);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		string getFaxFileUrl(string id);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void deleteFaxListEntry(string id);

		/// <summary>
		/// Signature types the ids as List&lt;String&gt;.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		void deleteFaxListEntries(global::java.util.List ids);

		/// <summary>
		/// Returns a string for the one moved entry, while the bulk form below returns objects.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		string moveFaxListEntry(string id, FaxListEntryFolder folder);

		/// <summary>
		/// Signature types both lists: ids go in as List&lt;String&gt;, and a
		/// List&lt;FaxListEntryMovedData&gt; comes out. One folder applies to all the ids.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;Lde/cyteren/integration/uci/java/v30/values/FaxListEntryFolder;)Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/FaxListEntryMovedData;>;")]
		global::java.util.List moveFaxListEntries(global::java.util.List ids, FaxListEntryFolder folder);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.requests.faxlist";
		}
	}
}
