/*
 * Callback signatures for mouse and key input arriving from a remote peer, each taking the
 * sender's Jabber ID as its first argument.
 */
using System;

namespace UccAPI
{
    public delegate void MouseMovedEventFromRemoteHandler 
        (string fromJabberId, int x, int y);

    public delegate void MouseButtonEventFromRemoteHandler 
        (string fromJabberId, int x, int y, UccMouseButton buttonIndex, bool buttonDown);

    /// <summary>
    /// Carries wheel deltas rather than a screen position, unlike the move and button handlers.
    /// </summary>
    public delegate void MouseWheelEventFromRemoteHandler 
        (string fromJabberId, int deltaX, int deltaY);

    public delegate void KeypressEventFromRemoteHandler 
        (string fromJabberId, bool keyPressed, uint wParam, uint lParam, String character, uint modifierFlags);
}
