// Stands in for the Fritz.Services client library: the TR-064 "X_VoIP" service of a FRITZ!Box,
// with only the dial request the project calls, sent as a SOAP request.
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Fritz.Services
{
    public class Voip
    {
        /// <param name="url">The box's TR-064 base address, for example "http://fritz.box:49000".</param>
        public Voip(string url)
        {
            SoapHttpClientProtocol = new VoipSoapClient { Url = url + "/upnp/control/x_voip" };
        }

        /// <summary>The SOAP client; its Credentials log into the box.</summary>
        public SoapHttpClientProtocol SoapHttpClientProtocol { get; }

        /// <summary>Lets the box dial the number from its click-to-dial phone.</summary>
        public void DialNumber(string number)
        {
            ((VoipSoapClient)SoapHttpClientProtocol).DialNumber(number);
        }
    }

    [WebServiceBinding(Name = "X_VoIP", Namespace = VoipSoapClient.ServiceType)]
    public class VoipSoapClient : SoapHttpClientProtocol
    {
        internal const string ServiceType = "urn:dslforum-org:service:X_VoIP:1";

        [SoapDocumentMethod(ServiceType + "#X_AVM-DE_DialNumber", RequestNamespace = ServiceType,
            RequestElementName = "X_AVM-DE_DialNumber", ResponseNamespace = ServiceType,
            ResponseElementName = "X_AVM-DE_DialNumberResponse", Use = SoapBindingUse.Literal,
            ParameterStyle = SoapParameterStyle.Wrapped)]
        public void DialNumber([XmlElement("NewX_AVM-DE_PhoneNumber", Form = XmlSchemaForm.Unqualified)] string number)
        {
            Invoke("DialNumber", new object[] { number });
        }
    }
}
