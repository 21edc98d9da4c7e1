/*
 * Data contract for one registered client, sent over WCF and rendered as a single XML element for
 * TAPI peers. Two constructors describe a live client by TCP port and user name, with or without a
 * list index; the third rebuilds a cached entry with its line name, line id and last-seen time,
 * and sets port 0.
 */
using System.Runtime.Serialization;
using System;
using System.Security;


namespace UccApiRegistryService
{
    [DataContract(Name = "UccClientInformation")]
    public class UccClientInformation
    {
        [DataMember]
        public int TcpPort;

        [DataMember]
        public string WindowsUserName;

        [DataMember]
        public string TapiLineName;

        [DataMember]
        public DateTime TimeStamp;

        [DataMember]
        public int PermanentLineId;

        [DataMember]
        public int Index;

        public UccClientInformation(int tcpPort, string windowsUserName)
        {
            TcpPort = tcpPort;
            WindowsUserName = windowsUserName;
            PermanentLineId = 0;

            TimeStamp = DateTime.Now;
            // Index stays -1 unless a constructor receives one; TapiLineName stays null here.
            Index = -1;
        }

        public UccClientInformation(int tcpPort, string windowsUserName, int index)
        {
            TcpPort = tcpPort;
            WindowsUserName = windowsUserName;
            PermanentLineId = 0;

            TimeStamp = DateTime.Now;
            Index = index;
        }

        public UccClientInformation(string windowsUserName, string tapiLineName, int permanentLineId, DateTime lastSeen, int index)
        {
            TcpPort = 0;
            WindowsUserName = windowsUserName;
            TapiLineName = tapiLineName;
            PermanentLineId = permanentLineId;

            TimeStamp = lastSeen;
            Index = index;
        }

        public string ToTapiXml()
        {
            // Names pass through SecurityElement.Escape so a quote or angle bracket cannot break
            // the single-quoted attributes: user a'b becomes windowsUserName='a&apos;b'. A null
            // line name escapes to null and formats as an empty attribute.
            var xml = String.Format("<UccClientInformation windowsUserName='{0}' tapiLineName='{1}' index='{2}' permanentLineId='{3}' tcpPort='{4}'/>",
                                        SecurityElement.Escape(this.WindowsUserName),
                                        SecurityElement.Escape(this.TapiLineName),
                                        this.Index,
                                        this.PermanentLineId,
                                        this.TcpPort);
            return xml;
        }
    }
}
