namespace de.cyteren.integration.uci.v30.client
{
	/// <summary>
	/// The connection half of a UCI proxy: connect (blocking or on a thread of its own), disconnect,
	/// state, and the listeners told of each change.
	/// </summary>
	public interface UciConnectionRequests
	{
		[global::IKVM.Attributes.Throws(new string[] { "de.cyteren.integration.uci.v30.client.UcpConnectionFailedException" })]
		void connect();

		void connectAsync();

		void disconnect();

		bool getConnectionState();

		void addConnectionEventListener(UciConnectionEvents listener);

		void removeConnectionEventListener(UciConnectionEvents listener);
	}
}
