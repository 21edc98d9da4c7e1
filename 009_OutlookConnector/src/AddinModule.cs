/*
 * Hosts an Outlook add-in that builds a docked explorer panel, two inspector subpanes (mail
 * compose and contacts) and a ribbon tab whose split button and menu item both call ShowPanel. On
 * add-in initialization it loads settings from an XML file and configures logging. It then creates
 * the phone number cache and call controller in static fields, applies any configured UI culture
 * and runs the bootstrapper. Finally it writes the settings back and starts filling the phone
 * number cache from the configured folders and address lists. Other code reaches the module
 * through CurrentInstance to read Settings, toggle the panel or store settings.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using AddinExpress.OL;
using System.Runtime.InteropServices;
using System.Reflection;
using Microsoft.Office.Interop.Outlook;
using UccAPI;
using UccNlog;
using NLog;
using OutlookConnector.ViewModels;
using Application = System.Windows.Forms.Application;
using Environment = System.Environment;
using System.Threading;
using System.Drawing;

namespace OutlookConnector
{
	/// <summary>
	/// ADD-IN Express Add-in Module
	/// </summary>
	[GuidAttribute("126F57CF-2B9E-4C5A-A7D6-CABF2D7CBF22")]
	[ProgId("SF.UcClient.OutlookConnector.AddinModule")]
	public class AddinModule : ADXAddinModule
	{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Built once with fixed constructor arguments and shared by every instance through
		/// PhoneNumberConverter.
		/// </summary>
		static private readonly UccPhoneNumberConverter m_phoneNumberConverter =
			new UccPhoneNumberConverter("", "721", "DE", 3);

		/// <summary>
		/// Both static fields stay null until AddinModule_AddinInitialize runs; the controller is
		/// given the same cache instance that is stored here.
		/// </summary>
		internal static CallController m_callController = null;
		internal static PhoneNumberCache m_phoneNumberCache = null;

		private AddinExpress.OL.ADXOlFormsManager adxOlFormsManager1;
		private AddinExpress.OL.ADXOlFormsCollectionItem mainControl;
		private AddinExpress.OL.ADXOlFormsCollectionItem mailInspector;
		private AddinExpress.OL.ADXOlFormsCollectionItem contactInspector;
		private AddinExpress.MSO.ADXRibbonTab adxRibbonTab2;
		private AddinExpress.MSO.ADXRibbonGroup adxRibbonGroup2;
		private AddinExpress.MSO.ADXRibbonSplitButton adxRibbonSplitButton1;
		private AddinExpress.MSO.ADXRibbonMenu adxRibbonMenu1;
		private AddinExpress.MSO.ADXRibbonButton adxRibbonButtonShowPanel;
		private IContainer components;

		private ImageList m_imageList = new ImageList();
		/// <summary>
		/// Used only by StoreSettings; initialization loads and stores through its own local
		/// SettingsStore.
		/// </summary>
		private SettingsStore _settingsStore = new SettingsStore();

		public AddinModule() : base()
		{
			m_imageList.ImageSize = new Size(32, 32);
			// The icon lands at index 0, which InitializeComponent assigns to the split button, so
			// it must be added before that call.
			m_imageList.Images.Add(Properties.Resources.cyteren_icon_32);
			Application.EnableVisualStyles();

			InitializeComponent();
			RegisterForAllUsers = true;
			// Subscribed after InitializeComponent because the forms manager is created there.
			this.adxOlFormsManager1.OnInitialize += AdxOlFormsManager1_OnInitialize;
		}

		private void AdxOlFormsManager1_OnInitialize()
		{
			try
			{
				// Sets the forms manager's non-public instance field currentViewID to -1 through
				// reflection; if the field is missing or the call fails, the exception is
				// swallowed and initialization continues.
				adxOlFormsManager1.GetType().InvokeMember("currentViewID", BindingFlags.SetField | BindingFlags.NonPublic | BindingFlags.Instance, null, adxOlFormsManager1, new object[] { -1 });
			}
			catch (System.Exception) { };
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.adxOlFormsManager1 = new AddinExpress.OL.ADXOlFormsManager(this.components);
			this.mainControl = new AddinExpress.OL.ADXOlFormsCollectionItem(this.components);
			this.mailInspector = new AddinExpress.OL.ADXOlFormsCollectionItem(this.components);
			this.contactInspector = new AddinExpress.OL.ADXOlFormsCollectionItem(this.components);
			this.adxRibbonTab2 = new AddinExpress.MSO.ADXRibbonTab(this.components);
			this.adxRibbonGroup2 = new AddinExpress.MSO.ADXRibbonGroup(this.components);
			this.adxRibbonSplitButton1 = new AddinExpress.MSO.ADXRibbonSplitButton(this.components);
			this.adxRibbonMenu1 = new AddinExpress.MSO.ADXRibbonMenu(this.components);
			this.adxRibbonButtonShowPanel = new AddinExpress.MSO.ADXRibbonButton(this.components);

			// adxOlFormsManager1
			// 
			this.adxOlFormsManager1.Items.Add(this.mainControl);
			this.adxOlFormsManager1.Items.Add(this.mailInspector);
			this.adxOlFormsManager1.Items.Add(this.contactInspector);
			this.adxOlFormsManager1.SetOwner(this);
			// 
			// mainControl
			// 
			this.mainControl.AlwaysShowHeader = true;
			this.mainControl.Cached = AddinExpress.OL.ADXOlCachingStrategy.OneInstanceForAllFolders;
			this.mainControl.CloseButton = true;
			this.mainControl.ExplorerAllowedDropRegions = AddinExpress.OL.ADXOlExplorerAllowedDropRegions.FolderView | AddinExpress.OL.ADXOlExplorerAllowedDropRegions.ReadingPane | AddinExpress.OL.ADXOlExplorerAllowedDropRegions.NavigationPane | AddinExpress.OL.ADXOlExplorerAllowedDropRegions.TodoBar | AddinExpress.OL.ADXOlExplorerAllowedDropRegions.TopSubpane | AddinExpress.OL.ADXOlExplorerAllowedDropRegions.BottomSubpane | AddinExpress.OL.ADXOlExplorerAllowedDropRegions.LeftSubpane | AddinExpress.OL.ADXOlExplorerAllowedDropRegions.RightSubpane | AddinExpress.OL.ADXOlExplorerAllowedDropRegions.DockTop | AddinExpress.OL.ADXOlExplorerAllowedDropRegions.DockBottom | AddinExpress.OL.ADXOlExplorerAllowedDropRegions.DockLeft | AddinExpress.OL.ADXOlExplorerAllowedDropRegions.DockRight | AddinExpress.OL.ADXOlExplorerAllowedDropRegions.BottomReadingPane | AddinExpress.OL.ADXOlExplorerAllowedDropRegions.RightReadingPane | AddinExpress.OL.ADXOlExplorerAllowedDropRegions.BottomNavigationPane | AddinExpress.OL.ADXOlExplorerAllowedDropRegions.BottomTodoBar | AddinExpress.OL.ADXOlExplorerAllowedDropRegions.WebViewPane;
			this.mainControl.ExplorerItemTypes = AddinExpress.OL.ADXOlExplorerItemTypes.olMailItem | AddinExpress.OL.ADXOlExplorerItemTypes.olContactItem;
			this.mainControl.ExplorerLayout = AddinExpress.OL.ADXOlExplorerLayout.DockRight;
			this.mainControl.FormClassName = "OutlookConnector.CyterenForm";
			this.mainControl.IsDragDropAllowed = true;
			this.mainControl.UseOfficeThemeForBackground = true;
			// 
			// mailInspector
			// 
			this.mailInspector.AlwaysShowHeader = true;
			this.mailInspector.FormClassName = "OutlookConnector.InspectorForm";
			this.mailInspector.InspectorAllowedDropRegions = AddinExpress.OL.ADXOlInspectorAllowedDropRegions.BottomSubpane;
			this.mailInspector.InspectorItemTypes = AddinExpress.OL.ADXOlInspectorItemTypes.olMailItem;
			this.mailInspector.InspectorLayout = AddinExpress.OL.ADXOlInspectorLayout.BottomSubpane;
			this.mailInspector.InspectorMode = AddinExpress.OL.ADXOlInspectorMode.Compose;
			this.mailInspector.UseOfficeThemeForBackground = true;
			// 
			// contactInspector
			// 
			this.contactInspector.AlwaysShowHeader = true;
			this.contactInspector.FormClassName = "OutlookConnector.InspectorForm";
			this.contactInspector.InspectorAllowedDropRegions = AddinExpress.OL.ADXOlInspectorAllowedDropRegions.BottomSubpane;
			this.contactInspector.InspectorItemTypes = AddinExpress.OL.ADXOlInspectorItemTypes.olContactItem;
			this.contactInspector.InspectorLayout = AddinExpress.OL.ADXOlInspectorLayout.BottomSubpane;
			this.contactInspector.UseOfficeThemeForBackground = true;

			// 
			// adxRibbonTab2
			// 
			this.adxRibbonTab2.Caption = "CYTEREN";
			this.adxRibbonTab2.Controls.Add(this.adxRibbonGroup2);
			this.adxRibbonTab2.Id = "adxRibbonTab_f2840e777a874c1c87a0f92dbc51136d";
			this.adxRibbonTab2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
			// 
			// adxRibbonGroup2
			// 
			this.adxRibbonGroup2.Controls.Add(this.adxRibbonSplitButton1);
			this.adxRibbonGroup2.Id = "adxRibbonGroup_10f1fd56a3974a78ac48afdfe37bb513";
			this.adxRibbonGroup2.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonGroup2.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
			// 
			// adxRibbonSplitButton1
			// 
			this.adxRibbonSplitButton1.Caption = "CYTEREN";
			this.adxRibbonSplitButton1.Controls.Add(this.adxRibbonMenu1);
			this.adxRibbonSplitButton1.Id = "adxRibbonSplitButton_5c71c5de88944d5c97bde0c526045b00";
			this.adxRibbonSplitButton1.ImageList = m_imageList;
			this.adxRibbonSplitButton1.Image = 0;
			this.adxRibbonSplitButton1.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonSplitButton1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
			this.adxRibbonSplitButton1.Size = AddinExpress.MSO.ADXRibbonXControlSize.Large;
			this.adxRibbonSplitButton1.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonSplitButton1_OnClick);
			// 
			// adxRibbonMenu1
			// 
			this.adxRibbonMenu1.Controls.Add(this.adxRibbonButtonShowPanel);
			this.adxRibbonMenu1.Id = "adxRibbonMenu_81794473e93241918f31d8fc6c712a92";
			this.adxRibbonMenu1.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonMenu1.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
			this.adxRibbonMenu1.ShowCaption = false;
			// 
			// adxRibbonButtonShowPanel
			// 
			this.adxRibbonButtonShowPanel.Caption = "Show Panel";
			this.adxRibbonButtonShowPanel.Id = "adxRibbonButton_8d3a0e46475641a895b363a21f9de25f";
			this.adxRibbonButtonShowPanel.ImageTransparentColor = System.Drawing.Color.Transparent;
			this.adxRibbonButtonShowPanel.Ribbons = AddinExpress.MSO.ADXRibbons.msrOutlookExplorer;
			this.adxRibbonButtonShowPanel.OnClick += new AddinExpress.MSO.ADXRibbonOnAction_EventHandler(this.adxRibbonButton1_OnClick_2);

			// 
			// OutlookConnector
			// 
			this.AddinName = "OutlookConnector";
			this.SupportedApps = AddinExpress.MSO.ADXOfficeHostApp.ohaOutlook;
			this.AddinInitialize += new AddinExpress.MSO.ADXEvents_EventHandler(this.AddinModule_AddinInitialize);
		}
		#endregion

		private void AddinModule_AddinBeginShutdown(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Creates the container lazily, so callers get a non-null container even before
		/// InitializeComponent has run.
		/// </summary>
		public override IContainer GetContainer()
		{
			if (components == null)
				components = new Container();
			return components;
		}

		[ComRegisterFunction()]
		public static void AddinRegister(Type t)
		{
			ADXAddinModule.ADXRegister(t);
		}


		[ComUnregisterFunction()]
		public static void AddinUnregister(Type t)
		{
			ADXAddinModule.ADXUnregister(t);
		}

		public override void UninstallControls()
		{
			base.UninstallControls();
		}

		#region ADX Add-in Module members

		/// <summary>
		/// Yields null when the base instance is not an AddinModule; FormsManager dereferences it
		/// without a check.
		/// </summary>
		public static new AddinModule CurrentInstance => ADXAddinModule.CurrentInstance as AddinModule;

		public static ADXOlFormsManager FormsManager => CurrentInstance.adxOlFormsManager1;

		/// <summary>
		/// Null when the host application is not an Outlook _Application.
		/// </summary>
		public Microsoft.Office.Interop.Outlook._Application OutlookApp => HostApplication as Microsoft.Office.Interop.Outlook._Application;

		public Settings Settings { get; set; }
		public MainControlViewModel MainControlViewModel { get; set; }


		public UccPhoneNumberConverter PhoneNumberConverter => m_phoneNumberConverter;
		#endregion

		private void AddinModule_AddinInitialize(object sender, EventArgs e)
		{
			SettingsStore settingsStore = new SettingsStore();
			// Settings must be loaded first, because logging setup reads MaxCountArchiveFiles and
			// every later step reads Settings.
			Settings = settingsStore.Load("CustomDefaultOutlookSettings.xml");
			NLogConfigurator.Configure("OutlookConnector", true, Settings.MaxCountArchiveFiles);
			// Fatal is the highest level, so these startup lines are written under any level but
			// Off; the configured level is only applied further down.
			logger.Fatal($"----------------------------------------------------------------------------------------------");
			logger.Fatal("Log begin");
			Version version = Assembly.GetExecutingAssembly().GetName().Version;
			string versionString = "v" + version.Major + "." + version.Minor + "." + version.Build + "." + version.Revision;
			logger.Fatal("Version: {0}. Outlook version: {1}", versionString, OutlookApp.Version);
			logger.Fatal("Machine: {0}, User: {1}", System.Environment.MachineName, System.Environment.UserName);
			logger.Fatal("OS: {0}, 64bit OS: {1}, 64bit process: {2}, .NET runtime: {3}", System.Environment.OSVersion,
				System.Environment.Is64BitOperatingSystem, System.Environment.Is64BitProcess, System.Environment.Version);

			// The cache is created before the controller, which takes it as a constructor
			// argument.
			m_phoneNumberCache = new PhoneNumberCache(OutlookApp);
			m_callController = new CallController(m_phoneNumberCache);

			UccNlog.NLogConfigurator.SetLogLevel(Settings.LogLevel);
			var uiCulture = AddinModule.CurrentInstance.Settings.UiCulture;
			logger.Trace("Configured culture: {0}", uiCulture);
			// A null or empty culture leaves the thread's UI culture unchanged. An unknown name
			// makes the CultureInfo constructor throw before any assignment; the error is logged
			// and startup continues.
			if (!string.IsNullOrEmpty(uiCulture))
			{
				try
				{
					OutlookConnectorStrings.Culture = new System.Globalization.CultureInfo(uiCulture);
					System.Threading.Thread.CurrentThread.CurrentUICulture = OutlookConnectorStrings.Culture;
					logger.Info("Change Culture: {0}", OutlookConnectorStrings.Culture.TwoLetterISOLanguageName);
				} catch (System.Exception ex)
				{
					logger.ErrorException("", ex);
				}
			}
			FolderManager folderManager = new FolderManager(OutlookApp);
			Bootstrapper bootstrapper = new Bootstrapper(OutlookApp)
			{
				Settings = Settings,
				FolderManager = folderManager
			};
			bootstrapper.Initialize();
			settingsStore.Store(Settings);

			try
			{
				// Returning here also skips setting the ribbon caption at the end of the method.
				if (AddinModule.CurrentInstance.OutlookApp == null)
				{
					return;
				}
				var mapiFolderCache = new MapiFolderCache();
				mapiFolderCache.Initialize(Settings.SearchFolders, Settings.SearchAddressLists);
				logger.Info("Initialize phone number cache");
				m_phoneNumberCache.InitializePhoneNumberCache(mapiFolderCache, true, false);
				logger.Info("Loading of phone number cache started");

			} catch (System.Exception ex)
			{
				logger.ErrorException("", ex);
			}

			// Runs after the culture is applied, so the caption comes from the chosen culture's
			// resources.
			adxRibbonButtonShowPanel.Caption = OutlookConnectorStrings.RibbonMenuShowPanel;
		}

		/// <summary>
		/// Disabling also sets the default region state to minimized; enabling restores it to
		/// normal.
		/// </summary>
		internal void EnablePanel(bool enable)
		{
			mainControl.Enabled = enable;
			mainControl.DefaultRegionState = enable ? ADXRegionState.Normal : ADXRegionState.Minimized;
		}

		/// <summary>
		/// Reuses an existing CyterenForm if any collection item has one; only when none exists is
		/// the main control applied to the active explorer.
		/// </summary>
		private void ShowPanel()
		{
			// The panel is enabled first so that a restored form or a newly applied control is not
			// disabled. The loop does not stop at the first match, so every item holding a
			// CyterenForm is restored and shown.
			EnablePanel(true);
			bool found = false;
			foreach (var current in adxOlFormsManager1.Items)
			{
				ADXOlFormsCollectionItem adxOlFormsItem = current as ADXOlFormsCollectionItem;
				if (adxOlFormsItem != null)
				{
					ADXOlForm olForm = adxOlFormsItem.GetCurrentForm();
					if (olForm != null && olForm is CyterenForm)
					{
						found = true;
						olForm.RegionState = ADXRegionState.Normal;
						olForm.Show();
					}
				}
			}

			if (found)
			{
				return;
			}

			if (AddinModule.CurrentInstance.OutlookApp == null)
			{
				return;
			}

			Explorer oExplorer = AddinModule.CurrentInstance.OutlookApp.ActiveExplorer();
			if (oExplorer == null)
			{
				// There may be a case where the ActiveExplorer is null,
				// in which case we just return from the click handler
				// because we do not want to show our UI.
				return;
			}
			// Only reached when no item has a CyterenForm and an active explorer exists.
			mainControl.ApplyTo(oExplorer);
		}

		private void adxRibbonButton1_OnClick_2(object sender, IRibbonControl control, bool pressed)
		{
			ShowPanel();
		}

		private void adxRibbonSplitButton1_OnClick(object sender, IRibbonControl control, bool pressed)
		{
			ShowPanel();
		}

		internal void StoreSettings()
		{
			// Writes the current instance's Settings through the field store, not the local store
			// that initialization used.
			_settingsStore.Store(AddinModule.CurrentInstance.Settings);
		}
	}
}
