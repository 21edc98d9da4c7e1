/*
 * Receives server events from the UCC connection, moves them onto the UI thread through a queue,
 * and routes each one to the docked widgets, the quick access bar, the tray icon and dialogs. It
 * also builds connection settings from stored properties and runs the password prompt. OnUccEvent
 * may be called from any thread. It enqueues under m_uccEventQueueHandlerLock and schedules at
 * most one BeginInvoke of the drain loop, which calls HandleUccEvent for each queued event in
 * arrival order. HandleUccEvent first dispatches by event filter to widgets, then again by event
 * type for form-level work such as connection state, file transfers and redirections. Missed call
 * and voicemail counters live in fields and are pushed to the quick access bar badge.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraEditors;
using NLog;
using UccAPI;
using UccSettingsUtils;
using UccWrapper;
using Array = System.Array;
using Timer = System.Threading.Timer;

namespace UcClient
{
	public partial class FormMain:XtraForm, INotifyPropertyChanged
	{

		#region Initialization

		/// <summary>
		/// Reads the persisted properties and writes the normalised port and NAT mode back into the
		/// settings. It then reports whether the options dialog is needed (host or login ID
		/// missing) and whether the password dialog is needed (empty password). Both out flags are
		/// computed independently, so both can be true.
		/// </summary>
		private static void GetConnectionSettingsFromProperties(out UccConnectionSettings connectionSettings, out bool needsOptions, out bool needsPassword)
		{
			#region Copy settings

			bool needPassword = false;
			bool needOptions = false;

			// When the default port is chosen, the stored port text is overwritten, so later reads
			// of UciPort see the default too.
			if (Properties.Settings.Default.UseDefaultUciPort)
			{
				Properties.Settings.Default.UciPort = "5222";
			}

			// TryParse leaves 0 on failure, e.g. for an empty or non-numeric setting, and the next
			// check turns that 0 into the default port.
			int uciPort = 0;
			int.TryParse(Properties.Settings.Default.UciPort, out uciPort);

			// Out-of-range values fall back to 5222; e.g. "0" and "-1" both end up as 5222.
			if (uciPort <= 0)
			{
				uciPort = 5222;
			}
			if (uciPort >= 65565)
			{
				uciPort = 5222;
			}

			// NatMode must be 0, 1 or 2 before it is cast to UccNatMode below; any other stored
			// value is reset to 0 in the settings themselves.
			if (Properties.Settings.Default.NatMode < 0)
			{
				Properties.Settings.Default.NatMode = 0;
			}
			if (Properties.Settings.Default.NatMode > 2)
			{
				Properties.Settings.Default.NatMode = 0;
			}


            // UseChatClient is set to true whatever the settings say.
            connectionSettings = new UccConnectionSettings
            {
                NetworkHost = Properties.Settings.Default.NetworkHost,
                UseSoftPhone = Properties.Settings.Default.UseSoftPhone,
                SelectSoftPhoneOnAcceptingCall = Properties.Settings.Default.SelectSoftPhoneOnAcceptingCall,
                SelectSoftPhoneOnLogin = Properties.Settings.Default.SelectSoftPhoneOnLogin,
                UciPort = uciPort,
                LoginId = Properties.Settings.Default.LoginID,
                NatMode = (UccNatMode)Properties.Settings.Default.NatMode,
                UseChatClient = true,
                ManualWebPortOverride = Properties.Settings.Default.ManualWebPortOverride
            };


			// The password is restored only when saving is enabled and a protected value exists;
			// otherwise the settings object's own SecurePassword is left as it is.
			if (Properties.Settings.Default.SavePassword
				&& !string.IsNullOrEmpty(Properties.Settings.Default.ProtectedPassword))
			{
				connectionSettings.SecurePassword = PasswordEncryption.UnProtectToSecureString(Properties.Settings.Default.ProtectedPassword);
			}


			#endregion



			#region Check if dialogs should be shown

			if (string.IsNullOrEmpty(connectionSettings.NetworkHost))
			{
				needOptions = true;
			}
			if (string.IsNullOrEmpty(connectionSettings.LoginId))
			{
				needOptions = true;
			}
			// An empty password, whether never stored or not saved, requests the password dialog.
			if (connectionSettings.SecurePassword.Length == 0)
			{
				needPassword = true;
			}

			#endregion

			needsOptions = needOptions;
			needsPassword = needPassword;
		}

		/// <summary>
		/// Shows the login dialog modally and copies the entered host, login ID, soft phone choice
		/// and auto-provisioned port back into the settings. The password comes back through
		/// securePassword. Returns false, leaving securePassword and the settings untouched, when
		/// the dialog is not confirmed with OK. The error code and message are passed in so the
		/// dialog can show why a previous login failed.
		/// </summary>
		bool ShowPasswordDialog(ref SecureString securePassword, int errorCode, string errorMessage)
		{
			#region Set up dialog

            // When a protected password exists, the field is pre-filled with a fresh random GUID
            // string rather than the password itself. If the field still holds that exact string
            // after the dialog, the stored password is kept.
            string initialPassword = string.IsNullOrEmpty(Properties.Settings.Default.ProtectedPassword) ? string.Empty : Guid.NewGuid().ToString();
            var enterPasswordDlg = new FormEnterPassword()
            {
                ServerAddress = Properties.Settings.Default.NetworkHost,
                LoginId = Properties.Settings.Default.LoginID,
                Password = initialPassword,
                SavePassword = Properties.Settings.Default.SavePassword,
                UseSoftPhone = Properties.Settings.Default.UseSoftPhone,
                LoginErrorCode = errorCode,
                LoginErrorMessage = errorMessage,
                StartPosition = FormStartPosition.CenterParent
            };

            #endregion

            // TopMost is switched off while the modal dialog is open so the main form cannot cover
            // it, then restored to its previous value.
            bool bWasTopMost = this.TopMost;
			this.TopMost = false;
			DialogResult dlgResult = enterPasswordDlg.ShowDialog();
			this.TopMost = bWasTopMost;

			if (DialogResult.OK != dlgResult)
			{
				return false;
			}

            // A non-zero port reported by auto-provisioning replaces the stored port; 0 means none
            // was provided, and the old value stays.
            if (0 != enterPasswordDlg.UciPortFromAutoProv)
			{
				Properties.Settings.Default.UciPort = enterPasswordDlg.UciPortFromAutoProv.ToString();
			}

			Properties.Settings.Default.NetworkHost = enterPasswordDlg.ServerAddress;
			Properties.Settings.Default.LoginID = enterPasswordDlg.LoginId;
			Properties.Settings.Default.UseSoftPhone = enterPasswordDlg.UseSoftPhone;

			// Any change to the field, including clearing it, is taken as a new password.
			if (enterPasswordDlg.Password != initialPassword)
			{
				securePassword = PasswordEncryption.StringToSecureString(enterPasswordDlg.Password);
			}
			else
			{
				// nothing entered - assume that the old password from the properties will be used
				securePassword = PasswordEncryption.UnProtectToSecureString(Properties.Settings.Default.ProtectedPassword);
			}

			// Only the saving branch writes to disk through SaveSettings; when saving is off, the
			// protected password is blanked in memory here without calling SaveSettings.
			Properties.Settings.Default.SavePassword = enterPasswordDlg.SavePassword;

			if (enterPasswordDlg.SavePassword)
			{
				Properties.Settings.Default.ProtectedPassword = PasswordEncryption.ProctectSecureString(securePassword);
				SaveSettings();
			}
			else
			{
				// clear out the protected password
				Properties.Settings.Default.ProtectedPassword = string.Empty;
			}

			return true;
		}

		/// <summary>
		/// Persists the application settings through UccSettingsLoader under the given section and
		/// file names.
		/// </summary>
		private static void SaveSettings()
		{
			UccSettingsLoader.SaveSettings(Properties.Settings.Default, "App", "user.config");
		}

		#endregion

		#region Uci connection and event handling

		/// <summary>
		/// Entry point for events from the server connection, which can arrive on any thread. Each
		/// accepted event is appended to the shared queue under the lock. The
		/// m_isAsyncEventHandlerRunning flag lets only one drain be scheduled on the UI thread at a
		/// time, so a burst of events causes a single BeginInvoke and keeps its order.
		/// </summary>
		private void OnUccEvent(UccEventBase uccEvent)
		{
			// Ignore all events when the user session is not connected to the console
			if (!m_consoleConnected)
			{
				m_logger.Trace("Ignore event {0}, windows session not connected to console or RDP", uccEvent.EventType);
				return;
			}

			// The enqueue and the flag test happen together under the lock. The drain loop clears
			// the flag under the same lock only after it sees an empty queue, so an event added
			// here is either picked up by the running loop or starts a new one.
			lock (m_uccEventQueueHandlerLock)
			{
				m_uccEventQueue.Enqueue(uccEvent);

				if (m_isAsyncEventHandlerRunning)
				{
					return;
				}

				m_isAsyncEventHandlerRunning = true;
				// BeginInvoke posts to the form's UI thread without waiting, so the caller returns
				// at once.
				BeginInvoke((MethodInvoker)HandleUccEventsAsyncOnMainThread);
			}
		}

		/// <summary>
		/// Runs on the UI thread and empties the queue one event at a time. Dequeuing happens
		/// outside the lock, so producers are not blocked while an event is being handled.
		/// </summary>
		private void HandleUccEventsAsyncOnMainThread()
		{
			UccEventBase evt;
			while (true)
			{
				if (m_uccEventQueue.TryDequeue(out evt))
				{
					HandleUccEvent(evt);
				}

				// The emptiness check and the flag reset happen under the producer's lock. An
				// event enqueued after the last dequeue therefore keeps the loop running and
				// cannot be left in the queue with no drain scheduled.
				lock (m_uccEventQueueHandlerLock)
				{
					if (!m_uccEventQueue.IsEmpty)
					{
						continue;
					}

					m_isAsyncEventHandlerRunning = false;
					break;
				}
			}
		}

		// handle UCC events asynchronously on main thread using an event queue
		private void HandleUccEvent(UccEventBase uccEvent)
		{
			// Every event goes through two dispatches. The first switch routes by filter category
			// to widgets, and the second by concrete event type to form-level handlers, so one
			// event can be handled by both. A return inside the first switch skips the second. Any
			// exception is logged and swallowed so the drain loop keeps going.
			try
			{
				switch (uccEvent.EventFilter)
				{
					case UccEventTypeFilter.UccCallEvents:
					case UccEventTypeFilter.UccFaxEvents:
					case UccEventTypeFilter.UccConferenceEvents:
						{
							// This runs before any widget lookup, so it happens even if no call
							// manager can be created.
							if (uccEvent.EventType == UccEventType.UccNewCallEvent)
							{
								ClearMessageOnTrayIconForNewCall();
							}

							// remember sequence of events
							if(uccEvent.EventType == UccEventType.UccCallIdChangedEvent)
							{
								UccCallIdChangedEvent callIdChanged = uccEvent as UccCallIdChangedEvent;
								// Only an id already in m_callsSeenInConnectedState carries over
								// to its replacement id; the old id also stays in the set.
								if(callIdChanged != null && m_callsSeenInConnectedState.Contains(callIdChanged.OldCallId))
								{
									// has already been in connected mode, remember for end
									m_callsSeenInConnectedState.Add(callIdChanged.NewCallId);
								}
							}


							// If no call manager is docked, one is created on demand so the event
							// is not lost. If creation still yields none, the event is logged and
							// dropped, and the return skips the second switch.
							WidgetCallmanager callManagerWidget = dockPanelArea.CallManagerWidget;

							if (callManagerWidget == null)
							{
								m_logger.Trace("Call or fax event, but no call manager is visible. Create new call manager widget.");

								AddPanel(WidgetTypes.WidgetCallManager);
								callManagerWidget = dockPanelArea.CallManagerWidget;
							}

							if (callManagerWidget == null)
							{
								m_logger.Error("Could not forward call / fax event to any call manager.");
								return;
							}

							// The widget is brought to the front before forwarding, only for new
							// calls and only when the setting asks for it.
							if (uccEvent.EventType == UccEventType.UccNewCallEvent
								&& Properties.Settings.Default.ShowCallManagerPanelOnNewCall)
							{
								m_logger.Trace("Show window for new call");
								ShowWidgetAndItsParentForm(callManagerWidget, true);
							}

							callManagerWidget.OnUccEvent(uccEvent);
							break;
						}

					case UccEventTypeFilter.UccFunctionKeyEvents:
						// All on one well known panel
						dockPanelArea.FunctionKeysWidget?.OnUccEvent( uccEvent );
						dockPanelArea.ChatPanelWidget?.OnUccEvent( uccEvent );
						dockPanelArea.CallManagerWidget?.OnUccEvent( uccEvent );

                        // Function key events go to every consumer that exists; null-conditional
                        // calls skip widgets that are not docked, and no widget is created for
                        // these events.
                        foreach (var queue in dockPanelArea.IQueueWidgets)
                        {
                            queue?.OnUccEvent(uccEvent);
                        }

						// required for CYTEREN Pilot integration
						m_officeIntegrationSingleton.OnUccEvent( uccEvent );
						break;

					case UccEventTypeFilter.UccChatEvents:
						{
							// For chat events, a session or message event decides whether the chat
							// tab should come up. The flags stay false for any other chat event
							// type or when the cast fails.
							WidgetChatManager chatManager = dockPanelArea.ChatPanelWidget;

							bool bShowChatTab = false;
							bool bOutbound = false;
							bool bCarbonCopy = false;
							switch (uccEvent.EventType)
							{
								case UccEventType.UccChatSessionEvent:
									UccChatSessionEvent chatSessionEvent = uccEvent as UccChatSessionEvent;
									if (null != chatSessionEvent)
									{
										bShowChatTab = chatSessionEvent.ShowChatTab;
										bOutbound = chatSessionEvent.Outbound;
										bCarbonCopy = chatSessionEvent.WasCarbonCopy;
									}
									break;

								case UccEventType.UccChatMessageEvent:
									UccChatMessageEvent chatMessageEvent = uccEvent as UccChatMessageEvent;
									if (null != chatMessageEvent)
									{
										bShowChatTab = chatMessageEvent.ShowChatTab;
										bCarbonCopy = chatMessageEvent.WasCarbonCopy;
									}
									break;
							}

							// As with the call manager, a chat panel is created on demand, and the
							// event is dropped with an error if none results.
							if (null == chatManager)
							{
								m_logger.Trace("Chat event, but no chat panel is visible. Create new chat panel widget.");

								AddPanel(WidgetTypes.WidgetChatManager);
								chatManager = dockPanelArea.ChatPanelWidget;
							}

							if (null == chatManager)
							{
								m_logger.Error("Could not forward chat event to any chat panel.");
								return;
							}

							// This condition comes down to "show the tab and not a carbon copy",
							// so any carbon copy, inbound or outbound, never pops the window. A
							// non-copied outbound event always shows it; an inbound one shows it
							// only if ShowWindowOnNewChatMessage is set.
							if (bShowChatTab && !(bOutbound && bCarbonCopy) && !bCarbonCopy)
							{
								if (bOutbound || Properties.Settings.Default.ShowWindowOnNewChatMessage)
								{
									ShowWidgetAndItsParentForm(chatManager, true);
								}
							}

							chatManager.OnUccEvent(uccEvent);
							break;
						}

					case UccEventTypeFilter.UccListEvents:
						switch (uccEvent.EventType)
						{
							case UccEventType.UccCdrListChangedEvent:
                                {
                                    // Update call list, there are possibly 1..n call list widgets also open
                                    dockPanelArea.CallListWidget?.OnUccEvent( uccEvent );

                                foreach (var queue in dockPanelArea.IQueueWidgets)
                                {
                                    queue?.OnUccEvent(uccEvent);
                                }

                                // Missed calls
                                if (uccEvent is UccCdrListChangedEvent missedEvent)
                                {
                                    // A missed call is counted only when the counter is enabled
                                    // and the entry passes the group filter. A non-group entry
                                    // needs ShowCallCounterOwnPhoneNumber; a group entry needs
                                    // ShowCallCounterGroups and a logged-on membership in that
                                    // group. E.g. a missed group call with ShowCallCounterGroups
                                    // off is ignored even if the own-number option is on.
                                    bool bShowMissedCallCounter = Properties.Settings.Default.ShowMissedCallCounter;
                                    UccCallListEntry entry = missedEvent.NewEntry;
                                    if (bShowMissedCallCounter && null != entry)
                                    {
                                        string entryGroupId = entry.GroupId;

                                        bool bReactOnOwnPhoneNumberCdr = Properties.Settings.Default.ShowCallCounterOwnPhoneNumber;
                                        bool bReactOnGroupCdr = Properties.Settings.Default.ShowCallCounterGroups;
                                        if (entry.IsGroupCall || bReactOnOwnPhoneNumberCdr)
                                        {
                                            if (!entry.IsGroupCall || bReactOnGroupCdr) // does the user want to be notified about missed group calls?
                                            {
                                                // if the user is logged into a group, check if the notification about his group is enabled
                                                if (!entry.IsGroupCall || IsCallEntryFromLoggedInGroup(entryGroupId))
                                                {
                                                    // Entries with any other call result leave the
                                                    // counter alone. Here the counter only grows;
                                                    // ResetMissedCallsCount clears it.
                                                    if (entry.CallResult == UccCdrCallResult.CdrMissed)
                                                    {
                                                        _countMissedCalls++;
                                                        UpdateMissedCallsCount(_countMissedCalls);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }
                                    break;
                                }
							case UccEventType.UccFaxListChangedEvent:
                                {
                                    // Update call list, there are possibly 1..n call list widgets also open
                                    dockPanelArea.FaxListWidget?.OnUccEvent(uccEvent);

                                    // Completed fax, play notification sound
                                    if (uccEvent is UccFaxListChangedEvent faxListChanged && faxListChanged.HasNewFax)
                                    {
                                        // The sound plays only for a newly arrived incoming fax,
                                        // with the sound setting on and telephony do-not-disturb
                                        // off. Environment variables in the configured sound path
                                        // are expanded first.
                                        if (faxListChanged.NewEntry?.IsIncomingFax == true)
                                        {
                                            if (Properties.Settings.Default.PlaySoundOnNewFax && !_serverConnection.IsTelephonyDnd)
                                            {
                                                _serverConnection.PhoneClient.PlayNotificationSound(Environment.ExpandEnvironmentVariables(Properties.Settings.Default.SoundFileOnNewFax));
                                            }
                                        }
                                    }

                                    break;
                                }
                            case UccEventType.UccVoicemailListChangedEvent:
                                {
                                    WidgetVoicemailList voicemailListWidget = dockPanelArea.VoicemailListWidget;
                                    voicemailListWidget?.OnUccEvent(uccEvent);
                                    break;
                                }
                            // A voicemail callback request is forwarded to both the voicemail list
                            // and the call list, whichever are docked.
                            case UccEventType.VoicemailCallbackRequested:
                                {
                                    WidgetVoicemailList voicemailListWidget = dockPanelArea.VoicemailListWidget;
                                    voicemailListWidget?.OnUccEvent(uccEvent);
                                    WidgetCallList callListWidget = dockPanelArea.CallListWidget;
                                    callListWidget?.OnUccEvent(uccEvent);
                                    break;
                                }
						}
						break;

					case UccEventTypeFilter.UccServerConnectionEvents:
						switch (uccEvent.EventType)
						{
							// An event of this type that is not a UccGenericErrorEvent ends
							// handling here, and the second switch is skipped.
							case UccEventType.UccGenericErrorEvent:
								UccGenericErrorEvent genericErrorEvent = uccEvent as UccGenericErrorEvent;
								if (genericErrorEvent == null)
								{
									return;
								}
								// Error code 10008 shows its message as information and every
								// other code as a warning. force is true, so the balloon appears
								// even if the same text was shown last.
								if (genericErrorEvent.ErrorCode == 10008)
								{
									m_logger.Info("Triggering call for iPhone, show hint.");
									ShowStatusMessageOnTrayIcon(genericErrorEvent.LocalizedErrorMessage, ToolTipIcon.Info, true, false);
								}
								else
								{
									ShowStatusMessageOnTrayIcon(genericErrorEvent.LocalizedErrorMessage, ToolTipIcon.Warning, true, false);
								}
								break;
						}
						break;

					case UccEventTypeFilter.UccIQueueEvents:
                        foreach (var queue in dockPanelArea.IQueueWidgets)
                        {
                            queue?.OnUccEvent(uccEvent);
                        }
					    break;

					// The wave players of the voicemail and call lists follow the playback.
					case UccEventTypeFilter.UccWavePlayerEvents:
						dockPanelArea.VoicemailListWidget?.OnUccEvent(uccEvent);
						dockPanelArea.CallListWidget?.OnUccEvent(uccEvent);
						break;
				}

				// Second dispatch by event type, run after the filter-based routing above for the
				// same event.
				switch (uccEvent.EventType)
				{
					case UccEventType.UccServerConnectionStateEvent:
                        {
                            TraceResourceUsage();
                            // Direct casts here and below throw InvalidCastException for a
                            // mismatched event object, and the outer catch logs it.
                            var cse = (UccServerConnectionStateEvent)uccEvent;
                            UpdateUciConnectionState(cse.ConnectionState, cse.SipConnectionState,
                                cse.RestConnectionState, cse.ErrorMessage, cse.UciConnected,
                                cse.SipConnected, cse.RestConnected, cse.ErrorCode, cse.ChatConnected);
                            break;
                        }

					case UccEventType.UccTlsStateChangedEvent:
                        {
                            var tlsEvent = (UccTlsStateChangedEvent)uccEvent;
                            UpdateTlsState(tlsEvent);
                            break;
                        }
					case UccEventType.UccOwnPresenceEvent:
                        {
						// Own presence	state is displayed in the QAB
						//
						// AvatarHash			- base64 encoded hash of current avatar. "" if no avatar is set
						// OwnName				- set if the name that is shown in windows was overridden
						// DoNotDisturb			- show the user as not available to calling subscribers
						// RedirectAlways		- redirect state of the user
						//
						var presenceEvent = (UccOwnPresenceEvent)uccEvent;
						UpdateOwnPresenceState(presenceEvent.OwnTelephonyState, presenceEvent.OwnAvatarHash, presenceEvent.OwnName, presenceEvent.DoNotDisturb, presenceEvent.RedirectAlways);
						break;
                        }
					case UccEventType.UccPhoneSelectionChangedEvent:
                        {
                            // The phone selection is applied to the presence widget's menu, and
                            // the quick access bar is laid out again to fit it.
                            var phoneSelectionChangedEvent = uccEvent as UccPhoneSelectionChangedEvent;
                            if (phoneSelectionChangedEvent != null)
                            {
                                widgetQuickAccessBar.OwnPresenceWidget.UpdatePrimaryPhonePopUpMenu(phoneSelectionChangedEvent.PrimaryPhoneId, phoneSelectionChangedEvent.PhoneIds);
                                widgetQuickAccessBar.CalculateLayout();
                            }
                            break;
                        }
					case UccEventType.UccFileTransmitEvent:
                        {
                            //
                            // Display status messages
                            //
                            var fileTransmit = (UccFileTransmitEvent)uccEvent;

                            // Outbound results map to sent, cancelled, refused or error texts;
                            // inbound results map to received, cancelled or error. Only a
                            // completed inbound transfer opens its folder afterwards. Every branch
                            // has a default, so a key is always chosen.
                            string keyFormatString =  null;
                            var showExplorer = false;
                            if (fileTransmit.Outbound)
                            {
                                switch (fileTransmit.Result)
                                {
                                    case UccFileTransferResult.Complete:
                                        keyFormatString = "MessageFileSuccessfullyTransmitted";
                                        break;
                                    case UccFileTransferResult.Cancelled:
                                        keyFormatString = "MessageFileTransmitCancelled";
                                        break;
                                    case UccFileTransferResult.Refused:
                                        keyFormatString = "MessageFileTransmitRefused";
                                        break;
                                    default:
                                        keyFormatString =  "MessageFileTransmitError";
                                        break;
                                }
                            }
                            else
                            {
                                switch (fileTransmit.Result)
                                {
                                    case UccFileTransferResult.Complete:
                                        keyFormatString = "MessageFileSuccessfullyReceived";
                                        showExplorer = true;
                                        break;
                                    case UccFileTransferResult.Cancelled:
                                        keyFormatString = "MessageFileReceiveCancelled";
                                        break;
                                    default:
                                        keyFormatString =  "MessageFileReceiveError";
                                        break;
                                }
                            }

                            if (string.IsNullOrEmpty(keyFormatString))
                            {
                                return;
                            }

                            // The localized format gets the peer as {0} and the single-quoted path
                            // as {1}. If the resource is missing or empty, nothing is shown.
                            string format =  UccUtils.GetString(keyFormatString);
                            if (string.IsNullOrEmpty(format))
                            {
                                return;
                            }

                            string quotedFilePath = "'" + fileTransmit.FilePath + "'";
                            string message = string.Format(format, fileTransmit.Peer, quotedFilePath);

                            // The message box is modal, so the drain loop waits here until it is
                            // closed, and later queued events wait behind it.
                            XtraMessageBox.Show(this, message, UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);

                            // OpenDirectoryInExplorer checks both the file and its folder before
                            // opening anything.
                            if (showExplorer && !string.IsNullOrEmpty(fileTransmit.FilePath))
                            {
                                OpenDirectoryInExplorer(fileTransmit.FilePath);
                            }

                            break;
                        }
					case UccEventType.UccFileReceiveRequestEvent:
                        {
                            var fileReceive = (UccFileReceiveRequestEvent)uccEvent;

                            // Auto-accept applies only to image extensions. Every other file, or
                            // every file when the setting is off, needs the user's Yes; any other
                            // answer rejects the stream.
                            if (Properties.Settings.Default.AcceptIncomingFilesAutomatically && IsImage(fileReceive.FilePath))
                            {
                                _serverConnection.AcceptFile(fileReceive.StreamID, Properties.Settings.Default.ReceivedFilesFolder);
                            }
                            else
                            {
                                string format = UccUtils.GetString("MessageIncomingFileTransferRequest");
                                // The sender is shown by function key name where one matches,
                                // otherwise as the raw sender string.
                                string sender = GetFileRequestSenderName(fileReceive.Sender);
                                string quotedFilePath = "'" + fileReceive.FilePath + "'";
                                string message = string.Format(format, sender, quotedFilePath);
                                DialogResult result = XtraMessageBox.Show(this, message,
                                    UccUtils.GetString("ApplicationName"),
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (result == DialogResult.Yes)
                                {
                                    _serverConnection.AcceptFile(fileReceive.StreamID, Properties.Settings.Default.ReceivedFilesFolder);
                                }
                                else
                                {
                                    _serverConnection.RejectFile(fileReceive.StreamID);
                                }
                            }

                            break;
                        }

					// The as-casts pass null to FaxQueue if the object is of another type.
					case UccEventType.UccFaxStateChangedEvent:
						FaxQueue.OnFaxStateChangedEvent( uccEvent as UccFaxStateChangedEvent );
						break;

					case UccEventType.UccFaxRemovedEvent:
						FaxQueue.OnFaxRemovedEvent( uccEvent as UccFaxRemovedEvent );
						break;

					case UccEventType.UccRedirectionsChangedEvent:
						{
						UccRedirectionsChangedEvent redirectsChanged = (UccRedirectionsChangedEvent) uccEvent;
						// Each consumer gets its own copy of the redirection list, so one widget's
						// changes do not reach the others or the event. The quick access bar's
						// redirections widget is visible only when at least one redirection exists
						// and the setting allows it.
						List<UccRedirectSetting> redirects = new List<UccRedirectSetting>( redirectsChanged.Redirections );

						widgetQuickAccessBar.RedirectionsWidget.ShowRedirections( redirects );
						widgetQuickAccessBar.WidgetRedirectionsVisible = (redirects.Count > 0 && Properties.Settings.Default.QabShowRedirectionsWidget);
						widgetQuickAccessBar.CalculateLayout();

						// Presence state, we now show lock icon
						widgetQuickAccessBar.OwnPresenceWidget.Redirections = new List<UccRedirectSetting>( redirectsChanged.Redirections );

                        // Update in telephony widget
                        dockPanelArea.RedirectionsWidget?.ShowRedirections( new List<UccRedirectSetting>( redirectsChanged.Redirections ) );
						break;
						}

					case UccEventType.UccFmcPhonesChangedEvent:
						UccFmcPhonesChangedEvent fmcPhonesChanged = uccEvent as UccFmcPhonesChangedEvent;
                        // If the cast fails, null is passed to ShowFmcPhones.
                        dockPanelArea.FmcPhoneListWidget?.ShowFmcPhones( fmcPhonesChanged?.FmcPhones );
                        break;

					case UccEventType.UccMessageWaitingIndicationInfoEvent:
						UccMessageWaitingIndicationInfoEvent mwiEvent = (UccMessageWaitingIndicationInfoEvent)uccEvent;
						// The count reported for a mailbox replaces that mailbox's previous count,
						// and the badge shows the sum over all mailboxes.
						UpdateNewVoicemailCount( mwiEvent.VoiceMailboxId, mwiEvent.NewMessagesCount );
						break;

					case UccEventType.ResourceLevelChanged:
						CalculateLayout();
						TraceResourceUsage();
						break;

					case UccEventType.UccGroupSettingsChangedEvent:
						UccGroupSettingsChangedEvent groupSettingsChanged = (UccGroupSettingsChangedEvent)uccEvent;
						SetQueueOptions( groupSettingsChanged);
						break;
					// Any call state change re-applies the associated queue settings.
					case UccEventType.UccCallStateChangedEvent:
						SetAssociatedQueueSettings();
						break;
				}
			}
			catch (Exception errorMessage)
			{
				m_logger.ErrorException("OnUccEvent", errorMessage);
			}
		}

		/// <summary>
		/// Turns a sender address into a display name. The part before the first '/' is looked up
		/// as a Jabber ID among the function keys, and a key name of the form "B,A" is returned as
		/// "A B". If no key matches or the name does not split into exactly two parts, the sender
		/// is returned unchanged. E.g. "x@host/res" with a key named "Last,First" yields "First
		/// Last".
		/// </summary>
		private string GetFileRequestSenderName(string sender)
		{
			string[] senderSplitted = sender.Split( new char[]{ '/' } );
			string jid = senderSplitted.FirstOrDefault();

			UccFunctionKeySearchResult searchResult = _serverConnection.SearchFunctionKeysByJabberId(jid, string.Empty, false);

			UccFunctionKey f = searchResult.FunctionKeys.FirstOrDefault();

			string[] senderName = f?.Name.Split( new char[]{ ',' } );
			if (senderName == null)
			{
				return sender;
			}
			if (senderName.Length != 2)
			{
				return sender;
			}

			return senderName[1] + " " + senderName[0];
		}

		/// <summary>
		/// Decides by file extension, ignoring case because the whole path is lowercased first. A
		/// path without an extension gives an empty extension and returns false; e.g. "Photo.JPG"
		/// gives ".jpg" and returns true.
		/// </summary>
		private static bool IsImage(string filePath)
		{
			HashSet<string> fileExtensions = new HashSet<string>();
			fileExtensions.Add( ".jpg" );
			fileExtensions.Add( ".jpeg" );
			fileExtensions.Add( ".png" );
			fileExtensions.Add( ".gif" );
			fileExtensions.Add( ".svg" );
			fileExtensions.Add( ".tif" );
			fileExtensions.Add( ".tiff" );

			string extensionLower = Path.GetExtension( filePath.ToLower() );

			return fileExtensions.Contains( extensionLower );
		}

		#endregion


		#region Voice mailboxes

		/// <summary>
		/// Drops all per-mailbox counts and sets the badge to zero.
		/// </summary>
		private void ClearNewVoicemailCount()
		{
			m_newMessagesCounter.Clear();
			var badge = widgetQuickAccessBar.WindowsWidget;
			badge.CountNewVoicemails = 0;
		}

		/// <summary>
		/// Stores the latest count per mailbox id, overwriting any earlier one, then recomputes the
		/// badge. E.g. box A reports 2 and box B reports 3, giving 5; a later 0 for A gives 3.
		/// </summary>
		private void UpdateNewVoicemailCount(string boxId, int count)
		{
			m_newMessagesCounter[boxId] = count;
			var badge = widgetQuickAccessBar.WindowsWidget;
			badge.CountNewVoicemails = CalculateNewVoicemailCount();
		}

		private int CalculateNewVoicemailCount()
		{
			int result = 0;
			foreach (int count in m_newMessagesCounter.Values)
			{
				result += count;
			}

			return result;
		}

		#endregion


		#region Missed calls


		/// <summary>
		/// True only if some group setting has this exact id (string.Equals compares ordinally) and
		/// is logged on; an empty _groupSettings gives false.
		/// </summary>
		bool IsCallEntryFromLoggedInGroup(string entryGroupId)
		{
			return _groupSettings.Any(groupSetting => groupSetting.GroupId.Equals(entryGroupId) && groupSetting.IsLoggedOn);
		}

		/// <summary>
		/// Clears the field and the badge together so they stay in step.
		/// </summary>
		public void ResetMissedCallsCount()
        {
            _countMissedCalls = 0;
            var badge = widgetQuickAccessBar.WindowsWidget;
            badge.CountMissedCalls = 0;
        }

        /// <summary>
        /// Only updates the badge; the caller keeps _countMissedCalls itself.
        /// </summary>
        void UpdateMissedCallsCount(int count)
        {
            var badge = widgetQuickAccessBar.WindowsWidget;
            badge.CountMissedCalls = count;
        }

        /// <summary>
        /// Opens the folder that contains an existing file in Explorer. Nothing happens if the file
        /// or its folder is gone, and any failure to start the process is ignored.
        /// </summary>
        private void OpenDirectoryInExplorer(string fullpath)
		{
			if (!File.Exists(fullpath))
			{
				return;
			}

			string directory = Path.GetDirectoryName(fullpath);
			if (!Directory.Exists(directory))
			{
				return;
			}

			try
			{
				Process.Start("explorer.exe", directory);
			}
			catch (Exception)
			{
			}
		}
		#endregion


		#region UCI connection state

		/// <summary>
		/// Applies a connection state report. It stores the UCI, SIP and REST flags, notifies
		/// bindings, updates the tray icon, then handles the new state. Logging in runs license,
		/// hotkey and global line setup on every report, and login-only tasks only on the
		/// transition to connected. A failed UCI connection shows a balloon and may prompt for
		/// credentials again. SIP and REST failures are reported only if no balloon was shown yet,
		/// and the error balloon is cleared when nothing failed.
		/// </summary>
		private void UpdateUciConnectionState(UccServerConnectionState newConnectionState, UccSipConnectionState sipConnectionState,
                                              UccRestConnectionState restConnectionState, string message, bool uciConnected,
                                              bool sipConnected, bool restConnected, int errorCode, bool chatConnected)
		{
			bool showErrorMessage = false;
			bool statusMessageShown = false;

			string statusString = string.Empty;

			// The change is measured against the stored flag before it is overwritten, so
			// login-only work below runs once per transition to connected.
			bool uciConnectedChanged = (m_uciConnected != uciConnected);
			m_uciConnected = uciConnected;
			m_sipConnected = sipConnected;
			m_restConnected = restConnected;

            // The license request button starts disabled for every state. It is enabled again only
            // for a logged-in client without a soft phone license.
            barButtonItemRequestSoftPhoneLicense.Enabled = false;

			if (uciConnectedChanged)
			{
				OnPropertyChanged("UciConnected");
			}

			// TelephonyConnected is raised on every report, because the SIP or REST flags can
			// change while the UCI flag stays the same.
			OnPropertyChanged("TelephonyConnected");

			SendConnectionStateChangedEvent();
			UpdateTrayIcon();

			switch (newConnectionState)
			{
				case UccServerConnectionState.ConnectionStateLoggedOut:
                    statusString = UccUtils.GetString("ConnectionStateLoggedOut");
					notifyIconMain.Visible = true;
					break;
				case UccServerConnectionState.ConnectionStateLoggedIn:
                    statusString = UccUtils.GetString(sipConnected ? "ConnectionStateLoggedInWithSoftphone" : "ConnectionStateLoggedIn");

					_serverConnection.PhoneClient.GetCurrentMessageWaitingState();

					// With global line configuration on, the number settings are taken from the
					// server on each logged-in report, overwriting the local values.
					if (Properties.Settings.Default.UseGlobalLineConfiguration)
					{
						Properties.Settings.Default.PublicAccessPrefix = _serverConnection.GlobalLinePublicAccessPrefix;
						Properties.Settings.Default.AreaCode = _serverConnection.GlobalLineAreaCode;
						Properties.Settings.Default.NumberSchemeLanguageCode = _serverConnection.GlobalLineCountry;
						Properties.Settings.Default.InternalNumberLength = _serverConnection.GlobalLineInternalNumberLength;
					}

					// Premium hotkeys are registered only with a license and soft phone use.
					// Without a license they are unregistered, and the current host is stored in
					// LastBasicEditionWarningHostAddress.
					if (_serverConnection.IsSoftPhoneLicensed)
					{
                        barButtonItemRequestSoftPhoneLicense.Enabled = false;
						m_hasPremiumLicense = true;
						Properties.Settings.Default.LastBasicEditionWarningHostAddress = "";
						RegisterHotkeys(false, m_hasPremiumLicense && Properties.Settings.Default.UseSoftPhone);
					}
					else
					{
                        barButtonItemRequestSoftPhoneLicense.Enabled = true;
						m_hasPremiumLicense = false;
						UnregisterPremiumHotkeys();
						Properties.Settings.Default.LastBasicEditionWarningHostAddress = Properties.Settings.Default.NetworkHost;
					}

					SetWindowCaption(string.Empty);

					UcOfficeContactManager.m_isInstanstMessagingEnabled = _serverConnection.IsInstantMessagingAllowed;
					ApplyLocalRecordingConfiguration();

					notifyIconMain.Visible = true;

					if (uciConnectedChanged)
					{
						//
						// user just logged in
						//
						HideNotPermittedPanels();

						// The redirections widget shows only when the server grants the
						// redirection permission and the setting allows it.
						widgetQuickAccessBar.WidgetRedirectionsVisible = (_serverConnection.IsPermissionGranted( "redirection" ) && Properties.Settings.Default.QabShowRedirectionsWidget);

						// Request missing BLFs
						dockPanelArea.ChatPanelWidget?.RefreshAllBlfStates();

						if (Properties.Settings.Default.UseSoftPhone)
						{
							//
							// plantronics helper process check
							//
							ShowPlantronicsHubWarningWhenRequirementsAreMissing();

							ShowMicrophonePrivacySettingsWarningWhenRequired();
						}


						//
						// Software update check
						//
						CheckForUpdates(false);

						//
						// show whats new dialog
						//
						CheckForWhatsNew();

						//
						// Fax
						//
						FaxQueue.LoadFaxQueue();

						TrackingUtils.TrackEvent(TrackedEvent.ServerVersion, "ServerVersion", _serverConnection.ServerVersion);
					}
					break;

				case UccServerConnectionState.ConnectionStateConnectingUci:

					statusString = UccUtils.GetString("ConnectionStateConnectingUci");
					break;

				case UccServerConnectionState.ConnectionStateUciConnectionFailed:
					statusString = string.Format(UccUtils.GetString("ConnectionStateFailed"), message);
					showErrorMessage = true;

					if (errorCode == 5 && message == "Could not login at UCP server.")
					{
						// (5, 'UciCouldNotLoginToProvisioningServer')
						statusString = UccUtils.GetString("ErrorConnectingToUciMissingPrivilege");
					}

					// Code 10006 is shown as information with the server message as is; every
					// other code is shown as an error.
					ToolTipIcon tipIcon = ToolTipIcon.Error;
					if (errorCode == 10006)
					{
						tipIcon = ToolTipIcon.Info;
						statusString = message;
					}

					// The balloon is not forced, so repeating the previous status text returns
					// false and leaves statusMessageShown false. The SIP and REST checks below can
					// then still show their own message.
					if (ShowStatusMessageOnTrayIcon(statusString, tipIcon, false, false))
					{
						statusMessageShown = true;
					}




					// The listed credential codes clear the error flag and prompt for login data
					// again. 10006 prompts for a password change, while 10003, 10005 and any other
					// code only keep the balloon.
					switch (errorCode)
					{
                            // (401, 'ProvisioningServerLoginFailure')
                            // Credentials incorrect, prompt again
						case 5:
						case 401:
						case 10000:
						case 10001:
						case 10002:
                        case 10004:
                        case 10007:
                            showErrorMessage = false;
							PromptCredentialsAndLogin(errorCode, message);
							break;

						case 10006:
							showErrorMessage = false;
							PromptPasswordChangeAndLogin(errorCode, message);
							break;

						case 10003:
							break;

						case 10005:
							break;
					}
					// After any UCI failure, all BLFs in both widgets are shown as offline.
					dockPanelArea.ChatPanelWidget?.ShowAllBlfsAsOffline();
					dockPanelArea.FunctionKeysWidget?.ShowAllBlfsAsOffline();
					break;
			}

			if (!statusMessageShown)
			{
				// A SIP failure with code 700 or an empty message still counts as an error but
				// shows no balloon.
				if (sipConnectionState == UccSipConnectionState.SipConnectionStateFailed)
				{
					showErrorMessage = true;

					if (!string.IsNullOrEmpty(message) && errorCode != 700)
					{
						statusString = string.Format(UccUtils.GetString("ConnectionStateFailed"), message);
						ShowStatusMessageOnTrayIcon(statusString, ToolTipIcon.Error, false, false);
						statusMessageShown = true;
					}
				}

				if (restConnectionState == UccRestConnectionState.RestConnectionStateFailed)
				{
					showErrorMessage = true;
					statusString = UccUtils.GetString("ErrorNoConnectionWithRestApiWebPort");
					ShowStatusMessageOnTrayIcon(statusString, ToolTipIcon.Error, false, false);
					statusMessageShown = true;
				}
			}

			// With no error and no balloon shown, any earlier error balloon is cleared.
			if (!showErrorMessage && !statusMessageShown)
			{
				ClearErrorMessageOnTrayIcon();
			}

			// These early returns skip list initialisation, layout and the status update when the
			// quick access bar or its presence widget does not exist.
			if (widgetQuickAccessBar == null)
			{
				return;
			}

			if (widgetQuickAccessBar.OwnPresenceWidget == null)
			{
				return;
			}

			if (uciConnected && uciConnectedChanged)
			{
				// Call lists must be initialized or they do not update
				var callListWidget = dockPanelArea.CallListWidget;
                callListWidget?.InitializeCallList();

				var voicemailListWidget = dockPanelArea.VoicemailListWidget;
                voicemailListWidget?.InitializeVoicemailList();

                var faxListWidget = dockPanelArea.FaxListWidget;
                faxListWidget?.InitializeFaxList();

                // Queue widgets reload their call lists on the same transition.
                foreach (var queue in dockPanelArea.IQueueWidgets)
                {
                    queue?.SetCallLists();
                }
            }

			widgetQuickAccessBar.CalculateLayout();

			UpdateServerConnectionStatus(statusString);
		}

    #region Tray icon

    /// <summary>
    /// Shows a tray balloon and returns true. When force is false and the text equals the last one
    /// shown, it returns false without showing anything. Balloons meant to be hidden on a new call
    /// stay up for 30 seconds, others for 5 seconds. Warning and Error mark the icon as showing an
    /// error; Info and None clear that mark.
    /// </summary>
    internal bool ShowStatusMessageOnTrayIcon(string statusMessage, ToolTipIcon icon, bool force, bool hideOnNewCall)
		{
			if (!force && m_lastStatusMessage == statusMessage)
			{
				return false;
			}

			m_logger.Trace($"{statusMessage}, icon: {icon}, force: {force}, hide on new call: {hideOnNewCall}");

			// The text and the hide-on-new-call flag are stored before showing, so the next call's
			// duplicate check compares against this text.
			m_lastStatusMessage = statusMessage;
			m_hideNotifyIconMessageOnNewCall = hideOnNewCall;

			int timeout = hideOnNewCall ? 30000 : 5000;
			notifyIconMain.ShowBalloonTip( timeout, UccUtils.GetString( "ApplicationName" ), statusMessage, icon);
			switch (icon)
			{
				case ToolTipIcon.Info:
				case ToolTipIcon.None:
					m_notifyIconIsShowingErrorMessage = false;
					break;

				case ToolTipIcon.Warning:
				case ToolTipIcon.Error:
					m_notifyIconIsShowingErrorMessage = true;
					break;
			}

			return true;
		}


		#endregion

		#endregion

	}
}
