/*
 * Session-bound WCF contract with two operations keyed by a call id: CCBS, which returns a bool,
 * and RemoveAvailableCcbs.
 */
using UccAPI;
using System.ServiceModel;
using System.Xml.Serialization;

namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccCcbsCallRequests", SessionMode = SessionMode.Required)]
    public interface IUccCcbsCallRequests
    {
        [OperationContract]
        bool CCBS(
            string callId);

        [OperationContract]
        void RemoveAvailableCcbs(
            string callId);
    }
}
