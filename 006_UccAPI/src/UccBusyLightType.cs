/*
 * Busy-light device types; UccBusyLightMax equals the count of values before it.
 */
namespace UccAPI
{
    public enum UccBusyLightType
    {
        UccBusyLightNone = 0,
        UccBusyLightLync = 1,
        UccBusyLightUc = 2,
        UccBusyLightLyncBootloaderSample = 3,
        UccBusyLightMax = 4
    }
}
