/*
 * Duplex WCF contract through which an external resolver registers with the client and answers
 * queries about names, contacts and calendar state. The service reaches the resolver through
 * IUccContactResolverCallback on the same session. Registration, readiness, calendar change and
 * unregistration are one-way, so the resolver does not wait for them to be processed and receives
 * no faults from them. IsClientInterestedInCalendarState and IsResolverCallbackRegistered are
 * request-reply and return a Boolean.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", CallbackContract = typeof(IUccContactResolverCallback),
        Name = "UccContactResolver", SessionMode = SessionMode.Required)]
    public interface IUccContactResolver
    {
        [OperationContract(IsOneWay = true)]
        void RegisterResolverCallback(String resolverName);

        [OperationContract(IsOneWay = true)]
        void ResolverReady(Boolean isReady);

        [OperationContract(IsOneWay = true)]
        void OfficeCalendarStateChanged(UccOfficeCalendarState oldFfficeCalendarState,
            UccOfficeCalendarState newOfficeCalendarState, String calendarSourceName);
        
        [OperationContract]
        Boolean IsClientInterestedInCalendarState();

        [OperationContract(IsOneWay = true)]
        void UnRegisterResolverCallback();

        [OperationContract]
        Boolean IsResolverCallbackRegistered();
    }

    public interface IUccContactResolverCallback
    {
        /// <summary>
        /// Besides the Boolean result, both out parameters are sent back to the service in the
        /// reply message.
        /// </summary>
        [OperationContract]
        Boolean ResolveNumberToName(string number, out string resolvedName, out UccResolvedContact resolvedContact);

        /// <summary>
        /// The contacts come back through the out list, and the Boolean is returned next to it.
        /// </summary>
        [OperationContract]
        Boolean FindContactsByName(String searchString, out List<UccResolvedContact> resolvedContacts);

        [OperationContract]
        Boolean IsResolverReady();

        [OperationContract]
        UccOfficeCalendarState GetOfficeCalendarState();
    }
}
