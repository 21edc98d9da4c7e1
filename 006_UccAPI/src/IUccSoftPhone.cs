/*
 * WCF contract for driving the soft phone: accepting, placing and ending calls, video and preview
 * windows, fax dialogs and serial faxing, redial and group data, DTMF, licensing and dialing-plan
 * settings. Every operation is request-reply, so even the void ones block the caller until the
 * service finishes or faults. Calls are addressed by uciCallId strings, and PlaceCallEx and
 * PlaceConsultationCallEx return a string to the caller.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccSoftPhone", SessionMode = SessionMode.Required)]
    public interface IUccSoftPhone
    {
        [OperationContract]
        void AcceptCall(String uciCallId);

        [OperationContract]
        void AcceptLongestRingingSipCall();

        [OperationContract]
        void MuteSipCall(String uciCallId, Boolean mute);

        [OperationContract]
        Boolean CanAcceptCalls();

        [OperationContract]
        void HangupPrimaryCall();

        [OperationContract]
        void SetDefaultVideoFormat(UccVideoQuality uccVideoQuality);

        [OperationContract]
        void RemoveVideo(String uciCallId);

        /// <summary>
        /// width and height are ref parameters, so WCF sends the caller's values in and returns the
        /// service's values in the reply; the Int32 result is returned separately from them.
        /// </summary>
        [OperationContract]
        Int32 ShowPreviewWindow(Int32 captureDeviceId, ref Int32 width, ref Int32 height);

        [OperationContract]
        void ClosePreviewWindow(Int32 captureDeviceId);

        [OperationContract]
        void CloseAnyPreviewWindow();

        [OperationContract]
        void SendFaxShowDialog(String calledAddress, String faxId, String textFile, String pdfFile,
            Boolean deletePdfAfterSent);

        /// <summary>
        /// Takes a list of PDFs but no faxId or textFile, unlike SendFaxShowDialog.
        /// </summary>
        [OperationContract]
        void SendFaxesShowDialog(String calledAddress, List<String> pdfFiles, Boolean deletePdfAfterSent);

        [OperationContract]
        void SendSerialFaxes(String serialFaxInputFile, String serialFaxOutputFile, Boolean deletePdfAfterSent,
            int countOfConcurrentSerialFaxes);

        [OperationContract]
        List<UccRedialInfo> GetRedialList();

        [OperationContract]
        List<UccGroupSetting> GetCachedGroupSettings();

        [OperationContract]
        void ShowFax(String faxId);

        [OperationContract]
        List<UccCall> GetActiveCalls();

        [OperationContract]
        List<String> GetPhoneIds();

        [OperationContract]
        void PlayDtmfIntoActiveCall(String dtmfDigits);

        /// <summary>
        /// Blocking and non-blocking placing are selected here by the async flag within one
        /// operation, rather than by a separate Async method as in other contracts.
        /// </summary>
        [OperationContract]
        string PlaceCallEx(string phoneNumber, UccPhoneNumberSource phoneNumberSource, Boolean async);

        [OperationContract]
        String PlaceConsultationCallEx(string destination, String uciCallId, UccPhoneNumberSource phoneNumberSource);

        [OperationContract]
        int GetLogLevel();

        [OperationContract]
        int GetMaxCountArchiveFiles();

        [OperationContract]
        Boolean RequestSoftPhoneLicense();

        [OperationContract]
        String GetPublicAccessPrefix();

        [OperationContract]
        String GetCountryCode();

        [OperationContract]
        String GetAreaCode();

        [OperationContract]
        Int32 GetInternalNumberLength();

        [OperationContract]
        String GetUiCulture();
    }
}
