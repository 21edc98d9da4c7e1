using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace UccAPI.UccRegistryServiceReference
{
    /// <summary>
    /// WCF client proxy of the registry service (007_UccApiRegistryService, contract
    /// IUccClientRegistrar): a running client registers its TAPI link port for its Windows user.
    /// The data contract matches 007's UccClientInformation.
    /// </summary>
    [DataContract(Name = "UccClientInformation", Namespace = "http://schemas.datacontract.org/2004/07/UccApiRegistryService")]
    public class UccClientInformation
    {
        /// <summary>
        /// Data member names are the property names. Renaming a property changes the name on the
        /// wire, and the service no longer matches it.
        /// </summary>
        [DataMember]
        public int TcpPort { get; set; }

        [DataMember]
        public string WindowsUserName { get; set; }

        [DataMember]
        public string TapiLineName { get; set; }

        [DataMember]
        public DateTime TimeStamp { get; set; }

        [DataMember]
        public int PermanentLineId { get; set; }

        /// <summary>
        /// The -1 default is set only when this side creates the object. The data contract
        /// serializer does not run property initializers when it builds an instance from a message.
        /// </summary>
        [DataMember]
        public int Index { get; set; } = -1;
    }

    /// <summary>
    /// Name, Namespace and every Action and ReplyAction string must match the service's contract
    /// exactly, or calls to the service fail.
    /// </summary>
    [ServiceContract(Name = "IUccClientRegistrar", Namespace = "http://tempuri.org/", ConfigurationName = "UccRegistryServiceReference.IUccClientRegistrar")]
    public interface IUccClientRegistrar
    {
        [OperationContract(Action = "http://tempuri.org/IUccClientRegistrar/RegisterClient", ReplyAction = "http://tempuri.org/IUccClientRegistrar/RegisterClientResponse")]
        void RegisterClient(UccClientInformation clientInformation);

        [OperationContract(Action = "http://tempuri.org/IUccClientRegistrar/UnregisterClient", ReplyAction = "http://tempuri.org/IUccClientRegistrar/UnregisterClientResponse")]
        void UnregisterClient(UccClientInformation clientInformation);

        [OperationContract(Action = "http://tempuri.org/IUccClientRegistrar/RefreshClientRegistration", ReplyAction = "http://tempuri.org/IUccClientRegistrar/RefreshClientRegistrationResponse")]
        void RefreshClientRegistration(UccClientInformation clientInformation);
    }

    public interface IUccClientRegistrarChannel : IUccClientRegistrar, IClientChannel
    {
    }

    /// <summary>
    /// Each call goes through the channel that ClientBase opens for the binding and address given
    /// to the constructor.
    /// </summary>
    public class UccClientRegistrarClient : ClientBase<IUccClientRegistrar>, IUccClientRegistrar
    {
        public UccClientRegistrarClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public void RegisterClient(UccClientInformation clientInformation)
        {
            Channel.RegisterClient(clientInformation);
        }

        public void UnregisterClient(UccClientInformation clientInformation)
        {
            Channel.UnregisterClient(clientInformation);
        }

        public void RefreshClientRegistration(UccClientInformation clientInformation)
        {
            Channel.RefreshClientRegistration(clientInformation);
        }
    }
}
