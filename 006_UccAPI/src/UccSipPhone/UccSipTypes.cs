using System;
using System.Collections.Generic;

namespace UccSipPhone
{
    /// <summary>Invite session state of a SIP call (values as in pjsip's pjsip_inv_state).</summary>
    public enum UccSipCallState
    {
        /// <summary>
        /// The stack reports states as ints that are compared against these values, so the numbers
        /// must stay as in pjsip_inv_state.
        /// </summary>
        PJSIP_INV_STATE_NULL = 0,
        PJSIP_INV_STATE_CALLING = 1,
        PJSIP_INV_STATE_INCOMING = 2,
        PJSIP_INV_STATE_EARLY = 3,
        PJSIP_INV_STATE_CONNECTING = 4,
        PJSIP_INV_STATE_CONFIRMED = 5,
        PJSIP_INV_STATE_DISCONNECTED = 6
    }

    /// <summary>State of one SIP call as the user agent reports it.</summary>
    public class UccSipCallInfo
    {
        public UccSipCallInfo()
        {
            // Local time of creation. Update does not change it.
            TimestampCreated = DateTime.Now;
        }

        public int PjSuaAccId { get; set; }
        public int PjSuaCallId { get; set; }
        public string SipCallId { get; set; }
        public string UciCallId { get; set; }
        public string UciCallIdSwitchPhone { get; set; }
        /// <summary>
        /// Null until the first state report.
        /// </summary>
        public int? PjSuaCallState { get; set; }
        public int PjSuaCallReason { get; set; }
        public int PjSuaAudioState { get; set; }
        public int AsteriskHangupCauseCode { get; set; }
        public string AlertInfoHeaderValue { get; set; } = string.Empty;
        public string AssertedIdentityHeaderValue { get; set; } = string.Empty;
        public bool AutoAnswer { get; set; }
        public bool Accepted { get; set; }
        public bool Ringing { get; set; }
        public bool Disconnected { get; set; }
        public bool ReceivedIncomingSipCallEvent { get; set; }
        public bool IsUsingSrtp { get; set; }
        public DateTime TimestampCreated { get; set; }
        public float TxLevel { get; set; } = 1.0f;
        public float RxLevel { get; set; } = 1.0f;
        public int PeerVideoWindowHandle { get; set; }
        public int PeerVideoWidth { get; set; }
        public int PeerVideoHeight { get; set; }
        /// <summary>
        /// -1 means no capture device.
        /// </summary>
        public int VideoCaptureDevice { get; set; } = -1;
        public bool ReceivingVideo { get; set; }
        public bool TransmittingVideo { get; set; }
        public bool ReceivedVideoRtp { get; set; }
        public bool VideoNegotiated { get; set; }

        /// <summary>Takes over the call state reported by a newer info of the same call.</summary>
        public void Update(UccSipCallInfo newer)
        {
            // State and flags are always overwritten, even with default values. The header values
            // are taken only when non-empty, so a later report without a header keeps the earlier
            // value. Ids, Accepted and the video fields are never taken over.
            PjSuaCallState = newer.PjSuaCallState;
            PjSuaCallReason = newer.PjSuaCallReason;
            PjSuaAudioState = newer.PjSuaAudioState;
            AsteriskHangupCauseCode = newer.AsteriskHangupCauseCode;
            Ringing = newer.Ringing;
            Disconnected = newer.Disconnected;
            IsUsingSrtp = newer.IsUsingSrtp;
            if (!string.IsNullOrEmpty(newer.AssertedIdentityHeaderValue))
                AssertedIdentityHeaderValue = newer.AssertedIdentityHeaderValue;
            if (!string.IsNullOrEmpty(newer.AlertInfoHeaderValue))
                AlertInfoHeaderValue = newer.AlertInfoHeaderValue;
        }
    }

    /// <summary>A sound device of the SIP stack.</summary>
    public class UccSipAudioDevice
    {
        public UccSipAudioDevice(string name)
        {
            Name = name;
            // FriendlyName starts as the name. Both device ids stay -1 until they are set.
            FriendlyName = name;
            PjSuaDeviceId = -1;
            WmmeDeviceId = -1;
        }

        public string Name { get; set; }
        public string FriendlyName { get; set; }
        public int PjSuaDeviceId { get; set; }
        public int WmmeDeviceId { get; set; }
        public bool HasMicrophone { get; set; }
        public bool HasSpeaker { get; set; }
        public bool IsPluggedIn { get; set; }
    }

    public class UccSipVideoFormat
    {
        public int Width { get; set; }
        public int Height { get; set; }
    }

    /// <summary>A video capture device (camera, screen or test picture) of the SIP stack.</summary>
    public class UccSipVideoDevice
    {
        public int DeviceId { get; set; }
        public string Name { get; set; }
        public string Driver { get; set; }
        public bool IsCaptureDevice { get; set; }
        public bool IsScreenCaptureDevice { get; set; }
        public bool IsTestPictureDevice { get; set; }
        /// <summary>
        /// Position of the captured screen on the virtual desktop. Remote control adds it to the
        /// peer's coordinates.
        /// </summary>
        public int XOffset { get; set; }
        public int YOffset { get; set; }
        public List<UccSipVideoFormat> VideoFormats { get; set; } = new List<UccSipVideoFormat>();
    }

    public class UccSipAudioTestStat
    {
        public int FrameCount { get; set; }
        public int MinInterval { get; set; }
        public int MaxInterval { get; set; }
        public int AvgInterval { get; set; }
        public int DevIntervals { get; set; }
        public int MaxBurst { get; set; }
    }

    /// <summary>Result of the sound device self test.</summary>
    public class UccSipAudioTestResult
    {
        public UccSipAudioTestStat Play { get; set; } = new UccSipAudioTestStat();
        public UccSipAudioTestStat Rec { get; set; } = new UccSipAudioTestStat();
        /// <summary>
        /// Record frames minus play frames, converted to samples per second.
        /// </summary>
        public int RecDriftPerSec { get; set; }
    }
}
