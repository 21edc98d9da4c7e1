/*
 * Wraps one Yealink SDK device. The constructor switches the device to the Yealink HID working
 * state when needed and reads its name, IDs and supported features. Button input passed in by
 * YealinkDeviceServiceWrapper becomes calls back to that service for hook, reject, flash, redial
 * and dialing. Keypad digits are collected into a dial string while idle and sent as a number on
 * the next off-hook, or sent one at a time as DTMF during a call. SetRinger, SetHookState and
 * SetBusylight push the application's state to the device, and the first two skip repeats of the
 * last state sent.
 */
using System;
using YealinkUsbSDK;
using NLog;

namespace UccAPI
{
	internal class YealinkDeviceWrapper
	{
		private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

		private readonly YealinkDeviceServiceWrapper m_deviceService;
		private readonly IDevice m_device;
		private readonly int m_productId;
		private readonly bool m_supportsSetBusyLight;
		/// <summary>
		/// Digits typed while neither ringing nor in a call; sent on hook-off, or cleared by Clear,
		/// by ringing or when too old.
		/// </summary>
		private string m_collectedDialstring = String.Empty;
		/// <summary>
		/// DateTime.MinValue marks no pending key input.
		/// </summary>
		private DateTime m_lastKeyInputTimeStamp = DateTime.MinValue;
		/// <summary>
		/// Set only by application-side SetHookState calls; decides whether keypad digits go out as
		/// DTMF.
		/// </summary>
		private bool m_isInCall;
		/// <summary>
		/// Last contact sent with a ringer or hook change, shared by SetRinger and SetHookState so
		/// each one's repeat check sees what the other sent.
		/// </summary>
		private string m_talkingNumber = String.Empty;
		private string m_talkingName = String.Empty;

		internal string Name { get; }
		internal int DeviceId { get; }
		internal bool IsRinging { get; private set; }
		internal bool IsOffHook { get; private set; }
		internal bool IsBusylightOn { get; private set; }

		internal bool IsHookStateSupported { get; private set; }
		internal bool IsSetBusylightSupported { get; private set; }
		internal bool IsSetRingerSupported { get; private set; }
		internal bool IsDeviceRemoved { get; private set; }
		internal bool IsUsbDevice { get; private set; }

		internal YealinkDeviceWrapper(IDevice device, YealinkDeviceServiceWrapper deviceService)
		{
			m_device = device;
			m_deviceService = deviceService;

			try
			{
				// Only devices supporting Yealink HID are checked: a device in the standard HID
				// state is switched to the Yealink state, while Disable and YlHidState are left as
				// they are. Failures are logged and construction continues.
				if (!device.IsYlHidStdHidSupported())
				{
					m_logger.Trace(device.Name + " YlHidStdHidSupported not supported");
				}
				else
				{
					var hidState = device.GetHidWorkingState();
					m_logger.Trace($"{device.Name} HidWorkingState: {hidState}");

					switch (hidState)
					{
						case HidStateDef.Disable:
							break;
						case HidStateDef.YlHidState:
							break;
						case HidStateDef.StdHidState:
							m_logger.Trace("Set device " + device.Name + " to use Yealink HID working state");
							device.SetHidWorkingState(HidStateDef.YlHidState);
							break;
					}
				}
			}
			catch (Exception ex)
			{
				m_logger.ErrorException("", ex);
			}

			// If reading the ID, name or product ID throws, the remaining fields keep their
			// defaults (null name or product ID 0), so IsValid fails and the service discards the
			// wrapper.
			try
			{
				DeviceId = device.DeviceId;
				Name = device.Name;
				m_productId = device.ProductId;
				m_logger.Trace($"Name: {Name}, Device ID: {DeviceId}, Product ID: {m_productId}");

				try
				{
					// Both busylight flags come from the same SDK call; SetBusylight checks this
					// field, while the service checks the property.
					m_supportsSetBusyLight = m_device.IsBusylightSupported();
					IsHookStateSupported = m_device.IsOffHookSupported();
					IsSetRingerSupported = m_device.IsRingSupported();
					IsUsbDevice = m_device.DeviceConnectionType == DeviceConnectionType.Usb;
					IsSetBusylightSupported = m_device.IsBusylightSupported();
					IsOffHook = false;
					IsRinging = false;

					m_logger.Trace($"IsHookStateSupported: {IsHookStateSupported}");
					m_logger.Trace($"IsSetRingerSupported: {IsSetRingerSupported}");
					m_logger.Trace($"IsSetBusylightSupported: {IsSetBusylightSupported}");
					m_logger.Trace($"IsDongleDevice: {m_device.IsDongleDevice}");
					m_logger.Trace($"DeviceConnectionType: {m_device.DeviceConnectionType}");
					m_logger.Trace($"IsUsbDevice: {IsUsbDevice}");
					var bluetooths = m_device.GetPairedList();
					foreach (var bluetooth in bluetooths)
					{
						m_logger.Trace($"Paired with: {bluetooth.Name}, {bluetooth.IsConnected}");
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

		internal bool IsValid()
		{
			if (m_device == null)
			{
				return false;
			}

			if (String.IsNullOrEmpty(Name))
			{
				return false;
			}

			if (m_productId == 0)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Flash, redial and keypad buttons act only when Value is true; hook, reject and clear act
		/// on any value, and the hook case passes Value on as the new state.
		/// </summary>
		internal void OnButtonInput(object sender, TranslatedButtonInputEventArgs eventArgs)
		{
			switch (eventArgs.ButtonId)
			{
				case HidInputDef.HookState:
					OnHookButtonPressed(eventArgs.Value);
					break;
				case HidInputDef.Reject:
					m_deviceService.SendHardwareRejectCallEvent(m_productId);
					break;
				case HidInputDef.Flash:
					if (!eventArgs.Value)
					{
						break;
					}

					m_deviceService.SendHardwareFlashEvent(m_productId);
					break;
				case HidInputDef.Key0:
				case HidInputDef.Key1:
				case HidInputDef.Key2:
				case HidInputDef.Key3:
				case HidInputDef.Key4:
				case HidInputDef.Key5:
				case HidInputDef.Key6:
				case HidInputDef.Key7:
				case HidInputDef.Key8:
				case HidInputDef.Key9:
					if (!eventArgs.Value)
					{
						break;
					}

					// Maps digit buttons by their offset from Key0, relying on Key0..Key9 being
					// consecutive; Key7, at offset 7, gives '0' + 7 = '7'.
					OnDtmfPadInput((char)((int)(eventArgs.ButtonId) - (int)HidInputDef.Key0 + '0'));
					break;
				case HidInputDef.KeyAsterisk:
					if (!eventArgs.Value)
					{
						break;
					}

					OnDtmfPadInput('*');
					break;
				case HidInputDef.KeyPound:
					if (!eventArgs.Value)
					{
						break;
					}

					OnDtmfPadInput('#');
					break;
				case HidInputDef.Clear:
					OnDtmfPadClearInput();
					break;
				case HidInputDef.Redial:
					if (!eventArgs.Value)
					{
						break;
					}

					m_deviceService.SendHardwareRedialEvent(m_productId);
					break;
			}
		}

		private void OnDtmfPadInput(char dtmfPadInput)
		{
			m_logger.Trace("Input: {0}", dtmfPadInput);

			// While ringing, keypad input discards any collected digits instead of dialing.
			if (IsRinging)
			{
				m_collectedDialstring = String.Empty;
				m_lastKeyInputTimeStamp = DateTime.MinValue;
				return;
			}

			if (m_isInCall)
			{
				// In a call each digit is sent on its own as a one-character DTMF string, which
				// the service drops when the softphone is not in focus.
				var dtmfString = String.Empty;
				dtmfString += dtmfPadInput;
				m_deviceService.SendDialDtmfEvent(dtmfString);
				return;
			}

			var nowTimeStamp = DateTime.Now;
			// Idle digits extend the dial string, but if the previous key came more than 15
			// seconds earlier the old string is discarded first: "12" followed by '3' twenty
			// seconds later leaves "3".
			if (!String.IsNullOrEmpty(m_collectedDialstring))
			{
				var timespan = nowTimeStamp - m_lastKeyInputTimeStamp;
				// Stop collecting the dial string if last keyinput was 15 seconds ago
				if (timespan.TotalSeconds > 15)
				{
					m_logger.Trace("Clear cached dialstring {0}, last received input is too old ({1} seconds)", m_collectedDialstring, timespan.TotalSeconds);
					m_collectedDialstring = String.Empty;
				}
			}

			m_collectedDialstring += dtmfPadInput;
			m_lastKeyInputTimeStamp = nowTimeStamp;
		}

		private void OnDtmfPadClearInput()
		{
			m_logger.Trace("");

			m_collectedDialstring = String.Empty;
			m_lastKeyInputTimeStamp = DateTime.MinValue;
		}

		internal void SetRinger(bool ringing, string name, string number)
		{
			try
			{
				if (IsDeviceRemoved)
				{
					return;
				}

				// A call with the same ringing state and contact as the last one returns without
				// touching the device, so repeated requests from the service are harmless.
				if (IsRinging == ringing && m_talkingName == name && m_talkingNumber == number)
				{
					return;
				}

				m_talkingName = name;
				m_talkingNumber = number;
				IsRinging = ringing;

				m_logger.Info($"{ringing}, device id {DeviceId}");
				m_device.SetRing(ringing);
				if (!ringing)
				{
					return;
				}

				// Contact info goes to the device only when ringing starts and at least one of
				// name or number is non-empty.
				if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(number))
				{
					return;
				}

				m_device.SetCurrentTalkContact(new ContactInfo { Name = name, Number = number });
			}
			catch (Exception ex)
			{
				m_logger.ErrorException("", ex);
			}
		}

		internal void SetHookState(bool hookState, bool isButtonInputAcknowledge, string name, string number)
		{
			try
			{
				if (IsDeviceRemoved)
				{
					return;
				}

				// Only an application-side change that differs from IsOffHook updates m_isInCall;
				// an acknowledgement always continues to the device write.
				var hookStateChanged = hookState != IsOffHook;
				if (isButtonInputAcknowledge)
				{
					m_logger.Info($"Acknowledge YealinkHookState --> {hookState}, device id {DeviceId}");
				}
				else
				if (hookStateChanged)
				{
					m_logger.Info($"YealinkHookState --> {hookState}, device id {DeviceId}");
					m_isInCall = hookState;
				}

				// An application call with the same state and contact returns here; a new contact
				// with the same state still resends the hook state and the contact.
				if (!isButtonInputAcknowledge && !hookStateChanged && m_talkingName == name && m_talkingNumber == number)
				{
					return;
				}

				m_talkingName = name;
				m_talkingNumber = number;
				IsOffHook = hookState;

				m_device.SetOffHook(hookState);
				if (!hookState)
				{
					return;
				}

				if (string.IsNullOrEmpty(name) && string.IsNullOrEmpty(number))
				{
					return;
				}

				m_device.SetCurrentTalkContact(new ContactInfo { Name = name, Number = number });
			}
			catch (Exception ex)
			{
				m_logger.ErrorException("", ex);
			}
		}

		private void OnHookButtonPressed(bool hookState)
		{
			m_logger.Info($"YealinkHookState <-- {hookState}, device id {DeviceId}");

			// Input matching the stored IsOffHook is ignored. Only SetHookState changes IsOffHook,
			// so device input just raises events and waits for the application to confirm.
			var stateIsOutdated = hookState != IsOffHook;
			if (stateIsOutdated)
			{
				m_logger.Info($"YealinkHookState changed: {IsOffHook} -> {hookState}, device id {DeviceId}");
			}

			if (!stateIsOutdated)
			{
				return;
			}
			else if (hookState)
			{
				OnHookOffPressed();
			}
			else
			{
				OnHookOnPressed();
			}
		}

		/// <summary>
		/// Going off-hook while ringing reports hook-off. Otherwise, collected digits are sent as a
		/// number if the last key came at most 30 seconds earlier, or else discarded; with no
		/// digits, nothing is raised.
		/// </summary>
		private void OnHookOffPressed()
		{
			if (IsRinging)
			{
				m_logger.Info($"SendHardwareHookEvent: HookOff, device id {DeviceId}");

				m_deviceService.SendHardwareHookEvent(m_productId, true);
			}
			else
			{
				if (String.IsNullOrEmpty(m_collectedDialstring))
				{
					return;
				}

				var timespan = DateTime.Now - m_lastKeyInputTimeStamp;
				if (timespan.TotalSeconds > 30)
				{
					m_logger.Trace("Clear cached dialstring {0}, last received input is too old ({1} seconds)", m_collectedDialstring, timespan.TotalSeconds);
					m_collectedDialstring = String.Empty;
				}
				else
				{
					m_deviceService.SendDialPhoneNumberEvent(m_collectedDialstring);
					m_collectedDialstring = String.Empty;
				}
			}
		}

		private void OnHookOnPressed()
		{
			// Hanging up while ringing raises nothing; only a hook-on outside ringing is reported.
			if (IsRinging)
			{
				return;
			}

			m_logger.Info($"SendHardwareHookEvent: HookOn, device id {DeviceId}");
			m_deviceService.SendHardwareHookEvent(m_productId, false);
		}

		/// <summary>
		/// Writes to the device on every call without comparing against IsBusylightOn, but only
		/// when busylight is supported and the device is not flagged as removed.
		/// </summary>
		internal void SetBusylight(bool newBusyLightState)
		{
			try
			{
				if (!m_supportsSetBusyLight)
				{
					return;
				}

				if (IsDeviceRemoved)
				{
					return;
				}

				m_logger.Trace($"Set busylight state: {newBusyLightState}, device id {DeviceId}");
				IsBusylightOn = newBusyLightState;

				m_device.SetBusylightStatus(newBusyLightState ? UsbBusylight.On : UsbBusylight.Off);
			}
			catch (Exception ex)
			{
				m_logger.ErrorException("", ex);
			}
		}
	}
}
