/*
 * Internal callback reporting a function key's ID and whether it is pressed.
 */
namespace UccAPI
{
    internal delegate void SnomKeyPressHandler(
    string functionKeyId,
    bool pressed
    );
}
