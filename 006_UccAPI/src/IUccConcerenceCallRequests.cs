/*
 * WCF service contract for managing conference rooms and the calls inside them.
 * SessionMode.Required means the client must use a binding that supports sessions. Every operation
 * is request-reply, so even the void ones block the caller until the service returns or faults.
 * Rooms are addressed by uciRoomId strings and individual calls by uciCallId strings.
 * GetAllConferences and GetAllConferenceCallsInRoom are the only operations here that return data;
 * all the others only act on a room or a call.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccConcerenceCallRequests", SessionMode = SessionMode.Required)]
    public interface IUccConcerenceCallRequests
    {
        [OperationContract]
        void TransferToConference(String uciRoomId, String uciCallId);

        [OperationContract]
        void JoinToConference(String uciRoomId, String phoneId);

        [OperationContract]
        void MuteToConference(String uciCallId, Boolean mute);

        [OperationContract]
        void ListenToConference(String uciCallId, Boolean listen);

        [OperationContract]
        void WantToTalkToConference(String uciCallId);

        [OperationContract]
        void CallNumberToConference(String uciRoomId, String number);

        [OperationContract]
        void HangupConferenceCall(String uciCallId);

        [OperationContract]
        void LeaveConference(String uciRoomId);

        [OperationContract]
        void QuitConference(String uciRoomId);

        [OperationContract]
        List<String> GetAllConferences();

        [OperationContract]
        List<UccConferenceCall> GetAllConferenceCallsInRoom(String uciRoomId);

        [OperationContract]
        void AllHearInRoom(String uciRoomId);

        [OperationContract]
        void AllCanSpeakInRoom(String uciRoomId);

        [OperationContract]
        void OnlyOneCanSpeakInRoom(String uciCallId);

        [OperationContract]
        void StartManagedConferenceById(String uciRoomId, String phoneId);
    }
}
