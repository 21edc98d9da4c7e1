// Stand-in for the Yealink USB SDK: the headset device service and the Yealink connector
// integration. Its first scan finds one attached USB headset, which records each ring, hook,
// busylight and contact it is told, as a line in device-standins.log in the temp folder; it
// keeps the softphone state the program sets.
using System;
using System.Collections.Generic;

namespace YealinkUsbSDK
{
    public enum HidInputDef
    {
        Unknown = 0,
        HookState = 1,
        Reject = 2,
        Flash = 3,
        Redial = 4,
        Clear = 5,
        Key0 = 10,
        Key1 = 11,
        Key2 = 12,
        Key3 = 13,
        Key4 = 14,
        Key5 = 15,
        Key6 = 16,
        Key7 = 17,
        Key8 = 18,
        Key9 = 19,
        KeyAsterisk = 20,
        KeyPound = 21
    }

    public enum HidStateDef
    {
        Disable = 0,
        StdHidState = 1,
        YlHidState = 2
    }

    public enum UsbBusylight
    {
        Off = 0,
        On = 1
    }

    public enum DeviceConnectionType
    {
        Usb = 0,
        Bluetooth = 1
    }

    public class ContactInfo
    {
        public string Name { get; set; }
        public string Number { get; set; }
    }

    public class PairedDevice
    {
        public string Name { get; set; }
        public bool IsConnected { get; set; }
    }

    public interface IDevice
    {
        int DeviceId { get; }
        string Name { get; }
        int ProductId { get; }
        DeviceConnectionType DeviceConnectionType { get; }
        bool IsDongleDevice { get; }
        bool IsYlHidStdHidSupported();
        HidStateDef GetHidWorkingState();
        void SetHidWorkingState(HidStateDef state);
        bool IsBusylightSupported();
        bool IsOffHookSupported();
        bool IsRingSupported();
        List<PairedDevice> GetPairedList();
        void SetRing(bool ringing);
        void SetOffHook(bool offHook);
        void SetCurrentTalkContact(ContactInfo contact);
        void SetBusylightStatus(UsbBusylight status);
    }

    public class DeviceAddedEventArgs : EventArgs
    {
        public DeviceAddedEventArgs(IDevice device) { Device = device; }
        public IDevice Device { get; }
    }

    public class DeviceRemovedEventArgs : EventArgs
    {
        public DeviceRemovedEventArgs(int deviceId) { DeviceId = deviceId; }
        public int DeviceId { get; }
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
        public HidInputDef ButtonId { get; set; }
        public bool Value { get; set; }
    }

    public class SoftPhoneFocusChangeEventArgs : EventArgs
    {
        public SoftPhoneFocusChangeEventArgs(bool focusChange) { FocusChange = focusChange; }
        public bool FocusChange { get; }
    }

    public interface IDeviceService
    {
        string SdkVersion { get; }
        event EventHandler FirstScanDone;
        event EventHandler<DeviceAddedEventArgs> DeviceAdded;
        event EventHandler<DeviceRemovedEventArgs> DeviceRemoved;
        event EventHandler<RawButtonInputEventArgs> RawButtonInput;
        event EventHandler<TranslatedButtonInputEventArgs> TranslatedButtonInput;
        event EventHandler<SoftPhoneFocusChangeEventArgs> SoftPhoneFocusChangeInput;
        List<IDevice> GetAllAvailableDevices();
        void SetStdHIDEventsFromYealinkDevices(bool enable);
    }

    public interface IIntegrationService
    {
        void ConnectToYealinkConnecter(string clientId, string applicationName);
        void DisconnectFromYealinkConnecter();
        void SetSoftphoneReady(bool isReady);
        bool IsSoftphoneInFocus();
    }

    public class ServiceFactory
    {
        private string m_appId;

        public void SetAppId(string appId)
        {
            m_appId = appId;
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
            private EventHandler m_firstScanDone;

            public string SdkVersion => "stand-in";

            private readonly List<IDevice> m_devices = new List<IDevice> { new AttachedDevice() };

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
            public event EventHandler<SoftPhoneFocusChangeEventArgs> SoftPhoneFocusChangeInput;

            public List<IDevice> GetAllAvailableDevices() => new List<IDevice>(m_devices);

            public void SetStdHIDEventsFromYealinkDevices(bool enable) { }
        }

        private class AttachedDevice : IDevice
        {
            private HidStateDef m_hidState = HidStateDef.StdHidState;

            public int DeviceId => 1;
            public string Name => "Yealink USB headset";
            public int ProductId => 0x0100;
            public DeviceConnectionType DeviceConnectionType => DeviceConnectionType.Usb;
            public bool IsDongleDevice => false;
            public bool IsYlHidStdHidSupported() => true;
            public HidStateDef GetHidWorkingState() => m_hidState;
            public void SetHidWorkingState(HidStateDef state) { m_hidState = state; Record("hid working state " + state); }
            public bool IsBusylightSupported() => true;
            public bool IsOffHookSupported() => true;
            public bool IsRingSupported() => true;
            public List<PairedDevice> GetPairedList() => new List<PairedDevice>();
            public void SetRing(bool ringing) => Record("ring " + (ringing ? "on" : "off"));
            public void SetOffHook(bool offHook) => Record(offHook ? "off hook" : "on hook");
            public void SetCurrentTalkContact(ContactInfo contact) => Record("talk contact " + contact?.Name + " " + contact?.Number);
            public void SetBusylightStatus(UsbBusylight status) => Record("busylight " + status);

            private void Record(string line) => DeviceStandIns.DeviceLog.Record("Yealink " + Name + " " + line);
        }

        private class IntegrationService : IIntegrationService
        {
            private string m_clientId;
            private bool m_ready;

            public void ConnectToYealinkConnecter(string clientId, string applicationName) { m_clientId = clientId; }
            public void DisconnectFromYealinkConnecter() { m_clientId = null; m_ready = false; }
            public void SetSoftphoneReady(bool isReady) { m_ready = isReady && m_clientId != null; }
            public bool IsSoftphoneInFocus() => m_clientId != null;
        }
    }
}
