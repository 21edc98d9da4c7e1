/*
 * Each contract pairs an interface with a client class whose methods forward straight to
 * ClientBase's Channel, so the binding and address are chosen by whoever constructs the client.
 * Two contracts are duplex: they name a callback interface, and their clients need an
 * InstanceContext wrapping an object that implements it, through which the service calls back on
 * the same session. Every contract sets SessionMode.Required, so a binding without session support
 * makes opening the channel fail. One-way operations return as soon as the message is sent, and no
 * reply or service-side exception reaches the caller.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using UccAPI;

namespace UccWrapper.UccServiceReference
{
    // WCF client proxies for the service contracts that a running client hosts (UccServiceHost):
    // the contracts as a client sees them (lists as arrays, out values first), with the
    // operations other programs call, and the data types of UccAPI.

    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccSoftPhone", SessionMode = SessionMode.Required)]
    public interface UccSoftPhone
    {
        [OperationContract]
        string PlaceCallEx(string phoneNumber, UccPhoneNumberSource phoneNumberSource, bool async);

        [OperationContract]
        void SendFaxesShowDialog(string calledAddress, string[] pdfFiles, bool deletePdfAfterSent);

        [OperationContract]
        void SendSerialFaxes(string serialFaxInputFile, string serialFaxOutputFile, bool deletePdfAfterSent, int countOfConcurrentSerialFaxes);

        [OperationContract]
        int GetLogLevel();

        [OperationContract]
        int GetMaxCountArchiveFiles();

        [OperationContract]
        string GetCountryCode();

        [OperationContract]
        string GetAreaCode();

        [OperationContract]
        int GetInternalNumberLength();

        [OperationContract]
        string GetUiCulture();
    }

    /// <summary>
    /// Calls share one session channel; once it faults, ClientBase cannot reuse it, and a new
    /// client instance must be created.
    /// </summary>
    public class UccSoftPhoneClient : ClientBase<UccSoftPhone>, UccSoftPhone
    {
        public UccSoftPhoneClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        /// <summary>
        /// Channel is created on first use and opened implicitly if Open was not called; each call
        /// blocks until the reply arrives or the binding's timeout expires.
        /// </summary>
        public string PlaceCallEx(string phoneNumber, UccPhoneNumberSource phoneNumberSource, bool async) => Channel.PlaceCallEx(phoneNumber, phoneNumberSource, async);
        public void SendFaxesShowDialog(string calledAddress, string[] pdfFiles, bool deletePdfAfterSent) => Channel.SendFaxesShowDialog(calledAddress, pdfFiles, deletePdfAfterSent);
        public void SendSerialFaxes(string serialFaxInputFile, string serialFaxOutputFile, bool deletePdfAfterSent, int countOfConcurrentSerialFaxes) =>
            Channel.SendSerialFaxes(serialFaxInputFile, serialFaxOutputFile, deletePdfAfterSent, countOfConcurrentSerialFaxes);
        public int GetLogLevel() => Channel.GetLogLevel();
        public int GetMaxCountArchiveFiles() => Channel.GetMaxCountArchiveFiles();
        public string GetCountryCode() => Channel.GetCountryCode();
        public string GetAreaCode() => Channel.GetAreaCode();
        public int GetInternalNumberLength() => Channel.GetInternalNumberLength();
        public string GetUiCulture() => Channel.GetUiCulture();
    }

    /// <summary>
    /// Shares the namespace of the other contracts, so the service tells it apart only by its
    /// contract name.
    /// </summary>
    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "NeonController", SessionMode = SessionMode.Required)]
    public interface NeonController
    {
        [OperationContract]
        void LaunchNeonApp(string neonMeetingId);
    }

    public class NeonControllerClient : ClientBase<NeonController>, NeonController
    {
        public NeonControllerClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        /// <summary>
        /// Request-reply with a void result, so the call still waits for the service to finish and
        /// surfaces its faults.
        /// </summary>
        public void LaunchNeonApp(string neonMeetingId) => Channel.LaunchNeonApp(neonMeetingId);
    }

    /// <summary>
    /// Carries no ServiceContract attribute of its own; it becomes a contract only through
    /// CallbackContract on UccServerConnection.
    /// </summary>
    public interface UccServerConnectionCallback
    {
        /// <summary>
        /// One-way, so the service does not wait for the client to process an event, and an
        /// exception in the handler is not sent back.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnUccEvent(UccEventBase uccEvent);
    }

    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccServerConnection", SessionMode = SessionMode.Required,
        CallbackContract = typeof(UccServerConnectionCallback))]
    public interface UccServerConnection
    {
        /// <summary>
        /// Being one-way, this gives no confirmation; IsCallbackRegistered is the request-reply way
        /// to check that registration took effect.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RegisterCallback(int filter);

        [OperationContract]
        bool IsCallbackRegistered();

        [OperationContract]
        UccServerConnectionState ConnectionState();
    }

    public class UccServerConnectionClient : DuplexClientBase<UccServerConnection>, UccServerConnection
    {
        /// <summary>
        /// callbackInstance must wrap an object implementing UccServerConnectionCallback; events
        /// arrive only while this client's session stays open.
        /// </summary>
        public UccServerConnectionClient(InstanceContext callbackInstance, Binding binding, EndpointAddress remoteAddress)
            : base(callbackInstance, binding, remoteAddress) { }

        public void RegisterCallback(int filter) => Channel.RegisterCallback(filter);
        public bool IsCallbackRegistered() => Channel.IsCallbackRegistered();
        public UccServerConnectionState ConnectionState() => Channel.ConnectionState();
    }

    /// <summary>
    /// Here the roles reverse: the service calls these request-reply operations on the client and
    /// waits for each answer, so a slow implementation delays the service.
    /// </summary>
    public interface UccContactResolverCallback
    {
        [OperationContract]
        bool ResolveNumberToName(out string resolvedName, out UccResolvedContact resolvedContact, string number);

        [OperationContract]
        bool FindContactsByName(out UccResolvedContact[] resolvedContacts, string searchString);

        [OperationContract]
        bool IsResolverReady();

        [OperationContract]
        UccOfficeCalendarState GetOfficeCalendarState();
    }

    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccContactResolver", SessionMode = SessionMode.Required,
        CallbackContract = typeof(UccContactResolverCallback))]
    public interface UccContactResolver
    {
        /// <summary>
        /// One-way, so a rejected name is not reported; IsResolverCallbackRegistered lets the
        /// caller check afterwards.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RegisterResolverCallback(string resolverName);

        /// <summary>
        /// One-way notifications pushed from client to service; the service can also query
        /// readiness through IsResolverReady on the callback.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void ResolverReady(bool isReady);

        [OperationContract(IsOneWay = true)]
        void OfficeCalendarStateChanged(UccOfficeCalendarState oldFfficeCalendarState, UccOfficeCalendarState newOfficeCalendarState, string calendarSourceName);

        /// <summary>
        /// Request-reply, so the client can ask before pushing calendar changes through
        /// OfficeCalendarStateChanged.
        /// </summary>
        [OperationContract]
        bool IsClientInterestedInCalendarState();

        [OperationContract]
        bool IsResolverCallbackRegistered();
    }

    public class UccContactResolverClient : DuplexClientBase<UccContactResolver>, UccContactResolver
    {
        /// <summary>
        /// callbackInstance must wrap an object implementing UccContactResolverCallback, and it
        /// must keep answering for as long as this session is open.
        /// </summary>
        public UccContactResolverClient(InstanceContext callbackInstance, Binding binding, EndpointAddress remoteAddress)
            : base(callbackInstance, binding, remoteAddress) { }

        public void RegisterResolverCallback(string resolverName) => Channel.RegisterResolverCallback(resolverName);
        public void ResolverReady(bool isReady) => Channel.ResolverReady(isReady);
        public void OfficeCalendarStateChanged(UccOfficeCalendarState oldFfficeCalendarState, UccOfficeCalendarState newOfficeCalendarState, string calendarSourceName) =>
            Channel.OfficeCalendarStateChanged(oldFfficeCalendarState, newOfficeCalendarState, calendarSourceName);
        public bool IsClientInterestedInCalendarState() => Channel.IsClientInterestedInCalendarState();
        public bool IsResolverCallbackRegistered() => Channel.IsResolverCallbackRegistered();
    }

    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccCallRequests", SessionMode = SessionMode.Required)]
    public interface UccCallRequests
    {
        [OperationContract]
        void HangupCall(string uciCallId);
    }

    public class UccCallRequestsClient : ClientBase<UccCallRequests>, UccCallRequests
    {
        public UccCallRequestsClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        public void HangupCall(string uciCallId) => Channel.HangupCall(uciCallId);
    }

    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccCallListRequests", SessionMode = SessionMode.Required)]
    public interface UccCallListRequests
    {
        /// <summary>
        /// Despite the Async suffix, this is a plain request-reply call with a void result; no
        /// Begin/End or Task form is declared, so the caller blocks until the service replies.
        /// </summary>
        [OperationContract]
        void RequestCallProtocolAsync(int maxCount, bool showGroupCalls, bool suppressDuplicates, string requestId, bool isManualRequest);
    }

    public class UccCallListRequestsClient : ClientBase<UccCallListRequests>, UccCallListRequests
    {
        public UccCallListRequestsClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        public void RequestCallProtocolAsync(int maxCount, bool showGroupCalls, bool suppressDuplicates, string requestId, bool isManualRequest) =>
            Channel.RequestCallProtocolAsync(maxCount, showGroupCalls, suppressDuplicates, requestId, isManualRequest);
    }

    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccFunctionKeyRequests", SessionMode = SessionMode.Required)]
    public interface UccFunctionKeyRequests
    {
        /// <summary>
        /// The caller supplies searchId, and the same string is the only argument of
        /// TerminateSearchRequest.
        /// </summary>
        [OperationContract]
        UccFunctionKeySearchResult SearchFunctionKeys(string searchTerm, string searchId, bool includeAvatar);

        [OperationContract]
        void TerminateSearchRequest(string searchId);
    }

    public class UccFunctionKeyRequestsClient : ClientBase<UccFunctionKeyRequests>, UccFunctionKeyRequests
    {
        public UccFunctionKeyRequestsClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        public UccFunctionKeySearchResult SearchFunctionKeys(string searchTerm, string searchId, bool includeAvatar) => Channel.SearchFunctionKeys(searchTerm, searchId, includeAvatar);
        public void TerminateSearchRequest(string searchId) => Channel.TerminateSearchRequest(searchId);
    }

    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccAddressbookRequests", SessionMode = SessionMode.Required)]
    public interface UccAddressbookRequests
    {
        /// <summary>
        /// The three out arrays come back in the reply message with a void result; page and
        /// pageSize select the slice, and sortBy with ascending set the order.
        /// </summary>
        [OperationContract]
        void GetSummaryTable(out UccAddressbookAttribute[] summaryAttributes, out UccAddressbookAttribute[] phoneNumberAttributes,
            out UccAddressbookEntrySummary[] contactSummaries, string tagId, string searchTerm, int page, int pageSize, string sortBy, bool ascending);
    }

    public class UccAddressbookRequestsClient : ClientBase<UccAddressbookRequests>, UccAddressbookRequests
    {
        public UccAddressbookRequestsClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }

        /// <summary>
        /// Every out argument is assigned by the channel call before the method returns, even when
        /// the service sends empty or null arrays.
        /// </summary>
        public void GetSummaryTable(out UccAddressbookAttribute[] summaryAttributes, out UccAddressbookAttribute[] phoneNumberAttributes,
            out UccAddressbookEntrySummary[] contactSummaries, string tagId, string searchTerm, int page, int pageSize, string sortBy, bool ascending) =>
            Channel.GetSummaryTable(out summaryAttributes, out phoneNumberAttributes, out contactSummaries, tagId, searchTerm, page, pageSize, sortBy, ascending);
    }
}
