using Newtonsoft.Json;
using System;
using System.Runtime.Serialization;

namespace UccAPI
{
    /// <summary>
    /// Contains all relevant information about a phone call.
    /// </summary>
    [DataContract(Name = "UccCall")]
    [KnownType(typeof(UccCallReason))]
    [KnownType(typeof(UccAsteriskCause))]
    public struct UccCall
    {
        /// <summary>
        /// Gets the avatar hash.
        /// </summary>
        /// <value>
        /// The avatar hash.
        /// </value>
        [DataMember] public string AvatarHash;

        /// <summary>
        /// Gets a value indicating whether this <see cref="UccCall" /> is the caller or callee.
        /// </summary>
        /// <value>
        /// <c>true</c> if caller, <c>false</c> if callee.
        /// </value>
        [DataMember] public bool IsCaller;

        /// <summary>
        /// Gets the own number (usually the SIP account number).
        /// </summary>
        /// <value>
        /// The own number.
        /// </value>
        [DataMember] public string OwnNumber;

        /// <summary>
        /// Gets the own number TAPI.
        /// </summary>
        /// <value>
        /// The own number TAPI.
        /// </value>
        [DataMember] public string OwnNumberTapi;

        /// <summary>
        /// Gets the own name (CNAME).
        /// </summary>
        /// <value>
        /// The own name.
        /// </value>
        [DataMember] public string OwnName;

        /// <summary>
        /// Gets the peer number (Number of first external call party).
        /// </summary>
        /// <value>
        /// The peer number.
        /// </value>
        [DataMember] public string PeerNumber;

        /// <summary>
        /// Gets the peer number without public access prefix (0).
        /// </summary>
        /// <value>
        /// The peer number without public access prefix (0).
        /// </value>
        [DataMember] public string PeerNumberWithoutPublicAccessPrefix;

        /// <summary>
        /// Gets the peer number without own country code (+49).
        /// </summary>
        /// <value>
        /// The peer number without own country code (+49).
        /// </value>
        [DataMember] public string PeerNumberWithoutOwnCountryCode;

        /// <summary>
        /// Gets the peer number canonical (+49xxxyyyzzz).
        /// </summary>
        /// <value>
        /// The peer number canonical (+49xxxyyyzzz).
        /// </value>
        [DataMember] public string PeerNumberCanonical;

        /// <summary>
        /// Gets the peer number TAPI (ConnID user data).
        /// </summary>
        /// <value>
        /// The peer number TAPI (ConnID user data).
        /// </value>
        [DataMember] public string PeerNumberTapi;

        /// <summary>
        /// Gets the peer number outlook.
        /// </summary>
        /// <value>
        /// The peer number outlook.
        /// </value>
        [DataMember] public string PeerNumberOutlook;

        /// <summary>
        /// Gets the peer name (CALLERID).
        /// </summary>
        /// <value>
        /// The peer name.
        /// </value>
        [DataMember] public string PeerName;

        /// <summary>
        /// Gets the asserted identity (incoming P-Asserted-Identity header).
        /// </summary>
        /// <value>
        /// The asserted identity.
        /// </value>
        [DataMember] public string AssertedIdentity;

        /// <summary>
        /// Gets the resolved peer image path.
        /// </summary>
        /// <value>
        /// The resolved peer image path.
        /// </value>
        [DataMember] public string ResolvedPeerImagePath;

        /// <summary>
        /// Gets a value indicating whether peer was connected ever.
        /// </summary>
        /// <value>
        ///   <c>true</c> if peer was connected ever; otherwise, <c>false</c>.
        /// </value>
        [DataMember] public bool WasConnected;

        /// <summary>
        /// Gets the connected timestamp.
        /// </summary>
        /// <value>
        /// The connected timestamp.
        /// </value>
        [DataMember] public DateTime ConnectedTimestamp;

        /// <summary>
        /// Gets the doorline cam URL.
        /// </summary>
        /// <value>
        /// The doorline cam URL.
        /// </value>
        [DataMember] public string DoorlineCamUrl;

        /// <summary>
        /// Gets the doorline dtmf code.
        /// </summary>
        /// <value>
        /// The doorline dtmf code.
        /// </value>
        [DataMember] public string DoorlineDtmfCode;

        /// <summary>
        /// Gets the doorline image provider identifier.
        /// </summary>
        /// <value>
        /// The doorline image provider identifier.
        /// </value>
        [DataMember] public int DoorlineImageProviderId;

        /// <summary>
        /// Determines whether it is an internal call.
        /// (Own and peer number start with extension prefix.)
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is internal call; otherwise, <c>false</c>.
        /// </value>
        [DataMember] public bool IsInternalCall;

        /// <summary>
        /// Gets a unique call identifier.
        /// </summary>
        /// <value>
        /// The UCI call identifier.
        /// </value>
        [DataMember] public string UciCallId;

        /// <summary>
        /// Gets the reference call identifier.
        /// </summary>
        /// <value>
        /// The reference call identifier.
        /// </value>
        [DataMember] public string ReferenceCallForConsultation;

        /// <summary>
        /// Gets a value indicating whether this <see cref="UccCall"/> is consultation call.
        /// </summary>
        /// <value>
        ///   <c>true</c> if consultation call; otherwise, <c>false</c>.
        /// </value>
        [DataMember] public bool IsConsultationCall;

        /// <summary>
        /// Gets the conference room identifier if part of a conference.
        /// </summary>
        /// <value>
        /// The conference room identifier.
        /// </value>
        [DataMember] public string ConferenceRoomId;

        /// <summary>
        /// Gets a value indicating whether this <see cref="UccCall"/> is conference administrator.
        /// </summary>
        /// <value>
        ///   <c>true</c> if conference administrator; otherwise, <c>false</c>.
        /// </value>
        [DataMember] public bool IsConferenceAdmin;

        /// <summary>
        /// Gets a value indicating whether this <see cref="UccCall"/> is conference call.
        /// </summary>
        /// <value>
        ///   <c>true</c> if conference call; otherwise, <c>false</c>.
        /// </value>
        [DataMember] public bool IsOrWasConferenceCall;

        /// <summary>
        /// Gets the peer's jabber ID for Xmpp calls.
        /// </summary>
        /// <value>
        /// The peer's jabber ID.
        /// </value>
        [DataMember] public string PeerJabberId;

        /// <summary>
        /// Gets a value indicating whether this <see cref="UccCall"/> is some recorder.
        /// </summary>
        /// <value>
        ///   <c>true</c> if recorder; otherwise, <c>false</c>.
        /// </value>
        [DataMember] public bool IsRecorder;

        /// <summary>
        /// An enum defining all possible states of a call as exposed 
        /// via the UCCAPI interface.
        /// </summary>
        [DataMember] public UccCallState CallState;

        /// <summary>
        /// The filtered call state for TAPI.
        /// </summary>
        [IgnoreDataMember] internal UccCallState FilteredCallStateForTapi;

        /// <summary>
        /// Returns a friendly string representation of the call state (localized).
        /// </summary>
        /// <value>
        /// The localized friendly call state.
        /// </value>
        [DataMember] public string FriendlyCallState;

        /// <summary>
        /// Gets the name of the forwarder.
        /// </summary>
        /// <value>
        /// The name of the forwarder.
        /// </value>
        [DataMember] public string ForwarderName;

        /// <summary>
        /// Gets the forwarder number.
        /// </summary>
        /// <value>
        /// The forwarder number.
        /// </value>
        [DataMember] public string ForwarderNumber;

        /// <summary>
        /// Gets the type of the forward we might perceive.
        /// </summary>
        [DataMember] public UccForwardType ForwardType;

        /// <summary>
        /// Gets the forwarder number without public access prefix (0).
        /// </summary>
        /// <value>
        /// The forwarder number without public access prefix (0).
        /// </value>
        [DataMember] public string ForwarderNumberWithoutPublicAccessPrefix;

        /// <summary>
        /// Gets the forwarder number without own country code (+49).
        /// </summary>
        /// <value>
        /// The forwarder number without own country code (+49).
        /// </value>
        [DataMember] public string ForwarderNumberWithoutOwnCountryCode;

        /// <summary>
        /// Gets the forwarder number canonical (+49xxxyyyzzz).
        /// </summary>
        /// <value>
        /// The forwarder number canonical (+49xxxyyyzzz).
        /// </value>
        [DataMember] public string ForwarderNumberCanonical;

        /// <summary>
        /// Gets the forwarder number TAPI.
        /// </summary>
        /// <value>
        /// The forwarder number TAPI.
        /// </value>
        [DataMember] public string ForwarderNumberTapi;

        /// <summary>
        /// Gets a value indicating whether this <see cref="UccCall"/> has local sip phone call (using the internal
        /// SIP client or an externel one not controlled by this instance).
        /// </summary>
        /// <value>
        /// <c>true</c> if peer is using local SIP phone; otherwise, <c>false</c>
        /// </value>
        [DataMember] public bool HasLocalSipPhoneCall;

        /// <summary>
        /// Gets a value indicating whether this instance is Ccbs call.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is Ccbs call; otherwise, <c>false</c>.
        /// </value>
        [DataMember] public bool IsCcbsCall;

        /// <summary>
        /// Gets a value indicating whether this instance is busy and Ccbs is possible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is busy and Ccbs is possible; otherwise, <c>false</c>.
        /// </value>
        [DataMember] public bool IsBusyAndCcbsPossible;

        /// <summary>
        /// Gets a value indicating whether this instance is receiving video.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is receiving video; otherwise, <c>false</c>.
        /// </value>
        [DataMember] public bool IsReceivingVideo;

        /// <summary>
        /// Gets a value indicating whether this instance is transmitting video.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is transmitting video; otherwise, <c>false</c>.
        /// </value>
        [DataMember] public bool IsTransmittingVideo;

        /// <summary>
        /// Gets the window handle for peer video.
        /// </summary>
        /// <value>
        /// The window handle for peer video.
        /// </value>
        [DataMember] public int HWndPeerVideo;

        /// <summary>
        /// Gets the peer video width.
        /// </summary>
        /// <value>
        /// The peer video width.
        /// </value>
        [DataMember] public int PeerVideoWidth;

        /// <summary>
        /// Gets the peer video height.
        /// </summary>
        /// <value>
        /// The peer video height.
        /// </value>
        [DataMember] public int PeerVideoHeight;

        /// <summary>
        /// Gets the video capture device we are using
        /// </summary>
        /// <value>
        /// The video capture device.
        /// </value>
        [DataMember] public int VideoCaptureDevice;

        /// <summary>
        /// Gets a value indicating whether this <see cref="UccCall"/> has local SIP call (controlled by
        /// this instance).
        /// </summary>
        /// <value>
        /// <c>true</c> if peer is using local  SIP; otherwise, <c>false</c>
        /// </value>
        [DataMember] public bool HasLocalSipCall;

        /// <summary>
        /// Gets a value indicating whether this instance is sip call muted.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is muted; otherwise, <c>false</c>.
        /// </value>
        [DataMember] public bool IsSipCallMuted;

        /// <summary>
        /// The call reason as per the UCI specification
        /// </summary>
        [DataMember] public int CallReason;

        /// <summary>
        /// The asterisk cause for clearing the call.
        /// </summary>
        [DataMember] public int AsteriskCause;

        /// <summary>
        /// Gets the state of the pj sua call.
        /// </summary>
        /// <value>
        /// The state of the pj sua call.
        /// </value>
        [DataMember] public int PjSuaCallState;

        /// <summary>
        /// Gets the pj sua call reason.
        /// </summary>
        /// <value>
        /// The pj sua call reason.
        /// </value>
        [DataMember] public int PjSuaCallReason;

        /// <summary>
        /// Gets a value indicating whether we can asynchronously switch the phone for accepting this ringing call.
        /// </summary>
        [DataMember] public bool CanAcceptSwitchPhone;

        /// <summary>
        /// Gets a value indicating if video has been negotiated for this call
        /// </summary>
        /// <value><c>true</c> if the video has been negotiated; otherwise, <c>false</c>.</value>
        [DataMember] public bool VideoNegotiated;

        /// <summary>
        /// Snapshot constructor that copies the internal call record into this serializable struct.
        /// In C# 7.3 every field of a struct must be definitely assigned before a constructor
        /// returns. A field added to this struct without an assignment here is a compile error, not
        /// a silent default. Because this is a struct, each copy a consumer receives is
        /// independent, and later changes to the internal record never show up in an already built
        /// UccCall.
        /// </summary>
        internal UccCall(UccCallInternal uccCall)
        {
            // The assignments only read the source and write one field each, so their order does
            // not matter. String fields share the source's string instances, which are immutable,
            // so no caller can change the internal record through them.
            AvatarHash = uccCall.AvatarHash;
            IsCaller = uccCall.IsCaller;
            OwnNumber = uccCall.OwnNumber;
            OwnNumberTapi = uccCall.OwnNumberTapi;
            OwnName = uccCall.OwnName;
            PeerNumber = uccCall.PeerNumber;
            PeerNumberTapi = uccCall.PeerNumberTapi;
            PeerNumberOutlook = uccCall.PeerNumberOutlook;
            PeerNumberWithoutPublicAccessPrefix = uccCall.PeerNumberWithoutPublicAccessPrefix;
            PeerNumberWithoutOwnCountryCode = uccCall.PeerNumberWithoutOwnCountryCode;
            PeerName = uccCall.PeerName;
            AssertedIdentity = uccCall.AssertedIdentity;
            PeerNumberCanonical = uccCall.PeerNumberCanonical;
            ResolvedPeerImagePath = uccCall.ResolvedPeerImagePath;
            ForwardType = uccCall.ForwardType;
            ForwarderNumber = uccCall.ForwarderNumber;
            ForwarderNumberTapi = uccCall.ForwarderNumberTapi;
            ForwarderNumberWithoutPublicAccessPrefix = uccCall.ForwarderNumberWithoutPublicAccessPrefix;
            ForwarderNumberWithoutOwnCountryCode = uccCall.ForwarderNumberWithoutOwnCountryCode;
            ForwarderNumberCanonical = uccCall.ForwarderNumberCanonical;
            ForwarderName = uccCall.ForwarderName;
            WasConnected = uccCall.WasConnected;
            // Copied with its DateTimeKind intact. DataContract serialization writes the kind
            // along with the value, so receivers see the same UTC or local meaning as the source.
            ConnectedTimestamp = uccCall.ConnectedTimestamp;
            // The call reason, Asterisk cause and pj sua values below are kept as plain ints, so
            // unknown or future codes still serialize. Converting them to UccCallReason or
            // UccAsteriskCause is up to the reader.
            CallReason = uccCall.CallReason;
            AsteriskCause = uccCall.AsteriskCause;
            PjSuaCallState = uccCall.PjSuaCallState;
            PjSuaCallReason = uccCall.PjSuaCallReason;
            DoorlineCamUrl = uccCall.DoorlineCamUrl;
            DoorlineDtmfCode = uccCall.DoorlineDtmfCode;
            DoorlineImageProviderId = uccCall.DoorlineImageProviderId;
            IsInternalCall = uccCall.IsInternalCall;
            UciCallId = uccCall.UciCallId;
            ReferenceCallForConsultation = uccCall.ReferenceCallForConsultation;
            IsConsultationCall = uccCall.IsConsultationCall;
            ConferenceRoomId = uccCall.ConferenceRoomId;
            IsConferenceAdmin = uccCall.IsConferenceAdmin;
            IsOrWasConferenceCall = uccCall.IsOrWasConferenceCall;
            PeerJabberId = uccCall.PeerJabberId;
            IsRecorder = uccCall.IsRecorder;
            // The public CallState takes its value from the source's UciCallState, so the source
            // member name differs from the field name here.
            CallState = uccCall.UciCallState;
            // This field is internal and marked IgnoreDataMember, so it never crosses the wire. It
            // holds a value only in instances built by this constructor. A deserialized UccCall
            // always has the enum's default here.
            FilteredCallStateForTapi = uccCall.UciFilteredCallStateForTapi;
            // This text is already localized in the source record. The receiver gets the string as
            // is and cannot re-localize it from CallState alone.
            FriendlyCallState = uccCall.FriendlyCallState;
            HasLocalSipPhoneCall = uccCall.HasLocalSipPhoneCall;
            IsCcbsCall = uccCall.IsCcbsCall;
            IsBusyAndCcbsPossible = uccCall.IsBusyAndCcbsPossible;
            IsReceivingVideo = uccCall.IsReceivingVideo;
            IsTransmittingVideo = uccCall.IsTransmittingVideo;
            // The window handle is carried as an int. It only refers to a window within the
            // desktop session that created it, and a receiver elsewhere cannot use it as a handle.
            HWndPeerVideo = uccCall.HWndPeerVideo;
            PeerVideoWidth = uccCall.PeerVideoWidth;
            PeerVideoHeight = uccCall.PeerVideoHeight;
            VideoCaptureDevice = uccCall.VideoCaptureDevice;
            HasLocalSipCall = uccCall.HasLocalSipPhoneCall;
            IsSipCallMuted = uccCall.IsSipCallMuted;
            // Taken directly from the source. This struct adds no checks against CallState, so a
            // consumer must not assume it is true only for ringing calls.
            CanAcceptSwitchPhone = uccCall.CanAcceptSwitchPhone;
            VideoNegotiated = uccCall.VideoNegotiated;
        }
    }
}
