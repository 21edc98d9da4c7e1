using DevExpress.XtraBars;
using System;

namespace UcClient
{
    partial class FormMain
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            DevExpress.Utils.Controls.SnapOptions snapOptions = new DevExpress.Utils.Controls.SnapOptions();
            UcClient.Properties.Settings settings = new UcClient.Properties.Settings();
            this.defaultLookAndFeel = new DevExpress.LookAndFeel.DefaultLookAndFeel(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barToolbar = new DevExpress.XtraBars.Bar();
            this.barMainMenu = new DevExpress.XtraBars.Bar();
            this.barSubItemCyteren = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemSettings = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemLogin = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemLogout = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemQuit = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemView = new DevExpress.XtraBars.BarSubItem();
            this.barCheckItemCallManager = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemAddressbook = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemChatPanel = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemChatHistory = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonItemChatRooms = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItemFunctionKeys = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemRedirections = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemIFmc = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemConferences = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemIQueue = new DevExpress.XtraBars.BarCheckItem();
            this.barSubItemIQueue = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemStartVideoMeeting = new DevExpress.XtraBars.BarButtonItem();
            this.barCheckItemCallList = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemVoicemails = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemFaxList = new DevExpress.XtraBars.BarCheckItem();
            this.barSubItemFavorites = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemAdvancedView = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemHelp = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemRequestSoftPhoneLicense = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemDownloadDocu = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemCheckForUpdate = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemLogging = new DevExpress.XtraBars.BarSubItem();
            this.barButtonItemErrorLogging = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemStandardLogging = new DevExpress.XtraBars.BarCheckItem();
            this.barCheckItemDebugLogging = new DevExpress.XtraBars.BarCheckItem();
            this.barButtonItemSendLogFiles = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSoundTest = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemAbout = new DevExpress.XtraBars.BarButtonItem();
            this.barStatusbar = new DevExpress.XtraBars.Bar();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.barButtonItemTrayQuit = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemTrayShow = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemFunctions = new DevExpress.XtraBars.BarSubItem();
            this.barStaticItem1 = new DevExpress.XtraBars.BarStaticItem();
            this.barButtonItemShowWebConfig = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemShowDoorline = new DevExpress.XtraBars.BarButtonItem();
            this.barSubItemSetChatState = new DevExpress.XtraBars.BarSubItem();
            this.notifyIconMain = new System.Windows.Forms.NotifyIcon(this.components);
            this.popupMenuTrayIcon = new DevExpress.XtraBars.PopupMenu(this.components);
            this.widgetQuickAccessBar = new UcClient.WidgetQuickAccessBar();
            this.dockPanelArea = new UcClient.ControlDockPanelArea();
            this.timerDeviceChangedHandler = new System.Windows.Forms.Timer(this.components);
            this.timerSignalNewChatMessages = new System.Windows.Forms.Timer(this.components);
            this.timerGarbageCollector = new System.Windows.Forms.Timer(this.components);
            this.selfDestructTimer = new System.Windows.Forms.Timer(this.components);
            this.launchMinimizedTimer = new System.Windows.Forms.Timer(this.components);
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTrayIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // defaultLookAndFeel
            // 
            this.defaultLookAndFeel.LookAndFeel.SkinName = "The Bezier";
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barToolbar,
            this.barMainMenu,
            this.barStatusbar});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barSubItemCyteren,
            this.barButtonItemQuit,
            this.barButtonItemSettings,
            this.barButtonItemTrayQuit,
            this.barButtonItemTrayShow,
            this.barSubItemFunctions,
            this.barSubItemView,
            this.barSubItemHelp,
            this.barStaticItem1,
            this.barCheckItemCallManager,
            this.barCheckItemFunctionKeys,
            this.barCheckItemCallList,
            this.barCheckItemVoicemails,
            this.barCheckItemFaxList,
            this.barCheckItemChatPanel,
            this.barButtonItemAbout,
            this.barButtonItemShowWebConfig,
            this.barButtonItemShowDoorline,
            this.barSubItemFavorites,
            this.barButtonItemLogin,
            this.barButtonItemLogout,
            this.barButtonItemAdvancedView,
            this.barButtonItemRequestSoftPhoneLicense,
            this.barCheckItemAddressbook,
            this.barButtonItemSendLogFiles,
            this.barButtonItemCheckForUpdate,
            this.barCheckItemChatHistory,
            this.barCheckItemRedirections,
            this.barButtonItemDownloadDocu,
            this.barButtonItemSoundTest,
            this.barButtonItemChatRooms,
            this.barCheckItemIFmc,
            this.barCheckItemConferences,
            this.barSubItemLogging,
            this.barCheckItemStandardLogging,
            this.barCheckItemDebugLogging,
            this.barSubItemSetChatState,
            this.barButtonItemStartVideoMeeting,
            this.barButtonItemErrorLogging,
            this.barCheckItemIQueue,
            this.barSubItemIQueue});
            this.barManager.MainMenu = this.barMainMenu;
            this.barManager.MaxItemId = 54;
            this.barManager.ShowFullMenus = true;
            this.barManager.StatusBar = this.barStatusbar;
            // 
            // barToolbar
            // 
            this.barToolbar.BarName = "Tools";
            this.barToolbar.DockCol = 0;
            this.barToolbar.DockRow = 1;
            this.barToolbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barToolbar.OptionsBar.AllowQuickCustomization = false;
            this.barToolbar.OptionsBar.DisableCustomization = true;
            resources.ApplyResources(this.barToolbar, "barToolbar");
            this.barToolbar.Visible = false;
            // 
            // barMainMenu
            // 
            this.barMainMenu.BarName = "Main menu";
            this.barMainMenu.DockCol = 0;
            this.barMainMenu.DockRow = 0;
            this.barMainMenu.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barMainMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemCyteren),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemView),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemHelp)});
            this.barMainMenu.OptionsBar.AllowQuickCustomization = false;
            this.barMainMenu.OptionsBar.DisableClose = true;
            this.barMainMenu.OptionsBar.DisableCustomization = true;
            this.barMainMenu.OptionsBar.DrawDragBorder = false;
            this.barMainMenu.OptionsBar.MultiLine = true;
            this.barMainMenu.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barMainMenu, "barMainMenu");
            // 
            // barSubItemCyteren
            // 
            resources.ApplyResources(this.barSubItemCyteren, "barSubItemCyteren");
            this.barSubItemCyteren.Id = 0;
            this.barSubItemCyteren.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSettings),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemLogin),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemLogout),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemQuit)});
            this.barSubItemCyteren.Name = "barSubItemCyteren";
            // 
            // barButtonItemSettings
            // 
            resources.ApplyResources(this.barButtonItemSettings, "barButtonItemSettings");
            this.barButtonItemSettings.Id = 2;
            this.barButtonItemSettings.Name = "barButtonItemSettings";
            this.barButtonItemSettings.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSettings_ItemClick);
            // 
            // barButtonItemLogin
            // 
            resources.ApplyResources(this.barButtonItemLogin, "barButtonItemLogin");
            this.barButtonItemLogin.Id = 24;
            this.barButtonItemLogin.Name = "barButtonItemLogin";
            this.barButtonItemLogin.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemLogin_ItemClick);
            // 
            // barButtonItemLogout
            // 
            resources.ApplyResources(this.barButtonItemLogout, "barButtonItemLogout");
            this.barButtonItemLogout.Id = 25;
            this.barButtonItemLogout.Name = "barButtonItemLogout";
            this.barButtonItemLogout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemLogout_ItemClick);
            // 
            // barButtonItemQuit
            // 
            resources.ApplyResources(this.barButtonItemQuit, "barButtonItemQuit");
            this.barButtonItemQuit.Id = 1;
            this.barButtonItemQuit.Name = "barButtonItemQuit";
            this.barButtonItemQuit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemQuit_ItemClick);
            // 
            // barSubItemView
            // 
            resources.ApplyResources(this.barSubItemView, "barSubItemView");
            this.barSubItemView.Id = 6;
            this.barSubItemView.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCallManager),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemAddressbook),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemChatPanel),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemChatHistory),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemChatRooms),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemFunctionKeys),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemIQueue),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemIQueue),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemRedirections),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemIFmc),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemConferences),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStartVideoMeeting),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemCallList),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemVoicemails),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemFaxList),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemFavorites),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAdvancedView)});
            this.barSubItemView.Name = "barSubItemView";
            // 
            // barCheckItemCallManager
            // 
            resources.ApplyResources(this.barCheckItemCallManager, "barCheckItemCallManager");
            this.barCheckItemCallManager.Id = 11;
            this.barCheckItemCallManager.Name = "barCheckItemCallManager";
            this.barCheckItemCallManager.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemCallManager_ItemClick);
            // 
            // barCheckItemAddressbook
            // 
            resources.ApplyResources(this.barCheckItemAddressbook, "barCheckItemAddressbook");
            this.barCheckItemAddressbook.Id = 30;
            this.barCheckItemAddressbook.Name = "barCheckItemAddressbook";
            this.barCheckItemAddressbook.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemAddressbook_ItemClick);
            // 
            // barCheckItemChatPanel
            // 
            resources.ApplyResources(this.barCheckItemChatPanel, "barCheckItemChatPanel");
            this.barCheckItemChatPanel.Id = 16;
            this.barCheckItemChatPanel.Name = "barCheckItemChatPanel";
            this.barCheckItemChatPanel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemChatPanel_ItemClick);
            // 
            // barCheckItemChatHistory
            // 
            resources.ApplyResources(this.barCheckItemChatHistory, "barCheckItemChatHistory");
            this.barCheckItemChatHistory.Id = 33;
            this.barCheckItemChatHistory.Name = "barCheckItemChatHistory";
            this.barCheckItemChatHistory.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemChatHistory_ItemClick);
            // 
            // barButtonItemChatRooms
            // 
            resources.ApplyResources(this.barButtonItemChatRooms, "barButtonItemChatRooms");
            this.barButtonItemChatRooms.Id = 37;
            this.barButtonItemChatRooms.Name = "barButtonItemChatRooms";
            this.barButtonItemChatRooms.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemChatRooms_itemPress);
            // 
            // barCheckItemFunctionKeys
            // 
            resources.ApplyResources(this.barCheckItemFunctionKeys, "barCheckItemFunctionKeys");
            this.barCheckItemFunctionKeys.Id = 12;
            this.barCheckItemFunctionKeys.Name = "barCheckItemFunctionKeys";
            this.barCheckItemFunctionKeys.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemFunctionKeys_ItemClick);
            // 
            // barCheckItemRedirections
            // 
            resources.ApplyResources(this.barCheckItemRedirections, "barCheckItemRedirections");
            this.barCheckItemRedirections.Id = 34;
            this.barCheckItemRedirections.Name = "barCheckItemRedirections";
            this.barCheckItemRedirections.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemRedirections_ItemClick);
            // 
            // barCheckItemIFmc
            // 
            resources.ApplyResources(this.barCheckItemIFmc, "barCheckItemIFmc");
            this.barCheckItemIFmc.Id = 38;
            this.barCheckItemIFmc.Name = "barCheckItemIFmc";
            this.barCheckItemIFmc.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemIFmc_ItemClick);
            // 
            // barCheckItemConferences
            // 
            resources.ApplyResources(this.barCheckItemConferences, "barCheckItemConferences");
            this.barCheckItemConferences.Id = 39;
            this.barCheckItemConferences.Name = "barCheckItemConferences";
            this.barCheckItemConferences.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemConferences_ItemClick);
            // 
            // barCheckItemIQueue
            // 
            resources.ApplyResources(this.barCheckItemIQueue, "barCheckItemIQueue");
            this.barCheckItemIQueue.Enabled = false;
            this.barCheckItemIQueue.Id = 52;
            this.barCheckItemIQueue.Name = "barCheckItemIQueue";
            this.barCheckItemIQueue.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemIQueue_ItemClick);
            // 
            // barSubItemIQueue
            // 
            resources.ApplyResources(this.barSubItemIQueue, "barSubItemIQueue");
            this.barSubItemIQueue.Enabled = false;
            this.barSubItemIQueue.Id = 53;
            this.barSubItemIQueue.Name = "barSubItemIQueue";
            // 
            // barButtonItemStartVideoMeeting
            // 
            resources.ApplyResources(this.barButtonItemStartVideoMeeting, "barButtonItemStartVideoMeeting");
            this.barButtonItemStartVideoMeeting.Id = HOTKEYID_SEARCH_BLF;
            this.barButtonItemStartVideoMeeting.Name = "barButtonItemStartVideoMeeting";
            this.barButtonItemStartVideoMeeting.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemStartVideoMeeting_ItemClick);
            // 
            // barCheckItemCallList
            // 
            resources.ApplyResources(this.barCheckItemCallList, "barCheckItemCallList");
            this.barCheckItemCallList.Id = 13;
            this.barCheckItemCallList.Name = "barCheckItemCallList";
            this.barCheckItemCallList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCallList_ItemClick);
            // 
            // barCheckItemVoicemails
            // 
            resources.ApplyResources(this.barCheckItemVoicemails, "barCheckItemVoicemails");
            this.barCheckItemVoicemails.Id = 14;
            this.barCheckItemVoicemails.Name = "barCheckItemVoicemails";
            this.barCheckItemVoicemails.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemVoicemails_ItemClick);
            // 
            // barCheckItemFaxList
            // 
            resources.ApplyResources(this.barCheckItemFaxList, "barCheckItemFaxList");
            this.barCheckItemFaxList.Id = 15;
            this.barCheckItemFaxList.Name = "barCheckItemFaxList";
            this.barCheckItemFaxList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemFaxList_ItemClick);
            // 
            // barSubItemFavorites
            // 
            resources.ApplyResources(this.barSubItemFavorites, "barSubItemFavorites");
            this.barSubItemFavorites.Id = 21;
            this.barSubItemFavorites.Name = "barSubItemFavorites";
            // 
            // barButtonItemAdvancedView
            // 
            resources.ApplyResources(this.barButtonItemAdvancedView, "barButtonItemAdvancedView");
            this.barButtonItemAdvancedView.Id = 27;
            this.barButtonItemAdvancedView.Name = "barButtonItemAdvancedView";
            this.barButtonItemAdvancedView.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAdvancedView_ItemClick);
            // 
            // barSubItemHelp
            // 
            resources.ApplyResources(this.barSubItemHelp, "barSubItemHelp");
            this.barSubItemHelp.Id = 7;
            this.barSubItemHelp.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRequestSoftPhoneLicense),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemDownloadDocu),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCheckForUpdate),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemLogging),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSendLogFiles),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSoundTest),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemAbout)});
            this.barSubItemHelp.Name = "barSubItemHelp";
            // 
            // barButtonItemRequestSoftPhoneLicense
            // 
            resources.ApplyResources(this.barButtonItemRequestSoftPhoneLicense, "barButtonItemRequestSoftPhoneLicense");
            this.barButtonItemRequestSoftPhoneLicense.Enabled = false;
            this.barButtonItemRequestSoftPhoneLicense.Id = 29;
            this.barButtonItemRequestSoftPhoneLicense.Name = "barButtonItemRequestSoftPhoneLicense";
            this.barButtonItemRequestSoftPhoneLicense.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRequestSoftPhoneLicense_ItemClick);
            // 
            // barButtonItemDownloadDocu
            // 
            resources.ApplyResources(this.barButtonItemDownloadDocu, "barButtonItemDownloadDocu");
            this.barButtonItemDownloadDocu.Id = 35;
            this.barButtonItemDownloadDocu.Name = "barButtonItemDownloadDocu";
            this.barButtonItemDownloadDocu.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemDownloadDocu_ItemClick);
            // 
            // barButtonItemCheckForUpdate
            // 
            resources.ApplyResources(this.barButtonItemCheckForUpdate, "barButtonItemCheckForUpdate");
            this.barButtonItemCheckForUpdate.Id = 32;
            this.barButtonItemCheckForUpdate.Name = "barButtonItemCheckForUpdate";
            this.barButtonItemCheckForUpdate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCheckForUpdate_ItemClick);
            // 
            // barSubItemLogging
            // 
            resources.ApplyResources(this.barSubItemLogging, "barSubItemLogging");
            this.barSubItemLogging.Id = 40;
            this.barSubItemLogging.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemErrorLogging),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemStandardLogging),
            new DevExpress.XtraBars.LinkPersistInfo(this.barCheckItemDebugLogging)});
            this.barSubItemLogging.Name = "barSubItemLogging";
            // 
            // barButtonItemErrorLogging
            // 
            resources.ApplyResources(this.barButtonItemErrorLogging, "barButtonItemErrorLogging");
            this.barButtonItemErrorLogging.Id = 47;
            this.barButtonItemErrorLogging.Name = "barButtonItemErrorLogging";
            this.barButtonItemErrorLogging.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemErrorLogging_ItemClick);
            // 
            // barCheckItemStandardLogging
            // 
            resources.ApplyResources(this.barCheckItemStandardLogging, "barCheckItemStandardLogging");
            this.barCheckItemStandardLogging.Id = 41;
            this.barCheckItemStandardLogging.Name = "barCheckItemStandardLogging";
            this.barCheckItemStandardLogging.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemStandardLogging_ItemClick);
            // 
            // barCheckItemDebugLogging
            // 
            resources.ApplyResources(this.barCheckItemDebugLogging, "barCheckItemDebugLogging");
            this.barCheckItemDebugLogging.Id = HOTKEYID_DIAL_SELECTED_STRING;
            this.barCheckItemDebugLogging.Name = "barCheckItemDebugLogging";
            this.barCheckItemDebugLogging.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barCheckItemDebugLogging_ItemClick);
            // 
            // barButtonItemSendLogFiles
            // 
            resources.ApplyResources(this.barButtonItemSendLogFiles, "barButtonItemSendLogFiles");
            this.barButtonItemSendLogFiles.Id = 31;
            this.barButtonItemSendLogFiles.Name = "barButtonItemSendLogFiles";
            this.barButtonItemSendLogFiles.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonSendLogFiles_ItemClick);
            // 
            // barButtonItemSoundTest
            // 
            resources.ApplyResources(this.barButtonItemSoundTest, "barButtonItemSoundTest");
            this.barButtonItemSoundTest.Id = 36;
            this.barButtonItemSoundTest.Name = "barButtonItemSoundTest";
            this.barButtonItemSoundTest.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSoundTest_ItemClick);
            // 
            // barButtonItemAbout
            // 
            resources.ApplyResources(this.barButtonItemAbout, "barButtonItemAbout");
            this.barButtonItemAbout.Id = 17;
            this.barButtonItemAbout.Name = "barButtonItemAbout";
            this.barButtonItemAbout.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemAbout_ItemClick);
            // 
            // barStatusbar
            // 
            this.barStatusbar.BarName = "Status bar";
            this.barStatusbar.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.barStatusbar.DockCol = 0;
            this.barStatusbar.DockRow = 0;
            this.barStatusbar.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.barStatusbar.OptionsBar.AllowCollapse = true;
            this.barStatusbar.OptionsBar.AllowQuickCustomization = false;
            this.barStatusbar.OptionsBar.DisableClose = true;
            this.barStatusbar.OptionsBar.DisableCustomization = true;
            this.barStatusbar.OptionsBar.DrawDragBorder = false;
            this.barStatusbar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.barStatusbar, "barStatusbar");
            this.barStatusbar.Visible = false;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager;
            // 
            // barButtonItemTrayQuit
            // 
            resources.ApplyResources(this.barButtonItemTrayQuit, "barButtonItemTrayQuit");
            this.barButtonItemTrayQuit.Id = 3;
            this.barButtonItemTrayQuit.Name = "barButtonItemTrayQuit";
            this.barButtonItemTrayQuit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemQuit_ItemClick);
            // 
            // barButtonItemTrayShow
            // 
            resources.ApplyResources(this.barButtonItemTrayShow, "barButtonItemTrayShow");
            this.barButtonItemTrayShow.Id = 4;
            this.barButtonItemTrayShow.Name = "barButtonItemTrayShow";
            this.barButtonItemTrayShow.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemTrayShow_ItemClick);
            // 
            // barSubItemFunctions
            // 
            resources.ApplyResources(this.barSubItemFunctions, "barSubItemFunctions");
            this.barSubItemFunctions.Id = 5;
            this.barSubItemFunctions.Name = "barSubItemFunctions";
            // 
            // barStaticItem1
            // 
            resources.ApplyResources(this.barStaticItem1, "barStaticItem1");
            this.barStaticItem1.Id = 8;
            this.barStaticItem1.Name = "barStaticItem1";
            // 
            // barButtonItemShowWebConfig
            // 
            this.barButtonItemShowWebConfig.Id = 22;
            this.barButtonItemShowWebConfig.Name = "barButtonItemShowWebConfig";
            // 
            // barButtonItemShowDoorline
            // 
            this.barButtonItemShowDoorline.Id = 23;
            this.barButtonItemShowDoorline.Name = "barButtonItemShowDoorline";
            // 
            // barSubItemSetChatState
            // 
            resources.ApplyResources(this.barSubItemSetChatState, "barSubItemSetChatState");
            this.barSubItemSetChatState.Id = HOTKEYID_DIAL_CLIPBOARD_STRING;
            this.barSubItemSetChatState.Name = "barSubItemSetChatState";
            // 
            // notifyIconMain
            // 
            resources.ApplyResources(this.notifyIconMain, "notifyIconMain");
            this.notifyIconMain.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIconMain_MouseDoubleClick);
            this.notifyIconMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.notifyIconMain_MouseUp);
            // 
            // popupMenuTrayIcon
            // 
            this.popupMenuTrayIcon.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemTrayShow),
            new DevExpress.XtraBars.LinkPersistInfo(this.barSubItemSetChatState),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemTrayQuit, true)});
            this.popupMenuTrayIcon.Manager = this.barManager;
            this.popupMenuTrayIcon.Name = "popupMenuTrayIcon";
            // 
            // widgetQuickAccessBar
            // 
            this.widgetQuickAccessBar.BarManager = null;
            resources.ApplyResources(this.widgetQuickAccessBar, "widgetQuickAccessBar");
            this.widgetQuickAccessBar.MainForm = null;
            this.widgetQuickAccessBar.Name = "widgetQuickAccessBar";
            this.widgetQuickAccessBar.ServerConnection = null;
            // 
            // dockPanelArea
            // 
            this.dockPanelArea.Appearance.Options.UseBackColor = true;
            this.dockPanelArea.BarManager = null;
            resources.ApplyResources(this.dockPanelArea, "dockPanelArea");
            this.dockPanelArea.Name = "dockPanelArea";
            // 
            // timerDeviceChangedHandler
            // 
            this.timerDeviceChangedHandler.Interval = 2000;
            this.timerDeviceChangedHandler.Tick += new System.EventHandler(this.timerDeviceChangedHandler_Tick);
            // 
            // timerSignalNewChatMessages
            // 
            this.timerSignalNewChatMessages.Interval = 1000;
            this.timerSignalNewChatMessages.Tick += new System.EventHandler(this.timerSignalNewChatMessages_Tick);
            // 
            // timerGarbageCollector
            // 
            this.timerGarbageCollector.Interval = 60000;
            this.timerGarbageCollector.Tick += new System.EventHandler(this.timerGarbageCollector_Tick);
            // 
            // selfDestructTimer
            // 
            this.selfDestructTimer.Interval = 10000;
            this.selfDestructTimer.Tick += new System.EventHandler(this.OnSelfDestructTimer_Elapsed);
            // 
            // launchMinimizedTimer
            // 
            this.launchMinimizedTimer.Interval = 2000;
            this.launchMinimizedTimer.Tick += new System.EventHandler(this.OnLaunchMinimizedTimer_Elapsed);
            snapOptions.SnapOnMoving = DevExpress.Utils.DefaultBoolean.False;
            snapOptions.SnapOnResizing = DevExpress.Utils.DefaultBoolean.False;
            snapOptions.SnapThreshold = 10;
            snapOptions.SnapToGrid = DevExpress.Utils.DefaultBoolean.True;
            snapOptions.SnapToScreen = DevExpress.Utils.DefaultBoolean.False;
            snapOptions.SnapToSnapForms = DevExpress.Utils.DefaultBoolean.False;
            this.behaviorManager1.SetBehaviors(this, new DevExpress.Utils.Behaviors.Behavior[] {
            DevExpress.Utils.Behaviors.Common.SnapWindowBehavior.Create(typeof(DevExpress.Utils.BehaviorSource.SnapWindowBehaviorSourceForForm), snapOptions)});
            // 
            // FormMain
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.dockPanelArea);
            this.Controls.Add(this.widgetQuickAccessBar);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            settings.AcceptIncomingFilesAutomatically = true;
            settings.AreaCode = "721";
            settings.AutoPresenceAppointmentMessage = "";
            settings.AutoPresenceAwayMessage = "";
            settings.AutoPresenceAwayOnIdle = true;
            settings.AutoPresenceAwayOnLock = true;
            settings.AutoPresenceAwayOnOfficeCalendarBusy = true;
            settings.AutoPresenceAwayOnScreensaver = true;
            settings.AutoPresenceOfflineMessage = "";
            settings.AutoUpdateEnabled = true;
            settings.AutoUpdateIgnoreTillVersion = "";
            settings.WhatsNewShownVersion = "";
            settings.AutoUpdateLastCheckTimestamp = "";
            settings.CallListGroupFilter = "";
            settings.CallListTabIndex = 0;
            settings.CallListTimeFilterIndex = 1;
            settings.ChatPresencePriority = 5;
            settings.CheckIfUccClientIsDefaultImApp = true;
            settings.ColumnWidthAddressbookFirstName = 0;
            settings.ColumnWidthAddressbookLastName = 0;
            settings.ColumnWidthAddressbookThirdColumn = 0;
            settings.ColumnWidthCallerListCalledGroup = 0;
            settings.ColumnWidthCallerListDateTime = 0;
            settings.ColumnWidthCallerListDuration = 0;
            settings.ColumnWidthCallerListName = 0;
            settings.ColumnWidthCallerListNumber = 0;
            settings.ColumnWidthCallerListOwnNumber = 0;
            settings.ColumnWidthExpertModeCategory = 0;
            settings.ColumnWidthExpertModeDefaultValue = 0;
            settings.ColumnWidthExpertModeDescription = 0;
            settings.ColumnWidthExpertModeName = 0;
            settings.ColumnWidthExpertModeStatus = 0;
            settings.ColumnWidthExpertModeValue = 0;
            settings.ColumnWidthFaxListCalledGroup = 0;
            settings.ColumnWidthFaxListDateTime = 0;
            settings.ColumnWidthFaxListName = 0;
            settings.ColumnWidthFaxListNumber = 0;
            settings.ColumnWidthQueueCallListDateTime = 0;
            settings.ColumnWidthQueueCallListName = 0;
            settings.ColumnWidthQueueCallListNumber = 0;
            settings.ColumnWidthQueueCallName = 0;
            settings.ColumnWidthQueueCallNumber = 0;
            settings.ColumnWidthQueueCallTime = 0;
            settings.ColumnWidthQueueCallWaitTime = 0;
            settings.ColumnWidthVoicemailListCalledGroup = 0;
            settings.ColumnWidthVoicemailListDateTime = 0;
            settings.ColumnWidthVoicemailListDuration = 0;
            settings.ColumnWidthVoicemailListName = 0;
            settings.ColumnWidthVoicemailListNumber = 0;
            settings.ConfigureFaxPrinterOnClientStart = true;
            settings.DiagnosticReportingEnabled = true;
            settings.DialClipboardHotkey = 0;
            settings.DialClipboardModifieres = 0;
            settings.DialHokey = 87;
            settings.DialHotkeyModifiers = 6;
            settings.ErrorReportingEnabled = true;
            settings.ErrorReportingPromptedForAllowance = false;
            settings.ExpertModeLocation = new System.Drawing.Point(50, 50);
            settings.ExpertModeSize = new System.Drawing.Size(1000, 622);
            settings.FaxCommitRequired = false;
            settings.FaxListGroupFilter = "";
            settings.FaxListTabIndex = 0;
            settings.FaxListTimeFilter = 1;
            settings.FaxMaxRetryCount = 3;
            settings.FaxParseNumber = false;
            settings.FaxPromptForRetryOnError = true;
            settings.FaxSimultaneousTransmissions = 1;
            settings.FlashWindowOnNewCall = true;
            settings.FlashWindowOnNewChatMessage = true;
            settings.HideWindowAfterCall = false;
            settings.IdleTimeSeconds = 300;
            settings.InternalNumberLength = 3;
            settings.KuandoBusyLightEnabled = false;
            settings.KuandoBusyLightRingingSound = "Quiet";
            settings.KuandoBusyLightRingingVolume = 0;
            settings.LanguageCodeTimeAndDate = "";
            settings.LanguageCodeUI = "";
            settings.LastBasicEditionWarningHostAddress = "";
            settings.LastOwnChatState = 0;
            settings.LastOwnChatStateMessage = "";
            settings.Location = new System.Drawing.Point(50, 50);
            settings.LogAutomaticGainControl = false;
            settings.LogCdr = false;
            settings.LoginID = "";
            settings.LogLevel = 5;
            settings.LogLevelSip = 3;
            settings.LogPresence = false;
            settings.LogRestContent = false;
            settings.LogSipMessages = true;
            settings.LogWriteFullDump = false;
            settings.LogXmpp = false;
            settings.LogXmppMessageBody = false;
            settings.ManualWebPortOverride = "";
            settings.MarkPhonenumbersInChatMessage = true;
            settings.MarkPhonenumbersMinimumDigits = 2;
            settings.MaxCountArchiveFiles = 5;
            settings.MinimizeToTrayIcon = false;
            settings.NatMode = 1;
            settings.NeonStagingJoinMeeting = "";
            settings.NeonStagingStartMeeting = "";
            settings.NetworkHost = "";
            settings.NumberSchemeLanguageCode = "DE";
            settings.Password = "";
            settings.PlayRingingSound = true;
            settings.PlaySoundOnNewChatMessage = true;
            settings.PlaySoundOnNewChatSession = true;
            settings.PlaySoundOnNewFax = true;
            settings.ProtectedPassword = "";
            settings.PublicAccessPrefix = "";
            settings.QabShowDialWidget = true;
            settings.QabShowLogoWidget = true;
            settings.QabShowPanelLabels = true;
            settings.QabShowRedirectionsWidget = true;
            settings.QabShowWindowsWidget = true;
            settings.ReceivedFilesFolder = "";
            settings.RedirectionsListTabIndex = 0;
            settings.SavePassword = false;
            settings.ScreensharingAlwaysUseDefaultMonitor = false;
            settings.ScreensharingDefaultMonitor = "Monitor 1";
            settings.SelectSoftPhoneOnAcceptingCall = false;
            settings.SelectSoftPhoneOnLogin = false;
            settings.SentFilesFolder = "";
            settings.SetLastKnownChatStateAfterLogin = false;
            settings.SettingsKey = "";
            settings.ShowCallManagerPanelOnNewCall = true;
            settings.ShowGraphicalEmoticonsInChatMessage = true;
            settings.ShowPhoneNumberOnBlf = false;
            settings.ShowMissedCallCounter = true;
            settings.ShowCallCounterOwnPhoneNumber = true;
            settings.ShowCallCounterGroups = true;
            settings.ShowPopUpForNewChatMessages = true;
            settings.ShowPopUpForNewChatMessagesDuration = 10;
            settings.ShowWindowOnNewChatMessage = false;
            settings.ShowWindowTopmost = false;
            settings.Size = new System.Drawing.Size(1366, 768);
            settings.SizeDpi = 96;
            settings.SkinName = "CyterenDark";
            settings.SkinZoomPercent = 100;
            settings.SoundFileOnNewChatMessage = "%windir%\\Media\\notify.wav";
            settings.SoundFileOnNewChatSession = "%windir%\\Media\\chimes.wav";
            settings.SoundFileOnNewFax = "%windir%\\Media\\tada.wav";
            settings.SoundFileRinging = "Ringing";
            settings.SoundFileRingingExternal = "Ringing";
            settings.SoundFileRingingInternal = "Ringing";
            settings.StartFullscreen = false;
            settings.StartMinimized = false;
            settings.SuppressChatSoundsWhenDnd = true;
            settings.SuppressChatSoundsWhenUnavailable = false;
            settings.TapiCallerIdFormat = 0;
            settings.TraceLocalAudio = false;
            settings.UciPort = "5222";
            settings.UpgradeSettingsRequired = true;
            settings.UseAutomaticGainControl = false;
            settings.UseDefaultUciPort = true;
            settings.UseDirectXVideo = true;
            settings.UseGlobalLineConfiguration = true;
            settings.UseLocalChatHistory = true;
            settings.UseSoftPhone = false;
            settings.UseSpeexAec = false;
            settings.UseSpeexAgc = false;
            settings.UseSpeexDenoise = false;
            settings.UseWebRtcAec = true;
            settings.VideoAlwaysUseDefaultCamera = false;
            settings.VideoDefaultCamera = "";
            settings.VideoQuality = 0;
            settings.VoicemailListMailboxFilter = "";
            settings.VoicemailListTabIndex = 0;
            settings.VoicemailListTimeFilter = 1;
            settings.SavedJabberIdsToUserFromOpenChats = "";
            settings.SupportParkingCallsViaJabraHeadsetButton = false;
            settings.OpenChatsFromLastSession = true;
            this.DataBindings.Add(new System.Windows.Forms.Binding("Location", settings, "Location", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.DoubleBuffered = true;
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("FormMain.IconOptions.Icon")));
            this.Location = settings.Location;
            this.Name = "FormMain";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.ResizeBegin += new System.EventHandler(this.FormMain_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.FormMain_ResizeEnd);
            this.ClientSizeChanged += new System.EventHandler(this.FormMain_ClientSizeChanged);
            this.SizeChanged += new System.EventHandler(this.FormMain_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenuTrayIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
