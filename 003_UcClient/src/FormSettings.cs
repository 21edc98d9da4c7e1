/*
 * Holds the state and startup wiring of the settings dialog, a DevExpress form whose fields cover
 * the server connection, the own-presence widget, avatar edits, hotkey capture, skin formats and
 * an expert-settings grid. The constructor fills a static list of video quality labels once per
 * process. It then stores its collaborators and builds the controls. Next it places a chat state
 * presets control into its panel and attaches a change/delete popup menu to the avatar button.
 * Finally it forces the expert grid to initialize, sizes its columns and hides the expert mode tab
 * page.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using UccAPI;
using UccSipPhone;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTab;

using UcClient.Properties;
using IO.Swagger.Model;

namespace UcClient
{
    internal partial class FormSettings : DevExpress.XtraEditors.XtraForm
    {
		#region Private definitions
        /// <summary>
        /// Readonly references, so they can be set only here or in the constructor; the constructor
        /// assigns them from its arguments before any control is created.
        /// </summary>
        private readonly UccServerConnection         m_serverConnection;
		private readonly FormMain                     m_mainForm;
        private readonly WidgetOwnPresence            m_widgetOwnPresence;
        /// <summary>
        /// Each dialog instance gets its own auto-provisioning object, created at field
        /// initialization before the constructor body runs.
        /// </summary>
        private readonly UccAutoProvisioning          m_autoprovisioning = new UccAutoProvisioning();
        /// <summary>
        /// Not readonly, so the whole dictionary can be replaced later rather than only filled; it
        /// starts empty.
        /// </summary>
        private Dictionary<string, UccCountryInfo>    m_countryInfos = new Dictionary<string, UccCountryInfo>();
        /// <summary>
        /// Created once per form, and the reference cannot be swapped because the field is
        /// readonly.
        /// </summary>
        private readonly ExpertModeConfigItems        m_expertModeConfigItems = new ExpertModeConfigItems();

        /// <summary>
        /// Internal and not readonly, so code outside this class in the same assembly can replace
        /// the documentation address.
        /// </summary>
        internal string ExpertModeSettingsDocumentationUrl = "https://knowledge.example/x/expert-settings";

        /// <summary>
        /// Assigned in the constructor after InitializeComponent, because the panel that hosts it
        /// exists only from that point.
        /// </summary>
        private ChatStatePresetsControl m_chatStatePresetsControl;
        
        /// <summary>
        /// Only MicrophoneDevices has an explicit initializer, but as fields SpeakersDevices and
        /// RingingDevices also default to null, so all three lists start null until assigned.
        /// </summary>
        internal List<UccSipAudioDevice> MicrophoneDevices = null, SpeakersDevices, RingingDevices;
        /// <summary>
        /// Starts as an empty string rather than null, so an empty value means no new avatar file
        /// has been chosen yet.
        /// </summary>
        private string                         m_newAvatarFilepath = string.Empty;
        private User                           m_user;
        /// <summary>
        /// Separate flag from the file path, so a deletion can be recorded even while no new avatar
        /// path is set.
        /// </summary>
        private bool                           m_avatarDeleted = false;
        /// <summary>
        /// Maps an integer key to a video device; the field is readonly, so the same dictionary
        /// instance lasts for the form's lifetime.
        /// </summary>
        private readonly Dictionary<int, UccSipVideoDevice> m_videoDictionary = new Dictionary<int, UccSipVideoDevice>();
        /// <summary>
        /// Hotkey capture state: the setting being edited plus the last modifier and key entered,
        /// kept as separate Keys values.
        /// </summary>
        private UccHotkeySetting               m_currentEditHotkeySetting;
        private Keys                           m_lastEnteredHotkeyEditModifiers;
        private Keys                           m_lastEnteredHotkeyEditKey;

        // ReSharper disable InconsistentNaming
        private readonly UccSkinFormat         m_formatDefault = UccSkinManager.GetFormat("Default", "Default");
        /// <summary>
        /// Each format is looked up from UccSkinManager by a category and a name when the form is
        /// constructed, so every dialog instance reads the skin formats current at its creation.
        /// </summary>
        private readonly UccSkinFormat         m_emptySpaceFormat = UccSkinManager.GetFormat("Tables", "TableEmptySpace");
        private readonly UccSkinFormat         m_evenRowFormat = UccSkinManager.GetFormat("Tables", "EvenRow");
        private readonly UccSkinFormat         m_oddRowFormat = UccSkinManager.GetFormat("Tables", "OddRow");
        private readonly UccSkinFormat         m_selectedRowFormat = UccSkinManager.GetFormat("Tables", "SelectedRow");
        private readonly UccSkinFormat         m_headerFormat = UccSkinManager.GetFormat("Tables", "Header");
        private readonly UccSkinFormat         m_autoFilterRowFormat = UccSkinManager.GetFormat("Tables", "AutoFilterRow");
        private readonly UccSkinFormat         m_formatTooltip = UccSkinManager.GetFormat("Common", "Tooltip");
        // ReSharper restore InconsistentNaming
        private Font m_fontUserDefinedValueRow, m_fontEditValueColumn, m_fontUserDefinedEditValue, m_fontAutoFilterRow;

        /// <summary>
        /// Editor items held for the form's lifetime; they are created empty here, and their items
        /// are not filled in this code.
        /// </summary>
        private readonly RepositoryItemComboBox m_booleanComboBox = new RepositoryItemComboBox();
        private readonly RepositoryItemComboBox m_stringSelectionComboBox = new RepositoryItemComboBox();

        /// <summary>
        /// Identifier string used for the language that is marked as default.
        /// </summary>
        private const string LanguageIdDefault = "default";

        #endregion

        #region Controls

        private System.ComponentModel.IContainer components;
        private CheckEdit checkEditShowMissedCallCounter;
        private CheckEdit checkEditShowCallCounterOwnPhoneNumber;
        private CheckEdit checkEditShowCallCounterGroups;
        private XtraTabControl xtraTabControlSettings;
        private SimpleButton buttonCancel;
        private SimpleButton simpleButtonOK;
        private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider errorProviderSettings;
        private XtraTabPage xtraTabPageBrowser;
        private ListBoxControl listBoxControlFavorites;
        private LabelControl labelControlFavorites;
        private SimpleButton simpleButtonDeleteFavorite;
        private SimpleButton simpleButtonAddFavorite;
        private SimpleButton simpleButtonEditFavorite;
        private SimpleButton simpleButtonDeleteCallAction;
        private SimpleButton simpleButtonAddCallAction;
        private SimpleButton simpleButtonEditCallAction;
        private ListBoxControl listBoxControlCallActionUrls;
        private LabelControl labelControlCallActions;
        private XtraTabPage xtraTabPageEnableExpertMode;
        private LabelControl labelControlExpertModeHints;
        private XtraTabPage xtraTabPageExpertMode;
        private HyperlinkLabelControl hyperlinkLabelControlExpertModeDocumentation;
        private SimpleButton simpleButtonEnableExpertMode;
        private CheckEdit checkEditAcceptExpertModeRisks;
        private SimpleButton buttonResetAllToDefault;
        private DevExpress.XtraGrid.GridControl gridControlExpertSettings;
        private GridView gridViewExpertSettings;
        private GridColumn columnName;
        private GridColumn columnCategory;
        private GridColumn columnStatus;
        private GridColumn columnType;
        private GridColumn columnDefault;
        private GridColumn columnValue;
        private GridColumn columnDescription;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private XtraTabPage xtraTabPageBasics;
        private XtraTabControl xtraTabControlBasic;
        private XtraTabPage xtraTabPageRegistration;
        private XtraTabPage xtraTabPageDisplay;
        private XtraTabPage xtraTabPageHotkeys;
        private XtraTabPage xtraTabPageTelephony;
        private XtraTabPage xtraTabPageChatAndStatus;
        private XtraTabControl xtraTabControlTelephony;
        private XtraTabPage xtraTabPageSoftPhone;
        private XtraTabPage xtraTabPageAudio;
        private XtraTabPage xtraTabPageRinging;
        private XtraTabPage xtraTabPageCallManager;
        private XtraTabPage xtraTabPageVideo;
        private XtraTabControl xtraTabControlChatAndStatus;
        private XtraTabPage xtraTabPageChat;
        private XtraTabPage xtraTabPageStatus;
        private XtraTabPage xtraTabPageStatusPresets;
        private CheckEdit checkEditUseCyterenAutoUpdate;
        private CheckEdit checkEditAutostart;
        private TextEdit textEditPassword;
        private CheckEdit checkEditSavePassword;
        private TextEdit textEditLoginId;
        private LabelControl labelControlLoginId;
        private LabelControl labelControlNetworkHost;
        private ComboBoxEdit textEditNetworkHost;
        private CheckEdit checkEditSetSoftphoneToPrimaryPhoneOnAcceptingCall;
        private CheckEdit checkEditSetSoftphoneAsPrimaryPhoneOnLogon;
        private CheckEdit checkEditUseSoftPhone;
        private SimpleButton simpleButtonDownSpeaker;
        private SimpleButton simpleButtonRemoveSpeaker;
        private SimpleButton simpleButtonUpSpeaker;
        private SimpleButton simpleButtonDownMicrophone;
        private SimpleButton simpleButtonRemoveMicrophone;
        private SimpleButton simpleButtonUpMicrophone;
        private ListBoxControl listBoxControlSpeakers;
        private ListBoxControl listBoxControlMicrophone;
        private LabelControl labelControlSpeakers;
        private LabelControl labelControlMicrophone;
        private CheckEdit checkEditUseKuandoBusyLight;
        private CheckEdit checkEditPlayRingingSound;
        private SimpleButton simpleButtonDownRinging;
        private SimpleButton simpleButtonRemoveRinging;
        private SimpleButton simpleButtonUpRinging;
        private ListBoxControl listBoxControlRinging;
        private LabelControl labelControlRinging;
        private ComboBoxEdit comboBoxEditVideoQuality;
        private LabelControl labelControlVideoQuality;
        private CheckEdit checkEditShowPhoneNumberOnBlf;
        private ComboBoxEdit comboBoxEditLanguage;
        private LabelControl labelControlLocalization;
        private CheckEdit checkEditShowTopmost;
        private CheckEdit checkEditMinimizeToTrayIcon;
        private CheckEdit checkEditStartMinimized;
        private ComboBoxEdit comboBoxEditSkinSelection;
        private LabelControl labelControlSkinSelection;
        private CheckEdit checkEditShowCallManagerPanelForNewCall;
        private CheckEdit checkEditHideWindowAfterCall;
        private CheckEdit checkEditFlashWindowOnNewCall;
        private SimpleButton simpleButtonClearHotkey;
        private SimpleButton simpleButtonSetHotkey;
        private TextEdit textEditHotkey;
        private LabelControl labelControlHotkey;
        private LabelControl labelControlKeyboardShortcut;
        private ComboBoxEdit comboBoxHotkeyFunction;
        private CheckEdit checkEditShowPopForNewChatMessages;
        private LabelControl labelControlFileTransferTarget;
        private ButtonEdit buttonEditFileTransferTargetDirectory;
        private CheckEdit checkEditPlaySoundForNewChatMessage;
        private CheckEdit checkEditPlaySoundForNewChatSession;
        private CheckEdit checkEditShowWindowOnNewChatMessage;
        private CheckEdit checkEditFlashWindowOnNewChatMessage;
        private CheckEdit checkEditAutoAwayOnOfficeCalendarBusy;
        private CheckEdit checkEditAutoAwayOnLock;
        private CheckEdit checkEditAutoAwayOnScreenSaver;
        private LabelControl labelControlIdleMessage;
        private TextEdit textEditIdleMessage;
        private CheckEdit checkEditAutoAwayOnIdle;
        private CheckEdit checkEditCheckForDefaultImApplicationOnStartup;
        private System.Windows.Forms.Panel panelChatStatusPresets;
        private XtraTabPage xtraTabPageUserProfile;
        private TextEdit textEditProfileFamilyName;
        private TextEdit textEditProfileFirstName;
        private LabelControl labelControlLastName;
        private LabelControl labelControlFirstName;
        private PictBoxButton pictBoxButtonAvatar;
        private LabelControl labelControlEMail;
        private SimpleButton simpleButtonEditAvatar;
        private TextEdit textEditProfileEMail;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private TextEdit textEditConfirmNewPassword;
        private LabelControl labelControl1;
        private TextEdit textEditNewPassword;
        private LabelControl labelControlNewPassword;
        private LabelControl labelControlConfirmPasswordHint;
        private ComboBoxEdit comboBoxEditProfileLanguage;
        private LabelControl labelControlProfileLanguage;
        private LabelControl labelControlOfflineMessage;
        private TextEdit textEditOfflineMessage;
        private LabelControl labelControlStatusAppointment;
        private TextEdit textEditStatusAppointment;
        private SimpleButton simpleButtonResetRingtoneExternal;
        private SimpleButton simpleButtonResetRingtoneInternal;
        private LabelControl labelControlRingtoneExternal;
        private LabelControl labelControlRingtoneInternal;
        private ComboBoxEdit comboBoxEditRingtoneInternal;
        private ComboBoxEdit comboBoxEditRingtoneExternal;
        private CheckEdit checkEditOpenChatsFromLastSession;

        #endregion

        #region Public definitions

        /// <summary>
        /// Starts false and can be set only inside this class; callers outside can only read it.
        /// </summary>
        internal bool UserProfileSavedNeedReLogin { get; private set; } = false;

        internal string Password { get; set; }
        internal UccHotkeySettings HotKeySettings { get; set; }
        internal int DialSelectedNumberHotkey { get; set; }
        internal int DialSelectedNumberHotkeyModifiers { get; set; }
        internal int DialClipboardNumberHotkey { get; set; }
        internal int DialClipboardNumberHotkeyModifiers { get; set; }
        internal bool AutoUpdateViaCyterenCdnInstalled { get; set; }
        /// <summary>
        /// Static, so all dialog instances share one list; the constructor fills it only while it
        /// is empty.
        /// </summary>
        internal static List<string> SupportedVideoQualities = new List<string>();
        internal UccWebLinks WebLinks { get; set; }
        internal UccWebLinks CallActionWebLinks { get; set; }

        #endregion

        #region Constructors

        internal FormSettings(UccServerConnection serverConnection, FormMain mainForm, BarManager barManager, WidgetOwnPresence ownPresenceWidget)
		{
            // The count check makes the fill happen on the first construction only; later dialogs
            // reuse the labels already built.
            if (SupportedVideoQualities.Count == 0)
            {
                // Walks every integer value from 0 up to UccVideoHigh inclusive and adds one label
                // for each, so the list index equals the numeric quality value.
                for (UccVideoQuality i = 0; i <= UccVideoQuality.UccVideoHigh; ++i)
                {
                    // Divides the value returned for the quality by 1024 and appends the unit, so
                    // a returned value of 524288 becomes "512 kbit/s".
                    SupportedVideoQualities.Add(string.Format("{0} kbit/s", UccServerConnection.GetMaxBpsFromVideoQuaility(i) / 1024));
                }
            }

            // These readonly fields must be assigned in the constructor body; they are set before
            // InitializeComponent runs.
            m_mainForm = mainForm;
            m_widgetOwnPresence = ownPresenceWidget;
			m_serverConnection = serverConnection;
            // Creates the controls declared in the Controls region; every later step in this
            // constructor uses those controls and would hit null references if it ran first.
            InitializeComponent();
            // Hands the fully built form to a static helper on FormMain.
            FormMain.ConfigureFormBorder(this);

            // Docked to fill, so the presets control takes the whole panel; it receives the same
            // BarManager that owns the popup menu below.
            m_chatStatePresetsControl = new ChatStatePresetsControl(barManager) { Dock = DockStyle.Fill };
            panelChatStatusPresets.Controls.Add(m_chatStatePresetsControl);
            // One popup menu, owned by the shared BarManager, becomes the avatar button's context
            // menu and receives both avatar items.
            PopupMenu menu = new PopupMenu(barManager);
            pictBoxButtonAvatar.ButtonContextMenu = menu;
            // The caption comes from UccUtils.GetString by resource key, and clicking it runs the
            // edit-avatar handler.
            BarButtonItem barButtonItemFromMenu = new BarButtonItem(barManager, UccUtils.GetString("MenuItemChangeAvatar"));
            barButtonItemFromMenu.ItemClick += OnMenuItemClickEditAvatar;
            menu.AddItem(barButtonItemFromMenu);

            // The local variable is reused for the second item; the first item was already added
            // to the menu, so reassigning the variable does not remove it.
            barButtonItemFromMenu = new BarButtonItem(barManager, UccUtils.GetString("MenuItemDeleteAvatar"));
            barButtonItemFromMenu.ItemClick += OnMenuItemClickDeleteAvatar;
            menu.AddItem(barButtonItemFromMenu);

            // Makes the grid complete its initialization now instead of when it is first shown, so
            // its columns are ready before SetColumnWidths changes their widths.
            gridControlExpertSettings.ForceInitialize();
            SetColumnWidths();
            // The expert mode page starts hidden whatever InitializeComponent set, so it is not
            // visible when the dialog opens.
            xtraTabPageExpertMode.PageVisible = false;
        }

		#endregion
    }
}
