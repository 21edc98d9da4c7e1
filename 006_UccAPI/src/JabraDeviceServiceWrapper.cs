/*
 * Connects to Jabra headsets through the Jabra SDK device and integration services. Setup runs on
 * the sequential action thread. It subscribes to device add/remove, button and logging events, and
 * registers this application as a soft-phone client. m_knownDevices, keyed by SDK device ID and
 * locked on every access, holds one JabraDeviceWrapper per connected Jabra device. Button presses
 * are queued, then routed to the matching wrapper, which calls back into the Send* methods that
 * raise this class's events. The outgoing commands (ringer, hook state, headset busylight, client
 * state) are queued too, and are applied only to known USB devices that report support for each
 * feature.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using JabraSDK;
using Microsoft.Win32;
using NLog;

namespace UccAPI
{
    // https://developer.jabra.com/devicemanagmentsdk
    // https://developer.jabra.com/FAQDevService
    internal class JabraDeviceServiceWrapper : UccSequentialActionProcessor
    {
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        internal event EventHandler HookPressed;
        internal event EventHandler FlashPressed;
        internal event EventHandler RedialPressed;
        internal event EventHandler RejectCallPressed;
        internal event PlantronicsWrapper.PlantronicsDialPhoneNumberHandler DialPhoneNumber;
        internal event PlantronicsWrapper.PlantronicsDialPhoneNumberHandler DialDtmf;

        private IDeviceService m_deviceService;
        private IIntegrationService m_integrationService;
        private bool m_isSoftPhoneReady;
        /// <summary>
        /// Also serves as the lock object for every read and write of the device set, including the
        /// per-device calls made while iterating it.
        /// </summary>
        private readonly Dictionary<int, JabraDeviceWrapper> m_knownDevices = new Dictionary<int, JabraDeviceWrapper>();

        /// <summary>
        /// Fixed client identity passed to ConnectClient and DisconnectClient; both calls must use
        /// the same value.
        /// </summary>
        private readonly Guid m_guid = new Guid("9383D20F-7DD7-4904-9C7B-FE34D774984D");

        /// <summary>
        /// Starts as true so phone numbers can be dialled before the integration service reports
        /// focus.
        /// </summary>
        private bool m_isSoftPhoneInFocus = true;

        internal JabraDeviceServiceWrapper(string applicationName, Version applicationVersion)
        {
            // On a remote terminal-server session Initialize is never queued, so m_deviceService
            // and m_integrationService stay null and every *Async method returns at once.
            if (UccUtils.IsWindowsServer() && !UccUtils.IsRunningLocally())
            {
                m_logger.Info("Running remotely on terminal server, do not initialize Jabra SDK");
                return;
            }

            // Run on sequential action thread to avoid thread problems:
            // - Device added/removed
            // - Register/Unregister client
            EnqueueSequentialAction(() => Initialize(applicationName, applicationVersion), "Initialize Jabra SDK");
        }

        private void Initialize(string applicationName, Version applicationVersion)
        {
            try
            {
                // Get the ServiceFactory
                var serviceFactory = new ServiceFactory();
                // Clients must set their Client ID - this can be generated on http://developer.jabra.com/
                serviceFactory.SetClientId("YOUR_JABRA_CLIENT_ID");
                // Create the Device Service. This service must be instantiated first. This service will manage USB devices connected.
                m_deviceService = serviceFactory.CreateDeviceService();

                // Create the Integration Service. This service must be instantiated second. This service will communicate, depending upon platform, to the Jabra Link 360 if a Stereo or Sotware client.
                m_integrationService = serviceFactory.CreateIntegrationService();

                // A failure anywhere from here on is caught by the outer handler, leaving the
                // services created but only partly subscribed.
                m_logger.Trace("Jabra SDK: " + m_deviceService.SdkVersion);

                // First Scan Done: Lists all devices connected to Service.
                m_deviceService.FirstScanDone += OnFirstScanDone;

                // Device Removed: When a device is removed, this event is triggered. Provides the removed device ID's.
                m_deviceService.DeviceRemoved += OnDeviceRemoved;

                // Device Added: When a new device is added, this event is triggered. Provides new device ID's
                m_deviceService.DeviceAdded += OnDeviceAdded;

                // Raw Button Input
                m_deviceService.RawButtonInput += OnRawButtonInput;

                // Translated Button Input
                m_deviceService.TranslatedButtonInput += OnTranslatedButtonInput;

                m_deviceService.LoggingInput += JabraLog;
                m_deviceService.DeviceLoggingInput += JabraDeviceLog;
                m_deviceService.LoggingConfiguration(Logging.Trace, true);

                // Prevents the generation of standard HID type events when Jabra devices are connected
                m_deviceService.SetStdHIDEventsFromJabraDevices(false);

                // The integration step has its own handler, so a failure here keeps the device
                // events already subscribed working.
                try
                {
                    var currentIntegrationService = m_integrationService;
                    if (currentIntegrationService == null)
                        return;

                    m_logger.Trace("Integration service: Connect client and set client state");
                    // Connect to the Integration layer using a unique GUID and device name. The device name will appear in Control Center or on P8 / P6 Display, when connected.
                    currentIntegrationService.ConnectClient(m_guid, applicationName, applicationVersion);
                    // Software Client. Set the initial client state when connected.
                    currentIntegrationService.ClientState = ClientStateId.OffDuty;
                    currentIntegrationService.FocusChanged += OnItegrationService_FocusChanged;
                    // Reads the current focus once here, because FocusChanged only reports later
                    // changes.
                    m_isSoftPhoneInFocus = currentIntegrationService.IsInFocus;
                    m_logger.Trace("Integration service: Connect client and set client state done");
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("Jabra integration service", ex);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Device log lines and service log lines both end up in JabraLog(string) and are filtered
        /// the same way.
        /// </summary>
        private void JabraDeviceLog(object sender, DeviceLoggingEventArgs eventArgs)
        {
            try
            {
                if (eventArgs?.Data == null)
                    return;

                JabraLog(eventArgs.Data);
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }


        private void JabraLog(object sender, LoggingEventArgs eventArgs)
        {
            try
            {
                if (eventArgs?.Data == null)
                    return;

                JabraLog(eventArgs.Data);
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        private void JabraLog(string logMessage)
        {
            try
            {
                if (string.IsNullOrEmpty(logMessage))
                    return;

                // Filtering only happens when trace logging is on; otherwise every message is
                // discarded here.
                if (!m_logger.IsTraceEnabled)
                    return;

                // Messages containing any of these four markers are dropped entirely.
                if (logMessage.Contains("BATTERY_STATUS"))
                    return;

                if (logMessage.Contains("Acoustic Logging"))
                    return;

                if (logMessage.Contains("Speech_Analysis"))
                    return;

                if (logMessage.Contains("Boom Position"))
                    return;

                // Cuts the message at its last closing brace and drops everything from it on. For
                // example, "a{b}c" is logged as "a{b".
                var indexBrace = logMessage.LastIndexOf('}');
                if (indexBrace != -1)
                    logMessage = logMessage.Remove(indexBrace);

                m_logger.Trace(logMessage ?? "");
            }
            catch (Exception)
            {
                // ignored
            }
        }

        public new void Dispose()
        {
            try
            {
                // The field is cleared before disconnecting, so handlers and *Async methods that
                // read it see null instead of a service being torn down.
                var currentIntegrationService = m_integrationService;
                m_integrationService = null;
                currentIntegrationService?.DisconnectClient(m_guid);
            }
            catch (Exception)
            {
                // ignored
            }
            
            try
            {
                if (m_deviceService != null)
                {
                    // These five handlers are removed before the reference is dropped, so SDK
                    // callbacks stop reaching this object.
                    m_deviceService.FirstScanDone -= OnFirstScanDone;
                    m_deviceService.DeviceAdded -= OnDeviceAdded;
                    m_deviceService.DeviceRemoved -= OnDeviceRemoved;
                    m_deviceService.RawButtonInput -= OnRawButtonInput;
                    m_deviceService.TranslatedButtonInput -= OnTranslatedButtonInput;
                    m_deviceService = null;
                }
            }
            catch (Exception)
            {
                // ignored
            }

            base.Dispose();
        }

        private void OnItegrationService_FocusChanged(object sender, EventArgs e)
        {
            try
            {
                var currentIntegrationService = m_integrationService;
                if (currentIntegrationService == null)
                    return;

                // This flag gates SendDialPhoneNumberEvent, so dial requests from a device are
                // ignored while another client has focus.
                m_isSoftPhoneInFocus = currentIntegrationService.IsInFocus;
                m_logger.Trace("SoftPhone Focus changed. In focus: {0}", m_isSoftPhoneInFocus);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        private void OnFirstScanDone(object sender, EventArgs eventArgs)
        {
            m_logger.Trace("");

            // Devices already present at startup arrive here once; devices attached later come
            // through OnDeviceAdded, and AddDevice skips any ID it already holds.
            ReadOnlyCollection<IDevice> availableDevices = m_deviceService.AvailableDevices;
            foreach (IDevice device in availableDevices)
            {
                // There is a jabra device connected
                // Print some information on the device
                if (!IsJabraDevice(device))
                    m_logger.Trace(string.Format("No Jabra device. Vendor ID: {0}, DeviceId: {1}, Name: {2}", device?.VendorId, device?.DeviceId, device?.Name));
                else
                    AddDevice(device);
            }
        }

        private void OnDeviceAdded(object sender, DeviceAddedEventArgs eventArgs)
        {
            if (!IsJabraDevice(eventArgs.Device))
            {
                m_logger.Trace(string.Format("No Jabra device. Vendor ID: {0}, DeviceId: {1}, Name: {2}", eventArgs.Device?.VendorId, eventArgs.Device?.DeviceId, eventArgs.Device?.Name));
                return;
            }

            AddDevice(eventArgs.Device);
        }

        private bool IsJabraDevice(IDevice device)
        {
            if (device == null)
                return false;

            // Identifies a device by its USB vendor ID alone; a null device counts as not
            // matching.
            return device.VendorId == 2830; // JAB
        }

        private void AddDevice(IDevice device)
        {
            try
            {
                if (device == null)
                    return;

                lock (m_knownDevices)
                {
                    // Deliver wrong name
                    var deviceId = device.DeviceId;
                    try
                    {
                        m_logger.Trace(string.Format("DeviceId: {0}, Name: {1}, Product ID: {2}, Serial: {3}, Firmware: {4}", device.DeviceId, device.Name ?? string.Empty, device.ProductId, device.ElectronicSerialNumber ?? string.Empty, device.FirmwareVersion));
                    }
                    catch (Exception)
                    {
                        m_logger.Trace(string.Format("Key: {0}", deviceId));
                    }

                    // A duplicate ID keeps the first wrapper and creates no second one.
                    if (m_knownDevices.ContainsKey(deviceId))
                        return;

                    m_knownDevices.Add(deviceId, new JabraDeviceWrapper(device, this));
                    // Always true right after an add; it is recomputed here so that add and remove
                    // keep it in step with the dictionary under the same lock.
                    AnyDeviceConnected = m_knownDevices.Count != 0;
                }
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        private void OnDeviceRemoved(object sender, DeviceRemovedEventArgs eventArgs)
        {
            m_logger.Trace("");

            if (eventArgs.Device == null)
                return;

            try
            {
                // Exception if USB device is removed:
                // Exception: Message: Object reference not set to an instance of an object., Source: c++_cli - wrongly sorted events?
                var device = eventArgs.Device;
                if (!IsJabraDevice(device))
                    return;

                // Stays -1 if reading the ID throws; that key is not normally in the dictionary,
                // so the removal below is skipped.
                var deviceId = -1;
                try
                {
                    deviceId = eventArgs.Device.DeviceId;
                }
                catch (Exception)
                {
                    // ignored
                }

                try
                {
                    m_logger.Trace(string.Format("DeviceId: {0}, Name: {1}, Product ID: {2}, Serial: {3}, Firmware: {4}", device.DeviceId, device.Name ?? string.Empty, device.ProductId, device.ElectronicSerialNumber ?? string.Empty, device.FirmwareVersion));
                }
                catch (Exception)
                {
                    m_logger.Trace(string.Format("Key: {0}", deviceId));
                }

                lock (m_knownDevices)
                {
                    if (!m_knownDevices.ContainsKey(deviceId))
                        return;

                    m_knownDevices.Remove(deviceId);
                    // Becomes false only when the last known device is removed.
                    AnyDeviceConnected = m_knownDevices.Count != 0;
                }
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        private void OnRawButtonInput(object sender, RawButtonInputEventArgs eventArgs)
        {
            m_logger.Trace(string.Format("DeviceId: {0}, UsagePage: {1}, Usage: {2}, Value: {3}", eventArgs.DeviceId, eventArgs.UsagePage, eventArgs.Usage, eventArgs.Value));
        }

        private void OnTranslatedButtonInput(object sender, TranslatedButtonInputEventArgs eventArgs)
        {
            // Run on sequential action thread to not block the translated button reader
            EnqueueSequentialAction(() => HandleOnTranslatedButtonInput(sender, eventArgs), "OnTranslatedButtonInput");
        }

        private void HandleOnTranslatedButtonInput(object sender, TranslatedButtonInputEventArgs eventArgs)
        {
            lock (m_knownDevices)
            {
                // Input from a device that was not accepted by AddDevice, or was already removed,
                // is logged and dropped.
                if (!m_knownDevices.TryGetValue(eventArgs.DeviceId, out JabraDeviceWrapper device))
                {
                    m_logger.Trace(string.Format("Ignore event from DeviceId: {0}", eventArgs.DeviceId));
                    return;
                }

                m_logger.Trace(string.Format("DeviceId: {0}, ButtonId: {1}, Value: {2}", eventArgs.DeviceId, eventArgs.ButtonId, eventArgs.Value));
                // Runs while the lock is held, so any event the wrapper raises through the Send*
                // methods is also raised under that lock.
                device.OnButtonInput(sender, eventArgs);
            }
        }

        internal void SendHardwareHookEvent(int productId, bool hookOff)
        {
            // The hook event is the only one that carries the product ID and the new hook state;
            // flash, redial and reject send empty event arguments.
            HookPressed?.Invoke(this, new HeadsetHookEventArgs(productId, hookOff));
        }

        internal void SendHardwareFlashEvent(int productId)
        {
            FlashPressed?.Invoke(this, EventArgs.Empty);
        }

        internal void SendHardwareRedialEvent(int productId)
        {
            RedialPressed?.Invoke(this, EventArgs.Empty);
        }

        internal void SendHardwareRejectCallEvent(int productId)
        {
            RejectCallPressed?.Invoke(this, EventArgs.Empty);
        }

        internal void SendDialDtmfEvent(string dtmfString)
        {
            DialDtmf?.Invoke(dtmfString);
        }

        internal void SendDialPhoneNumberEvent(string phoneNumber)
        {
            // Unlike DTMF, phone numbers are forwarded only while this client has focus in the
            // integration service.
            if (!m_isSoftPhoneInFocus)
                return;

            DialPhoneNumber?.Invoke(phoneNumber);
        }

        internal void SetRingerAsync(bool ringing)
        {
            if (m_deviceService == null)
                return;

            // IsRinging is updated on the caller's thread straight away, before the queued
            // SetRinger reaches any device; it is not updated when the device service is missing.
            IsRinging = ringing;
            EnqueueSequentialAction(() => SetRinger(ringing), "SetRinger", !ringing);
        }

        private void SetRinger(bool ringing)
        {
            if (m_deviceService == null)
                return;

            lock (m_knownDevices)
            {
                foreach (JabraDeviceWrapper knownDevice in m_knownDevices.Values)
                {
                    // Devices that are not USB are skipped; the same filter applies to hook state
                    // and headset busylight.
                    if (!knownDevice.IsUsbDevice)
                        continue;

                    // Devices that report no ringer support are skipped silently.
                    if (knownDevice.IsSetRingerSupported)
                        knownDevice.SetRinger(ringing);
                }
            }
        }

        internal bool IsRinging { get; private set; }

        internal void SetHookStateAsync(bool hookState)
        {
            if (m_deviceService == null)
                return;

            // False in next action always executed for other devices
            EnqueueSequentialAction(() => SetHookState(hookState), "SetHookState", !hookState);
        }

        private void SetHookState(bool hookState)
        {
            if (m_deviceService == null)
                return;

            lock (m_knownDevices)
            {
                foreach (JabraDeviceWrapper knownDevice in m_knownDevices.Values)
                {
                    if (!knownDevice.IsUsbDevice)
                        continue;

                    // Only devices that report hook-state support receive the new state.
                    if (knownDevice.IsHookStateSupported)
                        knownDevice.SetHookState(hookState, false);
                }
            }
        }

        internal void SetHeadsetBusylightAsync(bool busylightOn)
        {
            if (m_deviceService == null)
                return;

            EnqueueSequentialAction(() => SetHeadsetBusylight(busylightOn), "SetHeadsetBusylight", !busylightOn);
        }

        private void SetHeadsetBusylight(bool busylightOn)
        {
            if (m_deviceService == null)
                return;

            lock (m_knownDevices)
            {
                foreach (JabraDeviceWrapper knownDevice in m_knownDevices.Values)
                {
                    if (!knownDevice.IsUsbDevice)
                        continue;

                    // Only devices that report busylight support receive the command.
                    if (knownDevice.IsSetBusylightSupported)
                        knownDevice.SetBusylight(busylightOn);
                }
            }
        }

        internal bool AnyDeviceConnected { get; private set; }

        internal void SetSoftPhoneReadyAsync(bool isReady)
        {
            // Returns at once when the integration service was never connected, for example on a
            // remote session or after Dispose.
            if (m_integrationService == null)
                return;

            EnqueueSequentialAction(() => SetSoftPhoneReady(isReady), "SetSoftPhoneReadyAsync", !isReady);
        }

        private void SetSoftPhoneReady(bool isReady)
        {
            try
            {
                var currentClient = m_integrationService;
                if (currentClient == null)
                    return;

                // Repeating the current state sends nothing to the integration service.
                if (m_isSoftPhoneReady == isReady)
                    return;

                m_isSoftPhoneReady = isReady;
                // Ready maps to InWorkingMode and not ready maps to OffDuty, the same state set
                // during Initialize.
                var state = isReady
                    ? ClientStateId.InWorkingMode
                    : ClientStateId.OffDuty;

                // The following example refers to setting the client state as In ”working mode”, which switches on the A/B and C/Busy lights of a Jabra Pro 930.
                m_logger.Trace("Integration service: Set client state");
                currentClient.ClientState = state;
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("Jabra integration service", exception);
            }
        }

        internal static bool IsJabraSdkInstalled()
        {
            RegistryKey localKey = null;
            try
            {
                // Tries the 64-bit registry view first and, if that cannot be opened, falls back
                // to the default view below.
                localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            }
            catch (Exception)
            {
                // ignored
            }

            if (localKey == null)
            {
                try
                {
                    localKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            if (localKey != null)
            {
                try
                {
                    // A missing subkey gives null through the null-conditional and a missing value
                    // gives the default 0; both fail the check below, and a value that is not an
                    // int throws in the cast and is caught.
                    var installedGnNetcomSDK = (int?)localKey.OpenSubKey(@"SOFTWARE\CYTEREN\APP")?.GetValue(@"InstalledGnNetcomSDK", 0);
                    if (installedGnNetcomSDK == 1)
                    {
                        var applicationPath = UccUtils.ApplicationPath();
                        var jabraSdkFilePath = Path.Combine(applicationPath, "JabraSDK.dll");
                        // The registry flag alone is not enough: JabraSDK.dll must also be in the
                        // application folder.
                        if (File.Exists(jabraSdkFilePath))
                        {
                            m_logger.Trace("Installed");
                            return true;
                        }
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
            }

            m_logger.Trace("Not installed");
            return false;
        }
    }
}
