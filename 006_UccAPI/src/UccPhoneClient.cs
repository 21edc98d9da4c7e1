/*
 * Connects headset and HID call buttons, local video control and SIP call lookup to the phone
 * client's call handling. Device and SIP callbacks only queue work on the sequential processor
 * inherited from UccSequentialActionProcessor, so the Handle* methods run one after another. Most
 * of those handlers check CanAcceptCalls and then call the shared Do* operations: accept the
 * longest ringing call, reject, hang up, hold, resume, or join and leave a conference. The video
 * methods map a UCI call id to its SIP call info, using m_uciCallId2SipCallInfoDictionary or a
 * scan of m_activeSipCalls under m_activeCallsLock, and then drive m_sipClient.
 * m_currentVideoCallUciCallId and m_currentVideoCallSipCallId record the one call that has video,
 * and AddVideo removes video from any other call first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using Newtonsoft.Json;
using de.cyteren.integration.uci.java.v30;
using de.cyteren.integration.uci.java.v30.exceptions;
using de.cyteren.integration.uci.java.v30.messages.events;
using de.cyteren.integration.uci.java.v30.messages.requests;
using de.cyteren.integration.uci.java.v30.types;
using de.cyteren.integration.uci.v30.client;
using NLog;
using UccAPI.HidWrapper;
using UccAPI.HidWrapper.Devices;
using UccSipPhone;
using Environment = System.Environment;
using File = System.IO.File;
using Image = System.Drawing.Image;


namespace UccAPI
{
    public partial class UccPhoneClient : UccSequentialActionProcessor,
        UciCallEvents, UciVoicemailListEvents, UciConferenceCallEvents, UciCallListEvents,
        UciCdrDataEvents, UciGroupEvents, UciFaxListEvents, UciFaxEvents, UciPhoneEvents,
        UciCcbsCallEvents, UciMonitorListEvents
    {
        /// <summary>
        /// Comma-separated list of audio and video codec names, kept as one string constant.
        /// </summary>
        private const string Codecs = "g722,alaw,ulaw,h264,opus";

        private readonly Logger m_logger;
        private bool m_logCdr;
        private bool m_logPresence;

        private bool m_useAutomaticGainControl;
        private bool m_logAutomaticGainControl;

        /// <summary>
        /// Checked before the SIP-side headset SDK connection is made: on a terminal server no
        /// connection is made.
        /// </summary>
        private UccServerConnection m_serverConnection;
        private UciProxy m_proxy;
        private bool m_allRequestsInitialized;

        private UciPhoneRequests m_phoneRequests;

        private bool m_registeredPhoneEvents;
        private bool m_registeredCallListEvents;
        private bool m_registeredMonitorListEvents;

        /// <summary>
        /// GetImageOfHash returns null while this is null, so avatar lookups need the call requests
        /// set up first.
        /// </summary>
        private UciCallRequests m_callRequests;
        private UciCcbsCallRequests m_ccbsCallRequests;
        private UciConferenceCallRequests m_conferenceCallRequests;
        private UciVoicemailListRequests m_voicemailListRequests;
        private UciMonitorListRequests m_monitorListRequests;
        private UciCallListRequests m_callListRequests;
        private UciFaxListRequests m_faxListRequests;
        private UciFaxRequests m_faxRequests;
        private UciGroupRequests m_groupRequests;

        private UccConnectionSettings m_connectionSettings;
        
        private BusyLightWrapper m_busyLightWrapper;
        
        /// <summary>
        /// SIP user agent wrapper. The video methods return early when it is null. The
        /// preview-window methods have no such check and log whatever exception their call throws.
        /// </summary>
        private UccSipClient m_sipClient;

        private JabraDeviceServiceWrapper m_jabraDeviceServiceWrapper;
        private YealinkDeviceServiceWrapper m_yealinkDeviceServiceWrapper;
        /// <summary>
        /// Created lazily by EstablishSennheiserSdkConnection and set back to null by
        /// TerminateSennheiserSdkConnection after its three events are unsubscribed.
        /// </summary>
        private SennheiserDeviceWrapper m_sennheiserDeviceWrapper;
        private PlantronicsWrapper m_plantronicsWrapper;

        private UccSoundPlayer m_ringingSoundPlayer;
        private string m_ringingSoundInternal;
        private string m_ringingSoundExternal;
        private bool m_isRinging;

        private UccSoundPlayer m_voicemailRecordingsPlayer;
        private UccSoundPlayer m_notificationSoundPlayer;

        private UccSoundPlayer m_testWavePlayer;

        private int m_voicemailPlaybackDeviceId;
        private int m_ringingDeviceId;

        private string m_currentVoicemailPlaybackFile;
        private string m_currentVoicemailPlaybackEntryId;
        private TimeSpan m_currentVoicemailPlaybackTotalTime;
        private TimeSpan m_currentVoicemailPlaybackCurrentTime;
        private Timer m_voicemailPlaybackProgressTimer;

        private Timer m_removeHangupCallsTimer;

        private bool m_isHandlingWmDeviceChange;



        /// <summary>
        /// Rebuilds the HID device list on the sequential queue, so disposal and the rescan cannot
        /// interleave with queued button handlers. Unlike the button handlers, it passes true as
        /// the extra flag of EnqueueSequentialAction.
        /// </summary>
        private void RefreshHidDevices()
        {
#pragma warning disable CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
            // The returned task is not awaited, so this method returns at once and the rebuild
            // runs later in queue order.
            EnqueueSequentialAction(() =>
            {
                // Disposal comes first, so the old device objects stop raising events into this
                // client before the field is replaced by the new scan.
                DisposeHidDevices();
                InitializeHidDevices();
            }, "OnHidDevicesChanged", true);
#pragma warning restore CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
        }

        /// <summary>
        /// Scans for supported HID devices, caches them and subscribes the accept, reject and
        /// hang-up handlers on each one. Any exception is swallowed, so a failed scan leaves the
        /// client without HID buttons. A failure partway through the loop leaves the devices
        /// subscribed so far attached and in the list.
        /// </summary>
        private void InitializeHidDevices()
        {
            try
            {
                // The field is assigned before subscribing, so DisposeHidDevices later sees
                // exactly the objects that got handlers.
                _cachedHandsetDevices = HidUtils.SearchSupportedHidDevices();
                foreach (var hidDevice in _cachedHandsetDevices)
                {
                    hidDevice.AcceptEventReceived += AcceptEventReceived;
                    hidDevice.RejectEventReceived += RejectEventReceived;
                    hidDevice.HangupEventReceived += HangupEventReceived;
                }
            }
            catch (Exception)
            {
                // ignore
            }
        }

        /// <summary>
        /// Returns at once when no scan has run yet. For each device it removes the three handlers
        /// before Dispose, so events raised during disposal no longer reach this client. An
        /// exception ends the loop at that device and is swallowed. The field itself is not cleared
        /// here.
        /// </summary>
        private void DisposeHidDevices()
        {
            if (_cachedHandsetDevices == null)
            {
                return;
            }

            try
            {
                foreach (var hidDevice in _cachedHandsetDevices)
                {
                    hidDevice.AcceptEventReceived -= AcceptEventReceived;
                    hidDevice.RejectEventReceived -= RejectEventReceived;
                    hidDevice.HangupEventReceived -= HangupEventReceived;

                    hidDevice.Dispose();
                }
            }
            catch (Exception)
            {
                // ignore
            }
        }

        /// <summary>
        /// HID callback. It only queues the handler, so the device's thread returns immediately and
        /// the accept runs in order with other queued events.
        /// </summary>
        private void AcceptEventReceived()
        {
#pragma warning disable CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
            EnqueueSequentialAction(HandleOnAcceptEventReceived, "OnCallButtonAcceptPressed");
#pragma warning restore CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
        }

        /// <summary>
        /// Runs on the sequential queue. The log line comes before the CanAcceptCalls check, so a
        /// press is recorded even when it is then ignored.
        /// </summary>
        private void HandleOnAcceptEventReceived()
        {
            m_logger.Info("Hid device: Call button accept pressed");

            if (!CanAcceptCalls)
            {
                return;
            }

            // Same accept path that the headset hook and the vendor headset wrappers use.
            DoAcceptLongestRingingSipCall();
        }

        /// <summary>
        /// HID callback that queues the reject handler under its own action name, in the same way
        /// as the accept callback.
        /// </summary>
        private void RejectEventReceived()
        {
#pragma warning disable CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
            EnqueueSequentialAction(HandleOnRejectEventReceived, "RejectEventReceived");
#pragma warning restore CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
        }

        /// <summary>
        /// Logs the press, then returns without effect while CanAcceptCalls is false.
        /// </summary>
        private void HandleOnRejectEventReceived()
        {
            m_logger.Info("Hid device: Call button reject pressed");

            if (!CanAcceptCalls)
            {
                return;
            }

            // Same reject path that the headset reject button and the vendor headset wrappers use.
            DoRejectLongestRingingSipCall();
        }

        /// <summary>
        /// HID callback that queues the hang-up handler.
        /// </summary>
        private void HangupEventReceived()
        {
#pragma warning disable CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
            EnqueueSequentialAction(HandleOnHangupEventReceived, "HangupEventReceived");
#pragma warning restore CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
        }

        private void HandleOnHangupEventReceived()
        {
            m_logger.Info("Hid device: Call button end pressed");

            if (!CanAcceptCalls)
            {
                return;
            }

            // Hangs up the connected SIP call through the same path as hook-on and the vendor
            // call-ended events.
            DoHangupConnectedSipCall();
        }

        /// <summary>
        /// Captures e in the closure. The type check on it happens later on the queue, not in this
        /// callback.
        /// </summary>
        private void OnHookPressedEvent(object sender, EventArgs e)
        {
#pragma warning disable CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
            EnqueueSequentialAction(() => 
            {
                HandleOnHookPressedEvent(e);
            }, "OnHookPressedEvent");
#pragma warning restore CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
        }
        /// <summary>
        /// Only HeadsetHookEventArgs carries the hook state. Any other argument type, and null,
        /// ends the handler before anything is logged.
        /// </summary>
        private void HandleOnHookPressedEvent(EventArgs e)
        {
            var headsetHookEventArgs = e as HeadsetHookEventArgs;
            if (headsetHookEventArgs == null)
            {
                return;
            }

            m_logger.Info("Hook off: {0}", headsetHookEventArgs.HookOff);
            if (!CanAcceptCalls)
            {
                return;
            }

            // Hook off accepts and hook on hangs up. For example, taking the headset off hook and
            // then putting it back on hook gives an accept followed by a hang-up of the connected
            // call.
            if (headsetHookEventArgs.HookOff)
            {
                m_logger.Info("Accept longest ringing SIP call");
                DoAcceptLongestRingingSipCall();
            }
            else
            {
                m_logger.Info("Hangup connected SIP call");
                DoHangupConnectedSipCall();
            }
        }

        /// <summary>
        /// Headset reject-button callback. It queues the handler like the HID callbacks do.
        /// </summary>
        private void OnRejectCallPressed(object sender, EventArgs e)
        {
#pragma warning disable CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
            EnqueueSequentialAction(HandleOnRejectCallPressed, "OnRejectCallPressed");
#pragma warning restore CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
        }
        private void HandleOnRejectCallPressed()
        {
            m_logger.Info("");
            // The reject runs only when CanAcceptCalls is true.
            if (!CanAcceptCalls)
            {
                return;
            }

            m_logger.Info("Reject longest ringing SIP call");
            DoRejectLongestRingingSipCall();
        }

        /// <summary>
        /// phoneNumber is captured by the closure, so the queued dial uses the value passed at
        /// callback time even though it runs later.
        /// </summary>
        private void OnHeadsetButtonDialPhoneNumber(string phoneNumber)
        {
#pragma warning disable CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
            EnqueueSequentialAction(() => 
            {
                HandleOnHeadsetButtonDialPhoneNumber(phoneNumber);
            }, "OnHeadsetButtonDialPhoneNumber");
#pragma warning restore CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
        }

        private void HandleOnHeadsetButtonDialPhoneNumber(string phoneNumber)
        {
            m_logger.Info("Headset: Dial " + phoneNumber);
            // Dials on the local SIP device and marks the number as user input. Redial passes the
            // same flag and empty last argument.
            PlaceCallEx(phoneNumber, SipDeviceNameWithPrefix, UccPhoneNumberSource.IsUserInput, true, string.Empty);
        }

        /// <summary>
        /// Headset callback that queues sending a digit string into the current call.
        /// </summary>
        private void OnHeadsetButtonDialDtmf(string phoneNumber)
        {
#pragma warning disable CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
            EnqueueSequentialAction(() =>
            {
                HandleOnHeadsetButtonDialDtmf(phoneNumber);
            }, "OnHeadsetButtonDialDtmf");
#pragma warning restore CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
        }

        private void HandleOnHeadsetButtonDialDtmf(string phoneNumber)
        {
            m_logger.Info("Headset: Send DTMF " + phoneNumber);
            // Plays the given string as DTMF into the active call instead of placing a new call.
            PlayDtmfIntoActiveCall(phoneNumber);
        }

        private void OnRedialPressed(object sender, EventArgs e)
        {
#pragma warning disable CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
            EnqueueSequentialAction(HandleOnRedialPressed, "OnRedialPressed");
#pragma warning restore CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
        }
        /// <summary>
        /// Redials the number of the first entry in m_redialList, and does nothing if the list is
        /// empty. Locking the list itself keeps the count check and the index read consistent with
        /// other code that locks the same list.
        /// </summary>
        private void HandleOnRedialPressed()
        {
            m_logger.Info("Redial");
            lock (m_redialList)
            {
                if (m_redialList.Count == 0)
                {
                    return;
                }

                // The call is placed while the lock is still held, with the same PlaceCallEx
                // arguments as headset dialing.
                PlaceCallEx(m_redialList[0].PhoneNumber, SipDeviceNameWithPrefix, UccPhoneNumberSource.IsUserInput, true, string.Empty);
            }

        }

        private void OnFlashPressed(object sender, EventArgs e)
        {
#pragma warning disable CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
            EnqueueSequentialAction(HandleOnFlashPressed, "OnFlashPressed");
#pragma warning restore CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
        }
        /// <summary>
        /// Flash chooses one action on the current call set. It scans the active UCI calls once
        /// under m_activeCallsLock and notes candidates, then acts after the lock is released with
        /// a fixed priority: hold a connected or consult call, else leave an active conference,
        /// else join an inactive conference, else resume a parked call. At most one action runs per
        /// press.
        /// </summary>
        private void HandleOnFlashPressed()
        {
            // Without a SIP device name the press is only traced and ignored.
            if (string.IsNullOrEmpty(SipDeviceNameWithPrefix))
            {
                m_logger.Trace("-> ignore");
                return;
            }

            // Returns unless flash support is enabled by the property checked here.
            if (!SupportJabraFlash)
            {
                return;
            }

            var foundActiveCall = false;
            var idOfActiveCall = string.Empty;
            var idOfActiveConferenceCall = string.Empty;
            var idOfParkedCall = string.Empty;
            var idOfParkedConferenceCall = string.Empty;

            // The lock keeps the call list stable during the scan. The Do* actions run only after
            // the lock is released.
            lock (m_activeCallsLock)
            {
                foreach (var uciCall in m_activeUciCalls)
                {
                    switch (uciCall.UciCallState)
                    {
                        case UccCallState.CallStateConnected:
                        case UccCallState.CallStateConsult:
                            // Calls without a local SIP leg are skipped with continue, so they
                            // never set foundActiveCall and the scan goes on.
                            if (!uciCall.HasLocalSipPhoneCall)
                            {
                                m_logger.Trace("Ignore UCI call {0}, no local SIP call", uciCall.UciCallId);
                                continue;
                            }

                            foundActiveCall = true;
                            idOfActiveCall = uciCall.UciCallId;
                            m_logger.Info("Found connected call {0}", idOfActiveCall);

                            // This break only leaves the switch. The loop itself ends at the
                            // foundActiveCall check below.
                            break;

                        case UccCallState.CallStateParked:
                            // Keeps the first parked call found. Later parked calls do not
                            // overwrite it.
                            if (string.IsNullOrEmpty(idOfParkedCall))
                            {
                                idOfParkedCall = uciCall.UciCallId;
                                m_logger.Info("Found parked call {0}", idOfParkedCall);
                            }

                            break;

                        case UccCallState.CallStateConferenceActive:
                            if (!uciCall.HasLocalSipPhoneCall)
                            {
                                m_logger.Trace("Ignore UCI call {0}, no local SIP call", uciCall.UciCallId);
                                continue;
                            }

                            foundActiveCall = true;
                            // A conference is identified by its room id, not by the UCI call id.
                            idOfActiveConferenceCall = uciCall.ConferenceRoomId;
                            m_logger.Info("Found active conference call {0}", idOfActiveConferenceCall);

                            break;

                        case UccCallState.CallStateConferenceInactive:
                            // Overwritten on each match, so among the inactive conferences scanned
                            // before the loop stops, the last one wins.
                            idOfParkedConferenceCall = uciCall.ConferenceRoomId;
                            m_logger.Info("Found parked conference call {0}", idOfParkedConferenceCall);
                            break;
                    }

                    // The scan stops at the first connected, consult or active-conference call
                    // that has a local SIP leg. Parked ids found before it are kept but not used,
                    // because the active branches come first below.
                    if (foundActiveCall)
                    {
                        break;
                    }
                }
            }

            // Example: a connected call listed together with a parked call leads to DoHold on the
            // connected call only. The parked call is resumed only when no connected, consult or
            // conference candidate was found.
            if (!string.IsNullOrEmpty(idOfActiveCall))
            {
                m_logger.Info("Flash pressed -> Put call on hold " + idOfActiveCall);
                DoHold(idOfActiveCall);
            }
            else if (!string.IsNullOrEmpty(idOfActiveConferenceCall))
            {
                m_logger.Info("Flash pressed -> Leave conference " + idOfActiveConferenceCall);
                DoLeaveConference(idOfActiveConferenceCall);
            }
            else if (!string.IsNullOrEmpty(idOfParkedConferenceCall))
            {
                m_logger.Info("Flash pressed -> Join conference " + idOfParkedConferenceCall);
                DoJoinToConference(idOfParkedConferenceCall, string.Empty);
            }
            else if (!string.IsNullOrEmpty(idOfParkedCall))
            {
                m_logger.Info("Flash pressed -> Resume call " + idOfParkedCall);
                DoResume(idOfParkedCall, string.Empty);
            }
        }


        /// <summary>
        /// Connects the vendor headset SDK only in a local desktop session. It returns on a
        /// terminal server, for a headless client, or when the SDK is not installed. An existing
        /// wrapper is reused. The three events are then subscribed and the SDK is initialized.
        /// </summary>
        private void EstablishSennheiserSdkConnection()
        {
            if (m_serverConnection.IsRunningOnTerminalServer())
            {
                return;
            }

            if (IsHeadlessClient)
            {
                return;
            }

            if (!SennheiserDeviceWrapper.IsSennheiserSdkInstalled())
            {
                return;
            }

            if (m_sennheiserDeviceWrapper == null)
            {
                m_sennheiserDeviceWrapper = new SennheiserDeviceWrapper();
            }

            // These subscriptions mirror the removals in TerminateSennheiserSdkConnection, which
            // must run before the wrapper is dropped so its events stop reaching this client.
            m_sennheiserDeviceWrapper.IncomingCallAccepted += OnSennheiserDeviceWrapperIncomingCallAccepted;
            m_sennheiserDeviceWrapper.IncomingCallRejected += OnSennheiserDeviceWrapperIncomingCallRejected;
            m_sennheiserDeviceWrapper.CallEnded += OnSennheiserDeviceWrapperCallEnded;

            // Initialization comes after subscribing, so events raised while the SDK starts
            // already have handlers.
            m_sennheiserDeviceWrapper.InitializeSennheiserSdk();
        }

        /// <summary>
        /// Vendor SDK callback that queues the hang-up handler.
        /// </summary>
        private void OnSennheiserDeviceWrapperCallEnded(object sender, EventArgs eventArgs)
        {
#pragma warning disable CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
            EnqueueSequentialAction(HandleOnSennheiserDeviceWrapperCallEnded, "OnSennheiserDeviceWrapperCallEnded");
#pragma warning restore CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
        }
        /// <summary>
        /// Unlike the HID and hook handlers, this handler does not check CanAcceptCalls before
        /// hanging up.
        /// </summary>
        private void HandleOnSennheiserDeviceWrapperCallEnded()
        {
            m_logger.Info("Sennheiser: Hangup call");
            DoHangupConnectedSipCall();
        }

        private void OnSennheiserDeviceWrapperIncomingCallRejected(object sender, EventArgs eventArgs)
        {
#pragma warning disable CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
            EnqueueSequentialAction(HandleOnSennheiserDeviceWrapperIncomingCallRejected, "OnSennheiserDeviceWrapperIncomingCallRejected");
#pragma warning restore CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
        }
        /// <summary>
        /// Rejects without a CanAcceptCalls check, through the same reject path as the HID button.
        /// </summary>
        private void HandleOnSennheiserDeviceWrapperIncomingCallRejected()
        {
            m_logger.Info("Sennheiser: Reject call");

            DoRejectLongestRingingSipCall();
        }

        private void OnSennheiserDeviceWrapperIncomingCallAccepted(object sender, EventArgs eventArgs)
        {
#pragma warning disable CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
            EnqueueSequentialAction(HandleOnSennheiserDeviceWrapperIncomingCallAccepted, "OnSennheiserDeviceWrapperIncomingCallAccepted");
#pragma warning restore CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
        }
        /// <summary>
        /// Accepts without a CanAcceptCalls check, through the same accept path as the HID button.
        /// </summary>
        private void HandleOnSennheiserDeviceWrapperIncomingCallAccepted()
        {
            m_logger.Info("Sennheiser: Accept call");

            DoAcceptLongestRingingSipCall();
        }

        /// <summary>
        /// Does nothing when no wrapper exists, so repeated calls are harmless. Otherwise it
        /// unsubscribes, closes the SDK connection and clears the field, so a later Establish
        /// creates a new wrapper.
        /// </summary>
        private void TerminateSennheiserSdkConnection()
        {
            if (m_sennheiserDeviceWrapper == null)
            {
                return;
            }

            m_logger.Trace("");
            m_sennheiserDeviceWrapper.IncomingCallAccepted -= OnSennheiserDeviceWrapperIncomingCallAccepted;
            m_sennheiserDeviceWrapper.IncomingCallRejected -= OnSennheiserDeviceWrapperIncomingCallRejected;
            m_sennheiserDeviceWrapper.CallEnded -= OnSennheiserDeviceWrapperCallEnded;

            m_sennheiserDeviceWrapper.TerminateSdkConnection();
            m_sennheiserDeviceWrapper = null;
        }



        /// <summary>
        /// Second vendor wrapper's call-ended callback. It queues the handler like the other device
        /// callbacks.
        /// </summary>
        private void OnPlantronicsWrapperCallEnded(object sender, EventArgs eventArgs)
        {
#pragma warning disable CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
            EnqueueSequentialAction(HandleOnPlantronicsWrapperCallEnded, "OnPlantronicsWrapperCallEnded");
#pragma warning restore CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
        }
        /// <summary>
        /// Hangs up without a CanAcceptCalls check, like the other vendor wrapper's handlers.
        /// </summary>
        private void HandleOnPlantronicsWrapperCallEnded()
        {
            m_logger.Info("Plantronics: Hangup call");
            DoHangupConnectedSipCall();
        }

        private void OnPlantronicsWrapperIncomingCallAccepted(object sender, EventArgs eventArgs)
        {
#pragma warning disable CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
            EnqueueSequentialAction(HandleOnPlantronicsWrapperIncomingCallAccepted, "OnPlantronicsWrapperIncomingCallAccepted");
#pragma warning restore CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
        }
        /// <summary>
        /// Accepts the longest ringing call through the shared accept path.
        /// </summary>
        private void HandleOnPlantronicsWrapperIncomingCallAccepted()
        {
            m_logger.Info("Plantronics: Accept call");
            DoAcceptLongestRingingSipCall();
        }

        private void OnPlantronicsWrapperIncomingCallRejected(object sender, EventArgs eventArgs)
        {
#pragma warning disable CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
            EnqueueSequentialAction(HandleOnPlantronicsWrapperIncomingCallRejected, "OnPlantronicsWrapperIncomingCallRejected");
#pragma warning restore CS4014 // Da auf diesen Aufruf nicht gewartet wird, wird die Ausführung der aktuellen Methode fortgesetzt. Es wird empfohlen, das Ergebnis des Aufrufs mit dem Operator "await" abzuwarten.
        }
        /// <summary>
        /// Rejects through the shared reject path.
        /// </summary>
        private void HandleOnPlantronicsWrapperIncomingCallRejected()
        {
            m_logger.Info("Plantronics: Reject call");
            DoRejectLongestRingingSipCall();
        }

        /// <summary>
        /// Returns an avatar image for a hash. It tries UccBitmapCache first and asks the server
        /// through m_callRequests only on a cache miss. The result is null when the requests are
        /// not set up, the hash is null or empty, the server returns no image, or any exception
        /// occurs; exceptions are logged as warnings.
        /// </summary>
        public Image GetImageOfHash(string avatarHash)
        {
            if (m_callRequests == null)
            {
                return null;
            }

            Image result = null;
            try
            {
                if (!string.IsNullOrEmpty(avatarHash))
                {
                    result = UccBitmapCache.GetCachedBitmapFromHash(avatarHash);

                    if (result == null)
                    {
                        m_logger.Trace("getImageOfHash({0})", avatarHash);
                        var image = m_callRequests.getImageOfHash(avatarHash);
                        if (image != null)
                        {
                            // The server image is converted by the same cache class that serves
                            // cache hits.
                            result = UccBitmapCache.GetCachedBitmapFromUciImage(image);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.WarnException("GetImageOfHash caught an exception.", ex);
            }
            return result;
        }

        /// <summary>
        /// Starts video on the SIP leg of a UCI call. If another call currently has video, video is
        /// removed there first. The SIP call must be in the CONFIRMED or EARLY invite state,
        /// otherwise nothing changes. Both current-video ids are set before the SIP client call and
        /// reset to empty if it throws, so HasVideo afterwards reflects only a successful add.
        /// </summary>
        internal void AddVideo(string uciCallId, UccSipVideoDevice uccSipVideoDevice)
        {
            m_logger.Info("AddVideo to UCI call {0}", uciCallId);

            if (m_sipClient == null)
            {
                return;
            }

            // Device id 0 is passed when no capture device is given.
            var videoCaptureDevice = 0;
            if (uccSipVideoDevice != null)
            {
                videoCaptureDevice = uccSipVideoDevice.DeviceId;
            }

            if (!string.IsNullOrEmpty(m_currentVideoCallUciCallId))
            {
                if (m_currentVideoCallUciCallId != uciCallId)
                {
                    // The other call gets pauseRtpVideo true and sendStillImage false, so its
                    // video is paused without a still image.
                    RemoveVideo(m_currentVideoCallUciCallId, m_currentVideoCallSipCallId, true, false);
                }
            }

            try
            {
                var sipCallInfo = GetSipCallInfoFromUciCallId(uciCallId);
                if (sipCallInfo == null)
                {
                    m_logger.Warn("No SIP call related to UCI Call " + uciCallId + ", cannot add video");
                    return;
                }

                m_logger.Trace("SIP Call {0}, ID: {1}, state: {2}, reason: {3}",
                    sipCallInfo.PjSuaCallId, sipCallInfo.SipCallId, sipCallInfo.PjSuaCallState, sipCallInfo.PjSuaCallReason);

                // Video is added only in CONFIRMED or EARLY, the same two states in which
                // RemoveVideo acts.
                if (sipCallInfo.PjSuaCallState != (int)UccSipCallState.PJSIP_INV_STATE_CONFIRMED
                    && sipCallInfo.PjSuaCallState != (int)UccSipCallState.PJSIP_INV_STATE_EARLY)
                {
                    return;
                }

                m_logger.Info("AddVideo to SIP call: " + sipCallInfo.SipCallId);
                try
                {
                    m_currentVideoCallUciCallId = uciCallId;
                    m_currentVideoCallSipCallId = sipCallInfo.SipCallId;
                    m_sipClient.AddVideo(sipCallInfo.PjSuaCallId, videoCaptureDevice);
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("AddVideo", ex);

                    m_currentVideoCallUciCallId = string.Empty;
                    m_currentVideoCallSipCallId = string.Empty;
                }

            }
            catch (Exception ex)
            {
                m_logger.ErrorException("AddVideo", ex);
            }
        }

        /// <summary>
        /// Switches the capture device of a call's SIP leg. It then stores the device id on both
        /// the SIP info and the UCI call and queues a UccCallStateChangedEvent so listeners see the
        /// new device. It returns silently for a null device, no SIP client, an unknown UCI call or
        /// a call without a SIP leg.
        /// </summary>
        internal void ChangeVideoCaptureDevice(string uciCallId, UccSipVideoDevice uccSipVideoDevice)
        {
            if (uccSipVideoDevice == null)
            {
                return;
            }
            
            if (m_sipClient == null)
            {
                return;
            }

            m_logger.Info("UCI call " + uciCallId + ", " + uccSipVideoDevice.Name);

            UccCallInternal uciCall;
            UccSipCallInfo sipCallInfo;
            // Both objects are looked up under m_activeCallsLock but used after it is released.
            // The nested lock taken by GetSipCallInfoFromUciCallId is re-entrant for the same
            // thread.
            lock (m_activeCallsLock)
            {
                if (!m_uciCallIdDictionary.TryGetValue(uciCallId, out uciCall))
                {
                    return;
                }

                sipCallInfo = GetSipCallInfoFromUciCallId(uciCallId);
                if (sipCallInfo == null)
                {
                    return;
                }
            }

           
            try
            {
                m_sipClient.ChangeVideoCaptureDevice(sipCallInfo.PjSuaCallId, uccSipVideoDevice.DeviceId);

                // The ids are stored only after the SIP client call returns, so a failed switch
                // keeps the old ids and sends no event.
                sipCallInfo.VideoCaptureDevice = uccSipVideoDevice.DeviceId;
                uciCall.VideoCaptureDevice = uccSipVideoDevice.DeviceId;

                var eventParams = uciCall.GetCallEventParams();
                ServerConnection.EventQueue.Enqueue(new UccCallStateChangedEvent(eventParams));
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("ChangeVideoCaptureDevice", ex);
            }
        }

        /// <summary>
        /// Changes resolution and rate during a call. Width and height come from the chosen format.
        /// The frame-rate numerator and the bitrate come from the quality level through
        /// UccServerConnection helpers. The denominator is 1, and the same bitrate is passed for
        /// both bitrate arguments.
        /// </summary>
        internal void ChangeVideoFormat(string uciCallId, UccVideoQuality uccVideoQuality, UccSipVideoDevice uccSipVideoDevice, UccSipVideoFormat uccSipVideoFormat)
        {
            if (uccSipVideoDevice == null)
            {
                return;
            }

            if (uccSipVideoFormat == null)
            {
                return;
            }
            
            if (m_sipClient == null)
            {
                return;
            }

            m_logger.Info("UCI call " + uciCallId);

            try
            {
                var sipCallInfo = GetSipCallInfoFromUciCallId(uciCallId);
                if (sipCallInfo == null)
                {
                    return;
                }

                var maxBps = UccServerConnection.GetMaxBpsFromVideoQuaility(uccVideoQuality);
                var fpsNum = UccServerConnection.GeFpsNumFromVideoQuaility(uccVideoQuality);

                // The device's screen-capture flag is forwarded with the format.
                m_sipClient.ChangeVideoFormat(
                    sipCallInfo.PjSuaCallId,
                    uccSipVideoFormat.Width,
                    uccSipVideoFormat.Height,
                    fpsNum, 1, maxBps, maxBps,
                    uccSipVideoDevice.IsScreenCaptureDevice);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("ChangeVideoFormat", ex);
            }
        }

        /// <summary>
        /// Sets the format the SIP client uses by default. If a screen-capture device has formats,
        /// the first format with the largest width wins, with ties broken by height. For example,
        /// 1920x1080 beats 1280x1024, and 1920x1200 beats 1920x1080. That size is set with the
        /// screen flag true. Otherwise a fixed size for the quality level is used.
        /// </summary>
        internal void SetDefaultVideoFormat(UccVideoQuality uccVideoQuality)
        {
            if (m_sipClient == null)
            {
                return;
            }

            m_logger.Info($"{uccVideoQuality}");

            var maxBps = UccServerConnection.GetMaxBpsFromVideoQuaility(uccVideoQuality);
            var width = 0;
            var height = 0;
            var fpsNum = UccServerConnection.GeFpsNumFromVideoQuaility(uccVideoQuality);
            List<UccSipVideoDevice> videoDeviceList = null;
            // The list is filled through the ref argument, and the loop below walks it.
            GetAvailableVideoDevices(ref videoDeviceList);

            UccSipVideoDevice maxScreenDevice = null;
            
            foreach (var uccSipVideoDevice in videoDeviceList)
            {
                // Only each device's first format is compared, and devices without formats are
                // skipped.
                if (uccSipVideoDevice.IsScreenCaptureDevice &&
                    uccSipVideoDevice.VideoFormats.Count > 0)
                {
                    if (maxScreenDevice == null)
                    {
                        maxScreenDevice = uccSipVideoDevice;
                    }
                    else if (uccSipVideoDevice.VideoFormats[0].Width > maxScreenDevice.VideoFormats[0].Width)
                    {
                        maxScreenDevice = uccSipVideoDevice;
                    }
                    else if (uccSipVideoDevice.VideoFormats[0].Width == maxScreenDevice.VideoFormats[0].Width
                             && uccSipVideoDevice.VideoFormats[0].Height > maxScreenDevice.VideoFormats[0].Height)
                    {
                        maxScreenDevice = uccSipVideoDevice;
                    }
                }
            }

            if (maxScreenDevice != null)
            {
                width = maxScreenDevice.VideoFormats[0].Width;
                height = maxScreenDevice.VideoFormats[0].Height;
                
                m_sipClient.SetDefaultVideoFormat(
                    width,
                    height,
                    fpsNum, 1, maxBps, maxBps, true);
            }
            else
            {
                // Only this branch has a try/catch. In the screen-device branch, an exception from
                // the SIP client is not caught in this method.
                try
                {
                    switch (uccVideoQuality)
                    {
                        // Low and Medium share 720x480, and unknown values fall back to the lowest
                        // size, 352x288.
                        case UccVideoQuality.UccVideoLowest:
                            width = 352;
                            height = 288;
                            break;
                        case UccVideoQuality.UccVideoLow:
                            width = 720;
                            height = 480;
                            break;
                        case UccVideoQuality.UccVideoMedium:
                            width = 720;
                            height = 480;
                            break;
                        case UccVideoQuality.UccVideoHigh:
                            width = 1280;
                            height = 720;
                            break;
                        case UccVideoQuality.UccVideoHighest:
                            width = 1920;
                            height = 1080;
                            break;
                        default:
                            width = 352;
                            height = 288;
                            break;
                    }

                    // The last argument is false here and true in the screen-device branch.
                    m_sipClient.SetDefaultVideoFormat(
                        width,
                        height,
                        fpsNum, 1, maxBps, maxBps, false);
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("ChangeVideoFormat", ex);
                }
            }
        }

        /// <summary>
        /// Returns -1 for a null or empty id or when no SIP leg is found. Otherwise it returns the
        /// pjsua call id from the SIP info.
        /// </summary>
        private int GetPjSuaCallIdFromUciCallId(string uciCallId)
        {
            if (string.IsNullOrEmpty(uciCallId))
            {
                return -1;
            }

            var callInfo = GetSipCallInfoFromUciCallId(uciCallId);
            if (callInfo == null)
            {
                return -1;
            }

            return callInfo.PjSuaCallId;
        }

        /// <summary>
        /// Tries the UCI-to-SIP dictionary first. If that misses, it scans m_activeSipCalls for a
        /// matching UciCallId, so calls missing from the dictionary are still found. Returns null
        /// for an empty id or when nothing matches.
        /// </summary>
        private UccSipCallInfo GetSipCallInfoFromUciCallId(string uciCallId)
        {
            if (string.IsNullOrEmpty(uciCallId))
            {
                return null;
            }

            lock (m_activeCallsLock)
            {
                if (m_uciCallId2SipCallInfoDictionary.TryGetValue(uciCallId, out var callInfo))
                {
                    return callInfo;
                }

                foreach (var sipCallInfo in m_activeSipCalls)
                {
                    if (sipCallInfo.UciCallId == uciCallId)
                    {
                        return sipCallInfo;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true only when some call has video and it is this one. An empty current id means
        /// no call has video, so every argument, empty included, then gives false.
        /// </summary>
        internal bool HasVideo(string uciCallId)
        {
            if (string.IsNullOrEmpty(m_currentVideoCallUciCallId))
            {
                return false;
            }

            return m_currentVideoCallUciCallId == uciCallId;
        }

        /// <summary>
        /// Acts only on the call that currently has video. From hangup both flags are false, so
        /// RemoveVideo just clears the current-video ids without calling the SIP client. Otherwise
        /// it pauses RTP video and sends a still image.
        /// </summary>
        internal void RemoveVideoIfRequired(string uciCallId, bool isFromHangup = false)
        {
            if (string.IsNullOrEmpty(m_currentVideoCallUciCallId))
            {
                return;
            }

            if (m_currentVideoCallUciCallId != uciCallId)
            {
                return;
            }

            RemoveVideo(
                m_currentVideoCallUciCallId,
                m_currentVideoCallSipCallId,
                !isFromHangup,
                !isFromHangup);
            // Blocks the calling thread for 250 ms after each removal attempt made here, including
            // the hangup case.
            Thread.Sleep(250);
        }

        /// <summary>
        /// Walks m_activeSipCalls under the lock and acts on the first call that matches sipCallId
        /// (any call when sipCallId is empty) and is in CONFIRMED or EARLY. On that match it clears
        /// both current-video ids, calls the SIP client only if a flag is set, and returns. If no
        /// call qualifies, the ids stay unchanged. uciCallId is used only for logging.
        /// </summary>
        internal void RemoveVideo(string uciCallId, string sipCallId, bool pauseRtpVideo, bool sendStillImage)
        {
            m_logger.Info("RemoveVideo from UCI call {0}, SIP call {1}", uciCallId, sipCallId);

            if (m_sipClient == null)
            {
                return;
            }

            try
            {
                lock (m_activeCallsLock)
                {
                    foreach (var sipCallInfo in m_activeSipCalls)
                    {
                        m_logger.Trace("SIP Call {0}, ID: {1}, state: {2}, reason: {3}",
                            sipCallInfo.PjSuaCallId, sipCallInfo.SipCallId, sipCallInfo.PjSuaCallState, sipCallInfo.PjSuaCallReason);

                        if (string.IsNullOrEmpty(sipCallId) || sipCallId == sipCallInfo.SipCallId)
                        {
                            // The listed non-media states break out of the switch only, so the
                            // loop moves on to the next SIP call.
                            switch (sipCallInfo.PjSuaCallState)
                            {
                                case (int)UccSipCallState.PJSIP_INV_STATE_CALLING:
                                    break;
                                case (int) UccSipCallState.PJSIP_INV_STATE_INCOMING:
                                    break;
                                case (int)UccSipCallState.PJSIP_INV_STATE_CONNECTING:
                                    break;
                                case (int)UccSipCallState.PJSIP_INV_STATE_DISCONNECTED:
                                    break;
                                case (int)UccSipCallState.PJSIP_INV_STATE_NULL:
                                    break;
                                case (int)UccSipCallState.PJSIP_INV_STATE_CONFIRMED:
                                case (int)UccSipCallState.PJSIP_INV_STATE_EARLY:
                                    
                                    m_logger.Info("RemoveVideo from SIP call: " + sipCallInfo.SipCallId);
                                    try
                                    {
                                        // The ids are cleared before the SIP client call, so they
                                        // stay cleared even if the removal throws.
                                        m_currentVideoCallSipCallId = string.Empty;
                                        m_currentVideoCallUciCallId = string.Empty;
                                        
                                        if (pauseRtpVideo || sendStillImage)
                                        {
                                            m_sipClient.RemoveVideo(sipCallInfo.PjSuaCallId, sendStillImage);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        m_logger.ErrorException("RemoveVideo", ex);
                                    }
                                    return;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("RemoveVideo", ex);
            }
        }

        

        /// <summary>
        /// Opens a local preview for a capture device. The SIP client can update width and height
        /// through the ref arguments. Returns the window handle, or 0 if the call throws.
        /// </summary>
        internal int ShowPreviewWindow(int captureDeviceId, ref int width, ref int height)
        {
            var handle = 0;
            try
            {
                handle = m_sipClient.ShowPreviewWindow(captureDeviceId, ref width, ref height);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }

            return handle;
        }

        /// <summary>
        /// Closes the preview for one capture device. Exceptions are logged and swallowed.
        /// </summary>
        internal void ClosePreviewWindow(int captureDeviceId)
        {
            try
            {
                m_sipClient.ClosePreviewWindow(captureDeviceId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Overload that closes the preview without naming a device. Exceptions are logged and
        /// swallowed.
        /// </summary>
        internal void ClosePreviewWindow()
        {
            try
            {
                m_sipClient.ClosePreviewWindow();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }
        

        /// <summary>
        /// SIP user agent callback. It copies every parameter into a closure and queues
        /// HandleSipVideoStateChangedEvent through EnqueueSequentialEvent, not
        /// EnqueueSequentialAction as the device handlers do. Only an exception from queuing is
        /// caught here.
        /// </summary>
        private void SipUserAgent_SipVideoStateChangedEvent(int accountId,
            string sipCallId,
            int hWndPeer,
            int width,
            int height,
            bool receivingVideo,
            int captureDevice,
            bool transmittingVideo,
            bool justReceivedRtpData)
        {
            try
            {
                EnqueueSequentialEvent(() =>
                {
                    HandleSipVideoStateChangedEvent(accountId, sipCallId, hWndPeer, width, height,
                        receivingVideo, captureDevice, transmittingVideo, justReceivedRtpData);
                }, "OnSipVideoStateChangedEvent");
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }




        // Handling monitor (level) of audio device (microphone, speaker) \\
        #region HandlingMonitorAudioDevice

        private NAudio.Mixer.UnsignedMixerControl m_currentMicrophoneVolControl;
        /// <summary>
        /// Readonly, so it is assigned once in a constructor and never replaced.
        /// </summary>
        private readonly Timer m_monitorAudioLevelTimer;
        private bool m_decreasedMicrophoneLevel;

        /// <summary>
        /// Gain factors: 0 mutes and 1 is the regular level.
        /// </summary>
        private const float LevelMute = 0;
        private const float LevelRegular = 1;

        /// <summary>
        /// Lowest dB value of the level scale. The colour thresholds below run from -3 dB down to
        /// -30 dB.
        /// </summary>
        private const double MinDb = -90.309;
        private const double LevelDbRed = -3.0;
        private const double LevelDbOrange = -6.0;
        private const double LevelDbYellow = -9.0;
        private const double LevelDbLightGreen = -18.0;
        private const double LevelDbGreen = -30.0;

        private const int DbFilterWidth = 3;
        private const int DbFilterRangesCount = 28;


        #endregion HandlingMonitorAudioDevice

        #region ActiveCalls

        #region Definitions

        /// <summary>
        /// Active UCI calls, scanned in list order under m_activeCallsLock by the flash handler.
        /// </summary>
        private List<UccCallInternal> m_activeUciCalls;
        /// <summary>
        /// Id lookup for UCI calls, read under m_activeCallsLock by ChangeVideoCaptureDevice.
        /// </summary>
        private Dictionary<string, UccCallInternal> m_uciCallIdDictionary;

        /// <summary>
        /// UCI id of the one call with video, empty when none. AddVideo sets it and RemoveVideo
        /// clears it.
        /// </summary>
        private string m_currentVideoCallUciCallId;
        private string m_currentVideoCallSipCallId;

        private bool m_keepHeadsetActiveWhileSwitchingToAnotherCall;

        /// <summary>
        /// Scanned under m_activeCallsLock by RemoveVideo and as the fallback of
        /// GetSipCallInfoFromUciCallId.
        /// </summary>
        private List<UccSipCallInfo> m_activeSipCalls;
        private Dictionary<string, UccSipCallInfo> m_sipCallId2SipCallInfoDictionary;
        /// <summary>
        /// First lookup path of GetSipCallInfoFromUciCallId, read under m_activeCallsLock.
        /// </summary>
        private Dictionary<string, UccSipCallInfo> m_uciCallId2SipCallInfoDictionary;

        private List<UccConferenceRoomInternal> m_conferenceRooms;
        private Dictionary<string, UccConferenceRoomInternal> m_conferenceRoomDictionary;

        private List<UccMailbox> m_mailboxInfos;

        private List<UccGroupSetting> m_groupSettings;

        private HashSet<int> m_groupIds;
        private Dictionary<string, string> m_groupNameDictionary;

        /// <summary>
        /// Redial reads index 0 while holding a lock on this list itself.
        /// </summary>
        private List<UccRedialInfo> m_redialList;
        private HashSet<string> m_redialNumbersMap;

        private Dictionary<string, UccFax> m_sentFaxes;
        private ConcurrentDictionary<string, string> m_tempFaxPdfFiles;
        private ConcurrentDictionary<string, string> m_tempFaxTextFiles;

        private UccPhoneNumberConverter m_phoneNumberConverter;
        private UccPhoneNumberFormat m_tapiCallerIdFormat;

        private string m_primaryPhone;
        private List<string> m_phoneIds;

        #endregion Definitions

        #region HandleActiveCalls

        /// <summary>
        /// Devices from the last HID scan. It is null until InitializeHidDevices has assigned it,
        /// and DisposeHidDevices does not clear it.
        /// </summary>
        private List<HidDevice> _cachedHandsetDevices;

        #endregion HandleActiveCalls

        #endregion ActiveCalls
    }
}
