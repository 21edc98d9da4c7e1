/*
 * Session-bound WCF contract for live call control. It covers placing calls from a phone or a
 * number, hanging up, hold and resume, conferencing, forwarding, transferring, parking, voicemail,
 * DTMF and consultation calls, plus avatar image lookup by hash. Most operations identify the call
 * by a uciCallId string. Only members marked OperationContract become part of the contract sent
 * over the wire.
 */
using UccAPI;
using System.Collections.Generic;
using System.ServiceModel;
using System.Xml.Serialization;
using System.IO;
using System.Drawing;

namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccCallRequests", SessionMode = SessionMode.Required)]
    public interface IUccCallRequests
    {
        [OperationContract]
        List<string> GetCallIds();

        [OperationContract]
        UccCall GetCallState(
            string uciCallId);

        [OperationContract]
        string PlaceCallWithPhone(
            string calledAddress,
            string phoneId,
            string callId);

        /// <summary>
        /// Unlike PlaceCallWithPhone, this names the originating number rather than a phone id.
        /// </summary>
        [OperationContract]
        string PlaceCallWithNumber(
            string calledAddress,
            string originatingNumber,
            string uciCallId);

        [OperationContract]
        void HangupCall(
            string uciCallId);

        [OperationContract]
        void Hold(
            string uciCallId);

        [OperationContract]
        void Resume(
            string uciCallId,
            string phoneId);

        [OperationContract]
        void Conference(
            List<string> uciCallIds,
            string phoneId);

        [OperationContract]
        void Forward(
            string uciCallId,
            string destination);

        /// <summary>
        /// The two ids play distinct roles, the active call and the call on hold, so their argument
        /// order matters.
        /// </summary>
        [OperationContract]
        void Transfer(
            string uciCallIdActive,
            string uciCallIdOnHold);

        [OperationContract]
        void SwitchPhone(
            string uciCallId);

        [OperationContract]
        void Monitor(
            string uciCallId);

        [OperationContract]
        void ParkAndOrbit(
            string uciCallId,
            string parkAndOrbitNumber,
            string phoneId);

        [OperationContract]
        void CallVoicemailBox(
            string phoneId);

        [OperationContract]
        void GrabVoicemailBoxCallerWithPhone(
            string uciCallId,
            string phoneId);

        [OperationContract]
        void TransferToVoicemailBox(
            string uciCallId,
            string mailboxId);

        [OperationContract]
        void GetCurrentMessageWaitingState();

        [OperationContract]
        void PlayDtmf(
            string uciCallId,
            string dtmfDigits);

        [OperationContract]
        Stream GetImageStreamOfHash(
            string avatarHash);

        /// <summary>
        /// This member has no OperationContract, so WCF leaves it out of the contract and a
        /// generated proxy will not offer it. Remote callers only have GetImageStreamOfHash for a
        /// hash.
        /// </summary>
        Image GetImageOfHash(
            string avatarHash);

        /// <summary>
        /// Takes both a requestedCallId and the uciCallId of an existing call.
        /// </summary>
        [OperationContract]
        string PlaceConsultationCallWithPhone(
            string destination,
            string phoneId,
            string requestedCallId,
            string uciCallId);

        [OperationContract]
        void TransferConsultationCall(string str);

        [OperationContract]
        void TransferToConferenceConsultationCall(string str);
    }
}
