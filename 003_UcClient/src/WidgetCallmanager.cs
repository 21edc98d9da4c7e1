/*
 * Keeps a scrollable stack of call and fax widgets, shown under a dial bar, in step with call,
 * conference and fax events from the server connection. On load it builds widgets from the
 * server's current active calls and conferences. After that, OnUccEvent sends each event to a
 * handler that adds, updates, renames or removes entries. Three dictionaries hold the shared
 * state: call ID to call widget (several IDs can point at one widget when calls are grouped),
 * conference room ID to the widget showing that room, and fax ID to fax control. Each change ends
 * in CalculateLayout or AdjustHeight, so the flow panel's height matches its children and the
 * scroll control can scroll it. When the last call is removed, a one-shot timer can hide the
 * panel, and a new call cancels that timer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using NLog;
using UccAPI;
using Padding = System.Windows.Forms.Padding;

namespace UcClient
{
    /// <summary>
    /// The call manager panel which displays the current calls.
    /// </summary>
    public partial class WidgetCallmanager : UccDragDropControl, InterfaceWidget
    {
        /// <summary>
        /// Used for the startup snapshot of calls and conferences, for fetching a room's conference
        /// calls when a widget is linked, and for placing calls on drop.
        /// </summary>
        private readonly UccServerConnection m_serverConnection;
        private readonly BarManager m_barManager;
        private readonly FormMain m_mainForm;
        /// <summary>
        /// Maps each UCI call ID to the widget that shows it. Consultation calls and conference
        /// joins are inserted into an existing widget, so several keys can share one widget. A
        /// widget is removed from the panel only when its last call egg goes.
        /// </summary>
        private readonly Dictionary<string, WidgetCall> m_activeCallWidgetsDictionary;
        /// <summary>
        /// Maps a conference room ID to the single widget showing that room. InitializeConfCall
        /// overwrites it, so the most recently linked widget wins.
        /// </summary>
        private readonly Dictionary<string, WidgetCall> m_activeConferencesDictionary;
        /// <summary>
        /// Maps a fax ID to its fax control. Fax controls sit in the same flow panel as call
        /// widgets but are not in the call dictionaries, so call logic and tracing skip them.
        /// </summary>
        private readonly Dictionary<string, WidgetFax> m_activeFaxControlsDictionary;
        /// <summary>
        /// One-shot timer that hides the panel a short time after the last call ends. Its callback
        /// runs on a thread-pool thread, not the UI thread.
        /// </summary>
        private readonly System.Threading.Timer m_delayedHideWindowTimer;
        /// <summary>
        /// Last seen visibility of the flow panel. The Layout handler compares against it so that
        /// it acts only when the visibility actually changes.
        /// </summary>
        private bool m_isVisible;
        /// <summary>
        /// Hash of the last call snapshot written to the log. Repeated identical snapshots are not
        /// logged again.
        /// </summary>
        private int m_lastLogMessageHash;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serverConnection"></param>
        /// <param name="barManager"></param>
        /// <param name="mainForm"></param>
        // ReSharper disable once SuggestBaseTypeForParameter
        public WidgetCallmanager(UccServerConnection serverConnection, BarManager barManager, FormMain mainForm)
        {
            // The dictionaries are created before InitializeComponent, so they already exist if
            // any handler wired during setup runs early.
            m_serverConnection = serverConnection;
            m_barManager = barManager;
            m_mainForm = mainForm;
            m_activeCallWidgetsDictionary = new Dictionary<string, WidgetCall>();
            m_activeConferencesDictionary = new Dictionary<string, WidgetCall>();
            m_activeFaxControlsDictionary = new Dictionary<string, WidgetFax>();

            InitializeComponent();
            Disposed += WidgetCallmanager_Disposed;
            // Seeds the visibility cache with the designer state. Without it the first Layout pass
            // would look like a visibility change.
            m_isVisible = doubleBufferedFlowLayoutPanel.Visible;
            Layout += WidgetCallmanager_Layout;

            // The dial bar needs the same connection, main form and bar manager. It gets a back
            // reference so it can reach this call manager.
            widgetDial.Initialize(serverConnection, mainForm, barManager);
            widgetDial.ParentCallmanager = this;

            // Created with only a callback, so the due time is infinite and the timer is idle
            // until OnLastCallRemovedFromCallManager arms it.
            m_delayedHideWindowTimer = new System.Threading.Timer(OnDelayedHideWindowTimer_Elapsed);
        }

        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        private void WidgetCallmanager_Load(object sender, EventArgs e)
        {
            // Stacks the scroll control directly under the dial bar and gives it the rest of the
            // client area, e.g. 400 high minus a 58-pixel dial leaves 342.
            xtraScrollableControl.Location = new Point(0, widgetDial.Height);
            xtraScrollableControl.Width = ClientRectangle.Width;
            xtraScrollableControl.Height = ClientRectangle.Height - widgetDial.Height;

            // The flow panel is anchored only top-left inside the scroll control, so its height is
            // not stretched. AdjustHeight sets the height from its children, and the scroll
            // control scrolls when that height is larger.
            doubleBufferedFlowLayoutPanel.Location = new Point(0, 0);
            doubleBufferedFlowLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            doubleBufferedFlowLayoutPanel.Width = xtraScrollableControl.ClientRectangle.Width;

            InitializeDragDrop(true);
            ApplySkin();

            // Set to true by any add that changes the visible grouping. It decides whether one
            // trace snapshot is written at the end.
            var changed = false;
            var activeCalls = m_serverConnection.GetActiveCalls();
            // Replays the server's current calls so the panel is filled even if it is created
            // while calls are already running.
            foreach (var uccCall in activeCalls)
            {
                if (m_activeCallWidgetsDictionary.ContainsKey(uccCall.UciCallId))
                    continue;

                AddNewCall(uccCall, ref changed);
            }

            // Conference peers are added after all own calls. AddConferenceCall needs the room's
            // widget, which exists only once an own call linked to that room has been added.
            var allConferences = m_serverConnection.GetAllConferences();
            foreach (var roomId in allConferences)
            {
                var conferenceCalls = m_serverConnection.GetAllConferenceCallsInRoom(roomId);
                foreach (var conferenceCall in conferenceCalls)
                {
                    AddConferenceCall(conferenceCall, ref changed);
                }
            }

            // Done once after the whole replay, because AddNewCall and the conference path may
            // already have resized the panel several times.
            AdjustHeight();
            if (changed)
                TraceCallWidgets();
        }

        /// <summary>
        /// Runs on every Layout pass, but recalculates only when the flow panel changes from hidden
        /// to visible. Layout changes made while it was hidden are caught up at that point.
        /// </summary>
        private void WidgetCallmanager_Layout(object sender, LayoutEventArgs e)
        {
            // No layout work once disposal has started, because child controls may already be
            // gone.
            if (Disposing)
                return;

            var control = e.AffectedControl;
            var property = e.AffectedProperty;

            if (m_isVisible == doubleBufferedFlowLayoutPanel.Visible)
                return;

            m_isVisible = doubleBufferedFlowLayoutPanel.Visible;

            if (!m_isVisible)
                return;

            CalculateLayout();
        }

        #region Overrides

        /// <summary>
        /// CreateParams : Sets our Window to WS_EX_COMPOSITED and disables the WS_CLIPCHILDREN
        /// </summary>
        protected override CreateParams CreateParams
        {
            // Turning off child clipping and turning on composited painting makes Windows paint
            // this window and its children bottom-to-top with double buffering, which cuts flicker
            // when many call widgets redraw.
            get
            {
                CreateParams cp = base.CreateParams;
                cp.Style &= ~0x02000000;  // WS_CLIPCHILDREN
                cp.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
                return cp;
            }
        }

        #endregion

        private void WidgetCallmanager_Disposed(object sender, EventArgs e)
        {
            // Undoes the drag-and-drop registration made in the Load handler, then releases the
            // window handle.
            UnInitializeDragDrop(true);
            DestroyHandle();
        }

        /// <summary>
        /// <see cref="InterfaceWidget"/>
        /// </summary>
        public WidgetTypes WidgetType
        {
            get { return WidgetTypes.WidgetCallManager; }
        }

        internal bool LocalChannelIsEncrypted { get; set; }

        /// <summary>
        /// Calculates the layout.
        /// </summary>
        public void CalculateLayout()
        {
            // The dial bar is sized first because its height decides how much vertical space the
            // scroll control gets.
            widgetDial.Width = Width;
            widgetDial.CalculateLayout();
            xtraScrollableControl.Width = ClientRectangle.Width;
            xtraScrollableControl.Height = ClientRectangle.Height - widgetDial.Height;
            doubleBufferedFlowLayoutPanel.Width = xtraScrollableControl.ClientRectangle.Width;

            // The call width is the flow panel width minus a scaled side margin on each side, kept
            // between a scaled minimum and one and a half times that minimum, with integer
            // arithmetic.
            var horizontalMargin = UccSkinManager.UpScale(3);
            var callWidth = doubleBufferedFlowLayoutPanel.Width - 2 * horizontalMargin;

            var minCallWidth = UccSkinManager.UpScale(304);
            // If UpScale(304) is 304, the maximum is 304 * 15 / 10 = 456. A 700-pixel panel with a
            // 3-pixel margin gives 694, which is cut to 456.
            var maxCallWidth = minCallWidth * 15 / 10;
            if (callWidth < minCallWidth)
            {
                callWidth = minCallWidth;
            }
            else if (callWidth > maxCallWidth)
            {
                callWidth = maxCallWidth;
            }

            // A widget holding several calls is listed under several keys, so it may be resized
            // more than once. Each pass sets the same values.
            foreach (var callWidget in m_activeCallWidgetsDictionary.Values)
            {
                callWidget.Width = callWidth;
                // The left margin centres the widget in the flow panel. In the 700-pixel example
                // (700 - 456) / 2 = 122. Top and bottom margins are the scaled 3-pixel gap between
                // widgets.
                callWidget.Margin = new Padding(
                    (doubleBufferedFlowLayoutPanel.Width - callWidget.Width)/2,
                    UccSkinManager.UpScale(3),
                    0,
                    UccSkinManager.UpScale(3));
                callWidget.CalculateLayout();
            }

            // Widths changed, and a widget's CalculateLayout may change its height, so the panel
            // height is recomputed last.
            AdjustHeight();
        }

        /// <summary>
        /// Adjusts the height of the <see cref="doubleBufferedFlowLayoutPanel"/>.
        /// </summary>
        public void AdjustHeight()
        {
            // An empty panel is kept at a fixed small height instead of zero.
            if (doubleBufferedFlowLayoutPanel.Controls.Count == 0)
            {
                doubleBufferedFlowLayoutPanel.Height = 10;
                return;
            }

            // Heights are summed as if every child sits on its own row, with top and bottom
            // margins included. Two 100-pixel widgets with 3-pixel margins give 2 * (100 + 3 + 3)
            // = 212.
            var newHeight = 0;
            foreach (Control control in doubleBufferedFlowLayoutPanel.Controls)
            {
                newHeight += control.Height + control.Margin.Top + control.Margin.Bottom;
            }

            // Skips the assignment when nothing changed, avoiding an extra layout pass of the flow
            // panel and scroll control.
            if (doubleBufferedFlowLayoutPanel.Height == newHeight)
                return;

            doubleBufferedFlowLayoutPanel.Height = newHeight;
        }

        /// <summary>
        /// <see cref="UccDragDropControl.ApplySkin"/>
        /// </summary>
        public void ApplySkin()
        {
            // Uses the same background colour on this control, the scroll control and the flow
            // panel, so no differently coloured areas show between widgets.
            widgetDial.ApplySkin();
            Appearance.BackColor = UccSkinManager.GetColor(UccColors.UccControlBackgroundColor);
            xtraScrollableControl.Appearance.BackColor = UccSkinManager.GetColor(UccColors.UccControlBackgroundColor);
            doubleBufferedFlowLayoutPanel.BackColor = UccSkinManager.GetColor(UccColors.UccControlBackgroundColor);
        }

        /// <summary>
        /// <see cref="InterfaceWidget.GetPanelIcon"/>
        /// <see cref="FormMain.ShowPanelInSideBar"/>
        /// </summary>
        public Image GetPanelIcon()
        {
            // Renders the panel's SVG icon at a scaled 44x22 and adds 4 scaled pixels of empty
            // canvas on the right.
            return ImageUtils.EnlargeCanvas(UccSkinManager.RenderSvg("Panels", "window_option_callmanager.svg", UccSkinManager.UpScaleSize(44, 22)), UccSkinManager.UpScalePadding(0, 0, 4, 0));
        }

        /// <summary>
        /// <see cref="InterfaceWidget.GetPanelTitle"/>
        /// </summary>
        public string GetPanelTitle()
        {
            // The title comes from the localized string table.
            return UccUtils.GetString("TitleCallmanagerPanel");
        }

        /// <summary>
        /// Returns the call ID of that call which dtmf tones are to send.
        /// </summary>
        /// <returns></returns>
        public string GetCallIdForDtmfInput()
        {
            // Returns an empty string when no widget is in a ringing, connected or parked state,
            // so the caller can test for empty.
            var callId = string.Empty;
            if (m_activeCallWidgetsDictionary != null)
            {
                // Each match overwrites the previous one, so the last match in dictionary
                // enumeration order wins. The state comes from each widget's last call event, and
                // a widget listed under several keys is checked once per key.
                foreach (var callWidget in m_activeCallWidgetsDictionary.Values)
                {
                    var lastCallParams = callWidget.LastCallEventParams;
                    switch (lastCallParams.CallState)
                    {
                        case UccCallState.CallStateRinging:
                        case UccCallState.CallStateConnected:
                        case UccCallState.CallStateParked:
                            callId = lastCallParams.UciCallId;
                            break;
                    }
                }
            }

            return callId;
        }

        /// <summary>
        /// Returns whether there is already an outbound call to a specific number, e.g. quick-dial.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public bool ExistsOutboundCallToNumber(string number)
        {
            // Only outbound calls are checked, and the number must equal the peer number exactly
            // as a string. No normalisation is done, so "+49..." and "0049..." count as different
            // numbers.
            if (m_activeCallWidgetsDictionary == null)
                return false;

            foreach (var callWidget in m_activeCallWidgetsDictionary.Values)
            {
                var lastCallParams = callWidget.LastCallEventParams;
                if(!lastCallParams.IsCaller)
                    continue;

                if (lastCallParams.PeerNumber == number)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Places a new call into a consultation partner's widget, into the room's conference
        /// widget, or into a new widget of its own. The conference widget takes precedence over the
        /// consultation widget. The call ID is then mapped to the chosen widget, and the panel is
        /// laid out again.
        /// </summary>
        private void AddNewCall(UccCall newCallEventParams, ref bool combinedCallStateChanged)
        {
            m_logger.Trace("");

            // Duplicate call IDs are ignored, so replaying a snapshot or receiving a repeated
            // new-call event does not create a second widget.
            if (m_activeCallWidgetsDictionary.ContainsKey(newCallEventParams.UciCallId))
            {
                m_logger.Trace("Call {0} already in list, ignore", newCallEventParams.UciCallId);
                return;
            }

            WidgetCall callWidget = null;

            // A consultation call is grouped into the widget of the call it refers to. It goes
            // after that call when it is the consultation call and before it otherwise.
            if (!string.IsNullOrEmpty(newCallEventParams.ReferenceCallForConsultation))
            {
                if (m_activeCallWidgetsDictionary.TryGetValue(newCallEventParams.ReferenceCallForConsultation, out callWidget))
                {
                    var isConsultationCall = newCallEventParams.IsConsultationCall;
                    var pos = isConsultationCall ? "after" : "before";
                    m_logger.Trace("Insert call " + newCallEventParams.UciCallId + " " + pos + " related call "
                                + newCallEventParams.ReferenceCallForConsultation);
                    callWidget.InsertCall(newCallEventParams, newCallEventParams.ReferenceCallForConsultation, !isConsultationCall, ref combinedCallStateChanged);
                }
            }

            // When the room already has a widget, the call joins it after the widget's primary
            // call. This replaces any consultation widget picked above, even though the
            // consultation insert has already been made.
            if (!string.IsNullOrEmpty(newCallEventParams.ConferenceRoomId))
            {
                WidgetCall confWidget;
                if (m_activeConferencesDictionary.TryGetValue(newCallEventParams.ConferenceRoomId, out confWidget))
                {
                    callWidget = confWidget;
                    m_logger.Trace("Insert call " + newCallEventParams.UciCallId + " into existing conference call with same room ID " + newCallEventParams.ConferenceRoomId);
                    callWidget.InsertCall(newCallEventParams, callWidget.PrimaryUciCallId, true, ref combinedCallStateChanged);
                }
            }

            // Reached only when neither grouping applied. A new widget is created, added to the
            // flow panel and centred. Only this path marks the grouping as changed directly.
            if (callWidget == null)
            {
                m_logger.Trace("Add new call widget: {0}", newCallEventParams.UciCallId);
                callWidget = new WidgetCall(newCallEventParams, m_serverConnection, m_mainForm, m_barManager, this);
                
                doubleBufferedFlowLayoutPanel.Controls.Add(callWidget);
                callWidget.Margin = new Padding(
                    (doubleBufferedFlowLayoutPanel.Width - callWidget.Width)/2,
                    UccSkinManager.UpScale(3),
                    0,
                    UccSkinManager.UpScale(3));
                combinedCallStateChanged = true;
            }
            // Indexer assignment, so the ID is mapped whether the call went into an existing
            // widget or a new one.
            m_activeCallWidgetsDictionary[newCallEventParams.UciCallId] = callWidget;
            // Links the chosen widget to the room and pulls in the room's other participants from
            // the server.
            if (!string.IsNullOrEmpty(newCallEventParams.ConferenceRoomId))
            {
                m_logger.Trace("New call {0} is linked to conference {1}",
                            newCallEventParams.UciCallId, newCallEventParams.ConferenceRoomId);
                InitializeConfCall(callWidget, newCallEventParams.ConferenceRoomId, newCallEventParams.UciCallId,
                                    newCallEventParams.IsConferenceAdmin, ref combinedCallStateChanged);
            }
            // A full recalculation, not just AdjustHeight, because a new widget needs its width
            // and margins set.
            CalculateLayout();
            m_logger.Trace("Done");
        }

        /// <summary>
        /// Handles a conference participant event. If the call ID is one of this client's own
        /// calls, it is treated as an update. Otherwise it is added to the widget of its room.
        /// </summary>
        private void AddConferenceCall(UccConferenceCall conferenceCall, ref bool combinedCallStateChanged)
        {
            m_logger.Trace("({0})", conferenceCall.UciCallId);
            var uciCallId = conferenceCall.UciCallId;
            var roomId = conferenceCall.RoomId;
            if (m_activeCallWidgetsDictionary.ContainsKey(uciCallId))
            {
                UpdateConferenceCall(conferenceCall, ref combinedCallStateChanged);
                return;
            }
            WidgetCall callWidget;

            // Participants of a room without a widget are dropped. They are fetched again from the
            // server by InitializeConfCall once an own call links to that room.
            if (!m_activeConferencesDictionary.TryGetValue(roomId, out callWidget))
            {
                m_logger.Warn("Did not find related call widget for room {0} -> ignore", roomId);
                return;
            }

            AddConferenceCall(callWidget, conferenceCall, ref combinedCallStateChanged);

            m_logger.Trace("Done");
        }

        /// <summary>
        /// Adds the participant to a given widget and lays out the panel again, since the widget's
        /// height may have grown.
        /// </summary>
        private void AddConferenceCall(WidgetCall callWidget, UccConferenceCall conferenceCall,
                                        ref bool combinedCallStateChanged)
        {
            m_logger.Trace("({0})", conferenceCall.UciCallId);
            callWidget.AddConferenceCall(conferenceCall, ref combinedCallStateChanged);
            CalculateLayout();
            m_logger.Trace("Done");
        }

        /// <summary>
        /// Updates a participant shown in its room's widget. Only height can change here, so only
        /// AdjustHeight is called.
        /// </summary>
        private void UpdateConferenceCall(UccConferenceCall conferenceCall,
            ref bool combinedCallStateChanged)
        {
            WidgetCall callWidget;
            if (!m_activeConferencesDictionary.TryGetValue(conferenceCall.RoomId, out callWidget))
            {
                m_logger.Warn("Did not find related call widget -> ignore");
                return;
            }

            // A widget may still be in the room map after disposal, and updating it would touch
            // released controls.
            if (callWidget.IsDisposed)
            {
                m_logger.Warn("Call widget is disposed -> ignore");
                return;
            }

            callWidget.UpdateConferenceCall(conferenceCall, ref combinedCallStateChanged);
            AdjustHeight();
        }

        /// <summary>
        /// Removes a peer's conference call from its room widget. When that was the widget's last
        /// call egg, the widget is removed from the panel, unmapped and disposed.
        /// </summary>
        private void RemoveConferenceCall(string uciCallId, string roomId,
                                    ref bool combinedCallStateChanged)
        {
            m_logger.Trace("({0}, {1})", uciCallId, roomId);

            WidgetCall callWidget;
            if (!m_activeConferencesDictionary.TryGetValue(roomId, out callWidget))
            {
                m_logger.Warn("Did not find related call widget -> ignore");
                return;
            }

            // Might happen that Peer's conference call will be closed, which is also sent as UccConferenceCall event -> we need to ignore that
            if (m_activeCallWidgetsDictionary.ContainsKey(uciCallId))
            {
                m_logger.Trace("Removed conference call is 'own' UCI call -> ignore");
                return;
            }

            m_logger.Trace("Remove conference call of peer from widget");
            bool isLastCallEgg;
            callWidget.RemoveConferenceCall(uciCallId, out isLastCallEgg, ref combinedCallStateChanged);
            m_logger.Trace("Removed conference call of peer from widget. Was last call egg in widget: {0}", isLastCallEgg);

            // The room map entry is removed only if it still points at this widget. If another
            // widget has since taken the room, that mapping is kept.
            if (isLastCallEgg)
            {
                m_logger.Trace(string.Format("Widget No. {0} can be removed", callWidget.WidgetNo));

                doubleBufferedFlowLayoutPanel.Controls.Remove(callWidget);
                WidgetCall oldCallWidget;
                if (m_activeCallWidgetsDictionary.TryGetValue(uciCallId, out oldCallWidget))
                {
                    if (!ReferenceEquals(oldCallWidget, callWidget))
                    {
                        m_logger.Trace(string.Format("UCI call ID {0} is already linked to Widget No. {1}", uciCallId, oldCallWidget.WidgetNo));
                    }
                    else
                    {
                        // remove old 
                        m_activeCallWidgetsDictionary.Remove(uciCallId);
                    }
                }
                WidgetCall oldConfWidget;
                if (m_activeConferencesDictionary.TryGetValue(roomId, out oldConfWidget))
                {
                    if (!ReferenceEquals(oldConfWidget, callWidget))
                    {
                        m_logger.Trace(string.Format("Room {0} is already linked to Widget No. {1}", roomId, oldConfWidget.WidgetNo));
                    }
                    else
                    {
                        // remove old 
                        m_activeConferencesDictionary.Remove(roomId);
                    }
                }
                // Disposed after it has been taken out of the panel and the maps, so no later
                // event reaches it through a dictionary.
                callWidget.Dispose();
            }

            // Called in both cases, because removing an egg or a whole widget changes the stacked
            // height.
            AdjustHeight();
        }

        /// <summary>
        /// Links a widget to a room and makes this widget the room's owner in the map. When the
        /// link is new or the room changed, it also loads the room's existing participants from the
        /// server, skipping the widget's own call.
        /// </summary>
        private void InitializeConfCall(WidgetCall callWidget, string roomId, string uciCallId, bool isConferenceAdmin, ref bool combinedCallStateChanged)
        {
            var isAlreadyLinkedToConf = callWidget.IsLinkedToConferenceRoom;
            // An ordinal string comparison in which a null stored room ID counts as changed for
            // any non-null room.
            var confRoomIdChanged = !string.Equals(callWidget.ConferenceRoomId, roomId);

            if (!isAlreadyLinkedToConf)
            {
                m_logger.Trace("Call widget not yet linked to conference");
            }
            
            if (confRoomIdChanged)
            {
                m_logger.Trace("Link call widget to conference room {0}", roomId);
                callWidget.LinkToConferenceRoom(roomId, uciCallId, isConferenceAdmin);
            }
            WidgetCall oldCallWidget;
            if (m_activeConferencesDictionary.TryGetValue(roomId, out oldCallWidget))
            {
                if (!ReferenceEquals(oldCallWidget, callWidget))
                {
                    m_logger.Warn(string.Format("Conference room {0} was already linked to Widget No. {1}", roomId, oldCallWidget.WidgetNo));
                }
            }
            // Overwrites any earlier owner, so later conference events for this room go to this
            // widget. A different earlier owner is only logged.
            m_activeConferencesDictionary[roomId] = callWidget;

            // Participants are fetched only on a first or changed link, so repeated state events
            // for the same room do not add the participants again.
            if (!isAlreadyLinkedToConf || confRoomIdChanged)
            {
                m_logger.Trace("Add known conference calls to new widget");
                var confCalls = m_serverConnection.GetAllConferenceCallsInRoom(roomId);
                // A null list ends the method early, after the room is already mapped.
                if (confCalls == null)
                    return;

                foreach (var conferenceCall in confCalls)
                {
                    m_logger.Trace("Found conf call {0}", conferenceCall.UciCallId);
                    // The widget's own call is already shown as the primary egg, so adding it as a
                    // participant would show it twice.
                    if (conferenceCall.UciCallId == uciCallId)
                    {
                        m_logger.Trace("Is same call -> ignore");
                        continue;
                    }
                    
                    AddConferenceCall(callWidget, conferenceCall, ref combinedCallStateChanged);
                }
            }
            m_logger.Trace("Done");
        }

        /// <summary>
        /// Applies a call state event. An unknown call is added, unless it is only ringing. A known
        /// call is relinked to its room when needed, moved when it now refers to a call in another
        /// widget, or else updated in place.
        /// </summary>
        private void UpdateCallState(UccCall callEvent, ref bool combinedCallStateChanged)
        {
            WidgetCall callWidget;
            if (!m_activeCallWidgetsDictionary.TryGetValue(callEvent.UciCallId, out callWidget))
            {
                // A ringing state for an unknown call does not create a widget. Any other state
                // for an unknown call is treated as a new call.
                if (callEvent.CallState == UccCallState.CallStateRinging)
                    return;
                AddNewCall(callEvent, ref combinedCallStateChanged);
                return;
            }

            // The height is kept so the panel is resized only when the update actually changed the
            // widget.
            var oldHeight = callWidget.Height;

            if (!string.IsNullOrEmpty(callEvent.ConferenceRoomId))
            {
                InitializeConfCall(callWidget, callEvent.ConferenceRoomId, callEvent.UciCallId,
                    callEvent.IsConferenceAdmin, ref combinedCallStateChanged);
            }

            WidgetCall originalCallWidget;
            // The call refers to a call in a different widget, so it is removed and added again.
            // AddNewCall then inserts it next to the referenced call and the two are grouped.
            if (!string.IsNullOrEmpty(callEvent.ReferenceCallForConsultation)
                && m_activeCallWidgetsDictionary.TryGetValue(callEvent.ReferenceCallForConsultation,
                    out originalCallWidget)
                && !ReferenceEquals(originalCallWidget, callWidget))
            {
                m_logger.Trace("Re-insert call for displaying consultation call scenario: {0}", callEvent.UciCallId);
                
                //insert call after the other call it references:
                RemoveCall(callEvent.UciCallId, ref combinedCallStateChanged);
                AddNewCall(callEvent, ref combinedCallStateChanged);
                
                return;
            }

            callWidget.UpdateCallState(callEvent, ref combinedCallStateChanged);

            if (oldHeight != callWidget.Height)
                AdjustHeight();
        }

        /// <summary>
        /// Forwards a mouse click in a call's video window to the widget holding that call. Clicks
        /// for unknown call IDs are ignored.
        /// </summary>
        private void OnVideoWindowMouseButton(UccCall callEvent, int buttonIndex, bool buttonDown, int x, int y)
        {
            m_logger.Trace(callEvent.UciCallId ?? "");
            WidgetCall callWidget = null;
            if (!m_activeCallWidgetsDictionary.TryGetValue(callEvent.UciCallId, out callWidget))
            {
                return;
            }
            var oldHeight = callWidget.Height;
            callWidget.OnVideoWindowMouseButton(callEvent, buttonIndex, buttonDown, x, y);
            if (oldHeight != callWidget.Height)
                AdjustHeight();
        }

        /// <summary>
        /// Unmaps the call and removes its egg from the widget. If the widget becomes empty, it
        /// also drops the room mapping, removes and disposes the widget, and closes video UI when
        /// no remaining call has video.
        /// </summary>
        private void RemoveCall(string uciCallId, ref bool combinedCallStateChanged)
        {
            m_logger.Trace("Remove call: {0}", uciCallId);

            WidgetCall callWidget;
            // Unknown IDs are ignored, so a removal event for a call already removed or renamed
            // has no effect.
            if (!m_activeCallWidgetsDictionary.TryGetValue(uciCallId, out callWidget))
                return;
            WidgetCall oldCallWidget;
            if (m_activeCallWidgetsDictionary.TryGetValue(uciCallId, out oldCallWidget))
            {
                if (!ReferenceEquals(oldCallWidget, callWidget))
                {
                    m_logger.Trace(string.Format("UCI call ID {0} is already linked to Widget No. {1}", uciCallId, oldCallWidget.WidgetNo));
                }
                else
                {
                    // remove old 
                    m_activeCallWidgetsDictionary.Remove(uciCallId);
                }
            }

            m_logger.Trace(string.Format("Remove call from Widget No. {0}", callWidget.WidgetNo));
            bool isLastCallEgg;
            callWidget.RemoveCall(uciCallId, out isLastCallEgg, ref combinedCallStateChanged);

            if (isLastCallEgg)
            {
                m_logger.Trace(string.Format("Widget No. {0} can be removed", callWidget.WidgetNo));
                // The room mapping is removed only if this widget still owns the room, so a widget
                // that took over the room keeps it.
                if (!string.IsNullOrEmpty(callWidget.ConferenceRoomId))
                {
                    WidgetCall confCallWidget;
                    if (m_activeConferencesDictionary.TryGetValue(callWidget.ConferenceRoomId, out confCallWidget))
                    {
                        if (!ReferenceEquals(confCallWidget, callWidget))
                        {
                            m_logger.Trace(string.Format("Room {0} is already linked to Widget No. {1}", callWidget.ConferenceRoomId, confCallWidget.WidgetNo));
                        }
                        else
                        {
                            // remove old 
                            m_activeConferencesDictionary.Remove(callWidget.ConferenceRoomId);
                        }
                    }
                }
                doubleBufferedFlowLayoutPanel.Controls.Remove(callWidget);
                callWidget.Dispose();
                callWidget = null;

                // Video is checked across all remaining calls, from each widget's last call event.
                // The shared video panel and the screen-sharing sidebar close only when no call
                // still sends or receives video.
                var stillTransmittingVideo = false;
                foreach (var value in m_activeCallWidgetsDictionary.Values)
                {
                    if (value.LastCallEventParams.IsTransmittingVideo || value.LastCallEventParams.IsReceivingVideo)
                    {
                        stillTransmittingVideo = true;
                        break;
                    }
                }

                if (!stillTransmittingVideo)
                {
                    m_mainForm.CloseVideoCallPanel();
                    m_mainForm.HideScreensharingSideBar();
                }
            }

            // Runs whether or not the widget went away, because removing one egg also shrinks the
            // widget.
            AdjustHeight();
            m_logger.Trace("Done");
        }

        /// <summary>
        /// Change call id.
        /// </summary>
        /// <param name="oldUciCallId"></param>
        /// <param name="newUciCallId"></param>
        /// <param name="combinedCallStateChanged"></param>
        private void ChangeCallId(string oldUciCallId, string newUciCallId, ref bool combinedCallStateChanged)
        {
            // Moves a widget's mapping from the old ID to the new one. If the new ID is already
            // shown, that call is removed first so the widget holding the old ID takes its place.
            m_logger.Trace("Change call ID: {0} -> {1}", oldUciCallId, newUciCallId);

            // Remove call if it already exists!
            WidgetCall callWidget;
            if (m_activeCallWidgetsDictionary.TryGetValue(newUciCallId, out callWidget))
            {
                m_logger.Trace("Existing call {1} is replaced by call {0} -> ", oldUciCallId, newUciCallId);
                RemoveCall(newUciCallId, ref combinedCallStateChanged);
            }
            // Reset before the second lookup because the first lookup may have left the removed
            // widget in the variable.
            callWidget = null;
            if (!m_activeCallWidgetsDictionary.TryGetValue(oldUciCallId, out callWidget))
                return;
            callWidget.UpdateCallId(oldUciCallId, newUciCallId);
            // The new key is added before the old one is removed, and the widget is told its new
            // ID first, so the widget and the map agree once the method returns.
            m_activeCallWidgetsDictionary[newUciCallId] = callWidget;
            m_activeCallWidgetsDictionary.Remove(oldUciCallId);
            combinedCallStateChanged = true;
        }

        /// <summary>
        /// Creates a fax control, maps it by fax ID and adds it to the same flow panel as the call
        /// widgets, centred with the same scaled margins.
        /// </summary>
        private void AddNewFax(UccFax faxEventParams)
        {
            var faxControl = new WidgetFax(faxEventParams, m_serverConnection, m_mainForm, m_barManager, this);
            // Indexer assignment, so a repeated fax ID replaces the map entry and later updates go
            // to the newest control.
            m_activeFaxControlsDictionary[faxEventParams.Id] = faxControl;
            doubleBufferedFlowLayoutPanel.Controls.Add(faxControl);
            
            faxControl.Margin = new Padding(
                (doubleBufferedFlowLayoutPanel.Width - faxControl.Width)/2,
                UccSkinManager.UpScale(3),
               0,
                UccSkinManager.UpScale(3));

            AdjustHeight();
        }

        /// <summary>
        /// Updates for unknown fax IDs are ignored.
        /// </summary>
        private void UpdateFaxState(UccFax faxEventParams)
        {
            WidgetFax faxControl;
            if (!m_activeFaxControlsDictionary.TryGetValue(faxEventParams.Id, out faxControl))
            {
                return;
            }
            faxControl.UpdateFaxInfos(faxEventParams);
        }

        /// <summary>
        /// Unmaps the fax first, then asks the control to remove itself and recomputes the panel
        /// height.
        /// </summary>
        private void RemoveFax(string faxId)
        {
            WidgetFax faxControl;
            if (!m_activeFaxControlsDictionary.TryGetValue(faxId, out faxControl))
            {
                return;
            }
            m_activeFaxControlsDictionary.Remove(faxId);
            faxControl.RemoveFaxControl();
            AdjustHeight();
        }

        /// <summary>
        /// <see cref="UccEventProcessor.OnUccEvent"/>
        /// </summary>
        /// <param name="uccEvent"></param>
        public void OnUccEvent(UccEventBase uccEvent)
        {
            // Collects whether any handler changed the grouping of calls, so one trace snapshot is
            // written per event instead of one per step.
            var combinedCallStateChanged = false;
            try
            {
                // Each case casts to the concrete event type. If the cast fails the method returns
                // at once, which also skips the trace.
                switch (uccEvent.EventType)
                {
                    case UccEventType.UccCallStateChangedEvent:
                        var callstateEvent = uccEvent as UccCallStateChangedEvent;
                        if (callstateEvent == null)
                            return;
                        UpdateCallState(callstateEvent.CallEventParams, ref combinedCallStateChanged);
                        break;

                    case UccEventType.UccCallVideoWindowMouseButtonEvent:
                        var buttonEvent = uccEvent as UccCallVideoWindowMouseButtonEvent;
                        if (buttonEvent == null)
                            return;
                        OnVideoWindowMouseButton(buttonEvent.CallEventParams, buttonEvent.ButtonIndex,
                            buttonEvent.ButtonDown, buttonEvent.MouseX, buttonEvent.MouseY);
                        break;

                    case UccEventType.UccNewCallEvent:
                        // Runs before the cast so any pending hide timer is cancelled as soon as a
                        // new-call event arrives.
                        OnNewCallAddedToCallManager();
                        var newCallEvent = uccEvent as UccNewCallEvent;
                        if (newCallEvent == null)
                            return;
                        AddNewCall(newCallEvent.CallEventParams, ref combinedCallStateChanged);
                        // Showing or flashing the window follows user settings and happens after
                        // the widget exists.
                        FlashOrShowWindowIfConfigured();
                        break;

                    case UccEventType.UccCallRemovedEvent:
                        var removeCallEvent = uccEvent as UccCallRemovedEvent;
                        if (removeCallEvent == null)
                            return;
                        RemoveCall(removeCallEvent.CallId, ref combinedCallStateChanged);
                        // Only an empty call map counts as the last call gone. Fax controls do not
                        // keep the panel from being hidden.
                        if (m_activeCallWidgetsDictionary.Count == 0)
                            OnLastCallRemovedFromCallManager();
                        break;

                    case UccEventType.UccNewConferenceCallEvent:
                        var newConfCallEvent = uccEvent as UccNewConferenceCallEvent;
                        if (newConfCallEvent == null)
                            return;
                        AddConferenceCall(newConfCallEvent.ConferenceEventParams, ref combinedCallStateChanged);
                        break;

                    case UccEventType.UccConferenceCallStateChangedEvent:
                        var confCallstateEvent = uccEvent as UccConferenceCallStateChangedEvent;
                        if (confCallstateEvent == null)
                            return;
                        UpdateConferenceCall(confCallstateEvent.ConferenceEventParams, ref combinedCallStateChanged);
                        break;

                    case UccEventType.UccConferenceCallRemovedEvent:
                        var removeConfCallEvent = uccEvent as UccConferenceCallRemovedEvent;
                        if (removeConfCallEvent == null)
                            return;
                        RemoveConferenceCall(
                            removeConfCallEvent.CallId,
                            removeConfCallEvent.RoomId,
                            ref combinedCallStateChanged);
                        break;

                    case UccEventType.UccCallIdChangedEvent:
                        var callIdChangedEvent = uccEvent as UccCallIdChangedEvent;
                        if (callIdChangedEvent == null)
                            return;
                        ChangeCallId(callIdChangedEvent.OldCallId, callIdChangedEvent.NewCallId, ref combinedCallStateChanged);
                        break;

                    case UccEventType.UccNewFaxEvent:
                        var newFaxEvent = uccEvent as UccNewFaxEvent;
                        if (newFaxEvent == null)
                            return;
                        AddNewFax(newFaxEvent.Fax);
                        break;

                    case UccEventType.UccFaxStateChangedEvent:
                        var faxStateEvent = uccEvent as UccFaxStateChangedEvent;
                        if (faxStateEvent == null)
                            return;
                        UpdateFaxState(faxStateEvent.Fax);
                        break;

                    case UccEventType.UccFaxRemovedEvent:
                        var removeFaxEvent = uccEvent as UccFaxRemovedEvent;
                        if (removeFaxEvent == null)
                            return;
                        RemoveFax(removeFaxEvent.FaxId);
                        break;
                }
                if (combinedCallStateChanged)
                    TraceCallWidgets();
            }
            catch (Exception ex)
            {
                // Exceptions from any handler are logged and not passed on, so one bad event does
                // not stop later events from being processed.
                m_logger.ErrorException("OnUccEvent", ex);
            }
        }

        /// <summary>
        /// Resets the panel to empty. The maps are cleared first, then every child control is
        /// disposed, then the panel is laid out again.
        /// </summary>
        internal void RemoveAllCalls()
        {
            m_logger.Trace("");

            m_activeCallWidgetsDictionary.Clear();
            m_activeConferencesDictionary.Clear();
            m_activeFaxControlsDictionary.Clear();

            // The children are copied first, because disposing a WinForms control removes it from
            // its parent's Controls collection, and that would change the collection while it is
            // being enumerated.
            var controlsToRemove = new List<Control>();
            foreach (Control control in doubleBufferedFlowLayoutPanel.Controls)
            {
                controlsToRemove.Add(control);
            }

            foreach (var control in controlsToRemove)
            {
                // Errors while disposing a single control are swallowed so the remaining controls
                // are still disposed.
                try
                {
                    if (control.IsDisposed)
                        continue;
                    control.Dispose();
                }
                catch (Exception)
                {
                }
            }
            controlsToRemove.Clear();

            doubleBufferedFlowLayoutPanel.Controls.Clear();
            // The panel now has no children, so AdjustHeight, called from CalculateLayout, sets
            // its small fixed height.
            CalculateLayout();
        }

        /// <summary>
        /// Writes one snapshot of the visible call widgets in panel order, only when trace logging
        /// is enabled. Fax controls and disposed widgets are skipped.
        /// </summary>
        internal void TraceCallWidgets()
        {
            try
            {
                if (!m_logger.IsTraceEnabled)
                    return;

                var sb = new StringBuilder();
                sb.AppendLine();
                sb.AppendLine("Visible calls:");
                foreach (Control control in doubleBufferedFlowLayoutPanel.Controls)
                {
                    try
                    {
                        var callWidget = control as WidgetCall;
                        if (callWidget == null)
                            continue;
                        if (callWidget.IsDisposed)
                            continue;
                        callWidget.TraceCallWidget(sb);
                    }
                    catch (Exception)
                    {
                    }
                }

                var msg = sb.ToString();
                // A snapshot whose text hash equals the previous one is not logged, so repeated
                // events with no visible change do not fill the log.
                var hash = msg.GetHashCode();
                if (hash == m_lastLogMessageHash)
                    return;

                m_lastLogMessageHash = hash;

                // Logged at Info even though it only runs when trace is enabled.
                m_logger.Info(msg);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Passes the two user settings through, so the main form decides whether to show the
        /// panel, flash the window, or both.
        /// </summary>
        private void FlashOrShowWindowIfConfigured()
        {
            m_mainForm.ShowUserControlsParentFormAndFlash(this,
                Properties.Settings.Default.ShowCallManagerPanelOnNewCall,
                Properties.Settings.Default.FlashWindowOnNewCall);
        }

        /// <summary>
        /// The last call has closed...
        /// </summary>
        private void OnLastCallRemovedFromCallManager()
        {
            m_logger.Trace("");
            // Scheduling happens only when the setting is on and the window handle exists. The
            // handle is needed later because hiding is done on the UI thread.
            if (!Properties.Settings.Default.HideWindowAfterCall)
                return;

            if (!IsHandleCreated)
                return;

            // Fires once after 1500 ms. A period of -1 means no repeat.
            m_delayedHideWindowTimer.Change(1500, -1);
        }

        /// <summary>
        /// A new call has been added to the call manager...
        /// </summary>
        private void OnNewCallAddedToCallManager()
        {
            m_logger.Trace("");
            // Disarms the timer, so a new call arriving within the delay keeps the panel open.
            m_delayedHideWindowTimer.Change(-1, -1);
        }

        private void OnDelayedHideWindowTimer_Elapsed(object sender)
        {
            // Disarmed again so the callback cannot run a second time.
            m_delayedHideWindowTimer.Change(-1, -1);
            if (!IsHandleCreated)
                return;
            // The callback runs on a thread-pool thread, so hiding is marshalled to the UI thread
            // through the main form.
            m_mainForm.BeginInvoke(new MethodInvoker(() =>
            {
                HideCallManagerWindow();
            }));
        }

        private void HideCallManagerWindow()
        {
            m_logger.Trace("");
            // When the panel is docked in the main form, that form is minimized. When it sits in a
            // separate window, only the call manager panel is closed.
            var parenForm = m_mainForm.GetParentForm(this);
            if (ReferenceEquals(parenForm, m_mainForm))
            {
                if (parenForm.WindowState != FormWindowState.Minimized)
                    parenForm.WindowState = FormWindowState.Minimized;
            }
            else
            {
                m_mainForm.ClosePanel(WidgetTypes.WidgetCallManager);
            }
        }

        /// <summary>
        /// Tells every call widget that the shared video panel has closed, then recomputes the
        /// height because the widgets may have shrunk. A widget listed under several IDs is
        /// notified once per ID.
        /// </summary>
        internal void OnVideoPanelClosed()
        {
            foreach (var callWidget in m_activeCallWidgetsDictionary.Values)
            {
                callWidget.OnVideoPanelClosed();
            }
            AdjustHeight();
        }

        /// <summary>
        /// A video panel inside a call egg changes that widget's height, so only the stacked panel
        /// height needs recomputing.
        /// </summary>
        internal void OnVideoPanelAddedOrRemovedFromCallEgg()
        {
            AdjustHeight();
        }

        private void WidgetCallmanager_ClientSizeChanged(object sender, EventArgs e)
        {
        }

        #region Drag&Drop related

        /// <summary>
        /// This panel provides nothing to drag. It only accepts drops.
        /// </summary>
        protected override void OnInitDragDropData(out UccDragDropData uccDragDropData)
        {
            uccDragDropData = null;
        }

        /// <summary>
        /// Accepts busy-lamp-field entries other than the user's own, and quick-dial keys, both
        /// with a place-call effect. Any other source is rejected.
        /// </summary>
        protected override bool CanDropHere(UccDragDropData uccDragDropData, Point mousePosClientCoordinates,
            ref UccDragDropEffect uccDragDropEffect)
        {
            switch (uccDragDropData.DragDropSource)
            {
                case UccDragDropSource.DragDropSourceBusyLampField:
                    if (!uccDragDropData.IsSelfBlf)
                    {
                        {
                            uccDragDropEffect = UccDragDropEffect.DragDropPlaceCall;
                            return true;
                        }
                    }
                    break;

                case UccDragDropSource.DragDropSourceQuickDial:
                    {
                        uccDragDropEffect = UccDragDropEffect.DragDropPlaceCall;
                        return true;
                    }
            }
            return false;
        }

        /// <summary>
        /// Acts only on the place-call effect chosen in CanDropHere. A busy-lamp-field drop dials
        /// the dragged number, and a quick-dial drop presses the dragged function key on the
        /// server.
        /// </summary>
        protected override void DropHere(UccDragDropData dragDropData, Point mousePosClientCoordinates,
            UccDragDropEffect uccDragDropEffect)
        {
            if (uccDragDropEffect != UccDragDropEffect.DragDropPlaceCall)
                return;

            switch (dragDropData.DragDropSource)
            {
                case UccDragDropSource.DragDropSourceBusyLampField:
                    m_logger.Info("Place call to: {0}", dragDropData.PhoneNumber);
                    m_serverConnection.PlaceCallEx(dragDropData.PhoneNumber, UccPhoneNumberSource.IsUciCallerId, true);
                    break;

                case UccDragDropSource.DragDropSourceQuickDial:
                    m_logger.Info("Press quick dial: {0}", dragDropData.FunctionKeyId);
                    m_serverConnection.FunctionKeys.PressQuickDialKey(dragDropData.FunctionKeyId);
                    break;
            }
        }

        #endregion
    }
}
