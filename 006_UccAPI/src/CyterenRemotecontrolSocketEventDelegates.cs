using System;

namespace UccAPI
{
    /// <summary>
    /// Handlers for input received from a remote-control peer.
    /// </summary>
    public delegate void MouseMovedEventFromRemoteHandler 
        (int x, int y);

    public delegate void MouseButtonEventFromRemoteHandler 
        (int x, int y, UccMouseButton buttonIndex, bool buttonDown);

    public delegate void MouseWheelEventFromRemoteHandler 
        (int deltaX, int deltaY);

    /// <summary>
    /// The wParam and lParam values follow the Windows message parameters; modifierFlags follows
    /// the bits of NSEventModifierFlags.
    /// </summary>
    public delegate void KeypressEventFromRemoteHandler 
        (bool keyPressed, uint wParam, uint lParam, String character, uint modifierFlags);
}
