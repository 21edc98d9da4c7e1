using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Chat presence of the own user and of roster entries; the order follows the UCI chat presence.
    /// </summary>
    [DataContract(Name = "UccXmppPresenceState")]
    public enum UccXmppPresenceState : int
    {
        [EnumMember]
        Unavailable = 0,
        [EnumMember]
        Available = 1,
        [EnumMember]
        Chat = 2,
        [EnumMember]
        Away = 3,
        [EnumMember]
        ExtendedAway = 4,
        [EnumMember]
        DoNotDisturb = 5
    }

    /// <summary>
    /// Telephony state of a user; the order follows the UCI telephony state.
    /// </summary>
    [DataContract(Name = "UccTelephonyUserState")]
    public enum UccTelephonyUserState : int
    {
        [EnumMember]
        Unavailable = 0,
        [EnumMember]
        Available = 1,
        [EnumMember]
        Ringing = 2,
        [EnumMember]
        Active = 3,
        [EnumMember]
        QueuePause = 4
    }

    /// <summary>
    /// State of the UCI connection to the server.
    /// </summary>
    [DataContract(Name = "UccServerConnectionState")]
    public enum UccServerConnectionState : int
    {
        [EnumMember]
        ConnectionStateLoggedOut = 0,
        [EnumMember]
        ConnectionStateConnectingUci = 1,
        [EnumMember]
        ConnectionStateLoggedIn = 2,
        [EnumMember]
        ConnectionStateUciConnectionFailed = 3
    }

    /// <summary>
    /// Registration state of the softphone's SIP account.
    /// </summary>
    [DataContract(Name = "UccSipConnectionState")]
    public enum UccSipConnectionState : int
    {
        [EnumMember]
        SipConnectionStateLoggedOut = 0,
        [EnumMember]
        SipConnectionStateConnecting = 1,
        [EnumMember]
        SipConnectionStateLoggedIn = 2,
        [EnumMember]
        SipConnectionStateFailed = 3
    }

    /// <summary>
    /// Folder of a voicemail entry.
    /// </summary>
    [DataContract(Name = "UccVoicemailFolder")]
    public enum UccVoicemailFolder : int
    {
        [EnumMember]
        VoicemailInbox = 0,
        [EnumMember]
        VoicemailOld = 1,
        [EnumMember]
        VoicemailPrivate = 2
    }

    /// <summary>
    /// Sort keys of the voicemail list.
    /// </summary>
    [DataContract(Name = "UccVoicemailListEntryProperties")]
    public enum UccVoicemailListEntryProperties : int
    {
        [EnumMember]
        VoicemailId = 0,
        [EnumMember]
        MailboxId = 1,
        [EnumMember]
        MailboxName = 2,
        [EnumMember]
        GroupId = 3,
        [EnumMember]
        CallerNumber = 4,
        [EnumMember]
        CalledNumber = 5,
        [EnumMember]
        CallDescription = 6,
        [EnumMember]
        Duration = 7,
        [EnumMember]
        VoicemailFolder = 8,
        /// <summary>Flags asking for the entry's own data and the resolved contact data; not sort keys.</summary>
        [EnumMember]
        BaseData = 1024,
        [EnumMember]
        ContactData = 2048
    }

    /// <summary>
    /// Video quality steps of the softphone, lowest first.
    /// </summary>
    [DataContract(Name = "UccVideoQuality")]
    public enum UccVideoQuality : int
    {
        [EnumMember]
        UccVideoLowest = 0,
        [EnumMember]
        UccVideoLow = 1,
        [EnumMember]
        UccVideoMedium = 2,
        [EnumMember]
        UccVideoHigh = 3,
        [EnumMember]
        UccVideoHighest = 4
    }

    /// <summary>
    /// State of a wave file player.
    /// </summary>
    [DataContract(Name = "UccWavePlaybackState")]
    public enum UccWavePlaybackState : int
    {
        [EnumMember]
        PlaybackStopped = 0,
        [EnumMember]
        Playing = 1,
        [EnumMember]
        Paused = 2
    }

    /// <summary>
    /// File type of a skin element.
    /// </summary>
    [DataContract(Name = "UccSkinElementType")]
    public enum UccSkinElementType : int
    {
        [EnumMember]
        UccSkinElementUnknown = 0,
        [EnumMember]
        UccSkinElementPng = 1,
        [EnumMember]
        UcSkinElementGif = 2,
        [EnumMember]
        UccSkinElementIco = 3,
        [EnumMember]
        UccSkinElementJpg = 4,
        [EnumMember]
        UccSkinElementSvg = 5
    }

    /// <summary>
    /// LED colour of a key on a snom D7 key extension module.
    /// </summary>
    [DataContract(Name = "UccSnomD7Color")]
    public enum UccSnomD7Color : int
    {
        [EnumMember]
        LedOff = 0,
        [EnumMember]
        LedGreen = 1,
        [EnumMember]
        LedRed = 2,
        [EnumMember]
        LedYellow = 3
    }

    /// <summary>
    /// One bit of the TLS certificate verification result of the SIP stack.
    /// </summary>
    [DataContract(Name = "UccTlsState")]
    public enum UccTlsState : int
    {
        [EnumMember]
        PJ_SSL_CERT_ESUCCESS = 0,
        [EnumMember]
        PJ_SSL_CERT_EISSUER_NOT_FOUND = 1,
        [EnumMember]
        PJ_SSL_CERT_EUNTRUSTED = 2,
        [EnumMember]
        PJ_SSL_CERT_EVALIDITY_PERIOD = 4,
        [EnumMember]
        PJ_SSL_CERT_EINVALID_FORMAT = 8,
        [EnumMember]
        PJ_SSL_CERT_EINVALID_PURPOSE = 16,
        [EnumMember]
        PJ_SSL_CERT_EISSUER_MISMATCH = 32,
        [EnumMember]
        PJ_SSL_CERT_ECRL_FAILURE = 64,
        [EnumMember]
        PJ_SSL_CERT_EREVOKED = 128,
        [EnumMember]
        PJ_SSL_CERT_ECHAIN_TOO_LONG = 256,
        [EnumMember]
        PJ_SSL_CERT_EIDENTITY_NOT_MATCH = 512,
        [EnumMember]
        PJ_SSL_CERT_EUNKNOWN = 1024
    }
}
