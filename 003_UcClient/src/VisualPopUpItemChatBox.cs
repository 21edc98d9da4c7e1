/*
 * An input box for a call that sends typed chat text to a single contact or, when conference peers
 * are given, to a multi-user chat. Plain Enter or a left click on the send button calls
 * SendChatMessage. That method trims the text and sends it, then clears the box and raises
 * InputConfirmed. Files dropped on the control or on the memo are sent one by one to m_jabberId.
 * The constructor takes the connection, the menu manager, the main form and the call widget.
 * Disposal unhooks the event handlers and drops these references.
 */
namespace UcClient
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors;
    using NLog;
    using UccAPI;

    public partial class VisualPopUpItemChatBox : XtraUserControl
    {
        /// <summary>
        /// Raised after a message is sent and the box is cleared; file drops do not raise it.
        /// </summary>
        public event EventHandler InputConfirmed;

        private static Logger m_logger = LogManager.GetCurrentClassLogger();

        private UccServerConnection m_serverConnection = null;
        private BarManager m_barManager = null;
        private FormMain m_mainForm = null;
        /// <summary>
        /// Target of one-to-one messages and of every dropped file; when it is empty, both are
        /// skipped.
        /// </summary>
        private string m_jabberId = string.Empty;
        /// <summary>
        /// When this list has at least one entry, messages go to a multi-user chat instead of to
        /// m_jabberId.
        /// </summary>
        private List<string> m_conferencePeerJabberIds = null;
        /// <summary>
        /// Holds m_multiUserChatSessionId; the session is created once, while that id is empty, and
        /// every later conference send reuses it.
        /// </summary>
        private WidgetCall m_callWidget = null;

        public VisualPopUpItemChatBox(UccServerConnection serverConnection, BarManager barManager, FormMain mainForm, string jabberId, List<string> conferencePeerJabberIds, WidgetCall callWidget)
            : base()
        {
            m_serverConnection = serverConnection;
            m_barManager = barManager;
            m_mainForm = mainForm;
            m_jabberId = jabberId;
            m_conferencePeerJabberIds = conferencePeerJabberIds;
            m_callWidget = callWidget;
            InitializeComponent();

            // The designer layout is replaced with scaled positions and sizes so that the control
            // matches the display scale set up by the skin manager.
            this.Size = UccSkinManager.UpScaleSize(500, 82);

            this.pictureBoxChatIcon.Location = UccSkinManager.UpScalePoint(11, 2);
            this.pictureBoxChatIcon.Size = UccSkinManager.UpScaleSize(16, 16);

            this.panelChatEditBackground.BorderSize = UccSkinManager.UpScale(1);
            this.panelChatEditBackground.Location = UccSkinManager.UpScalePoint(39, 0);
            this.panelChatEditBackground.Size = UccSkinManager.UpScaleSize(461, 82);

            this.pictureBoxSendMessage.Location = UccSkinManager.UpScalePoint(427, 45);
            this.pictureBoxSendMessage.Size = UccSkinManager.UpScaleSize(22, 21);

            this.textEditChatMessage.Location = UccSkinManager.UpScalePoint(14, 3);
            this.textEditChatMessage.Size = UccSkinManager.UpScaleSize(401, 74);

            // Drag and drop files into widget chat session
            this.DragEnter += new DragEventHandler(WidgetChatSession_DragEnter);
            this.DragOver += new DragEventHandler(WidgetChatSession_DragOver);
            this.DragDrop += new DragEventHandler(WidgetChatSession_DragDrop);
            
            // The memo needs its own drop handlers because drops on a child control do not reach
            // the handlers of the parent.
            this.textEditChatMessage.AllowDrop = true;
            this.textEditChatMessage.DragEnter += new DragEventHandler(WidgetChatSession_DragEnter);
            this.textEditChatMessage.DragDrop += new DragEventHandler(WidgetChatSession_DragDrop);
            // The memo's context menu is handled by the shared bar manager, and the Disposed
            // handler clears this reference again.
            this.textEditChatMessage.MenuManager = m_barManager;
            this.Disposed += VisualPopUpItemChatBox_Disposed;
        }

        private void VisualPopUpItemChatBox_Disposed(object sender, EventArgs e)
        {
            // The handler unhooks itself first, then releases the injected objects so the disposed
            // control keeps none of them alive.
            this.Disposed -= VisualPopUpItemChatBox_Disposed;

            m_serverConnection = null;
            m_barManager = null;
            m_mainForm = null;
            m_jabberId = null;
            m_conferencePeerJabberIds = null;
            m_callWidget = null;

            // Removing with new delegate instances works because delegates compare equal when
            // their target and method match.
            this.DragEnter -= new DragEventHandler(WidgetChatSession_DragEnter);
            this.DragOver -= new DragEventHandler(WidgetChatSession_DragOver);
            this.DragDrop -= new DragEventHandler(WidgetChatSession_DragDrop);

            this.textEditChatMessage.DragEnter -= new DragEventHandler(WidgetChatSession_DragEnter);
            this.textEditChatMessage.DragDrop -= new DragEventHandler(WidgetChatSession_DragDrop);
            this.textEditChatMessage.MenuManager = null;
        }

        private void VisualPopUpItemChatBox_Load(object sender, EventArgs e)
        {
            // Drops on the control itself become possible only after Load; the memo already allows
            // drops from the constructor.
            this.AllowDrop = true;
            // The localized prompt shows while the memo is empty, including when it has focus.
            this.textEditChatMessage.Properties.NullValuePrompt = UccUtils.GetString("DisplayMessageEnterChatMessage");
            this.textEditChatMessage.Properties.ShowNullValuePromptWhenFocused = true;
            this.textEditChatMessage.Properties.NullValuePromptShowForEmptyValue = true;
            this.pictureBoxSendMessage.TooltipText = UccUtils.GetString("TooltipSendChatMessageButton");
            SetFocusToTextBox();
            LoadSkin();
        }

        public void LoadSkin()
        {
            UccSkinFormat formatCallButtonBar = UccSkinManager.GetFormat("CallManager", "CallButtonBar");
            UccSkinFormat formatSendChatMessageButton = UccSkinManager.GetFormat("ChatManager", "SendChatMessageButton");

            // The colors of the call button bar format are used so the box blends with the call
            // button bar.
            this.Appearance.BackColor = formatCallButtonBar.BackColor;
            this.panelChatEditBackground.BorderColor = formatCallButtonBar.BorderColor;
            this.panelChatEditBackground.BackColor = formatCallButtonBar.BackColor;
            this.textEditChatMessage.BackColor = formatCallButtonBar.BackColor;
            
            //button send chat message svg
            Size sizeSendButton = UccSkinManager.UpScaleSize(21, 21);
            // The regular and mouse-over send images come from the same SVG, rendered in two
            // colors.
            this.pictureBoxSendMessage.RegularImage = UccSkinManager.RenderSvg("Chat", "Chat_SendMessageButton.svg", sizeSendButton, UccColors.UccControlBackgroundColor, false);
            this.pictureBoxSendMessage.MouseOverImage = UccSkinManager.RenderSvg("Chat", "Chat_SendMessageButton.svg", sizeSendButton, formatSendChatMessageButton.HighLightColor, false);


            //button chat icon svg
            Size sizeChatButton = UccSkinManager.UpScaleSize(16, 16);
            this.pictureBoxChatIcon.Image = UccSkinManager.RenderSvg("CallManager", "callm_chat_normal.svg", sizeChatButton, UccColors.UccControlBackgroundColor, false);

        }

        private void WidgetChatSession_DragDrop(object sender, DragEventArgs e)
        {
            // Only files are handled
            if (!e.Data.GetDataPresent(DataFormats.FileDrop))
                return;
            
            // Without a one-to-one contact, dropped files are ignored, even when conference peers
            // exist.
            if (string.IsNullOrEmpty(m_jabberId))
                return;

            if (!m_mainForm.IsInstantMessagingSendFileAllowed(true))
                return;

            // Handle the dragged files
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Each file is sent as its own transfer to m_jabberId.
            foreach (string filename in files)
            {
                m_serverConnection.SendFile(m_jabberId, filename, string.Empty, false);
            }
        }

        private void WidgetChatSession_DragEnter(object sender, DragEventArgs e)
        {
            // Check if the dragged data has the right format
            WidgetChatSession_DragOver(sender, e);
        }

        /// <summary>
        /// A copy effect is offered only for file lists, so the cursor shows that other data cannot
        /// be dropped. DragEnter uses this same check.
        /// </summary>
        private void WidgetChatSession_DragOver(object sender, DragEventArgs e)
        {
            // Only files are handled
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Public so the owner can return the focus to the text box, as Load also does.
        /// </summary>
        public void SetFocusToTextBox()
        {
            this.textEditChatMessage.Select();
        }

        private void SendChatMessage()
        {
            if (string.IsNullOrEmpty(this.textEditChatMessage.Text))
                return;

            // Trim also removes line breaks at the ends, so "hi\r\n" is sent as "hi".
            string text = this.textEditChatMessage.Text.Trim();
            if (string.IsNullOrEmpty(text))
            {
                // Text made only of whitespace is cleared without sending and without raising
                // InputConfirmed.
                this.textEditChatMessage.Text = "";
                return;
            }

            // Send conference chat message
            if (m_conferencePeerJabberIds != null && m_conferencePeerJabberIds.Count > 0)
            {
                // The session is created only on the first conference send, while the id is still
                // empty.
                if (string.IsNullOrEmpty(m_callWidget.m_multiUserChatSessionId))
                {
                    m_callWidget.m_multiUserChatSessionId = m_serverConnection.CreateMultiUserChatSession(UccUtils.GetString("MultiUserChatNameForConferenceCall"));
                }

                // All peers are invited again on every send before the message goes out.
                foreach (string jabberId in m_conferencePeerJabberIds)
                {
                    m_serverConnection.InviteToMultiUserChat(m_callWidget.m_multiUserChatSessionId, jabberId, true);
                }
                // The result of the conference send is not checked; the box is cleared and the
                // event is raised either way.
                m_serverConnection.SendMessage(m_callWidget.m_multiUserChatSessionId, text, true);
            }
            else if (!string.IsNullOrEmpty(m_jabberId))
            {
                // Send normal chat message
                string chatSessionId = m_serverConnection.CreateChatSession(m_jabberId, true);
                // If the session or the message id comes back empty, the method returns early, so
                // the text stays in the box and the event is not raised.
                if (string.IsNullOrEmpty(chatSessionId))
                    return;

                string messageId = m_serverConnection.SendMessage(chatSessionId, text, true);
                if (string.IsNullOrEmpty(messageId))
                    return;
            }

            // This point is also reached when there are no peers and no contact: the text is
            // cleared and the event fires without anything being sent.
            this.textEditChatMessage.Text = "";

            TriggerInputConfirmEvent();
        }

        private void TriggerInputConfirmEvent()
        {
            // Copying the handler to a local first means a subscriber that leaves between the null
            // check and the call cannot cause a null call.
            EventHandler handler = InputConfirmed;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        private void textEditChatMessage_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void textEditChatMessage_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Return)
                return;
            // Ctrl+Enter and Shift+Enter return here, so only plain Enter sends.
            if (e.Control)
                return;
            if (e.Shift)
                return;

            SendChatMessage();
        }

        private void pictureBoxSendMessage_Click(object sender, EventArgs e)
        {
            MouseEventArgs mouseEventArgs = e as MouseEventArgs;
            // Clicks that arrive without mouse data are ignored, and only the left button sends.
            if (mouseEventArgs == null)
                return;
            if (mouseEventArgs.Button != MouseButtons.Left)
                return;

            SendChatMessage();
        }
    }
}
