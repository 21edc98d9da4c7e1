using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security;

namespace UccAPI
{
    /// <summary>
    /// Server connection data provided by user
    /// </summary>
    [DataContract(Name = "UccConnectionSettings")]
    public class UccConnectionSettings
    {
        /// <summary>
        /// Host domain name or IP address of Cyteren UCC web server
        /// </summary>
        [DataMember] public string NetworkHost;

        /// <summary>
        /// Port number of UCI service
        /// </summary>
        [DataMember] public int UciPort;

        /// <summary>
        /// Port number of SIP service
        /// </summary>
        [DataMember] public int SipPort;

        /// <summary>
        /// Explicitly set the web port. When the value is not null, it will override the Web API port.
        /// </summary>
        [DataMember] public string ManualWebPortOverride;

        /// <summary>
        /// User name for login - this name must be available as user with sufficient rights
        /// </summary>
        [DataMember] public string LoginId;

        /// <summary>
        /// Password for login to Cyteren UCC web
        /// </summary>
        [IgnoreDataMember] public SecureString SecurePassword;

        /// <summary>
        /// Authentification realm for SIP
        /// </summary>
        [DataMember] public string SipRealm;

        /// <summary>
        /// Phone name in case IP phone is used
        /// </summary>
        [DataMember] public string PhoneName;

        /// <summary>
        /// Phone password in case IP phone is used
        /// </summary>
        [DataMember] public string PhonePassword;

        /// <summary>
        /// True: Activate softphone (UccSipPhone)
        /// </summary>
        [DataMember] public bool UseSoftPhone;

        /// <summary>
        /// True: Select the softphone when choosing phone for login 
        /// </summary>
        [DataMember] public bool SelectSoftPhoneOnLogin;

        /// <summary>
        /// True: Select the softphone when a new call is ringing, e.g. for screen pops.
        /// </summary>
        [DataMember] public bool SelectSoftPhoneOnAcceptingCall;

        /// <summary>
        /// NAT mode for SIP port communication
        /// </summary>
        [DataMember] public UccNatMode NatMode;

        /// <summary>
        /// True: Activate chat client (UccChatClient.exe)
        /// </summary>
        [DataMember] public bool UseChatClient;

        /// <summary>
        /// List of IP or FQDN addresses the client might be reachable at
        /// </summary>
        [DataMember] public List<string> AvailableServerAddresses;

        /// <summary>
        /// The password is excluded from serialization, so a deserialized instance may not run this
        /// constructor and can carry a null SecurePassword.
        /// </summary>
        public UccConnectionSettings()
        {
            SecurePassword = new SecureString();
        }
    }

}
