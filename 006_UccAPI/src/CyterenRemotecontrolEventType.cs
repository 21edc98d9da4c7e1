/*
 * Names five remote-control event kinds, implicitly numbered zero through four.
 */
namespace UccAPI
{
    enum CyterenRemotecontrolEventType
    {
        MouseMovedEvent,
        MouseButtonEvent,
        MouseWheelEvent,
        KeypressEvent,
        CommandEvent,
    }
}
