/*
 * Provides a dial bar with a number/name text box and call, keypad and redial buttons, and places
 * calls through the server connection. Enter, the call button, keypad Enter, redial menu entries
 * and drops from the busy lamp field or quick dial all end in a call request, after which the text
 * box is cleared. Keypad digits go into the active call when the parent call manager reports a
 * call id, and into the text box otherwise. The connection, main form and bar manager come from
 * Initialize, either direct or through the three-argument constructor, and must be set before any
 * call is placed. The Disposed handler releases the search controller, drag-drop support and
 * window handle.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using NLog;

using UccAPI;

namespace UcClient
{
    /// <summary>
    /// Dial widget hosted in the call manager and shown as a panel without its own icon or title.
    /// </summary>
    public class WidgetDial : UccDragDropControl, InterfaceWidget
    {
        /// <summary>
        /// Leaves the connection, main form, bar manager and search controller unset until
        /// Initialize is called.
        /// </summary>
        public WidgetDial()
        {
            InitializeComponent();

            // We have to wait with creating the drop handler until parent handle has been created

            Disposed += WidgetDial_Disposed;
        }

        public WidgetDial(UccServerConnection serverConnection, FormMain mainWindow, BarManager barManager)
        {
            InitializeComponent();

            Disposed += WidgetDial_Disposed;

            Initialize(serverConnection, mainWindow, barManager);
        }

        /// <summary>
        /// Clears the bit 0x02000000 in the window style and sets the same value in the extended
        /// style; both are read when the window handle is created.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParam = base.CreateParams;
                createParam.Style &= ~0x02000000;
                createParam.ExStyle |= 0x02000000;
                return createParam;
            }
        }

        /// <summary>
        /// Creates the search controller, which the parameterless constructor leaves null; the
        /// Disposed handler skips it when it was never created.
        /// </summary>
        public void Initialize(UccServerConnection serverConnection, FormMain mainWindow, BarManager barManager)
        {
            m_serverConnection = serverConnection;
            m_mainForm = mainWindow;
            m_barManager = barManager;

            // init the contact search controller
            m_contactSearchController = new ContactSearchController(
                this,
                textEditDial,
                m_serverConnection,
                m_mainForm,
                m_barManager,
                dxErrorProvider,
                ContactSearchUseCase.ContactSearchDialWidget);
        }

        /// <summary>
        /// Unsubscribes itself first so the cleanup runs only once, even if Disposed is raised
        /// again.
        /// </summary>
        void WidgetDial_Disposed(object sender, EventArgs e)
        {
            Disposed -= WidgetDial_Disposed;

            m_contactSearchController?.Dispose();

            UnInitializeDragDrop(true);
            DestroyHandle();
        }

        /// <summary>
        /// Drag-drop is set up here rather than in the constructor because the handle exists by the
        /// time Load fires.
        /// </summary>
        private void WidgetDial_Load(object sender, EventArgs e)
        {
            // Set null value entry promt
            textEditDial.Properties.NullValuePrompt = UccUtils.GetString("DisplayMessageEnterNameOrNumber");
            textEditDial.Properties.NullValuePromptShowForEmptyValue = true;

            // Set tooltips for buttons
            simpleButtonRedial.ToolTip = UccUtils.GetString("TooltipRedialButton");
            buttonDTMF.ToolTip = UccUtils.GetString("TooltipDtmfButton");
            buttonMakeCall.ToolTip = UccUtils.GetString("TooltipPlaceCallButton");

            // Config drag & drop
            InitializeDragDrop(true);

            ApplySkin();
            CalculateLayout();
        }

        /// <summary>
        /// Set by the owning call manager; OnDtmfInput asks it for a call id to decide where keypad
        /// digits go.
        /// </summary>
        internal WidgetCallmanager ParentCallmanager
        {
            get { return m_parentCallmanager; }
            set { m_parentCallmanager = value; }
        }

        private void buttonMakeCall_Click(object sender, EventArgs e)
        {
            MakeCall();
        }

        /// <summary>
        /// Escape (27) clears the box and Enter (13) dials; every other key is left unhandled, so
        /// it is still typed into the box.
        /// </summary>
        private void textEditDial_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 27)
            {
                textEditDial.Text = String.Empty;
                return;
            }
            
            if (e.KeyChar != 13)
                return;
            
            MakeCall();
        }

        /// <summary>
        /// Only an empty box is ignored; the text is passed as typed, so whitespace-only text is
        /// still sent to PlaceCallEx.
        /// </summary>
        private void MakeCall()
        {
            if (String.IsNullOrEmpty(textEditDial.Text))
                return;

            m_logger.Info("Place call to: {0}", textEditDial.Text);

            m_serverConnection.PlaceCallEx(textEditDial.Text, UccPhoneNumberSource.IsUciCallerId, true);
            textEditDial.Text = "";
        }

        #region Implementation of InterfaceWidget

        public WidgetTypes WidgetType => WidgetTypes.WidgetDial;

        /// <summary>
        /// Order matters: the text box left edge is taken from the DTMF button after it is placed,
        /// and the call button is positioned from the redial button after that button is
        /// right-aligned. If UpScale returns its argument unchanged and Width is 330, redial X =
        /// 330 - 40 - 15 = 275 and call X = 275 - 44 - 8 = 223.
        /// </summary>
        public void CalculateLayout()
        {
            buttonDTMF.Left = UccSkinManager.UpScale(15);
            buttonDTMF.Size = UccSkinManager.UpScaleSize(20, 20);

            simpleButtonRedial.Size = UccSkinManager.UpScaleSize(40, 20);
            buttonMakeCall.Size = UccSkinManager.UpScaleSize(44, 20);

            // Center text edit box
            textEditDial.Location = new Point(buttonDTMF.Right + UccSkinManager.UpScale(8), textEditDial.Top);

            // Right align redial button
            simpleButtonRedial.Location = new Point(Width - simpleButtonRedial.Width - UccSkinManager.UpScale(15), simpleButtonRedial.Location.Y);

            // Set size of text edit box
            textEditDial.Width = buttonMakeCall.Left - textEditDial.Left - UccSkinManager.UpScale(8);
            
            // put call button left of the redial button
            buttonMakeCall.Location = new Point(simpleButtonRedial.Location.X - buttonMakeCall.Width - UccSkinManager.UpScale(8), buttonMakeCall.Location.Y);
        }

        /// <summary>
        /// The rendered sizes match those set in CalculateLayout, so each SVG fills its button; the
        /// DTMF button has only a regular image, with no pressed or mouse-over state.
        /// </summary>
        public void ApplySkin()
        {
            BackColor = UccSkinManager.GetColor(UccColors.UccControlBackgroundColorEditable);

            Size sizeButtonCall = UccSkinManager.UpScaleSize(44, 20);
            Size sizeButtonRedial = UccSkinManager.UpScaleSize(40, 20);
            Size sizeButtonDtmf = UccSkinManager.UpScaleSize(20, 20);

            buttonMakeCall.ImageLocation = ImageLocation.TopCenter;
            buttonMakeCall.ImageRegular = UccSkinManager.RenderSvg("CallManager", "button_call.svg", sizeButtonCall);
            buttonMakeCall.ImagePressed = UccSkinManager.RenderSvg("CallManager", "button_call_pressed.svg", sizeButtonCall);
            buttonMakeCall.ImageMouseOver = UccSkinManager.RenderSvg("CallManager", "button_call_mo.svg", sizeButtonCall);

            buttonDTMF.ImageLocation = ImageLocation.TopCenter;
            buttonDTMF.ImageRegular = UccSkinManager.RenderSvg("CallManager", "button_DTMF.svg", sizeButtonDtmf);

            simpleButtonRedial.ImageLocation = ImageLocation.TopCenter;
            simpleButtonRedial.ImageRegular = UccSkinManager.RenderSvg("CallManager", "button_redial.svg", sizeButtonRedial);
            simpleButtonRedial.ImageMouseOver = UccSkinManager.RenderSvg("CallManager", "button_redial_mo.svg", sizeButtonRedial);
            simpleButtonRedial.ImagePressed = UccSkinManager.RenderSvg("CallManager", "button_redial_pressed.svg", sizeButtonRedial);
        }

        public Image GetPanelIcon()
        {
            return null;
        }

        public string GetPanelTitle()
        {
            return string.Empty;
        }

        /// <summary>
        /// The dial widget reacts to no server events.
        /// </summary>
        public void OnUccEvent(UccEventBase uccEvent)
        {
        }

        #endregion

        /// <summary>
        /// Any earlier pad is unhooked and closed first, so only one pad feeds OnDtmfInput; if that
        /// teardown throws, the reference is dropped and a new pad is created anyway. The pad opens
        /// just below the DTMF button and 3 pixels left of it, in screen coordinates, owned by the
        /// containing form.
        /// </summary>
        private void buttonDTMF_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_dtmfPad != null)
                {
                    m_dtmfPad.DtmfInput -= OnDtmfInput;
                    if (!m_dtmfPad.IsDisposed && m_dtmfPad.Visible)
                        m_dtmfPad.Close();
                    m_dtmfPad = null;
                }
            }
            catch (Exception)
            {
                m_dtmfPad = null;
            }

            m_dtmfPad = new VisualDtmfPad(m_barManager);
            m_dtmfPad.DtmfInput += OnDtmfInput;

            Point locInScreen = PointToScreen(new Point(buttonDTMF.Location.X - 3, buttonDTMF.Location.Y + buttonDTMF.Height));
            m_dtmfPad.StartPosition = FormStartPosition.Manual;
            m_dtmfPad.Location = locInScreen;

            m_dtmfPad.Show(FindForm());
        }

        /// <summary>
        /// Carriage return (13) dials the text box contents. Otherwise a non-empty call id sends
        /// the single digit to PlayDtmfIntoActiveCall, which takes no call id. Without one the
        /// digit is appended, e.g. "12" plus '5' gives "125".
        /// </summary>
        private void OnDtmfInput(char input)
        {
            if (input == 13)
            {
                MakeCall();
                return;
            }

            string callId = string.Empty;
            if (m_parentCallmanager != null)
                callId = m_parentCallmanager.GetCallIdForDtmfInput();

            if (string.IsNullOrEmpty(callId))
            {
                textEditDial.Text += input.ToString();
            }
            else
            {
                string inputString = string.Empty;
                inputString += input.ToString();
                m_serverConnection.PlayDtmfIntoActiveCall(inputString);
            }
        }

        /// <summary>
        /// Each menu entry is labelled "name, number", or just the number when the name is empty.
        /// Entries whose name and number are both empty are skipped. For name "Reception" and
        /// number "200" the label is "Reception, 200", and the tag holds "200". The menu opens 5
        /// pixels right of and below the redial button's bottom-left corner.
        /// </summary>
        private void simpleButtonRedial_Click(object sender, EventArgs e)
        {
            List<UccRedialInfo> redialInfoList = m_serverConnection.PhoneClient.RedialList;

            // Create context menu with all redial entries
            PopUpMenuEx contextMenu = new PopUpMenuEx(m_barManager);
            foreach (var redialInfo in redialInfoList)
            {
                // Create menu entry name string
                string redialName = redialInfo.Name;

                if (string.IsNullOrEmpty(redialName))
                {
                    redialName = redialInfo.PhoneNumber;
                }
                else
                {
                    redialName += ", " + redialInfo.PhoneNumber;
                }

                if (!string.IsNullOrEmpty(redialName))
                {
                    // Create menu entry
                    var buttonItem = new BarButtonItem(m_barManager, redialName);

                    // Attach click event
                    buttonItem.ItemClick += contextMenu_RedialEntryClicked;

                    // Save dial url as tag
                    buttonItem.Tag = redialInfo.PhoneNumber;

                    // Add entry to menu
                    contextMenu.AddItem(buttonItem);
                }
            }

            // Show context menu for redial entry selection
            {
                var p = new Point
                (
                    simpleButtonRedial.Location.X + 5,
                    simpleButtonRedial.Location.Y + simpleButtonRedial.Height + 5
                );

                contextMenu.ShowPopup(m_barManager, PointToScreen(p));
            }
        }

        /// <summary>
        /// The number comes from the tag set in simpleButtonRedial_Click; an entry with an empty
        /// number places no call.
        /// </summary>
        private void contextMenu_RedialEntryClicked(object sender, ItemClickEventArgs e)
        {
            var buttonItem = (BarButtonItem)e.Item;
            if (buttonItem == null) return;

            string number = (string)buttonItem.Tag;
            if (String.IsNullOrEmpty(number)) return;

            m_logger.Info("Place call to: {0}", number);

            m_serverConnection.PlaceCallEx(number, UccPhoneNumberSource.IsUciCallerId, true);
            textEditDial.Text = "";
        }

        #region DragDropHandler implementation

        /// <summary>
        /// Produces no drag data, so this widget can only be a drop target.
        /// </summary>
        protected override void OnInitDragDropData(out UccDragDropData uccDragDropData)
        {
            uccDragDropData = null;
        }

        /// <summary>
        /// Accepts only busy-lamp-field and quick-dial sources, both with the place-call effect;
        /// every other source is rejected.
        /// </summary>
        protected override bool CanDropHere(UccDragDropData uccDragDropData, Point mousePosClientCoordinates, ref UccDragDropEffect uccDragDropEffect)
        {
            switch (uccDragDropData.DragDropSource)
            {
                case UccDragDropSource.DragDropSourceBusyLampField:
                    {
                        uccDragDropEffect = UccDragDropEffect.DragDropPlaceCall;
                        return true;
                    }

                case UccDragDropSource.DragDropSourceQuickDial:
                    {
                        uccDragDropEffect = UccDragDropEffect.DragDropPlaceCall;
                        return true;
                    }
            }

            return false;
        }

        /// <summary>
        /// A busy-lamp-field drop dials the dragged phone number with an empty second argument. A
        /// quick-dial drop presses the function key by id instead of dialing a number.
        /// </summary>
        protected override void DropHere(UccDragDropData dragDropData, Point mousePosClientCoordinates, UccDragDropEffect uccDragDropEffect)
        {
            if (uccDragDropEffect != UccDragDropEffect.DragDropPlaceCall)
                return;

            switch (dragDropData.DragDropSource)
            {
                case UccDragDropSource.DragDropSourceBusyLampField:
                    {
                        m_logger.Info("Place call to: {0}", dragDropData.PhoneNumber);

                        m_serverConnection.PlaceCallWithPhoneEx(dragDropData.PhoneNumber, string.Empty, UccPhoneNumberSource.IsUciCallerId, true);
                        textEditDial.Text = "";
                        break;
                    }

                case UccDragDropSource.DragDropSourceQuickDial:
                    {
                        m_logger.Info("Press quick dial: {0}", dragDropData.FunctionKeyId);

                        m_serverConnection.FunctionKeys.PressQuickDialKey(dragDropData.FunctionKeyId);
                        textEditDial.Text = "";
                        break;
                    }
            }
        }

        #endregion

        /// <summary>
        /// Static, so one logger is shared by all dial widgets.
        /// </summary>
        private static Logger m_logger = LogManager.GetCurrentClassLogger();

        private UccServerConnection m_serverConnection;
        private FormMain m_mainForm;
        private BarManager m_barManager;
        /// <summary>
        /// Holds the currently open keypad, if any, so the next DTMF click can unhook and close it.
        /// </summary>
        private VisualDtmfPad m_dtmfPad;
        private WidgetCallmanager m_parentCallmanager;
        private ContactSearchController m_contactSearchController;

        /// <summary>
        /// Does nothing until Initialize has created the controller. AdditionalWidth is the
        /// distance from the text box right edge to the redial button right edge plus 6; with the
        /// designer layout that is 320 - 231 + 6 = 95.
        /// </summary>
        private void WidgetDial_ClientSizeChanged(object sender, EventArgs e)
        {
            if (m_contactSearchController == null)
                return;

            m_contactSearchController.Offset = new Point(-3, 0);
            m_contactSearchController.AdditionalWidth = simpleButtonRedial.Right - textEditDial.Right + 6;
        }

        #region Component Designer generated code

        private IContainer components;
        private System.Windows.Forms.Timer timerStartSearch;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
        private MyDoubleBufferedPanel panel1;
        private SimpleButtonEx buttonDTMF;
        private SimpleButtonEx simpleButtonRedial;
        private SimpleButtonEx buttonMakeCall;
        private TextEdit textEditDial;

        /// <summary>
        /// Disposes the container-owned timer and error provider. The base call raises Disposed,
        /// which runs WidgetDial_Disposed.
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
        /// Automatic scaling is off because CalculateLayout and ApplySkin scale sizes with UpScale.
        /// The anchors keep both right-hand buttons on the right edge while the text box stretches.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            timerStartSearch = new System.Windows.Forms.Timer(components);
            dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(components);
            panel1 = new MyDoubleBufferedPanel();
            buttonDTMF = new SimpleButtonEx();
            simpleButtonRedial = new SimpleButtonEx();
            buttonMakeCall = new SimpleButtonEx();
            textEditDial = new TextEdit();
            ((ISupportInitialize)dxErrorProvider).BeginInit();
            panel1.SuspendLayout();
            ((ISupportInitialize)textEditDial.Properties).BeginInit();
            SuspendLayout();
            // 
            // timerStartSearch
            // 
            timerStartSearch.Interval = 1000;
            // 
            // dxErrorProvider
            // 
            dxErrorProvider.ContainerControl = this;
            // 
            // panel1
            // 
            panel1.Controls.Add(buttonDTMF);
            panel1.Controls.Add(simpleButtonRedial);
            panel1.Controls.Add(buttonMakeCall);
            panel1.Controls.Add(textEditDial);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(330, 48);
            panel1.TabIndex = 6;
            // 
            // buttonDTMF
            // 
            buttonDTMF.BackgroundMouseOver = null;
            buttonDTMF.BackgroundPressed = null;
            buttonDTMF.BackgroundRegular = null;
            buttonDTMF.ImageMouseOver = null;
            buttonDTMF.ImagePressed = null;
            buttonDTMF.ImageRegular = null;
            buttonDTMF.Location = new Point(3, 12);
            buttonDTMF.Name = "buttonDTMF";
            buttonDTMF.Size = new Size(20, 20);
            buttonDTMF.TabIndex = 9;
            buttonDTMF.Click += buttonDTMF_Click;
            // 
            // simpleButtonRedial
            // 
            simpleButtonRedial.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            simpleButtonRedial.BackgroundMouseOver = null;
            simpleButtonRedial.BackgroundPressed = null;
            simpleButtonRedial.BackgroundRegular = null;
            simpleButtonRedial.ImageMouseOver = null;
            simpleButtonRedial.ImagePressed = null;
            simpleButtonRedial.ImageRegular = null;
            simpleButtonRedial.Location = new Point(280, 12);
            simpleButtonRedial.Name = "simpleButtonRedial";
            simpleButtonRedial.Size = new Size(40, 20);
            simpleButtonRedial.TabIndex = 8;
            simpleButtonRedial.Click += simpleButtonRedial_Click;
            // 
            // buttonMakeCall
            // 
            buttonMakeCall.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonMakeCall.BackgroundMouseOver = null;
            buttonMakeCall.BackgroundPressed = null;
            buttonMakeCall.BackgroundRegular = null;
            buttonMakeCall.ImageMouseOver = null;
            buttonMakeCall.ImagePressed = null;
            buttonMakeCall.ImageRegular = null;
            buttonMakeCall.Location = new Point(233, 12);
            buttonMakeCall.Name = "buttonMakeCall";
            buttonMakeCall.Size = new Size(44, 20);
            buttonMakeCall.TabIndex = 7;
            buttonMakeCall.Click += buttonMakeCall_Click;
            // 
            // textEditDial
            // 
            textEditDial.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textEditDial.Location = new Point(25, 12);
            textEditDial.Name = "textEditDial";
            textEditDial.Size = new Size(206, 20);
            textEditDial.TabIndex = 6;
            textEditDial.KeyPress += textEditDial_KeyPress;
            // 
            // WidgetDial
            // 
            AutoScaleMode = AutoScaleMode.None;
            Controls.Add(panel1);
            DoubleBuffered = true;
            Name = "WidgetDial";
            Size = new Size(330, 48);
            Load += WidgetDial_Load;
            ClientSizeChanged += WidgetDial_ClientSizeChanged;
            ((ISupportInitialize)dxErrorProvider).EndInit();
            panel1.ResumeLayout(false);
            ((ISupportInitialize)textEditDial.Properties).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
