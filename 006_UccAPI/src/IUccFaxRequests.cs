/*
 * WCF contract for sending faxes and checking their state. SendFax returns a String, but
 * SendFaxAsync returns nothing. GetFaxIds lists the IDs that GetFaxState accepts.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
namespace UccAPI
{
    [ServiceContract(Namespace = "http://cyteren/ucclient", Name = "UccFaxRequests", SessionMode = SessionMode.Required)]
    public interface IUccFaxRequests
    {
        [OperationContract]
        String SendFax(String calledAddress, String faxId, String textFile, String pdfFile);

        [OperationContract]
        void SendFaxAsync(String calledAddress, String faxId, String textFile, String pdfFile);

        [OperationContract]
        List<String> GetFaxIds();

        [OperationContract]
        UccFax GetFaxState(String faxId);
    }
}
