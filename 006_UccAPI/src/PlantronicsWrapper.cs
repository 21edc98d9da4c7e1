/*
 * Connects the client to Plantronics headsets through the COM session manager of the Plantronics
 * runtime. The constructor opens a session and subscribes to its call state, headset button, base
 * button and device events. The handlers turn these into the wrapper's accept, reject, end, dial
 * and DTMF events, and keep track of whether a headset is attached. In the other direction, each
 * SetHeadset...Async method queues SendCommand on the inherited sequential action processor.
 * SendCommand records whether the last command was Ringing, and the headset button handler checks
 * that flag before it accepts a call. The static registry checks can run before any instance
 * exists.
 */
using System;
using Interop.Plantronics;
using Microsoft.Win32;
using NLog;

namespace UccAPI
{
    /// <summary>
    /// Connects the client to Plantronics headsets through the Plantronics COM runtime: headset
    /// and base buttons and call state changes become the wrapper's events, and the client's
    /// call state is sent to the headset (ringing, connected, inactive) in order on a worker.
    /// </summary>
    public class PlantronicsWrapper : UccSequentialActionProcessor
    {
        /// <summary>
        /// Receives the dialed text: the number to call for DialPhoneNumber, or the key text for
        /// DialDtmf.
        /// </summary>
        internal delegate void PlantronicsDialPhoneNumberHandler(string phoneNumber);

        /// <summary>The type library of the Plantronics COM runtime, as named by the interop types.</summary>
        private const string PlantronicsTypeLibraryId = "{69ED1B66-6D98-4C42-858E-7D8CB2728AB7}";

        private readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Set in the constructor and cleared by Dispose. SendCommand calls it null-conditionally,
        /// so a command that runs after Dispose reaches no device.
        /// </summary>
        private COMSessionManager m_sessionManager;
        /// <summary>
        /// True only while the last command sent was Ringing. Any other command clears it, even if
        /// sending fails, because the flag is set before the COM call.
        /// </summary>
        private bool m_isRinging;

        /// <summary>
        /// Raised from the COM event handlers. IncomingCallAccepted, IncomingCallRejected,
        /// CallEnded and DialDtmf each come from more than one handler, for example from a call
        /// state change and from a headset button.
        /// </summary>
        internal event EventHandler IncomingCallAccepted;
        internal event EventHandler IncomingCallRejected;
        internal event EventHandler CallEnded;
        internal event PlantronicsDialPhoneNumberHandler DialPhoneNumber;
        internal event PlantronicsDialPhoneNumberHandler DialDtmf;

        /// <summary>True when the last attempt to connect to the Plantronics runtime (the Hub) failed.</summary>
        public static bool PlantronicsHubInitializationFailed { get; private set; }

        internal PlantronicsWrapper()
        {
            // Set before the session manager is created, so the flag stays true if the COM
            // constructor throws.
            PlantronicsHubInitializationFailed = true;
            m_sessionManager = new COMSessionManager("UccAPI");
            PlantronicsHubInitializationFailed = false;
            m_sessionManager.CallStateChanged += OnCallStateChanged;
            m_sessionManager.HeadsetButtonPressed += OnHeadsetButtonPressed;
            m_sessionManager.BaseButtonPressed += OnBaseButtonPressed;
            m_sessionManager.DeviceStateChanged += OnDeviceStateChanged;
            // Initial state only; OnDeviceStateChanged updates it afterwards.
            IsHeadsetConnected = m_sessionManager.IsDeviceAttached;
        }

        /// <summary>True when the Plantronics COM runtime is registered on this machine.</summary>
        public static bool IsPlantronicsSdkInstalled()
        {
            try
            {
                // A TypeLib key under HKEY_CLASSES_ROOT counts as installed. The key is opened
                // only to test that it exists and is disposed at once.
                using (var key = Registry.ClassesRoot.OpenSubKey(@"TypeLib\" + PlantronicsTypeLibraryId))
                    return key != null;
            }
            catch (Exception)
            {
                // Registry errors such as denied access count as not installed and are not thrown.
                return false;
            }
        }

        /// <summary>True when the Plantronics Hub, which runs the COM runtime, is installed.</summary>
        public static bool IsPlantronicsHubInstalled()
        {
            try
            {
                using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Plantronics\Plantronics Hub"))
                    return key != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal bool IsHeadsetConnected { get; private set; }

        /// <summary>
        /// Returns once the command is queued, not once the headset has received it.
        /// </summary>
        internal void SetHeadsetConnectedAsync()
        {
            EnqueueSequentialAction(() => SendCommand(HeadsetCommand.Connected), "SetHeadsetConnected");
        }

        internal void SetHeadsetRingingAsync()
        {
            EnqueueSequentialAction(() => SendCommand(HeadsetCommand.Ringing), "SetHeadsetRinging");
        }

        internal void SetHeadsetInactiveAsync()
        {
            EnqueueSequentialAction(() => SendCommand(HeadsetCommand.Inactive), "SetHeadsetInactive", true);
        }

        private void SendCommand(HeadsetCommand command)
        {
            try
            {
                m_isRinging = command == HeadsetCommand.Ringing;
                m_sessionManager?.SendCommand(command);
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so no exception leaves the queued action.
                m_logger.ErrorException("Plantronics command " + command, ex);
            }
        }

        private void OnCallStateChanged(COMCallEventArgs args)
        {
            // Only the states listed below are handled; any other state is ignored.
            switch ((CallState)args.CallState)
            {
                case CallState.CallState_AcceptCall:
                    IncomingCallAccepted?.Invoke(this, EventArgs.Empty);
                    break;
                case CallState.CallState_RejectCall:
                    IncomingCallRejected?.Invoke(this, EventArgs.Empty);
                    break;
                case CallState.CallState_TerminateCall:
                // Both states count as the end of the call.
                case CallState.CallState_CallEnded:
                    CallEnded?.Invoke(this, EventArgs.Empty);
                    break;
                case CallState.CallState_MakeCall:
                    // A MakeCall or DTMFKey state that carries no dialed text is dropped.
                    if (!string.IsNullOrEmpty(args.DialedNumber))
                        DialPhoneNumber?.Invoke(args.DialedNumber);
                    break;
                case CallState.CallState_DTMFKey:
                    if (!string.IsNullOrEmpty(args.DialedNumber))
                        DialDtmf?.Invoke(args.DialedNumber);
                    break;
            }
        }

        /// <summary>Off-hook answers a ringing call, on-hook ends the call, reject declines it.</summary>
        private void OnHeadsetButtonPressed(COMDeviceListenerEventArgs args)
        {
            switch ((DeviceHeadsetButton)args.HeadsetButtonPressed)
            {
                // Off-hook and Talk are treated alike and act only while m_isRinging is true, so
                // either button does nothing during a call or when idle.
                case DeviceHeadsetButton.HeadsetButton_OffHook:
                case DeviceHeadsetButton.HeadsetButton_Talk:
                    if (m_isRinging)
                        IncomingCallAccepted?.Invoke(this, EventArgs.Empty);
                    break;
                case DeviceHeadsetButton.HeadsetButton_OnHook:
                    CallEnded?.Invoke(this, EventArgs.Empty);
                    break;
                case DeviceHeadsetButton.HeadsetButton_Reject:
                    IncomingCallRejected?.Invoke(this, EventArgs.Empty);
                    break;
                case DeviceHeadsetButton.HeadsetButton_KeyStar:
                    DialDtmf?.Invoke("*");
                    break;
                case DeviceHeadsetButton.HeadsetButton_KeyPound:
                    DialDtmf?.Invoke("#");
                    break;
            }
        }

        private void OnBaseButtonPressed(COMDeviceListenerEventArgs args)
        {
            // Only the dial pad button is forwarded, and only when its key text is not empty; the
            // key is sent as DTMF.
            if ((DeviceBaseButton)args.BaseButtonPressed == DeviceBaseButton.BaseButton_DialPad && !string.IsNullOrEmpty(args.DialedKey))
                DialDtmf?.Invoke(args.DialedKey);
        }

        private void OnDeviceStateChanged(COMStateDeviceEventArgs args)
        {
            // Follows the most recent arrival or removal event.
            IsHeadsetConnected = args.DeviceArrived;
            m_logger.Info("Plantronics device {0}: {1}", args.DeviceArrived ? "arrived" : "removed", args.DeviceName);
        }

        /// <summary>
        /// Declared with new, so it runs only when called through a PlantronicsWrapper reference.
        /// The action processor is shut down first. The field is then cleared before the session
        /// manager is disposed, so a SendCommand that still runs finds null and skips the COM call.
        /// </summary>
        internal new void Dispose()
        {
            UnInitializeActionProcessor();
            var sessionManager = m_sessionManager;
            m_sessionManager = null;
            sessionManager?.Dispose();
        }
    }
}
