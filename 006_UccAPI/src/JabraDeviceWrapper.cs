/*
 * Wraps one headset device: the constructor moves it into the GN HID working state when it reports
 * another one and caches its id, name and capability flags. Button events come in through
 * OnButtonInput and become hook, reject, flash, redial, DTMF or dial-number calls on the shared
 * device service, chosen by the cached ringing and hook state. SetRinger, SetHookState and
 * SetBusylight push state back to the device. Each of these writes takes the device lock through
 * LockAcquire and then calls LockReleaseIfUnused, which keeps the lock while busylight, ringing or
 * off-hook is still active.
 */
using System;
using JabraSDK;
using NLog;

namespace UccAPI
{
    internal class JabraDeviceWrapper
    {
        /// <summary>
        /// True while this wrapper holds the device lock; it takes the result of Lock and is
        /// cleared after an unlock attempt, so repeated writes reuse one lock.
        /// </summary>
        internal bool LockSet { get; private set; }

        internal string Name { get; }
        internal int DeviceId { get; }

        /// <summary>
        /// IsRinging, IsOffHook and IsBusylightOn mirror what this wrapper last wrote or
        /// acknowledged, not a fresh device read; they steer button handling and decide when the
        /// lock may be released.
        /// </summary>
        internal bool IsRinging { get; private set; }
        internal bool IsOffHook { get; private set; }
        internal bool IsBusylightOn { get; private set; }

        internal bool IsHookStateSupported { get; private set; }
        internal bool IsSetBusylightSupported { get; private set; }
        internal bool IsSetRingerSupported { get; private set; }

        /// <summary>
        /// When true, the Set methods and both lock helpers return without touching the device.
        /// </summary>
        internal bool IsDeviceRemoved { get; private set; }
        internal bool IsUsbDevice { get; private set; }

        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        private readonly JabraDeviceServiceWrapper m_deviceService;
        private readonly IDevice m_device;
        private readonly int m_productId;
        /// <summary>
        /// Busylight support is read first among the capabilities, and SetBusylight gates on this
        /// copy; IsSetBusylightSupported reads the same device property.
        /// </summary>
        private readonly bool m_supportsSetBusyLight;

        /// <summary>
        /// Digits typed while on hook and not ringing collect here and are dialled as one number
        /// when the hook goes off; the last key's timestamp ages the buffer out (15 s between keys,
        /// 30 s before hook-off).
        /// </summary>
        private string m_collectedDialstring = string.Empty;
        private DateTime m_lastKeyInputTimeStamp = DateTime.MinValue;

        internal JabraDeviceWrapper(IDevice device, JabraDeviceServiceWrapper deviceService)
        {
            m_device = device;
            m_deviceService = deviceService;

            // A failure while reading or changing the HID working state is only logged, so the
            // wrapper is still built and the identity reads below still run.
            try
            {
                if (!device.IsGnHidStdHidSupported)
                {
                    m_logger.Trace($"{device.Name} GnHidStdHidSupported not supported");
                }
                else
                {
                    var state = device.GetHidWorkingState();
                    m_logger.Trace($"{device.Name} HidWorkingState: {state}");

                    // Only a device in some other working state is switched; one reporting None is
                    // left as it is.
                    if (state != HidState.None && state != HidState.GN)
                    {
                        m_logger.Trace($"Set device {device.Name} to use GN HID working state");
                        device.SetHidWorkingState(HidState.GN);
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }

            try
            {
                DeviceId = device.DeviceId;
                Name = device.Name;
                m_productId = device.ProductId;

                m_logger.Trace($"Name: {Name}, Device ID: {DeviceId}, Product ID: {m_productId}");

                // Capability reads sit in their own try so a failure there still leaves DeviceId,
                // Name and the product id set; flags read before the failing line keep their
                // values and the rest stay false.
                try
                {
                    m_supportsSetBusyLight = m_device.IsSetBusylightSupported;

                    IsHookStateSupported = m_device.IsHookStateSupported;
                    IsSetRingerSupported = m_device.IsInBandRingerSupported || m_device.IsOutBandRingerSupported;
                    IsUsbDevice = m_device.DeviceConnectionType == DeviceConnectionType.USB;
                    IsSetBusylightSupported = m_device.IsSetBusylightSupported;
                    // Initial hook and ringing state count only when the device supports that
                    // feature, so an unsupported one starts as false.
                    IsOffHook = IsHookStateSupported && m_device.IsOffHook;
                    IsRinging = IsSetRingerSupported && m_device.IsRinging;

                    m_logger.Trace($"IsHookStateSupported: {IsHookStateSupported}");
                    m_logger.Trace($"IsInBandRingerSupported: {m_device.IsInBandRingerSupported}");
                    m_logger.Trace($"IsOutBandRingerSupported: {m_device.IsOutBandRingerSupported}");
                    m_logger.Trace($"IsSetRingerSupported: {IsSetRingerSupported}");
                    m_logger.Trace($"UseInBandRinger: {m_device.UseInBandRinger}");
                    m_logger.Trace($"IsSetBusylightSupported: {IsSetBusylightSupported}");
                    m_logger.Trace($"IsDongleDevice: {m_device.IsDongleDevice}");
                    m_logger.Trace($"DeviceConnectionType: {m_device.DeviceConnectionType}");
                    m_logger.Trace($"IsUsbDevice: {IsUsbDevice}");

                    // The cast to a Bluetooth adapter serves only to log paired devices; if the
                    // cast or the enumeration throws, the inner catch logs it after every
                    // capability flag above has been assigned.
                    var bluetoothAdapter = (IBluetoothAdapter)m_device;
                    foreach (var bluetoothDevice in bluetoothAdapter.GetPairedDevice())
                    {
                        m_logger.Trace($"Paired with: {bluetoothDevice.Name}, {bluetoothDevice.IsConnected}");
                    }
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("Get supported parameters", ex);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Value is a nullable flag; null means the event carries no press or release state.
        /// </summary>
        internal void OnButtonInput(object sender, TranslatedButtonInputEventArgs eventArgs)
        {
            switch (eventArgs.ButtonId)
            {
                // Hook and line-busy events are ignored when Value is null; otherwise true is
                // passed on as off-hook or busy.
                case ButtonId.OffHook:
                    if (eventArgs.Value != null)
                    {
                        OnHookButtonPressed(eventArgs.Value == true);
                    }
                    break;
                // Reject, flash, redial and clear act on every event for their button, without
                // looking at Value.
                case ButtonId.Reject:
                    m_deviceService.SendHardwareRejectCallEvent(m_productId);
                    break;
                case ButtonId.Flash:
                    m_deviceService.SendHardwareFlashEvent(m_productId);
                    break;
                case ButtonId.KeyPad0:
                case ButtonId.KeyPad1:
                case ButtonId.KeyPad2:
                case ButtonId.KeyPad3:
                case ButtonId.KeyPad4:
                case ButtonId.KeyPad5:
                case ButtonId.KeyPad6:
                case ButtonId.KeyPad7:
                case ButtonId.KeyPad8:
                case ButtonId.KeyPad9:
                    // Keypad digits act only on the press (Value true), so a release does not add
                    // a second digit.
                    if (eventArgs.Value == true)
                    {
                        // The button id minus 5 plus the code of '0' gives the digit character;
                        // for example an id of 7 yields '2'.
                        OnDtmfPadInput((char)((int)eventArgs.ButtonId - 5 + '0'));
                    }
                    break;
                case ButtonId.KP_STAR:
                    if (eventArgs.Value == true)
                    {
                        OnDtmfPadInput('*');
                    }
                    break;
                case ButtonId.KP_HASH:
                    if (eventArgs.Value == true)
                    {
                        OnDtmfPadInput('#');
                    }
                    break;
                case ButtonId.KP_Clear:
                    OnDtmfPadClearInput();
                    break;
                case ButtonId.Redial:
                    m_deviceService.SendHardwareRedialEvent(m_productId);
                    break;
                case ButtonId.LineBusy:
                    if (eventArgs.Value != null)
                    {
                        OnLineBusy(eventArgs.Value == true);
                    }
                    break;
            }
        }

        private void OnDtmfPadInput(char dtmfPadInput)
        {
            m_logger.Trace("Input: {0}", dtmfPadInput);
            // A key pressed while ringing drops any partly collected number instead of adding to
            // it.
            if (IsRinging)
            {
                m_collectedDialstring = string.Empty;
                m_lastKeyInputTimeStamp = DateTime.MinValue;

                return;
            }

            // While off hook each key is sent at once as a single DTMF digit and is not collected.
            if (IsOffHook)
            {
                var dialstring = string.Empty;
                dialstring += dtmfPadInput.ToString();

                m_deviceService.SendDialDtmfEvent(dialstring);

                return;
            }

            var timeStampCurrent = DateTime.Now;
            // An empty buffer skips the age check, so the MinValue timestamp left by a reset is
            // never compared. Example: keys 1 and 2, a 20 s pause, then 3 leaves the buffer as
            // "3".
            if (!string.IsNullOrEmpty(m_collectedDialstring))
            {
                var lastKeyPressedSecs = timeStampCurrent - m_lastKeyInputTimeStamp;
                if (lastKeyPressedSecs.TotalSeconds > 15)
                {
                    m_logger.Trace("Clear cached dialstring {0}, last received input is too old ({1} seconds)", m_collectedDialstring, lastKeyPressedSecs.TotalSeconds);
                    m_collectedDialstring = string.Empty;
                }
            }

            m_collectedDialstring += dtmfPadInput.ToString();
            m_lastKeyInputTimeStamp = timeStampCurrent;
        }

        /// <summary>
        /// Clearing also resets the timestamp, matching the reset done when a key is pressed while
        /// ringing.
        /// </summary>
        private void OnDtmfPadClearInput()
        {
            m_logger.Trace("");

            m_collectedDialstring = string.Empty;
            m_lastKeyInputTimeStamp = DateTime.MinValue;
        }

        /// <summary>
        /// Writes the ringing state only when it differs from the cache; the cache is updated
        /// before the release check so LockReleaseIfUnused sees the new value, e.g. ringing turned
        /// off while on hook with busylight off releases the lock.
        /// </summary>
        internal void SetRinger(bool ringing)
        {
            try
            {
                if (IsDeviceRemoved)
                    return;
                if (IsRinging == ringing)
                    return;

                // If the lock cannot be taken the cached state stays unchanged, so a later call
                // with the same value tries again.
                if (!LockAcquire())
                {
                    m_logger.Trace($"Could not lock device, could not set ringing state, device id {DeviceId}");
                    return;
                }

                IsRinging = ringing;
                m_logger.Info($"{ringing}, device id {DeviceId}");
                m_device.SetRinger(ringing);
                LockReleaseIfUnused();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// isButtonInputAcknowledge forces the write even when the state matches the cache, echoing
        /// a button press back to the device; otherwise an unchanged state returns early.
        /// </summary>
        internal void SetHookState(bool hookState, bool isButtonInputAcknowledge)
        {
            try
            {
                if (IsDeviceRemoved)
                    return;

                var hookStateChanged = hookState != IsOffHook;
                if (isButtonInputAcknowledge)
                {
                    m_logger.Info($"Acknowledge JabraHookState --> {hookState}, device id {DeviceId}");
                }
                else if (hookStateChanged)
                {
                    m_logger.Info($"JabraHookState --> {hookState}, device id {DeviceId}");
                }
                else
                {
                    return;
                }

                if (!LockAcquire())
                {
                    m_logger.Trace($"Could not lock device, could not set hook state, device id {DeviceId}");
                    return;
                }

                IsOffHook = hookState;
                m_device.SetHookState(hookState);
                LockReleaseIfUnused();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        private void OnHookButtonPressed(bool hookState)
        {
            m_logger.Info($"JabraHookState <-- {hookState}, device id {DeviceId}");

            // The change is measured before SetHookState runs, because that call overwrites
            // IsOffHook with the new value.
            var hookStateChanged = hookState != IsOffHook;
            if (hookStateChanged)
            {
                m_logger.Info($"JabraHookState changed: {IsOffHook} -> {hookState}, device id {DeviceId}");
            }

            // The acknowledge is sent for every hook event, changed or not; only a real change
            // goes on to raise service events. If the lock cannot be taken IsOffHook keeps its old
            // value, yet the events below are still raised.
            SetHookState(hookState, true);

            if (!hookStateChanged)
            {
                return;
            }

            if (hookState)
            {
                OnHookOffPressed();
            }
            else
            {
                OnHookOnPressed();
            }
        }

        /// <summary>
        /// Off hook while ringing answers through a hook event; otherwise a collected number
        /// younger than 30 s is dialled. For example keys "123" and hook-off 10 s later dials 123,
        /// while hook-off 40 s later discards it.
        /// </summary>
        private void OnHookOffPressed()
        {
            if (IsRinging)
            {
                m_logger.Info($"SendHardwareHookEvent: HookOff, device id {DeviceId}");
                m_deviceService.SendHardwareHookEvent(m_productId, true);

                return;
            }

            if (string.IsNullOrEmpty(m_collectedDialstring))
                return;

            var lastKeyPressedSecs = DateTime.Now - m_lastKeyInputTimeStamp;
            if (lastKeyPressedSecs.TotalSeconds > 30)
            {
                m_logger.Trace("Clear cached dialstring {0}, last received input is too old ({1} seconds)", m_collectedDialstring, lastKeyPressedSecs.TotalSeconds);
                m_collectedDialstring = string.Empty;

                return;
            }

            // The buffer is cleared after dialling so the same number is not dialled again on the
            // next hook-off.
            m_deviceService.SendDialPhoneNumberEvent(m_collectedDialstring);
            m_collectedDialstring = string.Empty;
        }

        private void OnHookOnPressed()
        {
            // Going on hook while ringing sends no hook event.
            if (IsRinging)
            {
                return;
            }

            m_logger.Info($"SendHardwareHookEvent: HookOn, device id {DeviceId}");
            m_deviceService.SendHardwareHookEvent(m_productId, false);
        }

        private void OnLineBusy(bool lineBusy)
        {
        }

        /// <summary>
        /// Busylight writes are not compared with the cached state, so each call locks and writes
        /// the device even when the value is unchanged.
        /// </summary>
        internal void SetBusylight(bool newBusyLightState)
        {
            try
            {
                if (!m_supportsSetBusyLight)
                    return;
                if (IsDeviceRemoved)
                    return;

                if (!LockAcquire())
                {
                    m_logger.Trace($"Could not lock device, could not set busylight state, device id {DeviceId}");
                    return;
                }

                m_logger.Trace($"Set busylight state: {newBusyLightState}, device id {DeviceId}");
                IsBusylightOn = newBusyLightState;
                m_device.SetBusylightState(newBusyLightState);
                LockReleaseIfUnused();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Returns true at once when this wrapper already holds the lock; otherwise LockSet takes
        /// the result of Lock. The IsLocked reads before and after feed only the log line, and any
        /// exception gives false.
        /// </summary>
        private bool LockAcquire()
        {
            try
            {
                if (IsDeviceRemoved)
                    return false;
                if (LockSet)
                    return true;

                var wasLocked = m_device.IsLocked;
                var result = m_device.Lock();
                var isLocked = m_device.IsLocked;

                LockSet = result;

                m_logger.Info($"Lock device id {DeviceId}: {wasLocked} -> ({result}) -> {isLocked}");

                return result;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Could not lock headset.", ex);

                return false;
            }
        }

        /// <summary>
        /// Unlocks only when this wrapper holds the lock and none of busylight, ringing or off-hook
        /// is active; otherwise it returns true without unlocking. After an unlock attempt LockSet
        /// is cleared and true is returned whatever Unlock reported; only an exception returns
        /// false.
        /// </summary>
        private bool LockReleaseIfUnused()
        {
            try
            {
                if (IsDeviceRemoved)
                    return true;
                if (!LockSet)
                    return true;
                if (IsBusylightOn)
                    return true;
                if (IsRinging)
                    return true;
                if (IsOffHook)
                    return true;

                var wasLocked = m_device.IsLocked;
                var result = m_device.Unlock();
                var isLocked = m_device.IsLocked;

                LockSet = false;

                m_logger.Info($"Unlock device id {DeviceId}: {wasLocked} -> ({result}) -> {isLocked}");

                return true;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Could not unlock headset.", ex);

                return false;
            }
        }
    }
}
