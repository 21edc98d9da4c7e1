/*
 * Callback signature for an office calendar state transition, passing both the old and the new
 * state.
 */
namespace UccAPI
{
    public delegate void OfficeCalendarStateChangedHandler
        (UccOfficeCalendarState oldState, UccOfficeCalendarState newState);
}
