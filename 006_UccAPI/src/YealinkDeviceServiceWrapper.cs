/*
 * Bridges the Yealink USB SDK to the rest of the application. The constructor queues SDK setup,
 * which subscribes to scan, add/remove and button events and connects the integration service.
 * Devices that pass the checks are wrapped in YealinkDeviceWrapper and kept in a dictionary keyed
 * by device ID, and every access to that dictionary locks it. Translated button input is queued
 * and routed to the matching wrapper, which calls back into the Send... methods to raise this
 * class's events. In the other direction, ringer, hook state and busylight commands are queued and
 * sent to each known USB device that reports support.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;
using YealinkUsbSDK;
using NLog;

namespace UccAPI
{
	internal class YealinkDeviceServiceWrapper : UccSequentialActionProcessor
	{
		private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Keyed by the SDK DeviceId and also used as the lock object for every read or change of
		/// the set, including the per-device command loops.
		/// </summary>
		private readonly Dictionary<int, YealinkDeviceWrapper> m_knownDevices = new Dictionary<int, YealinkDeviceWrapper>();
		private readonly string m_guid = "<yealink-connector-client-guid>";

		private IDeviceService m_deviceService;
		private IIntegrationService m_integrationService;
		/// <summary>
		/// Starts true, so DTMF is forwarded until the integration service reports otherwise;
		/// Initialize and focus-change events update it.
		/// </summary>
		private bool m_isSoftPhoneInFocus = true;
		/// <summary>
		/// Last ready state sent to the integration service, which SetSoftPhoneReady compares
		/// against to skip repeats; false matches the SetSoftphoneReady(false) sent in Initialize.
		/// </summary>
		private bool m_isSoftPhoneReady;

		internal event EventHandler HookPressed;
		internal event EventHandler FlashPressed;
		internal event EventHandler RedialPressed;
		internal event EventHandler RejectCallPressed;
		internal event PlantronicsWrapper.PlantronicsDialPhoneNumberHandler DialPhoneNumber;
		internal event PlantronicsWrapper.PlantronicsDialPhoneNumberHandler DialDtmf;

		internal YealinkDeviceServiceWrapper(string applicationName)
		{
			// On a Windows server session not running locally the SDK is never set up, so both
			// service fields stay null and every ...Async method returns early.
			if (UccUtils.IsWindowsServer() && !UccUtils.IsRunningLocally())
			{
				m_logger.Info("Running remotely on terminal server, do not initialize Yealink SDK");
				return;
			}

			// Setup runs through the base class's sequential queue instead of inside the
			// constructor.
			EnqueueSequentialAction(() => Initialize(applicationName), "Initialize Yealink SDK");
		}

		private void Initialize(string applicationName)
		{
			try
			{
				var sdkFactory = new ServiceFactory();
				sdkFactory.SetAppId("<yealink-app-id>");

				m_deviceService = sdkFactory.CreateDeviceService();
				m_integrationService = sdkFactory.CreateIntegrationService();

				m_logger.Trace("Yealink SDK: " + m_deviceService.SdkVersion);
				// Handlers are attached first: OnFirstScanDone enumerates the devices already
				// present and OnDeviceAdded handles later arrivals.
				m_deviceService.FirstScanDone += OnFirstScanDone;
				m_deviceService.DeviceRemoved += OnDeviceRemoved;
				m_deviceService.DeviceAdded += OnDeviceAdded;
				m_deviceService.RawButtonInput += OnRawButtonInput;
				m_deviceService.TranslatedButtonInput += OnTranslatedButtonInput;
				m_deviceService.SetStdHIDEventsFromYealinkDevices(false);
				m_deviceService.SoftPhoneFocusChangeInput += OnSoftPhoneFocusChangeInput;

				// Integration failures are caught separately, so device handling still works if
				// connecting to the connector fails; the softphone is reported as not ready here
				// and SetSoftPhoneReadyAsync updates it later.
				try
				{
					var integrationService = m_integrationService;
					if (integrationService == null)
					{
						return;
					}

					m_logger.Trace("Integration service: Connect client and set client state");
					integrationService.ConnectToYealinkConnecter(m_guid, applicationName);
					integrationService.SetSoftphoneReady(false);
					m_isSoftPhoneInFocus = integrationService.IsSoftphoneInFocus();
					m_logger.Trace($"Softphone in focus: {m_isSoftPhoneInFocus}");
					m_logger.Trace("Integration service: Connect client and set client state done");
				}
				catch (Exception ex)
				{
					m_logger.ErrorException("Yealink integration service", ex);
				}
			}
			catch (Exception ex)
			{
				m_logger.ErrorException("", ex);
			}
		}

		private void OnSoftPhoneFocusChangeInput(object sender, SoftPhoneFocusChangeEventArgs e)
		{
			m_isSoftPhoneInFocus = e.FocusChange;
			m_logger.Trace($"Softphone in focus changed: {m_isSoftPhoneInFocus}");
		}

		public void Dispose()
		{
			try
			{
				// Nulling the field before disconnecting makes SetSoftPhoneReadyAsync and
				// SetSoftPhoneReady return early from then on; exceptions in either cleanup step
				// are swallowed so base.Dispose still runs.
				var integrationService = m_integrationService;
				m_integrationService = null;
				integrationService?.DisconnectFromYealinkConnecter();
			}
			catch (Exception)
			{
			}

			try
			{
				if (m_deviceService != null)
				{
					m_deviceService.FirstScanDone -= OnFirstScanDone;
					m_deviceService.DeviceAdded -= OnDeviceAdded;
					m_deviceService.DeviceRemoved -= OnDeviceRemoved;
					m_deviceService.RawButtonInput -= OnRawButtonInput;
					m_deviceService.TranslatedButtonInput -= OnTranslatedButtonInput;
					// With m_deviceService null, the ringer, hook state and busylight paths return
					// early, including actions already queued.
					m_deviceService = null;
				}
			}
			catch (Exception)
			{
			}

			base.Dispose();
		}

		private void OnFirstScanDone(object sender, EventArgs eventArgs)
		{
			m_logger.Trace("Enumerate devices");

			try
			{
				// An exception stops the loop and is logged; devices that also arrive through
				// DeviceAdded are not added twice because AddDevice ignores known IDs.
				foreach (var device in m_deviceService.GetAllAvailableDevices())
				{
					AddDevice(device);
				}
			}
			catch (Exception ex)
			{
				m_logger.ErrorException("", ex);
			}

			m_logger.Trace("Done");
		}

		private void OnDeviceAdded(object sender, DeviceAddedEventArgs eventArgs)
		{
			AddDevice(eventArgs.Device);
		}

		/// <summary>
		/// Skips null devices and devices with product ID 0 and no name; if reading those
		/// properties throws, the error is only logged and processing continues. A DeviceId already
		/// stored is ignored, and the new wrapper must also pass IsValid (non-empty name, nonzero
		/// product ID) before it is stored.
		/// </summary>
		private void AddDevice(IDevice device)
		{
			try
			{
				if (device == null)
				{
					return;
				}

				lock (m_knownDevices)
				{
					var deviceId = device.DeviceId;

					try
					{
						var productId = device.ProductId;
						var deviceName = device.Name;
						if (productId == 0 && String.IsNullOrEmpty(deviceName))
						{
							m_logger.Trace($"Ignore device with DeviceId {deviceId}, Name: {deviceName}, Product ID: {productId}");
							return;
						}

						m_logger.Trace($"DeviceId: {deviceId}, Name: {deviceName}, Product ID: {productId}");
					}
					catch (Exception ex)
					{
						m_logger.ErrorException($"Key: {deviceId}", ex);
					}

					if (m_knownDevices.ContainsKey(deviceId))
					{
						m_logger.Trace($"Device already known, ignore: {deviceId}");
						return;
					}

					var deviceWrapper = new YealinkDeviceWrapper(device, this);
					if (!deviceWrapper.IsValid())
					{
						m_logger.Trace($"Device not valid, ignore: {deviceId}");
						return;
					}

					m_knownDevices.Add(deviceId, deviceWrapper);
					// Recomputed under the lock after each add or remove; for example, removing
					// the last of two devices leaves Count 0 and sets it false.
					AnyDeviceConnected = m_knownDevices.Count >= 1;
				}
			}
			catch (Exception ex)
			{
				m_logger.ErrorException("", ex);
			}
		}

		private void OnDeviceRemoved(object sender, DeviceRemovedEventArgs eventArgs)
		{
			m_logger.Trace("");

			try
			{
				var key = eventArgs.DeviceId;
				m_logger.Trace($"DeviceId: {eventArgs.DeviceId}");

				lock (m_knownDevices)
				{
					if (!m_knownDevices.ContainsKey(key))
					{
						return;
					}

					if (!m_knownDevices.TryGetValue(eventArgs.DeviceId, out var deviceWrapper))
					{
						return;
					}

					// Only the dictionary entry is dropped; later button events for this ID are
					// then ignored by HandleOnTranslatedButtonInput.
					m_knownDevices.Remove(key);
					m_logger.Trace($"DeviceId: {eventArgs.DeviceId}, Name: {deviceWrapper.Name}");

					AnyDeviceConnected = m_knownDevices.Count >= 1;
				}
			}
			catch (Exception ex)
			{
				m_logger.ErrorException("", ex);
			}
		}

		private void OnRawButtonInput(object sender, RawButtonInputEventArgs eventArgs)
		{
			// Raw input is only logged; all actions come from translated input.
			m_logger.Trace($"DeviceId: {eventArgs.DeviceId}, UsagePage: {eventArgs.UsagePage}, Usage: {eventArgs.Usage}, Value: {eventArgs.Value}");
		}

		private void OnTranslatedButtonInput(object sender, TranslatedButtonInputEventArgs eventArgs)
		{
			// Button handling is queued so it runs in order with the queued device commands
			// instead of inside the SDK callback.
			EnqueueSequentialAction(() => HandleOnTranslatedButtonInput(sender, eventArgs), "OnTranslatedButtonInput");
		}

		private void HandleOnTranslatedButtonInput(object sender, TranslatedButtonInputEventArgs eventArgs)
		{
			// The wrapper's handler, and any events it raises, run while the dictionary lock is
			// held; events from IDs never added, rejected or removed are dropped.
			lock (m_knownDevices)
			{
				if (!m_knownDevices.TryGetValue(eventArgs.DeviceId, out var deviceWrapper))
				{
					m_logger.Trace($"Ignore event from DeviceId: {eventArgs.DeviceId}");
					return;
				}

				m_logger.Trace($"DeviceId: {eventArgs.DeviceId}, ButtonId: {eventArgs.ButtonId}, Value: {eventArgs.Value}");

				deviceWrapper.OnButtonInput(sender, eventArgs);
			}
		}

		/// <summary>
		/// The Send... methods are called by YealinkDeviceWrapper; only the hook event carries the
		/// product ID and the hook direction.
		/// </summary>
		internal void SendHardwareHookEvent(int productId, bool hookOff)
		{
			HookPressed?.Invoke(this, new HeadsetHookEventArgs(productId, hookOff));
		}

		internal void SendHardwareFlashEvent(int productId)
		{
			FlashPressed?.Invoke(this, new EventArgs());
		}

		internal void SendHardwareRedialEvent(int productId)
		{
			RedialPressed?.Invoke(this, new EventArgs());
		}

		internal void SendHardwareRejectCallEvent(int productId)
		{
			RejectCallPressed?.Invoke(this, new EventArgs());
		}

		internal void SendDialDtmfEvent(string dtmfString)
		{
			if (!m_isSoftPhoneInFocus)
			{
				// Currently Yealink API will receive DTMF also when
				// softphone is not in focus.
				return;
			}

			DialDtmf?.Invoke(dtmfString);
		}

		internal void SendDialPhoneNumberEvent(string phoneNumber)
		{
			DialPhoneNumber?.Invoke(phoneNumber);
		}

		/// <summary>
		/// Set when the ringer request is made, before the queued SetRinger runs.
		/// </summary>
		internal bool IsRinging { get; private set; }

		/// <summary>
		/// Like the other ...Async methods, this returns early before SDK setup or after Dispose,
		/// and passes alwaysExecuteNowIfIdle true only when switching the state off.
		/// </summary>
		internal void SetRingerAsync(bool ringing, string name, string number)
		{
			if (m_deviceService == null)
			{
				return;
			}

			IsRinging = ringing;
			EnqueueSequentialAction(() => SetRinger(ringing, name, number), "SetRinger", alwaysExecuteNowIfIdle: !ringing);
		}

		/// <summary>
		/// Re-checks m_deviceService because Dispose may run between queueing and execution; the
		/// wrapper itself skips calls that repeat its current state.
		/// </summary>
		private void SetRinger(bool ringing, string name, string number)
		{
			if (m_deviceService == null)
			{
				return;
			}

			lock (m_knownDevices)
			{
				foreach (var hook in m_knownDevices.Values)
				{
					if (hook.IsUsbDevice && hook.IsSetRingerSupported)
					{
						hook.SetRinger(ringing, name, number);
					}
				}
			}
		}

		internal void SetHookStateAsync(bool hookState, string name, string number)
		{
			if (m_deviceService == null)
			{
				return;
			}

			EnqueueSequentialAction(() => SetHookState(hookState, name, number), "SetHookState", alwaysExecuteNowIfIdle: !hookState);
		}

		private void SetHookState(bool hookState, string name, string number)
		{
			if (m_deviceService == null)
			{
				return;
			}

			lock (m_knownDevices)
			{
				foreach (var hook in m_knownDevices.Values)
				{
					if (hook.IsUsbDevice && hook.IsHookStateSupported)
					{
						// isButtonInputAcknowledge false marks this as an application-side change,
						// so the wrapper updates its in-call flag and skips repeats.
						hook.SetHookState(hookState, isButtonInputAcknowledge: false, name: name, number: number);
					}
				}
			}
		}

		internal void SetHeadsetBusylightAsync(bool busylightOn)
		{
			if (m_deviceService == null)
			{
				return;
			}

			EnqueueSequentialAction(() => SetHeadsetBusylight(busylightOn), "SetHeadsetBusylight", alwaysExecuteNowIfIdle: !busylightOn);
		}

		private void SetHeadsetBusylight(bool busylightOn)
		{
			if (m_deviceService == null)
			{
				return;
			}

			lock (m_knownDevices)
			{
				foreach (var hook in m_knownDevices.Values)
				{
					if (hook.IsUsbDevice && hook.IsSetBusylightSupported)
					{
						hook.SetBusylight(busylightOn);
					}
				}
			}
		}

		internal bool AnyDeviceConnected { get; private set; }

		internal void SetSoftPhoneReadyAsync(bool isReady)
		{
			// Guarded on the integration service rather than the device service, since readiness
			// goes only to the connector.
			if (m_integrationService == null)
			{
				return;
			}

			EnqueueSequentialAction(() => SetSoftPhoneReady(isReady), "SetSoftPhoneReadyAsync", alwaysExecuteNowIfIdle: !isReady);
		}

		private void SetSoftPhoneReady(bool isReady)
		{
			try
			{
				var integrationService = m_integrationService;
				if (integrationService == null)
				{
					return;
				}

				// Repeats are dropped: two SetSoftPhoneReadyAsync(true) calls send true to the
				// connector once.
				if (m_isSoftPhoneReady == isReady)
				{
					return;
				}

				m_isSoftPhoneReady = isReady;
				m_logger.Trace($"Integration service: Set softphone ready: {isReady}");
				integrationService.SetSoftphoneReady(isReady);
			}
			catch (Exception ex)
			{
				m_logger.ErrorException("Yealink integration service", ex);
			}
		}

		/// <summary>
		/// Returns true only when the InstalledYealinkSDK value read from HKLM (64-bit view,
		/// falling back to the default view) equals 1 and YealinkUsbSDK.dll exists in the
		/// application folder. A missing key or value (defaulting to 0) or any exception, including
		/// a value that is not an int, yields false.
		/// </summary>
		internal static bool IsYealinkSdkInstalled()
		{
			RegistryKey baseRegistryKey = null;
			try
			{
				baseRegistryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
			}
			catch (Exception)
			{
			}

			if (baseRegistryKey == null)
			{
				try
				{
					baseRegistryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Default);
				}
				catch (Exception)
				{
				}
			}

			if (baseRegistryKey != null)
			{
				try
				{
					var installedNativeSdk = (int?)baseRegistryKey.OpenSubKey(@"SOFTWARE\CYTEREN\APP")?.GetValue("InstalledYealinkSDK", 0);
					if (installedNativeSdk == 1)
					{
						var path = Path.Combine(UccUtils.ApplicationPath(), "YealinkUsbSDK.dll");
						if (File.Exists(path))
						{
							m_logger.Trace($"Installed");

							return true;
						}
					}
				}
				catch (Exception)
				{
				}
			}

			m_logger.Trace("Not installed");

			return false;
		}
	}
}
