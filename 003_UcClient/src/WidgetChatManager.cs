/*
 * Keeps one tab per chat session and routes server events to them. OnUccEvent sorts each event:
 * session events open, select or close tabs; a message goes to its session, or creates a server
 * session and a tab when none matches; anything else goes to every session. AddSession and
 * RemoveSession change m_sessions and the tab pages together, and each change refreshes the
 * selection flags and the unseen count passed to FormMain. UpdateOpenChatSessions saves the open
 * peers per login into a setting.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using NLog;
using UccAPI;

namespace UcClient
{
    /// <summary>
    /// The chat panel: one tab per chat session (one-to-one or group chat), each holding a
    /// WidgetChatSession. Session events open and close tabs; messages go to the session they
    /// belong to, and the unseen-message count of all sessions is shown on the quick access bar.
    /// </summary>
    public class WidgetChatManager : XtraUserControl, InterfaceWidget
    {
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        private readonly UccServerConnection m_serverConnection;
        private readonly BarManager m_barManager;
        private readonly FormMain m_mainForm;
        private readonly XtraTabControl m_tabControl;
        /// <summary>
        /// Parallel to the tab pages: each session owns its XtraTabPage, and both collections
        /// change together in AddSession and RemoveSession.
        /// </summary>
        private readonly List<WidgetChatSession> m_sessions = new List<WidgetChatSession>();

        public WidgetChatManager(UccServerConnection serverConnection, BarManager barManager, FormMain mainForm)
        {
            m_serverConnection = serverConnection;
            m_barManager = barManager;
            m_mainForm = mainForm;

            m_tabControl = new XtraTabControl { Dock = DockStyle.Fill };
            // Each tab switch rewrites the sessions' IsSelectedChatSession flags.
            m_tabControl.SelectedPageChanged += (sender, e) => UpdateSelectedSession();
            Controls.Add(m_tabControl);
        }

        /// <summary>Messages kept per session; older ones are removed from the view.</summary>
        public int MaxChatMessageCountPerSession { get; set; } = 150;

        public WidgetTypes WidgetType => WidgetTypes.WidgetChatManager;

        public bool IsChatManagerVisible()
        {
            // Also false while the control sits on no form, or when its form is minimized.
            return Visible && FindForm() is Form form && form.WindowState != FormWindowState.Minimized;
        }

        public void OnUccEvent(UccEventBase uccEvent)
        {
            try
            {
                switch (uccEvent)
                {
                    case UccChatSessionEvent sessionEvent:
                        OnChatSessionEvent(sessionEvent);
                        break;
                    case UccChatMessageEvent messageEvent when messageEvent.ChatMessage != null:
                        // A message with no matching tab creates a server session with the peer
                        // and a tab for it; if that yields no session id, AddSession returns null
                        // and the message is dropped.
                        WidgetChatSession session = FindSessionForMessage(messageEvent.ChatMessage)
                                                    ?? AddSession(m_serverConnection.CreateChatSession(messageEvent.ChatMessage.JabberIdPeer, messageEvent.ShowChatTab),
                                                                  messageEvent.IsMultiUserChat, messageEvent.ChatMessage.JabberIdPeer, messageEvent.ShowChatTab);
                        session?.OnUccEvent(uccEvent);
                        // Recounted after each message, since the session may have changed its
                        // unseen count.
                        UpdateTotalUnseenChatMessagesCounter();
                        break;
                    default:
                        // Iterates a copy, so a handler that changes the session list cannot break
                        // the loop.
                        foreach (WidgetChatSession chatSession in m_sessions.ToList())
                            chatSession.OnUccEvent(uccEvent);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failing event never reaches the caller.
                m_logger.ErrorException("", ex);
            }
        }

        private void OnChatSessionEvent(UccChatSessionEvent sessionEvent)
        {
            WidgetChatSession session = m_sessions.FirstOrDefault(s => s.SessionId == sessionEvent.SessionId);
            switch (sessionEvent.SessionInfo)
            {
                case UccChatSessionInfo.SessionCreated:
                case UccChatSessionInfo.SessionReOpened:
                    // A known session is only brought to the front when the event asks for it;
                    // either way the event is forwarded below.
                    if (session == null)
                        session = AddSession(sessionEvent.SessionId, sessionEvent.IsMultiUserChat, sessionEvent.JabberId, sessionEvent.ShowChatTab);
                    else if (sessionEvent.ShowChatTab)
                        m_tabControl.SelectedTabPage = session.TabPage;
                    break;
                case UccChatSessionInfo.SessionClosed:
                case UccChatSessionInfo.ModeratorClosedMultiUserChat:
                    if (session != null)
                    {
                        // Forwarded before removal because RemoveSession disposes the session; the
                        // return keeps it from being forwarded twice.
                        session.OnUccEvent(sessionEvent);
                        RemoveSession(session);
                    }
                    return;
            }
            // Other session infos reach only a known session; events for unknown ids are ignored.
            session?.OnUccEvent(sessionEvent);
        }

        private WidgetChatSession FindSessionForMessage(UccChatMessage message)
        {
            if (!string.IsNullOrEmpty(message.SessionId))
                return m_sessions.FirstOrDefault(s => s.SessionId == message.SessionId);
            // Without a session id only one-to-one chats are searched, by peer address minus its
            // resource and ignoring case, so messages from several resources of one peer share a
            // tab.
            string jabberId = UccUtils.RemoveResourceFromJabberId(message.JabberIdPeer);
            return m_sessions.FirstOrDefault(s => !s.IsMultiUserChat && string.Equals(UccUtils.RemoveResourceFromJabberId(s.JabberId), jabberId, StringComparison.OrdinalIgnoreCase));
        }

        private WidgetChatSession AddSession(string sessionId, bool isMultiUserChat, string jabberId, bool select)
        {
            // No id, no tab: callers get null and must check for it.
            if (string.IsNullOrEmpty(sessionId))
                return null;
            var tabPage = new XtraTabPage();
            var session = new WidgetChatSession(m_serverConnection, m_barManager, m_mainForm, tabPage, sessionId, isMultiUserChat, this)
            {
                JabberId = jabberId,
                Dock = DockStyle.Fill
            };
            tabPage.Controls.Add(session);
            m_sessions.Add(session);
            m_tabControl.TabPages.Add(tabPage);
            // A first session is always selected, so a lone tab is never left unselected.
            if (select || m_sessions.Count == 1)
                m_tabControl.SelectedTabPage = tabPage;
            // Covers the case where no selection change fired, so the new session's flag matches
            // the tab control.
            UpdateSelectedSession();
            return session;
        }

        private void RemoveSession(WidgetChatSession session)
        {
            // Leaving the list first means the selection change that removing the tab may raise,
            // and the recount below, no longer see this session.
            m_sessions.Remove(session);
            m_tabControl.TabPages.Remove(session.TabPage);
            session.TabPage.Dispose();
            session.Dispose();
            UpdateSelectedSession();
            UpdateTotalUnseenChatMessagesCounter();
        }

        private void UpdateSelectedSession()
        {
            foreach (WidgetChatSession session in m_sessions)
            {
                bool selected = session.TabPage == m_tabControl.SelectedTabPage;
                // Written only on change, so the setter runs just for sessions whose state flips.
                if (session.IsSelectedChatSession != selected)
                    session.IsSelectedChatSession = selected;
            }
        }

        public void UpdateTotalUnseenChatMessagesCounter()
        {
            // For example, sessions with 2 and 3 unseen messages give 5.
            m_mainForm.SetUnseenChatMessagesCount(m_sessions.Sum(s => s.CountUnseenMessages));
        }

        /// <summary>Closes every chat tab (on logout), leaving the sessions on the server.</summary>
        public void ClearAllChatTabs()
        {
            // A copy, because RemoveSession edits m_sessions.
            foreach (WidgetChatSession session in m_sessions.ToList())
                RemoveSession(session);
        }

        public void ShowAllBlfsAsOffline()
        {
            foreach (WidgetChatSession session in m_sessions)
                session.ShowAllBlfsAsOffline();
        }

        public void RefreshAllBlfStates()
        {
            foreach (WidgetChatSession session in m_sessions)
                session.RefreshAllBlfStates();
        }

        /// <summary>Selects the session with the newest unseen message (or keeps the current one) and scrolls it to the end.</summary>
        public void ShowChatTabForMostRecentMessageAndScrollToLastMessage()
        {
            // Of the sessions with unseen messages, the one whose last unseen message is newest
            // wins; with none unseen the current tab is kept, and with no sessions nothing
            // happens.
            WidgetChatSession session = m_sessions.Where(s => s.CountUnseenMessages > 0).OrderByDescending(s => s.LastUnseenMessageTimeStamp).FirstOrDefault()
                                        ?? m_sessions.FirstOrDefault(s => s.TabPage == m_tabControl.SelectedTabPage);
            if (session == null)
                return;
            m_tabControl.SelectedTabPage = session.TabPage;
            session.ScrollToLatestMessage();
            session.SetFocusToTextBox();
        }

        /// <summary>
        /// Stores the peers of the open chats of the logged-in user in the setting
        /// SavedJabberIdsToUserFromOpenChats, so the next login can reopen them; other users'
        /// entries are kept.
        /// </summary>
        public void UpdateOpenChatSessions()
        {
            XElement root;
            try
            {
                // A missing or malformed setting starts a fresh OpenChats root instead of failing.
                root = XElement.Parse(Properties.Settings.Default.SavedJabberIdsToUserFromOpenChats);
            }
            catch (Exception)
            {
                root = new XElement("OpenChats");
            }
            string loginId = m_serverConnection.LoginId;
            // Drops this login's old entry; elements without an id attribute are matched by their
            // element name.
            root.Elements().Where(e => ((string)e.Attribute("id") ?? e.Name.LocalName) == loginId).Remove();
            // Sessions without a peer address are skipped; one open chat gives a User element
            // holding one JabberId element.
            root.Add(new XElement("User", new XAttribute("id", loginId),
                m_sessions.Where(s => !string.IsNullOrEmpty(s.JabberId)).Select(s => new XElement("JabberId", s.JabberId))));
            Properties.Settings.Default.SavedJabberIdsToUserFromOpenChats = root.ToString(SaveOptions.DisableFormatting);
        }

        public void OnFormMouseWheel(Point screenPos, int delta)
        {
            m_sessions.FirstOrDefault(s => s.TabPage == m_tabControl.SelectedTabPage)?.OnFormMouseWheel(screenPos, delta);
        }

        public void CalculateLayout()
        {
            foreach (WidgetChatSession session in m_sessions)
                session.CalculateLayout();
        }

        public void ApplySkin()
        {
            foreach (WidgetChatSession session in m_sessions)
                session.ApplySkin();
        }

        public Image GetPanelIcon()
        {
            // The 44 by 22 icon gets 4 units of padding on its right, all scaled.
            return ImageUtils.EnlargeCanvas(UccSkinManager.RenderSvg("Panels", "window_option_chat.svg", UccSkinManager.UpScaleSize(44, 22)), UccSkinManager.UpScalePadding(0, 0, 4, 0));
        }

        public string GetPanelTitle()
        {
            return UccUtils.GetString("TitleChatPanel");
        }
    }
}
