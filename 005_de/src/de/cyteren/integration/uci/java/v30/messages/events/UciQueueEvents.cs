/*
 * Declares the queue event service "ucp.v30.events.queue": eight void methods, each marked
 * RpcAsynchronous, that report queue settings, agent state, group membership, queue calls and
 * statistics. The name string appears in both interface attributes and again in SERVICE_NAME.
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
	/// Call queues, their calls and agents changed.
	/// </summary>
	[UciService("ucp.v30.events.queue")]
	[RpcInterface("ucp.v30.events.queue")]
	[RpcValueTranslation(version=30)]
	public interface UciQueueEvents
	{
		/// <summary>
		/// Signature gives the raw List its Java element type, QueueSetting, which the C# parameter
		/// type does not show.
		/// </summary>
		[RpcAsynchronous]
		[Signature("(Ljava/util/List<Lde/cyteren/integration/uci/java/v30/types/QueueSetting;>;)V")]
		void queueSettingsChanged(global::java.util.List settings);

		/// <summary>
		/// queueAccountId is a boxed java.lang.Integer rather than int, so the language allows null
		/// here. The same holds in queueAgentChangedEvent and queueGroupChangedEvent.
		/// </summary>
		[RpcAsynchronous]
		void queueSettingChanged(global::java.lang.Integer queueAccountId);

		[RpcAsynchronous]
		void queueAgentStateChanged(QueueAgentState state);

		[RpcAsynchronous]
		void queueAgentChangedEvent(global::java.lang.Integer queueAccountId);

		[RpcAsynchronous]
		void queueGroupChangedEvent(bool added, global::java.lang.Integer queueAccountId);

		[RpcAsynchronous]
		void queueCallEvent(UciQueueCall call);

		/// <summary>
		/// The order is oldId, then newId. Both are strings, so swapping the arguments still
		/// compiles but reverses the change.
		/// </summary>
		[RpcAsynchronous]
		void queueCallChangedIdEvent(string oldId, string newId);

		[RpcAsynchronous]
		void queueStatisticsEvent(QueueStatistics statistics);

		[HideFromJava]
		public static class __Fields
		{
			public const string SERVICE_NAME = "ucp.v30.events.queue";
		}
	}
}
