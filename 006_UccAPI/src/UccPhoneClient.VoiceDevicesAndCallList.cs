/*
 * Chooses the audio devices for the SIP user agent from ordered name lists kept in application
 * settings, builds device lists for a settings view, and re-runs that choice when the operating
 * system reports a device change. It also routes per-call RTP statistics, level, mute and
 * wave-playback requests to the SIP client, keeps the in-memory redial list, and pages through the
 * server call list. Device selection runs from GetAvailableVoiceDevices through the configured
 * names to SetVoiceDevices, and HandleOnWmDeviceChanged repeats that path after a hardware change.
 * Call-scoped methods turn a UCI call ID into a PjSua call ID through
 * m_uciCallId2SipCallInfoDictionary while holding m_activeCallsLock. In this file m_redialList and
 * m_redialNumbersMap are always changed together under a lock on m_redialList, and callback and
 * delete requests are queued through EnqueueSequentialAction so they run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using UccSipPhone;

namespace UccAPI
{


    public partial class UccPhoneClient : UccSequentialActionProcessor,
                                          de.cyteren.integration.uci.java.v30.messages.events.UciCallEvents,
                                          de.cyteren.integration.uci.java.v30.messages.events.UciVoicemailListEvents,
                                          de.cyteren.integration.uci.java.v30.messages.events.UciConferenceCallEvents,
                                          de.cyteren.integration.uci.java.v30.messages.events.UciCallListEvents,
                                          de.cyteren.integration.uci.java.v30.messages.events.UciCdrDataEvents,
                                          de.cyteren.integration.uci.java.v30.messages.events.UciGroupEvents,
                                          de.cyteren.integration.uci.java.v30.messages.events.UciFaxListEvents,
                                          de.cyteren.integration.uci.java.v30.messages.events.UciFaxEvents,
                                          de.cyteren.integration.uci.java.v30.messages.events.UciPhoneEvents,
                                          de.cyteren.integration.uci.java.v30.messages.events.UciCcbsCallEvents,
                                          de.cyteren.integration.uci.java.v30.messages.events.UciMonitorListEvents
    {
        /// <summary>
        /// Chooses microphone, speaker and ringing device IDs by walking each configured name list
        /// in preference order against the plugged-in devices. It then passes microphone and
        /// speakers to the SIP user agent and looks up the mixer for the chosen microphone. The
        /// speaker ID is also stored in m_voicemailPlaybackDeviceId and the ringing ID in
        /// m_ringingDeviceId. Exceptions are logged and swallowed, so a failure late in the method
        /// can leave those fields updated even though SetVoiceDevices was never reached.
        /// </summary>
        internal void ReadAndApplyVoiceDeviceSettings()
        {
            // A headless client skips device selection entirely, and none of the device fields are
            // touched.
            if (IsHeadlessClient)
            {
                return;
            }

            try
            {
                // The list starts as null and is filled through the ref argument; if it is still
                // null afterwards there is nothing to choose from, and the method returns before
                // any setting is applied.
                List<UccSipAudioDevice> list = null;

                // Get a list of all available sound devices currently plugged in
                m_sipClient.SipUserAgent.GetAvailableVoiceDevices(ref list);

                if (list == null)
                {
                    return;
                }

                // The full device inventory is written to the trace log before any matching, which
                // helps when a configured name fails to match a plugged-in device name.
                foreach (UccSipAudioDevice sipAudioDevice in list)
                {
                    m_logger.Trace("Plugged in device: {0} with PjSua ID {1}. Has speaker: {2}. Has microphone: {3}",
                                              sipAudioDevice.Name, sipAudioDevice.PjSuaDeviceId, sipAudioDevice.HasSpeaker, sipAudioDevice.HasMicrophone);
                }

                // Both IDs default to 0 and keep that value when no configured name matches a
                // plugged-in device, so an unmatched configuration selects device ID 0 instead of
                // failing.
                int microphoneDeviceId = 0;
                int speakersDeviceId = 0;

                // Get the string values of settings
                List<string> configuredMicrophoneDevices = UccUtils.StringToStringList(Properties.Settings.Default.MicrophoneDeviceOrder);
                List<string> configuredSpeakersDevices = UccUtils.StringToStringList(Properties.Settings.Default.SpeakersDeviceOrder);
                List<string> configuredRingingDevices = UccUtils.StringToStringList(Properties.Settings.Default.RingingDeviceOrder);


                // Is a microphone device present?
                bool isAudioMicrophoneDevicePresent = false;
                // This scan ignores the configuration and only asks whether any capture-capable
                // device exists; its result later decides whether the microphone ID is replaced by
                // -1.
                foreach (UccSipAudioDevice sipAudioDevice in list)
                {
                    if (sipAudioDevice.HasMicrophone)
                    {
                        isAudioMicrophoneDevicePresent = true;
                        break;
                    }
                }

                // Search for first plugged in microphone device
                bool foundMicrophoneDevice = false;
                // The outer loop runs over configured names and the inner loop over plugged-in
                // devices, so the earliest configured name that is present wins, not the first
                // device in the list. Example: configured order [B, A] with devices [A, B], both
                // having microphones, selects B. Names are compared with exact, case-sensitive
                // string equality.
                foreach (string configuredDeviceName in configuredMicrophoneDevices)
                {
                    // We should walk through the configured devices in the order they are configured
                    foreach (UccSipAudioDevice device in list)
                    {
                        // We are only interested in microphone devices
                        if (!device.HasMicrophone)
                        {
                            continue;
                        }

                        if (device.Name == configuredDeviceName)
                        {
                            microphoneDeviceId = device.PjSuaDeviceId;
                            foundMicrophoneDevice = true;
                            m_logger.Trace("Found plugged microphone device {0} with PjSua ID {1}", configuredDeviceName, microphoneDeviceId);
                            break;
                        }
                    }
                    // The inner break leaves only the device loop; this check also stops the loop
                    // over configured names, so a later name cannot overwrite the ID already
                    // chosen.
                    if (foundMicrophoneDevice)
                    {
                        break;
                    }
                }

                // Search for first plugged in speaker device
                bool foundSpeakerDevice = false;
                // Uses the same preference-ordered exact search as for the microphone, but keeps
                // only playback-capable devices.
                foreach (string configuredDeviceName in configuredSpeakersDevices)
                {
                    // We should walk through the configured devices in the order they are configured
                    foreach (UccSipAudioDevice device in list)
                    {
                        // We are only interested in speaker devices
                        if (!device.HasSpeaker)
                        {
                            continue;
                        }

                        if (device.Name == configuredDeviceName)
                        {
                            speakersDeviceId = device.PjSuaDeviceId;
                            foundSpeakerDevice = true;
                            m_logger.Trace("Found plugged speakers device {0} with PjSua ID {1}", configuredDeviceName, speakersDeviceId);
                            break;
                        }
                    }
                    if (foundSpeakerDevice)
                    {
                        break;
                    }
                }
                // Voicemail playback follows the chosen speakers, including the fallback ID 0 when
                // no configured speaker is plugged in.
                m_voicemailPlaybackDeviceId = speakersDeviceId;


                // First pass - look for an exact match:
                // Search for first plugged in ringing device

                bool foundRingingDevice = false;
                // hasPossibleMatches together with tmpRingingDeviceId holds the fallback candidate
                // found by substring matching during the exact search below.
                bool hasPossibleMatches = false;
                // -1 means no partial match has been recorded yet, so only the first substring
                // match across all configured names and devices is kept.
                int tmpRingingDeviceId = -1;
                string currentRingingDeviceName = string.Empty;
                string tmpRingingDeviceName = string.Empty;

                // The ringing search matches exactly like the two searches above, but it also
                // remembers the first device whose name contains a configured name. This covers
                // configuration values stored in an older, shorter form of the device name.
                foreach (string configuredDeviceName in configuredRingingDevices)
                {
                    // We should walk through the configured devices in the order they are configured
                    foreach (UccSipAudioDevice device in list)
                    {
                        // We are only interested in speaker devices
                        if (!device.HasSpeaker)
                        {
                            continue;
                        }

                        // An exact match writes m_ringingDeviceId at once and ends both loops, so
                        // it wins over any partial match found earlier.
                        if (device.Name == configuredDeviceName)
                        {
                            m_ringingDeviceId = device.PjSuaDeviceId;
                            foundRingingDevice = true;
                            m_logger.Trace("Found plugged ringing device {0} with PjSua ID {1}", configuredDeviceName, m_ringingDeviceId);
                            break;
                        }
                        else if (device.Name.Contains(configuredDeviceName) && tmpRingingDeviceId == -1)
                        {
                            // Example: configured "Headset" and plugged-in "Headset (USB Audio)"
                            // do not match exactly, but the second contains the first, so this ID
                            // is kept as the fallback. The search goes on, because an exact match
                            // for this or a later configured name still takes precedence.
                            tmpRingingDeviceId = device.PjSuaDeviceId;
                            currentRingingDeviceName = configuredDeviceName;
                            tmpRingingDeviceName = device.Name;
                            hasPossibleMatches = true;
                        }
                    }
                    if (foundRingingDevice)
                    {
                        break;
                    }
                }

                // Second pass - use the first possible match we found:
                if (!foundRingingDevice & hasPossibleMatches)
                {
                    // There is no exact match, but there is a configured device in a deprecated
                    // format (no longer containing the sound driver name)
                    // -> We expect an update situation and want to be friendly to this situation.
                    // -> We use the first possible match to be as close to the configuration as possible
                    m_ringingDeviceId = tmpRingingDeviceId;
                    // Both the stored configured name and the current device name are logged, so
                    // the old-format match can be traced when the chosen ringing device looks
                    // unexpected.
                    m_logger.Trace("Expecting update situation. Found plugged ringing device {0} (old name: {1}) with PjSua ID {2}",
                                    tmpRingingDeviceName, currentRingingDeviceName, m_ringingDeviceId);
                }
                else if (!foundRingingDevice)
                {
                    // With neither an exact nor a partial match, the ringing device falls back to
                    // ID 0, just as the microphone and speakers do.
                    m_ringingDeviceId = 0;
                }

                // If no microphone device is present, we use the default capture device
                if (!isAudioMicrophoneDevicePresent)
                {
                    // This branch is reached only when no device reports a microphone, and the
                    // microphone search accepts only such devices, so there is no found ID for -1
                    // to replace.
                    microphoneDeviceId = -1;
                }

                // Tell the SIP user agent about the current settings
                m_sipClient.SipUserAgent.SetVoiceDevices(microphoneDeviceId, speakersDeviceId);

                // Now we can find out if there is a sound endpoint associated to the configured microphone
                GetMixerIdForCurrentMicrophone(list, microphoneDeviceId);
            }
            catch (Exception ex)
            {
                // Failures anywhere, including inside SetVoiceDevices or the mixer lookup, are
                // only logged; callers receive no signal.
                m_logger.ErrorException("ReadAndApplyVoiceDeviceSettings", ex);
            }
        }

        /// <summary>
        /// Reports the IDs the SIP client is actually using, which can differ from what the
        /// configured preference lists would select.
        /// </summary>
        public void GetCurrentVoiceDevices(ref int microphoneId, ref int speakersId)
        {
            m_sipClient.GetCurrentVoiceDevices(ref microphoneId, ref speakersId);
        }


        /// <summary>
        /// Builds the list a settings view shows for one device role: configured entries first, in
        /// configured order, each marked as plugged in or given a not-plugged-in suffix, followed
        /// by every plugged-in device of the requested kind that is not yet listed. settingsValue
        /// is the stored, ordered name list. searchMicrophone and searchSpeakers restrict the
        /// results to capture or playback devices, and when both are false every device qualifies.
        /// On an exception the caller gets whatever had been collected up to that point.
        /// </summary>
        public void GetAvailableDevices(ref List<UccSipAudioDevice> audioDevices, string settingsValue, bool searchMicrophone, bool searchSpeakers)
        {
            m_logger.Trace("");

            try
            {
                // The ref argument is replaced at the start, so even the early return for a null
                // device list hands back an empty list instead of the caller's old contents.
                audioDevices = new List<UccSipPhone.UccSipAudioDevice>();

                System.Collections.Generic.List<UccSipPhone.UccSipAudioDevice> list = null;

                // Get a list of all available sound devices currently plugged in
                m_sipClient.SipUserAgent.GetAvailableVoiceDevices(ref list);

                if (list == null)
                {
                    return;
                }

                foreach (UccSipPhone.UccSipAudioDevice sipAudioDevice in list)
                {
                    m_logger.Trace("Plugged in device: {0} with PjSua ID {1}. Has speaker: {2}. Has microphone: {3}",
                            sipAudioDevice.Name, sipAudioDevice.PjSuaDeviceId, sipAudioDevice.HasSpeaker, sipAudioDevice.HasMicrophone);
                }

                // Get the string values of settings
                List<string> configuredDevices = UccUtils.StringToStringList(settingsValue);
                // With no configured names, reconciliation is skipped and the output holds only
                // the plugged-in devices of the requested kind.
                if (configuredDevices.Count > 0)
                {
                    // At most two passes run. Pass 0 uses the names as stored; if none is plugged
                    // in, pass 1 retries with names rewritten from substring matches. Example:
                    // configured [X], device "X (Driver)" plugged in; pass 0 accepts nothing, the
                    // names become ["X (Driver)"], and pass 1 matches that device exactly.
                    for (int innerIndex = 0; innerIndex < 2; innerIndex++)
                    {
                        // Counts configured names found plugged in during the current pass; any
                        // count above zero ends reconciliation.
                        int accepted = 0;
                        foreach (string configuredDeviceName in configuredDevices)
                        {
                            // We should walk through the configured devices in the order they are configured
                            var audioDevice = new UccSipPhone.UccSipAudioDevice(configuredDeviceName);

                            foreach (UccSipPhone.UccSipAudioDevice device in list)
                            {
                                // Capability filters come before the name comparison, so a device
                                // with the right name but the wrong capability counts as not
                                // plugged in.
                                if (searchMicrophone && !device.HasMicrophone)
                                {
                                    continue;
                                }
                                if (searchSpeakers && !device.HasSpeaker)
                                {
                                    continue;
                                }

                                if (configuredDeviceName != device.Name)
                                {
                                    continue;
                                }
                                // Fields are copied into the configured entry instead of adding
                                // the device object itself, and IsPluggedIn is set explicitly for
                                // the check below.
                                audioDevice.PjSuaDeviceId = device.PjSuaDeviceId;
                                audioDevice.WmmeDeviceId = device.WmmeDeviceId;
                                audioDevice.Name = device.Name;
                                audioDevice.FriendlyName = device.FriendlyName;
                                audioDevice.HasMicrophone = device.HasMicrophone;
                                audioDevice.HasSpeaker = device.HasSpeaker;
                                audioDevice.IsPluggedIn = true;
                                accepted++;
                                m_logger.Trace("Device is plugged in: {0}", configuredDeviceName);
                                break;
                            }

                            // An unmatched configured name stays in the list with a localized
                            // suffix added to its friendly name, so the user still sees the stored
                            // preference.
                            if (!audioDevice.IsPluggedIn)
                            {
                                // The configured device is not plugged in, mark it as such
                                audioDevice.FriendlyName = audioDevice.FriendlyName + UccUtils.GetString("SoundDeviceSuffixNotPluggedIn");
                            }
                            audioDevices.Add(audioDevice);
                        }

                        // One matched name is enough to keep the whole configured list, including
                        // its unplugged entries.
                        if (accepted > 0)
                        {
                            m_logger.Trace("Found at least one configured audio device, configuration appears to be ok.");
                            break;
                        }

                        // With no devices plugged in at all, the unmatched configured entries are
                        // kept as they are, since there is nothing that could replace them.
                        if (list.Count == 0)
                        {
                            m_logger.Trace("No configured device found, but no plugged in device neither, keep configured devices in list.");
                            break;
                        }

                        // ok, there is no configured device plugged in at all!
                        audioDevices.Clear();
                        // Reached only when devices are present but no configured name matched;
                        // the entries just built have been cleared, and on the first pass the
                        // names are rewritten through substring matches.
                        if (innerIndex == 0)
                        {
                            List<string> matchedDevices = new List<string>();

                            // Every qualifying device whose name contains a configured name is
                            // added. One old name can therefore yield several new names, and a
                            // device matching two configured names is added twice; the order
                            // follows the configured order, then the device order.
                            foreach (string configuredDeviceName in configuredDevices)
                            {
                                // The configured name may be in an old format, try again with a partial match.
                                foreach (UccSipPhone.UccSipAudioDevice device in list)
                                {
                                    if (searchMicrophone && !device.HasMicrophone)
                                    {
                                        continue;
                                    }
                                    if (searchSpeakers && !device.HasSpeaker)
                                    {
                                        continue;
                                    }

                                    if (!device.Name.Contains(configuredDeviceName))
                                    {
                                        continue;
                                    }

                                    m_logger.Trace("Corrected configured device name: {0} -> {1}", configuredDeviceName, device.Name);
                                    matchedDevices.Add(device.Name);
                                }
                            }

                            // The rewritten names replace the configured list only within this
                            // call; nothing is written back to the settings here.
                            configuredDevices = matchedDevices;
                            if (configuredDevices.Count > 0)
                            {
                                // ok, found devices with partial match for a configured device!
                                continue;
                            }
                            // Nothing matched, even partially, so the configured entries are
                            // dropped and only plugged-in devices are added below.
                            m_logger.Info("Expecting update situation. No configured device is still present, could not match 'old device names' with new names -> ignored all configured devices");
                        }
                        else
                        {
                            m_logger.Info("Expecting update situation. No configured device is still present -> ignored all configured devices");
                        }
                        // After a failed second pass, or when no partial match exists,
                        // reconciliation ends with no configured entries in the output.
                        break;
                    }
                }


                // If there are plugged in devices which are not configured, lets offer them to the user
                foreach (UccSipPhone.UccSipAudioDevice device in list)
                {
                    // A plugged-in device is skipped when any entry already in the output has
                    // exactly the same name, so a configured device that was found does not appear
                    // a second time.
                    bool found = false;

                    foreach (UccSipPhone.UccSipAudioDevice newDevices in audioDevices)
                    {
                        if (newDevices.Name != device.Name)
                            continue;
                        found = true;
                        break;
                    }

                    if (found == true)
                    {
                        continue;
                    }

                    // The capability filter applies only to devices not yet listed; configured
                    // entries were filtered when they were matched.
                    if (searchMicrophone && !device.HasMicrophone)
                    {
                        continue;
                    }
                    if (searchSpeakers && !device.HasSpeaker)
                    {
                        continue;
                    }

                    // Unlisted devices are added as the original device objects, whereas
                    // configured entries are copies.
                    audioDevices.Add(device);
                    m_logger.Trace("Found new device: {0}", device.Name);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("GetAvailableDevices", ex);
            }
        }


        /// <summary>
        /// Handles the operating system's device-change notification. It returns at once and runs
        /// the refresh on a thread-pool task, so the caller is not blocked by device enumeration.
        /// Exceptions inside the task are logged here, and headless clients ignore the
        /// notification.
        /// </summary>
        public void OnWmDeviceChanged()
        {
            if (IsHeadlessClient)
            {
                return;
            }
            Task.Factory.StartNew(delegate
             {
                 try
                 {
                     this.HandleOnWmDeviceChanged();
                 }
                 catch (Exception ex)
                 {
                     m_logger.ErrorException("OnWmDeviceChanged", ex);
                 }
             });
        }

        /// <summary>
        /// Runs the refresh in a set order: the SIP client rescans voice and video devices first,
        /// so the device selection that follows sees the new set. Then the video list is cached
        /// again, the busy-light wrapper is notified, the audio and ringing state is worked out
        /// again, and the HID devices are refreshed. A notification that arrives while a refresh is
        /// running is dropped, not queued.
        /// </summary>
        private void HandleOnWmDeviceChanged()
        {
            m_logger.Trace("");
            if (m_isHandlingWmDeviceChange)
            {
                return;
            }
            try
            {
                m_isHandlingWmDeviceChange = true;

                m_sipClient.RefreshVoiceAndVideoDevices();
                ReadAndApplyVoiceDeviceSettings();
                CacheAvailableVideoDevices();

                m_busyLightWrapper.OnWmDeviceChanged();
                DetermineRequiredAudioAndRingingState(false);
                RefreshHidDevices();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("RefreshDeviceList", ex);
            }
            finally
            {
                // The flag is reset in finally so that a refresh that throws does not block later
                // notifications.
                m_isHandlingWmDeviceChange = false;
            }
        }

        /// <summary>
        /// Finds the PjSua call behind a UCI call ID and delegates to the integer overload. The out
        /// values are zeroed first so they are defined on every false return; an unknown call ID
        /// returns false.
        /// </summary>
        public bool GetRtpStats(string uciCallId, out uint txPackets, out uint rxPackets, out uint txLoss, out uint rxLoss)
        {
            txPackets = 0;
            rxPackets = 0;
            txLoss = 0;
            rxLoss = 0;

            try
            {
                // The lock is held across the statistics call, so code that takes the same lock
                // cannot remove the mapping entry while the call is in progress.
                lock (m_activeCallsLock)
                {
                    UccSipCallInfo callInfo = null;
                    if (!m_uciCallId2SipCallInfoDictionary.TryGetValue(uciCallId, out callInfo))
                    {
                        return false;
                    }

                    return GetRtpStats(callInfo.PjSuaCallId, out txPackets, out rxPackets, out txLoss, out rxLoss);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("GetRtpStats", ex);
            }
            return false;
        }

        /// <summary>
        /// Returns whatever the SIP client reports for a PjSua call ID, or false with zeroed
        /// outputs if the SIP client throws.
        /// </summary>
        public bool GetRtpStats(int callId, out uint txPackets, out uint rxPackets, out uint txLoss, out uint rxLoss)
        {
            txPackets = 0;
            rxPackets = 0;
            txLoss = 0;
            rxLoss = 0;

            try
            {
                return m_sipClient.GetRtpStats(callId, out txPackets, out rxPackets, out txLoss, out rxLoss);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("GetRtpStats", ex);
            }
            return false;
        }

        /// <summary>
        /// Video counterpart of the UCI-ID audio statistics lookup: same mapping, lock and zeroed
        /// outputs on any false return.
        /// </summary>
        public bool GetVideoRtpStats(string uciCallId, out uint txPackets, out uint rxPackets, out uint txLoss, out uint rxLoss)
        {
            txPackets = 0;
            rxPackets = 0;
            txLoss = 0;
            rxLoss = 0;

            try
            {
                lock (m_activeCallsLock)
                {
                    UccSipCallInfo callInfo = null;
                    if (!m_uciCallId2SipCallInfoDictionary.TryGetValue(uciCallId, out callInfo))
                    {
                        return false;
                    }

                    return GetVideoRtpStats(callInfo.PjSuaCallId, out txPackets, out rxPackets, out txLoss, out rxLoss);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("SetRxLevel", ex);
            }
            return false;
        }

        /// <summary>
        /// Returns the SIP client's video RTP counters for a PjSua call ID, or false with zeroed
        /// outputs when an exception is caught.
        /// </summary>
        public bool GetVideoRtpStats(int callId, out uint txPackets, out uint rxPackets, out uint txLoss, out uint rxLoss)
        {
            txPackets = 0;
            rxPackets = 0;
            txLoss = 0;
            rxLoss = 0;

            try
            {
                return m_sipClient.GetVideoRtpStats(callId, out txPackets, out rxPackets, out txLoss, out rxLoss);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
            return false;
        }

        /// <summary>
        /// Sets the transmit level by PjSua ID only; the null-conditional call skips silently when
        /// there is no SIP client. It neither records the level nor changes any mute state, which
        /// the UCI-ID overload does.
        /// </summary>
        internal void SetTxLevel(int callId, float level)
        {
            try
            {
                m_sipClient?.SetTxLevel(callId, level);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Sets the receive level by PjSua ID without recording it on the call info.
        /// </summary>
        internal void SetRxLevel(int callId, float level)
        {
            try
            {
                m_sipClient.SetRxLevel(callId, level);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Reads the current transmit and receive signal levels from the SIP client, with zeros and
        /// false returned when an exception is caught.
        /// </summary>
        internal bool GetSignalLevel(int callId, out uint txLevel, out uint rxLevel)
        {
            txLevel = 0;
            rxLevel = 0;

            try
            {
                return m_sipClient.GetSignalLevel(callId, out txLevel, out rxLevel);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
            return false;
        }

        /// <summary>
        /// Mute maps to level 0.0 and unmute to 1.0. Going through the UCI-ID overload means the
        /// stored level, the muted flag and the state-changed event are all updated.
        /// </summary>
        internal void SetTxMute(string uciCallId, bool mute)
        {
            m_logger.Info("UCI call {0}. Mute: {1}", uciCallId, mute);
            SetTxLevel(uciCallId, mute ? 0.0f : 1.0f);
        }

        /// <summary>
        /// The PjSua-ID form goes to the raw level setter, so no TxLevel is recorded and no
        /// state-changed event is raised.
        /// </summary>
        internal void SetTxMute(int pjSuaCallId, bool mute)
        {
            m_logger.Info("PjSua call {0}. Mute: {1}", pjSuaCallId, mute);
            SetTxLevel(pjSuaCallId, mute ? 0.0f : 1.0f);
        }

        /// <summary>
        /// Receive mute only changes the level and the stored RxLevel; no muted flag or event is
        /// involved.
        /// </summary>
        internal void SetRxMute(string uciCallId, bool mute)
        {
            m_logger.Info("UCI call {0}. Mute: {1}", uciCallId, mute);
            SetRxLevel(uciCallId, mute ? 0.0f : 1.0f);
        }

        /// <summary>
        /// Applies the level to the mapped PjSua call, stores it in TxLevel, and raises a
        /// call-state-changed event only when the call's muted state actually flips. Repeated calls
        /// with the same level therefore produce at most one event. Unknown UCI call IDs are
        /// ignored.
        /// </summary>
        internal void SetTxLevel(string uciCallId, float level)
        {
            m_logger.Info("UCI call {0}. Level: {1}", uciCallId, level);
            try
            {
                lock (m_activeCallsLock)
                {
                    UccSipCallInfo callInfo;
                    if (!m_uciCallId2SipCallInfoDictionary.TryGetValue(uciCallId, out callInfo))
                    {
                        return;
                    }

                    SetTxLevel(callInfo.PjSuaCallId, level);
                    callInfo.TxLevel = level;

                    // Notify client of changed muted state
                    UccCallInternal tmpCallInfo;
                    // A UCI call without an entry here is not an error: the level has already been
                    // applied and only the notification is skipped.
                    m_uciCallIdDictionary.TryGetValue(uciCallId, out tmpCallInfo);

                    if (tmpCallInfo == null)
                    {
                        return;
                    }

                    // A level within 0.01 of zero counts as muted. Example: 0.005 is muted, while
                    // 0.5 and 1.0 are not.
                    bool newMuteState = Math.Abs(level - 0.0f) < 0.01f;

                    if (tmpCallInfo.IsSipCallMuted == newMuteState)
                    {
                        return;
                    }

                    tmpCallInfo.IsSipCallMuted = newMuteState;
                    m_logger.Info("UCI call {0}. Level: {1}: SIP call muted: {2}", uciCallId, level, newMuteState);
                    // The event is built from the call's parameters after IsSipCallMuted was
                    // updated, so receivers see the new mute state.
                    ServerConnection.EventQueue.Enqueue(new UccCallStateChangedEvent(tmpCallInfo.GetCallEventParams()));
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("SetTxLevel", ex);
            }

        }

        /// <summary>
        /// Stores RxLevel on the call info and then applies it. It returns silently when there is
        /// no SIP client or the call ID is unknown, and it raises no event.
        /// </summary>
        internal void SetRxLevel(string uciCallId, float level)
        {
            m_logger.Info("UCI call {0}. Level: {1}", uciCallId, level);

            if (m_sipClient == null)
            {
                return;
            }

            try
            {
                lock (m_activeCallsLock)
                {
                    UccSipCallInfo callInfo = null;
                    if (!m_uciCallId2SipCallInfoDictionary.TryGetValue(uciCallId, out callInfo))
                    {
                        return;
                    }

                    callInfo.RxLevel = level;

                    m_sipClient.SetRxLevel(callInfo.PjSuaCallId, level);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("SetRxLevel", ex);
            }
        }

        /// <summary>
        /// Starts playing a wave file into the RTP stream of the PjSua call mapped from a UCI call
        /// ID, looping if requested; unknown calls are ignored.
        /// </summary>
        public void StartPlayWaveFileToRtp(string uciCallId, string fileName, bool playLoop)
        {
            if (m_sipClient == null)
            {
                return;
            }

            try
            {
                lock (m_activeCallsLock)
                {
                    UccSipCallInfo callInfo;
                    if (!m_uciCallId2SipCallInfoDictionary.TryGetValue(uciCallId, out callInfo))
                    {
                        return;
                    }

                    m_sipClient.StartPlayWaveFileToRtp(callInfo.PjSuaCallId, fileName, playLoop);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("SetRxLevel", ex);
            }
        }

        /// <summary>
        /// Stops wave-file playback for the mapped PjSua call, using the same lookup and lock as
        /// the start method.
        /// </summary>
        public void StopPlayWaveFileToRtp(string uciCallId)
        {
            if (m_sipClient == null)
            {
                return;
            }

            try
            {
                lock (m_activeCallsLock)
                {
                    UccSipCallInfo callInfo;
                    if (!m_uciCallId2SipCallInfoDictionary.TryGetValue(uciCallId, out callInfo))
                    {
                        return;
                    }

                    m_sipClient.StopPlayWaveFileToRtp(callInfo.PjSuaCallId);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("SetRxLevel", ex);
            }
        }

        /// <summary>
        /// Plays a system-test tone on the given audio device ID; it is a guarded pass-through to
        /// the SIP client with errors logged.
        /// </summary>
        public void SystestPlayTone(int audioDevice)
        {
            m_logger.Info("");

            if (m_sipClient == null)
            {
                return;
            }

            try
            {
                m_sipClient.SystestPlayTone(audioDevice);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Runs a paired playback and recording device test in the SIP client, which fills
        /// testResult through the ref argument. It returns false when there is no SIP client or
        /// when an exception is caught.
        /// </summary>
        public bool SystestAudioDeviceTest(int playDevice, int recordDevice, ref UccSipPhone.UccSipAudioTestResult testResult)
        {
            m_logger.Info("");

            if (m_sipClient == null)
            {
                return false;
            }

            try
            {
                return m_sipClient.SystestAudioDeviceTest(playDevice, recordDevice, ref testResult);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
            return false;
        }

        /// <summary>
        /// Stores the automatic gain control flags in fields, then sets up echo cancellation, gain
        /// control and noise suppression in the user agent. The two gain-control flags are not
        /// passed to SetAec. If SetAec throws, the fields have already changed; if there is no SIP
        /// client, nothing changes.
        /// </summary>
        public void SetAec(bool enableSpeexAec, bool enableSpeexAgc, bool enableSpeexDenoise, bool enableWebRtcAec, bool useAutomaticGainControl, bool logAutomaticGainControl)
        {
            if (m_sipClient == null)
            {
                return;
            }

            try
            {
                m_useAutomaticGainControl = useAutomaticGainControl;
                m_logAutomaticGainControl = logAutomaticGainControl;
                m_sipClient.SipUserAgent.SetAec(enableSpeexAec, enableSpeexAgc, enableSpeexDenoise, enableWebRtcAec);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Normalizes the number with the converter, taking its source into account, then adds it
        /// to the top of the redial list or moves it there.
        /// </summary>
        private void AddRedialListEntry(UccPhoneNumberSource phoneNumberSource, string phoneNumber, string name)
        {
            string phoneNumberConverted = m_phoneNumberConverter.CleanAndFixDialstring(phoneNumber, phoneNumberSource);
            AddRedialListEntry(phoneNumberConverted, name, true, false);
        }

        /// <summary>
        /// Uses the same normalization but only fills in a name on an existing entry that has none;
        /// it never adds an entry.
        /// </summary>
        private void UpdateRedialListEntry(UccPhoneNumberSource phoneNumberSource, string phoneNumber, string name)
        {
            string phoneNumberConverted = m_phoneNumberConverter.CleanAndFixDialstring(phoneNumber, phoneNumberSource);
            AddRedialListEntry(phoneNumberConverted, name, true, true);
        }

        /// <summary>
        /// Maintains the redial list, which is newest first and capped at 30 entries.
        /// m_redialNumbersMap mirrors the numbers present for quick membership checks. Null or
        /// empty numbers are ignored.
        /// </summary>
        private void AddRedialListEntry(string phoneNumber, string name, bool withEvent, bool updateOnly)
        {
            if (string.IsNullOrEmpty(phoneNumber))
            {
                return;
            }

            // The list object itself is the lock, which RedialList and ClearRedialList also take.
            lock (m_redialList)
            {
                UccRedialInfo redialInfo = null;

                if (updateOnly)
                {
                    // Update existing, anonymous entries with name

                    if (!m_redialNumbersMap.Contains(phoneNumber))
                    {
                        // Number was not used yet
                        return;
                    }

                    // Only the first entry with this number and no name receives the name; entries
                    // that already have a name are left as they are. If no such entry exists,
                    // nothing changes.
                    foreach (UccRedialInfo redialInfo2 in m_redialList)
                    {
                        if (!string.IsNullOrEmpty(redialInfo2.Name))
                        {
                            continue;
                        }

                        if (redialInfo2.PhoneNumber != phoneNumber)
                        {
                            continue;
                        }

                        // Found entry of same number
                        redialInfo2.Name = name;
                        return;
                    }
                }
                else
                {
                    // Add list entry

                    if (m_redialNumbersMap.Contains(phoneNumber))
                    {
                        // Entry with same number exists already

                        // Prevent duplicate entries
                        if (m_redialList.Count > 0 && m_redialList[0].PhoneNumber == phoneNumber)
                        {
                            // We have the same entry at the top of the list already
                            // ignore request
                            return;
                        }

                        // The existing entry for this number is removed so the number appears only
                        // once after it is reinserted at the top. Example: [111, 222, 333] with
                        // 333 added removes index 2 and gives [333, 111, 222].
                        for (int index = 0; index < m_redialList.Count; index++)
                        {
                            if (m_redialList[index].PhoneNumber != phoneNumber)
                            {
                                continue;
                            }
                            // We have the same entry in the list already
                            // remove it, so we can move it to the top
                            m_redialList.RemoveAt(index);
                            // The map entry is removed too, so map and list stay in step before
                            // the Add below.
                            m_redialNumbersMap.Remove(phoneNumber);
                            break;
                        }
                    }

                    // Add new number at top
                    redialInfo = new UccRedialInfo(phoneNumber, name);

                    // A new entry object replaces the old one, so the name passed now replaces any
                    // name stored earlier for this number.
                    m_redialList.Insert(0, redialInfo);
                    m_redialNumbersMap.Add(phoneNumber);

                    // Do we have more than 30 entries?
                    if (m_redialList.Count > 30)
                    {
                        // Each call inserts one entry, so the count can exceed 30 by exactly one,
                        // and only the oldest entry at index 30 is dropped. Example: 30 entries
                        // plus one insert makes 31, and removing index 30 brings it back to 30.
                        var removedEntry = m_redialList[30];
                        var key = removedEntry.PhoneNumber;
                        
                        if (m_redialNumbersMap.Contains(key) == true)
                        {
                            m_redialNumbersMap.Remove(key);
                        }
                        
                        m_redialList.RemoveAt(30);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a snapshot copy made under the lock, so callers can enumerate it without holding
        /// the lock. The entry objects are shared, so a later name update is visible through
        /// earlier snapshots.
        /// </summary>
        public List<UccRedialInfo> RedialList
        {
            get
            {
                lock (m_redialList)
                {
                    return new List<UccRedialInfo>(m_redialList);
                }
            }
        }

        /// <summary>
        /// Empties list and map together under the same lock, so neither refers to numbers the
        /// other no longer has.
        /// </summary>
        internal void ClearRedialList(bool withEvent)
        {
            lock (m_redialList)
            {
                m_redialList.Clear();
                m_redialNumbersMap.Clear();
            }
        }

        /// <summary>
        /// Loads the call list on a thread-pool task and returns at once. The result arrives later
        /// as a UccRedialListChangedEvent that carries requestId for correlation; exceptions are
        /// only logged.
        /// </summary>
        internal void RequestCallProtocolAsync(int maxCount, bool showGroupCalls, bool suppressDuplicates, string requestId, bool isManualRequest)
        {
            m_logger.Trace($"{maxCount}, {showGroupCalls}, {suppressDuplicates}");
            Task.Factory.StartNew(delegate
            {
                try
                {
                    this.RequestCallProtocol(maxCount, showGroupCalls, suppressDuplicates, requestId, isManualRequest);
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("", ex);
                }
            }
            );
        }

        /// <summary>
        /// Pages through the last 30 days of the server call list, newest first and 30 entries per
        /// page, collecting up to maxCount entries that have a phone number, optionally one per
        /// number. Paging stops on an empty page, a short page, or when maxCount is reached. For
        /// automatic requests it also stops after 90 fetched rows, setting isLimitReached. One
        /// event is always enqueued at the end, even when nothing was collected.
        /// </summary>
        private void RequestCallProtocol(int maxCount, bool showGroupCalls, bool suppressDuplicates, string requestId, bool isManualRequest)
        {
            string iGroupId = string.Empty;

            if (showGroupCalls == false)
            {
                // load the last calls of the server no matter what groups are configured:
                // with the string "NON_GROUP" the call list is not limited to the configured groups
                iGroupId = "NON_GROUP";
            }

            // Days to go back
            const int DAYS_TO_REQUEST = 30;
            DateTime startDate;
            DateTime endDate;
            // The helper turns the 30-day window into the start and end dates used for every page
            // request.
            UccUtils.GetStartAndEndDate(DAYS_TO_REQUEST, out startDate, out endDate);

            // The offset grows by the number of rows actually received, not by pageCount.
            int offset = 0;
            int pageCount = 30;

            // used to detect duplicates if requested
            HashSet<string> phoneNumbersUsed = new HashSet<string>();

            List<UccCallListEntry> addedCalls = new List<UccCallListEntry>();

            // Counts every row received, including anonymous and duplicate ones, so the limit of
            // 90 is measured in rows fetched, not in entries kept.
            int numberOfCallsFetchedFromServer = 0;
            bool isLimitReached = false;
            while (true)
            {
                List<UccCallListEntry> uccCalls = this.GetCallList(endDate, startDate, UccCdrCallDirection.CdrDirectionBoth, UccCdrCallResult.CdrResultBoth,
                        iGroupId, UccCallListEntryProperties.CdrStartTime, UccOrderDirection.OrderDescending, offset, pageCount);

                if (uccCalls.Count == 0)
                {
                    break;
                }
                numberOfCallsFetchedFromServer += uccCalls.Count;
                offset += uccCalls.Count;

                foreach (UccCallListEntry uccCall in uccCalls)
                {
                    // call list can contain entries from anonymous calls without phone number
                    // these should all be suppressed
                    if (string.IsNullOrEmpty(uccCall.PhoneNumber))
                    {
                        continue;
                    }

                    // Because results are ordered by start time descending, the entry kept for a
                    // repeated number is its most recent call.
                    if (suppressDuplicates)
                    {
                        if (phoneNumbersUsed.Contains(uccCall.PhoneNumber))
                        {
                            continue;
                        }
                        phoneNumbersUsed.Add(uccCall.PhoneNumber);
                    }

                    addedCalls.Add(uccCall);

                    // Do we have the required number of calls already?
                    if (addedCalls.Count >= maxCount)
                    {
                        // This break leaves only the entry loop, and the identical check after it
                        // ends paging. With maxCount at 0 or below, the first kept entry already
                        // satisfies the check, so at most one entry is returned.
                        break;
                    }
                }
                // Do we have the required number of calls already?
                if (addedCalls.Count >= maxCount)
                {
                    break;
                }
                // Did we just request the last page
                if (uccCalls.Count < pageCount)
                {
                    // A page shorter than pageCount means the server has no further rows in the
                    // range.
                    break;
                }
                // There may be more pages
                // If this is a manual request from a client, we do not care and just try again
                if (isManualRequest)
                {
                    // Manual requests skip the 90-row limit, so they page on until an empty or
                    // short page arrives or maxCount is reached.
                    continue;
                }
                // Did we already process enough pages to fill the Redial list? Exit then...
                if (numberOfCallsFetchedFromServer >= 90)
                {
                    // Example: three full pages of 30 give 90 rows, so an automatic request stops
                    // here even if only a few entries were kept.
                    isLimitReached = true;
                    break;
                }
                // Continue with next page
            }
            // isLimitReached tells the receiver that an automatic request was cut off at 90 rows,
            // not that the server ran out of calls.
            ServerConnection.EventQueue.Enqueue(new UccRedialListChangedEvent(addedCalls, requestId, isLimitReached));
        }

        /// <summary>
        /// Converts the Ucc filter and sort enums to the UCI values, requests one page, and wraps
        /// each non-null row in a UccCallListEntry using the group-name dictionary and the number
        /// converter. Enum values with no explicit case map to BOTH, startTime and DESCENDING. The
        /// returned list is never null; it is empty when there is no request interface, no result
        /// or no rows, and it may be partly filled after an exception.
        /// </summary>
        internal List<UccCallListEntry> GetCallList(DateTime endDate, DateTime startDate, UccCdrCallDirection direction, UccCdrCallResult callResult,
            string groupId, UccCallListEntryProperties orderBy, UccOrderDirection orderDirection, int startOffset, int requestCount)
        {

            List<UccCallListEntry> cdrList = new List<UccCallListEntry>();
            try
            {
                if (m_callListRequests == null)
                {
                    return cdrList;
                }

                // Both bounds go through the same adjusting conversion, since the request
                // interface takes java.util.Date values.
                java.util.Date javaDateEnd = UccUtils.ConvertUciTimestampWithAdjustment(endDate);
                java.util.Date javaDateBegin = UccUtils.ConvertUciTimestampWithAdjustment(startDate);

                de.cyteren.integration.uci.java.v30.values.CallListEntryDirection direction2;
                // CdrDirectionBoth and any unlisted direction map to BOTH.
                switch (direction)
                {
                    case UccCdrCallDirection.CdrInbound:
                        {
                            direction2 = de.cyteren.integration.uci.java.v30.values.CallListEntryDirection.INBOUND;
                            break;
                        }
                    case UccCdrCallDirection.CdrOutbound:
                        {
                            direction2 = de.cyteren.integration.uci.java.v30.values.CallListEntryDirection.OUTBOUND;
                            break;
                        }
                    case UccCdrCallDirection.CdrDirectionBoth:
                    default:
                        {
                            direction2 = de.cyteren.integration.uci.java.v30.values.CallListEntryDirection.BOTH;
                            break;
                        }
                }

                de.cyteren.integration.uci.java.v30.values.CallListEntryResult callResult2;
                // CdrResultBoth and any unlisted result map to BOTH.
                switch (callResult)
                {
                    case UccCdrCallResult.CdrAnswered:
                        {
                            callResult2 = de.cyteren.integration.uci.java.v30.values.CallListEntryResult.ANSWERED;
                            break;
                        }
                    case UccCdrCallResult.CdrMissed:
                        {
                            callResult2 = de.cyteren.integration.uci.java.v30.values.CallListEntryResult.MISSED;
                            break;
                        }
                    case UccCdrCallResult.CdrResultBoth:
                    default:
                        {
                            callResult2 = de.cyteren.integration.uci.java.v30.values.CallListEntryResult.BOTH;
                            break;
                        }
                }

                de.cyteren.integration.uci.java.v30.values.CallListEntryProperties orderBy2;
                // Each Ucc property maps to the server property of the same meaning; CdrStartTime
                // and any unlisted value sort by startTime.
                switch (orderBy)
                {
                    case UccCallListEntryProperties.CdrCallDescription:
                        {
                            orderBy2 = de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.callDescription;
                            break;
                        }
                    case UccCallListEntryProperties.CdrCalledNumber:
                        {
                            orderBy2 = de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.calledNumber;
                            break;
                        }
                    case UccCallListEntryProperties.CdrCallerNumber:
                        {
                            orderBy2 = de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.callerNumber;
                            break;
                        }
                    case UccCallListEntryProperties.CdrDirection:
                        {
                            orderBy2 = de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.direction;
                            break;
                        }
                    case UccCallListEntryProperties.CdrDuration:
                        {
                            orderBy2 = de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.duration;
                            break;
                        }
                    case UccCallListEntryProperties.CdrGroupId:
                        {
                            orderBy2 = de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.groupId;
                            break;
                        }
                    case UccCallListEntryProperties.CdrId:
                        {
                            orderBy2 = de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.id;
                            break;
                        }
                    case UccCallListEntryProperties.CdrResult:
                        {
                            orderBy2 = de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.result;
                            break;
                        }
                    case UccCallListEntryProperties.CdrVoicemailId:
                        {
                            orderBy2 = de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.voicemailId;
                            break;
                        }
                    case UccCallListEntryProperties.CdrStartTime:
                    default:
                        {
                            orderBy2 = de.cyteren.integration.uci.java.v30.values.CallListEntryProperties.startTime;
                            break;
                        }
                }

                de.cyteren.integration.uci.java.v30.values.OrderDirection orderDirection2;
                // Only OrderAscending sorts ascending; every other value sorts descending.
                switch (orderDirection)
                {
                    case UccOrderDirection.OrderAscending:
                        {
                            orderDirection2 = de.cyteren.integration.uci.java.v30.values.OrderDirection.ASCENDING;
                            break;
                        }
                    case UccOrderDirection.OrderDescending:
                    default:
                        {
                            orderDirection2 = de.cyteren.integration.uci.java.v30.values.OrderDirection.DESCENDING;
                            break;
                        }
                }

                // The end date goes first, in the same order as this method's own parameters.
                de.cyteren.integration.uci.java.v30.types.CallList cl = m_callListRequests.getCallList(javaDateEnd, javaDateBegin,
                        direction2, callResult2, groupId, orderBy2, orderDirection2, startOffset, requestCount);
                if (cl == null)
                {
                    return cdrList;
                }
                java.util.List entries = cl.getEntries();
                // A null result or an empty entries collection both produce an empty list.
                if (entries == null || entries.size() == 0)
                {
                    return cdrList;
                }

                for (int i = 0; i < entries.size(); i++)
                {
                    // Entries come back untyped from the Java list and are cast one by one; null
                    // entries are skipped.
                    de.cyteren.integration.uci.java.v30.types.CallListEntry entry = (de.cyteren.integration.uci.java.v30.types.CallListEntry)(entries.get(i));

                    if (entry == null)
                    {
                        continue;
                    }

                    UccCallListEntry uccCallListEntry =
                        new UccCallListEntry(entry, m_groupNameDictionary, this.PhoneNumberConverter);
                    // Logging every entry is tied to m_logCdr, which keeps routine call-list loads
                    // out of the info log.
                    if (m_logCdr)
                    {
                        m_logger.Info(string.Format("Call list entry: {0}", uccCallListEntry));
                    }
                    cdrList.Add(uccCallListEntry);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("GetCdrFromServer", ex);
            }
            return cdrList;
        }

        /// <summary>
        /// Sets the called-back flag of a call-list entry on the server. Empty IDs are ignored, and
        /// the null-conditional call skips the request when there is no request interface.
        /// </summary>
        internal void SetCallListEntryCalledBack(string callListEntryId, bool isCalledBack)
        {
            if (string.IsNullOrEmpty(callListEntryId))
            {
                return;
            }

            try
            {
                m_callListRequests?.setCallListEntryCalledBack(callListEntryId, isCalledBack);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("SetCalledBackCdr", ex);
            }
        }

        /// <summary>
        /// Stores a comment on a call-list entry on the server, using the same guards as the
        /// called-back flag.
        /// </summary>
        internal void AddCallListEntryComment(string callListEntryId, string comment)
        {
            if (string.IsNullOrEmpty(callListEntryId))
            {
                return;
            }

            try
            {
                m_callListRequests?.setCallListEntryComment(callListEntryId, comment);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("AddCommentCdr", ex);
            }
        }

        /// <summary>
        /// Removes the comment of a call-list entry on the server, using the same guards as the
        /// other entry updates.
        /// </summary>
        internal void ClearCallListEntryComment(string callListEntryId)
        {
            if (string.IsNullOrEmpty(callListEntryId))
            {
                return;
            }

            try
            {
                m_callListRequests?.clearCallListEntryComment(callListEntryId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("ClearCommentCdr", ex);
            }
        }

        /// <summary>
        /// Returns a call ID at once, creating a GUID when none is given, and queues the actual
        /// placement so it does not run in parallel with other queued requests. The returned ID is
        /// the one the server is asked to use.
        /// </summary>
        internal string PlaceCallbackCallWithPhone(string callListEntryId, string phoneId, string callId)
        {
            if (string.IsNullOrEmpty(callId))
            {
                callId = System.Guid.NewGuid().ToString();
            }
            EnqueueSequentialAction(delegate
            {
                // Due to the necessity to avoid parallel processing of manual intermediate requests, we enqueue the function call as an action here
                // The task takes into account the return value (callId) which was initialized with a GUID
                // or the one passed as parameter.
                // Hence the client gets a call ID matching the call to be expected (or a recent one).
                this.DoPlaceCallbackCallWithPhone(callListEntryId, phoneId, callId);
            }, "PlaceCallbackCallWithPhone", false);
            return callId;
        }

        /// <summary>
        /// Checks the request interface and entry ID, then puts the current primary call on hold or
        /// disconnects it. Only if that succeeds does it ask the server to place the callback on
        /// the given phone. It returns the server's call ID, or an empty string on any early exit
        /// or exception.
        /// </summary>
        private string DoPlaceCallbackCallWithPhone(string callListEntryId, string phoneId, string callId)
        {
            m_logger.Info("Place callback from call list. Entry " + callListEntryId + " on phone " + phoneId + " with callId " + callId);
            // The field is read once into a local, so the null check and the later request use the
            // same reference even if the field is changed meanwhile.
            de.cyteren.integration.uci.java.v30.messages.requests.UciCallListRequests callListRequests = m_callListRequests;
            string result = "";
            if (callListRequests == null)
            {
                return result;
            }

            if (string.IsNullOrEmpty(callListEntryId))
            {
                return result;
            }

            // The current primary call must be held or disconnected first; if that fails, no
            // callback is placed.
            if (!this.HoldOrDisconnectPrimaryCall(String.Empty))
            {
                return result;
            }

            // When reached through PlaceCallbackCallWithPhone the call ID is never empty, but
            // direct callers still get a fresh GUID.
            if (string.IsNullOrEmpty(callId))
            {
                result = System.Guid.NewGuid().ToString();
            }
            else
            {
                result = callId;
            }
            try
            {
                m_logger.Info(string.Format("placeCallbackCallWithPhone({0}, {1}, {2})", callListEntryId, phoneId, result));
                string r = callListRequests.placeCallbackCallWithPhone(callListEntryId, phoneId, result);
                m_logger.Info(string.Format("result: {0}", r));
                // A server-assigned ID that differs from the requested one is only logged; the
                // server's value is returned.
                if (!string.IsNullOrEmpty(result) &&
                   !string.IsNullOrEmpty(r) &&
                    result != r)
                {
                    m_logger.Trace("New call id {0} is different from requested call id {1}", r, result);
                }
                return r;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("PlaceCallWithPhone", ex);
            }
            return "";
        }

        /// <summary>
        /// Queues deletion of one call-list entry so it runs in order with other queued requests.
        /// </summary>
        internal void DeleteCallListEntry(string cdrId)
        {
            EnqueueSequentialAction(delegate
            {
                this.DoDeleteCallListEntry(cdrId);
            }, "DeleteCallListEntry", false);
        }


        /// <summary>
        /// Deletes one entry on the server, ignoring empty IDs and a missing request interface;
        /// exceptions are logged.
        /// </summary>
        private void DoDeleteCallListEntry(string cdrId)
        {
            if (string.IsNullOrEmpty(cdrId))
            {
                return;
            }
            if (m_callListRequests == null)
            {
                return;
            }

            try
            {
                m_callListRequests.deleteCallListEntry(cdrId);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("DeleteCdr", ex);
            }
        }


        /// <summary>
        /// Queues deletion of several entries. The delegate captures the list reference, so changes
        /// made to cdrIds before the action runs are seen when it runs.
        /// </summary>
        internal void DeleteCallListEntries(List<string> cdrIds)
        {
            EnqueueSequentialAction(delegate
            {
                this.DoDeleteCallListEntries(cdrIds);
            }, "DeleteCallListEntries", false);
        }
    }

}
