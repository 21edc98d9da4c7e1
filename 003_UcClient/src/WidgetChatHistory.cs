/*
 * Shows stored chat history in a widget: a filter area (search text, participant combo, from/till
 * dates) drives a session grid, and the focused session's messages are drawn below it. Every
 * filter change ends in ShowChatHistorySessionsForSelectedBuddyOrSearchString, which queries the
 * server connection, rebinds the grid and focuses its last row; that row's messages are then
 * fetched and rendered as grouped message visuals with date lines, or as one read-only text box
 * for very long sessions. Chat client events are subscribed in Load, removed on Disposed, and
 * marshalled to the main form's UI thread, where they refresh the participant list, the sessions
 * or the messages. A Ctrl+right-click menu starts an asynchronous history import whose completion
 * event reloads the participant list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using UccAPI;

namespace UcClient
{
    /// <summary>
    /// Widget hosted by the main form; the key fields below record which participant and which
    /// session are on screen, so incoming events can be filtered and redundant reloads skipped.
    /// </summary>
    public class WidgetChatHistory : XtraUserControl, InterfaceWidget
    {
        /// <summary>
        /// Shared by all instances; every caught exception in this widget is logged here with an
        /// empty message text.
        /// </summary>
        private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        private UccServerConnection m_serverConnection;
        private BarManager m_barManager;

        private FormMain m_mainForm;

        /// <summary>
        /// Insets used by AddInfoLine: the date text starts 8 px from the left at top 7 - 1 = 6,
        /// and both text and underline stop 11 px short of the right edge.
        /// </summary>
        public const int m_leftPadding = 8;
        public const int m_rightPadding = 11;
        public const int m_topPadding = 7;
        public const int m_messageIndent = 60;

        /// <summary>
        /// Thin line under the filter controls, created in code rather than in InitializeComponent;
        /// ApplySkin sets its border color.
        /// </summary>
        private LabelControl m_separatorLine;

        /// <summary>
        /// Date of the last rendered message; starting at MinValue makes the first message of a
        /// fresh render always differ, so it always gets a date line.
        /// </summary>
        private DateTime m_lastMessageDate = DateTime.MinValue;

        /// <summary>
        /// -1 means no session is rendered; compared with event session keys and with the focused
        /// row to skip reloading a session already shown.
        /// </summary>
        private long m_displayedChatSessionKey = -1;
        /// <summary>
        /// Buddy whose sessions are listed, -1 for the all-buddies entry or no selection;
        /// NewChatHistorySessionEvent is ignored for any other buddy.
        /// </summary>
        private long m_selectedChatBuddykey = -1;

        /// <summary>
        /// Bound to the grid, but replaced by a new list on every query instead of being edited in
        /// place.
        /// </summary>
        private SortableBindingList<UccChatHistorySession> m_chatHistorySessions;

        /// <summary>
        /// Anchors for grouping: a run of consecutive messages from the same side is appended to
        /// the visual stored here, and a message from the other side clears it.
        /// </summary>
        private VisualChatMessage m_lastInboundChatMessageVisual;
        private VisualChatMessage m_lastOutboundChatMessageVisual;

        /// <summary>
        /// Single memo used instead of individual visuals for sessions with more than 150 messages;
        /// null while not shown.
        /// </summary>
        private MemoEdit m_textBoxBigMessage;

        /// <summary>
        /// Built from the own-message skin format in ApplySkin and used only by the big memo.
        /// </summary>
        private Font m_fontText;
        
        /// <summary>
        /// Per-instance color per group-chat peer id; never cleared here, so a peer keeps its color
        /// across sessions for the widget's lifetime.
        /// </summary>
        private Dictionary<string, Color> m_jabberIdToColorDict = new Dictionary<string, Color>();
        /// <summary>
        /// Static palette shared by every instance and filled by the first constructor that finds
        /// it null.
        /// </summary>
        private static List<Color> m_groupChatPeerColors = null;

        /// <summary>
        /// Read once at construction and re-read by ApplySkin whenever the skin changes.
        /// </summary>
        private UccSkinFormat m_emptySpaceFormat = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
        private UccSkinFormat m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
        private UccSkinFormat m_oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
        private UccSkinFormat m_selectedRowFormat = UccSkinManager.GetFormat("Tables", "SelectedRow");
        private UccSkinFormat m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");

        private UccSkinFormat m_formatChatSession = UccSkinManager.GetFormat("ChatManager", "ChatSession");
        private UccSkinFormat m_formatInfoLine = UccSkinManager.GetFormat("ChatManager", "InfoLine");
        private UccSkinFormat m_formatOwnMessage = UccSkinManager.GetFormat("ChatManager", "OwnMessage");

        private IContainer components;
        private ButtonEdit buttonEditChatHistorySearch;
        private ComboBoxEdit comboBoxEditChatPeerFilter;
        private DateEdit dateEditFrom;
        private DateEdit dateEditTill;
        private GridControl gridControlChatSelection;
        private GridView gridViewChatSelection;
        private GridColumn columnDate;
        private GridColumn columnParticipants;
        private ChatMessageFlowLayoutPanel flowLayoutPanelDialog;
        private XtraScrollableControl xtraScrollableControlDialog;
        private SplitContainerControl splitContainer;
        private PanelControl panelControlWidgetBackground;

        /// <summary>
        /// InitializeComponent must run before the separator, columns and handlers are set up,
        /// because it creates those controls; chat client events are subscribed later, in Load.
        /// </summary>
        public WidgetChatHistory(UccServerConnection serverConnection, BarManager barManager, FormMain mainForm)
        {
            m_serverConnection = serverConnection;
            m_barManager = barManager;
            m_mainForm = mainForm;
            m_chatHistorySessions = new SortableBindingList<UccChatHistorySession>();
            // Only the first instance builds the eight-color palette; later instances reuse it as
            // is.
            if (m_groupChatPeerColors == null)
            {
                m_groupChatPeerColors = new List<Color>();
                m_groupChatPeerColors.Add(ColorTranslator.FromHtml("#80BF6E"));
                m_groupChatPeerColors.Add(ColorTranslator.FromHtml("#5462AD"));
                m_groupChatPeerColors.Add(ColorTranslator.FromHtml("#F7B034"));
                m_groupChatPeerColors.Add(ColorTranslator.FromHtml("#D86867"));
                m_groupChatPeerColors.Add(ColorTranslator.FromHtml("#54A7ED"));
                m_groupChatPeerColors.Add(ColorTranslator.FromHtml("#B56EBE"));
                m_groupChatPeerColors.Add(ColorTranslator.FromHtml("#F8B94F"));
                m_groupChatPeerColors.Add(ColorTranslator.FromHtml("#7E4363"));
            }

            InitializeComponent();

            // Width - 4 placed at x 2 leaves 2 px on each side; at the designer width of 510 the
            // line is 506 px wide, and the top anchor keeps it stretching with the panel.
            m_separatorLine = new LabelControl();
            m_separatorLine.AutoSizeMode = LabelAutoSizeMode.None;
            m_separatorLine.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            m_separatorLine.BorderStyle = BorderStyles.Simple;
            m_separatorLine.Height = 1;
            m_separatorLine.Width = Width - 4;
            panelControlWidgetBackground.Controls.Add(m_separatorLine);
            m_separatorLine.Location = new Point(2, gridControlChatSelection.Location.Y + gridControlChatSelection.Height + 15);

            // Binding by nameof keeps the column tied to the session property even if that
            // property is renamed.
            columnDate.FieldName = nameof(UccChatHistorySession.Timestamp);
            columnDate.Caption = UccUtils.GetString("ColumnChatHistoryDate");

            columnParticipants.FieldName = nameof(UccChatHistorySession.ParticipantsString);
            columnParticipants.Caption = UccUtils.GetString("ColumnChatHistoryParticipants");

            // Both focus changes and cell clicks lead to
            // ShowChatHistoryMessagesForSelectedSession; its session-key check keeps the duplicate
            // call from re-rendering.
            gridViewChatSelection.FocusedRowChanged += GridViewChatSelection_FocusedRowChanged;
            gridViewChatSelection.RowCellClick += gridViewChatSelection_RowCellClick;
            gridViewChatSelection.RowClick += gridViewChatSelection_RowClick;
            // Each date change re-queries sessions after its handler has kept from no later than
            // till.
            dateEditTill.EditValueChanged += DateEditTill_EditValueChanged;
            dateEditFrom.EditValueChanged += DateEditFrom_EditValueChanged;

            // The Disposed handler undoes the chat client subscriptions made in Load.
            Disposed += WidgetChatHistory_Disposed;

            // The grid starts on an empty list until the first query replaces it.
            gridControlChatSelection.DataSource = m_chatHistorySessions;

            // Resizing the scroll area re-stretches every message visual to the new width.
            xtraScrollableControlDialog.ClientSizeChanged += XtraScrollableControlDialog_ClientSizeChanged;
        }

        private DateTime m_selectedDate;

        /// <summary>
        /// Participant requested before the combo had items; Load consumes and clears it once the
        /// list is filled.
        /// </summary>
        private String m_requestedJabberIdAfterLoad = string.Empty;

        /// <summary>
        /// Removes the six chat client handlers added in Load so the client no longer calls into
        /// this control, then unhooks itself and disposes the message panel along with its visuals.
        /// </summary>
        private void WidgetChatHistory_Disposed(object sender, EventArgs e)
        {
            m_serverConnection.ChatClient.RosterManager.RosterLoadedEvent -= ChatClient_RosterLoadedEvent;
            m_serverConnection.ChatClient.NewChatHistoryBuddyEvent -= ChatClient_NewChatHistoryBuddyEvent;
            m_serverConnection.ChatClient.NewChatHistorySessionEvent -= ChatClient_NewChatHistorySessionEvent;
            m_serverConnection.ChatClient.NewChatHistoryMessageEvent -= ChatClient_NewChatHistoryMessageEvent;
            m_serverConnection.ChatClient.ChatHistoryLoadedEvent -= ChatClient_ChatHistoryLoadedEvent;
            m_serverConnection.ChatClient.ChatHistoryImportedEvent -= ChatClient_ChatHistoryImportedEvent;

            m_textBoxBigMessage = null;

            Disposed -= WidgetChatHistory_Disposed;

            flowLayoutPanelDialog.Dispose();
        }

        private void XtraScrollableControlDialog_ClientSizeChanged(object sender, EventArgs e)
        {
            CalculateLayout();
        }

        /// <summary>
        /// Pushes till forward when from passes it, unless till is empty (MinValue). Example: till
        /// on the 10th, from set to the 12th, so till becomes the 12th; the query then uses the
        /// adjusted range.
        /// </summary>
        private void DateEditFrom_EditValueChanged(object sender, EventArgs e)
        {
            if (dateEditFrom.DateTime > dateEditTill.DateTime && dateEditTill.DateTime != DateTime.MinValue)
            {
                dateEditTill.DateTime = dateEditFrom.DateTime;
            }
            ShowChatHistorySessionsForSelectedBuddyOrSearchString();
        }

        /// <summary>
        /// Mirror of the from handler: when till is set before from, from is pulled back to the
        /// same day unless from is empty.
        /// </summary>
        private void DateEditTill_EditValueChanged(object sender, EventArgs e)
        {
            if (dateEditFrom.DateTime > dateEditTill.DateTime && dateEditFrom.DateTime != DateTime.MinValue)
            {
                dateEditFrom.DateTime = dateEditTill.DateTime;
            }
            ShowChatHistorySessionsForSelectedBuddyOrSearchString();
        }

        /// <summary>
        /// Order matters here: prompts and skin first, then the default date, then the participant
        /// list, and only then the event subscriptions and any deferred participant request.
        /// </summary>
        private void WidgetChatHistory_Load(object sender, EventArgs e)
        {
            buttonEditChatHistorySearch.Properties.NullValuePrompt = UccUtils.GetString("DisplayMessageSearchChatHistory");
            buttonEditChatHistorySearch.Properties.NullValuePromptShowForEmptyValue = true;
            buttonEditChatHistorySearch.Properties.ShowNullValuePromptWhenFocused = true;

            dateEditFrom.Properties.NullValuePrompt = UccUtils.GetString("DisplayMessageChatHistoryFilterFrom");
            dateEditFrom.Properties.NullValuePromptShowForEmptyValue = true;
            dateEditFrom.Properties.ShowNullValuePromptWhenFocused = true;

            dateEditTill.Properties.NullValuePrompt = UccUtils.GetString("DisplayMessageChatHistoryFilterTill");
            dateEditTill.Properties.NullValuePromptShowForEmptyValue = true;
            dateEditTill.Properties.ShowNullValuePromptWhenFocused = true;

            comboBoxEditChatPeerFilter.Select();
            comboBoxEditChatPeerFilter.Properties.NullValuePrompt = UccUtils.GetString("DisplayMessageChatHistorySelectParticipant");
            comboBoxEditChatPeerFilter.Properties.NullValuePromptShowForEmptyValue = true;
            comboBoxEditChatPeerFilter.Properties.ShowNullValuePromptWhenFocused = true;

            // The flow panel sits at the origin of the scroll control at its full client width;
            // its height grows with AdjustHeight, which lets the scroll control provide the
            // scrolling.
            flowLayoutPanelDialog.Parent = xtraScrollableControlDialog;
            flowLayoutPanelDialog.Location = new Point(0, 0);
            flowLayoutPanelDialog.Width = xtraScrollableControlDialog.ClientRectangle.Width;
            flowLayoutPanelDialog.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            ApplySkin();

            // Midnight thirty days back. Setting it fires DateEditFrom_EditValueChanged, which
            // returns immediately while the participant combo has no items yet.
            dateEditFrom.DateTime = (DateTime.Now - new TimeSpan(30, 0, 0, 0)).Date;

            // Filling the list selects index 0 when nothing is selected and runs the first session
            // query.
            UpdateChatBuddyList();

            // From here until the Disposed handler, each handler below may run on whatever thread
            // raises it, so each one queues its UI work with BeginInvoke.
            m_serverConnection.ChatClient.RosterManager.RosterLoadedEvent += ChatClient_RosterLoadedEvent;
            m_serverConnection.ChatClient.NewChatHistoryBuddyEvent += ChatClient_NewChatHistoryBuddyEvent;
            m_serverConnection.ChatClient.NewChatHistorySessionEvent += ChatClient_NewChatHistorySessionEvent;
            m_serverConnection.ChatClient.NewChatHistoryMessageEvent += ChatClient_NewChatHistoryMessageEvent;
            m_serverConnection.ChatClient.ChatHistoryLoadedEvent += ChatClient_ChatHistoryLoadedEvent;
            m_serverConnection.ChatClient.ChatHistoryImportedEvent += ChatClient_ChatHistoryImportedEvent;

            // A request made through ShowHistoryForJabberId before the list existed is honored now
            // that the combo is filled.
            if (!string.IsNullOrEmpty(m_requestedJabberIdAfterLoad))
            {
                ShowHistoryForJabberId(m_requestedJabberIdAfterLoad);
                m_requestedJabberIdAfterLoad = string.Empty;
            }
        }

        /// <summary>
        /// Runs after an import started from the context menu: shows the imported message and file
        /// counts on the UI thread, then reloads the participant list so newly imported buddies
        /// appear.
        /// </summary>
        private void ChatClient_ChatHistoryImportedEvent(string path, long importedFileCount, long failedFileCount, long importedMessagesCount)
        {
            m_mainForm.BeginInvoke(new Action(() =>
            {
                XtraMessageBox.Show(
                    string.Format(UccUtils.GetString("MessageChatHistoryImportCompleted"),
                        importedMessagesCount,
                        importedFileCount),
                    UccUtils.GetString("ApplicationName"),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);

                UpdateChatBuddyList();
            }));
        }

        /// <summary>
        /// An open database reloads the participants; a closed one only blanks the message area,
        /// leaving the grid and combo as they were.
        /// </summary>
        private void ChatClient_ChatHistoryLoadedEvent(bool isDatabaseOpen)
        {
            if (isDatabaseOpen)
            {
                m_mainForm.BeginInvoke(new Action(() =>
                {
                    UpdateChatBuddyList();
                }));
            }
            else
            {
                m_mainForm.BeginInvoke(new Action(() =>
                {
                    ClearChatHistoryMessages();
                }));
            }
        }

        /// <summary>
        /// The key check runs on the raising thread and drops updates for any session other than
        /// the one rendered; the queued action also skips the work while the widget is hidden.
        /// </summary>
        private void ChatClient_NewChatHistoryMessageEvent(long sessionKey)
        {
            if (sessionKey != m_displayedChatSessionKey)
            {
                return;
            }

            m_mainForm.BeginInvoke(new Action(() =>
            {
                if(Visible == false) return;
                ShowChatHistoryMessagesForSelectedSession();
            }));
        }

        /// <summary>
        /// Only the buddy whose sessions are listed triggers a re-query, and only while the widget
        /// is visible.
        /// </summary>
        private void ChatClient_NewChatHistorySessionEvent(long buddyKey)
        {
            if (buddyKey != m_selectedChatBuddykey)
            {
                return;
            }

            m_mainForm.BeginInvoke(new Action(() =>
            {
                if (Visible == false) return;
                ShowChatHistorySessionsForBuddy(buddyKey);
            }));
        }

        /// <summary>
        /// Appends the new buddy to the existing combo items instead of rebuilding the whole list.
        /// </summary>
        private void ChatClient_NewChatHistoryBuddyEvent(UccChatHistoryBuddy newBuddy)
        {
            m_mainForm.BeginInvoke(new Action(() =>
            {
                if (Visible == false) return;

                comboBoxEditChatPeerFilter.Properties.Items.Add(newBuddy);
            }));
        }

        /// <summary>
        /// A loaded roster triggers a full rebuild of the participant list on the UI thread.
        /// </summary>
        private void ChatClient_RosterLoadedEvent(string ownJabberId, string ownXmppDoamain)
        {
            m_mainForm.BeginInvoke(new Action(() =>
            {
                UpdateChatBuddyList();
            }));
        }

        public WidgetTypes WidgetType
        {
            get { return WidgetTypes.WidgetChatHistory; }
        }

        /// <summary>
        /// Stretches the flow panel and every message visual in it to the scroll area's client
        /// width, then lets the panel recompute its height from the resized children.
        /// </summary>
        public void CalculateLayout()
        {
            // Zero width occurs before the control is laid out; continuing would shrink every
            // visual to nothing.
            if (xtraScrollableControlDialog.ClientRectangle.Width == 0) return;

            flowLayoutPanelDialog.Width = xtraScrollableControlDialog.ClientRectangle.Width;
            try
            {
                
                foreach (Control c in flowLayoutPanelDialog.Controls)
                {
                    c.Width = flowLayoutPanelDialog.ClientSize.Width;
                }
                flowLayoutPanelDialog.AdjustHeight();
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// Scrolls the message area from a wheel event the form forwards in screen coordinates,
        /// only when the pointer is over that area. The vertical bar wins; the horizontal one is
        /// used only when no vertical bar shows. The delta is subtracted and clamped: value 50 with
        /// delta 120 gives -70, clamped to Minimum.
        /// </summary>
        internal void OnFormMouseWheel(Point screenPos, int delta)
        {
            var localPos = xtraScrollableControlDialog.PointToClient(screenPos);
            
            if (!xtraScrollableControlDialog.ClientRectangle.Contains(localPos))
            {
                return;
            }

            if (xtraScrollableControlDialog.VerticalScroll.Visible)
            {
                int vertMin = xtraScrollableControlDialog.VerticalScroll.Minimum;
                int vertMax = xtraScrollableControlDialog.VerticalScroll.Maximum;

                int result = xtraScrollableControlDialog.VerticalScroll.Value - delta;
                if (result > vertMax)
                    result = vertMax;
                if (result < vertMin)
                    result = vertMin;

                xtraScrollableControlDialog.VerticalScroll.Value = result;
            }
            else if (xtraScrollableControlDialog.HorizontalScroll.Visible)
            {
                int horMin = xtraScrollableControlDialog.HorizontalScroll.Minimum;
                int horMax = xtraScrollableControlDialog.HorizontalScroll.Maximum;

                int result = xtraScrollableControlDialog.HorizontalScroll.Value - delta;
                if (result > horMax)
                    result = horMax;
                if (result < horMin)
                    result = horMin;

                xtraScrollableControlDialog.HorizontalScroll.Value = result;
            }
        }
        
        /// <summary>
        /// Re-reads all skin formats, rebuilds the message font, recolors grid rows, panels and
        /// separator, and ends by loading the focused session when it is not the one already
        /// rendered.
        /// </summary>
        public void ApplySkin()
        {
            m_emptySpaceFormat = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
            m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
            m_oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
            m_selectedRowFormat = UccSkinManager.GetFormat("Tables", "SelectedRow");
            m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");

            m_formatInfoLine = UccSkinManager.GetFormat("ChatManager", "InfoLine");
            m_formatChatSession = UccSkinManager.GetFormat("ChatManager", "ChatSession");
            m_formatOwnMessage = UccSkinManager.GetFormat("ChatManager", "OwnMessage");

            m_fontText = new Font(m_formatOwnMessage.Font, m_formatOwnMessage.FontSize, m_formatOwnMessage.FontUnit);

            comboBoxEditChatPeerFilter.BackColor = UccSkinManager.GetColor(UccColors.UccControlBackgroundColorEditable);

            m_separatorLine.Appearance.BorderColor = UccSkinManager.GetColor(UccColors.UccBorderColor);

            gridViewChatSelection.Appearance.Empty.BackColor = m_emptySpaceFormat.BackColor;
            gridViewChatSelection.Appearance.EvenRow.BackColor = m_evenRowFormat.BackColor;
            gridViewChatSelection.Appearance.OddRow.BackColor = m_oddRowFormat.BackColor;
            // Focused, hide-selection and selected rows share one color, so the selected session
            // looks the same whether or not the grid has focus.
            gridViewChatSelection.Appearance.FocusedRow.BackColor = m_selectedRowFormat.BackColor;
            gridViewChatSelection.Appearance.HideSelectionRow.BackColor = m_selectedRowFormat.BackColor;
            gridViewChatSelection.Appearance.SelectedRow.BackColor = m_selectedRowFormat.BackColor;

            gridViewChatSelection.Appearance.HeaderPanel.ForeColor = m_headerFormat.ForeColor;
            gridViewChatSelection.Appearance.EvenRow.ForeColor = m_evenRowFormat.ForeColor;
            gridViewChatSelection.Appearance.OddRow.ForeColor = m_oddRowFormat.ForeColor;
            gridViewChatSelection.Appearance.FocusedRow.ForeColor = m_selectedRowFormat.ForeColor;
            gridViewChatSelection.Appearance.HideSelectionRow.ForeColor = m_selectedRowFormat.ForeColor;
            gridViewChatSelection.Appearance.SelectedRow.ForeColor = m_selectedRowFormat.ForeColor;

            flowLayoutPanelDialog.BackColor = m_formatChatSession.BackColor;
            xtraScrollableControlDialog.BackColor = m_formatChatSession.BackColor;
            splitContainer.Panel1.BackColor = m_formatChatSession.BackColor;
            splitContainer.Panel2.BackColor = m_formatChatSession.BackColor;

            ShowChatHistoryMessagesForSelectedSession();
        }

        /// <summary>
        /// Renders the chat SVG at a DPI-scaled 44 x 22 size, then enlarges its canvas by a scaled
        /// padding.
        /// </summary>
        public Image GetPanelIcon()
        {
            return ImageUtils.EnlargeCanvas(UccSkinManager.RenderSvg("Panels", "window_option_chat.svg", UccSkinManager.UpScaleSize(44, 22, true), false), UccSkinManager.UpScalePadding(0, 0, 4, 0));
        }

        public string GetPanelTitle()
        {
            return UccUtils.GetString("TitleChatHistoryPanel");
        }

        /// <summary>
        /// Selects the first combo entry whose JabberId matches, which fires SelectedIndexChanged
        /// and loads that buddy's sessions. An empty combo stores the id for Load instead; no match
        /// leaves the selection unchanged; any exception is swallowed.
        /// </summary>
        internal void ShowHistoryForJabberId(string jabberId)
        {
            try
            {
                if (comboBoxEditChatPeerFilter.Properties.Items.Count == 0)
                {
                    m_requestedJabberIdAfterLoad = jabberId;
                    return;
                }

                for (int index = 0; index < comboBoxEditChatPeerFilter.Properties.Items.Count; index++)
                {
                    var chatHistoryBuddy = comboBoxEditChatPeerFilter.Properties.Items[index] as UccChatHistoryBuddy;
                    if (chatHistoryBuddy != null &&
                        chatHistoryBuddy.JabberId == jabberId)
                    {
                        comboBoxEditChatPeerFilter.SelectedIndex = index;
                        break;
                    }
                }
            }
            catch (Exception)
            {
                // Ignore any errors!
            }
        }

        /// <summary>
        /// Empties the participant combo, the bound session list and the message area; a later
        /// UpdateChatBuddyList fills them again.
        /// </summary>
        internal void ClearDisplayedChatHistory()
        {
            comboBoxEditChatPeerFilter.Properties.Items.Clear();
            comboBoxEditChatPeerFilter.SelectedIndex = -1;

            m_chatHistorySessions.Clear();
            ClearChatHistoryMessages();
        }

        /// <summary>
        /// Rebuilds the participant combo from the server: a pseudo entry with key -1 for all
        /// buddies, then every buddy except the own account. An existing selection is kept;
        /// otherwise index 0 is selected. It always ends by re-running the session query.
        /// </summary>
        internal void UpdateChatBuddyList()
        {
            var chatHistoryBuddies = m_serverConnection.GetChatHistoryBuddies();

            comboBoxEditChatPeerFilter.Properties.Items.Clear();

            // Key -1 is the same value used when nothing is selected, so both cases query sessions
            // for all buddies.
            var allBuddiesEntry = new UccChatHistoryBuddy(-1, string.Empty, UccUtils.GetString("ChatHistoryBuddyFilterAllBuddies"), false, true);
            comboBoxEditChatPeerFilter.Properties.Items.Add(allBuddiesEntry);

            foreach (var chatHistoryBuddy in chatHistoryBuddies)
            {
                if (chatHistoryBuddy.IsSelf == false)
                {
                    comboBoxEditChatPeerFilter.Properties.Items.Add(chatHistoryBuddy);
                }
            }

            if (comboBoxEditChatPeerFilter.SelectedIndex == -1)
            {
                comboBoxEditChatPeerFilter.SelectedIndex = 0;
            }

            ShowChatHistorySessionsForSelectedBuddyOrSearchString();
        }

        public void OnUccEvent(UccEventBase uccEvent)
        {
        }

        private void gridViewChatSelection_RowClick(object sender, RowClickEventArgs e)
        {
        }

        /// <summary>
        /// Clicking the row that is already shown is a no-op, because the session key matches the
        /// displayed one.
        /// </summary>
        private void gridViewChatSelection_RowCellClick(object sender, RowCellClickEventArgs e)
        {
            ShowChatHistoryMessagesForSelectedSession();
        }

        private void comboBoxEditChatPeerFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowChatHistorySessionsForSelectedBuddyOrSearchString();
        }

        /// <summary>
        /// Turns the combo selection into a buddy key: no selection or a non-buddy item gives -1.
        /// With no items at all it returns, so date changes made before the list loads query
        /// nothing.
        /// </summary>
        private void ShowChatHistorySessionsForSelectedBuddyOrSearchString()
        {
            var selectedBuddyKey = -1L;
            if (comboBoxEditChatPeerFilter.Properties.Items.Count == 0)
            {
                return;
            }

            var selectedItemValue = comboBoxEditChatPeerFilter.SelectedItem;

            if (selectedItemValue != null)
            {
                var selectedChatHistoryBuddy = selectedItemValue as UccChatHistoryBuddy;
                if (selectedChatHistoryBuddy != null)
                {
                    selectedBuddyKey = selectedChatHistoryBuddy.BuddyKey;
                }
            }

            ShowChatHistorySessionsForBuddy(selectedBuddyKey);
        }

        /// <summary>
        /// Widens the picked dates to whole days: from day D becomes D 00:00:00 and till day E
        /// becomes E 23:59:59, so both ends are inclusive; an empty editor leaves that bound open
        /// at MinValue or MaxValue.
        /// </summary>
        private void ShowChatHistorySessionsForBuddy(long buddyKey)
        {
            m_selectedChatBuddykey = buddyKey;

            var fromDate = DateTime.MinValue;
            var tillDate = DateTime.MaxValue;
            if (dateEditFrom.DateTime != DateTime.MinValue)
            {
                fromDate = new DateTime(dateEditFrom.DateTime.Year, dateEditFrom.DateTime.Month, dateEditFrom.DateTime.Day, 0, 0, 0);
            }

            if (dateEditTill.DateTime != DateTime.MinValue)
            {
                tillDate = new DateTime(dateEditTill.DateTime.Year, dateEditTill.DateTime.Month, dateEditTill.DateTime.Day, 23, 59, 59);
            }

            var searchText = buttonEditChatHistorySearch.Text;

            var sessions = m_serverConnection.GetChatHistorySessionsForBuddy(buddyKey, fromDate, tillDate, searchText);

            // Set while the grid is rebound and refocused so that FocusedRowChanged does not load
            // messages midway; the explicit call at the end then loads them once.
            loadingSessions = true;

            // A new list per query replaces the old binding rather than clearing and refilling it.
            m_chatHistorySessions = new SortableBindingList<UccChatHistorySession>(sessions);
            gridControlChatSelection.DataSource = m_chatHistorySessions;

            var rowCount = gridViewChatSelection.RowCount;
            // No matching sessions leaves nothing to focus, so the message area is blanked
            // instead.
            if (rowCount == 0)
            {
                ClearChatHistoryMessages();

                return;
            }

            // Focuses the last row and scrolls it into view when it is not fully visible.
            gridViewChatSelection.FocusedRowHandle = rowCount - 1;
            if (gridViewChatSelection.IsRowVisible(gridViewChatSelection.FocusedRowHandle) != RowVisibleState.Visible)
            {
                gridViewChatSelection.MakeRowVisible(gridViewChatSelection.FocusedRowHandle);
            }

            loadingSessions = false;

            ShowChatHistoryMessagesForSelectedSession();
        }

        private void GridViewChatSelection_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            ShowChatHistoryMessagesForSelectedSession();
        }

        private bool loadingSessions;

        /// <summary>
        /// Loads messages only when exactly one row is selected, that row is a session, and its key
        /// differs from the rendered one; a null message list leaves the current display untouched.
        /// </summary>
        private void ShowChatHistoryMessagesForSelectedSession()
        {
            if (loadingSessions == true)
            {
                return;
            }
            if (gridViewChatSelection.SelectedRowsCount == 1)
            {
                var sessionRow = gridControlChatSelection.MainView.GetRow(gridViewChatSelection.FocusedRowHandle) as UccChatHistorySession;
                if (sessionRow != null)
                {
                    if (sessionRow.SessionKey == m_displayedChatSessionKey)
                    {
                        return;
                    }

                    var messages = m_serverConnection.GetChatHistoryMessagesForSession(sessionRow.SessionKey);
                    if (messages != null)
                    {
                        ShowChatHistoryMessages(sessionRow, messages);
                    }
                }
            }
        }

        /// <summary>
        /// Resets the displayed key to -1 so the next selection always reloads, the date to
        /// MinValue so the next render starts with a date line, and both grouping anchors so new
        /// messages never join removed visuals.
        /// </summary>
        private void ClearChatHistoryMessages()
        {
            m_displayedChatSessionKey = -1;

            m_lastMessageDate = DateTime.MinValue;

            if (m_textBoxBigMessage != null && flowLayoutPanelDialog.Controls.Contains(m_textBoxBigMessage))
            {
                flowLayoutPanelDialog.Controls.Remove(m_textBoxBigMessage);
                m_textBoxBigMessage = null;
            }

            flowLayoutPanelDialog.Clear();

            m_lastInboundChatMessageVisual = null;
            m_lastOutboundChatMessageVisual = null;

            flowLayoutPanelDialog.AdjustHeight();
        }

        /// <summary>
        /// Renders one session: the search text is read before clearing, messages are laid out with
        /// layout suspended, the view scrolls to the newest message, and the session key is
        /// recorded last. Early returns on null input leave the key at -1 from the clear.
        /// </summary>
        private void ShowChatHistoryMessages(UccChatHistorySession session, List<UccChatHistoryMessage> messages)
        {
            var unChangedSearchText = buttonEditChatHistorySearch.Text;
            var hasSearchText = string.IsNullOrEmpty(unChangedSearchText) == false;

            var highlightedSearchText = string.Empty;
            if (hasSearchText)
            {
                // Example: search "cat" gives the markup "<b><u>cat</u></b>" used as replacement
                // text below.
                highlightedSearchText = $"<b><u>{unChangedSearchText}</u></b>";
            }

            ClearChatHistoryMessages();
            if (session == null)
            {
                return;
            }

            if (messages == null)
            {
                return;
            }

            // Maps participant keys to buddies; messages whose buddy is not a participant of this
            // session are skipped.
            var buddyDict = new Dictionary<long, UccChatHistoryBuddy>();
            foreach (var participant in session.Participants)
            {
                buddyDict[participant.BuddyKey] = participant;
            }

            // Suspending layout on both containers keeps each added visual from triggering its own
            // relayout.
            xtraScrollableControlDialog.SuspendLayout();
            flowLayoutPanelDialog.SuspendLayout();

            // Sessions of 151 or more messages use one memo; exactly 150 still get individual
            // visuals. Search highlighting is not applied in the memo mode.
            var useSingleHugeTextbox = messages.Count > 150;
            StringBuilder hugeMessageStringBuilder = null;
            if (useSingleHugeTextbox)
            {
                hugeMessageStringBuilder = new StringBuilder();
            }

            foreach (var chatMessage in messages)
            {
                UccChatHistoryBuddy peer;
                if (buddyDict.TryGetValue(chatMessage.BuddyKey, out peer) == false)
                {
                    continue;
                }

                if (useSingleHugeTextbox)
                {
                    // Each entry becomes a name-and-short-time header line ending with a colon,
                    // the message text, and a blank separator line.
                    var who = chatMessage.Outbound ? m_serverConnection.OwnName : peer.Name;
                    hugeMessageStringBuilder.AppendLine(who + ", " + chatMessage.Timestamp.ToShortTimeString() + ":");
                    hugeMessageStringBuilder.AppendLine(chatMessage.MessageText);
                    hugeMessageStringBuilder.AppendLine();
                }
                else
                {
                    if (hasSearchText)
                    {
                        // Regex.Escape makes characters such as '.' in the search match literally;
                        // IgnoreCase matches any casing but inserts the typed form. Example:
                        // search "cat" in "Cat food" gives "<b><u>cat</u></b> food". The message
                        // object's text is overwritten with the result.
                        var messageWithHighlights = Regex.Replace(
                            chatMessage.MessageText,
                            Regex.Escape(unChangedSearchText),
                            highlightedSearchText,
                            RegexOptions.IgnoreCase);

                        chatMessage.MessageText = messageWithHighlights;
                    }
                    AddChatMessage(chatMessage, peer, session);
                }
            }

            if (useSingleHugeTextbox)
            {
                // A fresh memo is created whenever the previous one was removed by the clear or
                // has been disposed.
                if (m_textBoxBigMessage == null || m_textBoxBigMessage.IsDisposed)
                {
                    m_textBoxBigMessage = new MemoEdit()
                    {
                        AutoSize = true,
                        Width = flowLayoutPanelDialog.Width,
                        Location = new Point(0, 0),
                        Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                        BackColor = m_formatOwnMessage.BackColor,
                        ForeColor = m_formatOwnMessage.ForeColor,
                        Font = m_fontText,
                        Enabled = true,
                        ReadOnly = true
                    };
                }

                if (m_textBoxBigMessage != null)
                {
                    m_textBoxBigMessage.Text = hugeMessageStringBuilder.ToString();
                    flowLayoutPanelDialog.Controls.Add(m_textBoxBigMessage);
                }
            }

            // The panel height is only recomputed after layout resumes, so the scroll position
            // below is based on the final size.
            flowLayoutPanelDialog.ResumeLayout();
            xtraScrollableControlDialog.ResumeLayout();
            flowLayoutPanelDialog.AdjustHeight();

            ScrollToLatestMessage();

            m_displayedChatSessionKey = session.SessionKey;
        }

        /// <summary>
        /// Groups messages into visuals: a small message joins the last visual of the same side
        /// when that visual is also small; big messages always start a new visual. Example: out A,
        /// out B give one visual; in C starts a new one and drops the outbound anchor; out D then
        /// starts another.
        /// </summary>
        private void AddChatMessage(UccChatHistoryMessage chatMessage, UccChatHistoryBuddy peer, UccChatHistorySession session)
        {
            try
            {
                if (chatMessage == null)
                {
                    return;
                }

                var isBigMessage = chatMessage.IsMessageBig();

                if (chatMessage.Outbound == true)
                {
                    m_lastInboundChatMessageVisual = null;

                    if (isBigMessage == false && m_lastOutboundChatMessageVisual != null && m_lastOutboundChatMessageVisual.IsBigMessage == false)
                    {
                        m_lastOutboundChatMessageVisual.AddChatMessage(chatMessage.MessageText, chatMessage.Timestamp);
                    }
                    else
                    {
                        // The overload returns null on failure, so the anchor is cleared and the
                        // next outbound message starts a new visual.
                        m_lastOutboundChatMessageVisual = this.AddChatMessage(
                            m_serverConnection.OwnName,
                            chatMessage.MessageText, chatMessage.Timestamp,
                            true, chatMessage.MessageKey.ToString(), null, peer.JabberId,
                            session,
                            isBigMessage);
                    }
                }
                else
                {
                    m_lastOutboundChatMessageVisual = null;

                    // Inbound grouping also needs the same JabberId, so in a group chat each
                    // peer's consecutive run stays separate.
                    if (isBigMessage == false && m_lastInboundChatMessageVisual != null && m_lastInboundChatMessageVisual.IsBigMessage == false && 
                        m_lastInboundChatMessageVisual.JabberId == peer.JabberId)
                    {
                        m_lastInboundChatMessageVisual.AddChatMessage(chatMessage.MessageText, chatMessage.Timestamp);
                    }
                    else
                    {
                        m_lastInboundChatMessageVisual = this.AddChatMessage(
                            peer.Name,
                            chatMessage.MessageText, chatMessage.Timestamp,
                            false, chatMessage.MessageKey.ToString(), null, peer.JabberId,
                            session,
                            isBigMessage);
                    }
                }
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// Creates one message visual: inserts a date line when the day changes, sizes the visual
        /// to the panel, gives inbound group-chat messages a peer color, and appends it to the flow
        /// panel. Returns null after logging any exception.
        /// </summary>
        private VisualChatMessage AddChatMessage(string author, string chatMessage, DateTime timestamp, bool outbound, string packetId, WidgetBusyLampField blf, 
            string jabberId, UccChatHistorySession session, bool isBigMessage)
        {
            try
            {
                // Only the date parts are compared, so several messages on one day share a single
                // date line.
                if (timestamp.Date != m_lastMessageDate.Date)
                {
                    m_lastMessageDate = timestamp;
                    AddDateLine(m_lastMessageDate);
                }

                var who = author;
                // A non-null blf replaces the author with its function key name; both callers here
                // pass null.
                if (blf != null)
                {
                    who = blf.FunctionKey.Name;
                }

                var visualChatMessage = new VisualChatMessage(null, m_serverConnection, m_barManager, m_mainForm, blf, jabberId, isBigMessage, false);
                visualChatMessage.Width = flowLayoutPanelDialog.ClientSize.Width;
                visualChatMessage.Anchor = AnchorStyles.Left | AnchorStyles.Right;

                // Colors are handed out in order of first appearance: the first peer gets palette
                // entry 0, the second entry 1, and so on. Once eight peers are stored the count
                // reaches 8, which resets the index to 0, so every later new peer gets entry 0.
                if (session.IsGroupChat && outbound == false)
                {
                    Color peerColor;
                    if (m_jabberIdToColorDict.TryGetValue(jabberId, out peerColor) == false)
                    {
                        var currentCount = m_jabberIdToColorDict.Count;
                        if (currentCount >= m_groupChatPeerColors.Count)
                        {
                            currentCount = 0;
                        }
                        peerColor = m_groupChatPeerColors[currentCount];
                        m_jabberIdToColorDict[jabberId] = peerColor;
                    }

                    visualChatMessage.UsePeerColor = true;
                    visualChatMessage.PeerColor = peerColor;
                }

                visualChatMessage.SetChatMessage(who, chatMessage, timestamp, outbound);
                flowLayoutPanelDialog.AddChatMessageVisual(visualChatMessage, 150);

                return visualChatMessage;
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
                return null;
            }
        }

        /// <summary>
        /// Scrolls the last message container the panel reports into view; with no messages it does
        /// nothing.
        /// </summary>
        public void ScrollToLatestMessage()
        {
            var latestMessageContainer = flowLayoutPanelDialog.GetLastDisplayedChatMessage(true);
            if (latestMessageContainer == null)
            {
                return;
            }
            xtraScrollableControlDialog.ScrollControlIntoView(latestMessageContainer);
        }

        private void AddDateLine(DateTime timestamp)
        {
            var dateString = timestamp.ToLongDateString();
            AddInfoLine(dateString);
        }

        /// <summary>
        /// Adds a 25 px row holding read-only text and an underline at its bottom edge. With a
        /// client width of 510 the text box starts at x 8 and is 510 - 8 - 11 = 491 px wide, and
        /// the underline at y 24 is also 491 px wide.
        /// </summary>
        private void AddInfoLine(string infoMessage)
        {
            try
            {
                XtraPanel visualCotainer = new XtraPanel();
                visualCotainer.Width = flowLayoutPanelDialog.ClientSize.Width;
                visualCotainer.Height = 25;
                visualCotainer.Margin = new Padding(0);

                TextBox visualLog = new TextBox();
                visualCotainer.Controls.Add(visualLog);
                visualLog.Text = infoMessage;
                visualLog.Location = new Point(m_leftPadding, m_topPadding - 1);
                visualLog.Width = visualCotainer.Width - visualLog.Location.X - m_rightPadding;
                visualLog.Height = 12;
                visualLog.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                visualLog.BorderStyle = BorderStyle.None;
                visualLog.ReadOnly = true;
                visualLog.BackColor = m_formatInfoLine.BackColor;
                visualLog.ForeColor = m_formatInfoLine.ForeColor;
                visualLog.Font = new Font(m_formatInfoLine.Font, m_formatInfoLine.FontSize, m_formatInfoLine.FontUnit);

                LabelControl separatorLine = new LabelControl();
                separatorLine.AutoSizeMode = LabelAutoSizeMode.None;
                separatorLine.BorderStyle = BorderStyles.Simple;
                separatorLine.Appearance.BorderColor = m_formatInfoLine.BorderColor;
                visualCotainer.Controls.Add(separatorLine);
                separatorLine.Location = new Point(m_leftPadding, visualCotainer.Height - 1);
                separatorLine.Height = 1;
                separatorLine.Width = (visualCotainer.Width - separatorLine.Location.X) - m_rightPadding;
                separatorLine.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                flowLayoutPanelDialog.AddControl(visualCotainer);

                flowLayoutPanelDialog.AdjustHeight();
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// The Delete button clears the search text first; any button, Search included, then
        /// re-runs the session query.
        /// </summary>
        private void buttonEditChatHistorySearch_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            switch (e.Button.Kind)
            {
                case ButtonPredefines.Delete:
                    buttonEditChatHistorySearch.Text = string.Empty;
                    break;
                default:
                    break;
            }
            ShowChatHistorySessionsForSelectedBuddyOrSearchString();
        }

        /// <summary>
        /// Enter searches with the current text, Esc clears it and searches again, and every other
        /// key returns without querying.
        /// </summary>
        private void buttonEditChatHistorySearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            switch (e.KeyChar)
            {
                case '\r': // ENTER
                    break;
                case (char)27: // ESC
                    buttonEditChatHistorySearch.Text = string.Empty;
                    break;

                default:
                    return;
            }
            ShowChatHistorySessionsForSelectedBuddyOrSearchString();
        }

        /// <summary>
        /// Opens the import menu only for a right click with Ctrl as the sole modifier; Ctrl+Shift
        /// with a right click fails the equality check.
        /// </summary>
        private void WidgetChatHistory_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            if (ModifierKeys != Keys.Control)
            {
                return;
            }

            var clickPoint = GetClickPoint(sender, e.Location);
            ShowContextMenu(clickPoint);
        }

        /// <summary>
        /// Converts a child's event point into widget coordinates by adding the child's location,
        /// one parent level only.
        /// </summary>
        private Point GetClickPoint(object sender, Point mouseEventPoint)
        {
            var clickPoint = mouseEventPoint;
            var senderParentControl = (Control)sender;
            if (senderParentControl != this)
            {
                clickPoint.Offset(senderParentControl.Location);
            }

            return clickPoint;
        }

        /// <summary>
        /// Builds a menu with one import submenu holding a single import entry, shown at the click
        /// point converted to screen coordinates.
        /// </summary>
        private void ShowContextMenu(Point clickPoint)
        {
            PopupMenuBase popUpMenu = new PopUpMenuEx(m_barManager, true);

            var historyImportSubMenu = new BarSubItem(m_barManager, UccUtils.GetString("MenuChatHistoryImport"));
            popUpMenu.AddItem(historyImportSubMenu);

            var historyImportPsiMenu = new BarButtonItem(m_barManager, UccUtils.GetString("MenuChatHistoryImportPsi"));
            historyImportPsiMenu.ItemClick += item_ItemClickImportFromPsi;
            historyImportSubMenu.AddItem(historyImportPsiMenu);

            popUpMenu.CloseUp += popUpMenu_CloseUp;

            popUpMenu.ShowPopup(m_barManager, PointToScreen(clickPoint));
        }

        /// <summary>
        /// Lets the user pick a history folder, confirms the start, and launches the import
        /// asynchronously; results arrive later through ChatHistoryImportedEvent.
        /// </summary>
        private void item_ItemClickImportFromPsi(object sender, ItemClickEventArgs e)
        {
            var folderBrowser = new FolderBrowserDialog();
            folderBrowser.Description = UccUtils.GetString("MessageSelectFolderForChatHistoryImport");

            var appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            var psiFolder = Path.Combine(appDataFolder, @"Psi");
            // Preselects the deepest existing folder among a default profile history path, its
            // parent application folder and the application-data root; when none exists the dialog
            // keeps its own default.
            var psiDefaultHistoryFolder = Path.Combine(psiFolder, @"profiles\default\history");

            if (Directory.Exists(psiDefaultHistoryFolder))
            {
                folderBrowser.SelectedPath = psiDefaultHistoryFolder;
            }
            else if (Directory.Exists(psiFolder))
            {
                folderBrowser.SelectedPath = psiFolder;
            }
            else if (Directory.Exists(appDataFolder))
            {
                folderBrowser.SelectedPath = appDataFolder;
            }

            folderBrowser.ShowNewFolderButton = false;

            // The parent's TopMost is cleared while the modal folder dialog is open so the parent
            // cannot cover it, then restored to its earlier value whatever the result.
            var topMost = false;
            if (ParentForm != null)
            {
                topMost = ParentForm.TopMost;
                ParentForm.TopMost = false;
            }

            var result = folderBrowser.ShowDialog();

            if (ParentForm != null)
            {
                ParentForm.TopMost = topMost;
            }

            if (result != DialogResult.OK)
            {
                return;
            }

            XtraMessageBox.Show(UccUtils.GetString("MessageChatHistoryImportStart"),
                UccUtils.GetString("ApplicationName"),
                MessageBoxButtons.OK, MessageBoxIcon.Information);

            m_serverConnection.ImportChatHistoryMessagesAsync(folderBrowser.SelectedPath, UccChatHistoryImportType.ImportFromPsi);
        }

        private void popUpMenu_CloseUp(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Disposes designer components; event unsubscription is handled separately by the Disposed
        /// handler.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: search box, participant combo and the two date pickers stacked at the
        /// top, then a vertical split with the read-only session grid above and the scrollable
        /// message area below, the splitter at 293 px. Date cells use the short date format "d",
        /// and the grid's column, filter and group menus are disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonEditChatHistorySearch = new ButtonEdit();
            this.comboBoxEditChatPeerFilter = new ComboBoxEdit();
            this.dateEditFrom = new DateEdit();
            this.dateEditTill = new DateEdit();
            this.gridControlChatSelection = new GridControl();
            this.gridViewChatSelection = new GridView();
            this.columnDate = new GridColumn();
            this.columnParticipants = new GridColumn();
            this.flowLayoutPanelDialog = new ChatMessageFlowLayoutPanel();
            this.xtraScrollableControlDialog = new XtraScrollableControl();
            this.splitContainer = new SplitContainerControl();
            this.panelControlWidgetBackground = new PanelControl();
            ((ISupportInitialize)(this.buttonEditChatHistorySearch.Properties)).BeginInit();
            ((ISupportInitialize)(this.comboBoxEditChatPeerFilter.Properties)).BeginInit();
            ((ISupportInitialize)(this.dateEditFrom.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.dateEditFrom.Properties)).BeginInit();
            ((ISupportInitialize)(this.dateEditTill.Properties.CalendarTimeProperties)).BeginInit();
            ((ISupportInitialize)(this.dateEditTill.Properties)).BeginInit();
            ((ISupportInitialize)(this.gridControlChatSelection)).BeginInit();
            ((ISupportInitialize)(this.gridViewChatSelection)).BeginInit();
            this.xtraScrollableControlDialog.SuspendLayout();
            ((ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.SuspendLayout();
            ((ISupportInitialize)(this.panelControlWidgetBackground)).BeginInit();
            this.panelControlWidgetBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonEditChatHistorySearch
            // 
            this.buttonEditChatHistorySearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.buttonEditChatHistorySearch.Location = new Point(7, 3);
            this.buttonEditChatHistorySearch.Name = "buttonEditChatHistorySearch";
            this.buttonEditChatHistorySearch.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Search),
                new EditorButton(ButtonPredefines.Delete)});
            this.buttonEditChatHistorySearch.Size = new Size(496, 20);
            this.buttonEditChatHistorySearch.TabIndex = 9;
            this.buttonEditChatHistorySearch.ButtonClick += new ButtonPressedEventHandler(this.buttonEditChatHistorySearch_ButtonClick);
            this.buttonEditChatHistorySearch.KeyPress += new KeyPressEventHandler(this.buttonEditChatHistorySearch_KeyPress);
            // 
            // comboBoxEditChatPeerFilter
            // 
            this.comboBoxEditChatPeerFilter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.comboBoxEditChatPeerFilter.Location = new Point(7, 33);
            this.comboBoxEditChatPeerFilter.Name = "comboBoxEditChatPeerFilter";
            this.comboBoxEditChatPeerFilter.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.comboBoxEditChatPeerFilter.Properties.Sorted = true;
            this.comboBoxEditChatPeerFilter.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.comboBoxEditChatPeerFilter.Size = new Size(496, 20);
            this.comboBoxEditChatPeerFilter.TabIndex = 12;
            this.comboBoxEditChatPeerFilter.SelectedIndexChanged += new EventHandler(this.comboBoxEditChatPeerFilter_SelectedIndexChanged);
            // 
            // dateEditFrom
            // 
            this.dateEditFrom.EditValue = null;
            this.dateEditFrom.Location = new Point(7, 63);
            this.dateEditFrom.Name = "dateEditFrom";
            this.dateEditFrom.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.dateEditFrom.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.dateEditFrom.Size = new Size(120, 20);
            this.dateEditFrom.TabIndex = 13;
            // 
            // dateEditTill
            // 
            this.dateEditTill.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.dateEditTill.EditValue = null;
            this.dateEditTill.Location = new Point(383, 63);
            this.dateEditTill.Name = "dateEditTill";
            this.dateEditTill.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.dateEditTill.Properties.CalendarTimeProperties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            this.dateEditTill.Size = new Size(120, 20);
            this.dateEditTill.TabIndex = 14;
            // 
            // gridControlChatSelection
            // 
            this.gridControlChatSelection.Cursor = Cursors.Default;
            this.gridControlChatSelection.Dock = DockStyle.Fill;
            this.gridControlChatSelection.Location = new Point(0, 0);
            this.gridControlChatSelection.MainView = this.gridViewChatSelection;
            this.gridControlChatSelection.Name = "gridControlChatSelection";
            this.gridControlChatSelection.Size = new Size(510, 293);
            this.gridControlChatSelection.TabIndex = 15;
            this.gridControlChatSelection.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                this.gridViewChatSelection});
            // 
            // gridViewChatSelection
            // 
            this.gridViewChatSelection.ActiveFilterEnabled = false;
            this.gridViewChatSelection.Appearance.Empty.BackColor = Color.FromArgb(64, 64, 64);
            this.gridViewChatSelection.Appearance.Empty.Options.UseBackColor = true;
            this.gridViewChatSelection.Appearance.EvenRow.BackColor = Color.FromArgb(63, 63, 63);
            this.gridViewChatSelection.Appearance.EvenRow.Options.UseBackColor = true;
            this.gridViewChatSelection.Appearance.FocusedRow.BackColor = Color.FromArgb(148, 103, 25);
            this.gridViewChatSelection.Appearance.FocusedRow.Options.UseBackColor = true;
            this.gridViewChatSelection.Appearance.HideSelectionRow.BackColor = Color.FromArgb(148, 103, 25);
            this.gridViewChatSelection.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.gridViewChatSelection.Appearance.OddRow.BackColor = Color.FromArgb(50, 50, 50);
            this.gridViewChatSelection.Appearance.OddRow.Options.UseBackColor = true;
            this.gridViewChatSelection.Appearance.SelectedRow.BackColor = Color.FromArgb(148, 103, 25);
            this.gridViewChatSelection.Appearance.SelectedRow.Options.UseBackColor = true;
            this.gridViewChatSelection.Columns.AddRange(new GridColumn[] {
                this.columnDate,
                this.columnParticipants});
            this.gridViewChatSelection.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
            this.gridViewChatSelection.GridControl = this.gridControlChatSelection;
            this.gridViewChatSelection.Name = "gridViewChatSelection";
            this.gridViewChatSelection.OptionsBehavior.Editable = false;
            this.gridViewChatSelection.OptionsBehavior.ReadOnly = true;
            this.gridViewChatSelection.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewChatSelection.OptionsCustomization.AllowFilter = false;
            this.gridViewChatSelection.OptionsCustomization.AllowGroup = false;
            this.gridViewChatSelection.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridViewChatSelection.OptionsDetail.EnableMasterViewMode = false;
            this.gridViewChatSelection.OptionsMenu.EnableColumnMenu = false;
            this.gridViewChatSelection.OptionsMenu.EnableFooterMenu = false;
            this.gridViewChatSelection.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewChatSelection.OptionsMenu.ShowAddNewSummaryItem = DefaultBoolean.False;
            this.gridViewChatSelection.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewChatSelection.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this.gridViewChatSelection.OptionsMenu.ShowGroupSortSummaryItems = false;
            this.gridViewChatSelection.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewChatSelection.OptionsView.EnableAppearanceEvenRow = true;
            this.gridViewChatSelection.OptionsView.EnableAppearanceOddRow = true;
            this.gridViewChatSelection.OptionsView.ShowGroupPanel = false;
            this.gridViewChatSelection.OptionsView.ShowIndicator = false;
            this.gridViewChatSelection.RowHeight = 25;
            // 
            // columnDate
            // 
            this.columnDate.Caption = "Date";
            this.columnDate.DisplayFormat.FormatString = "d";
            this.columnDate.DisplayFormat.FormatType = FormatType.DateTime;
            this.columnDate.Name = "columnDate";
            this.columnDate.Visible = true;
            this.columnDate.VisibleIndex = 0;
            this.columnDate.Width = 30;
            // 
            // columnParticipants
            // 
            this.columnParticipants.Caption = "Participants";
            this.columnParticipants.Name = "columnParticipants";
            this.columnParticipants.Visible = true;
            this.columnParticipants.VisibleIndex = 1;
            // 
            // flowLayoutPanelDialog
            // 
            this.flowLayoutPanelDialog.Location = new Point(26, 33);
            this.flowLayoutPanelDialog.Name = "flowLayoutPanelDialog";
            this.flowLayoutPanelDialog.Size = new Size(165, 73);
            this.flowLayoutPanelDialog.TabIndex = 0;
            // 
            // xtraScrollableControlDialog
            // 
            this.xtraScrollableControlDialog.Controls.Add(this.flowLayoutPanelDialog);
            this.xtraScrollableControlDialog.Dock = DockStyle.Fill;
            this.xtraScrollableControlDialog.Location = new Point(0, 0);
            this.xtraScrollableControlDialog.Name = "xtraScrollableControlDialog";
            this.xtraScrollableControlDialog.Size = new Size(510, 399);
            this.xtraScrollableControlDialog.TabIndex = 16;
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer.Horizontal = false;
            this.splitContainer.Location = new Point(0, 103);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.gridControlChatSelection);
            this.splitContainer.Panel1.Text = "Panel1";
            this.splitContainer.Panel2.Controls.Add(this.xtraScrollableControlDialog);
            this.splitContainer.Panel2.Text = "Panel2";
            this.splitContainer.Size = new Size(510, 697);
            this.splitContainer.SplitterPosition = 293;
            this.splitContainer.TabIndex = 17;
            this.splitContainer.Text = "splitContainerControl1";
            // 
            // panelControlWidgetBackground
            // 
            this.panelControlWidgetBackground.BorderStyle = BorderStyles.NoBorder;
            this.panelControlWidgetBackground.Controls.Add(this.splitContainer);
            this.panelControlWidgetBackground.Controls.Add(this.dateEditTill);
            this.panelControlWidgetBackground.Controls.Add(this.dateEditFrom);
            this.panelControlWidgetBackground.Controls.Add(this.comboBoxEditChatPeerFilter);
            this.panelControlWidgetBackground.Controls.Add(this.buttonEditChatHistorySearch);
            this.panelControlWidgetBackground.Dock = DockStyle.Fill;
            this.panelControlWidgetBackground.Location = new Point(0, 0);
            this.panelControlWidgetBackground.Name = "panelControlWidgetBackground";
            this.panelControlWidgetBackground.Size = new Size(510, 800);
            this.panelControlWidgetBackground.TabIndex = 18;
            // 
            // WidgetChatHistory
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelControlWidgetBackground);
            this.Name = "WidgetChatHistory";
            this.Size = new Size(510, 800);
            this.Load += new EventHandler(this.WidgetChatHistory_Load);
            this.MouseClick += new MouseEventHandler(this.WidgetChatHistory_MouseClick);
            ((ISupportInitialize)(this.buttonEditChatHistorySearch.Properties)).EndInit();
            ((ISupportInitialize)(this.comboBoxEditChatPeerFilter.Properties)).EndInit();
            ((ISupportInitialize)(this.dateEditFrom.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.dateEditFrom.Properties)).EndInit();
            ((ISupportInitialize)(this.dateEditTill.Properties.CalendarTimeProperties)).EndInit();
            ((ISupportInitialize)(this.dateEditTill.Properties)).EndInit();
            ((ISupportInitialize)(this.gridControlChatSelection)).EndInit();
            ((ISupportInitialize)(this.gridViewChatSelection)).EndInit();
            this.xtraScrollableControlDialog.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((ISupportInitialize)(this.panelControlWidgetBackground)).EndInit();
            this.panelControlWidgetBackground.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
