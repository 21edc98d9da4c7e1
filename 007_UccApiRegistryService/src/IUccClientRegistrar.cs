using System.ServiceModel;

namespace UccApiRegistryService
{
    /// <summary>
    /// The registrar's WCF contract: a running client registers its service port, refreshes the
    /// registration while it runs and unregisters when it ends.
    /// </summary>
    [ServiceContract]
    public interface IUccClientRegistrar
    {
        [OperationContract]
        void RegisterClient(UccClientInformation clientInformation);

        [OperationContract]
        void UnregisterClient(UccClientInformation clientInformation);

        [OperationContract]
        void RefreshClientRegistration(UccClientInformation clientInformation);
    }
}
