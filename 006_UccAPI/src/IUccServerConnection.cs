/*
 * Duplex WCF contract through which a client subscribes to server events. The service pushes
 * events by calling OnUccEvent on the client's IUccServerConnectionCallback. RegisterCallback,
 * UnRegisterCallback and OnUccEvent are one-way, so neither side waits for the other to process
 * them.
 */
using System;
using System.ServiceModel;

namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", CallbackContract = typeof (IUccServerConnectionCallback),
        Name = "UccServerConnection", SessionMode = SessionMode.Required)]
    public interface IUccServerConnection
    {
        /// <summary>
        /// filter is passed as a plain Int32.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void RegisterCallback(Int32 filter);
        [OperationContract(IsOneWay = true)]
        void UnRegisterCallback();
        [OperationContract]
        Boolean IsCallbackRegistered();
        [OperationContract]
        UccServerConnectionState ConnectionState();
    }

    public interface IUccServerConnectionCallback
    {
        [OperationContract(IsOneWay = true)]
        void OnUccEvent(UccEventBase uccEvent);
    }
}
