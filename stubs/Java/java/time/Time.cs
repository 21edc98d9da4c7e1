// Stand-in for the java.time namespace: 006_UccAPI imports it (using java.time;) without naming any of its types.
namespace java.time
{
    public static class TimeNamespace
    {
    }
}
