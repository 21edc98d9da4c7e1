/*
 * Embedded COM interop declarations for a headset device SDK. Enums cover device event types, call
 * audio routes, ring tones, call states, and base and headset buttons. COM interfaces cover a
 * contact plus the call, device listener and session manager event sources. Each event source
 * comes in three parts: a ComImport sink interface whose DispIds the COM side calls, a
 * ComEventInterface-marked interface exposing .NET events, and one delegate per event.
 * TypeIdentifier makes these types equivalent, by GUID and name, to the same types embedded in
 * other assemblies, so the Guid values and names must stay as they are.
 */
namespace Interop.Plantronics
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Each device area gets two values, odd for a button press and even for a state change:
    /// headset 1 and 2, base 3 and 4, ATD 5 and 6, with 0 as Unknown.
    /// </summary>
    [Guid("870689EC-3BD8-33FE-924D-77841FF30ACA"), TypeIdentifier("69ED1B66-6D98-4C42-858E-7D8CB2728AB7", "Interop.Plantronics.COMDeviceEventType")]
    public enum COMDeviceEventType
    {
        DeviceEventType_ATDButtonPressed = 5,
        DeviceEventType_ATDStateChanged = 6,
        DeviceEventType_BaseButtonPressed = 3,
        DeviceEventType_BaseStateChanged = 4,
        DeviceEventType_HeadsetButtonPressed = 1,
        DeviceEventType_HeadsetStateChanged = 2,
        DeviceEventType_Unknown = 0
    }

    /// <summary>
    /// Only two routes exist, 0 for headset and 1 for speaker. The numbers must match the COM
    /// library, so renumbering would change what is marshaled.
    /// </summary>
    [Guid("B012B82E-FAC9-4130-83B9-4792C266E39C"), TypeIdentifier("69ED1B66-6D98-4C42-858E-7D8CB2728AB7", "Interop.Plantronics.CallAudioRoute")]
    public enum CallAudioRoute
    {
        AudioRoute_ToHeadset = 0,
        AudioRoute_ToSpeaker = 1
    }

    /// <summary>
    /// Declares only RingTone_Unknown = 0. Any other int received from the COM side still fits the
    /// enum but has no name.
    /// </summary>
    [Guid("7FE9141C-95BC-4C47-A08A-D2A7E71175BF"), TypeIdentifier("69ED1B66-6D98-4C42-858E-7D8CB2728AB7", "Interop.Plantronics.CallRingTone")]
    public enum CallRingTone
    {
        RingTone_Unknown = 0
    }

    /// <summary>
    /// Members are listed out of numeric order and mix hex with decimal, but the values run 0
    /// through 33 with each used once. For example, CallState_Play is 0x13 = 19 and CallState_Pause
    /// is 20. Code that switches on these depends on the numbers, not on the listing order.
    /// </summary>
    [Guid("EA5CF474-7B60-3C13-B8DE-4D171CD24DE7"), TypeIdentifier("69ED1B66-6D98-4C42-858E-7D8CB2728AB7", "Interop.Plantronics.CallState")]
    public enum CallState
    {
        CallState_AcceptCall = 1,
        CallState_AnsweredAndEnded = 0x1d,
        CallState_BaseEvent = 0x1c,
        CallState_CallEnded = 8,
        CallState_CallIdle = 0x12,
        CallState_CallInProgress = 6,
        CallState_CallRinging = 7,
        CallState_Don = 0x10,
        CallState_DeviceArrived = 0x20,
        CallState_DeviceChange = 0x1f,
        CallState_Doff = 0x11,
        CallState_DTMFKey = 0x16,
        CallState_Flash = 5,
        CallState_HoldCall = 3,
        CallState_Hook = 0x18,
        CallState_HookDocked = 0x1a,
        CallState_HookIdle = 0x19,
        CallState_HookUndocked = 0x1b,
        CallState_MakeCall = 0x21,
        CallState_MobileCallEnded = 15,
        CallState_MobileCallInProgress = 14,
        CallState_MobileCallRinging = 13,
        CallState_MuteOFF = 12,
        CallState_MuteON = 11,
        CallState_Pause = 20,
        CallState_Play = 0x13,
        CallState_RejectCall = 0x17,
        CallState_Resumecall = 4,
        CallState_Stop = 0x15,
        CallState_TerminateCall = 2,
        CallState_TransferToHeadSet = 9,
        CallState_TransferToSpeaker = 10,
        /// <summary>
        /// 0 is also the default of an unset CallState field, so a never-assigned value reads as
        /// CallState_Unknown.
        /// </summary>
        CallState_Unknown = 0,
        CallState_UnansweredAndEnded = 30
    }

    /// <summary>
    /// Values run 0 through 15, each used once. Combined states such as
    /// BaseButton_PstnTalkAndVoipTalkHeld = 8 are separate members, not bit flags: PstnTalk 1 |
    /// VoipTalkHeld 5 gives 5, not 8.
    /// </summary>
    [Guid("F25F1EFA-07E4-359F-9372-CD7CD40496B4"), TypeIdentifier("69ED1B66-6D98-4C42-858E-7D8CB2728AB7", "Interop.Plantronics.DeviceBaseButton")]
    public enum DeviceBaseButton
    {
        BaseButton_DialPad = 14,
        BaseButton_MakeCall = 9,
        BaseButton_MakeCallFromCallLog = 15,
        BaseButton_MobileTalk = 10,
        BaseButton_MobileTalkHeld = 11,
        BaseButton_PstnTalk = 1,
        BaseButton_PstnTalkAndMobileTalkHeld = 12,
        BaseButton_PstnTalkAndSubscribeHeld = 7,
        BaseButton_PstnTalkAndVoipTalkHeld = 8,
        BaseButton_PstnTalkHeld = 4,
        BaseButton_Subscribe = 3,
        BaseButton_SubscribeHeld = 6,
        BaseButton_Unknown = 0,
        BaseButton_VoipTalk = 2,
        BaseButton_VoipTalkAndMobileTalkHeld = 13,
        BaseButton_VoipTalkHeld = 5
    }

    /// <summary>
    /// Values run 0 through 33, each used once. The digit keys are consecutive, from
    /// HeadsetButton_Key0 = 20 to HeadsetButton_Key9 = 0x1d = 29, so digit d is 20 + d; for example
    /// Key5 = 0x19 = 25. HeadsetButton_KeyStar = 30 and HeadsetButton_KeyPound = 0x1f = 31 follow.
    /// </summary>
    [Guid("696970A2-9385-406E-85FA-5C9C64E779B6"), TypeIdentifier("69ED1B66-6D98-4C42-858E-7D8CB2728AB7", "Interop.Plantronics.DeviceHeadsetButton")]
    public enum DeviceHeadsetButton
    {
        HeadsetButton_Audio = 8,
        HeadsetButton_FastForward = 13,
        HeadsetButton_Flash = 0x10,
        HeadsetButton_Key0 = 20,
        HeadsetButton_Key1 = 0x15,
        HeadsetButton_Key2 = 0x16,
        HeadsetButton_Key3 = 0x17,
        HeadsetButton_Key4 = 0x18,
        HeadsetButton_Key5 = 0x19,
        HeadsetButton_Key6 = 0x1a,
        HeadsetButton_Key7 = 0x1b,
        HeadsetButton_Key8 = 0x1c,
        HeadsetButton_Key9 = 0x1d,
        HeadsetButton_KeyPound = 0x1f,
        HeadsetButton_KeyStar = 30,
        /// <summary>
        /// Held forms sit next to their plain press here, Mute 5 and MuteHeld 6. VolumeUp 1 and
        /// VolumeDown 2 instead have their held forms at 3 and 4.
        /// </summary>
        HeadsetButton_Mute = 5,
        HeadsetButton_MuteHeld = 6,
        HeadsetButton_Next = 11,
        HeadsetButton_OffHook = 0x12,
        HeadsetButton_OnHook = 0x13,
        HeadsetButton_Pause = 10,
        HeadsetButton_Play = 9,
        HeadsetButton_Previous = 12,
        HeadsetButton_Reject = 0x21,
        HeadsetButton_Rewind = 14,
        HeadsetButton_Smart = 0x11,
        HeadsetButton_Speaker = 0x20,
        HeadsetButton_Stop = 15,
        HeadsetButton_Talk = 7,
        HeadsetButton_Unknown = 0,
        HeadsetButton_VolumeDown = 2,
        HeadsetButton_VolumeDownHeld = 4,
        HeadsetButton_VolumeUp = 1,
        HeadsetButton_VolumeUpHeld = 3
    }

    /// <summary>
    /// Sink interface that the COM event source calls. The runtime supplies each member's body, and
    /// DispId(2) is the dispatch number onCallStateChanged is invoked by.
    /// </summary>
    [ComImport, Guid("2E7842AE-253A-40B7-9DBF-1247CC292EF8"), TypeIdentifier]
    public interface ICOMCallEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)]
        void onCallStateChanged([In, MarshalAs(UnmanagedType.Interface)] COMCallEventArgs callEventArgs);
    }

    /// <summary>
    /// Ties .NET events to the ICOMCallEvents source interface. Adding a handler to
    /// onCallStateChanged subscribes through the COM connection point, and removing it
    /// unsubscribes.
    /// </summary>
    [ComEventInterface(typeof(ICOMCallEvents), typeof(ICOMCallEvents)), TypeIdentifier("69ED1B66-6D98-4C42-858E-7D8CB2728AB7", "Interop.Plantronics.ICOMCallEvents_Event")]
    public interface ICOMCallEvents_Event
    {
        event ICOMCallEvents_onCallStateChangedEventHandler onCallStateChanged;
    }

    /// <summary>
    /// Must match the sink method's signature and marshaling, since handlers receive that method's
    /// argument.
    /// </summary>
    [TypeIdentifier("69ED1B66-6D98-4C42-858E-7D8CB2728AB7", "Interop.Plantronics.ICOMCallEvents_onCallStateChangedEventHandler")]
    public delegate void ICOMCallEvents_onCallStateChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] COMCallEventArgs callEventArgs);

    /// <summary>
    /// Contact record whose read-write properties use DispIds 1 to 9. Strings cross as BSTRs in
    /// both directions, and Id is a plain int.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("FD20A049-4197-4C10-9154-C842DB977F57")]
    public interface ICOMContact
    {
        [DispId(1)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(2)]
        string FriendlyName { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(2)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(3)]
        int Id { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)] [param: In] set; }
        [DispId(4)]
        string SipUri { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(4)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(5)]
        string Phone { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(5)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(6)]
        string Email { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(6)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(7)]
        string WorkPhone { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(7)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(8)]
        string MobilePhone { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(8)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        [DispId(9)]
        string HomePhone { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(9)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }

    /// <summary>
    /// Declaration order fixes the vtable slots of a ComImport interface, while the DispIds (3, 1,
    /// 2 here) give the dispatch numbers. Neither the member order nor the ids can be changed to
    /// tidy them.
    /// </summary>
    [ComImport, Guid("7C47219D-4C76-4FF5-8FAC-8C0B719BD0B8"), TypeIdentifier]
    public interface ICOMDeviceListenerEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(3)]
        void onBaseButtonPressed([MarshalAs(UnmanagedType.Interface)] COMDeviceListenerEventArgs args);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void onHeadsetButtonPressed([MarshalAs(UnmanagedType.Interface)] COMDeviceListenerEventArgs args);
        [DispId(2), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void onHeadsetStateChanged([MarshalAs(UnmanagedType.Interface)] COMDeviceListenerEventArgs args);
    }

    /// <summary>
    /// One event per sink method, each typed with its own delegate below.
    /// </summary>
    [ComEventInterface(typeof(ICOMDeviceListenerEvents), typeof(ICOMDeviceListenerEvents)), TypeIdentifier("69ED1B66-6D98-4C42-858E-7D8CB2728AB7", "Interop.Plantronics.ICOMDeviceListenerEvents_Event")]
    public interface ICOMDeviceListenerEvents_Event
    {
        event ICOMDeviceListenerEvents_onBaseButtonPressedEventHandler onBaseButtonPressed;
        event ICOMDeviceListenerEvents_onHeadsetButtonPressedEventHandler onHeadsetButtonPressed;
        event ICOMDeviceListenerEvents_onHeadsetStateChangedEventHandler onHeadsetStateChanged;
    }

    /// <summary>
    /// All three listener delegates share one signature. They stay separate types because each
    /// event is typed by its own delegate.
    /// </summary>
    [TypeIdentifier("69ED1B66-6D98-4C42-858E-7D8CB2728AB7", "Interop.Plantronics.ICOMDeviceListenerEvents_onBaseButtonPressedEventHandler")]
    public delegate void ICOMDeviceListenerEvents_onBaseButtonPressedEventHandler([MarshalAs(UnmanagedType.Interface)] COMDeviceListenerEventArgs args);

    [TypeIdentifier("69ED1B66-6D98-4C42-858E-7D8CB2728AB7", "Interop.Plantronics.ICOMDeviceListenerEvents_onHeadsetButtonPressedEventHandler")]
    public delegate void ICOMDeviceListenerEvents_onHeadsetButtonPressedEventHandler([MarshalAs(UnmanagedType.Interface)] COMDeviceListenerEventArgs args);

    [TypeIdentifier("69ED1B66-6D98-4C42-858E-7D8CB2728AB7", "Interop.Plantronics.ICOMDeviceListenerEvents_onHeadsetStateChangedEventHandler")]
    public delegate void ICOMDeviceListenerEvents_onHeadsetStateChangedEventHandler([MarshalAs(UnmanagedType.Interface)] COMDeviceListenerEventArgs args);

    /// <summary>
    /// Sink for device state changes from the session manager source, with the single dispatch id
    /// 1.
    /// </summary>
    [ComImport, Guid("EC9236BD-B937-4CB5-B5E6-87A7640E3B99"), TypeIdentifier]
    public interface ICOMSessionManagerEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(1)]
        void onDeviceStateChanged([In, MarshalAs(UnmanagedType.Interface)] COMStateDeviceEventArgs deviceEventArgs);
    }

    /// <summary>
    /// Same pattern as the call events: handlers added to onDeviceStateChanged are routed through
    /// ICOMSessionManagerEvents.
    /// </summary>
    [ComEventInterface(typeof(ICOMSessionManagerEvents), typeof(ICOMSessionManagerEvents)), TypeIdentifier("69ED1B66-6D98-4C42-858E-7D8CB2728AB7", "Interop.Plantronics.ICOMSessionManagerEvents_Event")]
    public interface ICOMSessionManagerEvents_Event
    {
        event ICOMSessionManagerEvents_onDeviceStateChangedEventHandler onDeviceStateChanged;
    }

    /// <summary>
    /// The argument here is COMStateDeviceEventArgs, not the listener argument type.
    /// </summary>
    [TypeIdentifier("69ED1B66-6D98-4C42-858E-7D8CB2728AB7", "Interop.Plantronics.ICOMSessionManagerEvents_onDeviceStateChangedEventHandler")]
    public delegate void ICOMSessionManagerEvents_onDeviceStateChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] COMStateDeviceEventArgs deviceEventArgs);
}
