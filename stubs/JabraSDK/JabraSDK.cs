// Stand-in for the Jabra .NET SDK: the headset device service and the integration service. Its
// first scan finds one attached USB headset, which records each ringer, hook and busylight state
// it is told, as a line in device-standins.log in the temp folder; it keeps the client state the
// program sets.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JabraSDK
{
    public enum ButtonId
    {
        Undefined = 0,
        OffHook = 1,
        Reject = 2,
        Flash = 3,
        LineBusy = 4,
        KeyPad0 = 5,
        KeyPad1 = 6,
        KeyPad2 = 7,
        KeyPad3 = 8,
        KeyPad4 = 9,
        KeyPad5 = 10,
        KeyPad6 = 11,
        KeyPad7 = 12,
        KeyPad8 = 13,
        KeyPad9 = 14,
        KP_STAR = 15,
        KP_HASH = 16,
        KP_Clear = 17,
        Redial = 18
    }

    public enum ClientStateId
    {
        OffDuty = 0,
        InWorkingMode = 1
    }

    public enum HidState
    {
        None = 0,
        GN = 1,
        Std = 2
    }

    public enum DeviceConnectionType
    {
        USB = 0,
        Bluetooth = 1
    }

    public enum Logging
    {
        Off = 0,
        Error = 1,
        Info = 2,
        Trace = 3
    }

    public class LoggingEventArgs : EventArgs
    {
        public LoggingEventArgs(string data) { Data = data; }
        public string Data { get; }
    }

    public class DeviceLoggingEventArgs : EventArgs
    {
        public DeviceLoggingEventArgs(string data) { Data = data; }
        public string Data { get; }
    }

    public interface IPairedDevice
    {
        string Name { get; }
        bool IsConnected { get; }
    }

    public interface IBluetoothAdapter
    {
        IEnumerable<IPairedDevice> GetPairedDevice();
    }

    public interface IDevice
    {
        int DeviceId { get; }
        string Name { get; }
        int ProductId { get; }
        int VendorId { get; }
        string ElectronicSerialNumber { get; }
        string FirmwareVersion { get; }
        DeviceConnectionType DeviceConnectionType { get; }
        bool IsGnHidStdHidSupported { get; }
        bool IsSetBusylightSupported { get; }
        bool IsHookStateSupported { get; }
        bool IsInBandRingerSupported { get; }
        bool IsOutBandRingerSupported { get; }
        bool UseInBandRinger { get; }
        bool IsDongleDevice { get; }
        bool IsOffHook { get; }
        bool IsRinging { get; }
        bool IsLocked { get; }
        HidState GetHidWorkingState();
        void SetHidWorkingState(HidState state);
        void SetRinger(bool ringing);
        void SetHookState(bool offHook);
        void SetBusylightState(bool on);
        bool Lock();
        bool Unlock();
    }

    public class DeviceAddedEventArgs : EventArgs
    {
        public DeviceAddedEventArgs(IDevice device) { Device = device; }
        public IDevice Device { get; }
    }

    public class DeviceRemovedEventArgs : EventArgs
    {
        public DeviceRemovedEventArgs(IDevice device) { Device = device; }
        public IDevice Device { get; }
        public int DeviceId => Device?.DeviceId ?? -1;
    }

    public class RawButtonInputEventArgs : EventArgs
    {
        public int DeviceId { get; set; }
        public int UsagePage { get; set; }
        public int Usage { get; set; }
        public bool Value { get; set; }
    }

    public class TranslatedButtonInputEventArgs : EventArgs
    {
        public int DeviceId { get; set; }
        public ButtonId ButtonId { get; set; }
        public bool? Value { get; set; }
    }

    public interface IDeviceService
    {
        string SdkVersion { get; }
        ReadOnlyCollection<IDevice> AvailableDevices { get; }
        event EventHandler FirstScanDone;
        event EventHandler<DeviceAddedEventArgs> DeviceAdded;
        event EventHandler<DeviceRemovedEventArgs> DeviceRemoved;
        event EventHandler<RawButtonInputEventArgs> RawButtonInput;
        event EventHandler<TranslatedButtonInputEventArgs> TranslatedButtonInput;
        event EventHandler<LoggingEventArgs> LoggingInput;
        event EventHandler<DeviceLoggingEventArgs> DeviceLoggingInput;
        void LoggingConfiguration(Logging level, bool enable);
        void SetStdHIDEventsFromJabraDevices(bool enable);
    }

    public interface IIntegrationService
    {
        ClientStateId ClientState { get; set; }
        bool IsInFocus { get; }
        event EventHandler FocusChanged;
        void ConnectClient(Guid clientId, string name, Version version);
        void DisconnectClient(Guid clientId);
    }

    public class ServiceFactory
    {
        private string m_clientId;

        public void SetClientId(string clientId)
        {
            m_clientId = clientId;
        }

        public IDeviceService CreateDeviceService()
        {
            return new DeviceService();
        }

        public IIntegrationService CreateIntegrationService()
        {
            return new IntegrationService();
        }

        private class DeviceService : IDeviceService
        {
            private readonly List<IDevice> m_devices = new List<IDevice> { new AttachedDevice() };
            private EventHandler m_firstScanDone;

            /// <summary>
            /// SdkVersion is a fixed text here, while the Jabra SDK reports the version of the SDK
            /// it has loaded.
            /// </summary>
            public string SdkVersion => "stand-in";
            public ReadOnlyCollection<IDevice> AvailableDevices => m_devices.AsReadOnly();

            /// <summary>The scan is done at once; a handler added later is told so when it is added.</summary>
            public event EventHandler FirstScanDone
            {
                add { m_firstScanDone += value; value?.Invoke(this, EventArgs.Empty); }
                remove { m_firstScanDone -= value; }
            }

            public event EventHandler<DeviceAddedEventArgs> DeviceAdded;
            public event EventHandler<DeviceRemovedEventArgs> DeviceRemoved;
            public event EventHandler<RawButtonInputEventArgs> RawButtonInput;
            public event EventHandler<TranslatedButtonInputEventArgs> TranslatedButtonInput;
            public event EventHandler<LoggingEventArgs> LoggingInput;
            public event EventHandler<DeviceLoggingEventArgs> DeviceLoggingInput;

            public void LoggingConfiguration(Logging level, bool enable)
            {
                if (enable && level != Logging.Off)
                    LoggingInput?.Invoke(this, new LoggingEventArgs("Logging level " + level));
            }

            /// <summary>
            /// The flag is ignored here, so calling this changes nothing; in the Jabra SDK it turns
            /// the standard HID events from Jabra devices on or off.
            /// </summary>
            public void SetStdHIDEventsFromJabraDevices(bool enable) { }
        }

        private class AttachedDevice : IDevice
        {
            private HidState m_hidState = HidState.Std;

            public int DeviceId => 1;
            public string Name => "Jabra USB headset";
            public int ProductId => 0x0420;
            public int VendorId => 2830;
            public string ElectronicSerialNumber => "0001";
            public string FirmwareVersion => "1.0";
            public DeviceConnectionType DeviceConnectionType => DeviceConnectionType.USB;
            public bool IsGnHidStdHidSupported => true;
            public bool IsSetBusylightSupported => true;
            public bool IsHookStateSupported => true;
            public bool IsInBandRingerSupported => false;
            public bool IsOutBandRingerSupported => true;
            public bool UseInBandRinger => false;
            public bool IsDongleDevice => false;
            public bool IsOffHook { get; private set; }
            public bool IsRinging { get; private set; }
            public bool IsLocked { get; private set; }
            public HidState GetHidWorkingState() => m_hidState;
            public void SetHidWorkingState(HidState state) { m_hidState = state; Record("hid working state " + state); }
            public void SetRinger(bool ringing) { IsRinging = ringing; Record("ringer " + (ringing ? "on" : "off")); }
            public void SetHookState(bool offHook) { IsOffHook = offHook; Record(offHook ? "off hook" : "on hook"); }
            public void SetBusylightState(bool on) { Record("busylight " + (on ? "on" : "off")); }
            /// <summary>
            /// Locking always succeeds here; in the Jabra SDK it can give false when another
            /// application holds the device.
            /// </summary>
            public bool Lock() => IsLocked = true;
            public bool Unlock() { IsLocked = false; return true; }

            private void Record(string line) => DeviceStandIns.DeviceLog.Record("Jabra " + Name + " " + line);
        }

        private class IntegrationService : IIntegrationService
        {
            private readonly HashSet<Guid> m_clients = new HashSet<Guid>();

            public ClientStateId ClientState { get; set; }
            public bool IsInFocus => m_clients.Count > 0;
            public event EventHandler FocusChanged;

            public void ConnectClient(Guid clientId, string name, Version version)
            {
                if (m_clients.Add(clientId))
                    FocusChanged?.Invoke(this, EventArgs.Empty);
            }

            public void DisconnectClient(Guid clientId)
            {
                if (m_clients.Remove(clientId))
                    FocusChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
