/*
 * Internal busy-light display modes, explicitly numbered zero through six.
 */
namespace UccAPI
{
    internal enum UccBusyLightMode
    {
        UccBusylightOff = 0,
        UccBusylightBusy = 1,
        UccBusylightFree = 2,
        UccBusyLightRinging = 3,
        UccBusyLightRingingSecondaryCall = 4,
        UccBusyLightDnd = 5,
        UccBusyLightQueuePause = 6
    }
}
