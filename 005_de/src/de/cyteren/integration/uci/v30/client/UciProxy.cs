namespace de.cyteren.integration.uci.v30.client
{
	/// <summary>
	/// The client's view of one UCI login: the service and the connection requests in one object.
	/// </summary>
	public interface UciProxy : UciServiceRequests, UciConnectionRequests
	{
	}
}
