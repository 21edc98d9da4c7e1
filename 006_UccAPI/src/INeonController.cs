/*
 * WCF service contract, requiring a session, that asks the service to launch an app for a given
 * meeting id.
 */
using System.ServiceModel;

namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "NeonController", SessionMode = SessionMode.Required)]
    public interface INeonController
    {
        [OperationContract]
        void LaunchNeonApp(string neonMeetingId);
    }
}
