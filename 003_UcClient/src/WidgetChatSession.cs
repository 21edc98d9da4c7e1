/*
 * Shows one chat conversation, one-to-one or multi-user, in a tab page: stored messages are loaded
 * into a flow panel of message visuals on Load, new ones arrive through OnUccEvent, and typed
 * text, files and pasted images go out through the server connection. Consecutive messages from
 * one side merge into one visual, a key dictionary stops repeats, and an out-of-order timestamp
 * schedules a full reload. Peer presence comes from function keys looked up by Jabber ID, often on
 * thread-pool tasks, whose busy-lamp-field bitmaps are cached for the visuals; such background
 * work returns to the UI through the main form's BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraTab;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.Utils.Drawing;
using Timer = System.Windows.Forms.Timer;
using UccAPI;
using System.Text;
using NLog;
using System.Threading.Tasks;
using System.Collections.Specialized;
using System.Collections;
using System.Threading;
using System.IO;

namespace UcClient
{
    public partial class WidgetChatSession : UccDragDropControl, InterfaceWidget
    {
        /// <summary>
        /// Layout constants shared by message rows, scaled once when the type loads; AddInfoLine
        /// uses LeftPadding and RightPadding to inset its label and separator from the row edges.
        /// </summary>
        public static readonly int LeftPadding = UccSkinManager.UpScale(8, true);
        public static readonly int RightPadding = UccSkinManager.UpScale(11, true);
        public static readonly int TopPadding = UccSkinManager.UpScale(7, true);
        public static readonly int MessageIndent = UccSkinManager.UpScale(60, true);

        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Name shown in the tab title and in file-transfer prompts; SearchAndUpdatePeerBlf fills
        /// it from the peer's function key name or, when no key is found, from the server's session
        /// name.
        /// </summary>
        private string m_sessionName = string.Empty;
        private readonly UccServerConnection m_serverConnection;
        private readonly BarManager m_barManager;
        private readonly FormMain m_mainForm;

        /// <summary>
        /// Function keys found per Jabber ID, read and written both on the UI thread and on
        /// thread-pool lookups, so every access takes a lock on this dictionary; the same lock also
        /// guards m_functionKeySearchIds, which holds the server search IDs to be terminated when
        /// results are cleared.
        /// </summary>
        private readonly Dictionary<string, UccFunctionKey> m_chatPeerFunctionKeys = new Dictionary<string, UccFunctionKey>();
        private readonly List<string> m_functionKeySearchIds = new List<string>();
        /// <summary>
        /// Every busy-lamp-field widget made for a chat peer; the two maps below index the same
        /// widgets by Jabber ID and by function key ID, so all three are filled together in
        /// GetBusyLampFieldForJabberId and emptied together in
        /// ClearTemporaryFunctionKeySearchResults.
        /// </summary>
        private readonly List<WidgetBusyLampField> m_chatPeerBusyLampFields = new List<WidgetBusyLampField>();
        private readonly Dictionary<string, WidgetBusyLampField> m_jabberIdToBlfWidgetMap = new Dictionary<string, WidgetBusyLampField>();
        private readonly Dictionary<string, WidgetBusyLampField> m_functionKeyIdToBlfWidgetMap = new Dictionary<string, WidgetBusyLampField>();

        /// <summary>
        /// Rendered busy-lamp-field images per Jabber ID, normal and mouse-over, read by message
        /// visuals through GetCachedBusyLampFieldBitmap; both dictionaries are guarded by the lock
        /// on m_regularBlfBitmaps, and this class disposes a bitmap when it is replaced or cleared.
        /// </summary>
        private readonly Dictionary<string, Bitmap> m_regularBlfBitmaps = new Dictionary<string, Bitmap>();
        private readonly Dictionary<string, Bitmap> m_mouseOverBlfBitmaps = new Dictionary<string, Bitmap>();

        /// <summary>
        /// Owning manager, asked whether it is visible and for the per-session message limit, and
        /// told when this session's unseen count changes.
        /// </summary>
        private readonly WidgetChatManager m_parentChatManager;

        /// <summary>
        /// Set once the moderator closes the room; from then on the tab bubble is built as
        /// unavailable, which yields no icon.
        /// </summary>
        private bool m_isMultiUserChatClosed;

        /// <summary>
        /// Builds the controls and wires events, but no message is shown until Load sets m_loaded.
        /// For a one-to-one chat the peer's function key is looked up in the background, which
        /// later sets the tab title and presence icon; a multi-user chat gets its icon at once.
        /// </summary>
        public WidgetChatSession(UccServerConnection serverConnection, BarManager barManager, FormMain mainForm, XtraTabPage tabPage,
            string sessionId, bool isMultiUserChat, WidgetChatManager parentChatManager)
        {
            m_serverConnection = serverConnection;
            m_barManager = barManager;
            m_mainForm = mainForm;

            TabPage = tabPage;
            SessionId = sessionId;
            IsMultiUserChat = isMultiUserChat;
            m_parentChatManager = parentChatManager;
            HasMessages = false;
            // Animated image put on the tab while unseen messages wait in an unselected tab; see
            // ShowChatStateIconInTabButton.
            m_newMessagesAnimatedGif = UccSkinManager.GetUncachedGif("Chat", "chat_icon_alert.gif");

            // The peer color palette is static and shared by all sessions, so only the first
            // constructed session fills it; AddChatMessage hands these eight colors out in order
            // to group-chat peers.
            if (m_groupChatPeerColors == null)
            {
                m_groupChatPeerColors = new List<Color>
                {
                    ColorTranslator.FromHtml("#80BF6E"),
                    ColorTranslator.FromHtml("#5462AD"),
                    ColorTranslator.FromHtml("#F7B034"),
                    ColorTranslator.FromHtml("#D86867"),
                    ColorTranslator.FromHtml("#54A7ED"),
                    ColorTranslator.FromHtml("#B56EBE"),
                    ColorTranslator.FromHtml("#F8B94F"),
                    ColorTranslator.FromHtml("#7E4363"),
                };
            }

            // Must run before the timer intervals and event hookups below, since it creates every
            // control and timer they touch.
            InitializeComponent();

            // Intervals are in milliseconds: a peer's composing indicator clears after 45 seconds
            // without a fresh notification, and our own typing state ends after 10 seconds without
            // a key press.
            timerPeerComposing.Interval = 45000;		// This value is also specified in XEP-0085: "Chat State Notifications" (https://www.xmpp.org/extensions/xep-0085.html)
            timerTyping.Interval = 10000;				// This value is also specified in XEP-0085: "Chat State Notifications" (https://www.xmpp.org/extensions/xep-0085.html)
            // These threading timers start disarmed and fire only after Change is called, on a
            // thread-pool thread, which is why their callbacks post their work to the UI thread.
            m_delayScrollToEnd = new System.Threading.Timer(DelayedScrollToLatestMessageTimerCallback);
            m_asyncReloadOfChatMessagesTimer = new System.Threading.Timer(OnAsyncReloadOfChatMessagesTimeout);

            // An empty Jabber ID makes SearchAndUpdatePeerBlf resolve this session's own peer,
            // searching the server if the key is not cached.
            if (!isMultiUserChat)
            {
                SearchAndUpdatePeerBlfAsync(string.Empty);
            }

            if (isMultiUserChat)
            {
                ShowChatStateIconInTabButton();
            }

            // File drag events are hooked on the control and on each child that fills it, since a
            // drop lands on whichever child is under the cursor; all of them share the same
            // handlers.
            DragEnter += WidgetChatSession_DragEnter;
            DragOver += WidgetChatSession_DragOver;
            DragDrop += WidgetChatSession_DragDrop;
            xtraScrollableControlDialog.AllowDrop = true;
            xtraScrollableControlDialog.DragEnter += WidgetChatSession_DragEnter;
            xtraScrollableControlDialog.DragOver += WidgetChatSession_DragOver;
            xtraScrollableControlDialog.DragDrop += WidgetChatSession_DragDrop;
            flowLayoutPanelDialog.AllowDrop = true;
            flowLayoutPanelDialog.DragEnter += WidgetChatSession_DragEnter;
            flowLayoutPanelDialog.DragOver += WidgetChatSession_DragOver;
            flowLayoutPanelDialog.DragDrop += WidgetChatSession_DragDrop;
            textEditChatMessage.AllowDrop = true;
            textEditChatMessage.DragEnter += WidgetChatSession_DragEnter;
            textEditChatMessage.DragOver += WidgetChatSession_DragOver;
            textEditChatMessage.DragDrop += WidgetChatSession_DragDrop;
            // Clicking into the editor counts as reading the conversation and clears the unseen
            // counter.
            textEditChatMessage.Click += TextEditChatMessage_Click;
            // Second visibility handler; the designer already hooks
            // WidgetChatSession_VisibleChanged, so both run on each change, this one for scroll
            // and unseen state, the other for layout and typing state.
            VisibleChanged += WidgetChatSession_VisibleChanged1;
            Disposed += WidgetChatSession_Disposed;
            xtraScrollableControlDialog.MouseWheel += XtraScrollableControlDialog_MouseWheel;
            xtraScrollableControlDialog.Scroll += XtraScrollableControlDialog_Scroll;
            xtraScrollableControlDialog.AlwaysScrollActiveControlIntoView = false;

            // Both subscriptions are removed again in Dispose; the logged-in event re-evaluates
            // whether sending is possible, and finished transfers remove their placeholder row.
            m_serverConnection.ChatClient.ChatClientLoggedInEvent += ChatClientChatClientLoggedInEvent;
            m_serverConnection.ChatClient.FileTransferProgressChanged += OnFileTransferProgressChanged;
        }

        /// <summary>
        /// Loads the stored history and finishes setup when the control first loads. m_loaded is
        /// set first because every add method returns early without it. Messages are added as a
        /// bulk change, so no per-message scrolling happens, with one scroll to the end afterwards.
        /// </summary>
        private void WidgetChatSession_Load(object sender, EventArgs e)
        {
            m_loaded = true;

            AllowDrop = true;
            // The flow panel is reparented and pinned to the top-left at the scroll host's client
            // width, so only its height grows and the host scrolls it vertically;
            // IsLastMessageInView relies on this origin.
            flowLayoutPanelDialog.Parent = xtraScrollableControlDialog;
            flowLayoutPanelDialog.Location = new Point(0, 0);
            flowLayoutPanelDialog.Width = xtraScrollableControlDialog.ClientRectangle.Width;
            flowLayoutPanelDialog.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            textEditChatMessage.Properties.NullValuePrompt = UccUtils.GetString("DisplayMessageEnterChatMessage");
            textEditChatMessage.Properties.ShowNullValuePromptWhenFocused = true;
            textEditChatMessage.Properties.NullValuePromptShowForEmptyValue = true;

            pictureBoxSendMessage.TooltipText = UccUtils.GetString("TooltipSendChatMessageButton");
            pictureBoxSendFiles.TooltipText = UccUtils.GetString("TooltipSendFilesButton");

            // Layout is suspended around the bulk load so adding many rows does not relayout after
            // each one.
            xtraScrollableControlDialog.SuspendLayout();
            flowLayoutPanelDialog.SuspendLayout();

            InitializeDragDrop(false);
            InitializeDragDropChildControl(flowLayoutPanelDialog, false);
            InitializeDragDropChildControl(xtraScrollableControlDialog, false);
            InitializeDragDropChildControl(textEditChatMessage, true);

            ApplySkin();

            // Tracks peers already looked up so each distinct Jabber ID triggers at most one BLF
            // lookup, which here may search the server synchronously.
            HashSet<string> functionKeyLookupAlreadyDone = new HashSet<string>();
            foreach (UccChatMessage message in m_serverConnection.GetMessages(SessionId))
            {
                AddChatMessage(message, true);

                if (string.IsNullOrEmpty(message.JabberIdPeer) || functionKeyLookupAlreadyDone.Contains(message.JabberIdPeer))
                {
                    continue;
                }

                WidgetBusyLampField blf = GetBusyLampFieldForJabberId(message.JabberIdPeer, true);
                functionKeyLookupAlreadyDone.Add(message.JabberIdPeer);
                CacheBusyLampFieldBitmaps(blf);
            }

            // Widths and row heights are recalculated once after all rows exist, then layout
            // resumes.
            CalculateLayout();

            flowLayoutPanelDialog.ResumeLayout();
            xtraScrollableControlDialog.ResumeLayout();
            ScrollToLatestMessage();

            if (IsMultiUserChat)
            {
                SetTabPageTitleAsync(UccUtils.GetString("ChatChatRoomName"));
            }

            // Sets the editor and buttons to match the chat client's current login state before
            // the user can type.
            DisableChatSendingWhenChatClientIsNotConnected();
            // When file sending is not allowed the attach button is hidden; the send paths check
            // the permission again when used.
            if (!m_mainForm.IsInstantMessagingSendFileAllowed(false))
            {
                pictureBoxSendFiles.Visible = false;
            }
        }

        /// <summary>
        /// Explicit teardown: the flag makes repeat calls no-ops, connection events are unhooked so
        /// the server connection stops calling into this control, the scroll timer is disarmed
        /// before disposal, and BLF widgets, their search requests and cached bitmaps are released
        /// before the handle and the component itself.
        /// </summary>
        public void Dispose()
        {
            if (m_isDisposed)
            {
                return;
            }

            m_isDisposed = true;

            m_serverConnection.ChatClient.ChatClientLoggedInEvent -= ChatClientChatClientLoggedInEvent;
            m_serverConnection.ChatClient.FileTransferProgressChanged -= OnFileTransferProgressChanged;

            m_delayScrollToEnd.Change(Timeout.Infinite, Timeout.Infinite);
            m_delayScrollToEnd.Dispose();

            UnInitializeDragDrop(false);
            UnInitializeDragDropChildControl(flowLayoutPanelDialog, false);
            UnInitializeDragDropChildControl(xtraScrollableControlDialog, false);
            UnInitializeDragDropChildControl(textEditChatMessage, true);

            ClearTemporaryFunctionKeySearchResults();
            flowLayoutPanelDialog.Dispose();
            m_jabberIdToBlfWidgetMap.Clear();
            m_functionKeyIdToBlfWidgetMap.Clear();

            foreach (WidgetBusyLampField widgetBusyLampField in m_chatPeerBusyLampFields)
            {
                widgetBusyLampField.Dispose();
            }

            ClearCachedBusyLampFieldBitmaps();

            DestroyHandle();
            ((Component)this).Dispose();
        }

        /// <summary>
        /// Runs when the component is disposed and drops the child drag handlers; it unhooks itself
        /// first so it runs only once.
        /// </summary>
        private void WidgetChatSession_Disposed(object sender, EventArgs e)
        {
            Disposed -= WidgetChatSession_Disposed;

            xtraScrollableControlDialog.DragEnter -= WidgetChatSession_DragEnter;
            xtraScrollableControlDialog.DragDrop -= WidgetChatSession_DragDrop;
            flowLayoutPanelDialog.DragEnter -= WidgetChatSession_DragEnter;
            flowLayoutPanelDialog.DragDrop -= WidgetChatSession_DragDrop;
            textEditChatMessage.DragEnter -= WidgetChatSession_DragEnter;
            textEditChatMessage.DragDrop -= WidgetChatSession_DragDrop;
        }

        /// <summary>
        /// Any scroll on the dialog marks that the user has taken part in scrolling; until then
        /// CheckIfUserHasChangedScrollPos records nothing and the tab always reopens at the latest
        /// message.
        /// </summary>
        private void XtraScrollableControlDialog_Scroll(object sender, XtraScrollEventArgs e)
        {
            m_userMovedScrollbarAtLeastOnce = true;
        }

        /// <summary>
        /// Scrolls the dialog by one page per wheel event passed in from elsewhere. A negative
        /// delta moves down, clamped to Maximum; otherwise it moves up, snapping to 0 when less
        /// than a page remains. Example: LargeChange 300, Value 200, wheel up: 200 is below 300, so
        /// Value becomes 0 instead of going negative.
        /// </summary>
        internal void OnTextBoxScrolled(MouseEventArgs eventArgs)
        {
            try
            {
                int currentPos = xtraScrollableControlDialog.VerticalScroll.Value;
                int largeChange = xtraScrollableControlDialog.VerticalScroll.LargeChange;
                int maxVal = xtraScrollableControlDialog.VerticalScroll.Maximum;

                if (eventArgs.Delta < 0)
                {
                    int targetPos = currentPos + largeChange;
                    xtraScrollableControlDialog.VerticalScroll.Value = Math.Min(targetPos, maxVal);
                    return;
                }

                if (currentPos < largeChange)
                {
                    xtraScrollableControlDialog.VerticalScroll.Value = 0;
                    return;
                }

                xtraScrollableControlDialog.VerticalScroll.Value -= largeChange;
            }
            catch (Exception)
            {
                // ignore exceptions when scrolling text edit
                return;
            }
        }

        /// <summary>
        /// Wheel input counts as user scrolling just like dragging the bar.
        /// </summary>
        private void XtraScrollableControlDialog_MouseWheel(object sender, MouseEventArgs e)
        {
            m_userMovedScrollbarAtLeastOnce = true;
        }

        /// <summary>
        /// Showing the control counts as switching to this chat, hiding it as leaving; ignored
        /// after Dispose.
        /// </summary>
        private void WidgetChatSession_VisibleChanged1(object sender, EventArgs e)
        {
            if (m_isDisposed)
            {
                return;
            }

            if (Visible)
            {
                OnSwitchedToChatTab();
            }
            else
            {
                OnSwitchedToOtherChatTab();
            }
        }

        /// <summary>
        /// If the user left the tab scrolled away from the newest message, that position is
        /// restored and the unseen counter is kept. Otherwise it jumps to the end, schedules a
        /// second jump 50 ms later, and clears the unseen counter. Nothing happens before the
        /// handle exists.
        /// </summary>
        private void OnSwitchedToChatTab()
        {
            if (m_isDisposed)
            {
                return;
            }

            if (!IsHandleCreated)
            {
                return;
            }

            if (m_scrollPosChangedByUser)
            {
                SetScrollPos(m_lastUserScrollPos);
                SetFocusToTextBox();
                return;
            }

            ScrollToLatestMessage();
            TriggerDelayedScrollToLatestMessage();
            SetFocusToTextBox();
            ResetCounterUnseenMessages();
        }

        /// <summary>
        /// Leaving the tab only records the scroll state so the next switch back can restore it.
        /// </summary>
        private void OnSwitchedToOtherChatTab()
        {
            CheckIfUserHasChangedScrollPos();
        }

        public void SetFocusToTextBox()
        {
            textEditChatMessage.Select();
        }

        /// <summary>
        /// Arms the one-shot timer for 50 ms; calling again before it fires restarts the wait, so
        /// bursts collapse into one scroll.
        /// </summary>
        private void TriggerDelayedScrollToLatestMessage()
        {
            if (!IsHandleCreated)
            {
                return;
            }

            if (m_isDisposed)
            {
                return;
            }

            m_delayScrollToEnd.Change(50, Timeout.Infinite);
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the scroll itself is posted to the UI thread through
        /// the main form.
        /// </summary>
        private void DelayedScrollToLatestMessageTimerCallback(object state)
        {
            if (!IsHandleCreated)
            {
                return;
            }

            if (m_isDisposed)
            {
                return;
            }

            m_mainForm.BeginInvoke(new Action(() =>
            {
                ScrollToLatestMessage();
            }));
        }

        /// <summary>
        /// The highest Value a user can reach is Maximum - LargeChange + 1; for example Maximum 999
        /// and LargeChange 300 give 700, which shows the last page with the newest message at the
        /// bottom.
        /// </summary>
        internal void ScrollToLatestMessage()
        {
            int maxPos = xtraScrollableControlDialog.VerticalScroll.Maximum -
                xtraScrollableControlDialog.VerticalScroll.LargeChange + 1;
            xtraScrollableControlDialog.VerticalScroll.Value = maxPos;
        }

        /// <summary>
        /// Scrolls only as far as needed to make the given row visible; used for placeholder rows.
        /// </summary>
        private void ScrollToMessage(Control control)
        {
            xtraScrollableControlDialog.ScrollControlIntoView(control);
        }

        /// <summary>
        /// Tests whether the newest message row overlaps the visible part of the dialog. The row's
        /// location is relative to the flow panel, which sits at the origin of the scrolled area,
        /// and DisplayRectangle.Y turns negative as the view scrolls down, so the viewport is (0,
        /// -Y, client width, client height). Example: scrolled 400 down with a 300-high client
        /// gives Y 400 to 700; a row at Y 650 intersects. Returns false with no message.
        /// </summary>
        private bool IsLastMessageInView()
        {
            VisualChatMessage lastMessageVisual = flowLayoutPanelDialog.GetLastDisplayedChatMessage(false);
            if (lastMessageVisual == null)
            {
                return false;
            }

            Rectangle messageRectAbsolute = new Rectangle(lastMessageVisual.Location, lastMessageVisual.Size);
            Rectangle dialogRect = xtraScrollableControlDialog.DisplayRectangle;
            Rectangle clientRect = xtraScrollableControlDialog.ClientRectangle;

            Rectangle messageRectRelativeToDisplayRect = new Rectangle(0, -dialogRect.Y, clientRect.Width, clientRect.Height);
            bool intersects = messageRectAbsolute.IntersectsWith(messageRectRelativeToDisplayRect);

            return intersects;
        }

        /// <summary>
        /// Called when leaving the tab: only after the user has scrolled at least once does it
        /// remember the position, and it marks that position as user-chosen only when the newest
        /// message is out of view.
        /// </summary>
        private void CheckIfUserHasChangedScrollPos()
        {
            if (!m_userMovedScrollbarAtLeastOnce)
            {
                return;
            }

            int scrollPos = xtraScrollableControlDialog.VerticalScroll.Value;
            m_scrollPosChangedByUser = !IsLastMessageInView();

            m_lastUserScrollPos = scrollPos;
        }

        /// <summary>
        /// Clamps a remembered position into the reachable range before applying it, since content
        /// may have grown or shrunk while the tab was hidden; values below Minimum go to 0 and
        /// values past the last page go to Maximum - LargeChange + 1.
        /// </summary>
        private void SetScrollPos(int newScrollPos)
        {
            int scrollMinPos = xtraScrollableControlDialog.VerticalScroll.Minimum;
            int scrollMaxPos = xtraScrollableControlDialog.VerticalScroll.Maximum;
            int scrollMaxPosAllowed = 1 + scrollMaxPos - xtraScrollableControlDialog.VerticalScroll.LargeChange;

            if (newScrollPos < scrollMinPos)
            {
                xtraScrollableControlDialog.VerticalScroll.Value = 0;
                return;
            }

            if (newScrollPos > scrollMaxPosAllowed)
            {
                xtraScrollableControlDialog.VerticalScroll.Value = scrollMaxPosAllowed;
                return;
            }

            xtraScrollableControlDialog.VerticalScroll.Value = newScrollPos;
        }

        private void TextEditChatMessage_Click(object sender, EventArgs e)
        {
            ResetCounterUnseenMessages();
        }

        /// <summary>
        /// Clears the unseen count and its timestamp, redraws the tab icon and asks the manager to
        /// recompute its total; returns at once when already zero, so repeated key presses cost
        /// nothing.
        /// </summary>
        internal void ResetCounterUnseenMessages()
        {
            if (CountUnseenMessages == 0)
            {
                return;
            }

            m_logger.Trace("Reset counter of unseen messages: {0}", CountUnseenMessages);

            CountUnseenMessages = 0;
            LastUnseenMessageTimeStamp = DateTime.MinValue;
            ShowChatStateIconInTabButton();
            m_parentChatManager?.UpdateTotalUnseenChatMessagesCounter();
        }

        /// <summary>
        /// Only updates state; callers refresh the tab icon afterwards.
        /// </summary>
        private void IncrementUnseenChatMessageCounter()
        {
            LastUnseenMessageTimeStamp = DateTime.Now;
            CountUnseenMessages++;
        }

        /// <summary>
        /// This control never starts an internal drag, so it supplies no data.
        /// </summary>
        protected override void OnInitDragDropData(out UccDragDropData uccDragDropData)
        {
            uccDragDropData = null;
        }

        /// <summary>
        /// Accepts dragged chat peers and busy lamp fields that carry a Jabber ID, offering to make
        /// a group chat; the user's own BLF and items without a Jabber ID are refused, the break
        /// leading to the final false.
        /// </summary>
        protected override bool CanDropHere(UccDragDropData uccDragDropData, Point mousePosClientCoordinates, ref UccDragDropEffect uccDragDropEffect)
        {
            switch (uccDragDropData.DragDropSource)
            {
                case UccDragDropSource.DragDropSourceChatPeer:
                    {
                        if (string.IsNullOrEmpty(uccDragDropData.JabberId))
                        {
                            break;
                        }

                        uccDragDropEffect = UccDragDropEffect.DragDropGroupchat;
                        return true;
                    }
                case UccDragDropSource.DragDropSourceBusyLampField:
                    {
                        if (uccDragDropData.IsSelfBlf)
                        {
                            return false;
                        }

                        if (string.IsNullOrEmpty(uccDragDropData.JabberId))
                        {
                            break;
                        }

                        uccDragDropEffect = UccDragDropEffect.DragDropGroupchat;
                        return true;
                    }
            }

            return false;
        }

        /// <summary>
        /// Turns a drop into group-chat invitations. In a multi-user chat the dropped peer is
        /// invited to this room. In a one-to-one chat a new room is created and both the current
        /// peer and the dropped one are invited, unless the dropped peer is the current peer, which
        /// does nothing.
        /// </summary>
        protected override void DropHere(UccDragDropData dragDropData, Point mousePosClientCoordinates, UccDragDropEffect uccDragDropEffect)
        {
            if (uccDragDropEffect != UccDragDropEffect.DragDropGroupchat)
            {
                return;
            }

            switch (dragDropData.DragDropSource)
            {
                case UccDragDropSource.DragDropSourceChatPeer:
                case UccDragDropSource.DragDropSourceBusyLampField:
                    {
                        string groupchatSession;
                        if(IsMultiUserChat)
                        {
                            groupchatSession = SessionId;
                        }
                        else
                        {
                            string thisChatPeerJabberId = m_serverConnection.GetJabberIdForSession(SessionId);
                            if (thisChatPeerJabberId == dragDropData.JabberId)
                            {
                                return;
                            }

                            groupchatSession = m_serverConnection.CreateMultiUserChatSession(string.Empty);
                            m_serverConnection.InviteToMultiUserChat(groupchatSession, thisChatPeerJabberId, false);
                        }

                        string BlfJabberId = dragDropData.JabberId;
                        if (!string.IsNullOrEmpty(BlfJabberId))
                            m_serverConnection.InviteToMultiUserChat(groupchatSession, BlfJabberId, false);

                        break;
                    }
            }
        }

        /// <summary>
        /// Handles plain file drops; only the file-drop format is read, and errors while reading or
        /// sending are logged, not shown.
        /// </summary>
        private void WidgetChatSession_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }

            try
            {
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
                SendFiles(files);
            }
            catch (Exception exc)
            {
                m_logger.ErrorException("", exc);
            }
        }

        /// <summary>
        /// Asks for confirmation, then sends each file to the session's peer. The prompt lists at
        /// most five names followed by a single ellipsis: for seven files it shows five names and
        /// '...', while the count in the text says 7. Nothing is sent without a peer Jabber ID,
        /// permission, or a Yes answer; files is enumerated twice, once for the text and once to
        /// send.
        /// </summary>
        private void SendFiles(IEnumerable<string> files)
        {
            if (files == null)
            {
                return;
            }

            if (!m_mainForm.IsInstantMessagingSendFileAllowed(true))
            {
                return;
            }

            string peerJabberId = m_serverConnection.GetJabberIdForSession(SessionId);
            if (string.IsNullOrEmpty(peerJabberId))
            {
                return;
            }

            string fileNameText = "\r\n";
            int countFiles = 0;
            foreach (string file in files)
            {
                if (countFiles < 5)
                {
                    fileNameText += "\r\n" + file;
                }
                else if (countFiles == 5)
                {
                    fileNameText += "\r\n...";
                }

                countFiles++;
            }

            string promptMessage = string.Format(UccUtils.GetString("MessageFileTransferConfirmation"), countFiles, m_sessionName);
            promptMessage += fileNameText;

            if (XtraMessageBox.Show(this, promptMessage, UccUtils.GetString("ApplicationName"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            foreach (string file in files)
            {
                m_serverConnection.SendFile(peerJabberId, file, string.Empty, false);
            }
        }

        /// <summary>
        /// Saves a pasted image as a PNG in the configured sent-files folder, or the temp folder
        /// when none is set, then sends it to the peer after confirmation.
        /// </summary>
        private void HandleDroppedImage(Image img)
        {
            if (img == null)
            {
                return;
            }

            if (!m_mainForm.IsInstantMessagingSendFileAllowed(true))
            {
                return;
            }

            string promptMessage = string.Format(UccUtils.GetString("MessageClipboardImageTransferConfirmation"), m_sessionName);
            if (XtraMessageBox.Show(this, promptMessage, UccUtils.GetString("ApplicationName"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            string outboundFilePath = Properties.Settings.Default.SentFilesFolder;
            if (string.IsNullOrEmpty(outboundFilePath))
            {
                outboundFilePath = Path.GetTempPath();
            }

            // A failure to create the folder is ignored here.
            try
            {
                if (!Directory.Exists(outboundFilePath))
                {
                    Directory.CreateDirectory(outboundFilePath);
                }
            }
            catch (Exception)
            {
                // ignore exception when creating directory for saving image
            }

            // The name embeds year-month-day_hour-minute; if that file exists, suffixes -1, -2 and
            // so on up to -999 are tried, so several images pasted in the same minute get distinct
            // names.
            DateTime now = DateTime.Now;
            string dateString = string.Format("{0}-{1:00}-{2:00}_{3:00}-{4:00}", now.Year, now.Month, now.Day, now.Hour, now.Minute);
            string outboundFileName = string.Format(UccUtils.GetString("ChatFileTransferImageFileName"), dateString);
            string outboundFilePathAndName = Path.Combine(outboundFilePath, outboundFileName);

            for (int i = 1; i < 1000; i++)
            {
                if (!File.Exists(outboundFilePathAndName))
                {
                    break;
                }

                string fileName = string.Format("{0}-{1}", dateString, i);
                outboundFileName = string.Format(UccUtils.GetString("ChatFileTransferImageFileName"), fileName);
                outboundFilePathAndName = Path.Combine(outboundFilePath, outboundFileName);
            }

            img.Save(outboundFilePathAndName, System.Drawing.Imaging.ImageFormat.Png);

            Uri fileUrl = new Uri(outboundFilePathAndName);
            string fileUrlAbsolute = fileUrl.AbsoluteUri;

            string peerJabberId = m_serverConnection.GetJabberIdForSession(SessionId);
            if (string.IsNullOrEmpty(peerJabberId))
            {
                return;
            }

            m_serverConnection.SendFile(peerJabberId, outboundFilePathAndName, string.Empty, false);
        }

        /// <summary>
        /// Enter uses the same test as Over, so the cursor shows Copy for files and no effect for
        /// anything else from the moment it arrives.
        /// </summary>
        private void WidgetChatSession_DragEnter(object sender, DragEventArgs e)
        {
            WidgetChatSession_DragOver(sender, e);
        }

        private void WidgetChatSession_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
                return;
            }
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Runs the lookup on a thread-pool task so a server search does not block the UI;
        /// exceptions are logged because nothing awaits the task.
        /// </summary>
        private void SearchAndUpdatePeerBlfAsync(string jabberId)
        {
            Task.Factory.StartNew(() =>
            {
                try
                {
                    SearchAndUpdatePeerBlf(jabberId, true);
                }
                catch (Exception exception)
                {
                    m_logger.ErrorException("GetPeerBlfAsync", exception);
                }
            });
        }

        /// <summary>
        /// Resolves the peer's function key (an empty ID means this session's peer), possibly
        /// searching the server, then for one-to-one chats uses the key's name, or the session
        /// name, as the tab title. Tab icon and BLF updates are posted to the UI thread; by then
        /// the key is cached, so GetBusyLampFieldForJabberId can build the widget without a second
        /// search.
        /// </summary>
        private void SearchAndUpdatePeerBlf(string jabberId, bool searchOnServer)
        {
            if (string.IsNullOrEmpty(jabberId))
            {
                jabberId = m_serverConnection.GetJabberIdForSession(SessionId);
            }

            UccFunctionKey functionKey = GetFunctionKeyForJabberId(jabberId, searchOnServer);

            if (!IsMultiUserChat)
            {
                if (functionKey != null)
                {
                    m_functionKey = functionKey;
                    m_sessionName = m_functionKey.Name;
                }
                else
                {
                    m_sessionName = m_serverConnection.GetSessionName(SessionId);
                }

                SetTabPageTitleAsync(m_sessionName);
            }

            m_mainForm.BeginInvoke(new Action(() =>
            {
                ShowChatStateIconInTabButton();

                WidgetBusyLampField busyLampField = GetBusyLampFieldForJabberId(jabberId, false);
                UpdateBlfsInChatMessagesAsync(jabberId, busyLampField);
            }));
        }

        /// <summary>
        /// Callable from background tasks, since the title change is posted to the UI thread.
        /// </summary>
        private void SetTabPageTitleAsync(string title)
        {
            m_mainForm.BeginInvoke(new Action(() =>
            {
                SetTabPageTitle(title);
            }));
        }

        /// <summary>
        /// Empty titles are ignored so a failed lookup keeps the previous title; the text is shown
        /// after a leading space.
        /// </summary>
        private void SetTabPageTitle(string title)
        {
            if (string.IsNullOrEmpty(title))
            {
                return;
            }

            TabPage.Text = " " + title;
        }

        /// <summary>
        /// Panel2, the input area, is the fixed panel of a vertical split, so this position is the
        /// editor area's height.
        /// </summary>
        internal int GetSplitterPosition()
        {
            return splitContainer.SplitterPosition;
        }

        internal void SetSplitterPosition(int newPos)
        {
            splitContainer.SplitterPosition = newPos;
        }

        public WidgetTypes WidgetType => WidgetTypes.WidgetChatSession;

        public string SessionId { get; }

        public string JabberId { get; set; }

        public XtraTabPage TabPage { get; }

        public bool IsMultiUserChat { get; }

        /// <summary>
        /// Set once any message is added and never reset here.
        /// </summary>
        public bool HasMessages { get; private set; }

        public int MessagesCount => flowLayoutPanelDialog.MessagesCount;

        /// <summary>
        /// Selecting or deselecting the session updates the tab icon and runs the same switch
        /// handlers as visibility changes.
        /// </summary>
        public bool IsSelectedChatSession
        {
            get => m_isSelectedChatSession;
            set
            {
                m_isSelectedChatSession = value;
                ShowChatStateIconInTabButton();

                if (m_isSelectedChatSession)
                {
                    OnSwitchedToChatTab();
                }
                else
                {
                    OnSwitchedToOtherChatTab();
                }
            }
        }

        private bool m_isSelectedChatSession;
        private bool m_peerIsComposing;
        private bool m_isTyping;
        private bool m_isDisposed;
        private bool m_loaded;

        private readonly Bitmap m_newMessagesAnimatedGif;
        private bool m_showingNewMessageAnimation;

        /// <summary>
        /// Scroll state saved when leaving the tab and restored on return only while the newest
        /// message was out of view.
        /// </summary>
        private int m_lastUserScrollPos;
        private bool m_scrollPosChangedByUser;
        private bool m_userMovedScrollbarAtLeastOnce;

        private System.Threading.Timer m_delayScrollToEnd;

        private UccFunctionKey m_functionKey = null;

        private System.Threading.Timer m_asyncReloadOfChatMessagesTimer;

        /// <summary>
        /// Grouping state for AddChatMessage: the last day that got a date line, the newest
        /// timestamp seen for order checks, and the visuals further same-side messages can be
        /// appended to; ReloadChatMessages resets all of these.
        /// </summary>
        private DateTime m_lastMessageDate = DateTime.MinValue;
        private DateTime m_lastMessageTimestamp = DateTime.MinValue;
        private VisualChatMessage m_lastInboundChatMessageVisual = null;
        private VisualChatMessage m_lastOutboundChatMessageVisual = null;
        /// <summary>
        /// Maps each message key to the visual showing it, so a message is never added twice and
        /// send errors can be attached to the right visual; several keys can share one merged
        /// visual.
        /// </summary>
        private readonly Dictionary<string, VisualChatMessage> m_displayedMessages = new Dictionary<string, VisualChatMessage>();

        /// <summary>
        /// Time of the latest unseen inbound message, reset to MinValue when the counter is
        /// cleared.
        /// </summary>
        internal DateTime LastUnseenMessageTimeStamp = DateTime.MinValue;

        /// <summary>
        /// Skin active when messages were last built; ApplySkin rebuilds all messages only when the
        /// selected skin differs from it.
        /// </summary>
        private string m_lastUsedSkin = UccSkinManager.SelectedSkin;

        /// <summary>
        /// Color given to each group-chat peer, kept per session so a peer keeps one color in this
        /// room.
        /// </summary>
        private readonly Dictionary<string, Color> m_jabberIdToColorDict = new Dictionary<string, Color>();
        /// <summary>
        /// Draft text saved when the connection drops, so it can be put back after reconnecting.
        /// </summary>
        private string m_lastEnteredChatMessageBeforeLoosingConnection = string.Empty;

        private void xtraScrollableControlDialog_ClientSizeChanged(object sender, EventArgs e)
        {
            CalculateLayout();
        }

        /// <summary>
        /// Skin formats shared by all sessions; ApplySkinStatic re-reads them after a skin change.
        /// </summary>
        private static UccSkinFormat m_formatChatSession = UccSkinManager.GetFormat("ChatManager", "ChatSession");
        private static UccSkinFormat m_formatCounter = UccSkinManager.GetFormat("ChatManager", "NewMessageCounter");
        private static UccSkinFormat m_formatInfoLine = UccSkinManager.GetFormat("ChatManager", "InfoLine");

        private static UccSkinFormat _formatChatButtons = UccSkinManager.GetFormat("ChatManager", "ChatButtons");

        private static List<Color> m_groupChatPeerColors = null;

        /// <summary>
        /// Fonts start null and are created only by ApplySkinStatic, so it must run before counters
        /// or info lines are drawn.
        /// </summary>
        private static Font m_fontCounter = null;
        private static Font m_fontInfoLine = null;

        public static void ApplySkinStatic()
        {
            m_formatChatSession = UccSkinManager.GetFormat("ChatManager", "ChatSession");
            m_formatCounter = UccSkinManager.GetFormat("ChatManager", "NewMessageCounter");
            m_formatInfoLine = UccSkinManager.GetFormat("ChatManager", "InfoLine");

            _formatChatButtons = UccSkinManager.GetFormat("ChatManager", "ChatButtons");

            m_fontCounter = new Font(m_formatCounter.Font, m_formatCounter.FontSize, m_formatCounter.FontUnit);
            m_fontInfoLine = new Font(m_formatInfoLine.Font, m_formatInfoLine.FontSize, m_formatInfoLine.FontUnit);
        }

        /// <summary>
        /// Applies skin colors and button images to this session. While the selected skin still
        /// equals m_lastUsedSkin, set at construction, messages are not rebuilt; after a skin
        /// switch every message visual is rebuilt. BLF states are refreshed each time, which clears
        /// and re-searches all peer function keys.
        /// </summary>
        public void ApplySkin()
        {
            splitContainer.Panel1.BackColor = m_formatChatSession.BackColor;
            splitContainer.Panel2.BackColor = m_formatChatSession.BackColor;

            Appearance.BackColor = m_formatChatSession.BackColor;
            panelDialogFrame.ForeColor = m_formatChatSession.ForeColor;
            panelDialogFrame.BackColor = m_formatChatSession.BackColor;
            flowLayoutPanelDialog.BackColor = m_formatChatSession.BackColor;
            xtraScrollableControlDialog.BackColor = m_formatChatSession.BackColor;

            panelChatEditBackground.BorderColor = m_formatChatSession.BorderColor;
            panelChatEditBackground.BackColor = m_formatChatSession.BackColor;
            textEditChatMessage.BackColor = m_formatChatSession.BackColor;

            // Each button gets a normal and a highlight image, rendered at the scaled 21 x 21
            // size.
            Size iconSize = UccSkinManager.UpScaleSize(21, 21, true);
            pictureBoxSendMessage.RegularImage = UccSkinManager.RenderSvg("Chat", "Chat_SendMessageButton.svg", iconSize, UccColors.UccFillColorSelected);
            pictureBoxSendMessage.MouseOverImage = UccSkinManager.RenderSvg("Chat", "Chat_SendMessageButton.svg", iconSize, _formatChatButtons.HighLightColor);

            pictureBoxSendFiles.RegularImage = UccSkinManager.RenderSvg("Chat", "chat_paper_clip.svg", iconSize, UccColors.UccFillColorSelected);
            pictureBoxSendFiles.MouseOverImage = UccSkinManager.RenderSvg("Chat", "chat_paper_clip.svg", iconSize, _formatChatButtons.HighLightColor);

            ShowChatStateIconInTabButton();

            try
            {
                if (m_lastUsedSkin != UccSkinManager.SelectedSkin)
                {
                    ReloadChatMessages();
                }
            }
            catch (Exception x)
            {
                m_logger.ErrorException("", x);
            }

            m_lastUsedSkin = UccSkinManager.SelectedSkin;
            RefreshAllBlfStates();
        }

        /// <summary>
        /// Rebuilds the whole dialog from the server's stored messages: clearing the dedupe map and
        /// grouping state makes AddChatMessage treat every message as new, re-adding date lines and
        /// re-merging runs. Must run on the UI thread; the timer path posts it there.
        /// </summary>
        private void ReloadChatMessages()
        {
            xtraScrollableControlDialog.SuspendLayout();
            flowLayoutPanelDialog.SuspendLayout();

            flowLayoutPanelDialog.Clear();

            m_lastMessageDate = DateTime.MinValue;
            m_lastMessageTimestamp = DateTime.MinValue;

            m_lastInboundChatMessageVisual = null;
            m_lastOutboundChatMessageVisual = null;
            m_displayedMessages.Clear();

            foreach (UccChatMessage message in m_serverConnection.GetMessages(SessionId))
            {
                AddChatMessage(message, true);
            }

            flowLayoutPanelDialog.ResumeLayout();
            xtraScrollableControlDialog.ResumeLayout();
            ScrollToLatestMessage();
        }

        /// <summary>
        /// While the tab is not selected and unseen messages exist the animated image is shown, and
        /// the flag keeps it from being reassigned on each further message. Otherwise the static
        /// presence bubble is built, which may be null.
        /// </summary>
        private void ShowChatStateIconInTabButton()
        {
            if (!m_isSelectedChatSession && CountUnseenMessages > 0)
            {
                if (m_showingNewMessageAnimation)
                {
                    return;
                }

                m_showingNewMessageAnimation = true;
                TabPage.Image = m_newMessagesAnimatedGif;
            }
            else
            {
                TabPage.Image = GetChatStateBubbleWithOverlay(null);
                m_showingNewMessageAnimation = false;
            }
        }

        /// <summary>
        /// Icon for the panel selector, rendered at a scaled 44 x 22 with extra canvas padding
        /// added.
        /// </summary>
        public Image GetPanelIcon()
        {
            return ImageUtils.EnlargeCanvas(UccSkinManager.RenderSvg("Panels", "window_option_chat.svg", UccSkinManager.UpScaleSize(44, 22, true), false),
                UccSkinManager.UpScalePadding(0, 0, 4, 0));
        }

        public string GetPanelTitle()
        {
            return UccUtils.GetString("TitleChatPanel");
        }

        /// <summary>
        /// Handles wheel events forwarded from the main form in screen coordinates; it scrolls only
        /// when the pointer is over the dialog, moving by the raw delta clamped to the bar's range.
        /// Example: Value 500 and one notch up, delta 120, gives 380. With no vertical bar the
        /// horizontal bar is used instead.
        /// </summary>
        internal void OnFormMouseWheel(Point screenPos, int delta)
        {
            m_userMovedScrollbarAtLeastOnce = true;

            Point mousePos = PointToClient(screenPos);

            if (!xtraScrollableControlDialog.ClientRectangle.Contains(mousePos))
            {
                return;
            }

            if (xtraScrollableControlDialog.VerticalScroll.Visible)
            {
                int minPos = xtraScrollableControlDialog.VerticalScroll.Minimum;
                int maxPos = xtraScrollableControlDialog.VerticalScroll.Maximum;
                int targetPos = xtraScrollableControlDialog.VerticalScroll.Value - delta;
                if (targetPos > maxPos)
                {
                    targetPos = maxPos;
                }

                if (targetPos < minPos)
                {
                    targetPos = minPos;
                }

                xtraScrollableControlDialog.VerticalScroll.Value = targetPos;
            }
            else if (xtraScrollableControlDialog.HorizontalScroll.Visible)
            {
                int minPos = xtraScrollableControlDialog.HorizontalScroll.Minimum;
                int maxPos = xtraScrollableControlDialog.HorizontalScroll.Maximum;
                int targetPos = xtraScrollableControlDialog.HorizontalScroll.Value - delta;
                if (targetPos > maxPos)
                {
                    targetPos = maxPos;
                }

                if (targetPos < minPos)
                {
                    targetPos = minPos;
                }

                xtraScrollableControlDialog.HorizontalScroll.Value = targetPos;
            }
        }

        /// <summary>
        /// Dispatches server events for this session: chat state changes become info lines,
        /// composing indicators or title changes; messages become visuals, errors or transfer
        /// placeholders; function-key events are routed to the matching BLF widget. After the
        /// switch only key events continue, identified by functionKeyId; the whole body is guarded
        /// so one bad event only logs.
        /// </summary>
        public void OnUccEvent(UccEventBase uccEvent)
        {
            try
            {
                string functionKeyId = string.Empty;
                UccFunctionKey functionKeyContainingUserState = null;

                switch (uccEvent.EventType)
                {
                    case UccEventType.UccChatSessionEvent:
                        {
                            UccChatSessionEvent chatSessionEvent = uccEvent as UccChatSessionEvent;
                            if (chatSessionEvent == null)
                            {
                                return;
                            }

                            switch (chatSessionEvent.SessionInfo)
                            {
                                case UccChatSessionInfo.PeerStartedTyping:
                                    {
                                        // The resource part is stripped from the sender's ID
                                        // before it is used for the placeholder row's BLF lookup.
                                        ShowComposingNotification(true, UccUtils.RemoveResourceFromJabberId(chatSessionEvent.JabberId));
                                        break;
                                    }
                                case UccChatSessionInfo.PeerStoppedTyping:
                                    {
                                        ShowComposingNotification(false, string.Empty);
                                        break;
                                    }
                                case UccChatSessionInfo.PeerWentOffline:
                                    {
                                        AddInfoLine(UccUtils.GetString("ChatInfoPeerWentOffline"));
                                        break;
                                    }
                                case UccChatSessionInfo.PeerJoinedMultiUserChat:
                                    {
                                        AddInfoLine(string.Format(UccUtils.GetString("ChatInfoPeerJoinedMultiUserChat"), chatSessionEvent.DisplayName));
                                        break;
                                    }
                                case UccChatSessionInfo.MultiUserChatParticipants:
                                    {
                                        // An empty list means the user is alone in the room;
                                        // otherwise names are quoted and comma-separated after the
                                        // localized prefix.
                                        if (chatSessionEvent.Participants.Count == 0)
                                        {
                                            AddInfoLine(UccUtils.GetString("ChatInfoMultiUserChatYouAreTheOnlyParticipant"));
                                        }
                                        else
                                        {
                                            string participantsText = UccUtils.GetString("ChatInfoMultiUserChatCurrentParticipants");
                                            bool first = true;
                                            foreach (UccMultiuserChatParticipant participant in chatSessionEvent.Participants)
                                            {
                                                if (first == true)
                                                {
                                                    participantsText += " '" + participant.Name + "'";
                                                    first = false;
                                                }
                                                else
                                                {
                                                    participantsText += ", '" + participant.Name + "'";
                                                }
                                            }

                                            AddInfoLine(UccUtils.GetString(participantsText));
                                        }

                                        ScrollToLatestMessage();
                                        break;
                                    }
                                case UccChatSessionInfo.PeerLeftMultiUserChat:
                                    {
                                        AddInfoLine(string.Format(UccUtils.GetString("ChatInfoPeerLeftMultiUserChat"), chatSessionEvent.DisplayName));
                                        break;
                                    }
                                case UccChatSessionInfo.ModeratorClosedMultiUserChat:
                                    {
                                        AddInfoLine(UccUtils.GetString("ChatInfoModeratorClosedMultiUserChat"));
                                        m_isMultiUserChatClosed = true;
                                        ShowChatStateIconInTabButton();
                                        break;
                                    }
                                case UccChatSessionInfo.SubjectChanged:
                                    {
                                        if (!string.IsNullOrEmpty(chatSessionEvent.Subject))
                                        {
                                            SetTabPageTitleAsync(chatSessionEvent.Subject);
                                        }

                                        break;
                                    }
                                // Only a session created as multi-user takes its subject as title;
                                // one-to-one titles come from the peer lookup.
                                case UccChatSessionInfo.SessionCreated when chatSessionEvent.IsMultiUserChat:
                                    {
                                        if (!string.IsNullOrEmpty(chatSessionEvent.Subject))
                                        {
                                            SetTabPageTitleAsync(chatSessionEvent.Subject);
                                        }

                                        break;
                                    }
                            }

                            break;
                        }
                    case UccEventType.UccChatMessageEvent:
                        {
                            UccChatMessageEvent chatMessageEvent = uccEvent as UccChatMessageEvent;
                            if (chatMessageEvent == null)
                            {
                                return;
                            }

                            UccChatMessage chatMessage = chatMessageEvent.ChatMessage;
                            if (chatMessage == null)
                            {
                                return;
                            }

                            // Errors, file-transfer notices and normal messages are handled
                            // exclusively; a transfer ID marks the notice kind.
                            if (chatMessageEvent.IsError)
                            {
                                AddChatMessageError(chatMessage, chatMessageEvent.ErrorCode);
                            }
                            else if (!string.IsNullOrEmpty(chatMessageEvent.TransferId))
                            {
                                AddFileTransferComposingMessage(chatMessageEvent.ChatMessage.JabberIdPeer, chatMessageEvent.FileName,
                                    chatMessageEvent.TransferId, chatMessage.Outbound);
                            }
                            else
                            {
                                AddChatMessage(chatMessage, false);

                                // The unseen counter rises only for inbound messages with text,
                                // and only when the user may not have seen them: the manager is
                                // hidden, another tab is selected, or the dialog is scrolled so
                                // the new row is out of view.
                                if (!chatMessage.Outbound && !string.IsNullOrEmpty(chatMessage.MessageText) &&
                                    (!m_parentChatManager.IsChatManagerVisible() || !m_isSelectedChatSession || !IsLastMessageInView()))
                                {
                                    IncrementUnseenChatMessageCounter();
                                    ShowChatStateIconInTabButton();
                                }
                            }
                        }
                        break;
                    // Key state events carry the new user state, so they also refresh cached keys
                    // below; call-info and redirection events only need routing to the widget.
                    case UccEventType.UccFunctionKeyStateEvent:
                        {
                            UccFunctionKeyStateEvent fkStateEvent = uccEvent as UccFunctionKeyStateEvent;
                            functionKeyId = fkStateEvent.FunctionKey.Id;
                            functionKeyContainingUserState = fkStateEvent.FunctionKey;
                            break;
                        }
                    case UccEventType.UccGetCallInfoForKeyAsyncEvent:
                        {
                            functionKeyId = (uccEvent as UccGetCallInfoForKeyAsyncEvent).FunctionKeyId;
                            break;
                        }
                    case UccEventType.UccGetRedirectionsForKeyAsyncEvent:
                        {
                            functionKeyId = (uccEvent as UccGetRedirectionsForKeyAsyncEvent).FunctionKeyId;
                            break;
                        }
                }

                if (string.IsNullOrEmpty(functionKeyId))
                {
                    return;
                }

                WidgetBusyLampField blfWidget;
                // The widget updates itself from the event, then its bitmaps are re-rendered so
                // message visuals show the new state.
                if (m_functionKeyIdToBlfWidgetMap.TryGetValue(functionKeyId, out blfWidget))
                {
                    try
                    {
                        blfWidget.OnUccEvent(uccEvent);
                        CacheBusyLampFieldBitmaps(blfWidget);
                    }
                    catch (Exception exception)
                    {
                        m_logger.ErrorException("Updating BLF failed", exception);
                    }
                }

                if (functionKeyContainingUserState == null)
                {
                    return;
                }

                // Only keys already cached for a Jabber ID are replaced; unknown IDs are not added
                // here.
                lock (m_chatPeerFunctionKeys)
                {
                    if (m_chatPeerFunctionKeys.ContainsKey(functionKeyContainingUserState.JabberId))
                    {
                        m_chatPeerFunctionKeys[functionKeyContainingUserState.JabberId] = functionKeyContainingUserState;
                    }
                }

                // With no key yet, the first state event's key becomes the session's key; after
                // that only events for the same key ID replace it, and the tab icon is redrawn
                // either way.
                if (m_functionKey == null)
                {
                    m_functionKey = functionKeyContainingUserState;
                    ShowChatStateIconInTabButton();
                }
                else if (functionKeyContainingUserState.Id == m_functionKey.Id)
                {
                    m_functionKey = functionKeyContainingUserState;
                    ShowChatStateIconInTabButton();
                }
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// All arguments are ignored; the check is posted through the main form so it runs on the
        /// UI thread.
        /// </summary>
        private void ChatClientChatClientLoggedInEvent(bool _, string __, string ___, UccXmppPresenceState ____, string _____)
        {
            m_mainForm.BeginInvoke(new Action(DisableChatSendingWhenChatClientIsNotConnected));
        }

        /// <summary>
        /// Uses the editor's Enabled state as the previous connection state. On losing the
        /// connection the draft is saved only on that transition, so a repeat call does not
        /// overwrite it with the error text, and the editor shows an error message. On reconnecting
        /// from a disabled state the draft is restored and the store cleared; when already enabled
        /// nothing changes.
        /// </summary>
        private void DisableChatSendingWhenChatClientIsNotConnected()
        {
            bool chatIsConnected = m_serverConnection.ChatClient.IsLoggedIn;

            bool oldConnectedState = textEditChatMessage.Enabled;
            textEditChatMessage.Enabled = chatIsConnected;
            pictureBoxSendMessage.Enabled = chatIsConnected;
            pictureBoxSendFiles.Enabled = chatIsConnected;

            if (!chatIsConnected)
            {
                if (oldConnectedState)
                {
                    m_lastEnteredChatMessageBeforeLoosingConnection = textEditChatMessage.Text;
                }

                textEditChatMessage.Text = UccUtils.GetString("ChatErrorMessageNotConnectedToServer");
                return;
            }

            if (oldConnectedState)
            {
                return;
            }

            textEditChatMessage.Text = m_lastEnteredChatMessageBeforeLoosingConnection;
            m_lastEnteredChatMessageBeforeLoosingConnection = string.Empty;
        }

        /// <summary>
        /// Forces every peer BLF to unavailable for chat and telephony, feeding each widget a
        /// synthetic state event so it redraws and re-caching its bitmaps; the tab icon is
        /// refreshed when a widget carries this session's key ID.
        /// </summary>
        internal void ShowAllBlfsAsOffline()
        {
            foreach (WidgetBusyLampField widgetBusyLampField in m_chatPeerBusyLampFields)
            {
                widgetBusyLampField.FunctionKey.UserState.ChatPresence = UccXmppPresenceState.Unavailable;
                widgetBusyLampField.FunctionKey.UserState.TelephonyState = UccTelephonyUserState.Unavailable;

                UccFunctionKeyStateEvent functionKeyStateEvent = new UccFunctionKeyStateEvent(widgetBusyLampField.FunctionKey);
                widgetBusyLampField.OnUccEvent(functionKeyStateEvent);
                CacheBusyLampFieldBitmaps(widgetBusyLampField);

                if (m_functionKey == null || widgetBusyLampField.FunctionKey.Id != m_functionKey.Id)
                {
                    continue;
                }

                ShowChatStateIconInTabButton();
            }
        }

        /// <summary>
        /// Jabber IDs are copied out first because clearing the search results empties the widget
        /// list; each ID is then looked up again on its own background task, rebuilding keys and
        /// widgets.
        /// </summary>
        internal void RefreshAllBlfStates()
        {
            List<string> jabberIds = new List<string>();
            foreach (WidgetBusyLampField widgetBusyLampField in m_chatPeerBusyLampFields)
            {
                if (string.IsNullOrEmpty(widgetBusyLampField.FunctionKey.JabberId))
                {
                    continue;
                }

                jabberIds.Add(widgetBusyLampField.FunctionKey.JabberId);
            }

            ClearTemporaryFunctionKeySearchResults();

            foreach (string jabberId in jabberIds)
            {
                SearchAndUpdatePeerBlfAsync(jabberId);
            }
        }

        internal int CountUnseenMessages { get; private set; }

        /// <summary>
        /// Builds the tab icon in priority order: unseen messages give a grey bubble with the
        /// count, else a typing peer gives the typing bubble, else presence gives a green or red
        /// bubble with a presence overlay. Rooms count as available until closed; a closed room, or
        /// a one-to-one chat with no key or another presence, gives no background and returns null.
        /// A failed overlay falls back to the plain bubble.
        /// </summary>
        private Image GetChatStateBubbleWithOverlay(Bitmap background)
        {
            Image overlay = null;
            Size overlaySize = UccSkinManager.UpScaleSize(13, 14, true);

            UccXmppPresenceState statusToRender = UccXmppPresenceState.Unavailable;
            if (m_isMultiUserChatClosed)
            {
                statusToRender = UccXmppPresenceState.Unavailable;
            }
            else if (IsMultiUserChat)
            {
                statusToRender = UccXmppPresenceState.Available;
            }
            else if (m_functionKey != null)
            {
                statusToRender = m_functionKey.UserState.ChatPresence;
            }

            if (background == null)
            {
                if (CountUnseenMessages > 0)
                {
                    background = UccSkinManager.RenderSvg("OwnPresence", "chat_big_bubble_grey.svg", overlaySize);
                }
                else if (m_peerIsComposing)
                {
                    background = UccSkinManager.RenderSvg("Chat", "chat_bubble_grey_typing.svg", overlaySize);
                }
                else
                {
                    switch (statusToRender)
                    {
                        case UccXmppPresenceState.Available:
                        case UccXmppPresenceState.Chat:
                            background = UccSkinManager.RenderSvg("OwnPresence", "chat_big_bubble_green.svg", overlaySize);
                            break;
                        case UccXmppPresenceState.Away:
                        case UccXmppPresenceState.ExtendedAway:
                        case UccXmppPresenceState.DoNotDisturb:
                            background = UccSkinManager.RenderSvg("OwnPresence", "chat_big_bubble_red.svg", overlaySize);
                            break;
                        default:
                            background = null;
                            break;
                    }
                }
            }

            if (background == null)
            {
                return null;
            }

            if (CountUnseenMessages > 0)
            {
                background = WriteCounter(background, CountUnseenMessages);
            }
            else
            {
                if (!m_peerIsComposing)
                {
                    switch (statusToRender)
                    {
                        case UccXmppPresenceState.Available:
                        case UccXmppPresenceState.Chat:
                            overlay = UccSkinManager.RenderSvg("OwnPresence", "chat_available.svg", overlaySize);
                            break;
                        case UccXmppPresenceState.Away:
                        case UccXmppPresenceState.ExtendedAway:
                            overlay = UccSkinManager.RenderSvg("OwnPresence", "chat_away.svg", overlaySize);
                            break;
                        case UccXmppPresenceState.DoNotDisturb:
                            overlay = UccSkinManager.RenderSvg("OwnPresence", "chat_dnd.svg", overlaySize);
                            break;
                        default:
                            overlay = null;
                            break;
                    }
                }
            }

            if (overlay == null)
            {
                return background;
            }

            Bitmap bitmap = ImageUtils.AddOverlay(background, overlay, new Point(0, 0));
            if (bitmap == null)
            {
                return background;
            }

            return bitmap;
        }

        /// <summary>
        /// Draws the count into the top-left 13 x 12 area of a copy of the bubble, centred
        /// horizontally; text wider than 13 pixels becomes '∞'. Example: text 7 pixels wide gives
        /// left (13 - 7) / 2 = 3 and a drawing rectangle starting at x 3 that is 10 wide. A count
        /// of 0 or any drawing error returns the original bubble.
        /// </summary>
        private static Bitmap WriteCounter(Bitmap background, int count)
        {
            try
            {
                if (count == 0)
                {
                    return background;
                }

                Size topLeftReticuleSize = new Size(13, 12);

                Bitmap bitmap = new Bitmap(background.Width, background.Height);
                using (Graphics gfxDest = Graphics.FromImage(bitmap))
                {
                    Brush brush = UccSkinManager.GetSolidColorBrush(m_formatCounter.ForeColor);

                    string countText = count.ToString();
                    gfxDest.SmoothingMode = SmoothingMode.HighQuality;

                    SizeF stringSize = gfxDest.MeasureString(countText, m_fontCounter);

                    if (stringSize.Width > topLeftReticuleSize.Width)
                    {
                        countText = "∞";
                        stringSize = gfxDest.MeasureString(countText, m_fontCounter);
                    }

                    // Clamping to the area keeps the centring offset from going negative if the
                    // symbol is still too wide.
                    if (stringSize.Width > topLeftReticuleSize.Width)
                    {
                        stringSize.Width = topLeftReticuleSize.Width;
                    }

                    if (stringSize.Height > topLeftReticuleSize.Height)
                    {
                        stringSize.Height = topLeftReticuleSize.Height;
                    }

                    float top = 1;
                    float left = (topLeftReticuleSize.Width - stringSize.Width) / 2;

                    StringFormat drawFormat = new StringFormat
                    {
                        LineAlignment = StringAlignment.Near
                    };

                    RectangleF textRect = new RectangleF(0 + left, top, topLeftReticuleSize.Width - left,
                        topLeftReticuleSize.Height - top);

                    gfxDest.DrawImage(background, 0, 0);
                    gfxDest.DrawString(countText, m_fontCounter, brush, textRect, drawFormat);

                    return bitmap;
                }
            }
            catch (Exception)
            {
            }

            return background;
        }

        /// <summary>
        /// Date separators reuse the info-line row, showing the long date form of the current
        /// culture.
        /// </summary>
        private void AddDateLine(DateTime timestamp)
        {
            string dateText = timestamp.ToLongDateString();

            AddInfoLine(dateText);
        }

        /// <summary>
        /// Adds a full-width text row with a one-pixel separator at its bottom. The label must stay
        /// the panel's first child, because CalculateLayout recomputes row height from Controls[0].
        /// Height is label height plus its margins plus its Y offset of 6, and the separator sits
        /// one pixel above the row's bottom edge, anchored there as the row resizes.
        /// </summary>
        private void AddInfoLine(string infoMessage)
        {
            try
            {
                XtraPanel panelBlfTextMessagePair = new XtraPanel
                {
                    Width = flowLayoutPanelDialog.ClientSize.Width,
                    Height = 25,
                    Margin = new Padding(0)
                };

                panelBlfTextMessagePair.AutoSizeMode = AutoSizeMode.GrowAndShrink;

                LabelControl infoMessageLabel = new LabelControl
                {
                    Text = infoMessage,
                    Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                    BackColor = m_formatInfoLine.BackColor,
                    ForeColor = m_formatInfoLine.ForeColor,
                    Font = m_fontInfoLine,
                    AutoSize = true,
                    AutoSizeMode = LabelAutoSizeMode.Vertical,
                    Location = new Point(LeftPadding, 6)
                };

                infoMessageLabel.Width = panelBlfTextMessagePair.Width - infoMessageLabel.Location.X - RightPadding;
                panelBlfTextMessagePair.Controls.Add(infoMessageLabel);
                panelBlfTextMessagePair.Height = infoMessageLabel.Height + infoMessageLabel.Margin.Top + infoMessageLabel.Location.Y + infoMessageLabel.Margin.Bottom;

                LabelControl infoMessageSeparator = new LabelControl
                {
                    AutoSizeMode = LabelAutoSizeMode.None,
                    BorderStyle = BorderStyles.Simple
                };

                infoMessageSeparator.Appearance.BorderColor = m_formatInfoLine.BorderColor;

                panelBlfTextMessagePair.Controls.Add(infoMessageSeparator);
                infoMessageSeparator.Location = new Point(LeftPadding, panelBlfTextMessagePair.Height - 1);
                infoMessageSeparator.Height = 1;
                infoMessageSeparator.Width = panelBlfTextMessagePair.Width - infoMessageSeparator.Location.X - RightPadding;
                infoMessageSeparator.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                flowLayoutPanelDialog.AddControl(panelBlfTextMessagePair);
                flowLayoutPanelDialog.AdjustHeight();
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// Keeps every row as wide as the scroll host's client area and recomputes panel heights
        /// from their first child, since labels that auto-size vertically wrap to new heights after
        /// a width change. Skipped while the client width is zero, which would collapse every row.
        /// </summary>
        public void CalculateLayout()
        {
            if (xtraScrollableControlDialog.ClientRectangle.Width == 0)
            {
                return;
            }

            flowLayoutPanelDialog.Width = xtraScrollableControlDialog.ClientRectangle.Width;

            try
            {
                foreach (Control control in flowLayoutPanelDialog.Controls)
                {
                    control.Width = flowLayoutPanelDialog.ClientSize.Width;

                    if (control is XtraPanel panel && panel.Controls.Count >= 1)
                    {
                        Control messageLabel = panel.Controls[0];
                        control.Height = messageLabel.Height + messageLabel.Margin.Top + messageLabel.Location.Y + messageLabel.Margin.Bottom;
                    }
                }

                flowLayoutPanelDialog.AdjustHeight();
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        private bool IsMessageDisplayed(UccChatMessage chatMessage)
        {
            return m_displayedMessages.ContainsKey(chatMessage.ChatMessageKey);
        }

        private bool TryGetChatMessageVisual(UccChatMessage chatMessage, out VisualChatMessage chatMessageVisual)
        {
            return m_displayedMessages.TryGetValue(chatMessage.ChatMessageKey, out chatMessageVisual);
        }

        private void SetChatMessageDisplayed(UccChatMessage chatMessage, VisualChatMessage chatMessageVisual)
        {
            m_displayedMessages[chatMessage.ChatMessageKey] = chatMessageVisual;
        }

        /// <summary>
        /// Reports a failed send in a message box quoting the text, then marks the visual that
        /// holds it. Texts up to 50 characters are quoted whole; longer ones are cut to the first
        /// 25 plus '...'. Literal \n markers in the localized string become real line breaks. If no
        /// visual holds the message, only the box is shown.
        /// </summary>
        private void AddChatMessageError(UccChatMessage chatMessage, int errorCode)
        {
            if (!m_loaded)
            {
                return;
            }

            try
            {
                string messagePartial = chatMessage.MessageText.Length <= 50 ? chatMessage.MessageText : chatMessage.MessageText.Substring(0, 25) + "...";
                XtraMessageBox.Show(this, string.Format(UccUtils.GetString("ChatErrorMessageCouldNotBeSent").Replace(@"\n ", Environment.NewLine).Replace(@"\n", Environment.NewLine), messagePartial),
                    UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Error);

                VisualChatMessage chatMessageVisual;
                if (!TryGetChatMessageVisual(chatMessage, out chatMessageVisual))
                {
                    return;
                }

                chatMessageVisual.AddChatMessageError(UccUtils.GetString("ChatInfoConnectionClosedOnError"), chatMessage.Timestamp);
                flowLayoutPanelDialog.AdjustHeight();
                ScrollToLatestMessage();
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// Arms, or re-arms, a one-shot reload in 1 second, so several out-of-order messages
        /// arriving together cause a single rebuild.
        /// </summary>
        private void TriggerAsyncReloadOfChatMessages()
        {
            m_asyncReloadOfChatMessagesTimer.Change(1000, Timeout.Infinite);
        }

        /// <summary>
        /// Timer callback on a thread-pool thread; the reload is posted to the UI thread.
        /// </summary>
        private void OnAsyncReloadOfChatMessagesTimeout(object obj)
        {
            m_mainForm.BeginInvoke(new Action(ReloadChatMessages));
        }

        internal int VisualChatMessageCount => flowLayoutPanelDialog.MessagesCount;

        /// <summary>
        /// Adds one stored or live message. Duplicates by key are ignored. A timestamp older than
        /// the newest seen schedules a full reload to restore order, while the message is still
        /// added now. Runs of non-big messages from the same side, and for inbound the same peer,
        /// on the same day are appended to the previous visual; anything else starts a new visual,
        /// and a direction change ends the other side's run.
        /// </summary>
        private void AddChatMessage(UccChatMessage chatMessage, bool isBulkChange)
        {
            if (!m_loaded)
            {
                return;
            }

            try
            {
                if (chatMessage == null)
                {
                    return;
                }

                if (IsMessageDisplayed(chatMessage))
                {
                    return;
                }

                if (chatMessage.Timestamp < m_lastMessageTimestamp)
                {
                    TriggerAsyncReloadOfChatMessages();
                }
                else
                {
                    m_lastMessageTimestamp = chatMessage.Timestamp;
                }

                HasMessages = true;
                bool isBigMessage = chatMessage.IsMessageBig();

                if (chatMessage.Outbound)
                {
                    // An outbound message ends the inbound run, so the next inbound message starts
                    // a new visual.
                    m_lastInboundChatMessageVisual = null;

                    if (!isBigMessage && m_lastOutboundChatMessageVisual != null && !m_lastOutboundChatMessageVisual.IsBigMessage)
                    {
                        if (m_lastOutboundChatMessageVisual.TimeStamp.Date == chatMessage.Timestamp.Date)
                        {
                            m_lastOutboundChatMessageVisual.AddChatMessage(chatMessage.MessageText, chatMessage.Timestamp);
                            SetChatMessageDisplayed(chatMessage, m_lastOutboundChatMessageVisual);
                            flowLayoutPanelDialog.AdjustHeight();

                            // Outbound appends always scroll to the end unless this is a bulk
                            // load.
                            if (isBulkChange)
                            {
                                return;
                            }

                            ScrollToLatestMessage();
                            return;
                        }
                    }

                    m_lastOutboundChatMessageVisual = AddChatMessage(m_serverConnection.OwnName, chatMessage.MessageText,
                        chatMessage.Timestamp, true, null, chatMessage.JabberIdPeer, isBigMessage, isBulkChange);
                    SetChatMessageDisplayed(chatMessage, m_lastOutboundChatMessageVisual);
                }
                else
                {
                    // A real inbound message replaces the peer-typing placeholder row.
                    RemoveDummyComposingMessage();
                    m_lastOutboundChatMessageVisual = null;

                    if (!isBigMessage && m_lastInboundChatMessageVisual != null && !m_lastInboundChatMessageVisual.IsBigMessage &&
                        m_lastInboundChatMessageVisual.JabberId == chatMessage.JabberIdPeer)
                    {
                        if (m_lastInboundChatMessageVisual.TimeStamp.Date == chatMessage.Timestamp.Date)
                        {
                            // Visibility is checked before appending, so the view follows only if
                            // the user was already at the newest message.
                            bool lastMessageShown = IsLastMessageInView();

                            m_lastInboundChatMessageVisual.AddChatMessage(chatMessage.MessageText, chatMessage.Timestamp);
                            SetChatMessageDisplayed(chatMessage, m_lastInboundChatMessageVisual);
                            flowLayoutPanelDialog.AdjustHeight();

                            if (lastMessageShown && !isBulkChange)
                            {
                                ScrollToLatestMessage();
                            }

                            return;
                        }
                    }

                    // Without a cached BLF a background lookup starts and the name falls back to
                    // the message's own display name; after adding, a second cache check builds
                    // the BLF if the lookup has already cached the key, otherwise
                    // SearchAndUpdatePeerBlf links it when its lookup finishes.
                    WidgetBusyLampField blf = GetBusyLampFieldForJabberId(chatMessage.JabberIdPeer, false);
                    string displayName = GetDisplayName(blf, chatMessage.DisplayName);
                    if (blf == null)
                    {
                        SearchAndUpdatePeerBlfAsync(chatMessage.JabberIdPeer);
                    }

                    m_lastInboundChatMessageVisual = AddChatMessage(displayName, chatMessage.MessageText,
                        chatMessage.Timestamp, false, blf, chatMessage.JabberIdPeer, isBigMessage, isBulkChange);
                    SetChatMessageDisplayed(chatMessage, m_lastInboundChatMessageVisual);

                    if (blf == null)
                    {
                        blf = GetBusyLampFieldForJabberId(chatMessage.JabberIdPeer, false);
                        if (blf == null)
                        {
                            return;
                        }

                        UpdateBlfsInChatMessagesAsync(chatMessage.JabberIdPeer, blf);
                    }
                }
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// Prefers the function key name over the name sent with the message.
        /// </summary>
        private string GetDisplayName(WidgetBusyLampField busyLampField, string chatMessageDisplayName)
        {
            if (busyLampField?.FunctionKey != null)
            {
                return busyLampField.FunctionKey.Name;
            }

            return chatMessageDisplayName;
        }

        /// <summary>
        /// Creates a new visual for one message and appends it, adding a date line first when the
        /// day differs from the last dated message. In multi-user chats each inbound peer gets a
        /// palette color on first appearance: the nth new peer gets color n-1, and from the ninth
        /// on every new peer gets the first color. The panel is capped at the manager's limit, 150
        /// without a manager. Returns null on failure.
        /// </summary>
        private VisualChatMessage AddChatMessage(string author, string chatMessage, DateTime timestamp, bool outbound, WidgetBusyLampField blf, string jabberId, bool isBigMessage, bool isBulkChange)
        {
            try
            {
                bool lastMessageInView = IsLastMessageInView();

                if (timestamp.Date != m_lastMessageDate.Date)
                {
                    m_lastMessageDate = timestamp;
                    AddDateLine(m_lastMessageDate);
                }

                string displayName = author;
                if (blf != null)
                {
                    displayName = blf.FunctionKey.Name;
                }

                VisualChatMessage chatMessageVisual = new VisualChatMessage(this, m_serverConnection, m_barManager, m_mainForm, blf, jabberId, isBigMessage, false)
                {
                    Width = flowLayoutPanelDialog.ClientSize.Width,
                    Anchor = AnchorStyles.Left | AnchorStyles.Right
                };

                if (IsMultiUserChat && !outbound)
                {
                    if (!m_jabberIdToColorDict.TryGetValue(jabberId, out Color peerColor))
                    {
                        int participantsInRoomCount = m_jabberIdToColorDict.Count;
                        if (participantsInRoomCount >= m_groupChatPeerColors.Count)
                        {
                            participantsInRoomCount = 0;
                        }

                        peerColor = m_groupChatPeerColors[participantsInRoomCount];
                        m_jabberIdToColorDict[jabberId] = peerColor;
                    }

                    chatMessageVisual.UsePeerColor = true;
                    chatMessageVisual.PeerColor = peerColor;
                }

                chatMessageVisual.SetChatMessage(displayName, chatMessage, timestamp, outbound);

                int maxChatMessageCount = m_parentChatManager?.MaxChatMessageCountPerSession ?? 150;
                flowLayoutPanelDialog.AddChatMessageVisual(chatMessageVisual, maxChatMessageCount);
                flowLayoutPanelDialog.AdjustHeight();

                // Scrolls only for live messages, and only when the user was at the newest message
                // before adding or the message is one's own.
                if (!isBulkChange && (lastMessageInView || outbound))
                {
                    ScrollToLatestMessage();
                }

                return chatMessageVisual;
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
                return null;
            }
        }

        internal void ReduceCountOfMessagesToMaxAllowed(int maxDisplayCount)
        {
            flowLayoutPanelDialog.ReduceCountOfMessagesToMaxAllowed(maxDisplayCount);
        }

        /// <summary>
        /// Adds a placeholder row for a file transfer, keyed by transfer ID so
        /// OnFileTransferProgressChanged can remove it when the transfer finishes. Nothing is shown
        /// until the session has a function key; inbound rows use the key's name and the peer's
        /// BLF, outbound ones the user's own name. The row is scrolled into view only if the view
        /// was at the newest message.
        /// </summary>
        private void AddFileTransferComposingMessage(string jabberId, string fileName, string transferId, bool outbound)
        {
            if (!m_loaded)
            {
                return;
            }

            try
            {
                if (m_functionKey == null)
                {
                    return;
                }

                bool lastMessageInView = IsLastMessageInView();

                string displayName = m_serverConnection.OwnName;
                WidgetBusyLampField blf = null;
                if (!outbound)
                {
                    displayName = m_functionKey.Name;
                    blf = GetBusyLampFieldForJabberId(jabberId, false);
                }

                VisualChatMessage chatMessageVisual = new VisualChatMessage(this, m_serverConnection, m_barManager, m_mainForm, blf, jabberId, false, true)
                {
                    Width = flowLayoutPanelDialog.ClientSize.Width,
                    Anchor = AnchorStyles.Left | AnchorStyles.Right
                };

                chatMessageVisual.SetFileTransferInformation(displayName, fileName, transferId, DateTime.Now, outbound);
                flowLayoutPanelDialog.AddFileTransferComposingMessage(transferId, chatMessageVisual);
                flowLayoutPanelDialog.AdjustHeight();

                if (!lastMessageInView)
                {
                    return;
                }

                ScrollToMessage(chatMessageVisual);
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// Shows the peer-is-typing placeholder, removing any earlier one first; it needs the
        /// session's function key for the name, so nothing appears before the key is known.
        /// </summary>
        private void AddDummyComposingMessage(string jabberId)
        {
            if (!m_loaded)
            {
                return;
            }

            try
            {
                RemoveDummyComposingMessage();

                if (m_functionKey == null)
                {
                    return;
                }

                bool lastMessageInView = IsLastMessageInView();

                WidgetBusyLampField blf = GetBusyLampFieldForJabberId(jabberId, false);

                VisualChatMessage chatMessageVisual = new VisualChatMessage(this, m_serverConnection, m_barManager, m_mainForm, blf, jabberId, false, false)
                {
                    Width = flowLayoutPanelDialog.ClientSize.Width,
                    Anchor = AnchorStyles.Left | AnchorStyles.Right
                };

                chatMessageVisual.SetDummyMessage(m_functionKey.Name, UccUtils.GetString("ChatPeerIsTypingMessage"));
                flowLayoutPanelDialog.AddDummyComposingMessage(chatMessageVisual);
                flowLayoutPanelDialog.AdjustHeight();

                if (!lastMessageInView)
                {
                    return;
                }

                ScrollToMessage(chatMessageVisual);
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// Intermediate progress is ignored; only a finished transfer removes its placeholder row.
        /// </summary>
        private void OnFileTransferProgressChanged(string streamId, int fileTransferProgress, bool isFinished)
        {
            if (!isFinished)
            {
                return;
            }

            RemoveFileTransferComposingMessage(streamId);
        }

        private void RemoveFileTransferComposingMessage(string streamId)
        {
            flowLayoutPanelDialog.RemoveFileTransferComposingMessage(streamId);
        }

        private void RemoveDummyComposingMessage()
        {
            flowLayoutPanelDialog.RemoveDummyComposingMessage();
        }

        /// <summary>
        /// Posts the BLF update through the main form instead of running it at once; a null widget
        /// is skipped.
        /// </summary>
        private void UpdateBlfsInChatMessagesAsync(string jabberId, WidgetBusyLampField blf)
        {
            try
            {
                if (blf == null)
                {
                    return;
                }

                m_mainForm.BeginInvoke(new Action(() =>
                {
                    UpdateBlfsInChatMessages(jabberId, blf);
                }));
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        private void UpdateBlfsInChatMessages(string jabberId, WidgetBusyLampField blf)
        {
            try
            {
                flowLayoutPanelDialog.UpdateBlfsInChatMessages(jabberId, blf);
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// Shows or clears the typing placeholder only when the state changes, redraws the tab
        /// icon, and while the peer is composing restarts the 45-second timer, so each new
        /// notification extends the indicator and silence clears it.
        /// </summary>
        private void ShowComposingNotification(bool composing, string jabberId)
        {
            try
            {
                timerPeerComposing.Stop();
                if (m_peerIsComposing != composing)
                {
                    m_peerIsComposing = composing;

                    if (composing)
                    {
                        AddDummyComposingMessage(jabberId);
                    }
                    else
                    {
                        RemoveDummyComposingMessage();
                    }
                }

                ShowChatStateIconInTabButton();

                if (composing)
                {
                    timerPeerComposing.Start();
                }
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// Sends the trimmed editor text, ending our typing state first. Whitespace-only text is
        /// discarded. The editor is cleared only when the server returns a peer Jabber ID, so a
        /// send that yields none leaves the draft in place.
        /// </summary>
        private void SendChatMessage()
        {
            try
            {
                if (string.IsNullOrEmpty(textEditChatMessage.Text))
                {
                    return;
                }

                SetTypingStatus(false);

                string chatMessage = textEditChatMessage.Text.Trim();
                if (string.IsNullOrEmpty(chatMessage))
                {
                    textEditChatMessage.Text = "";
                    return;
                }

                string peerJabberId = m_serverConnection.SendMessage(SessionId, chatMessage, true);
                if (string.IsNullOrEmpty(peerJabberId))
                {
                    return;
                }

                textEditChatMessage.Text = "";
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// Tracks our own typing state. Every key press restarts the 10-second timer, but a
        /// notification goes out only on a state change, and only in one-to-one chats whose peer
        /// key is known and not unavailable. The local flag changes even when no notification goes
        /// out.
        /// </summary>
        private void SetTypingStatus(bool isTyping)
        {
            if (isTyping)
            {
                timerTyping.Start();

                if (m_isTyping)
                {
                    return;
                }

                m_isTyping = true;

                if (IsMultiUserChat)
                {
                    return;
                }

                if (m_functionKey == null)
                {
                    return;
                }

                if (m_functionKey.UserState.ChatPresence == UccXmppPresenceState.Unavailable)
                {
                    return;
                }

                m_serverConnection.SendTypingNotification(SessionId, true);
            }
            else
            {
                if (!m_isTyping)
                {
                    return;
                }

                timerTyping.Stop();

                m_isTyping = false;

                if (IsMultiUserChat)
                {
                    return;
                }

                if (m_functionKey == null)
                {
                    return;
                }

                if (m_functionKey.UserState.ChatPresence == UccXmppPresenceState.Unavailable)
                {
                    return;
                }

                m_serverConnection.SendTypingNotification(SessionId, false);
            }
        }

        /// <summary>
        /// Ten seconds without a key press ends the typing state.
        /// </summary>
        private void timerTyping_Tick(object sender, EventArgs e)
        {
            SetTypingStatus(false);
        }

        /// <summary>
        /// No composing notification for 45 seconds clears the indicator.
        /// </summary>
        private void timerPeerComposing_Tick(object sender, EventArgs e)
        {
            timerPeerComposing.Stop();
            ShowComposingNotification(false, string.Empty);
        }

        /// <summary>
        /// Designer-hooked visibility handler: re-layout when shown, since the width may have
        /// changed while hidden; end the typing state when hidden.
        /// </summary>
        private void WidgetChatSession_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                CalculateLayout();
            }
            else
            {
                SetTypingStatus(false);
            }
        }

        /// <summary>
        /// Any character typed clears unseen messages and marks us as typing.
        /// </summary>
        private void textEditChatMessage_KeyPress(object sender, KeyPressEventArgs e)
        {
            ResetCounterUnseenMessages();
            SetTypingStatus(true);
        }

        /// <summary>
        /// Shows the vertical scrollbar only when the text needs more height than the editor has.
        /// An empty editor always drops the scrollbar; once shown it stays until the text is
        /// emptied. The needed height is measured from the memo view info and converted to outer
        /// bounds through the border painter before comparing with the control height.
        /// </summary>
        private void textEditChatMessage_TextChanged(object sender, EventArgs _)
        {
            try
            {
                ScrollBars oldValue = textEditChatMessage.Properties.ScrollBars;

                if (string.IsNullOrEmpty(textEditChatMessage.Text))
                {
                    if (oldValue == ScrollBars.None)
                    {
                        return;
                    }

                    textEditChatMessage.Properties.ScrollBars = ScrollBars.None;
                    return;
                }

                if (oldValue == ScrollBars.Vertical)
                {
                    return;
                }

                MemoEditViewInfo mev = textEditChatMessage.GetViewInfo() as MemoEditViewInfo;
                if (mev == null)
                {
                    return;
                }

                using (GraphicsCache cache = new GraphicsCache(textEditChatMessage.CreateGraphics()))
                {
                    int neededHeightText = mev.CalcHeight(cache, mev.MaskBoxRect.Width);
                    ObjectInfoArgs args = new ObjectInfoArgs { Bounds = new Rectangle(0, 0, mev.ClientRect.Width, neededHeightText) };
                    Rectangle rect = mev.BorderPainter.CalcBoundsByClientRectangle(args);
                    if (rect.Height <= textEditChatMessage.Height)
                    {
                        return;
                    }
                }

                textEditChatMessage.Properties.ScrollBars = ScrollBars.Vertical;
            }
            catch (ObjectDisposedException)
            {
                m_logger.Trace("Chat editor already disposed");
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// Only a left mouse click opens the file picker; permission is checked before the dialog,
        /// so a refused user sees no picker.
        /// </summary>
        private void pictureBoxSendFiles_Click(object sender, EventArgs e)
        {
            if (!ValidateMouseEventLeftClick(e))
            {
                return;
            }

            if (!m_mainForm.IsInstantMessagingSendFileAllowed(true))
            {
                return;
            }

            IEnumerable<string> filenames = GetFilesToSend();
            if (filenames == null)
            {
                return;
            }

            SendFiles(filenames);
        }

        /// <summary>
        /// Returns null when cancelled or when the dialog fails; several files can be picked.
        /// </summary>
        private IEnumerable<string> GetFilesToSend()
        {
            OpenFileDialog dialog = new OpenFileDialog
            {
                AutoUpgradeEnabled = true,
                Multiselect = true
            };

            try
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("Error selecting file.", exception);
                return null;
            }

            return dialog.FileNames;
        }

        private void pictureBoxSendMessage_Click(object sender, EventArgs e)
        {
            if (!ValidateMouseEventLeftClick(e))
            {
                return;
            }

            SendChatMessage();
        }

        /// <summary>
        /// Click passes a MouseEventArgs for mouse clicks; anything else, or another button, is
        /// rejected.
        /// </summary>
        private bool ValidateMouseEventLeftClick(EventArgs e)
        {
            if (!(e is MouseEventArgs mouseEvent))
            {
                return false;
            }

            if (mouseEvent.Button != MouseButtons.Left)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Plain Enter is swallowed here so no line break is inserted; sending happens on KeyUp.
        /// Ctrl+Enter and Shift+Enter pass through to the editor. Ctrl+V and Ctrl+Insert first
        /// check the clipboard for files, sending them, or else an image; the key is not marked
        /// handled, so the editor's own paste still runs.
        /// </summary>
        private void textEditChatMessage_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            switch (eventArgs.KeyCode)
            {
                case Keys.Return:
                    {
                        if (eventArgs.Control)
                        {
                            return;
                        }

                        if (eventArgs.Shift)
                        {
                            return;
                        }

                        eventArgs.SuppressKeyPress = true;
                        eventArgs.Handled = true;

                        return;
                    }
                case Keys.V:
                case Keys.Insert:
                    {
                        if (!eventArgs.Control)
                        {
                            return;
                        }

                        try
                        {
                            StringCollection coll = Clipboard.GetFileDropList();
                            if (coll.Count > 0)
                            {
                                string[] files = new string[coll.Count];
                                coll.CopyTo(files, 0);
                                SendFiles(files);
                            }
                            else
                            {
                                Image img = Clipboard.GetImage();
                                if (img != null)
                                {
                                    HandleDroppedImage(img);
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            m_logger.ErrorException("", exc);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Plain Enter sends on key release, matching the KeyDown handling that suppressed the line
        /// break.
        /// </summary>
        private void textEditChatMessage_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
            {
                return;
            }

            if (e.Control)
            {
                return;
            }

            if (e.Shift)
            {
                return;
            }

            e.SuppressKeyPress = true;
            e.Handled = true;
            SendChatMessage();
        }

        /// <summary>
        /// Returns the cached BLF widget for a Jabber ID or builds one from its function key,
        /// searching the server only when asked. A new widget is registered in the Jabber ID map,
        /// the function key ID map and the widget list, and its bitmaps are cached at once. Returns
        /// null for an empty ID or when no key is found.
        /// </summary>
        private WidgetBusyLampField GetBusyLampFieldForJabberId(string jabberId, bool searchOnServer)
        {
            WidgetBusyLampField blf = null;

            try
            {
                if (string.IsNullOrEmpty(jabberId))
                {
                    return null;
                }

                if (m_jabberIdToBlfWidgetMap.TryGetValue(jabberId, out blf))
                {
                    return blf;
                }

                UccFunctionKey functionKey = GetFunctionKeyForJabberId(jabberId, searchOnServer);

                if (functionKey == null)
                {
                    return blf;
                }

                blf = new WidgetBusyLampField(functionKey, m_serverConnection, m_mainForm, m_barManager, BlfVisualizationType.BlfChatBubble);

                m_jabberIdToBlfWidgetMap.Add(jabberId, blf);
                m_functionKeyIdToBlfWidgetMap.Add(functionKey.Id, blf);
                m_chatPeerBusyLampFields.Add(blf);

                CacheBusyLampFieldBitmaps(blf);
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }

            return blf;
        }

        /// <summary>
        /// Looks in the shared cache under its lock; on a miss, and only when searching is allowed,
        /// asks the server and takes the first result. The search ID is kept so the request can be
        /// terminated later. Any failure is logged and returns whatever was found by then.
        /// </summary>
        internal UccFunctionKey GetFunctionKeyForJabberId(string jabberId, bool searchOnServer)
        {
            if (string.IsNullOrEmpty(jabberId))
            {
                return null;
            }

            UccFunctionKey functionKey = null;

            try
            {
                bool found;
                lock (m_chatPeerFunctionKeys)
                {
                    found = m_chatPeerFunctionKeys.TryGetValue(jabberId, out functionKey);
                }

                // ReSharper disable once InvertIf
                if (!found)
                {
                    if (!searchOnServer)
                    {
                        return null;
                    }

                    UccFunctionKeySearchResult searchResult = m_serverConnection.SearchFunctionKeysByJabberId(jabberId, string.Empty, true);
                    if (searchResult == null)
                    {
                        return null;
                    }

                    if (searchResult.FunctionKeys == null)
                    {
                        return null;
                    }

                    if (searchResult.FunctionKeys.Count == 0)
                    {
                        return null;
                    }

                    lock (m_chatPeerFunctionKeys)
                    {
                        m_functionKeySearchIds.Add(searchResult.SearchId);
                        functionKey = searchResult.FunctionKeys[0];
                        m_chatPeerFunctionKeys[jabberId] = functionKey;
                    }
                }
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("", exception);
            }

            return functionKey;
        }

        /// <summary>
        /// Ends every server search started for peer lookups, disposes all peer BLF widgets and
        /// empties the key cache and both widget maps. Cached bitmaps stay and are replaced when
        /// widgets are rebuilt.
        /// </summary>
        private void ClearTemporaryFunctionKeySearchResults()
        {
            lock (m_chatPeerFunctionKeys)
            {
                foreach (string searchId in m_functionKeySearchIds)
                {
                    m_serverConnection.TerminateSearchRequest(searchId);
                }
            }

            foreach (WidgetBusyLampField widgetBusyLampField in m_chatPeerBusyLampFields)
            {
                widgetBusyLampField.Dispose();
            }

            lock (m_chatPeerFunctionKeys)
            {
                m_functionKeySearchIds.Clear();
                m_chatPeerFunctionKeys.Clear();
            }
            m_chatPeerBusyLampFields.Clear();
            m_jabberIdToBlfWidgetMap.Clear();
            m_functionKeyIdToBlfWidgetMap.Clear();
        }

        /// <summary>
        /// Leaves the session on the server, then releases lookups and widgets.
        /// </summary>
        public void LeaveChatSession()
        {
            m_serverConnection.LeaveChatSession(SessionId);
            ClearTemporaryFunctionKeySearchResults();
        }

        /// <summary>
        /// Renders the widget's two chat-bubble images and swaps them into the cache under the
        /// lock, disposing the old pair afterwards outside it, then invalidates all message visuals
        /// so they repaint with the new images. Keyed by the function key's Jabber ID.
        /// </summary>
        private void CacheBusyLampFieldBitmaps(WidgetBusyLampField blf)
        {
            if (blf == null)
            {
                return;
            }

            string jabberId = blf.FunctionKey.JabberId;

            blf.DrawBlfsForChatBubble(out Bitmap regularBlf, out Bitmap mouseOverBlf);

            Bitmap oldRegularBitmap = null;
            Bitmap oldMouseOverBitmap = null;

            lock (m_regularBlfBitmaps)
            {
                m_regularBlfBitmaps.TryGetValue(jabberId, out oldRegularBitmap);
                m_mouseOverBlfBitmaps.TryGetValue(jabberId, out oldMouseOverBitmap);

                m_regularBlfBitmaps[jabberId] = regularBlf;
                m_mouseOverBlfBitmaps[jabberId] = mouseOverBlf;
            }

            oldRegularBitmap?.Dispose();
            oldMouseOverBitmap?.Dispose();

            flowLayoutPanelDialog.InvalidateAllMessageVisuals();
        }

        /// <summary>
        /// Returns the cached image, or null when none exists yet; the bitmap stays owned by this
        /// cache.
        /// </summary>
        internal Bitmap GetCachedBusyLampFieldBitmap(string jabberId, bool mouseOver)
        {
            Bitmap bitmap = null;

            lock (m_regularBlfBitmaps)
            {
                if (mouseOver)
                {
                    m_mouseOverBlfBitmaps.TryGetValue(jabberId, out bitmap);
                }
                else
                {
                    m_regularBlfBitmaps.TryGetValue(jabberId, out bitmap);
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Disposes every cached bitmap and empties both caches under the same lock used for swaps.
        /// </summary>
        private void ClearCachedBusyLampFieldBitmaps()
        {
            lock (m_regularBlfBitmaps)
            {
                foreach (Bitmap bitmap in m_regularBlfBitmaps.Values)
                {
                    bitmap.Dispose();
                }

                m_regularBlfBitmaps.Clear();

                foreach (Bitmap bitmap in m_mouseOverBlfBitmaps.Values)
                {
                    bitmap.Dispose();
                }

                m_mouseOverBlfBitmaps.Clear();
            }
        }
    }
}
