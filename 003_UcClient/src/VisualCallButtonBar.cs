/*
 * Shows a row of four skinned buttons for one call and turns that call's state into the actions
 * the buttons offer, opening a drop-down menu of further items for most of them. The owner passes
 * call updates to UpdateCallState, which stores the call in LastCallEventParams and, when a
 * relevant field changed or an update is forced, runs UpdateButtonBar. UpdateButtonBar uses
 * AssignButtonAction to give each slot an action, which is kept in the button's Tag. A left click
 * in btn_MouseUp either sends a direct server command (transfer, conference with the consultation
 * call, CCBS) or calls ShowPopUp, which builds top and bottom lists of pop-up items and hands them
 * to the main form's drop-down list. Item handlers close the list and then call the server
 * connection or the main form, and one ContactSearchController is shared by every menu and is told
 * through DropDownListClosed when a list closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using UccAPI;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using NLog;

namespace UcClient
{
  /// <summary>
  /// Implements InterfaceWidget so the host can identify it through WidgetType, and
  /// IVisualDropDownListOwner so the main form can call DropDownListClosed on the owner of the list
  /// it shows.
  /// </summary>
  public class VisualCallButtonBar : XtraUserControl, InterfaceWidget, IVisualDropDownListOwner
  {
    private UccServerConnection m_serverConnection;
    private FormMain m_mainForm;
    private BarManager m_barManager;
    private WidgetCall m_callWidget;
    /// <summary>
    /// Last call snapshot passed to UpdateCallState; UpdateButtonBar, ShowPopUp and most click
    /// handlers read call state, ids and peer data from it, so it has to be set before any of them
    /// runs.
    /// </summary>
    internal UccCall LastCallEventParams;
    private readonly List<UccMailbox> m_mailboxInfos;
    /// <summary>
    /// Call id used by most server commands; UpdateCallId can change it on its own, so it may
    /// differ from LastCallEventParams.UciCallId until the next UpdateCallState.
    /// </summary>
    private string m_uciCallId;
    /// <summary>
    /// Written by ShowPopUp with the action whose menu was opened last.
    /// </summary>
    private CallButtonAction m_currentCallButtonAction;
    /// <summary>
    /// One controller shared by every pop-up menu; ShowPopUp sets its key-press handler and BLF
    /// style, AddSearchBox and AddBusyLampField register their items with it, and it is disposed
    /// together with the bar.
    /// </summary>
    private readonly ContactSearchController m_contactSearchController;
    /// <summary>
    /// Web links from the main form, read once in the constructor; ShowPopUp adds one bottom item
    /// per link to the Functions menu.
    /// </summary>
    private readonly List<UccWebLink> m_callResponeUrls;
    /// <summary>
    /// The licence and voicemail flags and the mailbox list are read once in the constructor, so
    /// later server changes are not reflected in button enabling until a new bar is created.
    /// </summary>
    private readonly bool m_hasSoftPhoneLicense;
    private readonly bool m_isVoicemailEnabled;

    /// <summary>
    /// Fixed slots 0 to 3, filled in the constructor; UpdateButtonBar addresses them by index, and
    /// the Disposed handler empties the list and sets it to null.
    /// </summary>
    private List<VisualCallButton> m_buttonBar;
    /// <summary>
    /// Number of slots; UpdateButtonBar writes exactly four indexes and refuses to run while fewer
    /// buttons exist.
    /// </summary>
    private const int m_buttonBarCount = 4;

    private IContainer components;

    /// <summary>
    /// Skin format whose BackColor paints the bar background; ApplySkin fetches it again so a new
    /// skin takes effect.
    /// </summary>
    private UccSkinFormat m_overlayFormat = UccSkinManager.GetFormat("CallManager", "CallButtonBar");

    private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();

    // ****************************************************************
    #region Constructors and Destructor of the Class

    /// <summary>
    /// Constructor
    /// </summary>
    public VisualCallButtonBar(UccCall newCallEventParams, UccServerConnection serverConnection, FormMain mainWindow, BarManager barManager, WidgetCall callWiget)
    {
      // The fields are filled before InitializeComponent because the readonly ones can only be set
      // in the constructor, and the button loop needs the fixed size and skin helpers only.
      m_serverConnection = serverConnection;
      m_mainForm = mainWindow;
      m_barManager = barManager;
      m_callWidget = callWiget;
      m_callResponeUrls = m_mainForm.GetCallResponseUrlsForCallMenu();
      m_mailboxInfos = m_serverConnection.GetMailboxes();
      m_hasSoftPhoneLicense = m_serverConnection.IsSoftPhoneLicensed;
      m_isVoicemailEnabled = m_serverConnection.IsVoicemailAllowed;

      InitializeComponent();

      // Overrides the design-time size from InitializeComponent with the size scaled by
      // UccSkinManager, since automatic scaling is switched off.
      Size = UccSkinManager.UpScaleSize(304, 24);

      m_buttonBar = new List<VisualCallButton>();

      // Creates the four slots with scaled default sizes; CalculateLayout later sets their final
      // positions and widths, and each one shares the btn_MouseUp handler.
      for (int i = 0; i < m_buttonBarCount; i++)
      {
        VisualCallButton visualButton = new VisualCallButton();
        visualButton.Size = UccSkinManager.UpScaleSize(74, 22);
        visualButton.Margin = new Padding(0);
        visualButton.Padding = new Padding(0);
        visualButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        visualButton.MouseUp += new MouseEventHandler(btn_MouseUp);
        m_buttonBar.Add(visualButton);
        Controls.Add(visualButton);
      }

      // The buttons must exist before these calls, since all three iterate over m_buttonBar;
      // DisableAllButtons leaves every slot inactive until an action is assigned.
      DisableAllButtons();
      CalculateLayout();
      ApplySkin();

      m_contactSearchController = new ContactSearchController(this, null, m_serverConnection, m_mainForm, m_barManager, null, ContactSearchUseCase.ContactSearchCallMenu);

      // forceUpdate is true so the buttons receive actions for the first call state even if no
      // compared field differs.
      UpdateCallState(newCallEventParams, true);

      // Cleanup runs on the Disposed event rather than in Dispose(bool), and the handler removes
      // itself first so it cannot run twice.
      Disposed += VisualCallButtonBar_Disposed;
    }

    private void VisualCallButtonBar_Disposed(object sender, EventArgs e)
    {
      // Detaches itself, then unhooks and disposes every slot so the buttons no longer call back
      // into a disposed bar.
      Disposed -= VisualCallButtonBar_Disposed;
      if (m_buttonBar != null)
      {
        foreach (VisualCallButton visualButton in m_buttonBar)
        {
          visualButton.MouseUp -= btn_MouseUp;
          visualButton.Dispose();
        }
        m_buttonBar.Clear();
        m_buttonBar = null;
      }
      // Dropping the references to the main form, bar manager, widget and connection lets them be
      // collected even if this control is still referenced somewhere.
      m_callWidget = null;
      m_mainForm = null;
      m_barManager = null;
      m_serverConnection = null;
      m_contactSearchController.Dispose();

      // Send final message to make COM-interop stop pumping windows messages for us
      DestroyHandle();
    }

    /// <summary>
    /// Initialization after constructor
    /// </summary>
    private void VisualCallButtonBar_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // components holds designer-created parts only; the buttons and the contact search
      // controller are released in the Disposed handler.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// AutoScaleMode is None because all sizes are scaled explicitly through UccSkinManager;
    /// letting WinForms scale as well would enlarge the bar twice.
    /// </summary>
    private void InitializeComponent()
    {
      SuspendLayout();
      AutoScaleMode = AutoScaleMode.None;
      Margin = new Padding(0);
      Name = "VisualCallButtonBar";
      Size = new Size(304, 24);
      Load += VisualCallButtonBar_Load;
      DoubleBuffered = true;
      ResumeLayout(false);
    }

    #endregion
    // ****************************************************************


    // ****************************************************************
    #region Getter and Setter Methods


    /// <summary>
    /// To use double buffering
    /// </summary>
    protected override CreateParams CreateParams
    {
      get
      {
        // Clearing WS_CLIPCHILDREN and setting WS_EX_COMPOSITED makes Windows paint this control
        // and its child buttons together into one off-screen buffer, which avoids flicker when the
        // buttons redraw over the background bitmap.
        CreateParams result = base.CreateParams;
        result.Style &= ~0x02000000; // WS_CLIPCHILDREN
        result.ExStyle |= 0x02000000; // WS_EX_COMPOSITED
        return result;
      }
    }

    /// <summary>
    /// WidgetType of visual call button bar
    /// </summary>
    public WidgetTypes WidgetType
    {
      // Fixed type that tells the host widget code which kind of widget this is.
      get { return WidgetTypes.WidgetCallButtonBar; }
    }

    #endregion
    // ****************************************************************


    // ****************************************************************
    #region Public Methods


    public void CalculateLayout()
    {
      // Keeps the fixed scaled height, then splits the current width into four buttons with scaled
      // 2-pixel gaps between them.
      this.Height = UccSkinManager.UpScale(24);

      // calculate position and size of visual call buttons
      int callButtonWidth = ((this.Width - 3 * UccSkinManager.UpScale(2)) / 4) + UccSkinManager.UpScale(1);
      // Example at scale 1 and width 304: callButtonWidth is (304 - 6) / 4 + 1 = 75, so buttons
      // sit at x 0, 77 and 154, and the last one at 231 gets 304 - 231 = 73, which absorbs the
      // rounding so the row ends exactly at the right edge.
      Point callButtonLocation = UccSkinManager.UpScalePoint(0, 2);
      for (int i = 0; i < m_buttonBar.Count; i++)
      {
        VisualCallButton callButton = m_buttonBar[i];
        callButton.Location = callButtonLocation;
        // Only the last button takes the remaining width; if the bar is narrower than the first
        // three buttons and gaps, that remainder becomes zero or negative.
        if (i == m_buttonBar.Count - 1)
        {
          callButton.Width = Width - callButtonLocation.X;
        }
        else
        {
          callButton.Width = callButtonWidth;
        }
        // The caption area spans the full button width and the scaled 21-pixel text height, so it
        // follows every width change.
        callButton.CaptionRect = new Rectangle(0, 0, callButton.Width, UccSkinManager.UpScale(21));
        callButtonLocation = new Point(callButtonLocation.X + callButton.Width + UccSkinManager.UpScale(2), callButtonLocation.Y);
      }

      // The background bitmap has to be redrawn because its size follows the control's client
      // size.
      DrawBackground();
    }


    /// <summary>
    /// Refreshes the bar after a skin change: new format first, then each button, then the
    /// background, then UpdateButtonBar so icons are rendered again with the new skin.
    /// </summary>
    public void ApplySkin()
    {
      // update format references
      m_overlayFormat = UccSkinManager.GetFormat("CallManager", "CallButtonBar");

      foreach (VisualCallButton callButton in m_buttonBar)
      {
        callButton.ApplySkin();
      }
      DrawBackground();

      UpdateButtonBar();
    }


    /// <summary>
    /// Updates the state of the call
    /// </summary>
    public void UpdateCallState(UccCall callEventParams, bool forceUpdate)
    {
      // The id is taken on every call, even when no redraw follows, so server commands keep
      // targeting the latest id.
      m_uciCallId = callEventParams.UciCallId;

      // Only these seven fields affect which actions are shown or how ShowPopUp fills menus, so
      // changes to other fields do not rebuild the buttons.
      bool updateIsRequired = (callEventParams.CallState != LastCallEventParams.CallState);
      updateIsRequired |= (callEventParams.ReferenceCallForConsultation != LastCallEventParams.ReferenceCallForConsultation);
      updateIsRequired |= (callEventParams.IsConsultationCall != LastCallEventParams.IsConsultationCall);
      updateIsRequired |= (callEventParams.PeerJabberId != LastCallEventParams.PeerJabberId);
      updateIsRequired |= (callEventParams.VideoNegotiated != LastCallEventParams.VideoNegotiated);
      updateIsRequired |= (callEventParams.IsBusyAndCcbsPossible != LastCallEventParams.IsBusyAndCcbsPossible);
      updateIsRequired |= (callEventParams.IsConferenceAdmin != LastCallEventParams.IsConferenceAdmin);

      // Stored before the redraw because UpdateButtonBar reads LastCallEventParams, not the
      // parameter.
      LastCallEventParams = callEventParams;

      // forceUpdate allows callers to rebuild even when none of the compared fields changed, as
      // the constructor does.
      if (updateIsRequired || forceUpdate)
      {
        UpdateButtonBar();
      }
    }


    public void UpdateCallId(string newCallId)
    {
      // Changes the target of the commands that use m_uciCallId without touching
      // LastCallEventParams or the buttons.
      m_uciCallId = newCallId;
    }


    #endregion
    // ****************************************************************


    // ****************************************************************
    #region Private Methods

    /// <summary>
    /// Updates the visual call button bar based on the current call state...
    /// </summary>
    internal void UpdateButtonBar()
    {
      // Guards the fixed indexes 0 to 3 below against a bar whose slots are not all created.
      if (m_buttonBar.Count < m_buttonBarCount)
      {
        return;
      }

      // Chat counts as possible when there is a peer Jabber id or any conference participant has
      // one, and instant messaging is allowed on the server.
      List<string> conferencePeerJabberIds = m_callWidget.GetConferencePeerJabberIds();

      bool isChatSupported = (string.IsNullOrEmpty(LastCallEventParams.PeerJabberId) == false
        || conferencePeerJabberIds.Count > 0
      ) && m_serverConnection.IsInstantMessagingAllowed;

      // Video counts only for a connected call with negotiated video while the soft phone is
      // registered; either chat or video makes the collaboration slot visible.
      bool isVideoActive = m_serverConnection.PhoneClient.IsSoftPhoneRegistered
        && LastCallEventParams.CallState == UccCallState.CallStateConnected
        && LastCallEventParams.VideoNegotiated;

      bool isCollaborationSupported = isChatSupported || isVideoActive;
      // True for the main call of a consultation pair: it is not itself the consultation call but
      // points to one, so connected calls in that state offer transfer and conference with the
      // consultation call instead of starting a new consult or conference.
      bool isConsultationCall = !LastCallEventParams.IsConsultationCall
        && !string.IsNullOrEmpty(LastCallEventParams.ReferenceCallForConsultation);

      // Any open menu belongs to the old button set, so it is closed and every pop-up flag cleared
      // before slots are reassigned.
      HidePopUp();
      ResetPopUpVisibleFlag();
      // A call carrying a door-line DTMF code only offers the Functions menu; all other slots are
      // emptied and the state switch is skipped.
      if (string.IsNullOrEmpty(LastCallEventParams.DoorlineDtmfCode) == false)
      {
        AssignButtonAction(m_buttonBar[0], CallButtonAction.CallButtonNone);
        AssignButtonAction(m_buttonBar[1], CallButtonAction.CallButtonNone);
        AssignButtonAction(m_buttonBar[2], CallButtonAction.CallButtonNone);
        AssignButtonAction(m_buttonBar[3], CallButtonAction.CallButtonFunctions);
        return;
      }

      // Slot layout by state: 0 is forward/consult/transfer, 1 is voicemail/conference/CCBS, 2 is
      // collaboration when chat or video is possible, 3 is the Functions menu; a parked call
      // offers conference only to a conference admin and has no Functions menu.
      switch (LastCallEventParams.CallState)
      {
        case UccCallState.CallStateRinging:
          AssignButtonAction(m_buttonBar[0], CallButtonAction.CallButtonForward);
          AssignButtonAction(m_buttonBar[1], CallButtonAction.CallButtonVoicebox);
          AssignButtonAction(m_buttonBar[2], isCollaborationSupported ? CallButtonAction.CallButtonCollaboration : CallButtonAction.CallButtonNone);
          AssignButtonAction(m_buttonBar[3], CallButtonAction.CallButtonFunctions);
          break;
        case UccCallState.CallStateConnected:
          AssignButtonAction(m_buttonBar[0], isConsultationCall ? CallButtonAction.CallButtonTransferConsultationCall : CallButtonAction.CallButtonConsult);
          AssignButtonAction(m_buttonBar[1], isConsultationCall ? CallButtonAction.CallButtonConferenceConsultationcall : CallButtonAction.CallButtonConference);
          AssignButtonAction(m_buttonBar[2], isCollaborationSupported ? CallButtonAction.CallButtonCollaboration : CallButtonAction.CallButtonNone);
          AssignButtonAction(m_buttonBar[3], CallButtonAction.CallButtonFunctions);
          break;
        case UccCallState.CallStateParked:
          AssignButtonAction(m_buttonBar[0], CallButtonAction.CallButtonNone);
          AssignButtonAction(m_buttonBar[1], LastCallEventParams.IsConferenceAdmin ? CallButtonAction.CallButtonConference : CallButtonAction.CallButtonNone);
          AssignButtonAction(m_buttonBar[2], isCollaborationSupported ? CallButtonAction.CallButtonCollaboration : CallButtonAction.CallButtonNone);
          AssignButtonAction(m_buttonBar[3], CallButtonAction.CallButtonNone);
          break;
        case UccCallState.CallStateConsult:
          AssignButtonAction(m_buttonBar[0], CallButtonAction.CallButtonTransferConsultationCall);
          AssignButtonAction(m_buttonBar[1], CallButtonAction.CallButtonConferenceConsultationcall);
          AssignButtonAction(m_buttonBar[2], isCollaborationSupported ? CallButtonAction.CallButtonCollaboration : CallButtonAction.CallButtonNone);
          AssignButtonAction(m_buttonBar[3], CallButtonAction.CallButtonFunctions);
          break;
          AssignButtonAction(m_buttonBar[0], CallButtonAction.CallButtonNone);
          AssignButtonAction(m_buttonBar[1], CallButtonAction.CallButtonConferenceConsultationcall);
          AssignButtonAction(m_buttonBar[2], isCollaborationSupported ? CallButtonAction.CallButtonCollaboration : CallButtonAction.CallButtonNone);
          AssignButtonAction(m_buttonBar[3], CallButtonAction.CallButtonFunctions);
          break;
        // Outgoing and ringback calls share one layout; slot 1 offers CCBS only when the server
        // reports the callee busy with CCBS possible.
        case UccCallState.CallStateOutgoing:
        case UccCallState.CallStateRingback:
          AssignButtonAction(m_buttonBar[0], CallButtonAction.CallButtonNone);
          AssignButtonAction(m_buttonBar[1], LastCallEventParams.IsBusyAndCcbsPossible ? CallButtonAction.CallButtonCcbs : CallButtonAction.CallButtonNone);
          AssignButtonAction(m_buttonBar[2], isCollaborationSupported ? CallButtonAction.CallButtonCollaboration : CallButtonAction.CallButtonNone);
          AssignButtonAction(m_buttonBar[3], CallButtonAction.CallButtonFunctions);
          break;
        // Any other state, such as none or hangup, keeps only collaboration and Functions.
        default:
          AssignButtonAction(m_buttonBar[0], CallButtonAction.CallButtonNone);
          AssignButtonAction(m_buttonBar[1], CallButtonAction.CallButtonNone);
          AssignButtonAction(m_buttonBar[2], isCollaborationSupported ? CallButtonAction.CallButtonCollaboration : CallButtonAction.CallButtonNone);
          AssignButtonAction(m_buttonBar[3], CallButtonAction.CallButtonFunctions);
          break;
      }
    }


    /// <summary>
    /// Assigns a action to a specific call button
    /// </summary>
    private void AssignButtonAction(VisualCallButton callButton, CallButtonAction callButtonAction)
    {
      // Each case sets icon, caption, enabled state and Tag together; btn_MouseUp reads the Tag
      // back as the action to perform.
      if (callButton == null)
      {
        return;
      }

      // All icons are rendered at a scaled 16 by 16 pixels, every time the action is assigned.
      Size itemSize = UccSkinManager.UpScaleSize(16, 16);
      switch (callButtonAction)
      {
        case CallButtonAction.CallButtonForward:
          callButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "callm_redirect_normal.svg", itemSize);
          callButton.Caption = UccUtils.GetString("CallManagerPopUpButtonForward");
          // Telephony actions are enabled only with a soft-phone licence; a click on them while
          // disabled is handled in btn_MouseUp, which shows a notice instead.
          callButton.ButtonEnabled = m_hasSoftPhoneLicense;
          callButton.Tag = callButtonAction;
          break;
        case CallButtonAction.CallButtonTransferConsultationCall:
          callButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "callm_transfer_normal.svg", itemSize);
          callButton.Caption = UccUtils.GetString("CallManagerPopUpButtonTransfer");
          callButton.ButtonEnabled = m_hasSoftPhoneLicense;
          callButton.Tag = callButtonAction;
          break;
        case CallButtonAction.CallButtonConsult:
          callButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "callm_query_normal.svg", itemSize);
          callButton.Caption = UccUtils.GetString("CallManagerPopUpButtonConsult");
          callButton.ButtonEnabled = m_hasSoftPhoneLicense;
          callButton.Tag = callButtonAction;
          break;
        case CallButtonAction.CallButtonVoicebox:
          callButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "callm_voicemail_normal.svg", itemSize);
          callButton.Caption = UccUtils.GetString("CallManagerPopUpButtonVoicemail");
          // Voicemail also needs voicemail allowed on the server and at least one mailbox, since
          // AddVoicemailBoxes adds one item per mailbox and an empty list would give an empty
          // menu.
          callButton.ButtonEnabled = m_hasSoftPhoneLicense && m_isVoicemailEnabled
            && (m_mailboxInfos != null) && (m_mailboxInfos.Count > 0);
          callButton.Tag = callButtonAction;
          break;
        case CallButtonAction.CallButtonConference:
        // Both conference actions look the same; they differ only in btn_MouseUp, where the
        // consultation variant conferences directly and the plain one opens a menu.
        case CallButtonAction.CallButtonConferenceConsultationcall:
          callButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "callm_conference_normal.svg", itemSize);
          callButton.Caption = UccUtils.GetString("CallManagerPopUpButtonConference");
          callButton.ButtonEnabled = m_hasSoftPhoneLicense;
          callButton.Tag = callButtonAction;
          break;
        case CallButtonAction.CallButtonCcbs:
          callButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "callm_redial_normal.svg", itemSize);
          callButton.Caption = UccUtils.GetString("CallManagerPopUpButtonCcbs");
          callButton.ButtonEnabled = m_hasSoftPhoneLicense;
          callButton.Tag = callButtonAction;
          break;
        case CallButtonAction.CallButtonCollaboration:
          callButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "callm_collaboration.svg", itemSize);
          callButton.Caption = UccUtils.GetString("CallManagerPopUpButtonCollaboration");
          // Collaboration and Functions are always enabled because their menus filter their own
          // items by licence and call state.
          callButton.ButtonEnabled = true;
          callButton.Tag = callButtonAction;
          break;
        case CallButtonAction.CallButtonFunctions:
          callButton.OverlayBitmap = UccSkinManager.RenderSvg("Common", "button_expand.svg", itemSize);
          callButton.Caption = UccUtils.GetString("CallManagerPopUpButtonFunctions");
          callButton.ButtonEnabled = true;
          callButton.Tag = callButtonAction;
          break;
        // Used for CallButtonNone: the slot is blanked and disabled, and Tag is left as it was, so
        // a click goes into the disabled-button branch of btn_MouseUp and performs no call action.
        default:
          callButton.OverlayBitmap = null;
          callButton.Caption = "";
          callButton.ButtonEnabled = false;
          break;
      }
    }

    #endregion
    // ****************************************************************


    // ****************************************************************
    #region Private Methods for User Functions


    // *************************** Button Methods **********************************


    /// <summary>
    /// Mouseup->Call-Menu-Button Click
    /// </summary>
    private void btn_MouseUp(object sender, MouseEventArgs mouseEvent)
    {
      // Only left-button releases count; anything else leaves an open menu untouched.
      if (mouseEvent == null)
      {
        return;
      }

      if (mouseEvent.Button != MouseButtons.Left)
      {
        return;
      }

      // hide any open menu
      HidePopUp();

      // Requires the exact VisualCallButton type, so a subclass would be ignored as well.
      if(sender.GetType() != typeof(VisualCallButton))
      {
        return;
      }

      VisualCallButton visualCallButton = sender as VisualCallButton;
      if (visualCallButton == null)
      {
        return;
      }

      if (visualCallButton.Tag == null)
      {
        return;
      }

      // The Tag must hold a CallButtonAction value, as set by AssignButtonAction; any other type
      // is ignored.
      if (visualCallButton.Tag.GetType() != typeof(CallButtonAction))
      {
        return;
      }

      CallButtonAction buttonAction = (CallButtonAction)visualCallButton.Tag;

      // check for button error
      if (visualCallButton.ButtonEnabled == false)
      {
        // For a disabled button a notice appears only when the soft-phone licence is missing;
        // disabled buttons with a licence do nothing.
        if (m_serverConnection.IsSoftPhoneLicensed == false)
        {
          switch (buttonAction)
          {
            // Voicemail without mailboxes is disabled for that reason, not for the licence, so no
            // notice is shown; otherwise it jumps to the shared notice below.
            case CallButtonAction.CallButtonVoicebox:
              if ((m_mailboxInfos == null) || (m_mailboxInfos.Count == 0))
              {
                break;
              }
              goto case CallButtonAction.CallButtonForward;
            case CallButtonAction.CallButtonForward:
            case CallButtonAction.CallButtonTransferConsultationCall:
            case CallButtonAction.CallButtonConsult:
            case CallButtonAction.CallButtonConference:
              case CallButtonAction.CallButtonConferenceConsultationcall:
            case CallButtonAction.CallButtonCcbs:
              DevExpress.XtraEditors.XtraMessageBox.Show(this, UccUtils.GetString("MessageBasicEditionFeatures"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
              break;
          }
        }
        return;
      }

      // Transfer acts immediately without a menu: on the main call it joins the current call with
      // its consultation partner, on the consultation call it lets the server transfer to the held
      // call; other states do nothing.
      if (buttonAction == CallButtonAction.CallButtonTransferConsultationCall)
      {
        switch (LastCallEventParams.CallState)
        {
          case UccCallState.CallStateConnected:
            // transfer current call to consultation call
            m_serverConnection.Transfer(LastCallEventParams.UciCallId, LastCallEventParams.ReferenceCallForConsultation);
            return;
          case UccCallState.CallStateConsult:
            // transfer consultation call to the call currently on hold
            m_serverConnection.TransferConsultationCall(LastCallEventParams.UciCallId);
            return;
        }
        return;
      }

      // Conference with the consultation call also acts immediately; on the main call it sends
      // both call ids to Conference with an empty room id, on the consultation call it uses the
      // server's consultation-call variant.
      if (buttonAction == CallButtonAction.CallButtonConferenceConsultationcall)
      {
        switch (LastCallEventParams.CallState)
        {
          case UccCallState.CallStateRinging:
          case UccCallState.CallStateOutgoing:
          case UccCallState.CallStateNone:
          case UccCallState.CallStateRingback:
          case UccCallState.CallStateHangup:
            return;
          case UccCallState.CallStateConnected:
            {
              // conference current call with consultation call
              List<string> callIds = new List<string>();
              callIds.Add(LastCallEventParams.UciCallId);
              callIds.Add(LastCallEventParams.ReferenceCallForConsultation);
              m_serverConnection.Conference(callIds, string.Empty);
              return;
            }
          case UccCallState.CallStateConsult:
            // conference consultation call with call currently on hold
           
            m_serverConnection.TransferToConferenceConsultationCall(LastCallEventParams.UciCallId);
            return;
        }
        return;
      }

      // CCBS uses m_uciCallId, the latest id, and opens no menu.
      if (buttonAction == CallButtonAction.CallButtonCcbs)
      {
        m_serverConnection.CCBS(m_uciCallId);
        return;
      }

      // open drop down list with pop up functions
      ShowPopUp(visualCallButton,buttonAction);
    }

    /// <summary>
    /// Opens a call menu list for the given button...
    /// </summary>
    private void ShowPopUp(VisualCallButton callButton, CallButtonAction callButtonAction)
    {
      // The flag marks this button as the owner of the open list; ResetPopUpVisibleFlag clears it
      // when the list closes or the buttons are rebuilt.
      callButton.PopUpVisible = true;

      // The list opens directly below the bar, at its left edge and with its width; the point is
      // converted to screen coordinates when the list is shown.
      Point locationOfVisualPopUp = new Point(0,Height);
      // Items go either into the top part (search box and command items) or the bottom part (busy
      // lamp fields, mailboxes, chat, web links) of the drop-down list.
      List<Control> buttonPanelListItemsTop = new List<Control>();
      List<Control> buttonPanelListItemsBottom = new List<Control>();

      switch (callButtonAction)
      {
        // Forward offers a number search and the user's busy lamp fields, both wired to
        // forwarding.
        case CallButtonAction.CallButtonForward:
          AddSearchBox(buttonPanelListItemsTop,callButtonAction);
          AddBusyLampFields(buttonPanelListItemsBottom,callButtonAction);
          break;
        // Consult offers hold and a number search on top, and below them transfers to other parked
        // calls plus busy lamp fields with the blind-transfer style.
        case CallButtonAction.CallButtonConsult:
          AddHoldCallButton(buttonPanelListItemsTop);
          AddSearchBox(buttonPanelListItemsTop, callButtonAction);
          AddTransferToParkedCallButton(buttonPanelListItemsBottom);
          AddBusyLampFields(buttonPanelListItemsBottom,callButtonAction);
          break;
        case CallButtonAction.CallButtonVoicebox:
          AddVoicemailBoxes(buttonPanelListItemsBottom);
          break;
        case CallButtonAction.CallButtonConference:
          // The conference menu depends on the call state: a connected call gets the full set, a
          // parked one can only rejoin, others get search, leave and busy lamp fields.
          switch (LastCallEventParams.CallState)
          {
            case UccCallState.CallStateConnected:
              AddSearchBox(buttonPanelListItemsTop, callButtonAction);
              if (LastCallEventParams.IsConferenceAdmin)
              {
                AddLeaveConferenceButton(buttonPanelListItemsTop);
              }
              // Scans all active calls for parked calls and for conference rooms where the user is
              // admin, to decide which conference shortcuts make sense.
              List<UccCall> activeCalls = m_serverConnection.GetActiveCalls();
              List<string> parkedCallIDs = new List<string>();
              List<string> consultationCallIDs = new List<string>();
              foreach (UccCall call in activeCalls)
              {
                if (call.CallState == UccCallState.CallStateParked)
                {
                  parkedCallIDs.Add(call.UciCallId);
                }
                if  (string.IsNullOrEmpty(call.ConferenceRoomId) == false && call.IsConferenceAdmin)
                {
                  consultationCallIDs.Add(call.ConferenceRoomId);
                }
              }
              // With no admin room but some parked calls, the current call is added to the parked
              // ones; for example parked A and B plus current C give a button that conferences A,
              // B and C together.
              if (consultationCallIDs.Count == 0 && parkedCallIDs.Count > 0)
              {
                parkedCallIDs.Add(LastCallEventParams.UciCallId);
                AddStartConferenceWithAllCallsButton(buttonPanelListItemsTop, parkedCallIDs);
              }
              // is currently not a conference call -> show option to transfer call into conference
              if (consultationCallIDs.Count == 1 && string.IsNullOrEmpty(LastCallEventParams.ConferenceRoomId))
              {
                AddTransferToConferenceButton(buttonPanelListItemsTop, consultationCallIDs[0]);
              }
              AddStartConferenceButton(buttonPanelListItemsTop);
              AddBusyLampFields(buttonPanelListItemsBottom,callButtonAction);
              break;
            case UccCallState.CallStateParked:
              AddJoinConferenceButton(buttonPanelListItemsTop);
              break;
            default:
              AddSearchBox(buttonPanelListItemsTop, callButtonAction);
              if (LastCallEventParams.IsConferenceAdmin)
              {
                AddLeaveConferenceButton(buttonPanelListItemsTop);
              }
              AddBusyLampFields(buttonPanelListItemsBottom,callButtonAction);
              break;
          }
          break;
        case CallButtonAction.CallButtonCollaboration:
          {
            // Video and screen items need the soft-phone licence and a connected call with
            // negotiated video.
            if (m_serverConnection.IsSoftPhoneLicensed)
            {
              if (LastCallEventParams.CallState == UccCallState.CallStateConnected && LastCallEventParams.VideoNegotiated)
              {
                // While sending video from a screen-capture device the menu offers camera video
                // and stopping the screen; while sending camera video it offers removing video and
                // sharing the screen.
                if (LastCallEventParams.IsTransmittingVideo)
                {
                  if (m_serverConnection.PhoneClient.IsScreenCaptureDevice(LastCallEventParams.VideoCaptureDevice))
                  {
                    AddVideoButton(buttonPanelListItemsTop);
                    AddStopShowScreenButton(buttonPanelListItemsTop);
                  }
                  else
                  {
                    AddRemoveVideoButton(buttonPanelListItemsTop);
                    AddShowScreenButton(buttonPanelListItemsTop);
                  }
                }
                else if (LastCallEventParams.HasLocalSipPhoneCall == true)
                {
                  AddVideoButton(buttonPanelListItemsTop);
                  AddShowScreenButton(buttonPanelListItemsTop);
                }
              }
            }
            // Chat availability is computed again with the same rule as UpdateButtonBar, using the
            // current conference participants.
            List<string> conferencePeerJabberIds = m_callWidget.GetConferencePeerJabberIds();
            bool isChatSupported = (string.IsNullOrEmpty(LastCallEventParams.PeerJabberId) == false
              || conferencePeerJabberIds.Count > 0)
              && m_serverConnection.IsInstantMessagingAllowed;
            if (isChatSupported)
            {
              AddChatBox(buttonPanelListItemsBottom, LastCallEventParams.PeerJabberId, conferencePeerJabberIds);
            }
          }
          break;
        case CallButtonAction.CallButtonFunctions:
          // Monitoring and phone switching apply only to connected calls; the monitor item starts
          // recording when the call is not being recorded and stops it otherwise.
          if (LastCallEventParams.CallState == UccCallState.CallStateConnected)
          {
            AddMonitorCallButton(buttonPanelListItemsTop, !LastCallEventParams.IsRecorder);
            if (m_serverConnection.IsSoftPhoneLicensed)
            {
              AddSwitchPhoneButton(buttonPanelListItemsTop);
            }
          }
          // Parked calls get no address book, e-mail or web-link items.
          if (LastCallEventParams.CallState == UccCallState.CallStateParked || LastCallEventParams.CallState == UccCallState.CallStateParked)
            break;
          // An address book entry needs a peer number without the public access prefix, since that
          // number fills the new contact form.
          if (string.IsNullOrEmpty(LastCallEventParams.PeerNumberWithoutPublicAccessPrefix) == false)
          {
            AddAddressbookEntryButton(buttonPanelListItemsTop);
          }
          AddSendEMailButton(buttonPanelListItemsTop);
          if (m_callResponeUrls != null)
          {
            foreach (UccWebLink callRespons in m_callResponeUrls)
            {
              AddCallResponseUrlButton(buttonPanelListItemsBottom, callRespons);
            }
          }
          break;
      }

      // configure the additional contact search controller parameters
      m_contactSearchController.BlfVisualization = BlfVisualizationType.BlfRegularExpandOverlay;
      switch (callButtonAction)
      {
        case CallButtonAction.CallButtonForward:
          m_contactSearchController.FunctionKeyPressEventHandler = blfKeyPressed_Forward;
          break;
        case CallButtonAction.CallButtonConsult:
          m_contactSearchController.FunctionKeyPressEventHandler = blfKeyPressed_Consult;
          m_contactSearchController.BlfVisualization = BlfVisualizationType.BlfRegularBlindTransferOverlay;
          break;
        case CallButtonAction.CallButtonConference:
          m_contactSearchController.FunctionKeyPressEventHandler = blfKeyPressed_Conference;
          break;
      }

      m_currentCallButtonAction = callButtonAction;

      // open drop down
      m_mainForm.ShowDropDownList(FindForm(), PointToScreen(locationOfVisualPopUp), Width, this, buttonPanelListItemsTop, buttonPanelListItemsBottom, true);
    }


    /// <summary>
    /// Adds a visual call button with given call button action to the list of visual call buttons
    /// </summary>
    private void AddSearchBox(List<Control> listItems, CallButtonAction callButtonAction)
    {
      // Builds a search box for forward, consult or conference and subscribes the handler that
      // matches the action; for other actions the box raises to nothing here.
      if (listItems == null)
      {
        return;
      }

      VisualPopUpItemSearchBox searchBox = new VisualPopUpItemSearchBox(m_barManager);
      searchBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      // The controller keeps this reference to scroll the search box, so it always points at the
      // box of the last opened menu.
      m_contactSearchController.CallButtonSearchBox = searchBox; // for scrolling
      switch (callButtonAction)
      {
        case CallButtonAction.CallButtonForward:
          searchBox.InputConfirmed += searchBox_InputConfirmed_Forward;
          break;
        case CallButtonAction.CallButtonConsult:
          searchBox.InputConfirmed += searchBox_InputConfirmed_Consult;
          break;
        case CallButtonAction.CallButtonConference:
           searchBox.InputConfirmed += searchBox_InputConfirmed_Conference;
          break;
      }

      listItems.Add(searchBox);
    }

    /// <summary>
    /// Adds a visual call button to start a chat with any conference participant
    /// </summary>
    private void AddChatBox(List<Control> listItems, string jabberId, List<string> conferencePeerJabberIds)
    {
      // Adds nothing when instant messaging is not allowed, even if the caller already checked
      // chat support.
      if (m_serverConnection.IsInstantMessagingAllowed == false)
      {
        return;
      }
      if (listItems == null)
      {
        return;
      }

      // The chat box gets the peer Jabber id and the conference participants' ids, and closing the
      // list after confirming is handled by chatBox_InputConfirmed.
      VisualPopUpItemChatBox chatBox = new VisualPopUpItemChatBox(m_serverConnection, m_barManager, m_mainForm, jabberId, conferencePeerJabberIds, m_callWidget);
      chatBox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      chatBox.InputConfirmed += chatBox_InputConfirmed;

      listItems.Add(chatBox);
    }

    /// <summary>
    /// Adds one item per mailbox with the mailbox id in Tag; voxboxButton_Click reads that id back.
    /// A null or empty list adds nothing.
    /// </summary>
    private void AddVoicemailBoxes(List<Control> listItems)
    {
      if (listItems == null)
      {
        return;
      }

      if (m_mailboxInfos == null)
      {
        return;
      }
      if (m_mailboxInfos.Count == 0)
      {
        return;
      }

      foreach (UccMailbox mailboxInfo in m_mailboxInfos)
      {
        VisualPopUpItemButton voiceboxButton = new VisualPopUpItemButton();
        voiceboxButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        voiceboxButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "callm_voicemail_normal.svg", UccSkinManager.UpScaleSize(16, 16));
        voiceboxButton.Caption = mailboxInfo.MailboxName;
        voiceboxButton.Tag = mailboxInfo.MailboxId;

        voiceboxButton.Click += voxboxButton_Click;

        listItems.Add(voiceboxButton);
      }
    }

    /// <summary>
    /// Adds an item that puts the current call on hold, offered in the consult menu before dialling
    /// a consultation target.
    /// </summary>
    private void AddHoldCallButton(List<Control> listItems)
    {
      if (listItems == null)
      {
        return;
      }

      VisualPopUpItemButton holdCallButton = new VisualPopUpItemButton();
      holdCallButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      holdCallButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "icon_popupitem_hold.svg", UccSkinManager.UpScaleSize(16, 16));
      holdCallButton.Caption = UccUtils.GetString("CallManagerPopUpButtonHoldCall");

      holdCallButton.Click += holdCallButton_Click;

      listItems.Add(holdCallButton);
    }

    /// <summary>
    /// Offered to conference admins; the click leaves the room from
    /// LastCallEventParams.ConferenceRoomId, read at click time.
    /// </summary>
    private void AddLeaveConferenceButton(List<Control> listItems)
    {
      if (listItems == null)
      {
        return;
      }

      VisualPopUpItemButton leaveConferenceCallButton= new VisualPopUpItemButton();
      leaveConferenceCallButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      leaveConferenceCallButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "icon_conference_leave.svg", UccSkinManager.UpScaleSize(16, 16));
      leaveConferenceCallButton.Caption = UccUtils.GetString("CallManagerPopUpButtonLeaveConference");

      leaveConferenceCallButton.Click += leaveConferenceCallButton_Click;

      listItems.Add(leaveConferenceCallButton);
    }

    /// <summary>
    /// Offered for parked calls; the click joins the room of LastCallEventParams with an empty
    /// second argument.
    /// </summary>
    private void AddJoinConferenceButton(List<Control> listItems)
    {
      if (listItems == null)
      {
        return;
      }

      VisualPopUpItemButton joinConferenceCallButton = new VisualPopUpItemButton();
      joinConferenceCallButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      joinConferenceCallButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "icon_popupitem_resume.svg", UccSkinManager.UpScaleSize(16, 16));
      joinConferenceCallButton.Caption = UccUtils.GetString("CallManagerPopUpButtonJoinConference");

      joinConferenceCallButton.Click += joinConferenceCallButton_Click;

      listItems.Add(joinConferenceCallButton);
    }

    /// <summary>
    /// The click starts a conference containing only the current call, taken from
    /// LastCallEventParams.
    /// </summary>
    private void AddStartConferenceButton(List<Control> listItems)
    {
      if (listItems == null)
      {
        return;
      }

      VisualPopUpItemButton startConferenceCallButton = new VisualPopUpItemButton();
      startConferenceCallButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      startConferenceCallButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "callm_conference_normal.svg", UccSkinManager.UpScaleSize(16, 16));
      startConferenceCallButton.Caption = UccUtils.GetString("CallManagerPopUpButtonStartConference");

      startConferenceCallButton.Click += startConferenceCallButton_Click;

      listItems.Add(startConferenceCallButton);
    }

    /// <summary>
    /// The call id list is stored in Tag when the menu is built, so the click uses the calls that
    /// were parked at that moment.
    /// </summary>
    private void AddStartConferenceWithAllCallsButton(List<Control> listItems, List<string> callIds)
    {
      if (listItems == null)
      {
        return;
      }

      VisualPopUpItemButton startConferenceWithAllCallsButton = new VisualPopUpItemButton();
      startConferenceWithAllCallsButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      startConferenceWithAllCallsButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "icon_conference_all_parked_calls.svg", UccSkinManager.UpScaleSize(16, 16));
      startConferenceWithAllCallsButton.Caption = UccUtils.GetString("CallManagerPopUpButtonStartConferenceAllCalls");
      startConferenceWithAllCallsButton.Tag = callIds;

      startConferenceWithAllCallsButton.Click += startConferenceCallWithAllCallsButton_Click;

      listItems.Add(startConferenceWithAllCallsButton);
    }

    /// <summary>
    /// The room id goes into Tag; transferToConferenceCallButton_Click moves the current call into
    /// that room.
    /// </summary>
    private void AddTransferToConferenceButton(List<Control> listItems, string conferenceRoom)
    {
      if (listItems == null)
      {
        return;
      }

      VisualPopUpItemButton transferToConferenceCallButton = new VisualPopUpItemButton();
      transferToConferenceCallButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      transferToConferenceCallButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "icon_conference_parked_calls.svg", UccSkinManager.UpScaleSize(16, 16));
      transferToConferenceCallButton.Caption = UccUtils.GetString("CallManagerPopUpButtonTransferToConference");
      transferToConferenceCallButton.Tag = conferenceRoom;

      transferToConferenceCallButton.Click += transferToConferenceCallButton_Click;

      listItems.Add(transferToConferenceCallButton);
    }

    /// <summary>
    /// Adds one transfer item per parked call other than this one; a null or empty active call list
    /// adds nothing.
    /// </summary>
    private void AddTransferToParkedCallButton(List<Control> listItems)
    {
      if (listItems == null)
      {
        return;
      }

      List<UccCall> allActiveCalls = m_serverConnection.GetActiveCalls();
      if (allActiveCalls == null)
      {
        return;
      }
      if (allActiveCalls.Count == 0)
      {
        return;
      }

      foreach (UccCall call in allActiveCalls)
      {
        if (call.CallState == UccCallState.CallStateParked && call.UciCallId != LastCallEventParams.UciCallId)
        {
          AddTransferToParkedCallButton(listItems, call.UciCallId, call.PeerName, call.PeerNumber);
        }
      }
    }

    /// <summary>
    /// The caption is a localized format filled with the peer name, else the peer number, else
    /// "..."; the parked call id goes into Tag for transfereToParkedCallButton_Click.
    /// </summary>
    private void AddTransferToParkedCallButton(List<Control> listItems, string parkedCallId, string peerName, string peerNumber)
    {
      if (listItems == null)
      {
        return;
      }

      VisualPopUpItemButton transferFromConferenceCallButton = new VisualPopUpItemButton();
      transferFromConferenceCallButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      transferFromConferenceCallButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "icon_conference_transfer_to.svg", UccSkinManager.UpScaleSize(16, 16));
      string caption = UccUtils.GetString("CallManagerPopUpButtonTransferToParkedCall");
      if (string.IsNullOrEmpty(peerName) == false)
      {
        transferFromConferenceCallButton.Caption = string.Format(caption, peerName);
      }
      else if (string.IsNullOrEmpty(peerNumber) == false)
      {
        transferFromConferenceCallButton.Caption = string.Format(caption, peerNumber);
      }
      else
      {
       transferFromConferenceCallButton.Caption = string.Format(caption, "...");
      }
      transferFromConferenceCallButton.Tag = parkedCallId;

      transferFromConferenceCallButton.Click += transfereToParkedCallButton_Click;

      listItems.Add(transferFromConferenceCallButton);
    }

    /// <summary>
    /// Adds nothing when call recording is not allowed on the server; startMonitoring only chooses
    /// the start or stop caption, while the click always calls Monitor.
    /// </summary>
    private void AddMonitorCallButton(List<Control> listItems, bool startMonitoring)
    {
      if (listItems == null)
      {
        return;
      }

      if (m_serverConnection.IsCallRecordingAllowed == false)
      {
        return;
      }

      VisualPopUpItemButton monitorCallButton = new VisualPopUpItemButton();
      monitorCallButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      monitorCallButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "icon_popupitem_monitor.svg", UccSkinManager.UpScaleSize(16, 16));
      monitorCallButton.Caption = UccUtils.GetString(startMonitoring ? "CallManagerPopUpButtonStartMonitorCall" : "CallManagerPopUpButtonStopMonitorCall");

      monitorCallButton.Click += monitorCallButton_Click;

      listItems.Add(monitorCallButton);
    }

    /// <summary>
    /// The click builds a subject from the call's peer data and current time and asks the phone
    /// client to create the e-mail.
    /// </summary>
    private void AddSendEMailButton(List<Control> listItems)
    {
      if (listItems == null)
      {
        return;
      }

      VisualPopUpItemButton sendEMailButton = new VisualPopUpItemButton();
      sendEMailButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      sendEMailButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "icon_popupitem_sendmail.svg", UccSkinManager.UpScaleSize(16, 16));
      sendEMailButton.Caption = UccUtils.GetString("MenuBusyLampFieldSendEMail");

      sendEMailButton.Click += sendEMailButton_Click;

      listItems.Add(sendEMailButton);
    }

    /// <summary>
    /// The click opens the main form's contact form prefilled with the peer name and the number
    /// without public access prefix.
    /// </summary>
    private void AddAddressbookEntryButton(List<Control> listItems)
    {
      if (listItems == null)
      {
        return;
      }

      VisualPopUpItemButton addAddressbookEntryButton = new VisualPopUpItemButton();
      addAddressbookEntryButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      addAddressbookEntryButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "icon_popupitem_addressbook.svg", UccSkinManager.UpScaleSize(16, 16));
      addAddressbookEntryButton.Caption = UccUtils.GetString("MenuCallListAddAddressbookEntry");

      addAddressbookEntryButton.Click += addAddressbookEntryButton_Click;

      listItems.Add(addAddressbookEntryButton);
    }

    /// <summary>
    /// Offered only with a soft-phone licence; the click moves the call identified by m_uciCallId
    /// to another phone.
    /// </summary>
    private void AddSwitchPhoneButton(List<Control> listItems)
    {
      if (listItems == null)
      {
        return;
      }

      VisualPopUpItemButton switchPhoneButton = new VisualPopUpItemButton();
      switchPhoneButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      switchPhoneButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "icon_popupitem_switchphone.svg", UccSkinManager.UpScaleSize(16, 16));
      switchPhoneButton.Caption = UccUtils.GetString("CallManagerPopUpButtonSwitchPhone");

      switchPhoneButton.Click += switchPhoneButton_Click;

      listItems.Add(switchPhoneButton);
    }

    /// <summary>
    /// Used both to start video and to switch back from screen sharing to camera video; the click
    /// calls the main form's StartVideo with the current call.
    /// </summary>
    private void AddVideoButton(List<Control> listItems)
    {
      if (listItems == null)
      {
        return;
      }

      VisualPopUpItemButton addVideoButton = new VisualPopUpItemButton();
      addVideoButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      addVideoButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "icon_popupitem_video.svg", UccSkinManager.UpScaleSize(16, 16));
      addVideoButton.Caption = UccUtils.GetString("CallManagerPopUpButtonAddVideo");

      addVideoButton.Click += addVideoButton_Click;

      listItems.Add(addVideoButton);
    }

    private void AddRemoveVideoButton(List<Control> listItems)
    {
      if (listItems == null)
      {
        return;
      }

      VisualPopUpItemButton removeVideoButton = new VisualPopUpItemButton();
      removeVideoButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      removeVideoButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "icon_popupitem_video_stop.svg", UccSkinManager.UpScaleSize(16, 16));
      removeVideoButton.Caption = UccUtils.GetString("CallManagerPopUpButtonRemoveVideo");

      removeVideoButton.Click += removeVideoButton_Click;

      listItems.Add(removeVideoButton);
    }

    /// <summary>
    /// The click starts screen sharing through the main form for the current call.
    /// </summary>
    private void AddShowScreenButton(List<Control> listItems)
    {
      if (listItems == null)
      {
        return;
      }

      VisualPopUpItemButton startScreeningSharingButton = new VisualPopUpItemButton();
      startScreeningSharingButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      startScreeningSharingButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "icon_popupitem_showscreen.svg", UccSkinManager.UpScaleSize(16, 16));
      startScreeningSharingButton.Caption = UccUtils.GetString("CallManagerPopUpButtonAddScreensharing");

      startScreeningSharingButton.Click += addScreensharingButton_Click;

      listItems.Add(startScreeningSharingButton);
    }

    private void AddStopShowScreenButton(List<Control> listItems)
    {
      if (listItems == null)
      {
        return;
      }

      VisualPopUpItemButton stopScreeningSharingButton = new VisualPopUpItemButton();
      stopScreeningSharingButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      stopScreeningSharingButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "icon_popupitem_showscreen_stop.svg", UccSkinManager.UpScaleSize(16, 16));
      stopScreeningSharingButton.Caption = UccUtils.GetString("CallManagerPopUpButtonRemoveScreensharing");

      stopScreeningSharingButton.Click += removeScreensharingButton_Click;

      listItems.Add(stopScreeningSharingButton);
    }

    /// <summary>
    /// The web link object itself goes into Tag, and its Name is the caption;
    /// callResponseUrlButton_Click passes it to the main form.
    /// </summary>
    private void AddCallResponseUrlButton(List<Control> listItems, UccWebLink webLink)
    {
      if (listItems == null)
      {
        return;
      }

      VisualPopUpItemButton callResponseUrlButton = new VisualPopUpItemButton();
      callResponseUrlButton.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      callResponseUrlButton.OverlayBitmap = UccSkinManager.RenderSvg("CallManager", "icon_popupitem_browser.svg", UccSkinManager.UpScaleSize(16, 16));
      callResponseUrlButton.Caption = webLink.Name;
      callResponseUrlButton.Tag = webLink;

      callResponseUrlButton.Click += callResponseUrlButton_Click;

      listItems.Add(callResponseUrlButton);
    }

    /// <summary>
    /// Adds at most 30 busy lamp fields; only keys that AddBusyLampField actually adds count toward
    /// the limit, so skipped keys do not use up places.
    /// </summary>
    private void AddBusyLampFields(List<Control> listItems, CallButtonAction callButtonAction)
    {
      if (listItems == null)
      {
        return;
      }

      List<UccFunctionKey> functionKeys = m_serverConnection.GetFunctionKeys();
      int numberOfVisualBlf = 0;
      foreach (UccFunctionKey functionKey in functionKeys)
      {
        if (AddBusyLampField(functionKey, listItems, callButtonAction))
        {
          numberOfVisualBlf ++;
          if (numberOfVisualBlf >= 30)
          {
            break;
          }
        }
      }
    }

    /// <summary>
    /// Returns true only when a widget was added, so AddBusyLampFields can count visible entries.
    /// </summary>
    private bool AddBusyLampField(UccFunctionKey functionKey, List<Control> listItems, CallButtonAction callButtonAction)
    {
      // The consult menu uses the blind-transfer overlay so the user can choose between a
      // consultation call and a blind transfer per key.
      BlfVisualizationType blfVisualization = BlfVisualizationType.BlfRegularExpandOverlay;
      if (callButtonAction == CallButtonAction.CallButtonConsult)
      {
        blfVisualization = BlfVisualizationType.BlfRegularBlindTransferOverlay;
      }

      if (listItems == null)
      {
        return false;
      }

      WidgetBusyLampField visualBusyLampField = null;

      // Only plain busy lamp fields and the BLF modify feature key become widgets; other key types
      // are skipped.
      switch (functionKey.KeyType)
      {
        case UccFunctionKeyType.TypeBusyLampField:
        case UccFunctionKeyType.BLFModifyfeatureKey:
          visualBusyLampField = new WidgetBusyLampField(functionKey, m_serverConnection, m_mainForm, m_barManager, blfVisualization);
          break;
      }

      if (visualBusyLampField == null)
      {
        return false;
      }

      // Keys for the user's own line, or for the own or peer number of this call, are disposed and
      // skipped, since forwarding or consulting to either end of the call makes no sense.
      if (visualBusyLampField.IsSelfBlf || visualBusyLampField.HasPhoneNumber(LastCallEventParams.OwnNumber) || visualBusyLampField.HasPhoneNumber(LastCallEventParams.PeerNumber))
      {
        visualBusyLampField.Dispose();
        return false;
      }

      // For the three actions the widget's own default key action and double click are suppressed,
      // so only the call-menu handler reacts to a key press.
      switch (callButtonAction)
      {
        case CallButtonAction.CallButtonForward:
          visualBusyLampField.SuppressDefaultKeyPressAction = true;
          visualBusyLampField.SuppressDoubleClick = true;
          visualBusyLampField.FunctionKeyPressed += blfKeyPressed_Forward;
          break;
        case CallButtonAction.CallButtonConsult:
          visualBusyLampField.SuppressDefaultKeyPressAction = true;
          visualBusyLampField.SuppressDoubleClick = true;
          visualBusyLampField.FunctionKeyPressed += blfKeyPressed_Consult;
          break;
        case CallButtonAction.CallButtonConference:
          visualBusyLampField.SuppressDefaultKeyPressAction = true;
          visualBusyLampField.SuppressDoubleClick = true;
          visualBusyLampField.FunctionKeyPressed += blfKeyPressed_Conference;
          break;
      }

      visualBusyLampField.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      listItems.Add(visualBusyLampField);

      // register the callmenu blf for update notwithstanding its visibility
      m_contactSearchController.AddDefaultCallMenuBlfWidget(functionKey.Id, visualBusyLampField);

      return true;
    }

    private void blfKeyPressed_Forward(object sender, EventArgs e)
    {
      WidgetBusyLampField widget = sender as WidgetBusyLampField;
      if (widget == null)
      {
        return;
      }
      UccFunctionKey functionKey = widget.FunctionKey;
      if (functionKey == null)
      {
        return;
      }
      // A plain busy lamp field uses its key Id as the number; the other key type asks the key for
      // its primary phone number.
      string primaryPhoneNumber = functionKey.KeyType == UccFunctionKeyType.TypeBusyLampField ? functionKey.Id : functionKey.GetPrimaryPhoneNumber();
      if (string.IsNullOrEmpty(primaryPhoneNumber))
      {
        return;
      }
      // Forwards the call identified by m_uciCallId, marking the number as coming from the address
      // book.
      m_serverConnection.ForwardEx(m_uciCallId, primaryPhoneNumber, UccPhoneNumberSource.IsFromAddressbook);
    }

    private void blfKeyPressed_Consult(object sender, EventArgs e)
    {
      WidgetBusyLampField widget = sender as WidgetBusyLampField;
      if (widget == null)
      {
        return;
      }
      UccFunctionKey functionKey = widget.FunctionKey;
      if (functionKey == null)
      {
        return;
      }
      string primaryPhoneNumber = functionKey.KeyType == UccFunctionKeyType.TypeBusyLampField ? functionKey.Id : functionKey.GetPrimaryPhoneNumber();
      if (string.IsNullOrEmpty(primaryPhoneNumber))
      {
        return;
      }
      // The blind-transfer overlay decides: a blind transfer request forwards the call, otherwise
      // a consultation call is placed to the number for the current call.
      if (widget.BlindCallTransferRequested)
      {
        m_serverConnection.ForwardEx(m_uciCallId, primaryPhoneNumber, UccPhoneNumberSource.IsFromAddressbook);
      }
      else
      {
        m_serverConnection.PlaceConsultationCallEx(primaryPhoneNumber, m_uciCallId, UccPhoneNumberSource.IsFromAddressbook);
      }
    }

    private void blfKeyPressed_Conference(object sender, EventArgs e)
    {
      WidgetBusyLampField widget = sender as WidgetBusyLampField;
      if (widget == null)
      {
        return;
      }
      UccFunctionKey functionKey = widget.FunctionKey;
      if (functionKey == null)
      {
        return;
      }
      string primaryPhoneNumber = functionKey.KeyType == UccFunctionKeyType.TypeBusyLampField ? functionKey.Id : functionKey.GetPrimaryPhoneNumber();
      if (string.IsNullOrEmpty(primaryPhoneNumber))
      {
        return;
      }
      // Goes through ConferenceWithNumber, which acts only for connected or parked calls.
      ConferenceWithNumber(primaryPhoneNumber, UccPhoneNumberSource.IsFromAddressbook);
    }

    private void searchBox_InputConfirmed_Forward(object sender, EventArgs e)
    {
      SearchBoxEventArgs eventArgs = e as SearchBoxEventArgs;
      if (eventArgs == null)
      {
        return;
      }
      // An empty entry is ignored, so confirming an empty search box does nothing.
      if (string.IsNullOrEmpty(eventArgs.TextInput))
      {
        return;
      }
      m_serverConnection.ForwardEx(m_uciCallId, eventArgs.TextInput, UccPhoneNumberSource.IsFromAddressbook);
    }

    private void chatBox_InputConfirmed(object sender, EventArgs e)
    {
      // Confirming a chat only closes the menu; the chat box sends the message itself.
      HidePopUp();
    }

    private void searchBox_InputConfirmed_Consult(object sender, EventArgs e)
    {
      SearchBoxEventArgs eventArgs = e as SearchBoxEventArgs;
      if (eventArgs == null)
      {
        return;
      }
      if (string.IsNullOrEmpty(eventArgs.TextInput))
      {
        return;
      }
      // Places a consultation call to the typed text for the current call.
      m_serverConnection.PlaceConsultationCallEx(eventArgs.TextInput, m_uciCallId, UccPhoneNumberSource.IsFromAddressbook);
    }

    private void searchBox_InputConfirmed_Conference(object sender, EventArgs e)
    {
      SearchBoxEventArgs eventArgs = e as SearchBoxEventArgs;
      if (eventArgs == null)
      {
        return;
      }
      if (string.IsNullOrEmpty(eventArgs.TextInput))
      {
        return;
      }
      ConferenceWithNumber(eventArgs.TextInput, UccPhoneNumberSource.IsFromAddressbook);
    }

    /// <summary>
    /// Only connected or parked calls place the consultation call to the number, attached to
    /// m_uciCallId; any other state ignores the request.
    /// </summary>
    private void ConferenceWithNumber(string phoneNumber, UccPhoneNumberSource phoneNumberSource)
    {
      switch (LastCallEventParams.CallState)
      {
        case UccCallState.CallStateConnected:
        case UccCallState.CallStateParked:
          m_serverConnection.PlaceConsultationCallEx(phoneNumber, m_uciCallId, phoneNumberSource);
          break;
      }
    }

    /// <summary>
    /// The pop-up items' Click handlers expect MouseEventArgs and accept only the left button;
    /// other event args or buttons leave the menu open.
    /// </summary>
    private void voxboxButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      // The menu is closed before the Tag is checked, so even an item without a mailbox id closes
      // the list.
      HidePopUp();
      
      // check mailbox to call
      VisualPopUpItemButton popupButton = sender as VisualPopUpItemButton;
      if (popupButton == null)
      {
        return;
      }
      if (popupButton.Tag == null)
      {
        return;
      }
      string mailboxId = popupButton.Tag as string;
      if (string.IsNullOrEmpty(mailboxId))
      {
        return;
      }

      // Transfer the call to the voicemail box
      m_serverConnection.TransferToVoicemailBox(m_uciCallId, mailboxId);
    }

    private void holdCallButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      HidePopUp();

      // Holds the call with the latest id from m_uciCallId.
      m_serverConnection.Hold(m_uciCallId);

    }

    private void leaveConferenceCallButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      HidePopUp();
      
      // Leave the conference room
      m_serverConnection.LeaveConference(LastCallEventParams.ConferenceRoomId);
    }

    private void joinConferenceCallButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      HidePopUp();
      
      // Join the conference room
      m_serverConnection.JoinToConference(LastCallEventParams.ConferenceRoomId, string.Empty);
    }

    private void startConferenceCallButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      HidePopUp();
      
      // start a conference with the current call
      List<string> callIds = new List<string>();
      // Starts the conference with one call id and an empty room id.
      callIds.Add(LastCallEventParams.UciCallId);
      m_serverConnection.Conference(callIds, string.Empty);
    }

    private void startConferenceCallWithAllCallsButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      HidePopUp();
      
      // retrieve conference button
      VisualPopUpItemButton popupButton = sender as VisualPopUpItemButton;
      if (popupButton == null)
      {
        return;
      }
      if (popupButton.Tag == null)
      {
        return;
      }
      // The list stored by AddStartConferenceWithAllCallsButton, already containing the parked
      // calls and the current call.
      List<string> callIds = popupButton.Tag as List<string>;

      m_serverConnection.Conference(callIds, string.Empty);
    }

    private void transferToConferenceCallButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      HidePopUp();
      
      // Transfer current call into conference
      VisualPopUpItemButton popupButton = sender as VisualPopUpItemButton;
      if (popupButton == null)
      {
        return;
      }
      if (popupButton.Tag == null)
      {
        return;
      }
      string conferenceRoom = popupButton.Tag as string;
      if (string.IsNullOrEmpty(conferenceRoom))
      {
        return;
      }
      // Moves the current call into the room id stored in the item's Tag.
      m_serverConnection.TransferToConference(conferenceRoom, LastCallEventParams.UciCallId);
    }

    private void transfereToParkedCallButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      HidePopUp();
      
      // get conference call
      VisualPopUpItemButton popupButton = sender as VisualPopUpItemButton;
      if (popupButton == null)
      {
        return;
      }
      if (popupButton.Tag == null)
      {
        return;
      }
      string callId = popupButton.Tag as string;
      if (string.IsNullOrEmpty(callId))
      {
        return;
      }
      
      // current / consultation call
      m_serverConnection.Transfer(LastCallEventParams.UciCallId, callId);
    }

    private void monitorCallButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      HidePopUp();
      
      // The same call toggles recording; the menu caption told the user whether it would start or
      // stop.
      m_serverConnection.Monitor(m_uciCallId);
    }

    private void switchPhoneButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      HidePopUp();

      // switch phone on this call
      m_serverConnection.SwitchPhone(m_uciCallId);
    }

    private void addVideoButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      HidePopUp();

      // Video start and stop, and screen sharing start and stop, are handled by the main form with
      // the current call snapshot.
      m_mainForm.StartVideo(LastCallEventParams);
    }

    private void removeVideoButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      HidePopUp();

      m_mainForm.StopVideo(LastCallEventParams);
    }

    private void addScreensharingButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      HidePopUp();

      m_mainForm.StartScreenSharing(LastCallEventParams);
    }

    private void removeScreensharingButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      HidePopUp();

      m_mainForm.StopScreenSharing(LastCallEventParams);
    }

    private void callResponseUrlButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      HidePopUp();

      // check for visual popup button
      VisualPopUpItemButton popupButton = sender as VisualPopUpItemButton;
      if (popupButton == null)
      {
        return;
      }
      // try to get a web link
      if (popupButton.Tag == null)
      {
        return;
      }
      UccWebLink webLink = popupButton.Tag as UccWebLink;
      if (webLink == null)
      {
        return;
      }
      // Passes the current call and the chosen link to the main form, with null as the third
      // argument.
      m_mainForm.TriggerCallUrlAction(LastCallEventParams, webLink, null);
    }

    private void addAddressbookEntryButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      HidePopUp();

      // The number without public access prefix is used so the saved contact holds the plain
      // number.
      m_mainForm.ShowCreateContactForm(ParentForm, string.Empty, LastCallEventParams.PeerName, LastCallEventParams.PeerNumberWithoutPublicAccessPrefix, string.Empty);
    }

    private void sendEMailButton_Click(object sender, EventArgs e)
    {
      MouseEventArgs mouseEventArgs = e as MouseEventArgs;
      if (mouseEventArgs == null)
      {
        return;
      }
      if (mouseEventArgs.Button != MouseButtons.Left)
      {
        return;
      }

      HidePopUp();

      // Prepare subject for new e-mail
      string eMailSubject;
      string peerName = LastCallEventParams.PeerName;
      string peerNumber = LastCallEventParams.PeerNumber;
      // A name counts only when it is set and differs from the number, so a peer whose name
      // repeats the number gets the short subject.
      bool peerNameIsSet = (string.IsNullOrEmpty(peerName) == false) && (peerName != peerNumber);
      // The "f" format gives the long date and short time of the current culture at the moment of
      // the click, not of the call start.
      string callTimeStamp = DateTime.Now.ToString("f");
      if (LastCallEventParams.IsCaller)
      {
        eMailSubject = UccUtils.GetString(peerNameIsSet ? "CallListEmailSubjectLongOutbound" : "CallListEmailSubjectOutbound");
      }
      else
      {
        eMailSubject = UccUtils.GetString(peerNameIsSet ? "CallListEmailSubjectLongInbound" : "CallListEmailSubjectInbound");
      }
      // Example: with name set the long format is filled with name, number and time; without it
      // the short format gets number and time, so the two resource strings need matching
      // placeholders.
      string formattedEMailsubject = peerNameIsSet ? string.Format(eMailSubject, peerName, peerNumber, callTimeStamp) : string.Format(eMailSubject, peerNumber, callTimeStamp);

      // create new e-mail via sip-phone using the correct subject...
      m_serverConnection.PhoneClient.SendEMail(string.Empty, formattedEMailsubject, formattedEMailsubject);
    }

    /// <summary>
    /// Closes any open drop down list
    /// </summary>
    private void HidePopUp()
    {
      // The main form receives this bar as owner when closing the drop-down list.
      m_mainForm.CloseDropDownList(this);
    }

    #endregion
    // ****************************************************************


    // ****************************************************************
    #region Private Methods for Visual Appearance


    /// <summary>
    /// Disables all call buttons of the visual call button bar
    /// </summary>
    private void DisableAllButtons()
    {
      // Used only in the constructor, before any action is assigned.
      foreach (VisualCallButton visualButton in m_buttonBar)
      {
        visualButton.ButtonEnabled = false;
      }
    }


    /// <summary>
    /// Resets the popup flag for all visual buttons
    /// </summary>
    private void ResetPopUpVisibleFlag()
    {
      // Clears the owner flag on every slot, since the bar does not track which slot opened the
      // list.
      foreach (VisualCallButton visualButton in m_buttonBar)
      {
        visualButton.PopUpVisible = false;
      }
    }


    /// <summary>
    /// Draws the flat button background
    /// </summary>
    private void DrawBackground()
    {
      // Creating a bitmap with a zero width or height throws, for example before the control has a
      // size; the catch then leaves the old background in place.
      try
      {
        Size currentSize = ClientSize;
        Color backColor = m_overlayFormat.BackColor;
        // Paints a client-sized bitmap in the skin's back colour; the buttons draw on top of it.
        Bitmap background = new Bitmap(currentSize.Width, currentSize.Height);

        using (Graphics graphics = Graphics.FromImage(background))
        {
          Brush brush = UccSkinManager.GetSolidColorBrush(backColor);
          graphics.SmoothingMode = SmoothingMode.None;
          Rectangle clientRect = new Rectangle(0, 0, Width, Height);
          graphics.FillRectangle(brush, clientRect);
          graphics.SmoothingMode = SmoothingMode.AntiAlias;
        }

        BackgroundImageLayout = ImageLayout.None;
        // The previous bitmap is disposed only after the new one is set, so the control never
        // shows a disposed image.
        Image oldbackground = BackgroundImage;
        BackgroundImage = background;
        if (oldbackground != null)
        {
          oldbackground.Dispose();
          oldbackground = null;
        }
      }
      catch (Exception)
      {
      }
    }

    #endregion
    // ****************************************************************


    // ****************************************************************
    #region Interface Methods for IVisualDropDownListOwner

    /// <summary>
    /// Callback to retrieve the widgets icon
    /// </summary>
    public Image GetPanelIcon()
    {
      // The bar gives the drop-down list no icon and an empty title.
      return null;
    }


    /// <summary>
    /// Callback to retrieve the widgets title
    /// </summary>
    public string GetPanelTitle()
    {
      return string.Empty;
    }


    /// <summary>
    /// Call events are not handled here; call changes arrive through UpdateCallState.
    /// </summary>
    public void OnUccEvent(UccEventBase uccEvent)
    {
    }


    /// <summary>
    /// Callback used by the main form whenever the drop down list is closed
    /// </summary>
    public void DropDownListClosed()
    {
      // The main form can close the list after the bar was disposed, when the controller is gone
      // and its buttons list is null.
      if (IsDisposed)
      {
        return;
      }
      try
      {
        // The controller is told first so it can release the menu's search box and widgets, then
        // all owner flags are cleared.
        m_contactSearchController.DropDownListClosed();
        // reset popup visible flag for any call button
        ResetPopUpVisibleFlag();
      }
      catch (Exception exception)
      {
        // Errors are logged and swallowed so closing the list never fails for the main form.
        m_logger.ErrorException("Caught exception on resetting PopUpVisible flag", exception);
      }
    }

    #endregion
    // ****************************************************************
  }
}
