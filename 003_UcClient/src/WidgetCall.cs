/*
 * Renders one call widget: a caption row, a call button bar, an optional automatic-redial progress
 * bar and one "call egg" control per call, all stacked in a flow layout panel whose child order
 * decides what appears where. Callers add, insert, update and remove calls by call id. After each
 * change CalculateCombinedCallState folds the eggs into one combined state in
 * m_lastCallEventParams and picks where the button bar goes. CalculateLayout then reorders the
 * panel children, resizes the widget to their total height and repaints the background bitmap. The
 * combined state also drives the caption text, the once-a-second duration label, the recording
 * animation and the drag-and-drop rules that start conferences, transfers and consultation calls.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using UccAPI;

namespace UcClient
{
    /// <summary>
    /// A custom drag-drop control that groups the calls a user is handling together; the owning
    /// WidgetCallmanager creates it with the first call and removes it once RemoveCall reports the
    /// last call gone.
    /// </summary>
    public class WidgetCall : UccDragDropControl, InterfaceWidget
    {
        #region Private Member

        /// <summary>
        /// Used for drag-and-drop actions and passed to every egg; set to null in Dispose, so
        /// nothing that uses it may run after disposal.
        /// </summary>
        private UccServerConnection m_serverConnection;
        private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Shared counter: each new widget takes the current value and advances it, so widgets are
        /// numbered 1, 2, 3… in creation order; the number only appears in log output and through
        /// WidgetNo.
        /// </summary>
        private static int m_nextWidgetCallId = 1;
        private readonly int m_widgetCallId = m_nextWidgetCallId++;
        private FormMain m_mainForm;
        private DevExpress.XtraBars.BarManager m_barManager;
        private WidgetCallmanager m_callManager;
        /// <summary>
        /// Hash of the last message TraceCallWidget wrote, used to drop an identical report; it
        /// starts at 0.
        /// </summary>
        private int m_lastLogMessageHash;

        /// <summary>
        /// Single child of the widget; its Controls order is the visual top-to-bottom order of
        /// caption, button bar, progress bar and eggs, and most layout code works by moving
        /// children to given indexes.
        /// </summary>
        private FlowLayoutPanel m_flowLayoutPanel;
        private Panel m_panelCaption;
        private LabelControl m_labelCallState;
        private LabelControl m_labelCallDuration;
        /// <summary>
        /// Incoming or outgoing icon rendered by CalculateCallStateVisualization and painted into
        /// the background by DrawBackground; null until the first rendering.
        /// </summary>
        private System.Drawing.Image m_callStateImage;
        private PictureBox m_pictureBoxMonitoring;
        private UccSprite m_spriteMonitoring;
        private UccSkinFormat m_formatCallControl;
        /// <summary>
        /// Eggs in display order; index 0 is treated as the first (base) call by
        /// CalculateCombinedCallState.
        /// </summary>
        private readonly List<VisualCallEgg> m_visualCallEggs;
        /// <summary>
        /// Lookup from call id to egg, holding the same eggs as m_visualCallEggs; every add,
        /// insert, remove and id change updates both so they never disagree.
        /// </summary>
        private Dictionary<string, VisualCallEgg> m_callEggDictionary;
        /// <summary>
        /// Scaled pen width for the border; DrawBackground also shrinks the fill rectangle by this
        /// amount.
        /// </summary>
        private int m_borderWidth = UccSkinManager.UpScale(1, true);
        /// <summary>
        /// Call id the button bar belongs to by default; it starts as the first call's id, moves to
        /// the first remaining egg if that call is removed, and follows id changes in UpdateCallId.
        /// </summary>
        private string m_primaryUciCallId;
        private VisualCallButtonBar m_callButtonBar;
        private bool m_buttonBarIsVisible;
        /// <summary>
        /// Call id whose egg the button bar sits below when the position is
        /// ButtonBarBelowReferenceCall; empty for the other positions.
        /// </summary>
        private string m_buttonBarReferenceCallId = string.Empty;
        private ButtonBarPosition m_buttonBarPos = ButtonBarPosition.ButtonBarBottom;
        private VisualCcbsProgress m_progressBar;
        /// <summary>
        /// Tracks whether the progress bar is in the flow panel, so ShowProgressbar can tell the
        /// caller whether anything changed.
        /// </summary>
        private bool m_progressBarVisible;
        /// <summary>
        /// Combined state of the whole widget, not of one egg; it feeds the caption text, the
        /// duration timer, the recording sprite and the drag-and-drop rules.
        /// </summary>
        private UccCall m_lastCallEventParams;

        internal string ConferenceRoomId { get; private set; } = string.Empty;
        internal string OwnConferenceCallId { get; private set; } = string.Empty;
        internal string m_multiUserChatSessionId = string.Empty;
        /// <summary>
        /// Last visibility seen by WidgetCall_VisibleChanged, so that handler reacts only to real
        /// changes.
        /// </summary>
        private bool m_isVisible;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timerCallDuration;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the child controls in display order (caption panel first, then button bar), then
        /// adds the first call through AddCall. Everything AddCall reaches must exist before that
        /// call: the skin format for DrawBackground, the progress bar object and m_primaryUciCallId
        /// for layout and combined-state code.
        /// </summary>
        public WidgetCall(UccCall newCallEventParams, UccServerConnection serverConnection, FormMain mainWindow, BarManager barManager, WidgetCallmanager callManager)
        {
            m_serverConnection = serverConnection;
            m_mainForm = mainWindow;
            m_barManager = barManager;
            
            m_callManager = callManager;

            m_visualCallEggs = new List<VisualCallEgg>();
            m_callEggDictionary = new Dictionary<string, VisualCallEgg>();

            // Must be called in constructor
            InitializeComponent();

            m_logger.Trace("Widget No. {0} created.", m_widgetCallId);

            // The panel takes its width from the widget, which InitializeComponent has already set
            // to 304.
            m_flowLayoutPanel = new FlowLayoutPanel
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left,
                Width = Width,
                Location = new Point(0, 0),
                BackColor = Color.Transparent
            };

            Controls.Add(m_flowLayoutPanel);

            m_panelCaption = new Panel
            {
                Width = Width,
                Height = UccSkinManager.UpScale(21, true),
                Margin = new Padding(0),
                BackColor = Color.Transparent
            };

            m_flowLayoutPanel.Controls.Add(m_panelCaption);

            m_labelCallState = new LabelControl
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Left,
                Location = UccSkinManager.UpScalePoint(29, 1),
            };

            m_panelCaption.Controls.Add(m_labelCallState);
            m_labelCallState.Appearance.BackColor = Color.Transparent;

            // Hidden until the combined state reports recording; it sits 78 scaled pixels left of
            // the caption's right edge, and ShowCallDuration later re-anchors it next to the
            // duration label.
            m_pictureBoxMonitoring = new PictureBox
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                Visible = false,
                Size = UccSkinManager.UpScaleSize(18, 18, true),
                Location = new Point(m_panelCaption.Width - UccSkinManager.UpScale(78, true), UccSkinManager.UpScale(1, true))
            };
            m_panelCaption.Controls.Add(m_pictureBoxMonitoring);

            m_labelCallDuration = new LabelControl
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Right,
                Location = UccSkinManager.UpScalePoint(29, 1),
                Visible = false
            };

            m_panelCaption.Controls.Add(m_labelCallDuration);
            m_labelCallDuration.Appearance.BackColor = Color.Transparent;

            // The sprite raises DrawSprite once per frame, 200 ms apart;
            // SpriteMonitoring_OnDrawSpriteFrame puts each frame into the picture box. ApplySkin
            // supplies the frames.
            m_spriteMonitoring = new UccSprite();
            m_spriteMonitoring.DrawSprite += SpriteMonitoring_OnDrawSpriteFrame;
            m_spriteMonitoring.FrameDuration = 200;

            m_callButtonBar = new VisualCallButtonBar(newCallEventParams, serverConnection, mainWindow, barManager, this);
            m_flowLayoutPanel.Controls.Add(m_callButtonBar);

            // Created hidden and not yet parented; ShowProgressbar adds it to the flow panel only
            // while a lone call is parked.
            m_progressBar = new VisualCcbsProgress
            {
                Visible = false,
                LabelText = UccUtils.GetString("CallManagerLabelAutomaticRedialInProgress")
            };

            m_formatCallControl = UccSkinManager.GetFormat("CallManager", "CallControl");

            // Set before AddCall because the combined-state and layout code it triggers look up
            // the primary call by this id.
            m_primaryUciCallId = newCallEventParams.UciCallId;

            // AddCall reports through this flag, but the constructor has no caller to pass it on
            // to, so the value is discarded.
            bool combinedCallStateChanged = false;
            AddCall(newCallEventParams, ref combinedCallStateChanged);

            // Starts the visibility tracker at the current value so the first VisibleChanged event
            // is compared against a real state.
            m_isVisible = Visible;
            VisibleChanged += WidgetCall_VisibleChanged;
        }
    
        /// <summary>
        /// Runs once the control is loaded: drag-and-drop is registered, and the layout and skin
        /// are computed against the final size.
        /// </summary>
        private void WidgetCall_Load(object sender, EventArgs e)
        {
            InitializeDragDrop(true);

            CalculateLayout();
            ApplySkin();
        }

        /// <summary>
        /// Tears the widget down: it detaches event handlers, disposes every egg and child control,
        /// releases the recording frame and destroys the window handle. Any exception on the way is
        /// swallowed so that base.Dispose always runs afterwards.
        /// </summary>
        public void Dispose()
        {
            try
            {
                m_logger.Trace("Widget No. {0} disposed.", m_widgetCallId);

                m_serverConnection = null;
                m_mainForm = null;
                m_barManager = null;

                m_callManager = null;

                // Detached before the sprite is stopped and disposed so no further frame reaches a
                // half-destroyed widget.
                m_spriteMonitoring.DrawSprite -= SpriteMonitoring_OnDrawSpriteFrame;
                VisibleChanged -= WidgetCall_VisibleChanged;

                if (m_visualCallEggs.Count > 0)
                {
                    foreach (VisualCallEgg visualCallEgg in m_visualCallEggs)
                    {
                        visualCallEgg.Dispose();
                    }

                    m_visualCallEggs.Clear();
                }

                UnInitializeDragDrop(true);

                timerCallDuration.Stop();

                m_labelCallState.Dispose();
                m_labelCallDuration.Dispose();
                m_spriteMonitoring.StopAnimation();
                m_spriteMonitoring.Dispose();

                // The current recording frame is taken out of the picture box before it is
                // disposed, so the box never holds a disposed image.
                if (m_pictureBoxMonitoring.Image != null)
                {
                    var img = m_pictureBoxMonitoring.Image;
                    m_pictureBoxMonitoring.Image = null;
                    img.Dispose();
                }

                m_pictureBoxMonitoring.Dispose();
                m_panelCaption.Dispose();
                m_callButtonBar.Dispose();
                m_callButtonBar = null;
                m_progressBar.Dispose();
                m_flowLayoutPanel.Dispose();
                m_callEggDictionary.Clear();
                m_callEggDictionary = null;

                m_labelCallState = null;
                m_pictureBoxMonitoring = null;
                m_labelCallDuration = null;
                m_spriteMonitoring = null;
                m_panelCaption = null;
                m_callButtonBar = null;
                m_progressBar = null;
                m_flowLayoutPanel = null;

                DestroyHandle();
            }
            catch (Exception)
            {
            }

            base.Dispose();
        }

        /// <summary>
        /// Designer-style override that disposes the container owning timerCallDuration, then lets
        /// the base class release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the one-second duration timer and sets the initial 304x100 size; CalculateLayout
        /// later replaces the height with the sum of the children's heights.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            timerCallDuration = new System.Windows.Forms.Timer(components);
            SuspendLayout();

            timerCallDuration.Interval = 1000;
            timerCallDuration.Tick += timerCallDuration_Tick;

            AutoScaleMode = AutoScaleMode.None;
            DoubleBuffered = true;
            Name = "WidgetCall";
            Size = new Size(304, 100);
            Load += WidgetCall_Load;

            ResumeLayout(false);
        }

        /// <summary>
        /// Only a change to visible triggers a relayout; repeated events with the same value and
        /// changes to hidden return early.
        /// </summary>
        private void WidgetCall_VisibleChanged(object sender, EventArgs e)
        {
            if (m_isVisible == Visible)
            {
                return;
            }

            m_isVisible = Visible;

            if (!m_isVisible)
            {
                return;
            }

            // Re-calculate layout of call eggs to
            // avoid problems with video panel,
            // see FormMain.VideoPanel.LastVisibleChanged
            CalculateLayout();
        }

        // No double buffering flag makes widget movement smoother
        protected override CreateParams CreateParams
        {
            get
            {
                // WS_EX_COMPOSITED makes Windows paint the window and all its children
                // bottom-to-top into one off-screen buffer.
                var cp = base.CreateParams;
                cp.Style &= ~0x02000000; // Turn off WS_CLIPCHILDREN
                cp.ExStyle |= 0x02000000;  // Turn on WS_EX_COMPOSITED
                return cp;
            }
        }

        #endregion

        /// <summary>
        /// Fixed identification used by the InterfaceWidget contract.
        /// </summary>
        public WidgetTypes WidgetType
        {
            get
            {
                return WidgetTypes.WidgetCall;
            }
        }

        /// <summary>
        /// Combined state from the last CalculateCombinedCallState run; when several eggs are
        /// present it may come from the consultation call rather than the first call.
        /// </summary>
        public UccCall LastCallEventParams
        {
            get
            {
                return m_lastCallEventParams;
            }
        }

        internal string PrimaryUciCallId
        {
            get
            {
                return m_primaryUciCallId;
            }
        }

        #region Progressbar

        internal int WidgetNo
        {
            get
            {
                return m_widgetCallId;
            }
        }

        #endregion

        #region Show / Hide

        /// <summary>
        /// Adds or removes the automatic-redial progress bar. progressBarChanged is set to false
        /// when the requested state equals the current one and to true otherwise, so the caller can
        /// decide whether a relayout is needed; this method does not relayout itself.
        /// </summary>
        public void ShowProgressbar(bool show, ref bool progressBarChanged)
        {
            if (show == m_progressBarVisible)
            {
                progressBarChanged = false;
                return;
            }

            progressBarChanged = true;

            if (show)
            {
                if (m_progressBarVisible)
                {
                    return;
                }

                m_progressBarVisible = true;

                // Matches the widget width before the bar is placed, because it is parked outside
                // the panel while hidden and may have missed resizes.
                m_progressBar.Width = Width;

                if (!m_flowLayoutPanel.Controls.Contains(m_progressBar))
                {
                    m_flowLayoutPanel.Controls.Add(m_progressBar);
                }

                // Progress bar behind call button bar but before call egg to avoid refraction
                m_flowLayoutPanel.Controls.SetChildIndex(m_progressBar, m_visualCallEggs.Count + 1);

                m_progressBar.Visible = true;

                // The bar lays out its own contents; the widget height is updated by the caller's
                // CalculateLayout.
                m_progressBar.CalculateLayout();
            }
            else
            {
                if (!m_progressBarVisible)
                {
                    return;
                }

                m_progressBarVisible = false;

                m_progressBar.Visible = true;

                if (m_flowLayoutPanel.Controls.Contains(m_progressBar))
                {
                    m_flowLayoutPanel.Controls.Remove(m_progressBar);
                }
            }
        }

        #endregion

        #region Layout

        /// <summary>
        /// An egg calls this when its video panel appears or disappears: the widget resizes first,
        /// then the manager is told so it can rearrange the widgets; the null check covers a widget
        /// that has already been disposed.
        /// </summary>
        internal void OnVideoPanelAddedOrRemovedFromCallEgg()
        {
            CalculateLayout();

            m_callManager?.OnVideoPanelAddedOrRemovedFromCallEgg();
        }

        /// <summary>
        /// Re-derives every size and position from the current width and scale, reorders the flow
        /// panel children for the button bar position, sets the widget height to the sum of the
        /// visible children and repaints the background. Call it after any change in eggs, widths,
        /// scale or button bar position.
        /// </summary>
        public void CalculateLayout()
        {
            // Recomputed on every layout so a change in scaling also changes the border pen width.
            m_borderWidth = UccSkinManager.UpScale(1, true);

            m_flowLayoutPanel.Width = Width;
            m_panelCaption.Width = Width;

            m_pictureBoxMonitoring.Location = new Point(m_panelCaption.Width - UccSkinManager.UpScale(78, true), UccSkinManager.UpScale(1, true));
            m_pictureBoxMonitoring.Size = UccSkinManager.UpScaleSize(18, 18, true);

            m_panelCaption.Height = UccSkinManager.UpScale(21, true);
            m_labelCallState.Location = UccSkinManager.UpScalePoint(29, 1);
            m_labelCallDuration.Location = UccSkinManager.UpScalePoint(29, 1);

            m_callButtonBar.Width = Width;

            // The progress bar is resized and re-indexed only while shown, since it is not in the
            // panel otherwise.
            if (m_progressBarVisible)
            {
                m_progressBar.Width = Width;

                // Progress bar behind call button bar but before call egg to avoid refraction
                m_flowLayoutPanel.Controls.SetChildIndex(m_progressBar, m_visualCallEggs.Count + 1);

                m_progressBar.Visible = true;

                m_progressBar.CalculateLayout();
            }

            // The caption is always placed at index 0 or, with the bar on top, at index 1. For the
            // positions below a call, the bar index is the egg's list position plus 2: if the eggs
            // follow the caption directly, the egg at list index 0 is child 1, so the bar goes to
            // child 2. If the wanted call is not found, the index becomes Count+1 and the bar ends
            // up after the last egg.
            switch (m_buttonBarPos)
            {
                // With the bar hidden it adds no height, because m_buttonBarIsVisible is false in
                // the sum below.
                case ButtonBarPosition.ButtonBarOff:
                    m_callButtonBar.Visible = false;
                    m_buttonBarIsVisible = false;
                    m_flowLayoutPanel.Controls.SetChildIndex(m_panelCaption, 0);
                    break;
                case ButtonBarPosition.ButtonBarTop:
                    m_callButtonBar.Visible = true;
                    m_buttonBarIsVisible = true;
                    m_flowLayoutPanel.Controls.SetChildIndex(m_callButtonBar, 0);
                    m_callButtonBar.CalculateLayout();
                    m_flowLayoutPanel.Controls.SetChildIndex(m_panelCaption, 1);
                    break;
                case ButtonBarPosition.ButtonBarBelowPrimaryCall:
                    m_callButtonBar.Visible = true;
                    m_buttonBarIsVisible = true;
                    var index = m_visualCallEggs.Count;
                    for (int count = 0; count < m_visualCallEggs.Count; count++)
                    {
                        if (m_visualCallEggs[count].LastCallEventParams.UciCallId == m_primaryUciCallId)
                        {
                            index = count + 1;
                            break;
                        }
                    }
                    m_flowLayoutPanel.Controls.SetChildIndex(m_callButtonBar, index + 1);
                    m_callButtonBar.CalculateLayout();
                    m_flowLayoutPanel.Controls.SetChildIndex(m_panelCaption, 0);
                    break;
                case ButtonBarPosition.ButtonBarBelowReferenceCall:
                    {
                        m_callButtonBar.Visible = true;
                        m_buttonBarIsVisible = true;
                        var refIndex = m_visualCallEggs.Count;
                        for (int count = 0; count < m_visualCallEggs.Count; count++)
                        {
                            if (m_visualCallEggs[count].LastCallEventParams.UciCallId == m_buttonBarReferenceCallId)
                            {
                                refIndex = count + 1;
                                break;
                            }
                        }
                        m_flowLayoutPanel.Controls.SetChildIndex(m_callButtonBar, refIndex + 1);
                        m_callButtonBar.CalculateLayout();
                        m_flowLayoutPanel.Controls.SetChildIndex(m_panelCaption, 0);
                        break;
                    }
                // ButtonBarBottom and any other value place the bar as the last child.
                default:
                    m_callButtonBar.Visible = true;
                    m_buttonBarIsVisible = true;
                    m_flowLayoutPanel.Controls.SetChildIndex(m_callButtonBar, m_flowLayoutPanel.Controls.Count - 1);
                    m_callButtonBar.CalculateLayout();
                    m_flowLayoutPanel.Controls.SetChildIndex(m_panelCaption, 0);
                    break;
            }
          
            // Example: a caption of 21, a bar of 30 and two eggs of 60 each give 21 + 30 + 120 =
            // 171 pixels; the progress bar adds its height only while shown.
            var totalHeight = m_panelCaption.Height;

            if (m_buttonBarIsVisible)
            {
                totalHeight += m_callButtonBar.Height;
            }

            if (m_progressBarVisible)
            {
                totalHeight += m_progressBar.Height;
            }
            
            foreach (VisualCallEgg visualCallEgg in m_visualCallEggs)
            {
                // Each egg gets the widget width and lays itself out before its height is read, so
                // the total reflects the new size.
                visualCallEgg.Width = Width;
                visualCallEgg.CalculateLayout();
                totalHeight += visualCallEgg.Height;
            }

            // Both the panel and the widget take the total height; DrawBackground then renders for
            // the new client size.
            m_flowLayoutPanel.Height = totalHeight;
            Height = totalHeight;

            DrawBackground();
        }

        /// <summary>
        /// Stores a new bar position and reference call and relayouts; an identical pair returns at
        /// once. CalculateCombinedCallState calls this on every run, and the early return keeps
        /// unchanged runs from relaying out.
        /// </summary>
        internal void SetButtonBarPosition(ButtonBarPosition position, string referenceCall)
        {
            if (position == m_buttonBarPos && referenceCall == m_buttonBarReferenceCallId)
            {
                return;
            }

            m_buttonBarPos = position;
            m_buttonBarReferenceCallId = referenceCall;

            CalculateLayout();
        }

        #endregion

        #region Conference

        /// <summary>
        /// Linked calls share the same conference room and can be used for different purposes.
        /// </summary>
        /// <param name="roomId"></param>
        /// <param name="uciCallId">Call in this widget (e.g. master, slave, conference or peer call)</param>
        /// <param name="iAmTheConferenceAdmin">If not the conference admin, the client will follow the conference only.</param>
        internal void LinkToConferenceRoom(string roomId, string uciCallId, bool iAmTheConferenceAdmin)
        {
            m_logger.Trace("Widget No. {0}, {1}, {2}, is Admin: {3}", m_widgetCallId, roomId, uciCallId, iAmTheConferenceAdmin);

            ConferenceRoomId = roomId;
            OwnConferenceCallId = uciCallId;
            IsConferenceAdmin = iAmTheConferenceAdmin;
            IsLinkedToConferenceRoom = true;
        }

        /// <summary>
        /// Checked by AddConferenceCall when creating eggs and by the drag-and-drop rules for
        /// conference actions.
        /// </summary>
        internal bool IsConferenceAdmin { get; private set; }

        internal bool IsLinkedToConferenceRoom { get; private set; }

        /// <summary>
        /// Collects the peer ids of the conference participants shown in this widget. The list is
        /// empty when the widget is not linked to a room, and it skips the own conference egg and
        /// participants whose id is empty.
        /// </summary>
        internal List<string> GetConferencePeerJabberIds()
        {
            var jabberIds = new List<string>();

            if (IsLinkedToConferenceRoom)
            {
                foreach (var item in m_visualCallEggs)
                {
                    if (!item.IsOwnConferenceCall)
                    {
                        var id = item.LastConferenceCallEventParams.PeerJabberId;

                        if (!string.IsNullOrEmpty(id))
                        {
                            jabberIds.Add(id);
                        }
                    }
                }
            }

            return jabberIds;
        }

        #endregion

        #region Logging

        /// <summary>
        /// Writes a report of the widget's children to the log when trace logging is on. The report
        /// is skipped when its string hash equals that of the previous report, so repeated calls
        /// with an unchanged widget log only once. Errors are swallowed.
        /// </summary>
        internal void TraceCallWidget()
        {
            try
            {
                if (!m_logger.IsTraceEnabled)
                {
                    return;
                }

                var builder = new System.Text.StringBuilder();
                TraceCallWidget(builder);

                // Filter logging output, avoid the same logging multiple times
                var message = builder.ToString();

                var hash = message.GetHashCode();
                if (hash == m_lastLogMessageHash)
                {
                    return;
                }
                m_lastLogMessageHash = hash;

                // Written at Info level even though the method only runs when trace logging is on.
                m_logger.Info(message);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Appends one line per child in panel order: the button bar, own conference calls (call
        /// plus conference data), conference participants and plain calls; the caption and progress
        /// bar are not listed. Errors are swallowed so a half-built widget cannot break logging.
        /// </summary>
        internal void TraceCallWidget(System.Text.StringBuilder builder)
        {
            try
            {
                builder.AppendLine();
                // Begins with the widget number and the combined call state.
                builder.AppendLine(string.Format("Widget No. {0}, {1}", m_widgetCallId, m_lastCallEventParams.CallState));

                if (IsLinkedToConferenceRoom)
                {
                    m_logger.Trace("Conference room: " + ConferenceRoomId);
                }

                foreach (var control in m_flowLayoutPanel.Controls)
                {
                    var child = control as VisualCallEgg;

                    if (child == null)
                    {
                        if (control is VisualCallButtonBar)
                        {
                            builder.AppendLine("Call button bar");
                        }
                    }
                    else
                    {
                        if (child.IsOwnConferenceCall)
                        {
                            builder.AppendLine(string.Format("Own conference call    {0}, {1}, {2} / {3}", child.LastCallEventParams.UciCallId, child.LastCallEventParams.CallState, child.LastCallEventParams.PeerName, child.LastCallEventParams.PeerNumber));
                            builder.AppendLine("                       " + child.LastConferenceCallEventParams.UciCallId + ", " + child.LastConferenceCallEventParams.Name + " / " + child.LastConferenceCallEventParams.Number);
                        }
                        else if (child.IsConferenceCall)
                        {
                            builder.AppendLine("Conference participant " + child.LastConferenceCallEventParams.UciCallId + ", " + child.LastConferenceCallEventParams.Name + " / " + child.LastConferenceCallEventParams.Number);
                        }
                        else
                        {
                            builder.AppendLine(string.Format("Call {0}, {1}, {2} / {3}", child.LastCallEventParams.UciCallId, child.LastCallEventParams.CallState, child.LastCallEventParams.PeerName, child.LastCallEventParams.PeerNumber));
                        }
                    }
                }

                builder.AppendLine();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Skin

        /// <summary>
        /// Reloads the skin format, rebuilds the eight recording sprite frames at the current scale
        /// and reskins the eggs and the button bar. It then refreshes the state icon, the
        /// background and the duration label so they pick up the new colors and sizes.
        /// </summary>
        public void ApplySkin()
        {
            m_formatCallControl = UccSkinManager.GetFormat("CallManager", "CallControl");

            // Old frames are cleared first so a repeated skin change does not pile up extra
            // frames.
            m_spriteMonitoring.ClearFrames();

            for (var count = 1; count <= 8; count++)
            {
                m_spriteMonitoring.AddFrame(UccSkinManager.RenderSvg("CallManager", string.Format("sprite-recording_{0}.svg", count), UccSkinManager.UpScaleSize(18, 18, true), false));
            }

            m_pictureBoxMonitoring.BackColor = m_formatCallControl.BackColor;

            foreach (VisualCallEgg visualCallEgg in m_visualCallEggs)
            {
                visualCallEgg.ApplySkin();
            }

            m_callButtonBar.ApplySkin();

            CalculateCallStateVisualization();

            DrawBackground();

            ShowCallDuration();
        }

        #endregion

        #region Call State

        /// <summary>
        /// Appends an egg for a new call at the end of both collections and the panel, then
        /// recomputes the combined state and the layout. A call id that is already present is
        /// ignored without touching combinedCallStateChanged.
        /// </summary>
        internal void AddCall(UccCall callEventParams, ref bool combinedCallStateChanged)
        {
            m_logger.Trace("Widget No. {1}. Add call {0}", callEventParams.UciCallId, m_widgetCallId);

            // CCBS CC_PARKED comes twice, ignore duplicated id
            if (m_callEggDictionary.ContainsKey(callEventParams.UciCallId))
            {
                m_logger.Trace("Call widget already contains call with id {0}", callEventParams.UciCallId);
                return;
            }

            var visualCallEgg = new VisualCallEgg(callEventParams, m_serverConnection, m_mainForm, m_barManager, this);
            m_flowLayoutPanel.Controls.Add(visualCallEgg);
            m_visualCallEggs.Add(visualCallEgg);
            m_callEggDictionary[callEventParams.UciCallId] = visualCallEgg;

            // Adding an egg always counts as a change of the combined state for the caller,
            // whatever the recomputation finds.
            combinedCallStateChanged = true;
            CalculateCombinedCallState(ref combinedCallStateChanged);

            CalculateLayout();
        }

        /// <summary>
        /// Places an egg directly before or after the egg of referenceCallId, keeping the panel
        /// order and the list order in step. An id that is already present is removed first, so the
        /// call is replaced rather than doubled. When the reference call is not in this widget, the
        /// call is appended as in AddCall.
        /// </summary>
        internal void InsertCall(UccCall callEventParams, string referenceCallId, bool beforeReferenceCall, ref bool combinedCallStateChanged)
        {
            m_logger.Trace("Insert call {0} {1} call {2} in widget {3}", callEventParams.UciCallId, beforeReferenceCall ? "before" : "after", referenceCallId, m_widgetCallId);

            // CCBS CC_PARKED comes twice, ignore duplicated id
            if (m_callEggDictionary.ContainsKey(callEventParams.UciCallId))
            {
                m_logger.Trace("Call widget already contains call with id {0}", callEventParams.UciCallId);

                // Replace call
                bool wasLastCall = false;
                bool removedCallStateChanged = false;
                // Results of the removal are not passed on; the insert below reports the change
                // itself.
                RemoveCall(callEventParams.UciCallId, out wasLastCall, ref removedCallStateChanged);
            }

            var index = m_visualCallEggs.FindIndex(delegate(VisualCallEgg item)
            {
                return item.LastCallEventParams.UciCallId == referenceCallId;
            });

            if (index == -1)
            {
                AddCall(callEventParams, ref combinedCallStateChanged);
                return;
            }

            var reference = m_visualCallEggs[index];
            // The panel index of the reference egg differs from its list index because the caption
            // and the bar sit in the same panel. Example: reference at child 3 and list index 2;
            // inserting after it puts the new egg at child 4 and list index 3.
            var childIndex = m_flowLayoutPanel.Controls.GetChildIndex(reference);

            var visualCallEgg = new VisualCallEgg(callEventParams, m_serverConnection, m_mainForm, m_barManager, this);
            m_flowLayoutPanel.Controls.Add(visualCallEgg);

            m_flowLayoutPanel.Controls.SetChildIndex(visualCallEgg, beforeReferenceCall ? childIndex : childIndex + 1);
            m_visualCallEggs.Insert(beforeReferenceCall ? index : index + 1, visualCallEgg);
            m_callEggDictionary[callEventParams.UciCallId] = visualCallEgg;

            combinedCallStateChanged = true;

            CalculateCombinedCallState(ref combinedCallStateChanged);

            CalculateLayout();
        }

        /// <summary>
        /// Like AddCall, but for a conference participant: the egg also gets the admin flag, and
        /// the button bar is refreshed afterwards.
        /// </summary>
        internal void AddConferenceCall(UccConferenceCall conferenceCall, ref bool combinedCallStateChanged)
        {
            m_logger.Trace("Widget No. {1}. Add conference call {0}", conferenceCall.UciCallId, m_widgetCallId);

            // CCBS CC_PARKED comes twice, ignore duplicated id
            if (m_callEggDictionary.ContainsKey(conferenceCall.UciCallId))
            {
                m_logger.Trace("Call widget already contains call with id {0}", conferenceCall.UciCallId);
                return;
            }

            var visualCallEgg = new VisualCallEgg(conferenceCall, m_serverConnection, m_mainForm, m_barManager, this, IsConferenceAdmin);

            m_flowLayoutPanel.Controls.Add(visualCallEgg);

            combinedCallStateChanged = true;

            m_visualCallEggs.Add(visualCallEgg);
            m_callEggDictionary[conferenceCall.UciCallId] = visualCallEgg;

            CalculateCombinedCallState(ref combinedCallStateChanged);

            CalculateLayout();

            m_callButtonBar.UpdateButtonBar();
        }

        /// <summary>
        /// Forwards a participant update to its egg and lets the egg report whether the combined
        /// state changed; an unknown participant is added instead.
        /// </summary>
        internal void UpdateConferenceCall(UccConferenceCall conferenceCall, ref bool combinedCallStateChanged)
        {
            if (!m_callEggDictionary.TryGetValue(conferenceCall.UciCallId, out VisualCallEgg visualCallEgg))
            {
                AddConferenceCall(conferenceCall, ref combinedCallStateChanged);
                return;
            }

            visualCallEgg.UpdateConferenceCallState(conferenceCall, ref combinedCallStateChanged);

            CalculateCombinedCallState(ref combinedCallStateChanged);
        }

        /// <summary>
        /// Removes a participant egg like any call, then refreshes the button bar.
        /// </summary>
        internal void RemoveConferenceCall(string uciCallId, out bool wasLastCall, ref bool combinedCallStateChanged)
        {
            m_logger.Trace("Widget No. {1}. Remove conference call {0}", uciCallId, m_widgetCallId);

            RemoveCall(uciCallId, out wasLastCall, ref combinedCallStateChanged);
            m_callButtonBar.UpdateButtonBar();
        }

        /// <summary>
        /// Removes the egg for uciCallId, if present, and disposes it after the main form has
        /// handled its close. wasLastCall is true when no egg remains or when every remaining egg
        /// has an empty call id; in that case the owner is expected to remove the widget. An
        /// unknown id changes nothing but still leads to a recomputation while eggs remain.
        /// </summary>
        internal void RemoveCall(string uciCallId, out bool wasLastCall, ref bool combinedCallStateChanged)
        {
            m_logger.Trace("Widget No. {1}. Remove call {0}", uciCallId, m_widgetCallId);

            wasLastCall = false;

            if (m_callEggDictionary.TryGetValue(uciCallId, out VisualCallEgg visualCallEgg))
            {
                m_visualCallEggs.Remove(visualCallEgg);
                m_flowLayoutPanel.Controls.Remove(visualCallEgg);
                m_callEggDictionary.Remove(uciCallId);

                // The main form is notified while the egg is still alive and before it is
                // disposed.
                m_mainForm.TriggerCallUrlActionOnCallEggClose(visualCallEgg);

                visualCallEgg.Dispose();

                combinedCallStateChanged = true;
            }

            // Are there any remaining, meaningful call eggs?
            if (m_visualCallEggs.Count > 0)
            {
                // The first remaining egg becomes primary, so the button bar position logic always
                // has a call to refer to.
                if (m_primaryUciCallId == uciCallId)
                {
                    m_primaryUciCallId = m_visualCallEggs[0].LastCallEventParams.UciCallId;
                }

                bool callWidgetEmpty = true;

                foreach (var item in m_visualCallEggs)
                {
                    if (!string.IsNullOrEmpty(item.LastCallEventParams.UciCallId))
                    {
                        callWidgetEmpty = false;
                        break;
                    }
                }

                if (callWidgetEmpty)
                {
                    wasLastCall = true;
                    m_logger.Trace("Removed last non-conference-peer call from widget");
                }
            }
            else
            {
                m_primaryUciCallId = string.Empty;

                m_logger.Trace("Removed last call from widget");
                wasLastCall = true;
                // No call eggs remaining, caller (CallManager) has to delete us
                return;
            }

            // Skipped when the last egg has gone, because the widget is about to be removed and
            // the combined-state code needs at least one egg.
            CalculateCombinedCallState(ref combinedCallStateChanged);

            CalculateLayout();

            m_logger.Trace("Done");
        }

        /// <summary>
        /// Switches a call to a new id: the primary id and the button bar follow when the old id
        /// was primary, and the egg is re-keyed in the lookup. Only the dictionary key changes; the
        /// list position and panel order stay the same.
        /// </summary>
        internal void UpdateCallId(string oldCallId, string newCallId)
        {
            m_logger.Trace("Widget No. {2}. Change call id {0} to {1}", oldCallId, newCallId, m_widgetCallId);

            if (oldCallId == m_primaryUciCallId)
            {
                m_primaryUciCallId = newCallId;
                m_callButtonBar.UpdateCallId(newCallId);
            }

            VisualCallEgg visualCallEgg = null;

            if (!m_callEggDictionary.TryGetValue(oldCallId, out visualCallEgg))
            {
                return;
            }

            visualCallEgg.UpdateCallId(oldCallId, newCallId);

            m_callEggDictionary.Remove(oldCallId);
            m_callEggDictionary[newCallId] = visualCallEgg;
        }

        /// <summary>
        /// Forwards a call event to its egg, then updates the widget around it. The layout is
        /// recomputed only when the egg's height changed or the progress bar appeared or
        /// disappeared, so ordinary state changes avoid a full relayout. An event for an unknown id
        /// still reaches the progress bar and combined-state steps.
        /// </summary>
        internal void UpdateCallState(UccCall callEventParams, ref bool combinedCallStateChanged)
        {
            var callChanged = false;
            var progressBarChanged = false;

            if (m_callEggDictionary.TryGetValue(callEventParams.UciCallId, out VisualCallEgg visualCallEgg))
            {
                var oldEggHeight = visualCallEgg.Height;

                visualCallEgg.UpdateCallState(callEventParams, ref combinedCallStateChanged);

                if (oldEggHeight != visualCallEgg.Height)
                {
                    callChanged = true;
                }
            }

            // The progress bar is shown only when the widget holds exactly one egg and this event
            // reports the parked state; any other event hides it.
            ShowProgressbar(m_visualCallEggs.Count == 1 && callEventParams.CallState == UccCallState.CallStateParked, ref progressBarChanged);

            if (callChanged | progressBarChanged)
            {
                CalculateLayout();
            }

            CalculateCombinedCallState(ref combinedCallStateChanged);

            // A consultation call points at the call it belongs to, so that call's egg redraws its
            // state icon as well.
            if (!string.IsNullOrEmpty(callEventParams.ReferenceCallForConsultation))
            {
                if (m_callEggDictionary.TryGetValue(callEventParams.ReferenceCallForConsultation, out VisualCallEgg referenceCallEgg))
                {
                    // Update consultation call egg's call state image to indicate that it belongs to the primary call
                    referenceCallEgg.CalculateCallStateVisualization();
                    referenceCallEgg.TriggerRePaint();
                }
            }
        }

        /// <summary>
        /// Hands a mouse click from a video window to the matching egg and relayouts only if the
        /// egg's height changed as a result.
        /// </summary>
        internal void OnVideoWindowMouseButton(UccCall callEventParams, int buttonIndex, bool buttonDown, int x, int y)
        {
            m_logger.Trace(callEventParams.UciCallId ?? "");

            VisualCallEgg visualCallEgg = null;
            var callChanged = false;

            if (m_callEggDictionary.TryGetValue(callEventParams.UciCallId, out visualCallEgg))
            {
                var oldEggHeight = visualCallEgg.Height;

                visualCallEgg.OnVideoWindowMouseButton(callEventParams, buttonIndex, buttonDown, x, y);

                if (oldEggHeight != visualCallEgg.Height)
                {
                    callChanged = true;
                }
            }

            if (!callChanged)
            {
                return;
            }

            CalculateLayout();
        }

        /// <summary>
        /// True only for a call of this widget whose last state is consult or conference consult;
        /// unknown ids give false.
        /// </summary>
        internal bool CanCallBeTransferredToConference(string uciCallId)
        {
            VisualCallEgg visualCallEgg = null;

            if (!m_callEggDictionary.TryGetValue(uciCallId, out visualCallEgg))
            {
                return false;
            }

            var callState = visualCallEgg.LastCallEventParams.CallState;

            if (callState == UccCallState.CallStateConsult || callState == UccCallState.CallStateConferenceConsult)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Folds all eggs into one state for the caption, the timer and the button bar. With one
        /// egg that egg's state is used, any consultation reference is cleared and the bar goes to
        /// the bottom. With several eggs, index 0 is the base call and the method looks for its
        /// consultation partner: first through a reference in either direction, otherwise the first
        /// candidate found. When a partner exists, the combined state is forced to consult and the
        /// bar is put under the call the user has to handle.
        /// </summary>
        private void CalculateCombinedCallState(ref bool combinedCallStateChanged)
        {
            if (m_visualCallEggs.Count == 0)
            {
                return;
            }

            UccCall combinedCallState;
            UccCall updatedCallState;

            if (m_visualCallEggs.Count == 1)
            {
                var visualCallEgg = m_visualCallEggs[0];

                if (visualCallEgg == null)
                {
                    return;
                }

                combinedCallState = visualCallEgg.LastCallEventParams;
                updatedCallState = visualCallEgg.LastCallEventParams;

                // Remove reference call for consultation data if necessary
                if (!string.IsNullOrEmpty(combinedCallState.ReferenceCallForConsultation))
                {
                    combinedCallState.ReferenceCallForConsultation = string.Empty;
                    updatedCallState.ReferenceCallForConsultation = string.Empty;
                }

                SetButtonBarPosition(ButtonBarPosition.ButtonBarBottom, string.Empty);
            }
            else
            {
                // m_visualCallEggs.Count > 1
                var firstVisualCallEgg = m_visualCallEggs[0];
                VisualCallEgg consultationCallEgg = null;

                bool callStateOkay = false;
                bool isConsultationCall = false;
                bool isConference = false;

                if (firstVisualCallEgg == null)
                {
                    return;
                }

                combinedCallState = firstVisualCallEgg.LastCallEventParams;
                updatedCallState = firstVisualCallEgg.LastCallEventParams;

                // An own conference call in first place means any non-conference egg is a possible
                // conference consultation; only callStateOkay is set in this branch, and
                // isConsultationCall stays false.
                if (firstVisualCallEgg.IsOwnConferenceCall)
                {
                    isConference = true;

                    var candidatesConsultation = new List<VisualCallEgg>();

                    foreach (var visualCallEgg in m_visualCallEggs)
                    {
                        if (!visualCallEgg.IsConferenceCall)
                        {
                            if (!string.IsNullOrEmpty(combinedCallState.ReferenceCallForConsultation))
                            {
                                if (combinedCallState.ReferenceCallForConsultation == visualCallEgg.LastCallEventParams.UciCallId)
                                {
                                    callStateOkay = true;
                                    consultationCallEgg = visualCallEgg;
                                    m_logger.Trace("Primary conference call has reference to this non-conference call -> Found conference consultation call: {0}", visualCallEgg.LastCallEventParams.UciCallId);
                                    break;
                                }
                            }

                            if (!string.IsNullOrEmpty(visualCallEgg.LastCallEventParams.ReferenceCallForConsultation))
                            {
                                if (combinedCallState.UciCallId == visualCallEgg.LastCallEventParams.ReferenceCallForConsultation)
                                {
                                    callStateOkay = true;
                                    consultationCallEgg = visualCallEgg;
                                    m_logger.Trace("Non-conference call has reference to primary conference call -> Found conference consultation call: {0}", visualCallEgg.LastCallEventParams.UciCallId);
                                    break;
                                }
                            }

                            m_logger.Warn("Found candidate for conference consultation call: {0}", visualCallEgg.LastCallEventParams.UciCallId);
                            candidatesConsultation.Add(visualCallEgg);
                        }
                    }

                    if (!callStateOkay && candidatesConsultation.Count > 0)
                    {
                        callStateOkay = true;
                        consultationCallEgg = candidatesConsultation[0];
                        m_logger.Trace("Assume that this is a consultation call: {0}", consultationCallEgg.LastCallEventParams.UciCallId);
                    }
                }
                else
                {
                    // The other eggs, compared by call id, are consultation candidates; only
                    // isConsultationCall is set in this branch.
                    var candidatesConsultation = new List<VisualCallEgg>();

                    foreach (var visualCallEgg in m_visualCallEggs)
                    {
                        if (visualCallEgg.LastCallEventParams.UciCallId != combinedCallState.UciCallId)
                        {
                            if (!string.IsNullOrEmpty(combinedCallState.ReferenceCallForConsultation))
                            {
                                if (combinedCallState.ReferenceCallForConsultation == visualCallEgg.LastCallEventParams.UciCallId)
                                {
                                    isConsultationCall = true;
                                    consultationCallEgg = visualCallEgg;
                                    m_logger.Trace("Primary call has reference to this call -> Found consultation call: {0}", visualCallEgg.LastCallEventParams.UciCallId);
                                    break;
                                }
                            }

                            if (!string.IsNullOrEmpty(visualCallEgg.LastCallEventParams.ReferenceCallForConsultation))
                            {
                                if (combinedCallState.UciCallId == visualCallEgg.LastCallEventParams.ReferenceCallForConsultation)
                                {
                                    isConsultationCall = true;
                                    consultationCallEgg = visualCallEgg;
                                    m_logger.Trace("This call has reference to primary call -> Found consultation call: {0}", visualCallEgg.LastCallEventParams.UciCallId);
                                    break;
                                }
                            }

                            m_logger.Warn("Found candidate for consultation call: {0}", visualCallEgg.LastCallEventParams.UciCallId);
                            candidatesConsultation.Add(visualCallEgg);
                        }
                    }

                    if (!isConsultationCall && candidatesConsultation.Count > 0)
                    {
                        isConsultationCall = true;
                        consultationCallEgg = candidatesConsultation[0];
                        m_logger.Trace("Assume that this is a consultation call: {0}", consultationCallEgg.LastCallEventParams.UciCallId);
                    }
                }

                if (callStateOkay && consultationCallEgg != null)
                {
                    // C-C-C conference consultation
                    m_logger.Trace("Conference consultation call scenario");

                    // A parked partner means the consultation is on hold, so the first call's
                    // state is shown. While the partner is outgoing or ringing, its state is shown
                    // with the first call's connect time, so the duration label keeps counting
                    // from the first call. In the remaining states the partner's own state is
                    // shown.
                    switch (consultationCallEgg.LastCallEventParams.CallState)
                    {
                        case UccCallState.CallStateParked:
                            combinedCallState = firstVisualCallEgg.LastCallEventParams;
                            updatedCallState = firstVisualCallEgg.LastCallEventParams;

                            // Lead user to the call he has to deal with
                            SetButtonBarPosition(ButtonBarPosition.ButtonBarBelowReferenceCall, firstVisualCallEgg.LastCallEventParams.UciCallId);
                            break;

                        case UccCallState.CallStateOutgoing:
                        case UccCallState.CallStateRinging:
                            combinedCallState = consultationCallEgg.LastCallEventParams;
                            combinedCallState.ConnectedTimestamp = firstVisualCallEgg.LastCallEventParams.ConnectedTimestamp;
                            updatedCallState = consultationCallEgg.LastCallEventParams;

                            // Lead user to the call he has to deal with
                            SetButtonBarPosition(ButtonBarPosition.ButtonBarBelowReferenceCall, consultationCallEgg.LastCallEventParams.UciCallId);
                            break;

                        case UccCallState.CallStateRingback:
                        case UccCallState.CallStateConnected:
                            combinedCallState = consultationCallEgg.LastCallEventParams;
                            updatedCallState = consultationCallEgg.LastCallEventParams;
                            SetButtonBarPosition(ButtonBarPosition.ButtonBarBelowReferenceCall, consultationCallEgg.LastCallEventParams.UciCallId);
                            break;

                        default:
                            combinedCallState = consultationCallEgg.LastCallEventParams;
                            updatedCallState = consultationCallEgg.LastCallEventParams;
                            SetButtonBarPosition(ButtonBarPosition.ButtonBarBelowReferenceCall, consultationCallEgg.LastCallEventParams.UciCallId);
                            break;
                    }

                    // Whichever egg supplied it, the combined state always reads consult in this
                    // scenario.
                    combinedCallState.CallState = UccCallState.CallStateConsult;
                }
                else if (isConsultationCall && consultationCallEgg != null)
                {
                    // C-A-A or C-C-C consultation
                    m_logger.Trace("Consultation call scenario");

                    switch (consultationCallEgg.LastCallEventParams.CallState)
                    {
                        // Same choice of source state as in the conference branch; in addition,
                        // the state handed to the button bar gets a consultation reference to the
                        // other call when it has none.
                        case UccCallState.CallStateParked:
                            combinedCallState = firstVisualCallEgg.LastCallEventParams;
                            updatedCallState = firstVisualCallEgg.LastCallEventParams;
                            // Lead user to the call he has to deal with
                            if (string.IsNullOrEmpty(updatedCallState.ReferenceCallForConsultation))
                            {
                                m_logger.Trace("Ensure that call button bar for primary call refers to consultation call");
                                updatedCallState.ReferenceCallForConsultation = consultationCallEgg.LastCallEventParams.UciCallId;
                            }
                            SetButtonBarPosition(ButtonBarPosition.ButtonBarBelowReferenceCall, firstVisualCallEgg.LastCallEventParams.UciCallId);
                            break;

                        case UccCallState.CallStateOutgoing:
                        case UccCallState.CallStateRinging:
                            combinedCallState = consultationCallEgg.LastCallEventParams;
                            combinedCallState.ConnectedTimestamp = firstVisualCallEgg.LastCallEventParams.ConnectedTimestamp;
                            updatedCallState = consultationCallEgg.LastCallEventParams;

                            if (string.IsNullOrEmpty(updatedCallState.ReferenceCallForConsultation))
                            {
                                m_logger.Trace("Ensure that call button bar for consultation call refers to primary call");
                                updatedCallState.ReferenceCallForConsultation = firstVisualCallEgg.LastCallEventParams.UciCallId;
                            }
                            // Lead user to the call he has to deal with
                            SetButtonBarPosition(ButtonBarPosition.ButtonBarBelowReferenceCall, consultationCallEgg.LastCallEventParams.UciCallId);
                            break;

                        case UccCallState.CallStateRingback:
                        case UccCallState.CallStateConnected:
                            combinedCallState = consultationCallEgg.LastCallEventParams;
                            updatedCallState = consultationCallEgg.LastCallEventParams;

                            if (string.IsNullOrEmpty(updatedCallState.ReferenceCallForConsultation))
                            {
                                m_logger.Trace("Ensure that call button bar for consultation call refers to primary call");
                                updatedCallState.ReferenceCallForConsultation = firstVisualCallEgg.LastCallEventParams.UciCallId;
                            }

                            SetButtonBarPosition(ButtonBarPosition.ButtonBarBelowReferenceCall, consultationCallEgg.LastCallEventParams.UciCallId);
                            break;

                        default:
                            combinedCallState = consultationCallEgg.LastCallEventParams;
                            updatedCallState = consultationCallEgg.LastCallEventParams;

                            if (string.IsNullOrEmpty(updatedCallState.ReferenceCallForConsultation))
                            {
                                m_logger.Trace("Ensure that call button bar for consultation call refers to primary call");
                                updatedCallState.ReferenceCallForConsultation = firstVisualCallEgg.LastCallEventParams.UciCallId;
                            }
                            SetButtonBarPosition(ButtonBarPosition.ButtonBarBelowReferenceCall, consultationCallEgg.LastCallEventParams.UciCallId);
                            break;
                    }

                    combinedCallState.CallState = UccCallState.CallStateConsult;
                }
                else if (isConference)
                {
                    SetButtonBarPosition(ButtonBarPosition.ButtonBarBottom, string.Empty);
                }
                else
                {
                    m_logger.Warn("Multiple calls in call widget but first call is neither related to consultation call nor conference");
                }
            }

            // The button bar gets updatedCallState, which can differ from the combined state, for
            // example by the forced consult state or by the filled-in reference.
            m_callButtonBar.UpdateCallState(updatedCallState, false);

            // The change flags compare against the previous combined state, so they have to be
            // computed before m_lastCallEventParams is replaced below.
            var callStateChanged = combinedCallState.CallState != m_lastCallEventParams.CallState;
            var isRecorderChanged = combinedCallState.IsRecorder != m_lastCallEventParams.IsRecorder;
            var avatarHashChanged = combinedCallState.AvatarHash != m_lastCallEventParams.AvatarHash;
            var textualInformationChanged =
              combinedCallState.PeerName != m_lastCallEventParams.PeerName ||
              combinedCallState.PeerNumber != m_lastCallEventParams.PeerNumber ||
              combinedCallState.OwnName != m_lastCallEventParams.OwnName ||
              combinedCallState.OwnNumber != m_lastCallEventParams.OwnNumber;

            if (callStateChanged)
            {
                combinedCallStateChanged = true;
            }

            m_lastCallEventParams = combinedCallState;

            // The duration timer runs only in states where a connect time is meaningful, such as
            // connected, conference or consult; any other state hides the label and stops the
            // timer.
            if (callStateChanged | isRecorderChanged | textualInformationChanged | avatarHashChanged)
            {
                switch (m_lastCallEventParams.CallState)
                {
                    case UccCallState.CallStateConnected:
                    case UccCallState.CallStateConferenceActive:
                    case UccCallState.CallStateLoginLogout:
                    case UccCallState.CallStateCCBS:
                    case UccCallState.CallStateConsult:
                    case UccCallState.CallStateConferenceConsult:
                    case UccCallState.CallStateConferenceInactive:
                        timerCallDuration.Start();
                        m_labelCallDuration.Visible = true;
                        break;

                    default:
                        m_labelCallDuration.Visible = false;
                        timerCallDuration.Stop();
                        break;
                }

                CalculateCallStateVisualization();

                DrawBackground();
            }

            // The recording animation follows IsRecorder: it starts with the picture box shown, or
            // stops with the box hidden and its last frame disposed.
            if (isRecorderChanged)
            {
                if (m_lastCallEventParams.IsRecorder)
                {
                    m_spriteMonitoring.StartAnimation();
                    m_pictureBoxMonitoring.Visible = true;
                }
                else
                {
                    m_spriteMonitoring.StopAnimation();
                    m_pictureBoxMonitoring.Visible = false;

                    if (m_pictureBoxMonitoring.Image != null)
                    {
                        var img = m_pictureBoxMonitoring.Image;
                        m_pictureBoxMonitoring.Image = null;
                        img.Dispose();
                    }
                }
            }

            // The caption text and the duration are refreshed on every run, even when no flag
            // changed.
            m_labelCallState.Text = GetCallStateText();
            ShowCallDuration();
        }

        /// <summary>
        /// Receives each animation frame and hands it to the UI thread through the main form.
        /// IsDisposed is checked both before queuing and inside the queued action, because the
        /// widget can be disposed in between. A frame that arrives after recording has stopped
        /// hides the box instead of being shown.
        /// </summary>
        private void SpriteMonitoring_OnDrawSpriteFrame(Bitmap frame)
        {
            if (IsDisposed)
            {
                return;
            }

            try
            {
                m_mainForm.BeginInvoke(new Action(() =>
                {
                    if (IsDisposed)
                    {
                        return;
                    }

                    if (m_lastCallEventParams.IsRecorder)
                    {
                        Image oldImage = m_pictureBoxMonitoring.Image;
                        // The previous frame is disposed only after the box shows the new one, so
                        // the box never paints a disposed image.
                        m_pictureBoxMonitoring.Image = frame;

                        if (oldImage == null)
                        {
                            return;
                        }

                        oldImage.Dispose();
                        oldImage = null;
                    }
                    else
                    {
                        m_pictureBoxMonitoring.Visible = false;

                        if (m_pictureBoxMonitoring.Image == null)
                        {
                            return;
                        }

                        var img = m_pictureBoxMonitoring.Image;
                        m_pictureBoxMonitoring.Image = null;
                        img.Dispose();
                    }
                }));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Paints the whole widget background into a new bitmap: a filled rectangle with a border
        /// and the state icon at the left of the caption. The bitmap then replaces BackgroundImage
        /// and the old one is disposed. Any failure, such as a zero client size that the Bitmap
        /// constructor rejects, is swallowed and leaves the old background.
        /// </summary>
        private void DrawBackground()
        {
            try
            {
                var widgetSize = ClientSize;
                var backColor = m_formatCallControl.BackColor;
                var borderColor = m_formatCallControl.BorderColor;

                Bitmap tempImage = new Bitmap(widgetSize.Width, widgetSize.Height);

                using (Graphics gfx = Graphics.FromImage(tempImage))
                {
                    using (Pen borderPen = new Pen(borderColor, m_borderWidth))
                    {
                        Brush brush = UccSkinManager.GetSolidColorBrush(backColor);

                        // The rectangle is reduced by the border width so the right and bottom
                        // border lines stay inside the bitmap; a 304-pixel-wide widget with border
                        // 1 gets a rectangle 303 wide.
                        Rectangle rect = new Rectangle(0, 0, widgetSize.Width - m_borderWidth, widgetSize.Height - m_borderWidth);

                        gfx.SmoothingMode = SmoothingMode.None;
                        gfx.FillRectangle(brush, rect);
                        gfx.DrawRectangle(borderPen, rect);
                        // Anti-aliasing is turned on only for the icon; the rectangle is drawn
                        // without it so its edges stay sharp.
                        gfx.SmoothingMode = SmoothingMode.AntiAlias;

                        if (m_callStateImage != null)
                        {
                            gfx.DrawImage(m_callStateImage, UccSkinManager.UpScale(6, true), 0);
                        }
                    }
                }

                BackgroundImageLayout = ImageLayout.None;

                Image old = BackgroundImage;
                BackgroundImage = tempImage;

                if (old == null)
                {
                    return;
                }

                old.Dispose();
                old = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lets every egg drop its video panel, then relayouts and notifies the manager through the
        /// shared path.
        /// </summary>
        internal void OnVideoPanelClosed()
        {
            foreach (var item in m_visualCallEggs)
            {
                item.OnVideoPanelClosed();
            }

            OnVideoPanelAddedOrRemovedFromCallEgg();
        }

        #endregion

        #region Interface InterfaceWidget

        /// <summary>
        /// This widget has no icon or title of its own; the members exist only to fulfil
        /// InterfaceWidget.
        /// </summary>
        public Image GetPanelIcon()
        {
            return null;
        }

        public string GetPanelTitle()
        {
            return string.Empty;
        }

        /// <summary>
        /// Ignores UCC events; state changes arrive through the call methods above instead.
        /// </summary>
        public void OnUccEvent(UccEventBase uccEvent)
        {
        }

        #endregion

        #region Call State Text

        /// <summary>
        /// Chooses the outgoing icon when this side placed the combined call and the incoming icon
        /// otherwise, rendered at 16x16 scaled pixels; DrawBackground draws it at x = 6 scaled.
        /// </summary>
        private void CalculateCallStateVisualization()
        {
            m_callStateImage = UccSkinManager.RenderSvg("CallManager", m_lastCallEventParams.IsCaller ? "callm_icon_outgoing.svg" : "callm_icon_incoming.svg", UccSkinManager.UpScaleSize(16, 16, true), UccColors.UccFillColorHeaders, false);
        }

        /// <summary>
        /// The busy-with-callback flag takes precedence over the call state. Each state maps to a
        /// string resource key, and a state without a case yields an empty caption.
        /// </summary>
        private string GetCallStateText()
        {
            if (m_lastCallEventParams.IsBusyAndCcbsPossible)
            {
                return UccUtils.GetString("FriendlyCallStateBusyCcbsPossible");
            }

            switch (m_lastCallEventParams.CallState)
            {
                case UccCallState.CallStateIncoming:
                    return UccUtils.GetString("FriendlyCallStateIncoming");

                case UccCallState.CallStateOutgoing:
                    return UccUtils.GetString("FriendlyCallStateOutgoing");

                case UccCallState.CallStateRingback:
                    return UccUtils.GetString("FriendlyCallStateRinging");

                case UccCallState.CallStateRinging:
                    return UccUtils.GetString("FriendlyCallStateRingback");

                case UccCallState.CallStateConnected:
                    return UccUtils.GetString("FriendlyCallStateConnected");

                case UccCallState.CallStateParked:
                    return UccUtils.GetString("FriendlyCallStateParked");

                case UccCallState.CallStateConferenceActive:
                    return UccUtils.GetString("FriendlyCallStateConferenceActive");

                case UccCallState.CallStateLoginLogout:
                    return UccUtils.GetString("FriendlyCallStateLoginLogout");

                case UccCallState.CallStateVoicemailLinked:
                    return UccUtils.GetString("FriendlyCallStateVoicemailLinked");

                case UccCallState.CallStateCCBS:
                    return UccUtils.GetString("FriendlyCallStateVoicemailMain");

                case UccCallState.CallStateConsult:
                    return UccUtils.GetString("FriendlyCallStateConsult");

                case UccCallState.CallStateConferenceConsult:
                    return UccUtils.GetString("FriendlyCallStateConferenceConsult");

                case UccCallState.CallStateConferenceInactive:
                    return UccUtils.GetString("FriendlyCallStateConferenceInactive");

                    return UccUtils.GetString("FriendlyCallStateCCBS");

                case UccCallState.CallStateHangup:
                    return UccUtils.GetString("FriendlyCallStateHangup");
            }

            return "";
        }

        #endregion

        #region Call Duration

        /// <summary>
        /// Shows the time since the combined connect timestamp in the same states that start the
        /// timer, and hides the label otherwise. Example: 4 minutes 5 seconds shows as "04:05", and
        /// 75 minutes has Hours = 1 and shows as "1:15:00".
        /// </summary>
        private void ShowCallDuration()
        {
            switch (m_lastCallEventParams.CallState)
            {
                case UccCallState.CallStateConnected:
                case UccCallState.CallStateConferenceActive:
                case UccCallState.CallStateLoginLogout:
                case UccCallState.CallStateCCBS:
                case UccCallState.CallStateConsult:
                case UccCallState.CallStateConferenceConsult:
                case UccCallState.CallStateConferenceInactive:
                    m_labelCallDuration.Visible = true;
                    break;

                default:
                    m_labelCallDuration.Visible = false;
                    return;
            }

            TimeSpan span = DateTime.Now - m_lastCallEventParams.ConnectedTimestamp;

            if (span.Hours == 0)
            {
                m_labelCallDuration.Text = span.ToString(@"mm\:ss");
            }
            else
            {
                m_labelCallDuration.Text = span.ToString(@"h\:mm\:ss");
            }

            // The width is measured from "99:99:99" instead of the current text, so the label
            // keeps one width for every value and the right-aligned text does not shift each
            // second.
            m_labelCallDuration.AutoSizeMode = LabelAutoSizeMode.Vertical;

            try
            {
                var textWidth = Convert.ToInt32(Math.Ceiling(GraphicsInfo.Default
                            .AddGraphics(null)
                            .MeasureString("99:99:99", m_labelCallDuration.Appearance.Font).Width));

                m_labelCallDuration.Width = textWidth;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
            finally
            {
                // The graphics object taken by AddGraphics is released even when measuring fails.
                GraphicsInfo.Default.ReleaseGraphics();
            }

            var xPos = m_labelCallDuration.Location.X;
            
            // Right-aligns the label 9 scaled pixels from the caption edge.
            m_labelCallDuration.Location = new Point(m_panelCaption.Width - m_labelCallDuration.Width - UccSkinManager.UpScale(9, true), m_labelCallDuration.Location.Y);

            // The recording icon is moved, 22 scaled pixels left of the label, only when the
            // label's position actually changed.
            if (xPos != m_labelCallDuration.Location.X)
            {
                // Adapt position of monitoring label
                m_pictureBoxMonitoring.Location = new Point(m_labelCallDuration.Location.X - UccSkinManager.UpScale(22, true), UccSkinManager.UpScale(1, true));
            }
        }

        /// <summary>
        /// Fires every 1000 ms while the combined state is a connected-type state.
        /// </summary>
        private void timerCallDuration_Tick(object sender, EventArgs e)
        {
            ShowCallDuration();
        }

        #endregion

        #region Drag & Drop

        /// <summary>
        /// Dragging this widget carries the combined call's id, peer id and state, so the drop
        /// target can check the source state.
        /// </summary>
        protected override void OnInitDragDropData(out UccDragDropData uccDragDropData)
        {
            uccDragDropData = new UccDragDropData(UccDragDropSource.DragDropSourceActiveCallControl, this)
            {
                UciCallId = m_lastCallEventParams.UciCallId,
                JabberId = m_lastCallEventParams.PeerJabberId,
                CallStateSource = m_lastCallEventParams.CallState
            };
        }

        /// <summary>
        /// Decides which drops are offered, always against the widget's combined state and only
        /// with a softphone licence. A dragged call widget gives a conference (connected target,
        /// parked source), a transfer (parked target, connected source) or a transfer into the
        /// conference (conference target, connected source, admin with a room). A busy-lamp entry
        /// with a number can join a conference the user administers. A quick-dial number on an
        /// active conference the user administers gives a consultation. DropHere checks the same
        /// conditions and must stay in step with this method.
        /// </summary>
        protected override bool CanDropHere(UccDragDropData uccDragDropData, Point mousePosClientCoordinates, ref UccDragDropEffect uccDragDropEffect)
        {
            if (!m_serverConnection.IsSoftPhoneLicensed)
            {
                // Drag&drop requires the softphone license
                return false;
            }

            switch (uccDragDropData.DragDropSource)
            {
                case UccDragDropSource.DragDropSourceActiveCallControl:
                    if (string.IsNullOrEmpty(uccDragDropData.UciCallId))
                    {
                        return false;
                    }

                    switch (m_lastCallEventParams.CallState)
                    {
                        case UccCallState.CallStateConnected:
                            if (uccDragDropData.CallStateSource == UccCallState.CallStateParked)
                            {
                                uccDragDropEffect = UccDragDropEffect.DragDropConference;
                                return true;
                            }
                            break;

                        case UccCallState.CallStateParked:
                            if (uccDragDropData.CallStateSource == UccCallState.CallStateConnected)
                            {
                                uccDragDropEffect = UccDragDropEffect.DragDropTransfer;
                                return true;
                            }
                            break;

                        case UccCallState.CallStateConferenceActive:
                        case UccCallState.CallStateConferenceInactive:
                            if (!IsConferenceAdmin)
                            {
                                return false;
                            }

                            if (string.IsNullOrEmpty(ConferenceRoomId))
                            {
                                return false;
                            }

                            if (uccDragDropData.CallStateSource == UccCallState.CallStateConnected)
                            {
                                uccDragDropEffect = UccDragDropEffect.DragDropConference;
                                return true;
                            }
                            break;
                    }
                    break;

                case UccDragDropSource.DragDropSourceBusyLampField:
                    switch (m_lastCallEventParams.CallState)
                    {
                        case UccCallState.CallStateConferenceActive:
                        case UccCallState.CallStateConferenceInactive:
                            if (!IsConferenceAdmin)
                            {
                                return false;
                            }

                            if (string.IsNullOrEmpty(ConferenceRoomId))
                            {
                                return false;
                            }

                            if (string.IsNullOrEmpty(uccDragDropData.PhoneNumber))
                            {
                                return false;
                            }

                            uccDragDropEffect = UccDragDropEffect.DragDropConference;
                            return true;
                    }
                    return false;

                case UccDragDropSource.DragDropSourceQuickDial:
                    switch (m_lastCallEventParams.CallState)
                    {
                        case UccCallState.CallStateConferenceActive:
                            if (!IsConferenceAdmin)
                            {
                                return false;
                            }

                            if (string.IsNullOrEmpty(m_lastCallEventParams.UciCallId))
                            {
                                return false;
                            }

                            if (string.IsNullOrEmpty(uccDragDropData.PhoneNumber))
                            {
                                return false;
                            }

                            uccDragDropEffect = UccDragDropEffect.DragDropConsultation;
                            return true;
                    }
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Carries out what CanDropHere offered, by calling the matching server connection request
        /// for the combined state and the dragged data; combinations it does not handle do nothing.
        /// The licence check is not repeated here.
        /// </summary>
        protected override void DropHere(UccDragDropData dragDropData, Point mousePosClientCoordinates, UccDragDropEffect uccDragDropEffect)
        {
            switch (dragDropData.DragDropSource)
            {
                case UccDragDropSource.DragDropSourceActiveCallControl:
                    if (string.IsNullOrEmpty(dragDropData.UciCallId))
                    {
                        return;
                    }

                    switch (m_lastCallEventParams.CallState)
                    {
                        case UccCallState.CallStateConnected:
                            if (dragDropData.CallStateSource == UccCallState.CallStateParked)
                            {
                                // The conference request gets this widget's connected call first,
                                // then the dragged parked call.
                                List<string> uciCallIds = new List<string>();
                                uciCallIds.Add(m_lastCallEventParams.UciCallId);
                                uciCallIds.Add(dragDropData.UciCallId);

                                m_logger.Trace("Start conference via drag and drop: connected: {0} + parked: {1}", m_lastCallEventParams.UciCallId, dragDropData.UciCallId);

                                m_serverConnection.Conference(uciCallIds, string.Empty);
                                return;
                            }
                            break;

                        case UccCallState.CallStateParked:
                            if (dragDropData.CallStateSource == UccCallState.CallStateConnected)
                            {
                                m_logger.Trace("Call transfer via drag and drop: connected: {0} -> parked: {1}", dragDropData.UciCallId, m_lastCallEventParams.UciCallId);

                                // The dragged connected call is transferred to this widget's
                                // parked call.
                                m_serverConnection.Transfer(dragDropData.UciCallId, m_lastCallEventParams.UciCallId);
                                return;
                            }
                            break;

                        case UccCallState.CallStateConferenceActive:
                        case UccCallState.CallStateConferenceInactive:
                            if (!IsConferenceAdmin)
                            {
                                return;
                            }

                            if (string.IsNullOrEmpty(ConferenceRoomId))
                            {
                                return;
                            }

                            if (dragDropData.CallStateSource == UccCallState.CallStateConnected)
                            {
                                m_logger.Trace("Transfer to conference via drag and drop: {0}", dragDropData.UciCallId);

                                m_serverConnection.TransferToConference(ConferenceRoomId, dragDropData.UciCallId);
                                return;
                            }
                            break;
                    }
                    break;

                case UccDragDropSource.DragDropSourceBusyLampField:
                    switch (m_lastCallEventParams.CallState)
                    {
                        case UccCallState.CallStateConferenceActive:
                        case UccCallState.CallStateConferenceInactive:
                            if (!IsConferenceAdmin)
                            {
                                return;
                            }

                            if (string.IsNullOrEmpty(ConferenceRoomId))
                            {
                                return;
                            }

                            // The dragged number is dialled straight into the conference room;
                            // this method does not check it for emptiness, CanDropHere does.
                            m_logger.Trace("Call number to conference via drag and drop: {0}", dragDropData.PhoneNumber);

                            m_serverConnection.CallNumberToConference(ConferenceRoomId, dragDropData.PhoneNumber);
                            return;
                    }
                    return;

                case UccDragDropSource.DragDropSourceQuickDial:
                    switch (m_lastCallEventParams.CallState)
                    {
                        case UccCallState.CallStateConferenceActive:
                            if (!IsConferenceAdmin)
                            {
                                return;
                            }

                            if (string.IsNullOrEmpty(m_lastCallEventParams.UciCallId))
                            {
                                return;
                            }

                            m_logger.Trace("Call consultation call: {0}", dragDropData.PhoneNumber);

                            // The consultation is placed against the combined call, with the
                            // number's source given as the address book.
                            m_serverConnection.PlaceConsultationCallEx(dragDropData.PhoneNumber, m_lastCallEventParams.UciCallId, UccPhoneNumberSource.IsFromAddressbook);
                            return;
                    }
                    return;
            }
        }

        #endregion
    }
}
