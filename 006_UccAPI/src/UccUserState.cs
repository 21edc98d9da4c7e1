using System.Runtime.Serialization;
using de.cyteren.integration.uci.java.v30.types;
using NLog;

namespace UccAPI
{
    /// <summary>
    /// Container class for the user's state.
    /// </summary>
    [DataContract(Name = "UccUserState")]
    public class UccUserState
    {
        #region UccUserState class implementation
        #region Constructors

        /// <summary>
        /// Every field comes from the UCI state, and the enums are mapped through UccUtils; a null
        /// state throws.
        /// </summary>
        internal UccUserState(UserState userState)
        {
            AvatarHash = userState.getAvatarHash();
            ChatPresence = UccUtils.ConvertPresence(userState.getChatPresence());
            ChatPresenceMessage = userState.getChatPresenceMessage();
            DoNotDisturb = userState.isDoNotDisturbSetting();
            TelephonyState = UccUtils.ConvertTelephonyState(userState.getTelephonyState());
            RedirectAlways = userState.isRedirectAlwaysActive();
        }
        
        /// <summary>
        /// Initializes a default instance of the UccUserState class.
        /// </summary>
        public UccUserState()
        {
            // These defaults describe an offline user: both presences unavailable and no redirect
            // or do not disturb. The strings are empty, not null.
            AvatarHash = string.Empty;
            ChatPresence = UccXmppPresenceState.Unavailable;
            ChatPresenceMessage = string.Empty;
            DoNotDisturb = false;
            TelephonyState = UccTelephonyUserState.Unavailable;
            RedirectAlways = false;
        }
        #endregion

        #region Data Members
        /// <summary>
        /// The MD5 hash of the avatar picture. Xep-0084 is used to determinate if the picture has been changed.<br />
        /// If the hash is an empty string no picture has been set.
        /// </summary>
        [DataMember]
        public string AvatarHash
        {
            get;
            set;
        }

        /// <summary>
        /// The chat presence state.
        /// </summary>
        [DataMember]
        public UccXmppPresenceState ChatPresence
        {
            get;
            set;
        }
        
        /// <summary>
        /// The chat presence state message.
        /// </summary>
        [DataMember]
        public string ChatPresenceMessage
        {
            get;
            set;
        }

        /// <summary>
        /// Flag that indicates, whether do not disturb is active, or not.
        /// </summary>
        [DataMember]
        public bool DoNotDisturb
        {
            get;
            set;
        }

        /// <summary>
        /// The telephony state of the user.
        /// </summary>
        [DataMember]
        public UccTelephonyUserState TelephonyState
        {
            get;
            set;
        }

        /// <summary>
        /// Flag that indicates, whether redirect always is active, or not.
        /// </summary>
        [DataMember]
        public bool RedirectAlways
        {
            get;
            set;
        }
        #endregion
        #endregion
    }
}
