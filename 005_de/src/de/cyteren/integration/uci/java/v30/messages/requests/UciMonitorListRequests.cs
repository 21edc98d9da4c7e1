/*
 * Declares the monitor list request service "ucp.v30.requests.monitorlist": a paged MonitorList
 * query, file and URL access for each entry id, and deletion of one or many entries.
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
	/// The list of recorded calls.
	/// </summary>
	[UciService("ucp.v30.requests.monitorlist")]
	[RpcInterface("ucp.v30.requests.monitorlist")]
	[RpcValueTranslation(version=30)]
	public interface UciMonitorListRequests
	{
		/// <summary>
		/// startDate comes first here, the reverse of getCallList and getFaxList. There are no
		/// folder, direction or group filters; startOffset and requestCount are plain ints.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		MonitorList getMonitorList(global::java.util.Date startDate, global::java.util.Date endDate, MonitorListEntryProperties orderBy, OrderDirection orderDirection, int startOffset, int requestCount);

		/// <summary>
		/// Returns a java.io.File. This interface's RpcValueTranslation gives only version=30,
		/// without the automaticFileTransfer setting used by the fax services.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		global::java.io.File getMonitorFile(string id);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		string getMonitorFileUrl(string id);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void deleteMonitorListEntry(string id);

		/// <summary>
		/// Signature types the ids as List&lt;String&gt;.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		void deleteMonitorListEntries(global::java.util.List ids);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.requests.monitorlist";
		}
	}
}
