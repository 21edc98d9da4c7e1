/*
 * Carries event data pairing a headset product id with a hook flag; both values can still be set
 * after construction.
 */
using System;

namespace UccAPI
{
    internal class HeadsetHookEventArgs : EventArgs
    {
        internal HeadsetHookEventArgs(int productId, bool hookOff)
        {
            ProductId = productId;
            HookOff = hookOff;
        }

        internal int ProductId { get; set; }
        internal bool HookOff { get; set; }
    }
}
