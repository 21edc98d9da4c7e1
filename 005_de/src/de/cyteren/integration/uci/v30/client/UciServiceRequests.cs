/*
 * Declares the service half of a UCI proxy. Every method but unsubscibeEvents declares
 * UciException. The generic signatures tie each listener, or each returned proxy, to the type of
 * the service interface class that comes with it.
 */
namespace de.cyteren.integration.uci.v30.client
{
	/// <summary>
	/// The service half of a UCI proxy: which events and request services the server provides,
	/// event subscriptions, and proxies for the request interfaces.
	/// </summary>
	public interface UciServiceRequests
	{
		/// <summary>
		/// Returns a List of String service names.
		/// </summary>
		[global::IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[global::IKVM.Attributes.Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		global::java.util.List getProvidedEvents();

		/// <summary>
		/// Asks by service name, not by interface class.
		/// </summary>
		[global::IKVM.Attributes.Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		bool providesEvents(string serviceName);

		[global::IKVM.Attributes.Signature("<Events:Ljava/lang/Object;>(Ljava/lang/Class<TEvents;>;)Z")]
		[global::IKVM.Attributes.Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		bool providesEvents(global::java.lang.Class serviceInterface);

		/// <summary>
		/// Typed as Events, with serviceInterface a Class of Events, so the listener has to be of
		/// the type that the interface names.
		/// </summary>
		[global::IKVM.Attributes.Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)Z")]
		[global::IKVM.Attributes.Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		bool subscribeEvents(object listener, global::java.lang.Class serviceInterface);

		/// <summary>
		/// Same typing as subscribeEvents, but returns nothing.
		/// </summary>
		[global::IKVM.Attributes.Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)V")]
		[global::IKVM.Attributes.Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		void subscribeEventsAsync(object listener, global::java.lang.Class serviceInterface);

		/// <summary>
		/// Declares no UciException, unlike the other methods.
		/// </summary>
		[global::IKVM.Attributes.Signature("<Events:Ljava/lang/Object;>(TEvents;Ljava/lang/Class<TEvents;>;)V")]
		void unsubscibeEvents(object listener, global::java.lang.Class serviceInterface);

		/// <summary>
		/// Like getProvidedEvents, this returns a List of String service names.
		/// </summary>
		[global::IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
		[global::IKVM.Attributes.Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		global::java.util.List getProvidedRequests();

		/// <summary>
		/// Asks by service name, not by interface class.
		/// </summary>
		[global::IKVM.Attributes.Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		bool providesRequests(string serviceName);

		[global::IKVM.Attributes.Signature("<Requests:Ljava/lang/Object;>(Ljava/lang/Class<TRequests;>;)Z")]
		[global::IKVM.Attributes.Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		bool providesRequests(global::java.lang.Class serviceInterface);

		/// <summary>
		/// Returns an object of the type Requests that serviceInterface names, so the caller can
		/// cast the result to that interface.
		/// </summary>
		[global::IKVM.Attributes.Signature("<Requests:Ljava/lang/Object;>(Ljava/lang/Class<TRequests;>;)TRequests;")]
		[global::IKVM.Attributes.Throws(new string[] { "de.cyteren.integration.uci.java.v30.exceptions.UciException" })]
		object getRequests(global::java.lang.Class serviceInterface);
	}
}
