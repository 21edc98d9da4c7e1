/*
 * Handles the main form's window toggles, the floating drop-down list it hosts for other controls,
 * and the web-link and call-response URL configuration. Each toggle method checks a permission or
 * license on _serverConnection, then adds, shows or closes a dock panel through dockPanelArea. It
 * then calls UpdateWindowMenuCheckState, so the menu check items and the quick-access bar match
 * panel visibility. The drop-down methods share m_dropDownList and m_dropDownListOwner under
 * m_dropDownListLock, and the owner-checked ones act only for the owner recorded by
 * ShowDropDownList. LoadWebLinks fills m_webLinks and m_callActionUrls from XML, the menu and
 * call-state methods consume them, and SaveWebLinks writes both back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraTab;
using UccSettingsUtils;
using System.Linq;
using System.Diagnostics;
using UccAPI;
using UccSipPhone;
using System.Drawing;
using System.Xml.Serialization;
using System.ServiceModel;
using System.Reflection;
using UccWrapper;
using Microsoft.Win32;
using System.ComponentModel;
using CefSharp.WinForms;
using System.Media;
using Newtonsoft.Json;

namespace UcClient
{
	public partial class FormMain : XtraForm, INotifyPropertyChanged
	{
        #region Conference
        /// <summary>
        /// Toggles the conference panel. With no widget yet it creates one through AddPanel;
        /// otherwise it closes a visible panel or re-shows a hidden one. The "conference"
        /// permission is checked before creating or re-showing but not before closing, so the panel
        /// can always be hidden. A permission failure returns early and skips the menu-state
        /// refresh at the end.
        /// </summary>
        public void OnShowConferenceListToggle()
        {
            // A null ConferencesWidget means no conference panel exists yet, so the permission
            // gate runs before AddPanel builds one.
            if (dockPanelArea.ConferencesWidget == null)
            {
                // Check permission
                if (!this._serverConnection.IsPermissionGranted("conference"))
                {
                    #pragma warning disable CA1416 // This call site is reachable on all platforms. 'MessageBox.Show(IWin32Window, string?, string?, MessageBoxButtons, MessageBoxIcon)' is unsupported on: 'ios', 'maccatalyst', 'tvos'
                    XtraMessageBox.Show(this, UccAPI.UccUtils.GetString("MessageMissingPermissionConference"), UccAPI.UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    #pragma warning restore CA1416
                    return;
                }

                AddPanel(WidgetTypes.WidgetConferences);
            }
            else
            {
                // The widget already exists, so the toggle depends only on whether its panel is
                // visible right now.
                if (dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.ConferencesWidget))
                {
                    ClosePanel(WidgetTypes.WidgetConferences);
                }
                else
                {
                    // Check permission
                    if (!this._serverConnection.IsPermissionGranted("conference"))
                    {
                        #pragma warning disable CA1416 // This call site is reachable on all platforms. 'MessageBox.Show(IWin32Window, string?, string?, MessageBoxButtons, MessageBoxIcon)' is unsupported on: 'ios', 'maccatalyst', 'tvos'
                        XtraMessageBox.Show(this, UccAPI.UccUtils.GetString("MessageMissingPermissionConference"), UccAPI.UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        #pragma warning restore CA1416
                        return;
                    }

                    ShowPanel(WidgetTypes.WidgetConferences, true);
                }
            }


            // Reached after any add, show or close, so the menu check marks and quick-access flags
            // reflect the new panel visibility.
            UpdateWindowMenuCheckState();
        }
        #endregion

        /// <summary>
        /// Toggles the i-Queue panel of one group. With no associated queues it only shows a
        /// message. A null groupId or groupName falls back to the first entry of
        /// _associatedQueueSettings, each on its own, so passing only groupId pairs it with the
        /// first entry's name. Closing needs no license, but showing requires IsSoftPhoneLicensed.
        /// </summary>
        public void OnShowIQueueToggle(string groupId = null, string groupName = null)
        {
            if (_associatedQueueSettings.Count <= 0)
            {
                #pragma warning disable CA1416 // This call site is reachable on all platforms. 'MessageBox.Show(IWin32Window, string?, string?, MessageBoxButtons, MessageBoxIcon)' is unsupported on: 'ios', 'maccatalyst', 'tvos'
                XtraMessageBox.Show(this, UccAPI.UccUtils.GetString("MessageMissingAssociatedQueues"), UccAPI.UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                #pragma warning restore CA1416
                return;
            }

            // Select first i-Queue in case group is not specified
            if (groupId == null)
                groupId = this._associatedQueueSettings[0].GroupId;

            // Select first i-Queue in case group is not specified
            if (groupName == null)
                groupName = this._associatedQueueSettings[0].Name;

            // Visibility is looked up per group, so panels of other groups are not affected by
            // this toggle.
            if (dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.GetIQueueWidget(groupId)))
            {
                ClosePanel(WidgetTypes.WidgetIQueue, groupId, false);
            }
            else
            {
                // Check license
                if (!this._serverConnection.IsSoftPhoneLicensed)
                {
                    #pragma warning disable CA1416 // This call site is reachable on all platforms. 'MessageBox.Show(IWin32Window, string?, string?, MessageBoxButtons, MessageBoxIcon)' is unsupported on: 'ios', 'maccatalyst', 'tvos'
                    XtraMessageBox.Show(this, UccAPI.UccUtils.GetString("MessagePremiumEditionLicenseNotGranted"), UccAPI.UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    #pragma warning restore CA1416
                    return;
                }

                // ShowIQueue re-shows this group's existing panel or adds a new one, and true
                // brings the containing form to the front.
                this.ShowIQueue(groupId, groupName, true);
            }

            UpdateWindowMenuCheckState();
        }

        #region Voicemail

        /// <summary>
        /// Same toggle pattern as the conference panel, gated by IsVoicemailAllowed. The check runs
        /// before creating or re-showing the voicemail list, while closing a visible list is always
        /// allowed. A failed check returns before the menu state is refreshed.
        /// </summary>
        public void OnShowVoicemailListToggle()
        {
            // No widget yet, so the panel has to be created through AddPanel after the permission
            // check.
            if (dockPanelArea.VoicemailListWidget == null)
            {
                // Check permission
                if (!this._serverConnection.IsVoicemailAllowed)
                {
                    #pragma warning disable CA1416 // This call site is reachable on all platforms. 'MessageBox.Show(IWin32Window, string?, string?, MessageBoxButtons, MessageBoxIcon)' is unsupported on: 'ios', 'maccatalyst', 'tvos'
                    XtraMessageBox.Show(this, UccAPI.UccUtils.GetString("MessageMissingPermissionVoicemail"), UccAPI.UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    #pragma warning restore CA1416
                    return;
                }

                AddPanel(WidgetTypes.WidgetVoicemailList);
            }
            else
            {
                // The widget exists, so a visible panel is closed and a hidden one is shown again.
                if (dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.VoicemailListWidget))
                {
                    ClosePanel(WidgetTypes.WidgetVoicemailList);
                }
                else
                {
                    // Check permission
                    if (!this._serverConnection.IsVoicemailAllowed)
                    {
                        #pragma warning disable CA1416 // This call site is reachable on all platforms. 'MessageBox.Show(IWin32Window, string?, string?, MessageBoxButtons, MessageBoxIcon)' is unsupported on: 'ios', 'maccatalyst', 'tvos'
                        XtraMessageBox.Show(this, UccAPI.UccUtils.GetString("MessageMissingPermissionVoicemail"), UccAPI.UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        #pragma warning restore CA1416
                        return;
                    }

                    ShowPanel(WidgetTypes.WidgetVoicemailList, true);
                }
            }


            UpdateWindowMenuCheckState();
        }

        #endregion
        #region Call

        /// <summary>
        /// Places the screensharing sidebar at the right edge of a screen, centred vertically in
        /// its working area, then starts a preview for the device and call. The target screen
        /// defaults to the one holding this form. For a screen-capture device it becomes the screen
        /// whose DeviceName equals the device's Driver; if none matches, the default stays.
        /// </summary>
        public void ShowScreensharingSideBar(UccSipVideoDevice uccSipVideoDevice, UccCall uccCall)
        {
            // Hiding first means a sidebar already on screen is repositioned and restarted rather
            // than moved while visible.
            this.m_screensharingSidebar.Hide();
            Screen currentScreen = Screen.FromControl(this);
            if (uccSipVideoDevice.IsScreenCaptureDevice)
            {
                foreach (var screen in Screen.AllScreens)
                {
                    if (screen.DeviceName == uccSipVideoDevice.Driver)
                    {
                        currentScreen = screen;
                        break;
                    }
                }
            }

            // Example: if UpScaleSize returns 50x248 and the working area has Right=1920, Top=0,
            // Height=1040, the sidebar is placed at X=1920-50=1870 and Y=0+(1040-248)/2=396.
            Size sideBarSize = UccSkinManager.UpScaleSize(50, 248, true);
            int menuControlXPosition = currentScreen.WorkingArea.Right - sideBarSize.Width;
            int menuControlYPosition = currentScreen.WorkingArea.Top + (currentScreen.WorkingArea.Height - sideBarSize.Height) / 2;
            this.m_screensharingSidebar.Location = new Point(menuControlXPosition, menuControlYPosition);
            this.m_screensharingSidebar.Size = sideBarSize;
            this.m_screensharingSidebar.ShowExpanded(true);
            this.m_screensharingSidebar.Show();
            this.m_screensharingSidebar.ShowVideoPreview(uccSipVideoDevice, uccCall);
            // The location is assigned again after Show and ShowVideoPreview, so the form ends at
            // the computed position whatever those calls changed.
            this.m_screensharingSidebar.Location = new Point(menuControlXPosition, menuControlYPosition);
        }

        /// <summary>
        /// Reverses ShowScreensharingSideBar: it hides the sidebar, turns off remote control by the
        /// peer through RemoteControlAdapter, then stops the preview.
        /// </summary>
        public void HideScreensharingSideBar()
        {
            this.m_screensharingSidebar.Hide();
            this._serverConnection.RemoteControlAdapter.DisableRemoteControlByPeer();
            this.m_screensharingSidebar.StopPreview();
        }

        #endregion Call

        #region Video Call

        /// <summary>
        /// Passes the peer video window handle, size and jabber id to m_peerVideoForm and shows the
        /// form. Any exception from either call is caught and discarded, so the caller gets no
        /// error signal.
        /// </summary>
        internal void ShowVideoCallPanel(int hWndVideo, int width, int height, string jabberIdPeer)
        {
            try
            {
                this.m_peerVideoForm.ShowVideo(hWndVideo, width, height, jabberIdPeer);
                this.m_peerVideoForm.Show();
            }
            catch (Exception)
            {
            }
        }
		#endregion Video Call

        /// <summary>
        /// Launches the video conference app through m_neonController with an empty argument. When
        /// _neonUpdateId is set, it also clears the update notice on the quick-access bar and
        /// stores the id in settings as LastNeonUpdateId. Exceptions from any step are caught and
        /// discarded.
        /// </summary>
        internal void OnShowVideoConferencePanelClicked()
        {
            try
            {
                m_logger.Trace(string.Empty);
                this.m_neonController.LaunchNeonApp("");

                // With no pending update id there is nothing to clear or store, so the method ends
                // after the launch.
                if (String.IsNullOrEmpty(this._neonUpdateId))
                    return;

                this.RemoveNeonUpdateInfo();
                this.SaveNeonUpdateId();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// An empty string on NeonUpdateInfo is how the quick-access bar's update notice is
        /// cleared.
        /// </summary>
        private void RemoveNeonUpdateInfo()
        {
            this.widgetQuickAccessBar.WindowsWidget.NeonUpdateInfo = string.Empty;
        }

        /// <summary>
        /// Copies _neonUpdateId into the application settings property LastNeonUpdateId.
        /// </summary>
        private void SaveNeonUpdateId()
        {
#pragma warning disable CA1416 // This call site is reachable on all platforms. 'Settings.Default[string]' is unsupported on: 'ios', 'maccatalyst', 'tvos'
            UcClient.Properties.Settings.Default.LastNeonUpdateId = this._neonUpdateId;
#pragma warning restore CA1416
        }

        /// <summary>
        /// Cleans up and hides the peer video form, then refreshes the menu state. All three calls
        /// share one try block, so the refresh is skipped if CleanUp or Hide throws.
        /// </summary>
        public void CloseVideoCallPanel()
        {
            try
            {
                this.m_peerVideoForm.CleanUp();
                this.m_peerVideoForm.Hide();
                UpdateWindowMenuCheckState();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Forwards the close to the call manager widget when one exists, then refreshes the menu
        /// check state. With no call manager only the refresh runs.
        /// </summary>
        internal void OnVideoPanelClosed()
        {
            try
            {
                var callManager = dockPanelArea.CallManagerWidget;
                if (callManager != null)
                {
                    callManager.OnVideoPanelClosed();
                }
                UpdateWindowMenuCheckState();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the i-Queue panel for groupId. A null result from ShowIQueuePanel is treated as
        /// no panel yet, and a new panel is added with the group name.
        /// </summary>
        public XtraUserControl ShowIQueue(string groupId, string groupName, bool bringContainingFormToFront)
        {
            XtraUserControl iQueuePanel = ShowIQueuePanel(groupId, bringContainingFormToFront);
            if (iQueuePanel == null)
            {
                iQueuePanel = AddPanel(WidgetTypes.WidgetIQueue, groupId, groupName);
            }
            return iQueuePanel;
        }

        /// <summary>
        /// Reuses or creates a web browser panel. InitializeChromium runs before the lookup
        /// whenever useChromium is set. This overload passes url as both the url and the default
        /// url.
        /// </summary>
        public XtraUserControl ShowWebBrowser(string url, string contentGuid, string favoriteName, bool suppressScriptErrors, bool allowNavigation, bool useChromium, bool bringContainingFormToFront)
        {
            if (useChromium)
                InitializeChromium();

            XtraUserControl webBrowserPanel = ShowWebBrowserPanel(url, url, contentGuid, suppressScriptErrors, allowNavigation, useChromium, bringContainingFormToFront);
            if (webBrowserPanel == null)
            {
                webBrowserPanel = AddPanel(WidgetTypes.WidgetWebBrowser, url, url, contentGuid, favoriteName, suppressScriptErrors, allowNavigation, useChromium);
            }
            return webBrowserPanel;
        }

        /// <summary>
        /// Same as the shorter overload, but with a separate defaultUrl and an isNewPanel flag that
        /// is true exactly when AddPanel had to create the panel.
        /// </summary>
        public XtraUserControl ShowWebBrowser(string url, string defaultUrl, string contentGuid, string favoriteName, bool suppressScriptErrors, bool allowNavigation, bool useChromium, bool bringContainingFormToFront, out bool isNewPanel)
        {
            if (useChromium)
                InitializeChromium();

            XtraUserControl webBrowserPanel = ShowWebBrowserPanel(url, defaultUrl, contentGuid, suppressScriptErrors, allowNavigation, useChromium, bringContainingFormToFront);
            isNewPanel = webBrowserPanel == null;
            if (webBrowserPanel == null)
            {
                webBrowserPanel = AddPanel(WidgetTypes.WidgetWebBrowser, url, defaultUrl, contentGuid, favoriteName, suppressScriptErrors, allowNavigation, useChromium);
            }

            return webBrowserPanel;
        }

        /// <summary>
        /// Reuses or creates a doorline panel, with isNewPanel true when a new one was added. The
        /// new panel gets url twice and three false flags, in the positions where the web browser
        /// path passes suppressScriptErrors, allowNavigation and useChromium.
        /// </summary>
        public XtraUserControl ShowDoorline(string url, string contentGuid, string favoriteName, out bool isNewPanel, bool bringContainingFormToFront)
        {
            XtraUserControl doorlinePanel = ShowDoorlinePanel(url, contentGuid, bringContainingFormToFront);
            isNewPanel = doorlinePanel == null;
            if (doorlinePanel == null)
            {
                doorlinePanel = AddPanel(WidgetTypes.WidgetDoorline, url, url, contentGuid, favoriteName, false, false, false);
            }

            return doorlinePanel;
        }

        /// <summary>
        /// Shows the about dialog modally and centred on its parent.
        /// </summary>
        public void OnShowAboutDialog()
        {
            Form aboutForm = new FormAboutClient();

            aboutForm.StartPosition = FormStartPosition.CenterParent;
            
            // TopMost is cleared while the modal dialog is open and restored afterwards, so a
            // top-most main window does not cover the about box.
            var tempTopMost = this.TopMost;
            this.TopMost = false;
            
            aboutForm.ShowDialog();
            
            this.TopMost = tempTopMost;
        }

        /// <summary>
        /// Queues UpdateWindowMenuCheckState on the form's UI thread through BeginInvoke and
        /// returns without waiting. This lets code outside the UI thread trigger a refresh.
        /// </summary>
        public void UpdateWindowMenuCheckStateAsync()
        {
            this.BeginInvoke(new MethodInvoker(UpdateWindowMenuCheckState));
        }

        /// <summary>
        /// Sets each window menu check item from dockPanelArea panel visibility and copies most of
        /// the results to matching flags on the quick-access bar's WindowsWidget. ChatHistory has a
        /// menu check item but no quick-access flag. The i-Queue items and the video meeting flag
        /// are handled separately below.
        /// </summary>
        public void UpdateWindowMenuCheckState()
        {
            barCheckItemCallManager.Checked = dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.CallManagerWidget);
            barCheckItemAddressbook.Checked = dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.AddressbookWidget);
            barCheckItemFunctionKeys.Checked = dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.FunctionKeysWidget);
            barCheckItemChatPanel.Checked = dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.ChatPanelWidget);
            barCheckItemChatHistory.Checked = dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.ChatHistoryWidget);
            barCheckItemCallList.Checked = dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.CallListWidget);
            
            barCheckItemVoicemails.Checked = dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.VoicemailListWidget);
            barCheckItemFaxList.Checked = dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.FaxListWidget);
            barCheckItemRedirections.Checked = dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.RedirectionsWidget);
            barCheckItemIFmc.Checked = dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.FmcPhoneListWidget);
            barCheckItemConferences.Checked = dockPanelArea.IsPanelWithWidgetVisible(dockPanelArea.ConferencesWidget);

            this.widgetQuickAccessBar.WindowsWidget.CallManagerPanelActive = barCheckItemCallManager.Checked;
            this.widgetQuickAccessBar.WindowsWidget.AddressbookPanelActive = barCheckItemAddressbook.Checked;
            this.widgetQuickAccessBar.WindowsWidget.FunctionKeysPanelActive = barCheckItemFunctionKeys.Checked;
            this.widgetQuickAccessBar.WindowsWidget.RedirectionsPanelActive = barCheckItemRedirections.Checked;
            this.widgetQuickAccessBar.WindowsWidget.IFmcPanelActive = barCheckItemIFmc.Checked;
            this.widgetQuickAccessBar.WindowsWidget.ChatPanelActive = barCheckItemChatPanel.Checked;
            this.widgetQuickAccessBar.WindowsWidget.CallListPanelActive = barCheckItemCallList.Checked;
            this.widgetQuickAccessBar.WindowsWidget.VoicemailPanelActive = barCheckItemVoicemails.Checked;
            this.widgetQuickAccessBar.WindowsWidget.FaxListPanelActive = barCheckItemFaxList.Checked;
            this.widgetQuickAccessBar.WindowsWidget.ConferencePanelActive = barCheckItemConferences.Checked;

            // Both i-Queue flags are reset first and set only if some group's panel is visible.
            // The single barCheckItemIQueue is checked only when exactly one queue is associated.
            // Each group's own menu item is toggled through ToggleAssociatedBarCheckItem whatever
            // the count.
            this.barCheckItemIQueue.Checked = false;
            this.widgetQuickAccessBar.WindowsWidget.IQueuePanelActive = false;
            foreach (WidgetIQueue iQueueWidget in dockPanelArea.IQueueWidgets)
            {
                bool panelWithExtensionIQueueIsVisible = dockPanelArea.IsPanelWithWidgetVisible(iQueueWidget);

                // Toggle - Menu item "Associated i-Queues"
                this.ToggleAssociatedBarCheckItem(iQueueWidget.GroupId, panelWithExtensionIQueueIsVisible);
                if (panelWithExtensionIQueueIsVisible)
                {
                    if (this._associatedQueueSettings.Count == 1)
                        barCheckItemIQueue.Checked = true;

                    this.widgetQuickAccessBar.WindowsWidget.IQueuePanelActive = true;
                }
            }

            // The video meeting flag is updated only when EnableNeon is set. It is active whenever
            // m_neonController.Status is anything other than NeonIdle.
            if (EnableNeon)
            {
                this.widgetQuickAccessBar.WindowsWidget.VideoMeetingPanelActive = m_neonController.Status != NeonStatus.NeonIdle;
            }
        }

        /// <summary>
        /// Replaces any open drop-down list with a new VisualDropDownList and records owner as
        /// m_dropDownListOwner, which the owner-checked methods compare against. Fixed items go to
        /// the constructor and scrolling items are appended afterwards. A null parentForm means
        /// this form. The list is shown at pos, with manual positioning, owned by parentForm.
        /// </summary>
        public void ShowDropDownList(Form parentForm, Point pos, int width, IVisualDropDownListOwner owner, List<Control> listItemsFixed, List<Control> listItemsScrolling, bool closeOnDeactivate, Control relatedEditBox = null, bool showNoActivate = false)
        {                        
            lock (m_dropDownListLock)
            {                
                // Closes the previous list regardless of its owner, so the new caller takes over
                // ownership.
                this.CloseDropDownList();
                
                if (parentForm == null)
                    parentForm = this;
                
                this.m_dropDownList = new VisualDropDownList(listItemsFixed, closeOnDeactivate, relatedEditBox, showNoActivate, barManager);
                this.m_dropDownList.Width = width;
                this.m_dropDownList.DropDownListOwner = owner;
                
                this.m_dropDownListOwner = owner;
                
                // false appends the items at the end, the same flag that
                // AddScrollingListItemsToDropDownList passes as insertAtFirstPosition.
                this.m_dropDownList.AddListItems(listItemsScrolling, false);
                
                this.m_dropDownList.StartPosition = FormStartPosition.Manual;
                this.m_dropDownList.Location = pos;
                this.m_dropDownList.Show(parentForm);
            }
        }
        
        /// <summary>
        /// Clears the scrolling items only when owner is the current owner. A call from a different
        /// owner is ignored.
        /// </summary>
        public void RemoveScrollingListItemsFromDropDownList(IVisualDropDownListOwner owner)
        {
            lock (m_dropDownListLock)
            {
                if (owner != this.m_dropDownListOwner)
                    return;
                
                try
                {
                    // Guard shared by every owner-checked method: the list must exist, not be
                    // disposed and be visible, otherwise the call does nothing.
                    if (this.m_dropDownList != null && !this.m_dropDownList.IsDisposed && this.m_dropDownList.Visible)
                    {
                        this.m_dropDownList.RemoveAllScrollingListItems();
                    }
                }
                catch (Exception exception)
                {
                    m_logger.ErrorException("Exception on closing drop down list.", exception);
                }
            }
        }
        
        /// <summary>
        /// Adds scrolling items to the current list, either at the start or at the end depending on
        /// insertAtFirstPosition. Calls from a non-owner, or while no live, visible list exists, do
        /// nothing.
        /// </summary>
        public void AddScrollingListItemsToDropDownList(IVisualDropDownListOwner owner, List<Control> listItemsScrolling, bool insertAtFirstPosition)
        {
            lock (m_dropDownListLock)
            {
                if (owner != this.m_dropDownListOwner)
                    return;
                
                try
                {
                    if (this.m_dropDownList != null && !this.m_dropDownList.IsDisposed && this.m_dropDownList.Visible)
                    {
                        this.m_dropDownList.AddListItems(listItemsScrolling, insertAtFirstPosition);
                    }
                }
                catch (Exception exception)
                {
                    m_logger.ErrorException("Exception on closing drop down list.", exception);
                }
            }
        }
        
        /// <summary>
        /// Returns the scrolling items taken from the list by RevokeAllScrollingListItems. It
        /// returns null when owner is not the current owner, when the list is missing, disposed or
        /// hidden, or when the call throws.
        /// </summary>
        public List<Control> RevokeScrollingListItemsFromDropDownList(IVisualDropDownListOwner owner)
        {
            lock (m_dropDownListLock)
            {
                if (owner != this.m_dropDownListOwner)
                    return null;
                
                try
                {
                    if (this.m_dropDownList != null && !this.m_dropDownList.IsDisposed && this.m_dropDownList.Visible)
                    {
                        return this.m_dropDownList.RevokeAllScrollingListItems();
                    }
                }
                catch (Exception exception)
                {
                    m_logger.ErrorException("Exception on revoking drop down list.", exception);
                }
            }
            
            return null;
        }
        
        /// <summary>
        /// Moves the selection in the current list down when directionDown is true and up when it
        /// is false, for the owning caller only.
        /// </summary>
        public void SelectNextScrollingListItem(IVisualDropDownListOwner owner, bool directionDown)
        {
            lock (m_dropDownListLock)
            {
                if (owner != this.m_dropDownListOwner)
                    return;
                
                try
                {
                    if (this.m_dropDownList != null && !this.m_dropDownList.IsDisposed && this.m_dropDownList.Visible)
                    {
                        this.m_dropDownList.SelectNextScrollingListItem(directionDown);
                    }
                }
                catch (Exception exception)
                {
                    m_logger.ErrorException("", exception);
                }
            }
        }
        
        /// <summary>
        /// Confirms the currently selected scrolling item on the owner's list; a non-owner or a
        /// missing or hidden list makes this a no-op.
        /// </summary>
        public void ConfirmSelectedScrollingListItem(IVisualDropDownListOwner owner)
        {
            lock (m_dropDownListLock)
            {
                if (owner != this.m_dropDownListOwner)
                    return;
                
                try
                {
                    if (this.m_dropDownList != null && !this.m_dropDownList.IsDisposed && this.m_dropDownList.Visible)
                    {
                        this.m_dropDownList.ConfirmSelectedScrollingListItem();
                    }
                }
                catch (Exception exception)
                {
                    m_logger.ErrorException("", exception);
                }
            }
        }
        
        /// <summary>
        /// Opens the context menu of the selected scrolling item, under the same owner and
        /// visibility checks as the other list methods.
        /// </summary>
        public void ShowContextMenuSelectedScrollingListItem(IVisualDropDownListOwner owner)
        {
            lock (m_dropDownListLock)
            {
                if (owner != this.m_dropDownListOwner)
                    return;
                
                try
                {
                    if (this.m_dropDownList != null && !this.m_dropDownList.IsDisposed && this.m_dropDownList.Visible)
                    {
                        this.m_dropDownList.ShowContextMenuSelectedScrollingListItem();
                    }
                }
                catch (Exception exception)
                {
                    m_logger.ErrorException("", exception);
                }
            }
        }
        
        /// <summary>
        /// Owner-checked wrapper, so a caller can close only a list it opened. The private overload
        /// takes m_dropDownListLock again, which Monitor allows on the thread that already holds
        /// it.
        /// </summary>
        public void CloseDropDownList(IVisualDropDownListOwner owner)
        {
            lock (m_dropDownListLock)
            {
                if (owner != this.m_dropDownListOwner)
                    return;
                
                this.CloseDropDownList();
            }
        }
        
        /// <summary>
        /// Closes and disposes the list only if it is alive and visible. Clearing both fields
        /// happens after the try block, so even a hidden list or a failed close leaves no current
        /// list or owner.
        /// </summary>
        private void CloseDropDownList()
        {
            lock (m_dropDownListLock)
            {
                try
                {
                    if (this.m_dropDownList != null && !this.m_dropDownList.IsDisposed && this.m_dropDownList.Visible)
                    {
                        this.m_dropDownList.Close();
                        this.m_dropDownList.Dispose();
                    }
                }
                catch (Exception exception)
                {
                    m_logger.ErrorException("Exception on closing drop down list.", exception);
                }

                this.m_dropDownList = null;
                this.m_dropDownListOwner = null;
            }
        }

        /// <summary>
        /// True when the function key's JabberId maps through GetUserIdFromJabberId to a user id
        /// equal to this connection's LoginId. A null key, an empty JabberId or an empty derived id
        /// gives false. The string comparison is ordinal and case-sensitive.
        /// </summary>
        public bool IsSelfBlf(UccFunctionKey functionKey)
        {
            if (functionKey != null)
            {
                if (!String.IsNullOrEmpty(functionKey.JabberId))
                {
                    string peerUserId = UccUtils.GetUserIdFromJabberId(functionKey.JabberId);
                    if (!String.IsNullOrEmpty(peerUserId) && this._serverConnection.LoginId == peerUserId)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// True only when a call manager widget exists and reports an outbound call to the key's
        /// InternalPhone. A null key or a missing call manager gives false.
        /// </summary>
        public bool IsCallGrabbingAllowedForBlf(UccFunctionKey functionKey)
        {
            if (functionKey != null)
            {
                WidgetCallmanager callMgr = dockPanelArea.CallManagerWidget;
                if (callMgr != null)
                {
                    if (callMgr.ExistsOutboundCallToNumber(functionKey.InternalPhone))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #region Web Links
        /// <summary>
        /// Fills m_webLinks and m_callActionUrls from XML. For each list, a CustomForced file in
        /// the application path, when present, replaces the per-user settings file for loading.
        /// Entries from a CustomDefault file are then merged in when no existing entry has the same
        /// ContentGuid. Each file step has its own try block, so a broken file is logged and the
        /// later steps still run.
        /// </summary>
        private void LoadWebLinks()
        {
            try
            {
                string settingsDir = UccSettingsLoader.GetSettingsDirectory("App");
                string weblinkfilename = Path.Combine(settingsDir, "Weblinks.xml");
                string callResponseWeblinkfilename = Path.Combine(settingsDir, "CallResponseWeblinks.xml");

                // load potentially forced configurations               
                string filenameForcedWeblinks = UccUtils.ApplicationPath() + @"CustomForcedWeblinks.xml";
                if (File.Exists(filenameForcedWeblinks))
                {
                    m_logger.Info("Forced web link configuration: {0}", filenameForcedWeblinks);
                    // The forced file overrides Weblinks.xml only for loading; SaveWebLinks still
                    // writes to the settings directory.
                    weblinkfilename = filenameForcedWeblinks;
                }
                string filenameForcedCallResponseWeblinks = UccUtils.ApplicationPath() + @"CustomForcedCallResponseWeblinks.xml";
                if (File.Exists(filenameForcedCallResponseWeblinks))
                {
                    m_logger.Info("Forced call response link configuration: {0}", filenameForcedCallResponseWeblinks);
                    callResponseWeblinkfilename = filenameForcedCallResponseWeblinks;
                }


                // Load favorites
                if (!string.IsNullOrEmpty(weblinkfilename))
                {
                    try
                    {
                        if (File.Exists(weblinkfilename))
                        {
                            var xmlSerializer = new XmlSerializer(typeof(UccWebLinks));
                            using (var reader = new StreamReader(weblinkfilename, Encoding.UTF8))
                            {
                                // If the file is missing or fails to deserialize, m_webLinks keeps
                                // the value it had before this call.
                                m_webLinks = (UccWebLinks)xmlSerializer.Deserialize(reader);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        m_logger.ErrorException("Load links", e);
                    }
                }

                // Import custom web links that are not yet present
                try
                {
                    string filenameCustomWeblinks = UccUtils.ApplicationPath() + @"CustomDefaultWeblinks.xml";
                    if (File.Exists(filenameCustomWeblinks))
                    {
                        m_logger.Info("Import custom web links from file {0}", filenameCustomWeblinks);
                        var xmlSerializer = new XmlSerializer(typeof(UccWebLinks));
                        using (var reader = new StreamReader(filenameCustomWeblinks, Encoding.UTF8))
                        {
                            var customWebLinks = (UccWebLinks)xmlSerializer.Deserialize(reader);
                            // The container and its Links list are created on demand, so defaults
                            // can be merged even when no favorites file was loaded.
                            if (m_webLinks == null)
                                m_webLinks = new UccWebLinks();
                            if (m_webLinks.Links == null)
                                m_webLinks.Links = new List<UccWebLink>();
                            // Example: existing GUIDs {A,B} and default GUIDs {B,C} leave A and B
                            // untouched and append C. A default never overwrites a user entry with
                            // the same ContentGuid. Because added links join the searched list, a
                            // later default repeating a GUID just added is skipped.
                            foreach (var link in customWebLinks.Links)
                            {
                                UccWebLink existingLink = null;
                                foreach (var l in m_webLinks.Links)
                                {
                                    if (link.ContentGuid == l.ContentGuid)
                                    {
                                        existingLink = l;
                                        break;
                                    }
                                }
                                if (existingLink == null)
                                {
                                    m_webLinks.Links.Add(link);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    m_logger.ErrorException("Could not import custom web links", e);
                }




                // Load call response urls
                if (!string.IsNullOrEmpty(callResponseWeblinkfilename))
                {
                    try
                    {
                        if (File.Exists(callResponseWeblinkfilename))
                        {
                            var xmlSerializer = new XmlSerializer(typeof(UccWebLinks));
                            using (var reader = new StreamReader(callResponseWeblinkfilename, Encoding.UTF8))
                            {
                                m_callActionUrls = (UccWebLinks)xmlSerializer.Deserialize(reader);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        m_logger.ErrorException("Load call response urls", e);
                    }
                }

                // Import custom call response links that are not yet present
                try
                {
                    string filenameCallResponseWeblinksCustom = UccUtils.ApplicationPath() + @"CustomDefaultCallResponseWeblinks.xml";
                    if (File.Exists(filenameCallResponseWeblinksCustom))
                    {
                        m_logger.Info("Import custom call response links from file {0}", filenameCallResponseWeblinksCustom);
                        var xmlSerializer = new XmlSerializer(typeof(UccWebLinks));
                        using (var reader = new StreamReader(filenameCallResponseWeblinksCustom, Encoding.UTF8))
                        {
                            var customWebLinks = (UccWebLinks)xmlSerializer.Deserialize(reader);
							
                            foreach (var link in customWebLinks.Links)
                            {
                                UccWebLink existingLink = null;
                                // Unlike the favorites merge, the containers here are created
                                // inside the loop, so they appear only when the default file has
                                // at least one link.
                                if (m_callActionUrls == null) m_callActionUrls = new UccWebLinks();
                                if (m_callActionUrls.Links == null) m_callActionUrls.Links = new List<UccWebLink>();
                                foreach (var l in m_callActionUrls.Links)
                                {
                                    if (link.ContentGuid == l.ContentGuid)
                                    {
                                        existingLink = l;
                                        break;
                                    }
                                }
                                if (existingLink == null)
                                {
                                    m_callActionUrls.Links.Add(link);
                                }
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    m_logger.ErrorException("Could not import custom web links", e);
                }

            }
            catch (Exception ex)
            {
                m_logger.ErrorException("LoadWebLinks", ex);
            }
        }

        /// <summary>
        /// Rebuilds the Favorites submenu from m_webLinks. Links with an empty Url are skipped, and
        /// an empty Name falls back to the Url as caption. Each button keeps its UccWebLink in Tag,
        /// which favoriteButton_ItemPress reads back.
        /// </summary>
        private void ShowWebLinksInMainMenu()
        {
            // Clearing runs before the null checks, so with no loaded links the submenu ends up
            // empty instead of keeping old buttons.
            barSubItemFavorites.ClearLinks();

            if (m_webLinks == null)
                return;
            if (m_webLinks.Links == null)
                return;

            foreach (var link in m_webLinks.Links)
            {
                string caption = link.Name;
                string url = link.Url;
                if (!string.IsNullOrEmpty(url))
                {
                    if (string.IsNullOrEmpty(caption))
                        caption = url;

                    var favoriteButton = new BarButtonItem();

                    favoriteButton.Tag = link;
                    favoriteButton.Caption = caption;
                    barSubItemFavorites.AddItem(favoriteButton);
                    favoriteButton.ItemPress += this.favoriteButton_ItemPress;
                }
            }
        }
		
        /// <summary>
        /// Opens call-response links that match the call's current state. A link is skipped if its
        /// direction flag excludes this call or if its CallerIdFilter is set and PeerNumber does
        /// not match it. It is also skipped if the state triggers nothing. The triggered sets hold
        /// only the call id, not the link, so for each call and state only the first link passing
        /// all checks fires.
        /// </summary>
        internal void TriggerCallUrlAction(UccCall uccCall, VisualCallEgg callEgg)
        {
            if (m_callActionUrls == null)
                return;
            if (m_callActionUrls.Links == null)
                return;

            // IsCaller true means this side placed the call, so ShowForOutgoingCalls applies;
            // otherwise ShowForIncomingCalls does.
            bool isOutboundCall = uccCall.IsCaller;
            bool isInboundCall = !isOutboundCall;

            string peerNumber = uccCall.PeerNumber;

            foreach (var link in m_callActionUrls.Links)
            {
                if (isOutboundCall && !link.ShowForOutgoingCalls)
                    continue;
                if (isInboundCall && !link.ShowForIncomingCalls)
                    continue;

                // An empty CallerIdFilter matches any number; otherwise
                // DoesPhoneNumberMatchPattern decides, with the filter as pattern and PeerNumber
                // as the number.
                if (!string.IsNullOrEmpty(link.CallerIdFilter))
                {
                    if (!UccUtils.DoesPhoneNumberMatchPattern(link.CallerIdFilter, peerNumber))
                    {
                        continue;
                    }
                }

                switch (uccCall.CallState)
                {
                    // The hangup state never triggers a link.
                    case UccCallState.CallStateHangup:
                        continue;

                    case UccCallState.CallStateRinging:
                        {
                            if (!link.ShowOnRinging)
                                continue;
                            // Example: with links L1 and L2 both set to ShowOnRinging, the first
                            // ringing update for call 7 fires L1 and adds 7. L2 in the same loop,
                            // and any later ringing update for call 7, are then skipped.
                            if (m_triggeredCallActionsRinging.Contains(uccCall.UciCallId))
                                continue; // already triggered
                            m_triggeredCallActionsRinging.Add(uccCall.UciCallId);
                        }
                        break;

                    case UccCallState.CallStateConnected:
                        {
                            // The call is recorded as connected before ShowOnConnected is checked,
                            // so the CallStateOutgoing case can find it later even when no link
                            // fired on connect.
                            m_callsSeenInConnectedState.Add(uccCall.UciCallId);

                            if (!link.ShowOnConnected)
                                continue;
                            if (m_triggeredCallActionsConnected.Contains(uccCall.UciCallId))
                                continue; // already triggered
                            m_triggeredCallActionsConnected.Add(uccCall.UciCallId);
                        }
                        break;

                    // Links flagged ShowOnHangup are handled in this case, and they fire only for
                    // calls recorded in m_callsSeenInConnectedState earlier.
                    case UccCallState.CallStateOutgoing:
                        {
                            if (!link.ShowOnHangup)
                                continue;
                            if (!m_callsSeenInConnectedState.Contains(uccCall.UciCallId))
                                continue; // call went hangup without being connected before
                            if (m_triggeredCallActionsHangup.Contains(uccCall.UciCallId))
                                continue; // already triggered
                            m_triggeredCallActionsHangup.Add(uccCall.UciCallId);
                        }
                        break;


                    // Any other state triggers nothing.
                    default:
                        continue;
                }


                // The link's CloseOnHangup flag becomes closePanelOnCallEggTermination in the
                // four-argument overload.
                TriggerCallUrlAction(uccCall, link, callEgg, link.CloseOnHangup);
            }
        }

        /// <summary>
        /// Closes the call-response panel recorded for this call egg in
        /// m_callResponsePanelsToBeClosedAfterCall. Eggs with no entry are ignored.
        /// </summary>
        internal void TriggerCallUrlActionOnCallEggClose(VisualCallEgg callEgg)
        {
            if (!m_callResponsePanelsToBeClosedAfterCall.ContainsKey(callEgg))
            {
                return;
            }
            XtraUserControl panelUserControl = null;
            if (!m_callResponsePanelsToBeClosedAfterCall.TryGetValue(callEgg, out panelUserControl))
            {
                return;
            }

            // The entry is removed before the panel closes, so a second close for the same egg
            // finds nothing and returns.
            m_callResponsePanelsToBeClosedAfterCall.Remove(callEgg);
            dockPanelArea.ClosePanelWithWidget(panelUserControl);
        }

        /// <summary>
        /// Takes the call's PeerNumber, marks its source as IsUciCallerId and delegates to the
        /// number-based overload.
        /// </summary>
        internal void TriggerCallUrlAction(UccCall uccCall, UccWebLink webLink, VisualCallEgg callEgg, bool closePanelOnCallEggTermination = false)
        {
            string peerNumber = uccCall.PeerNumber;
            TriggerCallUrlAction(peerNumber, webLink, UccPhoneNumberSource.IsUciCallerId, callEgg, closePanelOnCallEggTermination);
        }
        /// <summary>
        /// Call-list variant: takes PhoneNumber from the entry, uses IsUciCallList as source, and
        /// passes no call egg and false for closing on egg termination.
        /// </summary>
        internal void TriggerCallUrlAction(UccCallListEntry uccCallListEntry, UccWebLink webLink)
        {
            string peerNumber = uccCallListEntry.PhoneNumber;
            TriggerCallUrlAction(peerNumber, webLink, UccPhoneNumberSource.IsUciCallList, null, false);
        }


        #region Favorites



        /// <summary>
        /// Opens the link stored in the pressed item's Tag. Doorline links go to ShowDoorline and
        /// other links go to ShowWebBrowser with the link's browser flags; both bring the
        /// containing form to the front. An item whose Tag is not a UccWebLink does nothing.
        /// </summary>
        private void favoriteButton_ItemPress(object sender, ItemClickEventArgs e)
        {
            var webLink = e.Item.Tag as UccWebLink;
            if (webLink != null)
            {
                if (webLink.IsDoorline)
                {
                    // isNewPanel is not used here.
                    ShowDoorline(webLink.Url, webLink.ContentGuid, webLink.Name, out bool isNewPanel, true);
                }
                else
                {
                    ShowWebBrowser(webLink.Url, webLink.ContentGuid, webLink.Name, webLink.SuppressScriptErrors, webLink.AllowNavigation, webLink.UseChromium, true);
                }
            }
        }


        /// <summary>
        /// Writes m_webLinks and m_callActionUrls as UTF-8 XML to Weblinks.xml and
        /// CallResponseWeblinks.xml in the settings directory. A null list leaves its file
        /// untouched. Each write has its own try block, so a failure on one is logged and the other
        /// still runs.
        /// </summary>
        private void SaveWebLinks()
        {
            try
            {
                string settingsDir = UccSettingsLoader.GetSettingsDirectory("App");
                string weblinkfilename = Path.Combine(settingsDir, "Weblinks.xml");
                string callResponseWeblinkfilename = Path.Combine(settingsDir, "CallResponseWeblinks.xml");

                m_logger.Trace("Save favorites to file {0}", weblinkfilename);
                m_logger.Trace("Save call response urls to file {0}", callResponseWeblinkfilename);
                
                // Save weblinks
                try
                {
                    if (this.m_webLinks != null)
                    {
                        var xmlSerializer = new XmlSerializer(typeof(UccWebLinks));
                        // append=false overwrites the whole file. Forced files are only read, so
                        // saving after loading from one copies its contents into the user's
                        // Weblinks.xml.
                        using (var writer = new StreamWriter(weblinkfilename, false, Encoding.UTF8))
                        {
                            xmlSerializer.Serialize(writer, m_webLinks);
                        }
                    }
                }
                catch (Exception e)
                {
                    m_logger.ErrorException("Save links", e);
                }

                // Save call response urls
                try
                {
                    if (m_callActionUrls != null)
                    {
                        var xmlSerializer = new XmlSerializer(typeof(UccWebLinks));
                        // This file is overwritten in the same way, so call-response links merged
                        // from the default file are saved along with the loaded ones.
                        using (var writer = new StreamWriter(callResponseWeblinkfilename, false, Encoding.UTF8))
                        {
                            xmlSerializer.Serialize(writer, m_callActionUrls);
                        }
                    }
                }
                catch (Exception e)
                {
                    m_logger.ErrorException("Save call response urls", e);
                }

            }
            catch (Exception e)
            {
                m_logger.ErrorException("SaveWebLinks", e);
            }
        }

        #endregion Favorites

    #endregion

    }
}
