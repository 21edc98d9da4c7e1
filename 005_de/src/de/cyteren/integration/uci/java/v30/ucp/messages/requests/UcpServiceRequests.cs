namespace de.cyteren.integration.uci.java.v30.ucp.messages.requests
{
using List = global::java.util.List;
using RpcInterface = de.cyteren.com.rpc.annotation.RpcInterfaceAttribute;
using UciService = de.cyteren.integration.uci.java.v30.UciService;

/// <summary>
/// The services of the UCP server: which request and events services it provides, and the
/// subscription of this client to events services, by service name.
/// </summary>
[RpcInterface("ucp.v30.requests.service")]
[UciService("ucp.v30.requests.service")]
public interface UcpServiceRequests
{
	/// <summary>
	/// False when the server does not provide the events service.
	/// </summary>
	bool subscribeEvents(string serviceName);

	void unsubscribeEvents(string serviceName);

	bool providesEvents(string serviceName);

	bool providesRequests(string serviceName);

	[IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
	List getProvidedEvents();

	[IKVM.Attributes.Signature("()Ljava/util/List<Ljava/lang/String;>;")]
	List getProvidedRequests();
}
}
