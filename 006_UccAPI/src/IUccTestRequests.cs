/*
 * WCF contract for playing a test sound on a chosen device and stopping it.
 */
using System;
using System.ServiceModel;

namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccTestRequests", SessionMode = SessionMode.Required)]
    public interface IUccTestRequests
    {
        [OperationContract]
        void PlayTestSound(String filename, int deviceId, Boolean loop);

        [OperationContract]
        void StopTestSound();
    }
}
