/*
 * Names six function key states, 0 to 5, sent by member name through the data contract.
 */
using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// State of function key
    /// </summary>
    [DataContract(Name= "UccFunctionKeyState")]
    public enum UccFunctionKeyState : int
    {
        /// <summary>
        /// FunctionKeyStateInvalid is 0, so a state never assigned reads as invalid rather than as
        /// a real state.
        /// </summary>
        [EnumMember]
        FunctionKeyStateInvalid = 0,
        [EnumMember]
        FunctionKeyStateUnavailable = 1,
        [EnumMember]
        FunctionKeyStateInactive = 2,
        [EnumMember]
        FunctionKeyStateFlashy = 3,
        [EnumMember]
        FunctionKeyStateActive = 4,
        [EnumMember]
        FunctionKeyStateQueuePause = 5
    }
}
