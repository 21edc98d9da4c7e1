/*
 * Drives a USB busylight through the Busylight SDK. It turns the application's busy, free,
 * ringing, do-not-disturb and queue-pause states into colours, and ringing into an alert with
 * sound. Public setters and the *Async methods do not touch the device. They hand work to
 * EnqueueSequentialAction, so SDK calls run in order on the sequential action thread. The shared
 * fields m_controller, m_isBusyLightAttached and m_busyLightMode gate every output method. When
 * the device set changes, the wrapper tears down and rebuilds the controller, then replays the
 * last requested mode. In a headless client almost every method returns without doing anything.
 */
using Busylight;
using System;
using System.Collections.Generic;
using NLog;

namespace UccAPI
{
    public class BusyLightWrapper : UccSequentialActionProcessor
    {
        /// <summary>
        /// Comes from the caller-supplied logger name in a headless client and from the class
        /// logger otherwise.
        /// </summary>
        private readonly Logger m_logger;
        private SDK m_controller;
        /// <summary>
        /// Set to true only by CheckForAttachedDevice, and only when a device supports both light
        /// and sound; every output path returns early while it is false.
        /// </summary>
        private bool m_isBusyLightAttached;
        /// <summary>
        /// Holds the last requested mode even when no controller or device exists, so
        /// OnWmDeviceChanged can replay it after the controller is rebuilt.
        /// </summary>
        private UccBusyLightMode m_busyLightMode;
        private BusylightVolume m_busyLightRingingVolume; // 0 .. 100
        /// <summary>
        /// Changed only inside SetUseBusylight, but the BusyLightMode setter and OnWmDeviceChanged
        /// read it directly on the calling thread.
        /// </summary>
        private bool m_useBusyLight;

        /// <summary>
        /// When true, SetUseBusylight, SetMode, the light methods and device checks all return at
        /// once, so no SDK controller is ever created.
        /// </summary>
        internal bool IsHeadlessClient { get; }

        private BusylightSoundClip m_busyLightRingingSound = BusylightSoundClip.Annoying_Conventional;

        private static PulseSequence m_pulseSequence = null;
        private static readonly BusylightColor m_colorBusy = BusylightColor.Red;
        private static readonly BusylightColor m_colorFree = BusylightColor.Green;
        private static readonly BusylightColor m_colorRinging = new BusylightColor { RedRgbValue = 245, GreenRgbValue = 155, BlueRgbValue = 0 };
        private static BusylightColor m_colorDnd = BusylightColor.Red;
        private static BusylightColor m_colorQueuePause = BusylightColor.Blue;

        internal BusyLightWrapper(bool isHeadlessClient, string loggerName)
        {
            IsHeadlessClient = isHeadlessClient;
            m_logger = IsHeadlessClient ? LogManager.GetLogger(loggerName) : LogManager.GetCurrentClassLogger();

            // Ringing
            m_pulseSequence = new PulseSequence()
            {
                Color = m_colorRinging,
                Step1 = 0,
                Step2 = 10,
                Step3 = 15,
                Step4 = 20,
                Step5 = 20,
                Step6 = 15,
                Step7 = 0
            };
        }

        public new void Dispose()
        {
            base.Dispose();
        }

        // Main thread

        public static List<string> BusyLightRingingSounds
        {
            get
            {
                // Builds the names by stepping the enum's underlying value from Grooves to
                // Loud_Ringing_4 inclusive. A value inside that range with no named member would
                // appear here as its number.
                var result = new List<string>();
                var firstSoundClip = BusylightSoundClip.Grooves;
                var lastSoundClip = BusylightSoundClip.Loud_Ringing_4;
                for (var soundClip = firstSoundClip; soundClip <= lastSoundClip; soundClip++)
                    result.Add(soundClip.ToString());
                return result;
            }
        }

        /// <summary>
        /// Matches names with exact, case-sensitive string comparison over the same range as
        /// BusyLightRingingSounds; an unknown or null name falls back to Annoying_Conventional.
        /// </summary>
        private BusylightSoundClip SoundClipFromString(string soundClipName)
        {
            var firstSoundClip = BusylightSoundClip.Grooves;
            var lastSoundClip = BusylightSoundClip.Loud_Ringing_4;
            for (var soundClip = firstSoundClip; soundClip <= lastSoundClip; soundClip++)
            {
                if (soundClip.ToString() == soundClipName)
                    return soundClip;
            }

            return BusylightSoundClip.Annoying_Conventional;
        }

        /// <summary>
        /// Maps a small step count to the SDK volume by multiplying by 25. For example, 3 becomes
        /// (BusylightVolume)75, 0 or less becomes Mute, and 5 gives 125, which is over 100 and
        /// becomes Max.
        /// </summary>
        private BusylightVolume VolumeFromInt(int intVolume)
        {
            if (intVolume <= 0)
                return BusylightVolume.Mute;

            if (intVolume * 25 > 100)
                return BusylightVolume.Max;

            return (BusylightVolume)(intVolume * 25);
        }

        internal string BusyLightRingingSound
        {
            get => m_busyLightRingingSound.ToString();
            set => m_busyLightRingingSound = SoundClipFromString(value);
        }

        internal int BusyLightRingingVolume
        {
            // Reverses VolumeFromInt by integer division, so a stored 75 reads back as 3.
            get => (int)m_busyLightRingingVolume / 25;
            set => m_busyLightRingingVolume = VolumeFromInt(value);
        }

        internal void StartAlertSampleAsync(string ringingSoundName, int ringingVolume)
        {
            EnqueueSequentialAction(() => StartAlertSample(ringingSoundName, ringingVolume), "StartAlertSample");
        }

        private void StartAlertSample(string ringingSoundName, int ringingVolume)
        {
            try
            {
                // The setter only enqueues SetUseBusylight; if no controller or attached device
                // exists when the checks below run, the sample is skipped without error.
                UseBusylight = true;
                if (m_controller == null)
                    return;

                if (!m_isBusyLightAttached)
                    return;

                // Forces the light off first so that a new sample replaces any alert already
                // playing.
                StopAlertSample();
                m_controller.Alert(m_colorRinging, SoundClipFromString(ringingSoundName), VolumeFromInt(ringingVolume));
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        internal void StopAlertSampleAsync()
        {
            EnqueueSequentialAction(() => StopAlertSample(), "StopAlertSample", true);
        }

        private void StopAlertSample()
        {
            try
            {
                if (m_controller == null)
                    return;

                if (!m_isBusyLightAttached)
                    return;

                // Passes force so the off command reaches the device even when m_busyLightMode
                // already says Off.
                SetMode(UccBusyLightMode.UccBusylightOff, true);
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        internal bool UseBusylight
        {
            get => m_useBusyLight;
            set => EnqueueSequentialAction(() => SetUseBusylight(value), "SetUseBusylight", !value);
        }

        private void SetUseBusylight(bool useBusylight)
        {
            try
            {
                if (IsHeadlessClient)
                    return;

                // Repeating the current value does nothing, so a second enable does not create a
                // second controller.
                if (useBusylight == m_useBusyLight)
                    return;

                // The flag is updated before the controller work, so it stays changed even if the
                // inner block throws and its exception is swallowed.
                m_useBusyLight = useBusylight;

                try
                {
                    if (m_useBusyLight)
                    {
                        try
                        {
                            if (m_controller == null)
                            {
                                m_controller = new SDK();
                                m_controller.OnBusylightChanged += m_controller_BusyLightChanged;
                                // Stays false until CheckForAttachedDevice below has queried the
                                // new controller.
                                m_isBusyLightAttached = false;
                            }
                        }
                        catch (Exception)
                        {
                            // If the SDK constructor throws, the controller stays null; the
                            // attached check then clears the flag and every light call becomes a
                            // no-op.
                            m_controller = null;
                            m_isBusyLightAttached = false;
                        }

                        CheckForAttachedDevice();
                        // Starts from a dark light so that no colour from an earlier session stays
                        // visible.
                        LightOff();
                    }
                    else
                    {
                        if (m_controller == null)
                            return;

                        if (m_isBusyLightAttached)
                            LightOff();

                        m_controller.OnBusylightChanged -= m_controller_BusyLightChanged;
                        m_controller.Terminate();
                        m_controller = null;
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("ShowMode", exception);
            }
        }

        internal UccBusyLightMode BusyLightMode
        {
            get => m_busyLightMode;
            set
            {
                // Reads m_useBusyLight on the caller's thread; requests made while the busylight
                // is disabled are dropped, not queued.
                if (!m_useBusyLight)
                    return;

                EnqueueSequentialAction(() => SetMode(value, false), "SetMode", value == UccBusyLightMode.UccBusylightOff);
            }
        }

        private void SetMode(UccBusyLightMode newBusyLightMode, bool force)
        {
            try
            {
                if (IsHeadlessClient)
                    return;

                // Without force, a request for the current mode is skipped, so repeated status
                // updates do not restart a ringing alert.
                if (!force && (m_busyLightMode == newBusyLightMode))
                    return;

                // Recorded before the controller and attachment checks, so the requested mode is
                // remembered even when nothing can be shown.
                m_busyLightMode = newBusyLightMode;

                if (m_controller == null)
                    return;

                if (!m_isBusyLightAttached)
                    return;

                switch (newBusyLightMode)
                {
                    case UccBusyLightMode.UccBusylightOff:
                        LightOff();
                        break;

                    case UccBusyLightMode.UccBusylightBusy:
                        LightOn(m_colorBusy);
                        break;

                    case UccBusyLightMode.UccBusylightFree:
                        LightOn(m_colorFree);
                        break;

                    case UccBusyLightMode.UccBusyLightRinging:
                    case UccBusyLightMode.UccBusyLightRingingSecondaryCall:
                        // Both ringing modes go to Alert; the secondary variant is flagged so
                        // Alert can make it silent.
                        var isSecondaryCall = newBusyLightMode == UccBusyLightMode.UccBusyLightRingingSecondaryCall;
                        Alert(isSecondaryCall);
                        break;

                    case UccBusyLightMode.UccBusyLightDnd:
                        LightOn(m_colorDnd);
                        break;

                    case UccBusyLightMode.UccBusyLightQueuePause:
                        LightOn(m_colorQueuePause);
                        break;
                }
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("ShowMode", exception);
            }
        }

        private void CheckForAttachedDevice()
        {
            try
            {
                if (IsHeadlessClient)
                    return;

                m_logger.Trace("");

                if (m_controller == null)
                {
                    m_isBusyLightAttached = false;
                    return;
                }

                var list = m_controller.GetAttachedBusylightDeviceList();
                var isAttached = false;
                foreach (var item in list)
                {
                    // The first device that supports both light and sound is enough to mark the
                    // busylight attached.
                    if (item.IsLightSupported && item.IsSoundSupported)
                    {
                        m_logger.Info("Found busylight device supporting light and sound");
                        isAttached = true;
                        break;
                    }
                }

                m_isBusyLightAttached = isAttached;
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        // Main thread
        internal void OnWmDeviceChanged()
        {
            if (IsHeadlessClient)
                return;

            m_logger.Trace("");

            // Device changed messages can arrive very short
            var lastBusyLightRequest = m_busyLightMode;
            // The last mode is captured before the early return so that it can be restored after
            // the rebuild below.
            if (!m_useBusyLight)
                return;

            // Toggling UseBusylight off and on queues a full teardown and re-creation of the SDK
            // controller, which re-runs CheckForAttachedDevice against the new device set.
            UseBusylight = false;
            // Resetting the mode directly keeps the replayed SetMode from being treated as a
            // no-op; it is forced as well.
            m_busyLightMode = UccBusyLightMode.UccBusylightOff;
            UseBusylight = true;

            if (lastBusyLightRequest == UccBusyLightMode.UccBusylightOff)
                return;

            EnqueueSequentialAction(() => SetMode(lastBusyLightRequest, true), "SetMode");
        }

        // Main thread
        private void m_controller_BusyLightChanged()
        {
            m_logger.Info("");
            // The SDK event only schedules a re-check, so the attachment flag is updated on the
            // sequential action thread.
            EnqueueSequentialAction(() => CheckForAttachedDevice(), "CheckForAttachedDevice");
        }

        // Sequential action thread
        private void Alert(bool isSecondaryCall)
        {
            if (IsHeadlessClient)
                return;

            if (m_controller == null)
                return;

            if (!m_isBusyLightAttached)
                return;

            // Unlike the other paths, an alert also requires the controller to report sound
            // support.
            if (!m_controller.IsSoundSupported)
                return;

            // A secondary call uses the fixed clip at Mute volume, so it only flashes the ringing
            // colour; a primary call uses the configured clip and volume.
            m_controller.Alert(m_colorRinging, isSecondaryCall ? BusylightSoundClip.Annoying_Conventional : m_busyLightRingingSound,
                isSecondaryCall ? BusylightVolume.Mute : m_busyLightRingingVolume);
        }

        // Single main thread AND sequential action thread
        internal void LightOffAsync()
        {
            if (IsHeadlessClient)
                return;

            EnqueueSequentialAction(() => LightOff(), "LightOff", true);
        }

        // Single main thread AND sequential action thread
        internal void LightOff()
        {
            if (IsHeadlessClient)
                return;

            // Goes through LightOn, so the same controller and attachment guards apply.
            LightOn(BusylightColor.Off);
        }

        // Sequential action thread
        private void LightOn(BusylightColor color)
        {
            if (IsHeadlessClient)
                return;

            if (m_controller == null)
                return;

            if (!m_isBusyLightAttached)
                return;

            m_controller.Light(color);
        }
    }
}
