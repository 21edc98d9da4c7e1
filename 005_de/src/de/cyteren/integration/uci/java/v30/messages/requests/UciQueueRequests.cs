/*
 * Declares the queue part of the remote request API. The UciService and RpcInterface attributes
 * bind UciQueueRequests to "ucp.v30.requests.queue", and RpcValueTranslation ties the values it
 * exchanges to version 30. Callers can read queue settings, queued calls, agents and statistics,
 * and can take over a queued caller. Every method declares UciException in its Throws attribute.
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
	/// Call queues: settings, calls, agents and statistics.
	/// </summary>
	[UciService("ucp.v30.requests.queue")]
	[RpcInterface("ucp.v30.requests.queue")]
	[RpcValueTranslation(version=30)]
	public interface UciQueueRequests
	{
		/// <summary>
		/// The .NET return type is a raw java.util.List. The Signature attribute keeps the Java
		/// element type, QueueSetting, so callers have to cast each element.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/QueueSetting;>;")]
		global::java.util.List getQueueSettings();

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("()Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/UciQueueCall;>;")]
		global::java.util.List getQueueCalls();

		/// <summary>
		/// Agents and statistics are looked up by the int queueAccountId, which is the same key
		/// that grabQueueCaller takes.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		[Signature("(I)Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/QueueAgentState;>;")]
		global::java.util.List getQueueAgents(int queueAccountId);

		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		QueueStatistics getQueueStatistics(int queueAccountId);

		/// <summary>
		/// Takes a queue id, a phone id and a call id and returns nothing, so a failure reaches the
		/// caller only as a UciException.
		/// </summary>
		[Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void grabQueueCaller(int queueAccountId, string phoneId, string callId);

		[HideFromJava]
		public static class __Fields
		{
			/// <summary>
			/// Repeats the service name from both attributes above, so a rename has to change all
			/// three.
			/// </summary>
			public const string SERVICE_NAME = "ucp.v30.requests.queue";
		}
	}
}
