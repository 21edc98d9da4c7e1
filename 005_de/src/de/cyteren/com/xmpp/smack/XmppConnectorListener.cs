namespace de.cyteren.com.xmpp.smack {
    /// <summary>
    /// Told by an XmppConnector when its connection comes up, goes down or fails to come up.
    /// </summary>
    public interface XmppConnectorListener {
        void onConnectionEvent(XmppConnector connector, XmppConnectionEvent connectionEvent);
        void onConnectionFailure(XmppConnector connector, XmppConnectionException failure);
    }
}
