/*
 * Internal enums for publish-subscribe request kinds and the local remote-control role.
 */
namespace UccAPI
{
    enum CyterenPubSubRequestType
    {
        CreateNode,
        DeleteNode,
        Subsribe,
        Unsubscribe,
        Publish
    }

    internal enum RemoteControlState
    {
        Idle,
        ControlledByPeer,
        ControllingPeer
    }
}
