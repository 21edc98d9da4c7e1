namespace de.cyteren.integration.uci.v30.client
{
	/// <summary>
	/// Listener for the connection of a UCI proxy: each change of the connection state and each
	/// failed attempt to connect.
	/// </summary>
	public interface UciConnectionEvents
	{
		void receiveConnectionState(bool connected);

		void receiveConnectionError(UcpConnectionFailedException exception);
	}
}
