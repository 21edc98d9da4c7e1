/*
 * Draws one function key as a horizontal strip: a left picture box with a head image and state
 * icon, a middle panel holding the key's name, and a right tail image, all restyled when the
 * pointer hovers. The constructor wires mouse and click handlers. Load adds top and bottom border
 * labels, then runs CalculateLayout and ApplySkin. Key state events replace the stored key and
 * redraw the left image. The flashy state of two key types starts a two-frame blink: a thread-pool
 * timer posts each frame through the main form's BeginInvoke, and StartSprite, DrawFrameAsync and
 * StopSprite share m_timer as their lock. A click either opens the function key editor of an
 * ancestor WidgetFunctionKeys or sends PressKey to the server.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using NLog;
using UccAPI;
using UccSipPhone;

namespace UcClient
{
    /// <summary>
    /// One key's widget inside a function key panel; it keeps its own copy of the key object and
    /// redraws it on hover, skin changes and state events.
    /// </summary>
    public class WidgetFunctionKey : XtraUserControl, InterfaceWidget
    {
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

        UccServerConnection m_serverConnection;
        FormMain            m_mainForm;
        UccFunctionKey      m_functionKey;
        LabelControl        m_topBorder;
        LabelControl        m_bottomBorder;
        /// <summary>
        /// Placeholder colours that ApplySkin replaces with the FunctionKeys skin formats;
        /// ShowMiddleArea picks between the regular and mouse-over pairs.
        /// </summary>
        Color               m_regularBackgroundColor = Color.White;
        Color               m_mouseOverBackgroundColor = Color.White;
        Color               m_controlBackgroundColor = Color.Black;
        Color               m_controlSeparatorLineColor = Color.White;
        Color               m_textColor = Color.Black;
        Color               m_textColorMouseOver = Color.Black;
        /// <summary>
        /// True while the pointer is over the control or any child; it selects the hover images and
        /// colours and suppresses the blink animation.
        /// </summary>
        bool                m_isMouseOver = false;
        /// <summary>
        /// Rendered only in ApplySkin and only for the add key; it stays null for every other key
        /// type.
        /// </summary>
        Bitmap              m_bmpEditButton = null;
        /// <summary>
        /// Frame delay in milliseconds and frame list for the blink; ShowAvatarAndStates sets both
        /// before StartSprite, and a null list means no animation is running.
        /// </summary>
        int                 m_frameDuration;
        List<Image>         m_spriteImages;
        /// <summary>
        /// Drives the blink frames and doubles as the lock object that guards m_spriteImages and
        /// m_currentIndex across threads.
        /// </summary>
        System.Threading.Timer m_timer;
        /// <summary>
        /// Index of the next frame DrawFrameAsync shows; it wraps to 0 when it reaches the frame
        /// count.
        /// </summary>
        int                 m_currentIndex = 0;
        /// <summary>
        /// Cleared by the Disposed handler so timer callbacks still in flight stop posting frames
        /// to the UI thread.
        /// </summary>
        bool                m_valid = true;
        private System.ComponentModel.IContainer components;
        private PictureBox pictureBoxLeft;
        private PictureBox pictureBoxRight;
        PanelControl panelMiddleArea;
        private LabelControl labelControlName;

        /// <summary>
        /// Stores the server connection, main form and key, builds the child controls and sets the
        /// label to the key name. The same enter, move and leave handlers are hooked on the control
        /// and on every child, because WinForms does not bubble mouse events from children to their
        /// parent. The timer is built with only a callback, so it has infinite due time and period
        /// and stays idle until StartSprite calls Change.
        /// </summary>
        public WidgetFunctionKey(UccFunctionKey functionKey, UccServerConnection serverConnection, FormMain mainWindow)
        {
            m_serverConnection = serverConnection;
            m_mainForm         = mainWindow;
            m_functionKey      = functionKey;
            InitializeComponent();
            labelControlName.Text = m_functionKey.Name;
            // Moving from the control onto a child raises MouseLeave on the control, which clears
            // the hover state. Handling MouseMove too restores hover on the next move over any
            // part.
            MouseEnter += WidgetFunctionKey_MouseEnter;
            MouseMove  += WidgetFunctionKey_MouseMove;
            MouseLeave += WidgetFunctionKey_MouseLeave;
            pictureBoxLeft.MouseEnter += WidgetFunctionKey_MouseEnter;
            pictureBoxLeft.MouseMove  += WidgetFunctionKey_MouseMove;
            pictureBoxLeft.MouseLeave += WidgetFunctionKey_MouseLeave;
            pictureBoxRight.MouseEnter += WidgetFunctionKey_MouseEnter;
            pictureBoxRight.MouseMove  += WidgetFunctionKey_MouseMove;
            pictureBoxRight.MouseLeave += WidgetFunctionKey_MouseLeave;
            panelMiddleArea.MouseEnter += WidgetFunctionKey_MouseEnter;
            panelMiddleArea.MouseMove  += WidgetFunctionKey_MouseMove;
            panelMiddleArea.MouseLeave += WidgetFunctionKey_MouseLeave;
            labelControlName.MouseEnter += WidgetFunctionKey_MouseEnter;
            labelControlName.MouseMove  += WidgetFunctionKey_MouseMove;
            labelControlName.MouseLeave += WidgetFunctionKey_MouseLeave;
            // The control's own Click is hooked in InitializeComponent; these four make the whole
            // strip clickable.
            panelMiddleArea.Click     += WidgetFunctionKey_Click;
            labelControlName.Click    += WidgetFunctionKey_Click;
            pictureBoxLeft.Click      += WidgetFunctionKey_Click;
            pictureBoxRight.Click     += WidgetFunctionKey_Click;

            // Timer that draws the sprite frames
            m_timer = new System.Threading.Timer(OnDrawFrame);

            // The Disposed handler tears down the timer and handlers; VisibleChanged pauses the
            // blink while hidden.
            Disposed += WidgetFunctionKey_Disposed;
            VisibleChanged += WidgetFunctionKey_VisibleChanged;
        }

        /// <summary>
        /// Hiding stops the animation, which disposes the frame bitmaps, and clears the left image.
        /// Showing again rebuilds the image from the current key state, restarting the blink if the
        /// state calls for it.
        /// </summary>
        void WidgetFunctionKey_VisibleChanged(object sender, EventArgs e)
        {
            if (!Visible)
            {
                StopSprite();
                pictureBoxLeft.BackgroundImage = null;
            }
            else
            {
                ShowAvatarAndStates();
            }
        }

        /// <summary>
        /// Runs when the control is disposed: it stops the blink, unhooks every handler the
        /// constructor added, including itself, and disposes the timer. It then marks the widget
        /// invalid and destroys the window handle.
        /// </summary>
        void WidgetFunctionKey_Disposed(object sender, EventArgs e)
        {
            StopSprite();

            MouseEnter -= WidgetFunctionKey_MouseEnter;
            MouseMove  -= WidgetFunctionKey_MouseMove;
            MouseLeave -= WidgetFunctionKey_MouseLeave;
            pictureBoxLeft.MouseEnter -= WidgetFunctionKey_MouseEnter;
            pictureBoxLeft.MouseMove  -= WidgetFunctionKey_MouseMove;
            pictureBoxLeft.MouseLeave -= WidgetFunctionKey_MouseLeave;
            pictureBoxRight.MouseEnter -= WidgetFunctionKey_MouseEnter;
            pictureBoxRight.MouseMove  -= WidgetFunctionKey_MouseMove;
            pictureBoxRight.MouseLeave -= WidgetFunctionKey_MouseLeave;
            panelMiddleArea.MouseEnter -= WidgetFunctionKey_MouseEnter;
            panelMiddleArea.MouseMove  -= WidgetFunctionKey_MouseMove;
            panelMiddleArea.MouseLeave -= WidgetFunctionKey_MouseLeave;
            labelControlName.MouseEnter -= WidgetFunctionKey_MouseEnter;
            labelControlName.MouseMove  -= WidgetFunctionKey_MouseMove;
            labelControlName.MouseLeave -= WidgetFunctionKey_MouseLeave;
            panelMiddleArea.Click     -= WidgetFunctionKey_Click;
            labelControlName.Click    -= WidgetFunctionKey_Click;
            pictureBoxLeft.Click      -= WidgetFunctionKey_Click;
            pictureBoxRight.Click     -= WidgetFunctionKey_Click;

            Disposed -= WidgetFunctionKey_Disposed;
            VisibleChanged -= WidgetFunctionKey_VisibleChanged;

            // Timer
            m_timer.Dispose();

            // Set after the timer is disposed, so a callback already queued on the thread pool
            // returns early in OnDrawFrame instead of posting to the UI thread.
            m_valid = false;
            DestroyHandle();
        }

        void WidgetFunctionKey_MouseEnter(object sender, EventArgs e)
        {
            MouseEnterFunctionKey();
        }

        void WidgetFunctionKey_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            MouseEnterFunctionKey();
        }

        void WidgetFunctionKey_MouseLeave(object sender, EventArgs e)
        {
            MouseLeaveFunctionKey();
        }

        /// <summary>
        /// The guard on m_isMouseOver makes this a one-time transition. MouseMove fires constantly,
        /// but only the first event after a leave redraws the left image, tail and middle colours.
        /// </summary>
        void MouseEnterFunctionKey()
        {
            if (m_isMouseOver)
            {
                return;
            }
            m_isMouseOver = true;

            ShowAvatarAndStates();
            ShowRightBorder();
            ShowMiddleArea();
        }

        /// <summary>
        /// Mirror of MouseEnterFunctionKey: it redraws the three parts only on the transition from
        /// hover to no hover.
        /// </summary>
        void MouseLeaveFunctionKey()
        {
            if (!m_isMouseOver)
            {
                return;
            }
            m_isMouseOver = false;

            ShowAvatarAndStates();
            ShowRightBorder();
            ShowMiddleArea();
        }

        /// <summary>
        /// Creates the one-pixel top and bottom border labels here rather than in
        /// InitializeComponent, then lays out and skins the control. ApplySkin reads m_topBorder
        /// and m_bottomBorder, so it must not run before this handler.
        /// </summary>
        private void WidgetFunctionKey_Load(object sender, EventArgs e)
        {
            m_topBorder =
                new LabelControl
                {
                    BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple, AutoSizeMode = LabelAutoSizeMode.Horizontal, Height = UccSkinManager.UpScale(1)
                };
            Controls.Add(m_topBorder);
            m_topBorder.Location          = new Point(0, 0);
            m_topBorder.Anchor            = AnchorStyles.Top | AnchorStyles.Left;
            m_topBorder.AutoSizeMode      = LabelAutoSizeMode.Horizontal;
            m_bottomBorder =
                new LabelControl
                {
                    BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple, AutoSizeMode = LabelAutoSizeMode.Horizontal, Height = UccSkinManager.UpScale(1)
                };
            Controls.Add(m_bottomBorder);
            // The bottom border's location depends on the current height, so CalculateLayout
            // places it instead of this handler.
            m_bottomBorder.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            CalculateLayout();
            ApplySkin();
        }

        /// <summary>
        /// Applies the skin scale to the fixed design sizes and fills the gap between the left and
        /// right images with the middle panel. At scale 1 and width 180: left box 34x24 at (0,6),
        /// middle panel at x=34, right box at x=180-6=174, middle width 174-34=140. The label top
        /// is (24-13)/2=5 by integer division. A resize, via SizeChanged, reruns this.
        /// </summary>
        public void CalculateLayout()
        {
            MaximumSize = UccSkinManager.UpScaleSize(450, 36);
            MinimumSize = UccSkinManager.UpScaleSize(160, 36);
            Height      = UccSkinManager.UpScale(36);
            pictureBoxLeft.Size = UccSkinManager.UpScaleSize(34, 24);
            pictureBoxLeft.Location = UccSkinManager.UpScalePoint(0, 6);
            panelMiddleArea.Location = new Point(pictureBoxLeft.Width, pictureBoxLeft.Location.Y);
            pictureBoxRight.Size = UccSkinManager.UpScaleSize(6, 24);
            pictureBoxRight.Location = new Point(Width - pictureBoxRight.Width, UccSkinManager.UpScale(6));
            panelMiddleArea.Height   = pictureBoxLeft.Height;
            panelMiddleArea.Width    = pictureBoxRight.Location.X - panelMiddleArea.Location.X;
            labelControlName.Top = (panelMiddleArea.Height - labelControlName.Height) / 2;
            // Size changes can arrive before Load creates the border labels; in that case only the
            // inner controls are laid out.
            if (m_topBorder == null)
            {
                return;
            }
            if (m_bottomBorder == null)
            {
                return;
            }
            m_topBorder.Width    = Width;
            m_bottomBorder.Width = Width;
            m_bottomBorder.Height = m_topBorder.Height = UccSkinManager.UpScale(1);
            // The bottom border sits on the last row, at y=35 for a 36-pixel height at scale 1.
            m_bottomBorder.Location = new Point(0, Height - m_bottomBorder.Height);
        }

        public WidgetTypes WidgetType
        {
            get
            {
                return WidgetTypes.WidgetFunctionKey;
            }
        }

        /// <summary>
        /// Returns the latest key object, which OnUccEvent replaces on every state event.
        /// </summary>
        public UccFunctionKey FunctionKey
        {
            get
            {
                return m_functionKey;
            }
        }

        /// <summary>
        /// Loads colours, the add key icon and the name font from the skin, then redraws all three
        /// parts. It reads the border labels, so it depends on Load having created them. The
        /// FunctionKeyBackground format supplies both the control's back colour and, through its
        /// ForeColor, the separator line colour of the borders.
        /// </summary>
        public void ApplySkin()
        {
            UccSkinFormat format;

            format = UccSkinManager.GetFormat("FunctionKeys", "FunctionKeyMouseOver");
            m_mouseOverBackgroundColor = format.BackColor;
            m_textColorMouseOver = format.ForeColor;

            format = UccSkinManager.GetFormat("FunctionKeys", "FunctionKeyRegular");
            m_regularBackgroundColor = format.BackColor;
            m_textColor = format.ForeColor;

            format = UccSkinManager.GetFormat("FunctionKeys", "FunctionKeyBackground");
            m_controlBackgroundColor = format.BackColor;
            m_controlSeparatorLineColor = format.ForeColor;

            // Special case: the add key shows an edit icon
            if (m_functionKey.KeyType == UccFunctionKeyType.TypeUccClientAddNewFunctionKey)
            {
                UccSkinFormat editbutton = UccSkinManager.GetFormat("FunctionKeys", "FunctionKeyAddKey");
                m_bmpEditButton = UccSkinManager.RenderSvg("Common", "icon_edit.svg", UccSkinManager.UpScaleSize(16, 16), editbutton.ForeColor);
            }

            // The name font comes from the BusyLampFields skin section, not from FunctionKeys.
            format = UccSkinManager.GetFormat("BusyLampFields", "BlfName");
            labelControlName.Font = new Font(format.Font, format.FontSize, format.FontUnit);

            Appearance.BackColor = m_controlBackgroundColor;
            ShowAvatarAndStates();
            ShowRightBorder();
            ShowMiddleArea();
            m_topBorder.Appearance.BorderColor = m_controlSeparatorLineColor;
            m_bottomBorder.Appearance.BorderColor = m_controlSeparatorLineColor;
        }

        /// <summary>
        /// Handles only function key state events and ignores all other event types. The whole key
        /// object is replaced, so both a renamed key and a new state show up. ApplySkin is not
        /// rerun, so the edit icon from the earlier skin pass stays.
        /// </summary>
        public void OnUccEvent(UccEventBase uccEvent)
        {
            switch(uccEvent.EventType)
            {
            case UccEventType.UccFunctionKeyStateEvent:
                UccFunctionKeyStateEvent keyStateEvent = (UccFunctionKeyStateEvent) uccEvent;
                m_functionKey = keyStateEvent.FunctionKey;
                labelControlName.Text = m_functionKey.Name;
                ShowAvatarAndStates();
                break;
            }
        }

        /// <summary>
        /// Chooses a head image (on, standby or off) and a 16x16 icon from the key type and state.
        /// An unmatched state or type falls back to the off head with no icon. It then overlays
        /// hover art, and either starts a blink or sets a static image. Any exception is caught and
        /// discarded, so a failed render leaves whatever image the picture box already had.
        /// </summary>
        void ShowAvatarAndStates()
        {
            try
            {
                Image imageHead = null;
                Image imageIcon = null;
                bool hasBlinkAnimation = false;

                switch (m_functionKey.KeyType)
                {
                // The five conference types share one icon pair and the same state mapping.
                case UccFunctionKeyType.UccFunctionKeyTypeConferenceLocal:
                case UccFunctionKeyType.UccFunctionKeyTypeConferenceRemoteJoin:
                case UccFunctionKeyType.UccFunctionKeyTypeConferenceRemoteKick:
                case UccFunctionKeyType.UccFunctionKeyTypeConferenceRemoteMute:
                case UccFunctionKeyType.UccFunctionKeyTypeConferenceRemoteHold:
                    switch (m_functionKey.State)
                    {
                    case UccFunctionKeyState.FunctionKeyStateActive:
                        imageIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_on_umleitung.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_on_head.svg", pictureBoxLeft.Size);
                        break;
                    case UccFunctionKeyState.FunctionKeyStateFlashy:
                        imageIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_umleitung.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_standby_head.svg", pictureBoxLeft.Size);
                        break;
                    case UccFunctionKeyState.FunctionKeyStateInactive:
                        imageIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_umleitung.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_off_head.svg", pictureBoxLeft.Size);
                        break;
                    default:
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_off_head.svg", pictureBoxLeft.Size);
                        break;
                    }
                    break;
                case UccFunctionKeyType.TypeDoNotDisturb:
                    switch (m_functionKey.State)
                    {
                    case UccFunctionKeyState.FunctionKeyStateActive:
                        imageIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_on_ruhe.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_on_head.svg", pictureBoxLeft.Size);
                        break;
                    default:
                        imageIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_ruhe.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_off_head.svg", pictureBoxLeft.Size);
                        break;
                    }
                    break;
                case UccFunctionKeyType.TypeSignalNumber:
                    switch (m_functionKey.State)
                    {
                    case UccFunctionKeyState.FunctionKeyStateActive:
                        imageIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_on_rufnummer.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_on_head.svg", pictureBoxLeft.Size);
                        break;
                    case UccFunctionKeyState.FunctionKeyStateInactive:
                        imageIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_rufnummer.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_off_head.svg", pictureBoxLeft.Size);
                        break;
                    default:
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_off_head.svg", pictureBoxLeft.Size);
                        break;
                    }
                    break;
                // This type and TypeParkAndOrbit are the only ones whose flashy state sets
                // hasBlinkAnimation.
                case UccFunctionKeyType.TypeForwardCallUnconditional:
                    switch (m_functionKey.State)
                    {
                    case UccFunctionKeyState.FunctionKeyStateFlashy:
                        imageIcon        = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_rueckruf.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead        = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_standby_head.svg", pictureBoxLeft.Size);
                        hasBlinkAnimation = true;
                        break;
                    case UccFunctionKeyState.FunctionKeyStateActive:
                        imageIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_on_rueckruf.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_on_head.svg", pictureBoxLeft.Size);
                        break;
                    case UccFunctionKeyState.FunctionKeyStateInactive:
                        imageIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_on_rueckruf.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_off_head.svg", pictureBoxLeft.Size);
                        break;
                    default:
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_off_head.svg", pictureBoxLeft.Size);
                        break;
                    }
                    break;
                case UccFunctionKeyType.TypeParkAndOrbit:
                    switch (m_functionKey.State)
                    {
                    case UccFunctionKeyState.FunctionKeyStateFlashy:
                        imageIcon        = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_park.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead        = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_standby_head.svg", pictureBoxLeft.Size);
                        hasBlinkAnimation = true;
                        break;
                    case UccFunctionKeyState.FunctionKeyStateInactive:
                        imageIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_park.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_off_head.svg", pictureBoxLeft.Size);
                        break;
                    default:
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_off_head.svg", pictureBoxLeft.Size);
                        break;
                    }
                    break;
                case UccFunctionKeyType.TypeGroupLogin:
                    switch (m_functionKey.State)
                    {
                    case UccFunctionKeyState.FunctionKeyStateActive:
                        imageIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_on_gruppen.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_on_head.svg", pictureBoxLeft.Size);
                        break;
                    case UccFunctionKeyState.FunctionKeyStateFlashy:
                        imageIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_gruppen.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_standby_head.svg", pictureBoxLeft.Size);
                        break;
                    case UccFunctionKeyState.FunctionKeyStateInactive:
                        imageIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_gruppen.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_off_head.svg", pictureBoxLeft.Size);
                        break;
                    default:
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_off_head.svg", pictureBoxLeft.Size);
                        break;
                    }
                    break;
                case UccFunctionKeyType.TypeModuleActivation:
                    switch (m_functionKey.State)
                    {
                    case UccFunctionKeyState.FunctionKeyStateActive:
                        imageIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_on_module.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_on_head.svg", pictureBoxLeft.Size);
                        break;
                    case UccFunctionKeyState.FunctionKeyStateFlashy:
                        imageIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_module.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_standby_head.svg", pictureBoxLeft.Size);
                        break;
                    case UccFunctionKeyState.FunctionKeyStateInactive:
                        imageIcon = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_icon_off_module.svg", UccSkinManager.UpScaleSize(16, 16));
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_off_head.svg", pictureBoxLeft.Size);
                        break;
                    default:
                        imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_off_head.svg", pictureBoxLeft.Size);
                        break;
                    }
                    break;
                // The add key has no state handling; it always shows the off head plus the edit
                // icon rendered in ApplySkin.
                case UccFunctionKeyType.TypeUccClientAddNewFunctionKey:
                    imageIcon = m_bmpEditButton;
                    imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_off_head.svg", pictureBoxLeft.Size);
                    break;
                default:
                    imageHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_off_head.svg", pictureBoxLeft.Size);
                    break;
                }

                // The hover head is drawn over the chosen head. A successful overlay also cancels
                // the blink, so a hovered flashy key shows a static image. If the hover art fails
                // to render, the blink stays enabled.
                if (m_isMouseOver)
                {
                    // Head
                    Bitmap bmpHead = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_head_mo.svg", UccSkinManager.UpScaleSize(34, 24));
                    if (bmpHead != null)
                    {
                        imageHead = ImageUtils.AddOverlay(imageHead, bmpHead, new Point(0, 0));
                        hasBlinkAnimation = false;
                    }
                }

                // The blink alternates the standby head and the on head, each with the same icon
                // overlaid at the scaled point (14,4), switching every 500 ms. Until the first
                // timer tick, the picture box keeps its previous image.
                if (hasBlinkAnimation == true)
                {
                    List<Image> spriteImages = null;
                    int         frameDuration = 500;

                    spriteImages = new List<Image>();

                    Bitmap bmpImage1 = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_standby_head.svg", pictureBoxLeft.Size);
                    Bitmap bmpImage2 = UccSkinManager.RenderSvg("FunctionKeys", "functionkey_on_head.svg", pictureBoxLeft.Size);
                    if (imageIcon != null)
                    {
                        bmpImage1 = ImageUtils.AddOverlay(bmpImage1, imageIcon, UccSkinManager.UpScalePoint(14, 4));
                        bmpImage2 = ImageUtils.AddOverlay(bmpImage2, imageIcon, UccSkinManager.UpScalePoint(14, 4));
                    }
                    spriteImages.Add(bmpImage1);
                    spriteImages.Add(bmpImage2);

                    m_spriteImages  = spriteImages;
                    m_frameDuration = frameDuration;
                    StartSprite();
                }
                else
                {
                    // Stopping first keeps a pending frame from overwriting the static image set
                    // below.
                    StopSprite();

                    if (imageIcon != null)
                    {
                        imageHead = ImageUtils.AddOverlay(imageHead, imageIcon, UccSkinManager.UpScalePoint(14, 4));
                    }
                    pictureBoxLeft.BackgroundImage = imageHead;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Requires both a positive frame duration and a frame list; otherwise it does nothing.
        /// Change fires the callback first after one frame duration, then every duration: at 500
        /// ms, ticks arrive at 500, 1000, 1500 ms and so on. The index reset makes the first tick
        /// show frame 0, the standby head.
        /// </summary>
        public void StartSprite()
        {
            lock (m_timer)
            {
                if (m_frameDuration <= 0)
                {
                    return;
                }
                if (m_spriteImages == null)
                {
                    return;
                }

                // Kick off sprite
                m_timer.Change(m_frameDuration, m_frameDuration);
                m_currentIndex = 0;
            }
        }

        /// <summary>
        /// Timer callback on a thread-pool thread. It must not touch controls directly, so it
        /// queues DrawFrameAsync on the main form's UI thread. Exceptions from BeginInvoke, such as
        /// one raised when the form has no handle, are discarded.
        /// </summary>
        void OnDrawFrame(object sender)
        {
            if (IsDisposed)
            {
                return;
            }
            if(!m_valid)
            {
                return;
            }
            try
            {
                m_mainForm.BeginInvoke(new Action(() => { DrawFrameAsync(); }));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs on the UI thread. The lock keeps StopSprite from nulling or disposing the frame
        /// list while a frame is being chosen. With two frames, the index runs 0, 1, then wraps at
        /// 2 back to 0, giving standby, on, standby, on.
        /// </summary>
        void DrawFrameAsync()
        {
            if (IsDisposed)
            {
                return;
            }
            lock (m_timer)
            {
                // A tick queued before StopSprite ran can still arrive here; it then sees null and
                // draws nothing.
                List<Image> spriteImages = m_spriteImages;
                if (spriteImages == null)
                {
                    return;
                }

                if (m_currentIndex >= spriteImages.Count)
                {
                    m_currentIndex = 0;
                }

                pictureBoxLeft.BackgroundImage = spriteImages[m_currentIndex++];
            }
        }

        /// <summary>
        /// Returns without touching the timer once the control reports disposed. Otherwise, under
        /// the lock, it detaches the frame list first so later ticks find nothing to draw, disables
        /// the timer with infinite due time and period, and disposes every frame bitmap. Calling it
        /// when no blink is running just disables the timer.
        /// </summary>
        public void StopSprite()
        {
            if (IsDisposed)
            {
                return;
            }
            lock (m_timer)
            {
                // Local copy
                List<Image> spriteImages = m_spriteImages;

                // Kill sprite
                m_spriteImages = null;

                // Stop timer
                m_timer.Change(-1, -1);

                if (spriteImages == null)
                {
                    return;
                }
                foreach (var spriteImage in spriteImages)
                {
                    spriteImage.Dispose();
                }

                spriteImages.Clear();
                spriteImages = null;
            }
        }

        /// <summary>
        /// Chooses the hover or regular tail art at the scaled 6x24 size. If rendering returns
        /// null, the previous tail image stays.
        /// </summary>
        void ShowRightBorder()
        {
            Image bmpRight;

            bmpRight = UccSkinManager.RenderSvg("FunctionKeys", m_isMouseOver ? "functionkey_tail_mo.svg" : "functionkey_tail.svg", UccSkinManager.UpScaleSize(6, 24));

            if (bmpRight != null)
            {
                pictureBoxRight.BackgroundImage = bmpRight;
            }
        }

        /// <summary>
        /// Only colours change here; the name text itself is set in the constructor and in
        /// OnUccEvent.
        /// </summary>
        void ShowMiddleArea()
        {
            panelMiddleArea.Appearance.BackColor = m_isMouseOver ? m_mouseOverBackgroundColor : m_regularBackgroundColor;
            labelControlName.Appearance.ForeColor = m_isMouseOver ? m_textColorMouseOver : m_textColor;
        }

        /// <summary>
        /// This widget supplies no panel icon and an empty panel title.
        /// </summary>
        public Image GetPanelIcon()
        {
            return null;
        }

        public String GetPanelTitle()
        {
            return String.Empty;
        }

        /// <summary>
        /// Shared click handler for the control and all four children. For the add key it opens the
        /// editor on the ancestor four parents up, for any mouse button; if that ancestor is not a
        /// WidgetFunctionKeys, the null-conditional calls make the click do nothing. Any other key
        /// needs a server connection and a left-button mouse click. Clicks raised with plain
        /// EventArgs, such as keyboard or programmatic clicks, are ignored.
        /// </summary>
        void WidgetFunctionKey_Click(object sender, EventArgs e)
        {
            // Special case: +
            if (m_functionKey.KeyType == UccFunctionKeyType.TypeUccClientAddNewFunctionKey)
            {
                WidgetFunctionKeys widgetFunctionKeys = Parent?.Parent?.Parent?.Parent as WidgetFunctionKeys;
                widgetFunctionKeys?.ShowFunctionKeyEditor();
                return;
            }

            if (m_serverConnection == null)
            {
                return;
            }

            if (!(e is System.Windows.Forms.MouseEventArgs mouseArgs))
            {
                return;
            }
            if (mouseArgs.Button != MouseButtons.Left)
            {
                return;
            }

            // The key is identified by its Id, with an empty string as the second argument. A
            // failure is logged and not rethrown, so the click leaves the UI unchanged.
            try
            {
                m_serverConnection.PressKey(m_functionKey.Id, String.Empty);
            }
            catch (Exception exception)
            {
                m_logger.ErrorException("PressKey", exception);
            }
        }

        /// <summary>
        /// Keeps the middle panel, tail and borders in step with the new width, within the size
        /// limits set in CalculateLayout.
        /// </summary>
        private void WidgetFunctionKey_SizeChanged(object sender, EventArgs e)
        {
            CalculateLayout();
        }

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base class release the
        /// control and its children.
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
        /// Builds the children at unscaled design sizes, which CalculateLayout later overwrites
        /// with scaled values. AutoScaleMode is None, so all scaling comes from UccSkinManager. The
        /// right picture box is anchored top-right so it follows the control's right edge on
        /// resize. The control's own Load, SizeChanged and Click handlers are hooked here.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBoxLeft = new System.Windows.Forms.PictureBox();
            this.pictureBoxRight = new System.Windows.Forms.PictureBox();
            this.panelMiddleArea = new DevExpress.XtraEditors.PanelControl();
            this.labelControlName = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelMiddleArea)).BeginInit();
            this.panelMiddleArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBoxLeft
            // 
            this.DoubleBuffered = true;
            this.pictureBoxLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxLeft.Location = new System.Drawing.Point(0, 6);
            this.pictureBoxLeft.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxLeft.Name = "pictureBoxLeft";
            this.pictureBoxLeft.Size = new System.Drawing.Size(34, 24);
            this.pictureBoxLeft.TabIndex = 0;
            this.pictureBoxLeft.TabStop = false;
            // 
            // pictureBoxRight
            // 
            this.pictureBoxRight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxRight.Location = new System.Drawing.Point(174, 6);
            this.pictureBoxRight.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBoxRight.Name = "pictureBoxRight";
            this.pictureBoxRight.Size = new System.Drawing.Size(6, 24);
            this.pictureBoxRight.TabIndex = 1;
            this.pictureBoxRight.TabStop = false;
            // 
            // panelMiddleArea
            // 
            this.panelMiddleArea.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelMiddleArea.Controls.Add(this.labelControlName);
            this.panelMiddleArea.Location = new System.Drawing.Point(34, 6);
            this.panelMiddleArea.Name = "panelMiddleArea";
            this.panelMiddleArea.Size = new System.Drawing.Size(140, 24);
            this.panelMiddleArea.TabIndex = 2;
            // 
            // labelControlName
            // 
            this.labelControlName.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.labelControlName.Location = new System.Drawing.Point(6, 5);
            this.labelControlName.Name = "labelControlName";
            this.labelControlName.Size = new System.Drawing.Size(27, 13);
            this.labelControlName.TabIndex = 0;
            this.labelControlName.Text = "Name";
            this.labelControlName.UseMnemonic = false;
            // 
            // WidgetFunctionKey
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panelMiddleArea);
            this.Controls.Add(this.pictureBoxRight);
            this.Controls.Add(this.pictureBoxLeft);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximumSize = new System.Drawing.Size(450, 36);
            this.MinimumSize = new System.Drawing.Size(160, 36);
            this.Name = "WidgetFunctionKey";
            this.Size = new System.Drawing.Size(180, 36);
            this.Load += new System.EventHandler(this.WidgetFunctionKey_Load);
            this.SizeChanged += new System.EventHandler(this.WidgetFunctionKey_SizeChanged);
            this.Click += new System.EventHandler(this.WidgetFunctionKey_Click);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelMiddleArea)).EndInit();
            this.panelMiddleArea.ResumeLayout(false);
            this.panelMiddleArea.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
