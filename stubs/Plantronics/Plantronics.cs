// Stand-in for the parts of the Plantronics (Spokes) COM SDK that 006's embedded interop types
// refer to but do not hold: the three event argument interfaces, and the session manager that
// raises the events. It reports one attached headset and records each headset command it is
// sent, as a line in device-standins.log in the temp folder.
// The enum-typed values are passed as their numbers (the enums live in 006).
using System;

namespace Interop.Plantronics
{
    public interface COMCallEventArgs
    {
        int CallId { get; }
        /// <summary>A value of Interop.Plantronics.CallState.</summary>
        int CallState { get; }
        string DialedNumber { get; }
    }

    public interface COMDeviceListenerEventArgs
    {
        /// <summary>A value of Interop.Plantronics.COMDeviceEventType.</summary>
        int DeviceEventType { get; }
        /// <summary>A value of Interop.Plantronics.DeviceHeadsetButton.</summary>
        int HeadsetButtonPressed { get; }
        /// <summary>A value of Interop.Plantronics.DeviceBaseButton.</summary>
        int BaseButtonPressed { get; }
        string DialedKey { get; }
    }

    public interface COMStateDeviceEventArgs
    {
        bool DeviceArrived { get; }
        string DeviceName { get; }
    }

    public enum HeadsetCommand
    {
        Inactive = 0,
        Ringing = 1,
        Connected = 2
    }

    public class COMSessionManager : IDisposable
    {
        public event Action<COMCallEventArgs> CallStateChanged;
        public event Action<COMDeviceListenerEventArgs> HeadsetButtonPressed;
        public event Action<COMDeviceListenerEventArgs> BaseButtonPressed;
        public event Action<COMStateDeviceEventArgs> DeviceStateChanged;

        public COMSessionManager(string applicationName)
        {
            ApplicationName = applicationName;
        }

        public string ApplicationName { get; }

        /// <summary>One headset is attached.</summary>
        public bool IsDeviceAttached => true;

        public HeadsetCommand LastCommand { get; private set; }

        public void SendCommand(HeadsetCommand command)
        {
            LastCommand = command;
            DeviceStandIns.DeviceLog.Record("Plantronics headset " + command);
        }

        public void Dispose()
        {
            LastCommand = HeadsetCommand.Inactive;
        }
    }
}
