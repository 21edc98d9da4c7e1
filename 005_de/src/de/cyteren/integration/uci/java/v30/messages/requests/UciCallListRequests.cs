/*
 * Declares the call list request service "ucp.v30.requests.calllist". One query returns a CallList
 * page filtered and sorted by its arguments; the other methods act on single entries by string id,
 * and deleteCallListEntries takes a list of ids. Each method declares UciException.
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
	/// The call list: pages of entries, comments, call-back marks, deletion.
	/// </summary>
	[UciService("ucp.v30.requests.calllist")]
	[RpcInterface("ucp.v30.requests.calllist")]
	[RpcValueTranslation(version=30)]
	public interface UciCallListRequests
	{
		/// <summary>
		/// endDate comes before startDate here, the reverse of getMonitorList, so positional
		/// arguments are easy to swap. startOffset and requestCount are plain int and cannot be
		/// null, while the Date, enum and string filters are references.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		CallList getCallList(global::java.util.Date endDate, global::java.util.Date startDate, CallListEntryDirection direction, CallListEntryResult result, string groupId, CallListEntryProperties orderBy, OrderDirection orderDirection, int startOffset, int requestCount);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void deleteCallListEntry(string id);

		/// <summary>
		/// Signature types the ids as List&lt;String&gt;, the bulk form of deleteCallListEntry.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("(Ljava/util/List<Ljava/lang/String;>;)V")]
		void deleteCallListEntries(global::java.util.List ids);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void setCallListEntryComment(string id, string comment);

		/// <summary>
		/// A separate method from setCallListEntryComment; it takes only the entry id.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void clearCallListEntryComment(string id);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void setCallListEntryCalledBack(string id, bool calledBack);

		/// <summary>
		/// Takes the entry id, a phone id and a call id, and returns a string, matching the shape
		/// of placeCallWithPhone in the call service.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		string placeCallbackCallWithPhone(string id, string phoneId, string callId);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.requests.calllist";
		}
	}
}
