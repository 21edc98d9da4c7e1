/*
 * Finds attached keypad devices, opens one UccSnomD7Device per matching serial port, and keeps
 * them in step with the function key configuration. Discovery walks the USB enumeration keys in
 * the local machine registry for the supported device string, resolves each instance's COM port
 * and opens it. It runs on a background task at start, from a 30-second timer and on device-change
 * notifications. Function keys are spread over the open devices 18 at a time, state events recolor
 * their LEDs, and device key presses are forwarded through KeyPressed. Locking m_snomD7Devices
 * guards both the device list and the id-to-device map.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;

namespace UccAPI
{
    internal class UccSnomD7Wrapper
    {
        /// <summary>
        /// Re-raises each device's key event with the function key id and the press/release flag.
        /// It can fire on any device's serial receive thread.
        /// </summary>
        internal event SnomKeyPressHandler KeyPressed;

        private List<UccSnomD7Device> m_snomD7Devices = new List<UccSnomD7Device>();
        /// <summary>
        /// Port names seen by the last scan. A refresh that finds the same set and healthy devices
        /// does nothing.
        /// </summary>
        private HashSet<string> m_comPortNames = new HashSet<string>();
        private System.Threading.Timer m_refreshDeviceListTimer;
        private UccFunctionKeys m_functionKeys;
        private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Registry subkey names under the USB enumeration key that identify supported devices;
        /// they are matched exactly.
        /// </summary>
        private readonly HashSet<string> m_supportedDeviceStrings = new HashSet<string>();

        /// <summary>
        /// Maps a function key id to the devices showing it. SetFunctionKeys rebuilds it, and state
        /// events read it.
        /// </summary>
        private MultiValueDictionary<string, UccSnomD7Device> m_functionKeyId2DeviceMap = new MultiValueDictionary<string, UccSnomD7Device>();

        internal UccSnomD7Wrapper(UccFunctionKeys functionKeys)
        {
            m_functionKeys = functionKeys;

            m_supportedDeviceStrings.Add("VID_251C&PID_0136");

            // The initial scan is not a refresh, so it skips the port-set comparison and opens
            // whatever it finds.
            OpenAttachedDevicesAsync(false);

            functionKeys.ServerConnection.EventQueue.AddEventHandler(OnUccEvent);
            // A due time of 0 makes the timer fire right away and then every 30 000 ms. Its
            // refresh can overlap the initial scan, and the lock in OpenAttachedDevices makes them
            // run one after the other.
            m_refreshDeviceListTimer = new System.Threading.Timer(m_refreshDeviceListTimer_Elapsed, null, 0, 30 * 1000);
        }

        private void m_refreshDeviceListTimer_Elapsed(object sender)
        {
            OpenAttachedDevicesAsync(true);
        }

        /// <summary>
        /// Handles only function key events. A configuration change re-lays out every device; a
        /// state change recolors that key's LED on each device showing it.
        /// </summary>
        private void OnUccEvent(UccEventBase uccEvent)
        {
            if (uccEvent.EventFilter != UccEventTypeFilter.UccFunctionKeyEvents)
            {
                return;
            }

            switch (uccEvent.EventType)
            {
                case UccEventType.UccFunctionKeysChangedEvent:
                    UccFunctionKeysChangedEvent uccFunctionKeysChangedEvent = uccEvent as UccFunctionKeysChangedEvent;
                    if (uccFunctionKeysChangedEvent == null)
                    {
                        return;
                    }

                    SetFunctionKeys(uccFunctionKeysChangedEvent.FunctionKeys);

                    break;

                case UccEventType.UccFunctionKeyStateEvent:
                    UccFunctionKeyStateEvent functionKeyStateEvent = uccEvent as UccFunctionKeyStateEvent;
                    if (functionKeyStateEvent == null)
                    {
                        return;
                    }

                    // This map is read under the lock, because SetFunctionKeys and
                    // CloseDevices may modify it on another thread.
                    lock (m_snomD7Devices)
                    {
                        HashSet<UccSnomD7Device> snomDevices = null;

                        if(!m_functionKeyId2DeviceMap.TryGetValue(functionKeyStateEvent.FunctionKey.Id, out snomDevices))
                        {
                            return;
                        }

                        var ledColors = ColorFromState(functionKeyStateEvent.FunctionKey);

                        foreach(var device in snomDevices)
                        {
                            // The device resolves the id to its own cells, so every cell with this
                            // id on that device changes.
                            device.SetLed(functionKeyStateEvent.FunctionKey.Id, ledColors);
                        }
                    }

                    break;
            }
        }

        /// <summary>
        /// Passing false keeps the timer running, as a refresh does when it reopens devices. The
        /// lock is re-entrant, so OpenAttachedDevices can call this while already holding it.
        /// </summary>
        internal void CloseDevices(bool stopRefreshTimer)
        {
            if (stopRefreshTimer)
            {
                m_refreshDeviceListTimer.Change(Timeout.Infinite, Timeout.Infinite);
            }

            lock (m_snomD7Devices)
            {
                foreach (UccSnomD7Device device in m_snomD7Devices)
                {
                    device.Close();
                }

                m_snomD7Devices.Clear();
                m_functionKeyId2DeviceMap.Clear();
            }
        }

        /// <summary>
        /// Blanks the LEDs and cached captions on every open device, without closing any device or
        /// touching the id-to-device map.
        /// </summary>
        internal void ClearScreenAndLeds()
        {
            lock (m_snomD7Devices)
            {
                foreach (UccSnomD7Device device in m_snomD7Devices)
                {
                    device.ClearScreenAndLeds();
                }
            }
        }

        /// <summary>
        /// Maps a key's type and state to one LED color; anything not listed is off. Busy lamp
        /// fields follow the user's telephony state: active or queue pause → red, ringing → yellow,
        /// available → green unless do-not-disturb is set (then off), unavailable → off. Quick dial
        /// and command execution keys are always off. Every other type follows the key state.
        /// Example: an active park key shows off, while an active group login key shows red.
        /// </summary>
        private UccSnomD7Color ColorFromState(UccFunctionKey functionKey)
        {
            switch(functionKey.KeyType)
            {
                case UccFunctionKeyType.TypeBusyLampField:
                    switch (functionKey.UserState.TelephonyState )
                    {
                        case UccTelephonyUserState.Active:
                            return UccSnomD7Color.LedRed;
                        case UccTelephonyUserState.Ringing:
                            return UccSnomD7Color.LedYellow;
                        case UccTelephonyUserState.Available:              
                            if (functionKey.UserState.DoNotDisturb)
                            { 
                                return UccSnomD7Color.LedOff; 
                            }

                            return UccSnomD7Color.LedGreen;
                        case UccTelephonyUserState.QueuePause:
                            return UccSnomD7Color.LedRed;
                        case UccTelephonyUserState.Unavailable:
                        default:
                            return UccSnomD7Color.LedOff;
                    }

                case UccFunctionKeyType.TypeQuickDial:
                    return UccSnomD7Color.LedOff;

                case UccFunctionKeyType.TypeForwardCallUnconditional:
                case UccFunctionKeyType.TypeForwardCallBusy:
                case UccFunctionKeyType.TypeForwardCallNoResponse:
                case UccFunctionKeyType.TypeForwardNumberUnconditional:
                case UccFunctionKeyType.TypeForwardToTarget:

                    switch (functionKey.State)
                    {
                        case UccFunctionKeyState.FunctionKeyStateActive:
                            return UccSnomD7Color.LedRed;
                        case UccFunctionKeyState.FunctionKeyStateFlashy:
                            return UccSnomD7Color.LedYellow;
                        case UccFunctionKeyState.FunctionKeyStateInactive:
                        case UccFunctionKeyState.FunctionKeyStateInvalid:
                        case UccFunctionKeyState.FunctionKeyStateQueuePause:
                        default:
                            return UccSnomD7Color.LedOff;
                    }

                case UccFunctionKeyType.TypeDoNotDisturb:
                    switch (functionKey.State)
                    {
                        case UccFunctionKeyState.FunctionKeyStateActive:
                            return UccSnomD7Color.LedRed;
                        case UccFunctionKeyState.FunctionKeyStateInvalid:
                        case UccFunctionKeyState.FunctionKeyStateInactive:
                        case UccFunctionKeyState.FunctionKeyStateFlashy:
                        case UccFunctionKeyState.FunctionKeyStateQueuePause:
                        default:
                            return UccSnomD7Color.LedOff;
                    }

                case UccFunctionKeyType.TypeSignalNumber:
                    switch (functionKey.State)
                    {
                        case UccFunctionKeyState.FunctionKeyStateActive:
                            return UccSnomD7Color.LedRed;
                        case UccFunctionKeyState.FunctionKeyStateInactive:
                            return UccSnomD7Color.LedOff;
                        case UccFunctionKeyState.FunctionKeyStateInvalid:
                        case UccFunctionKeyState.FunctionKeyStateFlashy:
                        case UccFunctionKeyState.FunctionKeyStateQueuePause:
                        default:
                            return UccSnomD7Color.LedOff;
                    }

                case UccFunctionKeyType.TypeCompletionOfCallsToBusySubscriber:
                    switch (functionKey.State)
                    {
                        case UccFunctionKeyState.FunctionKeyStateFlashy:
                            return UccSnomD7Color.LedYellow;
                        case UccFunctionKeyState.FunctionKeyStateActive:
                            return UccSnomD7Color.LedRed;
                        case UccFunctionKeyState.FunctionKeyStateInactive:
                            return UccSnomD7Color.LedOff;
                        case UccFunctionKeyState.FunctionKeyStateInvalid:
                        case UccFunctionKeyState.FunctionKeyStateQueuePause:
                        default:
                            return UccSnomD7Color.LedOff;
                    }

                case UccFunctionKeyType.TypeParkAndOrbit:
                    switch (functionKey.State)
                    {
                        case UccFunctionKeyState.FunctionKeyStateFlashy:
                            return UccSnomD7Color.LedYellow;
                        case UccFunctionKeyState.FunctionKeyStateInactive:
                            return UccSnomD7Color.LedOff;
                        case UccFunctionKeyState.FunctionKeyStateActive:
                        case UccFunctionKeyState.FunctionKeyStateInvalid:
                        case UccFunctionKeyState.FunctionKeyStateQueuePause:
                        default:
                            return UccSnomD7Color.LedOff;
                    }

                case UccFunctionKeyType.TypeGroupLogin:
                    switch (functionKey.State)
                    {
                        case UccFunctionKeyState.FunctionKeyStateActive:
                            return UccSnomD7Color.LedRed;
                        case UccFunctionKeyState.FunctionKeyStateFlashy:
                            return UccSnomD7Color.LedYellow;
                        case UccFunctionKeyState.FunctionKeyStateInactive:
                            return UccSnomD7Color.LedOff;
                        case UccFunctionKeyState.FunctionKeyStateInvalid:
                        case UccFunctionKeyState.FunctionKeyStateQueuePause:
                        default:
                            return UccSnomD7Color.LedOff;
                    }

                case UccFunctionKeyType.TypeModuleActivation:
                    switch (functionKey.State)
                    {
                        case UccFunctionKeyState.FunctionKeyStateActive:
                            return UccSnomD7Color.LedRed;
                        case UccFunctionKeyState.FunctionKeyStateFlashy:
                            return UccSnomD7Color.LedYellow;
                        case UccFunctionKeyState.FunctionKeyStateInactive:
                            return UccSnomD7Color.LedOff;
                        case UccFunctionKeyState.FunctionKeyStateInvalid:
                        case UccFunctionKeyState.FunctionKeyStateQueuePause:
                        default:
                            return UccSnomD7Color.LedOff;
                    }

                case UccFunctionKeyType.TypeCommandExecution:
                default:
                    return UccSnomD7Color.LedOff;
            }          
        }

        /// <summary>
        /// Rebuilds the whole layout. Every device is cleared first, then keys are assigned in list
        /// order, device by device, filling column 0 rows 0–8 before column 1 rows 0–8. Example:
        /// with two devices and 20 keys, the first device gets keys 0–17 and the second gets keys
        /// 18 and 19 at column 0, rows 0 and 1. Keys beyond 18 × device count are not shown.
        /// </summary>
        internal void SetFunctionKeys(List<UccFunctionKey> functionKeys)
        {
            lock (m_snomD7Devices)
            {
                m_functionKeyId2DeviceMap.Clear();

                foreach (UccSnomD7Device device in m_snomD7Devices)
                {
                    device.ClearScreenAndLeds();
                }

                int functionKeyCount = 0;
                foreach (UccSnomD7Device device in m_snomD7Devices)
                {
                    // Stops once the keys run out, before the next device is paused, so devices
                    // without keys stay blank and none is left paused. An empty key list returns
                    // here at the first device.
                    if (functionKeyCount >= functionKeys.Count)
                    {
                        return;
                    }

                    // Pausing batches up to 18 SetKeyInfo calls into a single bitmap transfer when
                    // the pause is lifted below.
                    device.DisplayUpdatePaused = true;

                    for (int columnIndex = 0; columnIndex < device.ColumnCount; columnIndex++)
                    {
                        if (functionKeyCount >= functionKeys.Count)
                        {
                            break;
                        }

                        for (int rowIndex = 0; rowIndex < device.KeysPerColumnCount; rowIndex++)
                        {
                            // The counter advances before the check below, so it always points at
                            // the next unassigned key.
                            UccFunctionKey functionKey = functionKeys[functionKeyCount++];                           

                            device.SetKeyInfo(rowIndex, columnIndex, ColorFromState(functionKey) , functionKey.Name, functionKey.Id);
                            m_functionKeyId2DeviceMap.Add(functionKey.Id, device);

                            if (functionKeyCount >= functionKeys.Count)
                            {
                                break;
                            }
                        }
                    }

                    device.DisplayUpdatePaused = false;
                }
            }
        }

        internal void OnWmDeviceChanged()
        {
            OpenAttachedDevicesAsync(true);
        }

        /// <summary>
        /// Fire-and-forget: the scan runs on a thread-pool task, callers do not wait for it, and
        /// its exceptions are only logged.
        /// </summary>
        internal void OpenAttachedDevicesAsync(bool isRefresh)
        {       
            Task.Factory.StartNew(() =>
            {
                try
                {
                    OpenAttachedDevices(isRefresh);
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("OpenAttachedDevices", ex);
                }
            });          
        }

        /// <summary>
        /// Scans under the device lock. On a refresh with an unchanged port set, it only probes the
        /// existing devices and stops if all respond; otherwise it closes every device and rebuilds
        /// from scratch. The registry walk opens a device for each instance that has a "Device
        /// Parameters" subkey and whose PortName is currently present, keeps only those that
        /// opened, and then loads and lays out the function keys.
        /// </summary>
        private void OpenAttachedDevices(bool isRefresh)
        {
            lock (m_snomD7Devices)
            {
                try
                {
                    // Ports present right now. The set is used both to detect changes and to skip
                    // registry entries whose ports are absent.
                    HashSet<string> comPortNames = new HashSet<string>(SerialPort.GetPortNames()); // Get all available local serial ports

                    if (isRefresh)
                    {
                        if(m_comPortNames.SetEquals(comPortNames))
                        {
                            bool faulted = false;

                            foreach (UccSnomD7Device device in m_snomD7Devices)
                            {
                                // Every device is probed even after one fails, so each faulted
                                // port is logged.
                                if(!device.IsDeviceOpenAndRunning())
                                {
                                    m_logger.Info("COM Port is faulted: {0}", device.ComPortName);
                                    faulted = true;
                                }
                            }

                            if(!faulted)
                            { 
                                return;
                            }
                        }

                        // These branches only log the differences. When the count is unchanged but
                        // the names differ, nothing is logged, yet the devices are still rebuilt
                        // below.
                        if (comPortNames.Count < m_comPortNames.Count)
                        {
                            HashSet<string> removedPorts = new HashSet<string>(m_comPortNames);
                            removedPorts.ExceptWith(comPortNames);

                            foreach(string removedPort in removedPorts)
                            { 
                                m_logger.Info("Removed COM Port: {0}", removedPort);
                            }
                        }
                        else if (comPortNames.Count > m_comPortNames.Count)
                        {
                            HashSet<string> addedPorts = new HashSet<string>(comPortNames);
                            addedPorts.ExceptWith(m_comPortNames);

                            foreach (string addedPort in addedPorts)
                            {
                                m_logger.Info("Added COM Port: {0}", addedPort);
                            }
                        }

                        // All devices are closed and discarded, healthy ones included, and the
                        // walk below reopens them.
                        CloseDevices(false);
                    }

                    // Stored before the walk, so the next refresh compares against this scan even
                    // if opening devices fails.
                    m_comPortNames = comPortNames;

                    RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\USB");
                    if (registryKey == null)
                    {
                        m_logger.Trace("No USB device installed");
                        return;
                    }

                    string[] subKeys = registryKey.GetSubKeyNames();
                    foreach (string deviceString in subKeys)
                    {
                        if (!m_supportedDeviceStrings.Contains(deviceString))
                        {
                            continue;
                        }

                        try
                        {
                            RegistryKey deviceRegistry = registryKey.OpenSubKey(deviceString);
                            string[] endDeviceStrings = deviceRegistry?.GetSubKeyNames();
                            if (endDeviceStrings == null)
                            {
                                continue;
                            }

                            foreach (string endDeviceString in endDeviceStrings)
                            {
                                try
                                {
                                    RegistryKey endDeviceRegistry = deviceRegistry.OpenSubKey(endDeviceString);
                                    string friendlyName = endDeviceRegistry.GetValue("FriendlyName", "") as string;
                                    string[] subkeys = endDeviceRegistry.GetSubKeyNames();

                                    if (subkeys == null)
                                    {
                                        continue;
                                    }

                                    bool isPlugged = false;
                                    foreach (string subKeyName in subkeys)
                                    {
                                        // An instance key without a "Device Parameters" subkey
                                        // counts as not plugged and is skipped.
                                        if (subKeyName == "Device Parameters")
                                        {
                                            isPlugged = true;
                                            break;
                                        }
                                    }

                                    if (!isPlugged)
                                    {
                                        m_logger.Trace("Device {0} is not plugged", endDeviceString);
                                        continue;
                                    }

                                    string portName = endDeviceRegistry.OpenSubKey("Device Parameters").GetValue("PortName") as string;
                                    m_logger.Info("Configured device: {0}, {1}", friendlyName, portName);

                                    // Registry entries can name ports that are not present now;
                                    // those entries are skipped.
                                    if (!comPortNames.Contains(portName))
                                    {
                                        continue;
                                    }

                                    m_logger.Info("Configured device is available: {0}, {1}", friendlyName, portName);

                                    UccSnomD7Device snomDevice = new UccSnomD7Device(friendlyName, portName);

                                    // A device that failed to open is neither added nor
                                    // subscribed. A later refresh retries it only if the port set
                                    // changes or a listed device fails the probe.
                                    if (snomDevice.IsFaulted || !snomDevice.IsOpen)
                                    {
                                        m_logger.Info("COM Port {0} could not be opened.", portName);
                                        continue;
                                    }

                                    snomDevice.KeyPressed += snomDevice_KeyPressed;
                                    m_snomD7Devices.Add(snomDevice);
                                }
                                catch (Exception ex)
                                {
                                    m_logger.ErrorException("", ex);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            m_logger.ErrorException("", ex);
                        }
                    }

                    // Layout runs only when at least one device opened, and the function keys are
                    // fetched fresh from m_functionKeys here.
                    if (m_snomD7Devices.Count > 0)
                    {
                        var functionKeys = m_functionKeys.GetFunctionKeys();
                        SetFunctionKeys(functionKeys);
                    }
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("", ex);
                }
            }
        }

        /// <summary>
        /// Forwards the event unchanged; the handler is attached only to devices kept in the list.
        /// </summary>
        private void snomDevice_KeyPressed(string functionKeyId, bool pressed)
        {
            KeyPressed?.Invoke(functionKeyId, pressed);           
        }    
    }
}
