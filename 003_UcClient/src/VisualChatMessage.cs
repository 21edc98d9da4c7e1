/*
 * Renders one chat entry as a custom-painted bubble: a rounded title strip with author and time, a
 * message area, a rounded footer, and either a busy lamp field image beside inbound entries or a
 * small tail image before outbound ones. CreateChatMessageControls fills the message area in one
 * of four ways: a read-only multiline TextBox for big messages, a progress bar for file transfers,
 * one hyperlink label, or a list of CombinedMessagePart labels once further texts or errors are
 * appended. CalculateLayout derives the rectangles from the control width and calls AdjustHeight,
 * which sizes the children and sets the control height. OnPaint then draws from those rectangles
 * using static skin formats, fonts and per-color bitmap caches. The internal OnMouse* methods take
 * events passed in by a caller and drive text selection, hyperlink actions, context menus and lamp
 * field popups, while the drag-and-drop overrides let active calls be dropped onto the lamp field.
 */
using DevExpress.Utils;
using DevExpress.Utils.DPI;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using UccAPI;
using UcClient.Properties;

namespace UcClient
{
    public class VisualChatMessage : UccDragDropControl
    {
        // server connection
        private UccServerConnection m_serverConnection = null;

        // bar manager
        private BarManager m_barManager = null;

        // main form
        private FormMain m_mainForm = null;

        // parent chat session
        private WidgetChatSession m_parentChatSession = null;

        /// <summary>
        /// Corner length passed to ImageUtils.ColoredRectangle for the rounded end pieces of title
        /// and footer; like the sizes below, it is scaled once by UccSkinManager.UpScale when the
        /// type initializes.
        /// </summary>
        private static readonly int m_cornerLen = UccSkinManager.UpScale(3);
        /// <summary>
        /// Width of each rounded end bitmap; the centre strips of title and footer are the title
        /// width minus two of these, and every child control is indented by this amount.
        /// </summary>
        private static readonly int m_pictBoxCornersWidth = UccSkinManager.UpScale(10);
        /// <summary>
        /// Fixed title strip height; AdjustHeight adds it, the message area height, the footer
        /// height and the top padding to get the control height.
        /// </summary>
        private static readonly int m_titleHeight = UccSkinManager.UpScale(17);
        private static readonly int m_footerHeight = UccSkinManager.UpScale(3);

        /// <summary>
        /// Rebuilt by CalculateLayout on every size change; the Center rectangles are the parts
        /// between the two rounded end bitmaps and are filled with a solid brush in OnPaint.
        /// </summary>
        private Rectangle m_rectTitle = new Rectangle();
        private Rectangle m_rectTitleCenter = new Rectangle();
        private Rectangle m_rectFooter = new Rectangle();
        private Rectangle m_rectFooterCenter = new Rectangle();

        /// <summary>
        /// Area below the title that holds the message children; its height is recomputed by
        /// CreateChatMessageControls and AdjustHeight, and it is the hit area for text clicks and
        /// double clicks.
        /// </summary>
        private Rectangle m_rectMessages = new Rectangle();

        /// <summary>
        /// Lamp field area anchored at the session's left and top padding; its width follows the
        /// attached WidgetBusyLampField in SetBlf and CalculateLayout while its height stays fixed,
        /// and AdjustHeight keeps the bubble at least as tall as this rectangle.
        /// </summary>
        private Rectangle m_rectBlf = new Rectangle(WidgetChatSession.LeftPadding, WidgetChatSession.TopPadding, UccSkinManager.UpScale(42), UccSkinManager.UpScale(36));
        
        /// <summary>
        /// Drag-selection state: OnMouseDown stores the left press point and sets the flag,
        /// OnMouseMove selects only while the flag is set, and OnMouseUp or OnMouseLeave clears it;
        /// OnMouseClick also compares against this point to tell a click from a drag.
        /// </summary>
        private Point m_mouseDownPoint = Point.Empty;
        /// <summary>
        /// Starts false, so a left-button drag that began outside this control selects nothing
        /// here.
        /// </summary>
        private bool m_isSelectingByMouse = false;

        // ui controls

        private VisualHyperlinkLabelControl m_textboxMessage = null;

        /// <summary>
        /// Created only when IsFileTransfer is set and the message is not combined; it replaces
        /// text entirely and shows percentage plus file name via OnFileTransferDisplayText.
        /// </summary>
        private ProgressBarControl _fileTransferProgressBar = null;
        /// <summary>
        /// Fixed at construction; when set, the whole text goes into m_textBoxBigMessage and the
        /// single-label and combined paths are skipped.
        /// </summary>
        public readonly bool IsBigMessage = false;
        public bool IsFileTransfer = false;
        /// <summary>
        /// Real child control added to Controls, unlike the hyperlink labels, which are painted by
        /// this control's OnPaint.
        /// </summary>
        private TextBox m_textBoxBigMessage = null;

        /// <summary>
        /// Receives forwarded mouse moves and double clicks, supplies drag data and is the drop
        /// target for calls; m_isMouseOverBlf picks the hover bitmap in OnPaint.
        /// </summary>
        private WidgetBusyLampField m_blf = null;
        private bool m_isMouseOverBlf = false;

        /// <summary>
        /// Skin formats shared by every message; ApplySkinStatic reloads all of them after a skin
        /// change.
        /// </summary>
        private static UccSkinFormat m_formatOwnMessageTitle = UccSkinManager.GetFormat("ChatManager", "OwnMessageTitle");
        private static UccSkinFormat m_formatOwnMessage = UccSkinManager.GetFormat("ChatManager", "OwnMessage");
        private static UccSkinFormat m_formatOwnMessageError = UccSkinManager.GetFormat("ChatManager", "OwnMessageError");
        private static UccSkinFormat m_formatPeerMessageTitle = UccSkinManager.GetFormat("ChatManager", "PeerMessageTitle");
        private static UccSkinFormat m_formatPeerMessage = UccSkinManager.GetFormat("ChatManager", "PeerMessage");
        private static UccSkinFormat m_formatChatSession = UccSkinManager.GetFormat("ChatManager", "ChatSession");
        private static UccSkinFormat m_formatTooltip = UccSkinManager.GetFormat("Common", "Tooltip");
        private static UccSkinFormat m_formatInfoPopUp = UccSkinManager.GetFormat("BusyLampFields", "BlfInfoPopUp");
        private static UccSkinFormat m_formatCallGrabbingInfoPopUp = UccSkinManager.GetFormat("BusyLampFields", "BlfCallGrabbingPopUp");

        /// <summary>
        /// Built only in ApplySkinStatic and null until then, so that method must run before any
        /// message is measured or painted.
        /// </summary>
        private static Font m_fontText = null;
        private static Font m_fontTextItalic = null;
        private static Font m_fontAuthorBold = null;
        private static Font m_fontError = null;

        /// <summary>
        /// Caches keyed by color, shared by all instances and never cleared, so each distinct color
        /// is rendered once per end piece for the life of the process.
        /// </summary>
        private static Dictionary<Color, Bitmap> m_leftTitleBackgroundBitmaps = new Dictionary<Color, Bitmap>();
        private static Dictionary<Color, Bitmap> m_rightTitleBackgroundBitmaps = new Dictionary<Color, Bitmap>();

        private static Dictionary<Color, Bitmap> m_leftFooterBackgroundBitmaps = new Dictionary<Color, Bitmap>();
        private static Dictionary<Color, Bitmap> m_rightFooterBackgroundBitmaps = new Dictionary<Color, Bitmap>();

        /// <summary>
        /// Tail images keyed by title color, filled lazily by GetChatSpeakingBubbleImage.
        /// </summary>
        private static Dictionary<Color, Bitmap> m_speakingBubbleBitmaps = new Dictionary<Color, Bitmap>();

        /// <summary>
        /// Set by SetChatMessage, SetFileTransferInformation or SetDummyMessage; for transfers
        /// _chatMessage holds the file name, and it becomes the first part when the entry turns
        /// into a combined message.
        /// </summary>
        private string _author = string.Empty;
        private string m_jabberId = string.Empty;
        private string _chatMessage = string.Empty;
        private DateTime _timestamp;
        /// <summary>
        /// Formatted once when the timestamp is set, so OnPaint does not reformat it on every
        /// repaint.
        /// </summary>
        private string _shortTimeString = string.Empty;
        private bool _outbound = false;

        /// <summary>
        /// Set for dummy and file transfer entries: it hides the title time, selects the italic
        /// font and makes CopyFullMessageToString return an empty string.
        /// </summary>
        private bool m_isComposingDummyMessage = false;

        /// <summary>
        /// Turns true on the first AddChatMessage or AddChatMessageError and never reverts; from
        /// then on m_combinedMessages is non-null and its parts replace m_textboxMessage in
        /// painting, hit testing, selection and copying.
        /// </summary>
        private bool m_isCombinedMessage = false;

        /// <summary>
        /// When true, m_peerColor replaces only the skinned title back color; the message area
        /// keeps the skin color.
        /// </summary>
        private bool m_usePeerColor = false;
        private Color m_peerColor = Color.Pink;

        /// <summary>
        /// Right-hand column width for per-part times in combined messages; static, so
        /// AdjustCombinedMessageTimestampWidth in any instance changes it for all.
        /// </summary>
        private static int m_combinedMessageTimestampOffsetRight = UccSkinManager.UpScale(42);

        private List<CombinedMessagePart> m_combinedMessages = null;

        /// <summary>
        /// Compared with the stream id of every FileTransferProgressChanged event so only this
        /// transfer moves the bar.
        /// </summary>
        private string _transferId = string.Empty;

        /// <summary>
        /// Pixel width of the file name in the progress bar font, measured when the bar is created
        /// and used to decide whether the bar text must be shortened.
        /// </summary>
        private int _chatMessageWidth = 0;

        private static Logger m_logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Reloads every static skin format and rebuilds the four fonts from them; all regular,
        /// italic and bold text fonts come from the peer message format, and only the error font
        /// comes from the error format.
        /// </summary>
        internal static void ApplySkinStatic()
        {
            m_formatOwnMessageTitle = UccSkinManager.GetFormat("ChatManager", "OwnMessageTitle");
            m_formatOwnMessage = UccSkinManager.GetFormat("ChatManager", "OwnMessage");
            m_formatOwnMessageError = UccSkinManager.GetFormat("ChatManager", "OwnMessageError");
            m_formatPeerMessageTitle = UccSkinManager.GetFormat("ChatManager", "PeerMessageTitle");
            m_formatPeerMessage = UccSkinManager.GetFormat("ChatManager", "PeerMessage");
            m_formatChatSession = UccSkinManager.GetFormat("ChatManager", "ChatSession");
            m_formatTooltip = UccSkinManager.GetFormat("Common", "Tooltip");
            m_formatInfoPopUp = UccSkinManager.GetFormat("BusyLampFields", "BlfInfoPopUp");
            m_formatCallGrabbingInfoPopUp = UccSkinManager.GetFormat("BusyLampFields", "BlfCallGrabbingPopUp");

            m_fontText = new Font(m_formatPeerMessage.Font, m_formatPeerMessage.FontSize, m_formatPeerMessage.FontUnit);
            m_fontAuthorBold = new Font(m_formatPeerMessage.Font, m_formatPeerMessage.FontSize, FontStyle.Bold, m_formatPeerMessage.FontUnit);
            // The error font starts regular and adds styles as the error format requests; for
            // example Italic true and Bold false gives an italic-only error font.
            FontStyle fontStyle = FontStyle.Regular;
            if (m_formatOwnMessageError.Italic)
            {
                fontStyle |= FontStyle.Italic;
            }
            if (m_formatOwnMessageError.Bold)
            {
                fontStyle |= FontStyle.Bold;
            }
            m_fontError = new Font(m_formatOwnMessageError.Font, m_formatOwnMessageError.FontSize, fontStyle, m_formatOwnMessageError.FontUnit);
            m_fontTextItalic = new Font(m_formatPeerMessage.Font, m_formatPeerMessage.FontSize, FontStyle.Italic, m_formatPeerMessage.FontUnit);
        }

        /// <summary>
        /// Only this control's background follows the skin here; child controls keep the colors
        /// they were created with.
        /// </summary>
        internal void ApplySkin()
        {
            this.BackColor = m_formatChatSession.BackColor;
        }

        /// <summary>
        /// Measures the short time text of a fixed sample time with two-digit hour and minute
        /// fields in the regular font and stores its width plus a scaled 2-pixel margin as the
        /// combined-message time column. If m_fontText is still null or measuring fails, the error
        /// is logged and the previous static value remains.
        /// </summary>
        internal void AdjustCombinedMessageTimestampWidth()
        {
            try
            {
                // Borrowed DevExpress graphics; the finally block hands it back on every path,
                // including a failed measurement.
                Graphics gfx = DevExpress.Utils.Drawing.GraphicsInfo.Default.AddGraphics(null, null);
                DateTime dateTime = new DateTime(1966, 11, 9, 11, 59, 59);
                string time = dateTime.ToShortTimeString();
                m_combinedMessageTimestampOffsetRight = (int)Math.Ceiling(gfx.MeasureString(time, m_fontText).Width) + UccSkinManager.UpScale(2);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
            finally
            {
                DevExpress.Utils.Drawing.GraphicsInfo.Default.ReleaseGraphics();
            }
        }

        /// <summary>
        /// Stores the collaborators, wires size, load and dispose handlers and computes a first
        /// layout; content arrives later through SetChatMessage, SetFileTransferInformation or
        /// SetDummyMessage, which build the child controls.
        /// </summary>
        public VisualChatMessage(WidgetChatSession parentSession, UccServerConnection serverConnection, BarManager barManager, FormMain mainForm, WidgetBusyLampField blf, string jabberId, bool isBigMessage, bool isFileTransfer = false)
        {
            this.m_parentChatSession = parentSession;

            this.m_serverConnection = serverConnection;
            m_barManager = barManager;
            m_mainForm = mainForm;
            m_blf = blf;
            m_jabberId = jabberId;
            this.IsBigMessage = isBigMessage;
            this.IsFileTransfer = isFileTransfer;



            InitializeComponent();

            this.SizeChanged += VisualChatMessage_SizeChanged;
            this.Load += VisualChatMessage_Load;

            // Background comes from the chat session format so the area outside the bubble blends
            // with the session list.
            this.BackColor = m_formatChatSession.BackColor;

            this.Disposed += VisualChatMessage_Disposed;



            // At this point no children exist, so AdjustHeight only sizes the bubble around the
            // lamp field rectangle.
            CalculateLayout();
        }

        /// <summary>
        /// Drag-drop registration and double buffering are deferred to Load; double buffering lets
        /// the many bitmap and text draws in OnPaint appear at once.
        /// </summary>
        private void VisualChatMessage_Load(object sender, EventArgs e)
        {
            this.InitializeDragDrop(false);
            this.DoubleBuffered = true;
        }

        /// <summary>
        /// Removes the subscriptions made elsewhere in this class and drops its references, so the
        /// server connection's event and the parent session no longer point at a disposed entry.
        /// </summary>
        private void VisualChatMessage_Disposed(object sender, EventArgs e)
        {
            this.Disposed -= VisualChatMessage_Disposed;

            SizeChanged -= VisualChatMessage_SizeChanged;
            if(IsFileTransfer)
            {
                // The progress subscription is removed before the bar is disposed, so a late
                // progress event cannot target the disposed bar.
                m_serverConnection.ChatClient.FileTransferProgressChanged -= OnFileTransferProgressChanged;
                _fileTransferProgressBar.CustomDisplayText -= OnFileTransferDisplayText;
                _fileTransferProgressBar.Dispose();
                _fileTransferProgressBar = null;
            }

            UnInitializeDragDrop(false);

            if(m_textBoxBigMessage != null)
            {
                m_textBoxBigMessage.MouseWheel -= M_textBoxBigMessage_MouseWheel;
            }

            // Clears only this entry's lamp field reference; the widget itself is not disposed
            // here.
            SetBlf(null);

            m_serverConnection = null;
            m_parentChatSession = null;
            m_barManager = null;
            m_mainForm = null;
            m_blf = null;

            DestroyHandle();
        }

  

        /// <summary>
        /// Only the left button starts a selection; other buttons leave the previous press point in
        /// place.
        /// </summary>
        internal void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            this.m_mouseDownPoint = e.Location;
            m_isSelectingByMouse = true;
        }

        /// <summary>
        /// On every move: update the lamp field hover state, forward the move to the lamp field in
        /// its own coordinates or hide its popups, switch to the hand cursor over hyperlinks, and
        /// extend a running left-button selection.
        /// </summary>
        internal void OnMouseMove(object sender, MouseEventArgs e)
        {
            SetMouseOverBlf(m_rectBlf.Contains(e.Location));

            // handle blf popups
            if (m_blf != null)
            {
                if (m_rectBlf.Contains(e.Location))
                {
                    // Translates into lamp field coordinates; for example a move at (50,20) with
                    // m_rectBlf starting at (4,2) arrives as (46,18).
                    MouseEventArgs m = new MouseEventArgs(e.Button, e.Clicks, e.X - m_rectBlf.X, e.Y - m_rectBlf.Y, e.Delta);
                    // Gives the lamp field its on-screen position inside this message so its
                    // popups appear next to this entry.
                    m_blf.SetOverrideControlPosition(this, this.RectangleToScreen(m_rectBlf));
                    m_blf.OnMouseMove(sender, m);
                }
                else
                {
                    m_blf.HidePopUps();
                }
            }

            // handle hyperlink cursor
            bool overHyperlink = false;
            // Only the first part whose ClientRectangle contains the cursor is tested, with the
            // point in this control's coordinates.
            if(m_isCombinedMessage)
            {
                foreach(CombinedMessagePart combinedMessage in m_combinedMessages)
                {
                    if (combinedMessage.TextBoxMessage != null)
                    {
                        if(combinedMessage.TextBoxMessage.ClientRectangle.Contains(e.Location))
                        {
                            string link;
                            overHyperlink = combinedMessage.TextBoxMessage.IsHyperlink(e.Location, out link);
                            break;
                        }
                    }
                }
            }
            else
            {
                // A null label yields false through the null-conditional call, leaving the default
                // cursor.
                overHyperlink = m_textboxMessage?.IsHyperlink(e.Location, out string drop) == true;
            }
            this.Cursor = overHyperlink ? Cursors.Hand : Cursors.Default;

            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            if(!m_isSelectingByMouse)
            {
                return;
            }
            // Selection is recomputed from the fixed press point to the current point on each
            // move, so shrinking the drag also shrinks the selection.
            SelectText(m_mouseDownPoint, e.Location);
        }

        internal void OnMouseLeave(object sender, EventArgs e)
        {
            // Leaving the control ends the hover state, hides popups and ends the drag, so
            // returning with the button still held does not continue selecting.
            SetMouseOverBlf(false);

            if (m_blf != null)
            {
                m_blf.HidePopUps();
            }

            m_isSelectingByMouse = false;
        }

        internal void OnMouseUp(object sender, MouseEventArgs e)
        {
            this.m_isSelectingByMouse = false;
        }

        /// <summary>
        /// Checks in order: a right click on the lamp field opens its menu; clicks outside the
        /// message area are ignored; a left click that moved more than 2 pixels from the press
        /// point counts as the end of a drag; then the label under the cursor may consume the
        /// click, and only an unconsumed right click shows the copy menu.
        /// </summary>
        internal void OnMouseClick(object sender, MouseEventArgs e)
        {
            // blf control is only visible for inbound chat messages and will fit on any standard chat message
            // so check whether the click has been on the blf
            if (m_blf != null && m_rectBlf.Contains(e.Location) && e.Button == MouseButtons.Right)
            {
                // The lamp field builds its own menu; this entry only supplies the bar manager and
                // the screen position.
                m_blf.GetBlfPopUpMenu().ShowPopup(m_barManager, this.PointToScreen(e.Location));
                return;
            }

            // chat message area
            if (!m_rectMessages.Contains(e.Location))
            {
                return;
            }
            if (e.Button == MouseButtons.Left)
            {
                // For example a press at (10,10) and release at (13,10) differ by 3 on X, so the
                // click is treated as the end of a selection and ignored.
                if(Math.Abs(m_mouseDownPoint.X - e.X) > 2)
                {
                    return;
                }

                if (Math.Abs(m_mouseDownPoint.Y - e.Y) > 2)
                {
                    return;
                }
            }
            // A part that does not consume the click lets the loop continue; an unconsumed click
            // then falls through to the context menu check.
            if (m_isCombinedMessage)
            {
                foreach (CombinedMessagePart combinedMessage in m_combinedMessages)
                {
                    if(combinedMessage.TextBoxMessage != null)
                    {
                        if(!combinedMessage.TextBoxMessage.ClientRectangle.Contains(e.Location))
                        {
                            continue;
                        }
                        if(combinedMessage.TextBoxMessage.OnMouseClick(sender, e))
                        {
                            return;
                        }
                    }
                }
            }
            else
            {
                if (m_textboxMessage == null)
                {
                    return;
                }
                if (!m_textboxMessage.ClientRectangle.Contains(e.Location))
                {
                    return;
                }
                if (m_textboxMessage.OnMouseClick(sender, e))
                {
                    return;
                }
            }

            // Left clicks that reach this point were not links and need no further handling.
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            ShowContextMenu(sender, e);            
        }

        /// <summary>
        /// A double click on the lamp field is forwarded with lamp field coordinates; otherwise any
        /// selection is cleared, focus moves here, and the label under the cursor selects by double
        /// click.
        /// </summary>
        internal void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if(m_blf != null && m_rectBlf.Contains(e.Location))
            {
                MouseEventArgs m = new MouseEventArgs(e.Button, e.Clicks, e.X - m_rectBlf.X, e.Y - m_rectBlf.Y, e.Delta);
                m_blf.WidgetBusyLampField_DoubleClick(sender, m);
                return;
            }

            UnSelectText();
            this.Focus();
            if (!m_rectMessages.Contains(e.Location))
            {
                return;
            }
            if (m_isCombinedMessage)
            {
                foreach (CombinedMessagePart combinedMessage in m_combinedMessages)
                {
                    if (combinedMessage.TextBoxMessage != null)
                    {
                        if (!combinedMessage.TextBoxMessage.ClientRectangle.Contains(e.Location))
                        {
                            continue;
                        }
                        // Only the first part hit handles the double click.
                        combinedMessage.TextBoxMessage.SelectByDoubleclick(e.Location);
                        return;
                    }
                }
            }
            else
            {
                if (m_textboxMessage == null)
                {
                    return;
                }
                if (!m_textboxMessage.ClientRectangle.Contains(e.Location))
                {
                    return;
                }
                m_textboxMessage.SelectByDoubleclick(e.Location);
            }
        }

        /// <summary>
        /// Applies the drag to one label by comparing the drag rectangle with the label rectangle;
        /// selectionStartPoint is always the earlier point in reading order because the caller
        /// orders the two points.
        /// </summary>
        private void SelectText(VisualHyperlinkLabelControl textControl, Rectangle selectionRect, Point selectionStartPoint, Point selectionEndPoint)
        {
            // No overlap clears the label, which removes highlight from parts the drag has left.
            if(!selectionRect.IntersectsWith(textControl.ClientRectangle))
            {
                textControl.UnSelectText();
                return;
            }

            // A drag starting above and ending below the label selects it completely, e.g. a drag
            // from y 5 to y 80 over a label spanning y 20 to 60.
            if(selectionRect.Top < textControl.ClientRectangle.Top)
            {
                if(selectionRect.Bottom > textControl.ClientRectangle.Bottom)
                {
                    textControl.SelectAllText();
                    return;
                }
            }
            // A drag that starts above the label's bottom, starts left of it and ends below it
            // also selects everything, e.g. from (5,30) to (200,90) over a label at x 14 ending at
            // y 60.
            if (selectionRect.Top < textControl.ClientRectangle.Bottom)
            {
                if (selectionRect.Left < textControl.ClientRectangle.Left)
                {
                    if (selectionRect.Bottom > textControl.ClientRectangle.Bottom)
                    {
                        textControl.SelectAllText();
                        return;
                    }
                }
            }


            // Both corners inside the label select exactly between the two points.
            if (textControl.ClientRectangle.Contains(selectionRect))
            {
                textControl.SelectText(selectionStartPoint, selectionEndPoint);
                return;
            }
            // Only the end lies inside: starting above the label selects from its top-left;
            // otherwise selection starts at the label's left edge on the start row.
            if (textControl.ClientRectangle.Contains(selectionEndPoint))
            {
                if(selectionStartPoint.Y < textControl.ClientRectangle.Top)
                {
                    textControl.SelectText(textControl.Location, selectionEndPoint);
                }
                else
                {
                    textControl.SelectText(new Point(textControl.Location.X, selectionStartPoint.Y), selectionEndPoint);
                }
                return;
            }
            // Only the start lies inside: ending below selects to the label's lower-right;
            // otherwise to its right edge on the end row.
            if (textControl.ClientRectangle.Contains(selectionStartPoint))
            {
                if (selectionEndPoint.Y > textControl.ClientRectangle.Bottom)
                {
                    textControl.SelectText(selectionStartPoint, textControl.LowerRight);
                }
                else
                {
                    textControl.SelectText(selectionStartPoint, new Point(textControl.LowerRight.X, selectionEndPoint.Y));
                }
                return;
            }
            // Remaining overlaps with neither point inside and no full span clear the label.
            textControl.UnSelectText();
        }




        /// <summary>
        /// Converts press and current points into a bounding rectangle plus endpoints in reading
        /// order, then updates every part or the single label. Point.Empty is (0,0), so a press
        /// exactly at the control origin is treated as no press.
        /// </summary>
        private void SelectText(Point clickStartPoint, Point clickEndPoint)
        {
            if(clickStartPoint.IsEmpty)
            {
                return;
            }
            if (clickEndPoint.IsEmpty)
            {
                return;
            }

            Point p1;
            Point p2;

            Point min = new Point(Math.Min(clickStartPoint.X, clickEndPoint.X), Math.Min(clickStartPoint.Y, clickEndPoint.Y));
            Point max = new Point(Math.Max(clickStartPoint.X, clickEndPoint.X), Math.Max(clickStartPoint.Y, clickEndPoint.Y));
            // Earlier row first, and on the same row the leftmost point first; e.g. a press at
            // (80,40) dragged to (20,40) gives p1 (20,40) and p2 (80,40).
            if (clickStartPoint.Y < clickEndPoint.Y)
            {
                p1 = clickStartPoint;
                p2 = clickEndPoint;
            }
            else if (clickStartPoint.Y > clickEndPoint.Y)
            {
                p1 = clickEndPoint;
                p2 = clickStartPoint;
            }
            else if (clickStartPoint.X < clickEndPoint.X)
            {
                p1 = clickStartPoint;
                p2 = clickEndPoint;
            }
            else if (clickStartPoint.X > clickEndPoint.X)
            {
                p1 = clickEndPoint;
                p2 = clickStartPoint;
            }
            else
            {
                p1 = clickStartPoint;
                p2 = clickEndPoint;
            }

            // For example points (80,40) and (20,60) give a rectangle at (20,40) with width 60 and
            // height 20.
            Rectangle selectionRect = new Rectangle(min.X, min.Y, max.X - min.X, max.Y - min.Y);

            if(m_isCombinedMessage)
            {
                // Every part is updated, not only those hit, so parts outside the rectangle lose
                // an earlier selection.
                foreach (CombinedMessagePart combinedMessage in m_combinedMessages)
                {
                    if (combinedMessage.TextBoxMessage != null)
                    {
                        SelectText(combinedMessage.TextBoxMessage, selectionRect, p1, p2);
                    }
                }
            }
            else
            {
                if (m_textboxMessage == null)
                {
                    return;
                }
                SelectText(m_textboxMessage, selectionRect, p1, p2);
            }
        }

        /// <summary>
        /// Clears the selection in every part or in the single label; before any label exists
        /// nothing happens.
        /// </summary>
        internal void UnSelectText()
        {
            if (m_isCombinedMessage)
            {
                foreach (CombinedMessagePart combinedMessage in m_combinedMessages)
                {
                    if (combinedMessage.TextBoxMessage != null)
                    {
                        combinedMessage.TextBoxMessage.UnSelectText();
                    }
                }
            }
            else
            {
                if (m_textboxMessage == null)
                {
                    return;
                }
                m_textboxMessage.UnSelectText();
            }
        }

        /// <summary>
        /// Selects every part or the single label; entries showing the big-message TextBox or the
        /// progress bar are not affected.
        /// </summary>
        internal void SelectAllText()
        {
            if (m_isCombinedMessage)
            {
                foreach (CombinedMessagePart combinedMessage in m_combinedMessages)
                {
                    if (combinedMessage.TextBoxMessage != null)
                    {
                        combinedMessage.TextBoxMessage.SelectAllText();
                    }
                }
            }
            else
            {
                if(m_textboxMessage == null)
                {
                    return;
                }
                m_textboxMessage.SelectAllText();
            }
        }

        /// <summary>
        /// Repaints only on a real change and only the lamp field rectangle, so OnPaint swaps
        /// between the normal and hover bitmap.
        /// </summary>
        private void SetMouseOverBlf(bool mouseOver)
        {
            if (mouseOver == m_isMouseOverBlf)
            {
                return;
            }

            m_isMouseOverBlf = mouseOver;
            this.Invalidate(m_rectBlf);
        }

        /// <summary>
        /// Every resize rebuilds the rectangles and heights; the height AdjustHeight then sets
        /// equals the current one on the repeated pass, so the resize does not loop.
        /// </summary>
        private void VisualChatMessage_SizeChanged(object sender, EventArgs e)
        {
            CalculateLayout();
        }

        /// <summary>
        /// Stores the message data and caches the short time text, then builds the children; the
        /// label is created only while m_textboxMessage is null, so calling this again keeps the
        /// first label's text.
        /// </summary>
        public void SetChatMessage(string author, string chatMessage, DateTime timestamp, bool outbound)
        {
            _author = author;
            _chatMessage = chatMessage;
            _timestamp = timestamp;
            _shortTimeString = _timestamp.ToShortTimeString();
            _outbound = outbound;

            CreateChatMessageControls();
        }

        /// <summary>
        /// The first call converts a single message into a combined one, with the original text and
        /// time as part one and the new text as part two; later calls append. Only parts without a
        /// label get one, and the old single label is no longer painted or hit-tested because every
        /// path branches on m_isCombinedMessage.
        /// </summary>
        public void AddChatMessage(string chatMessage, DateTime timestamp)
        {
            try
            {
                if (!m_isCombinedMessage)
                {
                    m_isCombinedMessage = true;
                    m_combinedMessages = new List<CombinedMessagePart>();
                    m_combinedMessages.Add(new CombinedMessagePart(_chatMessage, _timestamp, false));
                    m_combinedMessages.Add(new CombinedMessagePart(chatMessage, timestamp, false));
                    CreateChatMessageControls();
                }
                else
                {
                    m_combinedMessages.Add(new CombinedMessagePart(chatMessage, timestamp, false));
                    CreateChatMessageControls();
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Works like AddChatMessage, but the part is flagged as an error, which gives it the error
        /// color and font when its label is created.
        /// </summary>
        public void AddChatMessageError(string errorMessage, DateTime timestamp)
        {
            try
            {
                if (!m_isCombinedMessage)
                {
                    m_isCombinedMessage = true;
                    m_combinedMessages = new List<CombinedMessagePart>();
                    m_combinedMessages.Add(new CombinedMessagePart(_chatMessage, _timestamp, false));
                    m_combinedMessages.Add(new CombinedMessagePart(errorMessage, timestamp, true));
                    CreateChatMessageControls();
                }
                else
                {
                    m_combinedMessages.Add(new CombinedMessagePart(errorMessage, timestamp, true));
                    CreateChatMessageControls();
                }
            }
            catch(Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// The file name becomes _chatMessage and is shown inside the progress bar; the progress
        /// subscription is made after the bar exists, and the Disposed handler removes it because
        /// IsFileTransfer is set.
        /// </summary>
        public void SetFileTransferInformation(string author, string fileName, string transferId, DateTime timestamp, bool outbound)
        {
            _author = author;
            _chatMessage = fileName;
            _transferId = transferId;
            _timestamp = timestamp;
            _shortTimeString = _timestamp.ToShortTimeString();
            _outbound = outbound;
            // Marks the entry like a dummy message, so the title shows no time and
            // CopyFullMessageToString returns an empty string.
            m_isComposingDummyMessage = true;

            CreateChatMessageControls();

            m_serverConnection.ChatClient.FileTransferProgressChanged += OnFileTransferProgressChanged;
        }

        /// <summary>
        /// The connection's event serves all transfers, so the stream id is checked first; updates
        /// are then ignored without a window handle, which Invoke needs, after completion, leaving
        /// the last position shown, or when no bar exists. Invoke runs the position update on the
        /// UI thread and waits for it.
        /// </summary>
        private void OnFileTransferProgressChanged(string streamId, int fileTransferProgress, bool isFinished)
        {
            if (!_transferId.Equals(streamId))
            {
                return;
            }

            if (!this.IsHandleCreated)
            {
                return;
            }

            if (isFinished)
            {
                return;
            }

            if (_fileTransferProgressBar == null)
            {
                return;
            }

            Invoke(new System.Action(() => { _fileTransferProgressBar.Position = fileTransferProgress; }));
        }

        /// <summary>
        /// Builds the bar text as percentage, a dash and the file name; DisplayText arrives holding
        /// the bar's own percentage text, and the name is shortened when both would not fit the bar
        /// width minus a scaled 15-pixel margin.
        /// </summary>
        private void OnFileTransferDisplayText(object sender, CustomDisplayTextEventArgs eventArgs)
        {
            var percentage = eventArgs.DisplayText;
            var chatMessage = _chatMessage;
            var chatMessageWidth = _chatMessageWidth;
            var progressBarWidth = (_fileTransferProgressBar.Size.Width - UccSkinManager.UpScale(15));
            var percentageWidth = TextRenderer.MeasureText(percentage, _fileTransferProgressBar.Font).Width;

            if (IsFileTransferDisplayTextTooLong(chatMessageWidth, percentageWidth, progressBarWidth))
            {
                chatMessage = AdjustFileTransferChatMessageSize(chatMessage, percentage, progressBarWidth);
            }

            eventArgs.DisplayText = percentage + " - " + chatMessage;
        }

        /// <summary>
        /// For example a 180-pixel name and a 30-pixel percentage in a 200-pixel bar give 210 &gt;
        /// 200, so the name is shortened.
        /// </summary>
        private bool IsFileTransferDisplayTextTooLong(int chatMessageWidth, int displayTextWidth, int progressBarWidth)
        {
            return chatMessageWidth > progressBarWidth || chatMessageWidth + displayTextWidth > progressBarWidth;
        }
        /// <summary>
        /// Removes one character at a time from the base name, keeping the "(...)" marker and the
        /// extension, until the whole bar text fits; each step measures again. If even an empty
        /// base name does not fit, the loop stops at length 0 and only the marker plus extension
        /// remain.
        /// </summary>
        private string AdjustFileTransferChatMessageSize(string chatMessage, string percentage, int progressBarWidth)
        {
            var onlyFileNameWithoutExtension = Path.GetFileNameWithoutExtension(chatMessage);
            var extension = Path.GetExtension(chatMessage);
            var placeHolderForRemainingFileName = "(...)";
            var adjustedChatMessage = onlyFileNameWithoutExtension;
            // The width is measured for the complete text, including percentage and dash, so the
            // result fits together with the percentage.
            var adjustedWidth = TextRenderer.MeasureText(percentage + " - " + adjustedChatMessage + placeHolderForRemainingFileName + extension, _fileTransferProgressBar.Font).Width;

            while (adjustedWidth > progressBarWidth && adjustedChatMessage.Length > 0)
            {
                adjustedChatMessage = adjustedChatMessage.Remove(adjustedChatMessage.Length - 1);
                adjustedWidth = TextRenderer.MeasureText(percentage + " - " + adjustedChatMessage + placeHolderForRemainingFileName + extension, _fileTransferProgressBar.Font).Width;
            }
            return adjustedChatMessage + placeHolderForRemainingFileName + extension;
        }

        /// <summary>
        /// Placeholder entry shown as inbound in italics and without time; the timestamp is left
        /// unchanged.
        /// </summary>
        public void SetDummyMessage(string author, string chatMessage)
        {
            try
            {
                _author = author;
                _chatMessage = chatMessage;
                _outbound = false;
                m_isComposingDummyMessage = true;
                CreateChatMessageControls();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Stores the lamp field and takes over its width; the height of m_rectBlf stays fixed, and
        /// no relayout or repaint happens here.
        /// </summary>
        public void SetBlf(WidgetBusyLampField blf)
        {
            try
            {
                this.m_blf = blf;
                if (blf == null)
                {
                    return;
                }

                m_rectBlf.Width = blf.Width;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        public bool HasBlf
        {
            get
            {
                return m_blf != null;
            }
        }

        internal WidgetBusyLampField Blf
        {
            get
            {
                return m_blf;
            }
        }

        public bool IsOutbound
        {
            get { return _outbound; }
        }

        public string JabberId
        {
            get
            {
                return m_jabberId;
            }
        }


        /// <summary>
        /// Changing this does not repaint; it takes effect at the next OnPaint or
        /// CreateChatMessageControls.
        /// </summary>
        public bool UsePeerColor
        {
            get
            {
                return m_usePeerColor;
            }
            set
            {
                m_usePeerColor = value;
            }
        }
        public Color PeerColor
        {
            get
            {
                return m_peerColor;
            }
            set
            {
                m_peerColor = value;
            }
        }

        public DateTime TimeStamp
        {
            get { return _timestamp; }
        }

        /// <summary>
        /// Renders the left title end piece in the given color on first use and caches it; the four
        /// flags to ImageUtils.ColoredRectangle differ for each of the four end pieces. Any failure
        /// returns false so OnPaint skips this piece.
        /// </summary>
        private static bool GetLeftTitleBackgroundImage(Color color, out Bitmap bmp)
        {
            bmp = null;
            try
            {
                if (m_leftTitleBackgroundBitmaps.TryGetValue(color, out bmp))
                {
                    return true;
                }
                Size s = new Size(m_pictBoxCornersWidth, m_titleHeight);
                bmp = ImageUtils.ColoredRectangle(s, color, true, false, false, false, m_cornerLen);
                m_leftTitleBackgroundBitmaps.Add(color, bmp);
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Same as the left title piece with the other flag pattern; drawn at the right end of the
        /// title centre strip.
        /// </summary>
        private static bool GetRightTitleBackgroundImage(Color color, out Bitmap bmp)
        {
            bmp = null;
            try
            {
                if (m_rightTitleBackgroundBitmaps.TryGetValue(color, out bmp))
                {
                    return true;
                }
                Size s = new Size(m_pictBoxCornersWidth, m_titleHeight);
                bmp = ImageUtils.ColoredRectangle(s, color, false, true, false, false, m_cornerLen);
                m_rightTitleBackgroundBitmaps.Add(color, bmp);
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Footer pieces are keyed by the message back color, not the title color, so the footer
        /// matches the message area.
        /// </summary>
        private static bool GetLeftFooterBackgroundImage(Color color, out Bitmap bmp)
        {
            bmp = null;
            try
            {
                if (m_leftFooterBackgroundBitmaps.TryGetValue(color, out bmp))
                {
                    return true;
                }
                Size s = new Size(m_pictBoxCornersWidth, m_footerHeight);
                bmp = ImageUtils.ColoredRectangle(s, color, false, false, true, false, m_cornerLen);
                m_leftFooterBackgroundBitmaps.Add(color, bmp);
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Right footer end piece, cached by message back color; false on failure makes OnPaint
        /// skip it.
        /// </summary>
        private static bool GetRightFooterBackgroundImage(Color color, out Bitmap bmp)
        {
            bmp = null;
            try
            {
                if (m_rightFooterBackgroundBitmaps.TryGetValue(color, out bmp))
                {
                    return true;
                }
                Size s = new Size(m_pictBoxCornersWidth, m_footerHeight);
                bmp = ImageUtils.ColoredRectangle(s, color, false, false, false, true, m_cornerLen);
                m_rightFooterBackgroundBitmaps.Add(color, bmp);
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Renders the tail SVG at a scaled 8 by 11 size, fills a same-size bitmap with the title
        /// brush, and combines it with the SVG's alpha channel, giving a tail silhouette in the
        /// title color that is cached by color.
        /// </summary>
        private static bool GetChatSpeakingBubbleImage(Color color, Brush brush, out Bitmap bmp)
        {
            bmp = null;
            try
            {
                if (m_speakingBubbleBitmaps.TryGetValue(color, out bmp))
                {
                    return true;
                }

                Bitmap leftSpeakingBubbleImage = UccSkinManager.RenderSvg("Chat", "chat_nase.svg", UccSkinManager.UpScaleSize(8, 11), false);
                if (leftSpeakingBubbleImage != null)
                {
                    // The intermediate bitmap and its Graphics are released by the using blocks
                    // after the alpha merge.
                    using (Bitmap singleColorImage = new Bitmap(leftSpeakingBubbleImage.Width, leftSpeakingBubbleImage.Height))
                    {
                        using (Graphics singleColorImageGraphics = Graphics.FromImage(singleColorImage))
                        {
                            singleColorImageGraphics.FillRectangle(brush, new Rectangle(0, 0, leftSpeakingBubbleImage.Width, leftSpeakingBubbleImage.Height));
                            bmp = ImageUtils.AddAlphaChannelFromBitmap(singleColorImage, leftSpeakingBubbleImage, new Point(0, 0), new Point(0, 0), leftSpeakingBubbleImage.Size);
                        }
                    }
                }
                m_speakingBubbleBitmaps.Add(color, bmp);
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Draws in a fixed order: tail or lamp field image, title ends and centre, author and
        /// time, footer ends, message area and footer centre, then the labels through their own
        /// OnPaint, with per-part times and separator lines for combined messages. Any exception
        /// ends painting for this pass without logging.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                Color titleBackColor = (_outbound ? m_formatOwnMessageTitle.BackColor : m_formatPeerMessageTitle.BackColor);
                Color backColor = (_outbound ? m_formatOwnMessage.BackColor : m_formatPeerMessage.BackColor);
                Color titleForeColor = (_outbound ? m_formatOwnMessageTitle.ForeColor : m_formatPeerMessageTitle.ForeColor);
                Color foreColor = (_outbound ? m_formatOwnMessage.ForeColor : m_formatPeerMessage.ForeColor);
                Color errorForeColor = m_formatOwnMessageError.ForeColor;

                // The peer color replaces the title color only; title text and message area keep
                // skin colors.
                if(m_usePeerColor)
                {
                    titleBackColor = m_peerColor;
                }


                Brush titleBackBrush = UccSkinManager.GetSolidColorBrush(titleBackColor);

                if (_outbound)
                {
                    Bitmap bmp;
                    if (GetChatSpeakingBubbleImage(titleBackColor, titleBackBrush, out bmp))
                    {
                        // The tail sits directly left of the title strip and 4 scaled pixels below
                        // its top.
                        Point blfPoint = new Point(m_rectTitle.X - bmp.Width, m_rectTitle.Y + UccSkinManager.UpScale(4));
                        e.Graphics.DrawImage(bmp, blfPoint);
                    }
                }
                else
                {
                    // Read into a local because the Disposed handler sets the field to null.
                    WidgetChatSession chatSession = m_parentChatSession;
                    if (chatSession != null)
                    {
                        // The parent session caches the lamp field bitmap per jabber id and hover
                        // state, so many entries of one peer share a bitmap.
                        Bitmap blfBmp = chatSession.GetCachedBusyLampFieldBitmap(m_jabberId, m_isMouseOverBlf);
                        try
                        {
                            e.Graphics.DrawImage(blfBmp, m_rectBlf);
                        }
                        catch (Exception)
                        {

                        }
                    }
                }

                Bitmap leftBmp;
                if (GetLeftTitleBackgroundImage(titleBackColor, out leftBmp))
                {
                    e.Graphics.DrawImage(leftBmp, m_rectTitle.Location);
                }

                Bitmap rightBmp;
                if (GetRightTitleBackgroundImage(titleBackColor, out rightBmp))
                {
                    // The right piece starts where the centre ends, so three pieces cover
                    // m_rectTitle: with a title 300 wide and 10-pixel ends the pieces span 0 to
                    // 10, 10 to 290 and 290 to 300 relative to its left edge.
                    e.Graphics.DrawImage(rightBmp, new Point(m_rectTitleCenter.Right, m_rectTitle.Y));
                }

                e.Graphics.FillRectangle(titleBackBrush, m_rectTitleCenter);

                Brush titleForeBrush = UccSkinManager.GetSolidColorBrush(titleForeColor);
                Point authorPoint = m_rectTitle.Location;
                // The author is inset 8 scaled pixels so it clears the rounded left end.
                authorPoint.Offset(UccSkinManager.UpScale(8), 1);
                e.Graphics.DrawString(_author, m_fontAuthorBold, titleForeBrush, authorPoint);
                // Only ordinary single messages show the time in the title; combined messages show
                // a time for each part in the message area.
                if(!m_isComposingDummyMessage)
                {
                    if (!m_isCombinedMessage)
                    {
                        SizeF szText = e.Graphics.MeasureString(_shortTimeString, m_fontText);
                        // Right-aligned with a 1-pixel gap; e.g. title X 50, width 300 and text
                        // width 28.4 give ceiling 29 and x = 50 + 300 - 29 - 1 = 320.
                        Point timePoint = new Point(m_rectTitle.X + m_rectTitle.Width - (int)Math.Ceiling(szText.Width) - 1, m_rectTitle.Y + 1);
                        e.Graphics.DrawString(_shortTimeString, m_fontText, titleForeBrush, timePoint);
                    }
                }

                Bitmap leftFooterBmp;
                if (GetLeftFooterBackgroundImage(backColor, out leftFooterBmp))
                {
                    e.Graphics.DrawImage(leftFooterBmp, m_rectFooter.Location);
                }
                Bitmap rightFooterBmp;
                if (GetRightFooterBackgroundImage(backColor, out rightFooterBmp))
                {
                    e.Graphics.DrawImage(rightFooterBmp, new Point(m_rectFooterCenter.Right, m_rectFooter.Y));
                }

                Brush backBrush = UccSkinManager.GetSolidColorBrush(backColor);
                // The message background is filled before the labels are painted so the text lands
                // on it.
                e.Graphics.FillRectangle(backBrush, this.m_rectMessages);

                e.Graphics.FillRectangle(backBrush, m_rectFooterCenter);

                // The labels are not added to Controls and are drawn here; the big-message TextBox
                // and the progress bar are children added in CreateChatMessageControls and paint
                // themselves.
                if (!m_isCombinedMessage)
                {
                    if(m_textboxMessage != null)
                    {
                        m_textboxMessage.OnPaint(e);
                    }
                }
                else
                {
                    // The index counts only parts with a label, and a separator is drawn below
                    // every such part except the last, e.g. three parts give two lines.
                    int count = m_combinedMessages.Count;
                    int i = 0;
                    foreach(CombinedMessagePart combinedMessagePart in m_combinedMessages)
                    {
                        if(combinedMessagePart.TextBoxMessage != null)
                        {
                            combinedMessagePart.TextBoxMessage.OnPaint(e);

                            Brush textBrush = UccSkinManager.GetSolidColorBrush(foreColor);
                            // Each part's time sits in the right-hand column, aligned with that
                            // part's top row.
                            Point timePoint = new Point(m_rectMessages.X + m_rectMessages.Width - m_combinedMessageTimestampOffsetRight, combinedMessagePart.TextBoxMessage.Location.Y);
                            e.Graphics.DrawString(combinedMessagePart.ShortTimeString, m_fontText, textBrush, timePoint);

                            if(i < count - 1)
                            {
                                Pen linePen = UccSkinManager.GetSolidColorPen(foreColor);
                                Point p1 = new Point(m_rectMessages.X, combinedMessagePart.TextBoxMessage.Location.Y + combinedMessagePart.TextBoxMessage.Height);
                                Point p2 = p1;
                                p2.Offset(m_rectMessages.Width, 0);
                                e.Graphics.DrawLine(linePen, p1, p2);
                            }

                            ++i;
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Derives the title, message and footer rectangles from the width and the
        /// WidgetChatSession paddings; the message area starts with zero height, AdjustHeight sizes
        /// the children and the control, and only then is the footer placed at the new bottom,
        /// which is why the footer steps come last.
        /// </summary>
        private void CalculateLayout()
        {
            // With a width of 400 and left, indent and right values of 5, 50 and 5, the title
            // would be 340 wide starting at X 55.
            m_rectTitle.Width = this.Width - WidgetChatSession.LeftPadding - WidgetChatSession.MessageIndent - WidgetChatSession.RightPadding;
            m_rectTitle.Height = m_titleHeight;
            m_rectTitle.X = WidgetChatSession.LeftPadding + WidgetChatSession.MessageIndent;
            m_rectTitle.Y = WidgetChatSession.TopPadding;

            // The centre excludes both rounded ends, e.g. 340 - 2 * 10 = 320.
            m_rectTitleCenter.Width = m_rectTitle.Width - 2 * m_pictBoxCornersWidth;
            m_rectTitleCenter.Height = m_rectTitle.Height;
            m_rectTitleCenter.X = m_rectTitle.X + m_pictBoxCornersWidth;
            m_rectTitleCenter.Y = m_rectTitle.Y;

            if (m_blf != null)
            {
                m_rectBlf.Width = m_blf.Width;
            }

            // Reset so AdjustHeight starts from zero; with no children it only grows to the lamp
            // field bottom.
            m_rectMessages.Height = 0;
            m_rectMessages.Width = m_rectTitle.Width;
            m_rectMessages.X = m_rectTitle.X;
            m_rectMessages.Y = m_rectTitle.Y + m_rectTitle.Height;

            AdjustHeight();

            m_rectFooter.Width = m_rectTitle.Width;
            m_rectFooter.Height = m_footerHeight;
            m_rectFooter.X = m_rectTitle.X;
            // Uses the height AdjustHeight has just set.
            m_rectFooter.Y = this.Height - m_rectFooter.Height;

            m_rectFooterCenter.Width = m_rectTitleCenter.Width;
            m_rectFooterCenter.Height = m_rectFooter.Height;
            m_rectFooterCenter.X = m_rectFooter.X + m_pictBoxCornersWidth;
            m_rectFooterCenter.Y = m_rectFooter.Y;
        }

        /// <summary>
        /// Erstellung der Edit oder Label-control für Chatnachrichten....
        /// z.B. wird kein label wegen text auswahl (CombineChatMessage)
        /// und kein edit wegen performance (CombineChatMessage) und wegen Backkanal vom
        /// edit (SingleChatMessage).
        /// </summary>
        public void CreateChatMessageControls()
        {
            try
            {
               
                // Recomputes the static time column first, because the combined part widths below
                // subtract it.
                AdjustCombinedMessageTimestampWidth();
                this.Margin = new Padding(0);

                var titleBackColor = (!_outbound) ? m_formatPeerMessageTitle.BackColor : m_formatOwnMessageTitle.BackColor;
                var backColor = (_outbound) ? m_formatOwnMessage.BackColor : m_formatPeerMessage.BackColor;
                var titleForeColor = (!_outbound) ? m_formatPeerMessageTitle.ForeColor : m_formatOwnMessageTitle.ForeColor;
                var foreColor = (_outbound) ? m_formatOwnMessage.ForeColor : m_formatPeerMessage.ForeColor;
                var errorForeColor = m_formatOwnMessageError.ForeColor;

                if (m_usePeerColor)
                {
                    titleBackColor = m_peerColor;
                }

                // The heights set in the branches below are provisional; the closing
                // CalculateLayout resets the area and AdjustHeight computes the final height.
                this.m_rectMessages.Height = 0;

                if (IsBigMessage)
                {
                    // endless text in one textbox
                    if (m_textBoxBigMessage == null)
                    {
                        // Created once; later calls keep the existing TextBox and its text.
                        m_textBoxBigMessage = new TextBox()
                        {
                            BackColor = backColor,
                            ForeColor = foreColor,
                            Font = m_isComposingDummyMessage ? m_fontTextItalic : m_fontText,
                            Text = _chatMessage,
                            Width = m_rectMessages.Width - UccSkinManager.UpScale(5) - m_pictBoxCornersWidth,
                            ReadOnly = true,
                            Multiline = true,
                            BorderStyle = BorderStyle.None,
                            Location = new Point(m_rectMessages.X + m_pictBoxCornersWidth, m_rectMessages.Y + UccSkinManager.UpScale(1))
                        };
                        // Wheel movement over the TextBox is passed to the parent session through
                        // OnTextBoxScrolled.
                        m_textBoxBigMessage.MouseWheel += new MouseEventHandler(M_textBoxBigMessage_MouseWheel);
                        this.Controls.Add(m_textBoxBigMessage);
                        // Called after the width is set, since the line count it queries through
                        // the TextBox handle depends on the wrap width.
                        AdjustTextBoxHeight(m_textBoxBigMessage);
                        m_rectMessages.Height = m_textBoxBigMessage.Height + UccSkinManager.UpScale(1);
                    }
                }
                else
                {
                    if(!m_isCombinedMessage) // single line
                    {
                        if (IsFileTransfer)
                        {
                            // The bar uses the italic font and the peer title fore color for its
                            // text in both directions.
                            _fileTransferProgressBar = new ProgressBarControl()
                            {
                                Properties = { ShowTitle = true },
                                Font = m_fontTextItalic,
                                ForeColor = m_formatPeerMessageTitle.ForeColor,
                                Width = m_rectMessages.Width - UccSkinManager.UpScale(5) - m_pictBoxCornersWidth,
                                Height = UccSkinManager.UpScale(20),
                                Location = new Point(m_rectMessages.X + m_pictBoxCornersWidth, m_rectMessages.Y + UccSkinManager.UpScale(5))
                            };
                            // Measured once in the bar font; OnFileTransferDisplayText compares it
                            // with the bar width on each text update.
                            _chatMessageWidth = TextRenderer.MeasureText(_chatMessage, _fileTransferProgressBar.Font).Width;
                            _fileTransferProgressBar.CustomDisplayText += OnFileTransferDisplayText;
                            this.Controls.Add(_fileTransferProgressBar);
                            m_rectMessages.Height = _fileTransferProgressBar.Height + UccSkinManager.UpScale(7);
                        }
                        else
                        {
                            // The label is built only once; later calls leave it untouched.
                            if (m_textboxMessage == null)
                            {
                                string processedMessage = _chatMessage;
                                // The encoder writes the converted text into processedMessage and
                                // returns whether anything was marked; the settings switch
                                // graphical emoticons and phone number marking and set the minimum
                                // digit count.
                                bool isMarked = UccUtils.EncodeHyperLinksEmoticonsAndPhoneNumbersForDevExpress(_chatMessage, UccSkinManager.UpScale(16), ref processedMessage, Settings.Default.ShowGraphicalEmoticonsInChatMessage, Settings.Default.MarkPhonenumbersInChatMessage, Settings.Default.MarkPhonenumbersMinimumDigits);

                                // The label paints into this control and reports hyperlink clicks
                                // to TextBoxMessage_HyperlinkClick; UnEncodedText keeps the raw
                                // text for copying.
                                m_textboxMessage = new VisualHyperlinkLabelControl(isMarked, this.Appearance, this);
                                m_textboxMessage.BackColor = backColor;
                                m_textboxMessage.ForeColor = foreColor;
                                m_textboxMessage.Appearance.Font = m_textboxMessage.Font = m_isComposingDummyMessage ? m_fontTextItalic : m_fontText;
                                m_textboxMessage.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
                                m_textboxMessage.Appearance.Options.UseTextOptions = true;
                                m_textboxMessage.LinkColor = m_textboxMessage.ForeColor;
                                m_textboxMessage.HyperlinkClickEvent += TextBoxMessage_HyperlinkClick;
                                m_textboxMessage.Width = m_rectMessages.Width - UccSkinManager.UpScale(5) - m_pictBoxCornersWidth;
                                m_textboxMessage.Text = processedMessage;
                                m_textboxMessage.UnEncodedText = _chatMessage;
                                m_textboxMessage.Location = new Point(m_rectMessages.X + m_pictBoxCornersWidth, m_rectMessages.Y + UccSkinManager.UpScale(1));
                                m_rectMessages.Height = m_textboxMessage.Height + UccSkinManager.UpScale(1);
                            }
                        }
                    }
                    else // combined lines
                    {
                        // Parts are stacked by placing each one at the area top plus the height
                        // accumulated so far plus 1 scaled pixel; labels that already exist keep
                        // their place here and are restacked by AdjustHeight.
                        int startY = m_rectMessages.Y + UccSkinManager.UpScale(1);
                        for (int i = 0; i < m_combinedMessages.Count; ++i)
                        {
                            int count = m_combinedMessages.Count;


                            startY = m_rectMessages.Y + m_rectMessages.Height + UccSkinManager.UpScale(1);

                            CombinedMessagePart combinedMessage = m_combinedMessages[i];
                            if(combinedMessage.TextBoxMessage == null)
                            {
                                string processedMessage = combinedMessage.ChatMessage;
                                bool isMarked = UccUtils.EncodeHyperLinksEmoticonsAndPhoneNumbersForDevExpress(combinedMessage.ChatMessage, UccSkinManager.UpScale(16), ref processedMessage, Settings.Default.ShowGraphicalEmoticonsInChatMessage, Settings.Default.MarkPhonenumbersInChatMessage, Settings.Default.MarkPhonenumbersMinimumDigits);

                                combinedMessage.TextBoxMessage = new VisualHyperlinkLabelControl(isMarked, this.Appearance, this);
                                combinedMessage.TextBoxMessage.BackColor = backColor;
                                combinedMessage.TextBoxMessage.ForeColor =  combinedMessage.IsErrorMessage ? errorForeColor : foreColor;
                                combinedMessage.TextBoxMessage.Appearance.Font = combinedMessage.TextBoxMessage.Font = combinedMessage.IsErrorMessage ? m_fontError : m_fontText;
                                combinedMessage.TextBoxMessage.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
                                combinedMessage.TextBoxMessage.Appearance.Options.UseTextOptions = true;
                                combinedMessage.TextBoxMessage.LinkColor = combinedMessage.TextBoxMessage.ForeColor;
                                combinedMessage.TextBoxMessage.HyperlinkClickEvent += TextBoxMessage_HyperlinkClick;
                                // Narrower than a single label by the time column plus a scaled
                                // 20-pixel gap, so text does not run under the part's time.
                                combinedMessage.TextBoxMessage.Width = m_rectMessages.Width - UccSkinManager.UpScale(5) - m_pictBoxCornersWidth - m_combinedMessageTimestampOffsetRight - UccSkinManager.UpScale(20);
                                combinedMessage.TextBoxMessage.Text = processedMessage;
                                combinedMessage.TextBoxMessage.UnEncodedText = combinedMessage.ChatMessage;
                                combinedMessage.TextBoxMessage.Location = new Point(m_rectMessages.X + m_pictBoxCornersWidth, startY);
                            }
                            // For example parts 30 and 45 high with 2-pixel gaps accumulate to 32
                            // + 47 = 79.
                            m_rectMessages.Height += combinedMessage.TextBoxMessage.Height + UccSkinManager.UpScale(2);
                        }
                    }
                }

                // Final pass that places all children and sets the control height.
                CalculateLayout();
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        /// <summary>
        /// Does nothing once the Disposed handler has cleared the session reference.
        /// </summary>
        private void M_textBoxBigMessage_MouseWheel(object sender, MouseEventArgs eventArgs)
        {
            if (m_parentChatSession == null)
            {
                return;
            }
            m_parentChatSession.OnTextBoxScrolled(eventArgs);
        }

        /// <summary>
        /// Height is lines times (font height plus 1 scaled pixel) plus 3 scaled pixels plus the
        /// frame; e.g. font height 15, scale 1, four lines and no frame give 16 * 4 + 3 = 67. On
        /// failure a fixed scaled height of 50 is used.
        /// </summary>
        private void AdjustTextBoxHeight(TextBox textBox)
        {
            try
            {
                int additionalHeight = UccSkinManager.UpScale(3);
                int lineCount = InteropUtils.TextBoxGetLineCount(textBox.Handle);
                int frameHeight = textBox.Height - textBox.ClientSize.Height;
                textBox.Height = (textBox.Font.Height + UccSkinManager.UpScale(1)) * lineCount + additionalHeight + frameHeight;
            }
            catch (Exception)
            {
                textBox.Height = UccSkinManager.UpScale(50);
            }
        }


        #region Mouse

        /// <summary>
        /// show the "copy to clipboard" context menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowContextMenu(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }

            DevExpress.XtraBars.PopupMenuBase popUpMenu = new PopUpMenuEx(m_barManager, true);

            var text = UccUtils.GetString("MenuEntryCopy");
            var menuItem = new BarButtonItem(m_barManager, text);
            menuItem.Tag = this;
            menuItem.ItemClick += copyChatMessage_ItemClick;
            popUpMenu.AddItem(menuItem);

            text = UccUtils.GetString("MenuEntryCopyAll");
            menuItem = new BarButtonItem(m_barManager, text);
            menuItem.Tag = m_parentChatSession;
            menuItem.ItemClick += copyChatDialog_ItemClick;
            popUpMenu.AddItem(menuItem);

            Control sendingControl = sender as Control;
            Point menuLocation = this.Location;
            if (sendingControl != null)
            {
                // Opens at the click point converted from the sender's coordinates; if the sender
                // is not a Control, this.Location, which is relative to the parent, is used
                // instead.
                menuLocation = sendingControl.PointToScreen(e.Location);
            }

            popUpMenu.ShowPopup(menuLocation);
        }

        private void copyChatMessage_ItemClick(object sender, ItemClickEventArgs e)
        {
            CopySelectedTextToClipboard();
        }

        /// <summary>
        /// Copying goes through the parent ChatMessageFlowLayoutPanel, which receives this entry;
        /// outside such a panel nothing is copied.
        /// </summary>
        private void CopySelectedTextToClipboard()
        {
            ChatMessageFlowLayoutPanel chatMessageFlowLayout = this.Parent as ChatMessageFlowLayoutPanel;
            if (chatMessageFlowLayout == null)
            {
                return;
            }
            chatMessageFlowLayout.CopySelectedTextToClipboard(this);
        }

        private void copyChatDialog_ItemClick(object sender, ItemClickEventArgs e)
        {
            ChatMessageFlowLayoutPanel chatMessageFlowLayout = this.Parent as ChatMessageFlowLayoutPanel;
            if (chatMessageFlowLayout == null)
            {
                return;
            }
            chatMessageFlowLayout.CopyAllMessagesToClipboard();
        }

        #endregion

        #region url handling

        /// <summary>
        /// Dispatches by link form: callto links place a call, neonapp and meeting-domain links go
        /// to LaunchNeonApp, everything else goes to the shell. A left click acts at once; a right
        /// click builds a menu instead. Other buttons leave the menu null, so nothing is added or
        /// shown.
        /// </summary>
        private void TextBoxMessage_HyperlinkClick(DevExpress.Utils.HyperlinkClickEventArgs hyperlinkEvent)
        {
            if (string.IsNullOrEmpty(hyperlinkEvent.Link))
            {
                return;
            }

            m_logger.Trace("{0}", hyperlinkEvent.Link);

            PopUpMenuEx popUpMenu = null;
            if (hyperlinkEvent.MouseArgs.Button == MouseButtons.Right)
            {
                popUpMenu = new PopUpMenuEx(m_barManager, true);
            }

            try
            {
                if (hyperlinkEvent.Link.StartsWith("callto:"))
                {
                    // Everything after the prefix is the number, e.g. "callto:123" yields "123".
                    string phoneNumber = hyperlinkEvent.Link.Substring("callto:".Length);
                    if (hyperlinkEvent.MouseArgs.Button == MouseButtons.Left)
                    {
                        m_serverConnection.PlaceCallEx(phoneNumber, UccPhoneNumberSource.IsUserInput, true);
                        return;
                    }

                    string specificText = String.Format(UccUtils.GetString("MenuEntryPlaceCallToNumber"), phoneNumber);
                    BarButtonItem menuItem = new BarButtonItem(m_barManager, specificText);
                    menuItem.ItemClick += PlaceCall_ItemClick;
                    menuItem.Tag = phoneNumber;
                    popUpMenu?.AddItem(menuItem);
                }
                else if(hyperlinkEvent.Link.StartsWith("neonapp:"))
                {
                    if (hyperlinkEvent.MouseArgs.Button == MouseButtons.Left)
                    {
                        string meetingId = GetNeonMeetingId(hyperlinkEvent.Link);
                        m_mainForm.m_neonController.LaunchNeonApp(meetingId);
                        return;
                    }
                    CreateHyperlinkMenu(popUpMenu, hyperlinkEvent.Link, false, false);
                }
                else if (hyperlinkEvent.Link.Contains(".meetings-host.example"))
                {
                    if (hyperlinkEvent.MouseArgs.Button == MouseButtons.Left)
                    {
                        string meetingId = GetNeonMeetingId(hyperlinkEvent.Link);
                        m_mainForm.m_neonController.LaunchNeonApp(meetingId);
                        return;
                    }
                    CreateHyperlinkMenu(popUpMenu, hyperlinkEvent.Link, false, true);
                }
                else
                {
                    if (hyperlinkEvent.MouseArgs.Button == MouseButtons.Left)
                    {
                        // File links are unescaped before starting; other links go to
                        // Process.Start as they are, which opens them with the registered handler.
                        string link = hyperlinkEvent.Link.StartsWith("file:///") ? UccUtils.UnEscapeGermanUmlauts(hyperlinkEvent.Link) : hyperlinkEvent.Link;
                        m_logger.Trace("Open link: " + link);
                        Process.Start(link);
                        return;
                    }
                    bool isFile = hyperlinkEvent.Link.StartsWith("file:///");
                    CreateHyperlinkMenu(popUpMenu, hyperlinkEvent.Link, isFile, false);
                }

                if (popUpMenu == null)
                {
                    return;
                }

                // The click point is in this control's coordinates and is converted to screen
                // coordinates for the menu.
                popUpMenu.ShowPopup(this.PointToScreen(hyperlinkEvent.MouseArgs.Location));
            }
            catch (Exception ex)
            {
                // Failures while launching, calling or building the menu are logged only.
                m_logger.ErrorException("Could not execute link: ", ex);
            }
        }

        /// <summary>
        /// Entries in order: open in app for meeting links, open link, containing folder for file
        /// links, copy link. Each item carries its target in Tag; with a null menu nothing is
        /// added.
        /// </summary>
        private void CreateHyperlinkMenu(PopUpMenuEx popUpMenu, string link, bool isFile, bool isNeonDomain)
        {
            if (isNeonDomain)
            {

                var specificText = UccUtils.GetString("MenuEntryOpenNeon");
                var menuItem = new BarButtonItem(m_barManager, specificText);
                menuItem.ItemClick += OpenNeon_ItemClick;
                menuItem.Tag = GetNeonMeetingId(link);
                popUpMenu?.AddItem(menuItem);
            }

            var text = UccUtils.GetString("MenuEntryOpenLink");
            var openLinkMenuItem = new BarButtonItem(m_barManager, text);
            openLinkMenuItem.ItemClick += OpenLink_ItemClick;
            openLinkMenuItem.Tag = link;
            popUpMenu?.AddItem(openLinkMenuItem);

            if (isFile)
            {
                var unescapedUrl = UccUtils.UnEscapeGermanUmlauts(link);
                var uri = new Uri(unescapedUrl);
                var localPath = Path.GetDirectoryName(uri.LocalPath);

                string specificText = UccUtils.GetString("MenuEntryOpenContainingFolder");
                var menuItem = new BarButtonItem(m_barManager, specificText);
                menuItem.ItemClick += OpenLink_ItemClick;
                menuItem.Tag = localPath;
                popUpMenu?.AddItem(menuItem);
            }

            var copyLinkMenuItem = new BarButtonItem(m_barManager, UccUtils.GetString("MenuEntryCopyLink"));
            copyLinkMenuItem.ItemClick += CopyLink_ItemClick;
            copyLinkMenuItem.Tag = link;
            popUpMenu?.AddItem(copyLinkMenuItem);
        }

        /// <summary>
        /// Returns everything after the first "?meetingId=", including later parameters, e.g.
        /// "?meetingId=abc&amp;x=1" gives "abc&amp;x=1"; without the marker or with an empty link
        /// the result is empty.
        /// </summary>
        private string GetNeonMeetingId(string link)
        {
            if (string.IsNullOrEmpty(link))
            {
                return string.Empty;
            }
            var meetingId = "?meetingId=";

            var meetingIdStart = link.IndexOf(meetingId);
            if(meetingIdStart >= 0)
            {
                return link.Substring(meetingIdStart + meetingId.Length);
            }
            return string.Empty;
        }

        /// <summary>
        /// The Tag holds the number extracted from the callto link; an empty number places no call.
        /// </summary>
        private void PlaceCall_ItemClick(object sender, ItemClickEventArgs e)
        {
            var menuItem = (BarButtonItem)e.Item;
            if (menuItem == null)
            {
                return;
            }

            string phoneNumber = (string)menuItem.Tag;
            if (string.IsNullOrEmpty(phoneNumber))
            {
                return;
            }

            m_serverConnection.PlaceCallEx(phoneNumber, UccPhoneNumberSource.IsUserInput, true);
        }

        /// <summary>
        /// The Tag holds the meeting id from GetNeonMeetingId, not the full link, and is passed to
        /// LaunchNeonApp as is.
        /// </summary>
        private void OpenNeon_ItemClick(object sender, ItemClickEventArgs e)
        {
            var menuItem = (BarButtonItem)e.Item;
            if (menuItem == null)
            {
                return;
            }

            string link = (string)menuItem.Tag;
            m_mainForm.m_neonController.LaunchNeonApp(link);
        }

        /// <summary>
        /// The Tag is either the link itself or the containing folder path, both opened through the
        /// shell.
        /// </summary>
        private void OpenLink_ItemClick(object sender, ItemClickEventArgs e)
        {
            var menuItem = (BarButtonItem)e.Item;
            if (menuItem == null)
            {
                return;
            }

            string link = (string)menuItem.Tag;
            Process.Start(link);
        }

        /// <summary>
        /// Copies the raw link text from the Tag.
        /// </summary>
        private void CopyLink_ItemClick(object sender, ItemClickEventArgs e)
        {
            var menuItem = (BarButtonItem)e.Item;
            if (menuItem == null)
            {
                return;
            }

            string link = (string)menuItem.Tag;
            KeyboardHelper.PutClipboardText(link);
        }

        #endregion

        /// <summary>
        /// Counts parts that hold a selection; a single message yields 0 or 1.
        /// </summary>
        internal int GetCountOfMessagePartsWithSelection()
        {
            int count = 0;
            if (m_isCombinedMessage)
            {
                foreach(CombinedMessagePart combinedMessagePart in m_combinedMessages)
                {
                    if(combinedMessagePart.TextBoxMessage != null)
                    {
                        if(combinedMessagePart.TextBoxMessage.HasSelection)
                        {
                            ++count;
                        }
                    }
                }
            }
            else
            {
                if(m_textboxMessage != null)
                {
                    if(m_textboxMessage.HasSelection)
                    {
                        count = 1;
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// Collects the selected text; combined parts each go on their own line, optionally
        /// prefixed as "[time] &lt;author&gt;" with the part's own time, while a single message
        /// yields one such line. Returns an empty string when nothing is selected.
        /// </summary>
        internal string CopySelectedMessageTextToString(bool includeTimeStampAndAuthor)
        {
            string selectedText = string.Empty;
            if (m_isCombinedMessage)
            {
                foreach(CombinedMessagePart combinedMessagePart in m_combinedMessages)
                {
                    if(combinedMessagePart.TextBoxMessage != null)
                    {
                        if(combinedMessagePart.TextBoxMessage.HasSelection)
                        {
                            if(!string.IsNullOrEmpty(selectedText))
                            {
                                selectedText += Environment.NewLine;
                            }
                            if (includeTimeStampAndAuthor)
                            {
                                selectedText += CopyMessagePartToString(combinedMessagePart.Timestamp, _author, combinedMessagePart.TextBoxMessage.SelectedText);
                            }
                            else
                            {
                                selectedText += combinedMessagePart.TextBoxMessage.SelectedText;
                            }
                        }
                    }
                }
            }
            else
            {
                if(m_textboxMessage != null)
                {
                    if(m_textboxMessage.HasSelection)
                    {
                        selectedText = m_textboxMessage.SelectedText;
                    }
                }
                if (!string.IsNullOrEmpty(selectedText))
                {
                    if (includeTimeStampAndAuthor)
                    {
                        return CopyMessagePartToString(_timestamp, _author, selectedText);
                    }
                    return selectedText;
                }
            }
            return selectedText;
        }

        /// <summary>
        /// Dummy and file transfer entries yield an empty string; a single message gives one
        /// formatted line, and a combined message gives one line per part with the part's time and
        /// the shared author.
        /// </summary>
        internal string CopyFullMessageToString()
        {
            if(m_isComposingDummyMessage)
            {
                return string.Empty;
            }
            string fullMessage = string.Empty;

            if (!m_isCombinedMessage)
            {
                return CopyMessagePartToString(_timestamp, _author, _chatMessage);
            }

            foreach (CombinedMessagePart combinedMessagePart in m_combinedMessages)
            {
                if (!string.IsNullOrEmpty(fullMessage))
                {
                    fullMessage += Environment.NewLine;
                }
                fullMessage += CopyMessagePartToString(combinedMessagePart.Timestamp, _author, combinedMessagePart.ChatMessage);
            }
            return fullMessage;
        }

        /// <summary>
        /// For example a time shown as 14:05, an author X and text "hi" give "[14:05] &lt;X&gt;
        /// hi"; the time uses the current culture's short time format.
        /// </summary>
        private string CopyMessagePartToString(DateTime timestamp, string author, string text)
        {
            return string.Format("[{0}] <{1}> {2}", timestamp.ToShortTimeString(), author, text);
        }

        /// <summary>
        /// Resizes the children to the current message width and sets the area height, taking the
        /// first matching case among big TextBox, combined parts, progress bar and single label;
        /// then it keeps the bubble at least as tall as the lamp field and sets the control height.
        /// Setting Height raises SizeChanged, which runs CalculateLayout and this method again.
        /// </summary>
        public void AdjustHeight()
        {
            try
            {
                if (IsBigMessage && m_textBoxBigMessage != null)
                {
                    m_textBoxBigMessage.Width = m_rectMessages.Width - UccSkinManager.UpScale(5) - m_pictBoxCornersWidth;
                    AdjustTextBoxHeight(m_textBoxBigMessage);
                    m_rectMessages.Height = m_textBoxBigMessage.Height + UccSkinManager.UpScale(1);
                }
                else if (m_combinedMessages != null)
                {
                    // Restacks every part from the top; if no part has a label, startY stays 0 and
                    // the height is left as it was.
                    int startY = 0;
                    foreach (CombinedMessagePart combinedMessage in m_combinedMessages)
                    {
                        int y = m_rectMessages.Y + startY + UccSkinManager.UpScale(1);
                        if (combinedMessage.TextBoxMessage != null)
                        {
                            combinedMessage.TextBoxMessage.Width = m_rectMessages.Width - UccSkinManager.UpScale(5) - m_pictBoxCornersWidth - m_combinedMessageTimestampOffsetRight - UccSkinManager.UpScale(20);
                            combinedMessage.TextBoxMessage.Location = new Point(m_rectMessages.X + m_pictBoxCornersWidth, y);
                            startY += combinedMessage.TextBoxMessage.Height + UccSkinManager.UpScale(2);
                        }
                    }
                    if (startY != 0)
                    {
                        m_rectMessages.Height = startY;
                    }
                }
                else if (_fileTransferProgressBar != null)
                {
                    _fileTransferProgressBar.Width = m_rectMessages.Width - UccSkinManager.UpScale(5) - m_pictBoxCornersWidth;
                    m_rectMessages.Height = _fileTransferProgressBar.Height + UccSkinManager.UpScale(7);
                }
                else if (m_textboxMessage != null)
                {
                    m_textboxMessage.Width = m_rectMessages.Width - UccSkinManager.UpScale(5) - m_pictBoxCornersWidth;
                    m_rectMessages.Height = m_textboxMessage.Height + UccSkinManager.UpScale(1);
                }

                // For example a message bottom at 30 and a lamp field bottom at 38 add 8 to the
                // height.
                if (m_rectMessages.Bottom < this.m_rectBlf.Bottom)
                {
                    m_rectMessages.Height += (this.m_rectBlf.Bottom - m_rectMessages.Bottom);
                }
                // Title, message area, footer and top padding make up the whole control, e.g. 17 +
                // 40 + 3 + 5 = 65 at scale 1 with a padding of 5.
                this.Height = m_titleHeight + m_rectMessages.Height + m_footerHeight + WidgetChatSession.TopPadding;
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("", ex);
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // VisualChatMessage
            // 
            this.Name = "VisualChatMessage";
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The base class processes every message first; the copy message is then additionally
        /// answered by copying the selection through the parent panel.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg != 0x0301) // WM_COPY
            {
                return;
            }

            CopySelectedTextToClipboard();
        }

        /// <summary>
        /// Dragging starts only from the lamp field area of an inbound entry that has a lamp field.
        /// </summary>
        protected override bool CanStartDragDropHere(Point pt)
        {
            if (_outbound)
            {
                return false;
            }

            if (m_blf == null)
            {
                return false;
            }
            if (!m_rectBlf.Contains(pt))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Packs the lamp field's function key number, id and jabber id into the drag data; when
        /// the key name is a known roster group name, the data is also marked as a group drag.
        /// Without a lamp field the data stays null.
        /// </summary>
        protected override void OnInitDragDropData(out UccDragDropData uccDragDropData)
        {
            uccDragDropData = null;

            if (m_blf == null)
            {
                return;
            }
            uccDragDropData = new UccDragDropData(UccDragDropSource.DragDropSourceBusyLampField, this);
            uccDragDropData.PhoneNumber = m_blf.FunctionKey.InternalPhone;
            uccDragDropData.FunctionKeyId = m_blf.FunctionKey.Id;
            uccDragDropData.JabberId = m_blf.FunctionKey.JabberId;
            uccDragDropData.IsSelfBlf = m_blf.IsSelfBlf;

            if (!m_serverConnection.ChatClient.RosterManager.IsKnownRosterGroupName(m_blf.FunctionKey.Name))
            {
                return;
            }

            uccDragDropData.IsGroupBlf = true;
            uccDragDropData.GroupName = m_blf.FunctionKey.Name;
        }


        /// <summary>
        /// Accepts only dragged calls with a call id onto a lamp field that is not the user's own,
        /// and only with a licensed soft phone; a connected call becomes a consultation and an
        /// incoming or outgoing call a transfer, all other states are refused.
        /// </summary>
        protected override bool CanDropHere(UccDragDropData uccDragDropData, Point mousePosClientCoordinates, ref UccDragDropEffect uccDragDropEffect)
        {
            if (m_blf == null)
            {
                return false;
            }

            if (uccDragDropData.DragDropSource != UccDragDropSource.DragDropSourceCall)
            {
                return false;
            }

            if (m_blf.IsSelfBlf)
            {
                return false;
            }

            if (String.IsNullOrEmpty(uccDragDropData.UciCallId))
            {
                return false;
            }

            if (!m_serverConnection.IsSoftPhoneLicensed)
            {
                return false;
            }

            switch (uccDragDropData.CallStateSource)
            {
                case UccCallState.CallStateConnected:
                    uccDragDropEffect = UccDragDropEffect.DragDropConsultation;
                    return true;
                case UccCallState.CallStateIncoming:
                case UccCallState.CallStateOutgoing:
                    uccDragDropEffect = UccDragDropEffect.DragDropTransfer;
                    return true;
                case UccCallState.CallStateRinging:
                case UccCallState.CallStateConsult:
                default:
                    return false;
            }
        }

        /// <summary>
        /// Acts only when the effect matches the call state chosen in CanDropHere: a consultation
        /// call from the dragged call to the lamp field's internal number, or a forward of the
        /// dragged call to it. A ringing call does nothing.
        /// </summary>
        protected override void DropHere(UccDragDropData dragDropData, Point mousePosClientCoordinates, UccDragDropEffect uccDragDropEffect)
        {
            if (m_blf == null)
            {
                return;
            }

            string internalPhone = m_blf.FunctionKey.InternalPhone;

            switch (dragDropData.CallStateSource)
            {
                case UccCallState.CallStateConnected:
                    {
                        if (uccDragDropEffect != UccDragDropEffect.DragDropConsultation)
                        {
                            return;
                        }
                        m_serverConnection.PlaceConsultationCallEx(internalPhone, dragDropData.UciCallId, UccPhoneNumberSource.IsUciCallerId);
                        break;
                    }
                case UccCallState.CallStateIncoming:
                case UccCallState.CallStateOutgoing:
                    {
                        if (uccDragDropEffect != UccDragDropEffect.DragDropTransfer)
                        {
                            return;
                        }
                        m_serverConnection.ForwardEx(dragDropData.UciCallId, internalPhone, UccPhoneNumberSource.IsUciCallerId);
                        break;
                    }
                case UccCallState.CallStateRinging:
                    break;
            }
        }
    }
}
