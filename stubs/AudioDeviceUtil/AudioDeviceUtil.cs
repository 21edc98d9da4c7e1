// Stand-in for AudioDeviceUtil, the Windows Core Audio endpoint-notification library: there are no
// Windows audio endpoints here, so no device ever changes and the manager raises no event.
using System;

namespace AudioDeviceUtil
{
    public enum AudioDeviceNotificationEventType
    {
        DefaultDeviceChanged,
        DeviceCreated,
        DeviceStateChanged,
        DeviceRemoved,
        DevicePropertyChanged
    }

    public class AudioDeviceNotificationEventArgs : EventArgs
    {
        public AudioDeviceNotificationEventArgs(string deviceId, AudioDeviceNotificationEventType reason, int state)
        {
            DeviceId = deviceId;
            Reason = reason;
            State = state;
        }

        public string DeviceId { get; }
        public AudioDeviceNotificationEventType Reason { get; }
        public int State { get; }
    }

    public class AudioDeviceManager
    {
        public event EventHandler<AudioDeviceNotificationEventArgs> AudioDeviceEvent;

        public bool RegisterForNotification { get; set; }

        /// <summary>Friendly name of the default communication microphone; null, as there is none here.</summary>
        public static string DefaultCommunicationRecordingDeviceName => null;
    }
}
