/*
 * A FlowLayoutPanel that shows a chat transcript made of VisualChatMessage controls. It keeps them
 * in display order in m_chatMessageVisuals, and that list is also the lock object used around most
 * changes to Controls. New messages are appended, and the oldest are evicted once a count cap is
 * reached. Composing placeholders (at most one dummy reference, plus file-transfer ones keyed by
 * stream id) are tracked on their own so they can be removed individually. Mouse and key events
 * from the panel and from each added message go to shared handlers that build text selections
 * spanning several messages and copy them to the clipboard. AdjustHeight sizes the panel to the
 * total height of its children, and disposal runs Clear before unhooking the handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Drawing;

namespace UcClient
{
    public class ChatMessageFlowLayoutPanel : FlowLayoutPanel
    {
        /// <summary>
        /// The panel's own events go to the same handlers that messages use. Most handlers return
        /// early when the sender is not a VisualChatMessage, but MouseDown still clears every
        /// selection, and Ctrl+A/Ctrl+C work whatever the sender.
        /// </summary>
        public ChatMessageFlowLayoutPanel()
        {
            MouseDown += flowLayoutPanelDialog_MouseDown;
            MouseMove += flowLayoutPanelDialog_MouseMove;
            MouseLeave += flowLayoutPanelDialog_MouseLeave;
            MouseUp += flowLayoutPanelDialog_MouseUp;
            MouseClick += flowLayoutPanelDialog_MouseClick;
            MouseDoubleClick += flowLayoutPanelDialog_MouseDoubleClick;
            PreviewKeyDown += flowLayoutPanelDialog_PreviewKeyDown;
            Disposed += ChatMessageFlowLayoutPanel_Disposed;
        }

        /// <summary>
        /// Clear runs first so that messages, placeholders and other child controls are detached
        /// and disposed before the panel's own handlers are unhooked.
        /// </summary>
        private void ChatMessageFlowLayoutPanel_Disposed(object sender, EventArgs e)
        {
            Clear();
            Disposed -= ChatMessageFlowLayoutPanel_Disposed;
            MouseDown -= flowLayoutPanelDialog_MouseDown;
            MouseMove -= flowLayoutPanelDialog_MouseMove;
            MouseLeave -= flowLayoutPanelDialog_MouseLeave;
            MouseUp -= flowLayoutPanelDialog_MouseUp;
            MouseClick -= flowLayoutPanelDialog_MouseClick;
            MouseDoubleClick -= flowLayoutPanelDialog_MouseDoubleClick;
            PreviewKeyDown -= flowLayoutPanelDialog_PreviewKeyDown;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate streamId before anything reaches
        /// Controls. No mouse handlers are attached here, so file-transfer placeholders take no
        /// part in drag selection, although they sit in the list and count toward the cap.
        /// </summary>
        public void AddFileTransferComposingMessage(string streamId,VisualChatMessage visualChatMessage)
        {
            _fileTransferComposingMessages.Add(streamId,visualChatMessage);
            lock(m_chatMessageVisuals)
            {
                Controls.Add(visualChatMessage);
                m_chatMessageVisuals.Add(visualChatMessage);
            }
        }
        /// <summary>
        /// Only this latest reference is kept for RemoveDummyComposingMessage and
        /// GetLastDisplayedChatMessage to use. As with file-transfer placeholders, no mouse
        /// handlers are attached.
        /// </summary>
        public void AddDummyComposingMessage(VisualChatMessage chatMessageVisual)
        {
            m_dummyComposingMessage = chatMessageVisual;
            lock(m_chatMessageVisuals)
            {
                Controls.Add(chatMessageVisual);
                m_chatMessageVisuals.Add(m_dummyComposingMessage);
            }
        }

        /// <summary>
        /// ToList takes a snapshot, because each removal deletes from
        /// _fileTransferComposingMessages, and enumerating the live dictionary while it changes
        /// would throw InvalidOperationException.
        /// </summary>
        public void RemoveFileTransferComposingMessages()
        {
            foreach(KeyValuePair<string, VisualChatMessage> fileTransferComposingMessage in _fileTransferComposingMessages.ToList())
            {
                RemoveFileTransferComposingMessage(fileTransferComposingMessage.Key);
            }
        }

        /// <summary>
        /// An unknown or absent streamId returns silently. The actual removal is marshalled through
        /// Invoke, which blocks until it finishes. When the call is already on the UI thread, the
        /// delegate runs directly, so the nested lock is re-entered by the same thread, as happens
        /// from Clear. Exceptions, including those from Invoke itself, are logged and swallowed.
        /// </summary>
        public void RemoveFileTransferComposingMessage(string streamId)
        {
            try
            {
                VisualChatMessage tempVisualChatMessage;
                if(!_fileTransferComposingMessages.Any())
                {
                    return;
                }
                if(!_fileTransferComposingMessages.TryGetValue(streamId,out tempVisualChatMessage))
                {
                    return;
                }
                Invoke(new Action(() =>
                {
                    lock(m_chatMessageVisuals)
                    {
                        // The Contains checks let removal proceed even if eviction or Clear has
                        // already taken the control out of Controls or the list.
                        if(Controls.Contains(tempVisualChatMessage))
                        {
                            Controls.Remove(tempVisualChatMessage);
                        }
                        if(m_chatMessageVisuals.Contains(tempVisualChatMessage))
                        {
                            m_chatMessageVisuals.Remove(tempVisualChatMessage);
                        }
                    }
                    // The dictionary entry is removed and the control disposed after the lock is
                    // released. AdjustHeight then shrinks the panel to close the gap.
                    _fileTransferComposingMessages.Remove(streamId);
                    tempVisualChatMessage.Dispose();
                    AdjustHeight();
                }));
            }
            catch(Exception ex)
            {
                m_logger.ErrorException("",ex);
                return;
            }
        }

        /// <summary>
        /// No Invoke is used here, unlike the file-transfer variant, so the control changes run on
        /// the calling thread. The Contains guards cover a placeholder that
        /// ReduceCountOfMessagesToMaxAllowed has already evicted.
        /// </summary>
        public void RemoveDummyComposingMessage()
        {
            try
            {
                if(m_dummyComposingMessage == null)
                {
                    return;
                }
                lock(m_chatMessageVisuals)
                {
                    if(Controls.Contains(m_dummyComposingMessage))
                    {
                        Controls.Remove(m_dummyComposingMessage);
                    }
                    if(m_chatMessageVisuals.Contains(m_dummyComposingMessage))
                    {
                        m_chatMessageVisuals.Remove(m_dummyComposingMessage);
                    }
                }
                m_dummyComposingMessage.Dispose();
                // Resetting to null makes later calls return early and stops
                // GetLastDisplayedChatMessage from skipping a disposed control.
                m_dummyComposingMessage = null;
                AdjustHeight();
            }
            catch(Exception ex)
            {
                m_logger.ErrorException("",ex);
                return;
            }
        }

        /// <summary>
        /// The handlers are attached to each message because mouse events inside a message do not
        /// reach the panel, and drag selection across messages needs them. The cap is applied
        /// inside the same lock as the append.
        /// </summary>
        public void AddChatMessageVisual(VisualChatMessage chatMessageVisual,int maxDisplayCount)
        {
            chatMessageVisual.MouseDown += flowLayoutPanelDialog_MouseDown;
            chatMessageVisual.MouseMove += flowLayoutPanelDialog_MouseMove;
            chatMessageVisual.MouseLeave += flowLayoutPanelDialog_MouseLeave;
            chatMessageVisual.MouseUp += flowLayoutPanelDialog_MouseUp;
            chatMessageVisual.MouseClick += flowLayoutPanelDialog_MouseClick;
            chatMessageVisual.MouseDoubleClick += flowLayoutPanelDialog_MouseDoubleClick;
            chatMessageVisual.PreviewKeyDown += flowLayoutPanelDialog_PreviewKeyDown;
            lock(m_chatMessageVisuals)
            {
                Controls.Add(chatMessageVisual);
                m_chatMessageVisuals.Add(chatMessageVisual);
                // The loop condition is >=, so the count ends below maxDisplayCount. For example,
                // with a cap of 100 and 99 entries, the add makes 100 and the loop evicts the
                // oldest, leaving 99.
                ReduceCountOfMessagesToMaxAllowed(maxDisplayCount);
            }
        }

        /// <summary>
        /// Entries are always taken from index 0, which is the oldest because every add appends.
        /// Placeholders share the list, so they can be evicted too. Each evicted message is
        /// unhooked before Dispose so that the panel's handlers stop receiving its events.
        /// </summary>
        internal void ReduceCountOfMessagesToMaxAllowed(int maxDisplayCount)
        {
            lock(m_chatMessageVisuals)
            {
                while(m_chatMessageVisuals.Count >= maxDisplayCount)
                {
                    try
                    {
                        VisualChatMessage VisualChatMessageToRemove = m_chatMessageVisuals[0];
                        Controls.Remove(VisualChatMessageToRemove);
                        VisualChatMessageToRemove.MouseDown -= flowLayoutPanelDialog_MouseDown;
                        VisualChatMessageToRemove.MouseMove -= flowLayoutPanelDialog_MouseMove;
                        VisualChatMessageToRemove.MouseLeave -= flowLayoutPanelDialog_MouseLeave;
                        VisualChatMessageToRemove.MouseUp -= flowLayoutPanelDialog_MouseUp;
                        VisualChatMessageToRemove.MouseClick -= flowLayoutPanelDialog_MouseClick;
                        VisualChatMessageToRemove.MouseDoubleClick -= flowLayoutPanelDialog_MouseDoubleClick;
                        VisualChatMessageToRemove.PreviewKeyDown -= flowLayoutPanelDialog_PreviewKeyDown;
                        VisualChatMessageToRemove.Dispose();
                    }
                    catch(Exception)
                    {
                    }
                    // RemoveAt stays outside the try so the loop always shrinks the list even if
                    // detaching throws; otherwise the while could spin forever on a bad entry.
                    // Evicted visuals are removed from Controls and disposed inside the try.
                    m_chatMessageVisuals.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// Non-message controls added here go into Controls only, not m_chatMessageVisuals. They
        /// are not capped and play no part in selection, but AdjustHeight counts their heights,
        /// Clear disposes them, and CopyAllMessagesToClipboard reads XtraPanel ones.
        /// </summary>
        public void AddControl(Control ctrl)
        {
            lock(m_chatMessageVisuals)
            {
                Controls.Add(ctrl);
            }
        }

        /// <summary>
        /// Placeholders are removed first through their own methods so that the dictionary and the
        /// dummy reference are cleared too. Remaining messages are then unhooked, every control is
        /// detached, non-message controls are disposed, and finally each listed message is
        /// disposed.
        /// </summary>
        public void Clear()
        {
            lock(m_chatMessageVisuals)
            {
                RemoveFileTransferComposingMessages();
                RemoveDummyComposingMessage();
                // Non-message controls are collected and disposed only after Controls.Clear,
                // because disposing them inside the foreach would change the collection being
                // enumerated.
                List<Control> otherControls = new List<Control>();
                foreach(Control ctrl in Controls)
                {
                    VisualChatMessage chatMessageVisual = ctrl as VisualChatMessage;
                    if(chatMessageVisual == null)
                    {
                        otherControls.Add(ctrl);
                        continue;
                    }
                    chatMessageVisual.MouseDown -= flowLayoutPanelDialog_MouseDown;
                    chatMessageVisual.MouseMove -= flowLayoutPanelDialog_MouseMove;
                    chatMessageVisual.MouseLeave -= flowLayoutPanelDialog_MouseLeave;
                    chatMessageVisual.MouseUp -= flowLayoutPanelDialog_MouseUp;
                    chatMessageVisual.MouseClick -= flowLayoutPanelDialog_MouseClick;
                    chatMessageVisual.MouseDoubleClick -= flowLayoutPanelDialog_MouseDoubleClick;
                    chatMessageVisual.PreviewKeyDown -= flowLayoutPanelDialog_PreviewKeyDown;
                }
                Controls.Clear();
                foreach(Control ctrl in otherControls)
                {
                    // A child that was already disposed elsewhere can still be in Controls, so it
                    // is skipped.
                    if(ctrl.IsDisposed)
                    {
                        continue;
                    }
                    ctrl.Dispose();
                }
                foreach(VisualChatMessage ctrl in m_chatMessageVisuals)
                {
                    ctrl.Dispose();
                }
                m_chatMessageVisuals.Clear();
            }
        }


        /// <summary>
        /// The list is walked from newest to oldest. With includeDummyComposingMessage true, the
        /// last entry is returned at once. Otherwise the dummy placeholder is stepped over, so the
        /// newest other entry is returned. An empty list gives null.
        /// </summary>
        internal VisualChatMessage GetLastDisplayedChatMessage(bool includeDummyComposingMessage)
        {
            lock(m_chatMessageVisuals)
            {
                for(int i = m_chatMessageVisuals.Count() - 1;i>=0;i--)
                {
                    if(includeDummyComposingMessage)
                    {
                        return m_chatMessageVisuals[i];
                    }
                    if(m_chatMessageVisuals[i]!=m_dummyComposingMessage)
                    {
                        return m_chatMessageVisuals[i];
                    }
                }
            }
            return null;
        }

        private VisualChatMessage m_dummyComposingMessage;
        private readonly Dictionary<string,VisualChatMessage> _fileTransferComposingMessages = new Dictionary<string,VisualChatMessage>();


        /// <summary>
        /// This is read without taking the lock, so it can change immediately after it is returned.
        /// </summary>
        internal int MessagesCount
        {
            get
            {
                return m_chatMessageVisuals.Count;
            }
        }

        /// <summary>
        /// A panel holding exactly one MemoEdit fills its parent's height. Otherwise each message
        /// gets a margin and the panel's client width and resizes itself, and the panel Height
        /// becomes the sum of every child's height plus its vertical margins. For two messages 40
        /// and 60 high with top margins 0 and 4, that gives 104.
        /// </summary>
        public void AdjustHeight()
        {
            try
            {
                // The exact GetType comparison matches only MemoEdit itself, not subclasses.
                // Parent must be non-null, or the exception is logged and the height is left
                // unchanged.
                if(Controls.Count == 1 && Controls[0].GetType() == typeof(MemoEdit))
                {
                    MemoEdit mem = Controls[0] as MemoEdit;
                    if(mem == null)
                    {
                        return;
                    }
                    Height = Parent.Height;
                    mem.Height = Height;
                    return;
                }
                // If assigning Height changes Width, the messages were laid out for a stale width.
                // The loop then runs once more with the new ClientSize.Width, and never more than
                // twice.
                for(int round = 0;round < 2;round++)
                {
                    int height = 0;
                    int heightAfterInternalAdjustmet;
                    lock(m_chatMessageVisuals)
                    {
                        bool First = true;
                        foreach(VisualChatMessage V in m_chatMessageVisuals)
                        {
                            if(First)
                            {
                                First = false;
                                // The first message sits flush at the top, and each later one gets
                                // a 4-pixel gap above it.
                                V.Margin = new Padding(0,0,0,0);
                            }
                            else
                            {
                                V.Margin = new Padding(0,4,0,0);
                            }
                            V.Width = ClientSize.Width;
                            V.AdjustHeight();
                        }
                        // An empty panel collapses to 10 pixels. The return exits both the lock
                        // and the loop.
                        if(Controls.Count == 0)
                        {
                            Height = 10;
                            return;
                        }
                        foreach(Control c in Controls)
                        {
                            height += c.Height + c.Margin.Top + c.Margin.Bottom;
                        }
                    }
                    // Despite its name, heightAfterInternalAdjustmet receives Width. The
                    // comparison is a width check before and after Height is set.
                    var widthBeforeInternalAdjustment = Width;
                    Height = height;
                    heightAfterInternalAdjustmet = Width;
                    if(widthBeforeInternalAdjustment == heightAfterInternalAdjustmet)
                    {
                        break;
                    }
                }
            }
            catch(Exception ex)
            {
                m_logger.ErrorException("",ex);
                return;
            }
        }

        /// <summary>
        /// Inbound messages from jabberId that have no blf yet receive this one. Outbound messages
        /// and those that already have one are left as they are, and a null blf changes nothing.
        /// </summary>
        internal void UpdateBlfsInChatMessages(string jabberId,WidgetBusyLampField blf)
        {
            try
            {
                if(blf == null)
                {
                    return;
                }
                lock(m_chatMessageVisuals)
                {
                    foreach(VisualChatMessage V in m_chatMessageVisuals)
                    {
                        if(V.IsOutbound || V.HasBlf || V.JabberId != jabberId)
                        {
                            continue;
                        }
                        V.SetBlf(blf);
                    }
                }
            }
            catch(Exception ex)
            {
                m_logger.ErrorException("",ex);
                return;
            }
        }

        internal void InvalidateAllMessageVisuals()
        {
            lock(m_chatMessageVisuals)
            {
                foreach(VisualChatMessage V in m_chatMessageVisuals)
                {
                    V.Invalidate();
                }
                if(m_dummyComposingMessage != null)
                {
                    m_dummyComposingMessage.Invalidate();
                }
            }
        }

        /// <summary>
        /// The first pass counts selected parts across all messages. When more than one is
        /// selected, each copied piece is preceded by its long date whenever the date differs from
        /// the previous piece's. For example, A and B from one day and C from the next give the
        /// lines D1, A, B, D2, C. A single part gets no date header.
        /// </summary>
        internal void CopySelectedTextToClipboard(VisualChatMessage visualChatMessage)
        {
            string strResult = string.Empty;
            lock(m_chatMessageVisuals)
            {
                int selectedPartsCount = 0;
                foreach(VisualChatMessage V in m_chatMessageVisuals)
                {
                    selectedPartsCount += V.GetCountOfMessagePartsWithSelection();
                }
                bool selectionContainsMultipleParts = selectedPartsCount > 1;
                string currentDate = string.Empty;
                foreach(VisualChatMessage V in m_chatMessageVisuals)
                {
                    string str = V.CopySelectedMessageTextToString(selectionContainsMultipleParts);
                    if(string.IsNullOrEmpty(str))
                    {
                        continue;
                    }
                    if(!string.IsNullOrEmpty(strResult))
                    {
                        strResult += Environment.NewLine;
                    }
                    if(selectionContainsMultipleParts)
                    {
                        string date = V.TimeStamp.ToLongDateString();
                        if(currentDate != date)
                        {
                            currentDate = date;
                            strResult += date;
                            strResult += Environment.NewLine;
                        }
                    }
                    strResult += str;
                }
            }
            // When nothing is selected, the message that raised Ctrl+C is copied whole, with its
            // date on the first line. If that also yields nothing, the clipboard is left
            // untouched.
            if(string.IsNullOrEmpty(strResult) && visualChatMessage != null)
            {
                strResult = visualChatMessage.TimeStamp.ToLongDateString();
                strResult += Environment.NewLine;
                strResult += visualChatMessage.CopyFullMessageToString();
            }
            if(string.IsNullOrEmpty(strResult))
            {
                return;
            }
            KeyboardHelper.PutClipboardText(strResult);
        }

        /// <summary>
        /// Children are walked in display order without taking the lock. Exact-type
        /// VisualChatMessage controls contribute their full text, and XtraPanel ones contribute
        /// text from a child. Other control types and empty texts are skipped, and the pieces are
        /// joined with newlines.
        /// </summary>
        internal void CopyAllMessagesToClipboard()
        {
            string strResult = string.Empty;
            foreach(Control ctrl in Controls)
            {
                string msgTxt = string.Empty;
                if(ctrl.GetType() == typeof(VisualChatMessage))
                {
                    VisualChatMessage VisualChatMessage = ctrl as VisualChatMessage;
                    if(VisualChatMessage == null)
                    {
                        continue;
                    }
                    msgTxt = VisualChatMessage.CopyFullMessageToString();
                }
                else if(ctrl.GetType() == typeof(XtraPanel))
                {
                    XtraPanel TimeStampPanel = ctrl as XtraPanel;
                    if(TimeStampPanel == null)
                    {
                        continue;
                    }
                    foreach(Control subCtrl in TimeStampPanel.Controls)
                    {
                        // The first TextBox ends the search even if its text is empty, whereas a
                        // LabelControl with empty text lets the search continue to the next child.
                        if(subCtrl.GetType() == typeof(TextBox))
                        {
                            msgTxt = ((TextBox)subCtrl).Text;
                            break;
                        }
                        if(subCtrl.GetType() == typeof(LabelControl))
                        {
                            LabelControl ctrlToStringify = subCtrl as LabelControl;
                            if(!string.IsNullOrEmpty(ctrlToStringify.Text))
                            {
                                msgTxt = ctrlToStringify.Text;
                                break;
                            }
                            continue;
                        }
                        continue;
                    }
                }
                if(string.IsNullOrEmpty(msgTxt))
                {
                    continue;
                }
                if(!string.IsNullOrEmpty(strResult))
                {
                    strResult += Environment.NewLine;
                }
                strResult += msgTxt;
            }
            if(string.IsNullOrEmpty(strResult))
            {
                return;
            }
            KeyboardHelper.PutClipboardText(strResult);
        }

        /// <summary>
        /// A left press anywhere, including on the bare panel, clears the selection in every
        /// message first. The start point is stored in panel coordinates. For example, a press at
        /// (5,10) in a message at (0,200) gives (5,210). Focusing the message lets its
        /// PreviewKeyDown deliver Ctrl+A and Ctrl+C.
        /// </summary>
        private void flowLayoutPanelDialog_MouseDown(object sender,MouseEventArgs e)
        {
            if(e.Button != MouseButtons.Left)
            {
                return;
            }
            lock(m_chatMessageVisuals)
            {
                foreach(VisualChatMessage tempVisualChatMessage in m_chatMessageVisuals)
                {
                    tempVisualChatMessage.UnSelectText();
                }
            }
            VisualChatMessage visualChatMessage = sender as VisualChatMessage;
            if(visualChatMessage == null)
            {
                return;
            }
            Point newLocation = Point.Add(e.Location,new Size(visualChatMessage.Location.X,visualChatMessage.Location.Y));
            m_mouseDownPoint = newLocation;
            m_isSelectingByMouse = true;
            m_mouseDownVisualChatMessage = visualChatMessage;
            m_mouseOverVisualChatMessage = visualChatMessage;
            visualChatMessage.Focus();
            visualChatMessage.OnMouseDown(sender,e);
        }

        /// <summary>
        /// While the pointer stays within the sender message, the move is just forwarded. Once a
        /// left-button drag leaves it, the pointer is converted to panel coordinates and the
        /// selection is extended across the messages under it.
        /// </summary>
        private void flowLayoutPanelDialog_MouseMove(object sender,MouseEventArgs e)
        {
            VisualChatMessage visualChatMessage = sender as VisualChatMessage;
            if(visualChatMessage == null)
            {
                return;
            }
            if(visualChatMessage.ClientRectangle.Contains(e.Location))
            {
                visualChatMessage.OnMouseMove(sender,e);
                return;
            }
            if(e.Button != MouseButtons.Left)
            {
                return;
            }
            if(!m_isSelectingByMouse)
            {
                return;
            }
            Point newLocation = Point.Add(e.Location,new Size(visualChatMessage.Location.X,visualChatMessage.Location.Y));
            XtraScrollableControl scrollableControl = Parent as XtraScrollableControl;
            if(scrollableControl != null)
            {
                var clientRectangleOriginal = scrollableControl.DisplayRectangle;
                var clientRectangle = scrollableControl.ClientRectangle;
                var newClientRectangle = new Rectangle(0,-clientRectangleOriginal.Y,clientRectangle.Width,clientRectangle.Height);
                // A pointer within 20 pixels of the visible band's edge scrolls by 2 per move
                // event. For example, when scrolled so that DisplayRectangle.Y is -300 with a
                // client height of 400, the band is 300 to 700, and a pointer at 690 scrolls down.
                if(newLocation.Y > (newClientRectangle.Bottom - 20))
                {
                    scrollableControl.VerticalScroll.Value += 2;
                }
                else if(newLocation.Y < (newClientRectangle.Top + 20))
                {
                    scrollableControl.VerticalScroll.Value -= 2;
                }
            }
            lock(m_chatMessageVisuals)
            {
                foreach(VisualChatMessage V in m_chatMessageVisuals)
                {
                    if(!V.Bounds.Contains(newLocation))
                    {
                        continue;
                    }
                    int tabItemIndex = visualChatMessage.TabIndex;
                    int currentItemIndex = V.TabIndex;
                    int minIndex = Math.Min(tabItemIndex,currentItemIndex);
                    int maxIndex = Math.Max(tabItemIndex,currentItemIndex);
                    // When the drag enters a different message, that message gets a synthetic
                    // press as its anchor. The press is at (2,2), near its start, when its
                    // TabIndex is after the origin's (dragging down), or at its bottom-right
                    // corner when before. The code uses TabIndex as the message order.
                    if(V != m_mouseOverVisualChatMessage)
                    {
                        MouseEventArgs e2;
                        if(currentItemIndex > tabItemIndex)
                        {
                            e2 = new MouseEventArgs(e.Button,e.Clicks,2,2,e.Delta);
                        }
                        else
                        {
                            e2 = new MouseEventArgs(e.Button,e.Clicks,V.Width - 2,V.Height - 2,e.Delta);
                        }
                        V.OnMouseDown(sender,e2);
                        m_mouseOverVisualChatMessage = V;
                    }
                    // The move is re-expressed in V's own coordinates so that V extends its
                    // partial selection up to the pointer.
                    MouseEventArgs e3 = new MouseEventArgs(e.Button,e.Clicks,newLocation.X - V.Location.X,newLocation.Y - V.Location.Y,e.Delta);
                    V.OnMouseMove(sender,e3);
                    // Messages outside the origin-to-current TabIndex range are deselected, and
                    // those strictly between are fully selected, while the two ends keep their
                    // partial selections. For example, with origin 3 and current 6, messages 4 and
                    // 5 are fully selected.
                    foreach(VisualChatMessage t in m_chatMessageVisuals)
                    {
                        if(t.TabIndex < minIndex || t.TabIndex > maxIndex)
                        {
                            t.UnSelectText();
                        }
                        if(t.TabIndex > minIndex && t.TabIndex < maxIndex)
                        {
                            t.SelectAllText();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This and the following forwarding handlers pass the event back to the sending message's
        /// own handler. Events raised by the panel itself are ignored.
        /// </summary>
        private void flowLayoutPanelDialog_MouseLeave(object sender,EventArgs e)
        {
            VisualChatMessage visualChatMessage = sender as VisualChatMessage;
            if(visualChatMessage == null)
            {
                return;
            }
            visualChatMessage.OnMouseLeave(sender,e);
        }

        private void flowLayoutPanelDialog_MouseUp(object sender,MouseEventArgs e)
        {
            VisualChatMessage visualChatMessage = sender as VisualChatMessage;
            if(visualChatMessage == null)
            {
                return;
            }
            visualChatMessage.OnMouseUp(sender,e);
        }

        private void flowLayoutPanelDialog_MouseClick(object sender,MouseEventArgs e)
        {
            VisualChatMessage visualChatMessage = sender as VisualChatMessage;
            if(visualChatMessage == null)
            {
                return;
            }
            visualChatMessage.OnMouseClick(sender,e);
        }

        private void flowLayoutPanelDialog_MouseDoubleClick(object sender,MouseEventArgs e)
        {
            VisualChatMessage visualChatMessage = sender as VisualChatMessage;
            if(visualChatMessage == null)
            {
                return;
            }
            visualChatMessage.OnMouseDoubleClick(sender,e);
        }

        /// <summary>
        /// Only Ctrl combinations are handled. Ctrl+A selects all text in every message, and Ctrl+C
        /// copies, passing the sender as the fallback message (null when the panel raised the
        /// event).
        /// </summary>
        private void flowLayoutPanelDialog_PreviewKeyDown(object sender,PreviewKeyDownEventArgs e)
        {
            if(!e.Control)
            {
                return;
            }
            Keys keyCode = e.KeyCode;
            if(keyCode != Keys.A)
            {
                if(keyCode == Keys.C)
                {
                    CopySelectedTextToClipboard(sender as VisualChatMessage);
                }
            }
            else
            {
                lock(m_chatMessageVisuals)
                {
                    foreach(VisualChatMessage V in m_chatMessageVisuals)
                    {
                        V.SelectAllText();
                    }
                }
            }
        }

        private VisualChatMessage m_mouseDownVisualChatMessage;
        /// <summary>
        /// This holds the message most recently entered during a drag, and MouseMove compares
        /// against it to detect moving into a new message.
        /// </summary>
        private VisualChatMessage m_mouseOverVisualChatMessage;
        private Point m_mouseDownPoint;
        /// <summary>
        /// This is set on a left press and gates drag handling in MouseMove.
        /// </summary>
        private bool m_isSelectingByMouse;
        /// <summary>
        /// Entries are kept oldest first, placeholders included, and the list doubles as the lock
        /// object. Non-message controls added through AddControl are not in it.
        /// </summary>
        private List<VisualChatMessage> m_chatMessageVisuals = new List<VisualChatMessage>();

        /// <summary>
        /// The catch blocks write exceptions to this logger with an empty message text.
        /// </summary>
        private static NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
