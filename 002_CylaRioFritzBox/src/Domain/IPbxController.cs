namespace CylaRio.Domain
{
    /// <summary>
    /// A telephone system the program follows: it reports call events and connection changes to
    /// the handlers added, and can dial and drop calls.
    /// </summary>
    public interface IPbxController
    {
        void AddCallEventHandler(PbxCallEventHandler handler);
        void AddCallIdChangedEventHandler(PbxCallIdChangedEventHandler handler);
        void AddConnectionStateHandler(PbxConnectionStateHandler handler);
        void Dial(string number, string callId);
        void Drop(string callId);
        void OpenConnection();
        void CloseConnection();
    }

    public delegate void PbxCallEventHandler(object sender, CallEvent e);

    /// <summary>A call got a new id (for example after a transfer).</summary>
    public delegate void PbxCallIdChangedEventHandler(object sender, string oldCallId, string newCallId);

    public delegate void PbxConnectionStateHandler(object sender, ConnectionEventArgs e);
}
