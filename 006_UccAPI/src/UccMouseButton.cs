/*
 * Numbers three mouse buttons from 1, so 0, the default, matches no member.
 */
namespace UccAPI
{
    public enum UccMouseButton : int
    {
        UccMouseButtonLeft = 1,
        UccMouseButtonMiddle = 2,
        UccMouseButtonRight = 3
    }
}
