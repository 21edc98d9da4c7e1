using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010.Customization;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using NLog;

using UccAPI;


using UccSettingsUtils;

namespace UcClient {
    public class ControlDockPanelArea : XtraUserControl {
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        private IContainer components;
        private MyDockManager dockManager;
        private DevExpress.XtraBars.Docking2010.DocumentManager documentManager1;
        private DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView tabbedView1;

        private BarManager _barManager;

        private readonly List<XtraUserControl> m_widgets;
        private readonly Dictionary<string, WidgetIQueue> _iQueueWidgets = new Dictionary<string, WidgetIQueue>();
        private readonly Dictionary<string, WidgetWebBrowser> m_webBrowserWidgets = new Dictionary<string, WidgetWebBrowser>();
        private readonly Dictionary<string, WidgetDoorline> m_doorlineWidgets = new Dictionary<string, WidgetDoorline>();
        private readonly HashSet<string> m_topMostPanels = new HashSet<string>();

        private bool m_panelLayoutIsCorrupt;
        private WidgetCallmanager m_callManagerWidget;
        private WidgetAddressbook m_addressbookWidget;
        private WidgetFunctionKeys m_functionkeyWidget;
        private WidgetChatManager m_chatPanelWidget;
        private WidgetChatHistory m_chatHistoryWidget;
        private WidgetRedirections m_redirectionsWidget;
        private WidgetFmcPhoneList m_fmcPhoneListWidget;
        private WidgetCallList m_callListWidget;
        private WidgetVoicemailList m_voicemailListWidget;
        private WidgetFaxList m_faxListWidget;
        private WidgetConferences m_conferencesWidget;

        /// <summary>
        /// Constructor
        /// </summary>
        public ControlDockPanelArea() {
            InitializeComponent();
            m_widgets = new List<XtraUserControl>();
            dockManager.ClosedPanel += dockManager_ClosedPanel;
            dockManager.PopupMenuShowing += dockManager_PopupMenuShowing;
        }

        private void dockManager_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e) {
            var isValid = false;

            try {
                if (e.Control is DockPanel panel && panel.FloatForm != null) {
                    // user is clicking in the toolbar of a float panel
                    // hide item to close dialog, so that the only way to close it is the on in the upper right (dialog close button)
                    foreach (var menuItem in e.Menu.Items) {
                        if (menuItem is CommandMenuItem) {
                            ((CommandMenuItem)menuItem).Visible = false;
                        }
                    }

                    var alwaysOnTop = panel.FloatForm.TopMost;
                    var itemMinimize = new DXMenuItem();
                    itemMinimize.Caption = UccUtils.GetString("MenuItemPanelMinimize");
                    itemMinimize.Click += itemMinimize_Click;
                    itemMinimize.Tag = panel;
                    e.Menu.Items.Add(itemMinimize);

                    var itemAlwaysOnTop = new DXMenuCheckItem();
                    itemAlwaysOnTop.Caption = UccUtils.GetString("MenuItemPanelAlwaysOnTop");
                    itemAlwaysOnTop.Click += itemAlwaysOnTop_Click;
                    itemAlwaysOnTop.Checked = alwaysOnTop;
                    itemAlwaysOnTop.Tag = panel;
                    e.Menu.Items.Add(itemAlwaysOnTop);

                    isValid = true;
                }
            }
            catch (Exception) {
            }

            if (!isValid) {
                e.Cancel = true;
            }
        }

        private static void itemMinimize_Click(object sender, EventArgs e) {
            var panel = (sender as DXMenuItem)?.Tag as DockPanel;
            var floatForm = panel?.FloatForm;

            if (floatForm == null) {
                return;
            }

            floatForm.WindowState = FormWindowState.Minimized;
        }

        private void itemAlwaysOnTop_Click(object sender, EventArgs e) {
            var panel = (sender as DXMenuCheckItem)?.Tag as DockPanel;
            var floatForm = panel?.FloatForm;

            if (floatForm == null) {
                return;
            }

            floatForm.TopMost = !floatForm.TopMost;

            if (floatForm.TopMost)
            {
                m_topMostPanels.Add(panel.ID.ToString());
            }
            else
            {
                m_topMostPanels.Remove(panel.ID.ToString());
            }
        }

        internal void OnFormMouseWheel(Point screenPos, int delta, MouseButtons buttons) {



            if (m_functionkeyWidget != null && m_functionkeyWidget.Visible) {
                var wrect = m_functionkeyWidget.RectangleToScreen(m_functionkeyWidget.ClientRectangle);
                if (wrect.Contains(screenPos)) {
                    m_functionkeyWidget.OnFormMouseWheel(screenPos, delta);
                    return;
                }
            }
            if (m_chatPanelWidget != null && m_chatPanelWidget.Visible) {
                var wrect = m_chatPanelWidget.RectangleToScreen(m_chatPanelWidget.ClientRectangle);
                if (wrect.Contains(screenPos)) {
                    m_chatPanelWidget.OnFormMouseWheel(screenPos, delta);
                    return;
                }
            }
            if (m_chatHistoryWidget != null && m_chatHistoryWidget.Visible) {
                var wrect = m_chatHistoryWidget.RectangleToScreen(m_chatHistoryWidget.ClientRectangle);
                if (wrect.Contains(screenPos)) {
                    m_chatHistoryWidget.OnFormMouseWheel(screenPos, delta);
                    return;
                }
            }

            foreach (var widget in m_webBrowserWidgets.Values) {
                var wrect = widget.RectangleToScreen(widget.ClientRectangle);
                if (wrect.Contains(screenPos)) {
                    widget.OnFormMouseWheel(screenPos, delta, buttons);
                }
            }
        }

        private static bool IsPanelContentWidget(XtraUserControl widget) {
            var widgetType = WidgetUtils.GetWidgetType(widget);
            switch (widgetType) {
                case WidgetTypes.WidgetCallList:
                case WidgetTypes.WidgetVoicemailList:
                case WidgetTypes.WidgetFaxList:
                case WidgetTypes.WidgetDoorline:
                case WidgetTypes.WidgetWebBrowser:
                case WidgetTypes.WidgetCallManager:
                case WidgetTypes.WidgetAddressbook:
                case WidgetTypes.WidgetFunctionKeys:
                case WidgetTypes.WidgetChatManager:
                case WidgetTypes.WidgetChatHistory:
                case WidgetTypes.WidgetRedirections:
                case WidgetTypes.WidgetIFmc:
                case WidgetTypes.WidgetConferences:
                case WidgetTypes.WidgetIQueue:
                    return true;
            }

            return false;
        }

        private void RemoveInternalReferencesToWidgetControl(Control ctrl) {
            try
            {
                var widget = (XtraUserControl) ctrl;
                WidgetTypes widgetType = WidgetTypes.WidgetTypeUnknown;

                if (widget == null) return;
                if (!IsPanelContentWidget(widget)) return;

                if (widget == m_callManagerWidget)
                {
                    m_callManagerWidget = null;
                }
                else if (widget == m_functionkeyWidget)
                {
                    m_functionkeyWidget = null;
                }
                else if (widget == m_chatPanelWidget)
                {
                    m_chatPanelWidget = null;
                }
                else if (widget == m_callListWidget)
                {
                    m_callListWidget = null;
                }
                else if (widget == m_voicemailListWidget)
                {
                    m_voicemailListWidget = null;
                }
                else if (widget == m_faxListWidget)
                {
                    m_faxListWidget = null;
                }
                else if (widget == m_addressbookWidget)
                {
                    m_addressbookWidget = null;
                }
                else
                {

                    // no need to dipose these right here as it will happen in AssignToPanel if another widget will be
                    // attached to this panel
                    var doorlineWidget = widget as WidgetDoorline;
                    if (doorlineWidget != null && m_doorlineWidgets.ContainsKey(doorlineWidget.ContentGuid))
                    {
                        m_doorlineWidgets.Remove(doorlineWidget.ContentGuid);
                    }

                    var webWidget = widget as WidgetWebBrowser;
                    if (webWidget != null && m_webBrowserWidgets.ContainsKey(webWidget.ContentGuid))
                    {
                        m_webBrowserWidgets.Remove(webWidget.ContentGuid);
                    }

                    var queueWidget = widget as WidgetIQueue;
                    if (queueWidget != null && _iQueueWidgets.ContainsKey(queueWidget.GroupId))
                    {
                        _iQueueWidgets.Remove(queueWidget.GroupId);
                    }
                }

                if (m_widgets.Contains(widget))
                {
                    m_widgets.Remove(widget);
                }

                UpdatePanelCount(widgetType);
            }
            catch (Exception ex) {
                m_logger.ErrorException("DeleteWidgetControl", ex);
            }
        }

        public void DeleteAllDockPanels()
        {
            // remove all widgets

            m_fmcPhoneListWidget?.ForceSavingOfDelayedFmcPhoneChanges();

            dockManager.Clear();
            m_widgets.Clear();

            m_callManagerWidget = null;
            m_addressbookWidget = null;
            m_chatPanelWidget = null;
            m_chatHistoryWidget = null;
            m_redirectionsWidget = null;
            m_fmcPhoneListWidget = null;
            m_functionkeyWidget = null;
            m_callListWidget = null;
            m_voicemailListWidget = null;
            m_faxListWidget = null;
            m_conferencesWidget = null;
            _iQueueWidgets.Clear();
            m_doorlineWidgets.Clear();
            m_webBrowserWidgets.Clear();

            // set panel count to 0
            UpdatePanelCount(WidgetTypes.WidgetCallManager);
            UpdatePanelCount(WidgetTypes.WidgetAddressbook);
            UpdatePanelCount(WidgetTypes.WidgetChatManager);
            UpdatePanelCount(WidgetTypes.WidgetChatHistory);
            UpdatePanelCount(WidgetTypes.WidgetRedirections);
            UpdatePanelCount(WidgetTypes.WidgetIFmc);
            UpdatePanelCount(WidgetTypes.WidgetFunctionKeys);
            UpdatePanelCount(WidgetTypes.WidgetCallList);
            UpdatePanelCount(WidgetTypes.WidgetVoicemailList);
            UpdatePanelCount(WidgetTypes.WidgetFaxList);
            UpdatePanelCount(WidgetTypes.WidgetConferences);
            UpdatePanelCount(WidgetTypes.WidgetIQueue);
            UpdatePanelCount(WidgetTypes.WidgetDoorline);
            UpdatePanelCount(WidgetTypes.WidgetWebBrowser);
        }

        private bool RemoveInternalReferencesToContainedWidgetControls(DevExpress.XtraBars.Docking.DockPanel panel)
        {
            if (panel?.ControlContainer?.Controls == null) return false;

            foreach (Control ctrl in panel.ControlContainer.Controls) {
                RemoveInternalReferencesToWidgetControl(ctrl);
            }

            return false;
        }

        private static bool PanelContainsWebOrDoorlineWidget(DevExpress.XtraBars.Docking.DockPanel panel)
        {
            if (panel?.ControlContainer?.Controls == null) return false;

            foreach (Control ctrl in panel.ControlContainer.Controls)
            {
                var widget = ctrl as InterfaceWidget;
                if (widget == null) continue;

                var widgetType = widget.WidgetType;
                switch (widgetType)
                {
                    case WidgetTypes.WidgetDoorline:
                    case WidgetTypes.WidgetWebBrowser:
                        return true;
                }
            }

            return false;
        }

        private void dockManager_ClosedPanel(object sender, DockPanelEventArgs e)
        {
            try
            {
                var panel = e.Panel;

                if (panel == null) return;

                PleaseMindTheGap();

                MainForm.UpdateWindowMenuCheckState();
                CalculateLayout();

                if (PanelContainsWebOrDoorlineWidget(panel))
                {
                    RemoveInternalReferencesToContainedWidgetControls(panel);
                    dockManager.RemovePanel(panel);
                }
            }
            catch (Exception ex) {
                m_logger.ErrorException("dockManager_ClosedPanel", ex);
            }
        }

        private void dockManager_Docking(object sender, DockingEventArgs e) {
            var docked = false;
            foreach (DockPanel item in dockManager.RootPanels) {
                if (item.Dock != DockingStyle.Float) {
                    docked = true;
                    break;
                }
            }

            if (docked && e.TargetPanel == null) {
                e.Cancel = true;
            }
        }

        private void dockManager_ShowingDockGuides(object sender, ShowingDockGuidesEventArgs e) {
            e.Configuration.DisableSideGuides();
            e.Configuration.DisableSideHints();
        }

        private void dockManager_EndDocking(object sender, EndDockingEventArgs e) {
            PleaseMindTheGap();

            if (e.Panel?.FloatForm == null) return;

            var isFloatFormTopMost = m_topMostPanels.Contains(e.Panel.ID.ToString());
            TearOffFloatForm(e.Panel.FloatForm, isFloatFormTopMost, e.Panel);

            CalculateLayout();
        }

        private void TearOffFloatForm(FloatForm floatForm, bool isTopMost, DockPanel panel) {
            floatForm.ShowInTaskbar = true;
            floatForm.AutoScaleMode = AutoScaleMode.Font;

            if (panel == null || panel.Text.StartsWith("panelContainer")) {
                floatForm.Text = UccUtils.GetString("ApplicationName");
            } else {
                floatForm.Text = panel.Text;
            }

            floatForm.MinimizeBox = true;
            floatForm.MaximizeBox = false;

            floatForm.Icon = MainForm.Icon;
            floatForm.TopMost = isTopMost;
            floatForm.MouseWheel += floatForm_MouseWheel;

            UccDragDropControl.AddApplicationForm(floatForm);

            if (floatForm.Owner != null) {
                floatForm.Owner = null;
            }
            if (floatForm.Parent != null) {
                floatForm.Parent = null;
            }

            if (floatForm.Location.X == -32000) {
                if (floatForm.Location.Y == -32000) {
                    floatForm.Location = new Point(10, 10);
                    floatForm.Size = UccSkinManager.UpScaleSize(640, 480, true);
                }
            }
            if (floatForm.DesktopLocation.X == -32000) {
                if (floatForm.DesktopLocation.Y == -32000) {
                    floatForm.DesktopLocation = new Point(10, 10);
                    floatForm.Size = UccSkinManager.UpScaleSize(640, 480, true);
                }
            }

            AddSnapWindowBehaviorToFloatForm(floatForm);
        }

        private void AddSnapWindowBehaviorToFloatForm(FloatForm floatForm) {
        }

        void floatForm_MouseWheel(object sender, MouseEventArgs e) {
            if (!(sender is FloatForm floatForm)) {
                return;
            }

            var screenPos = floatForm.PointToScreen(e.Location);
            OnFormMouseWheel(screenPos, e.Delta, e.Button);
        }

        private void TearOffFloatForms() {
            foreach (DockPanel panel in dockManager.Panels) {
                if (panel.FloatForm != null) {
                    var isFloatFormTopMost = m_topMostPanels.Contains(panel.ID.ToString());
                    TearOffFloatForm(panel.FloatForm, isFloatFormTopMost, panel);
                }
            }
        }

        private void TearOffFloatForm(DockPanel dockPanel) {
            if (dockPanel.FloatForm == null) return;

            var isFloatFormTopMost = m_topMostPanels.Contains(dockPanel.ID.ToString());
            TearOffFloatForm(dockPanel.FloatForm, isFloatFormTopMost, dockPanel);
        }

        private void RestoreFloatForms() {
            foreach (DockPanel panel in dockManager.Panels) {
                if (panel.FloatForm?.WindowState == FormWindowState.Minimized) {
                    panel.FloatForm.WindowState = FormWindowState.Normal;
                }
            }
        }

        private void dockManager_EndSizing(object sender, EndSizingEventArgs e) {
            CalculateLayout();
        }

        /// <summary>
        /// Add new Panel without connected sibling panels
        /// </summary>
        /// <param name="widget"></param>
        public void AddNewPanelForWidget(XtraUserControl widget) {
            if (widget == null) {
                return;
            }

            try {
                DockPanel panel = null;

                if (SystemInformation.VirtualScreen.Contains(MainForm.Location)) {
                    var loc = MainForm.Location;
                    loc.Offset(UccSkinManager.UpScale(-20, true), UccSkinManager.UpScale(-20, true));

                    if (SystemInformation.VirtualScreen.Contains(loc)) {
                        panel = dockManager.AddPanel(loc);
                    } else {
                        loc = MainForm.Location;
                        loc.Offset(UccSkinManager.UpScale(50, true), UccSkinManager.UpScale(50, true));

                        if (SystemInformation.VirtualScreen.Contains(loc)) {
                            panel = dockManager.AddPanel(loc);
                        }
                    }
                }

                if (panel == null) {
                    if (SystemInformation.VirtualScreen.Contains(MainForm.RestoreBounds.Location)) {
                        var loc = MainForm.RestoreBounds.Location;
                        loc.Offset(UccSkinManager.UpScale(-20, true), UccSkinManager.UpScale(-20, true));

                        if (SystemInformation.VirtualScreen.Contains(loc)) {
                            panel = dockManager.AddPanel(loc);
                        } else {
                            loc = MainForm.RestoreBounds.Location;
                            loc.Offset(UccSkinManager.UpScale(50, true), UccSkinManager.UpScale(50, true));

                            if (SystemInformation.VirtualScreen.Contains(loc)) {
                                panel = dockManager.AddPanel(loc);
                            }
                        }
                    }
                }

                if (panel == null) {
                    panel = dockManager.AddPanel(DockingStyle.Float);
                }

                panel.Options.AllowDockAsTabbedDocument = false;
                panel.Options.AllowFloating = true;
                panel.Options.AllowDockFill = true;
                panel.Options.FloatOnDblClick = false;

                AssignToPanel(widget, panel);
                SetDefaultSizeForFloatForm(widget, panel);

                TearOffFloatForm(panel);
                CalculateLayout();
            }
            catch (Exception ex) {
                m_logger.ErrorException("AddPanel", ex);
            }
        }

        /// <summary>
        /// Close panel with specified widget
        /// </summary>
        /// <param name="widget"></param>
        public void ClosePanelWithWidget(XtraUserControl widget) {
            if (widget == null) {
                return;
            }

            try {
                var container = widget.Parent;
                if (container == null) {
                    return;
                }
                if (container.GetType() != typeof (ControlContainer)) {
                    return;
                }
                var panel = ((ControlContainer)container).Panel;
                if (panel == null) {
                    return;
                }

                var parent = panel.ParentPanel;

                var equalSized = false;

                var sizes = new Dictionary<Guid, Size>();
                foreach (DockPanel dockPanel in dockManager.Panels) {
                    sizes.Add(dockPanel.ID, dockPanel.Size);
                }

                if (parent != null && parent.Count == 2) {
                    var sibling = parent[0] == panel ? parent[1] : parent[0];
                    var width = sibling.Width;
                    var height = sibling.Height;

                    if (parent.Width == sibling.Width &&
                        sibling.Width == panel.Width) {
                        if (sibling.Location.X == panel.Location.X) {
                            height = parent.Height;
                            equalSized = true;
                        }
                    }

                    if (!equalSized &&
                        parent.Height == sibling.Height &&
                        sibling.Height == panel.Height) {
                        if (sibling.Location.Y == panel.Location.Y) {
                            width = parent.Width;
                            equalSized = true;
                        }
                    }

                    sizes[sibling.ID] = new Size(width, height);
                }

                panel.Close();

                if (equalSized) {
                    foreach (DockPanel dockPanel in dockManager.Panels) {
                        if (sizes.ContainsKey(dockPanel.ID)) {
                            dockPanel.Size = sizes[dockPanel.ID];
                        }
                    }

                    foreach (DockPanel dockPanel in dockManager.Panels) {
                        if (sizes.ContainsKey(dockPanel.ID)) {
                            dockPanel.Size = sizes[dockPanel.ID];
                        }
                    }
                }

                CalculateLayout();
            }
            catch (Exception ex) {
                m_logger.ErrorException("ClosePanel", ex);
            }
        }

        public void RemoveQueueWidget(XtraUserControl widget) {
            if (!(widget is WidgetIQueue queueWidget)) {
                return;
            }

            m_widgets.Remove(queueWidget);
            _iQueueWidgets.Remove(queueWidget.GroupId);
        }

        public bool ShowPanelWithWidget(XtraUserControl widget, bool bringContainingFormToFront) {
            if (widget == null) {
                return false;
            }

            try {
                var container = widget.Parent;
                if (container == null) {
                    return false;
                }

                if (container.GetType() != typeof(ControlContainer)) {
                    return false;
                }

                var panel = ((ControlContainer)container).Panel;
                if (panel == null) {
                    return false;
                }

                if (panel.Visibility == DockVisibility.Visible) {
                    // set focus to the parent float form if we are inside the widget

                    // go up to root panel
                    var root = panel;
                    while (root.ParentPanel != null) {
                        root = root.ParentPanel;
                    }

                    if (root.Dock == DockingStyle.Float && root.FloatForm == null) {
                        // panel is floating but not torn off yet
                        // show no error now. will be resolved after
                        root.Show();
                    }

                    if (bringContainingFormToFront && root.FloatForm != null) {
                        if (root.FloatForm.WindowState == FormWindowState.Minimized) {
                            root.FloatForm.WindowState = FormWindowState.Normal;
                        }

                        root.FloatForm.BringToFront();
                    }

                    dockManager.ActivePanel = panel;
                } else {
                    // toggle it even if it is not visible. like it should be with Events and Link

                    if (panel.Visibility != DockVisibility.Visible) {
                        panel.Restore();
                    }

                    if (widget.ClientSize.Height == 0) {
                        panel.Dock = DockingStyle.Float;
                    }

                    TearOffFloatForm(panel);

                    CalculateLayout();
                }

                return true;
            }
            catch (Exception ex) {
                m_logger.ErrorException("ShowPanelWithWidget", ex);
            }

            return false;
        }

        internal bool IsWidgetOnFloatForm(XtraUserControl widget) {
            if (widget == null) {
                return false;
            }

            Control container;
            DockPanel panel;
            bool isFloat;

            try {
                container = widget.Parent;
                if (container == null) {
                    return false;
                }

                if (container.GetType() != typeof(ControlContainer)) {
                    return false;
                }

                panel = ((ControlContainer)container).Panel;
                if (panel == null) {
                    return false;
                }

                // go up to root panel
                var root = panel;
                while (root.ParentPanel != null) {
                    root = root.ParentPanel;
                }

                isFloat = root.Dock == DockingStyle.Float;
            }
            catch (Exception ex) {
                m_logger.ErrorException("IsWidgetOnFloatForm", ex);
                return false;
            }

            return isFloat;
        }

        public bool IsPanelWithWidgetVisible(XtraUserControl widget) {
            if (widget == null) {
                return false;
            }

            try {
                var container = widget.Parent;
                if (container == null) {
                    return false;
                }

                if (container.GetType() != typeof(ControlContainer)) {
                    return false;
                }

                var panel = ((ControlContainer)container).Panel;
                return panel?.Visibility == DockVisibility.Visible;
            }
            catch (Exception ex) {
                m_logger.ErrorException("IsPanelWithWidgetVisible", ex);
            }

            return false;
        }

        /// <summary>
        /// Change Title of the Panel and add Widget to it
        /// </summary>
        /// <param name="widget"></param>
        /// <param name="panel"></param>
        public void AssignToPanel(XtraUserControl widget, DockPanel panel) {
            if (widget == null) {
                return;
            }

            if (panel == null) {
                return;
            }

            try {
                var buddy = (InterfaceWidget)widget;

                var image = buddy.GetPanelIcon();
                var title = buddy.GetPanelTitle();

                if (image == null) {
                    return;
                }

                panel.Image = image;
                panel.Text = title;

                var controls = new List<Control>();

                foreach (Control ctrl in panel.ControlContainer.Controls) {
                    RemoveInternalReferencesToWidgetControl(ctrl);
                    controls.Add(ctrl);
                }

                panel.ControlContainer.Controls.Clear();

                foreach (Control ctrl in controls) {
                    try {
                        if (ctrl.IsDisposed) {
                            continue;
                        }

                        ctrl.Dispose();
                    }
                    catch (Exception) {
                    }
                }

                controls.Clear();

                panel.ControlContainer.Controls.Add(widget);
                m_widgets.Add(widget);

                widget.Location = new Point(0, 0);
                widget.Dock = DockStyle.Fill;

                var widgetType = WidgetUtils.GetWidgetType(widget);

                switch (widgetType) {
                    case WidgetTypes.WidgetCallManager:
                        m_callManagerWidget = (WidgetCallmanager)widget;
                        break;

                    case WidgetTypes.WidgetAddressbook:
                        m_addressbookWidget = (WidgetAddressbook)widget;
                        break;

                    case WidgetTypes.WidgetFunctionKeys:
                        m_functionkeyWidget = (WidgetFunctionKeys)widget;
                        break;

                    case WidgetTypes.WidgetChatManager:
                        m_chatPanelWidget = (WidgetChatManager)widget;
                        break;

                    case WidgetTypes.WidgetChatHistory:
                        m_chatHistoryWidget = (WidgetChatHistory)widget;
                        break;

                    case WidgetTypes.WidgetRedirections:
                        m_redirectionsWidget = (WidgetRedirections)widget;
                        break;

                    case WidgetTypes.WidgetIFmc:
                        m_fmcPhoneListWidget = (WidgetFmcPhoneList)widget;
                        break;

                    case WidgetTypes.WidgetCallList:
                        m_callListWidget = (WidgetCallList)widget;
                        break;

                    case WidgetTypes.WidgetVoicemailList:
                        m_voicemailListWidget = (WidgetVoicemailList)widget;
                        break;

                    case WidgetTypes.WidgetFaxList:
                        m_faxListWidget = (WidgetFaxList)widget;
                        break;

                    case WidgetTypes.WidgetConferences:
                        m_conferencesWidget = (WidgetConferences)widget;
                        break;

                    case WidgetTypes.WidgetIQueue:
                        var newQueWidget = (WidgetIQueue)widget;
                        _iQueueWidgets[newQueWidget.GroupId] = newQueWidget;
                        break;

                    case WidgetTypes.WidgetWebBrowser:
                        var newWebWidget = (WidgetWebBrowser)widget;
                        m_webBrowserWidgets[newWebWidget.ContentGuid] = newWebWidget;
                        break;

                    case WidgetTypes.WidgetDoorline:
                        var newDoorlineWidget = (WidgetDoorline)widget;
                        m_doorlineWidgets[newDoorlineWidget.ContentGuid] = newDoorlineWidget;
                        break;
                }

                UpdatePanelCount(widgetType);

                dockManager.DockingOptions.ShowCaptionImage = image != null;
            }
            catch (Exception ex) {
                m_logger.ErrorException("AssignToPanel", ex);
            }
        }

        /// <summary>
        /// Set default panel size if it is torn-off for all widget types
        /// </summary>
        /// <param name="widget"></param>
        /// <param name="panel"></param>
        public void SetDefaultSizeForFloatForm(XtraUserControl widget, DockPanel panel) {
            if (widget == null) {
                return;
            }

            if (panel == null) {
                return;
            }

            try {
                var floatForm = panel.FloatForm;
                if (floatForm == null) {
                    return;
                }

                var buddy = (InterfaceWidget)widget;
                var widgetType = WidgetUtils.GetWidgetType(widget);

                var defaultSize = UccSkinManager.UpScaleSize(200, 400, true);

                switch (widgetType) {
                    case WidgetTypes.WidgetCallManager:
                        defaultSize = UccSkinManager.UpScaleSize(460, 540, true);
                        break;

                    case WidgetTypes.WidgetFunctionKeys:
                        defaultSize = UccSkinManager.UpScaleSize(340, 600, true);
                        break;

                    case WidgetTypes.WidgetChatManager:
                        defaultSize = UccSkinManager.UpScaleSize(460, 540, true);
                        break;

                    case WidgetTypes.WidgetChatHistory:
                        defaultSize = UccSkinManager.UpScaleSize(510, 800, true);
                        break;

                    case WidgetTypes.WidgetRedirections:
                        defaultSize = UccSkinManager.UpScaleSize(520, 200, true);
                        break;

                    case WidgetTypes.WidgetIFmc:
                        defaultSize = UccSkinManager.UpScaleSize(520, 360, true);
                        break;

                    case WidgetTypes.WidgetCallList:
                    case WidgetTypes.WidgetVoicemailList:
                    case WidgetTypes.WidgetFaxList:
                    case WidgetTypes.WidgetAddressbook:
                    case WidgetTypes.WidgetConferences:
                        defaultSize = UccSkinManager.UpScaleSize(600, 800, true);
                        break;

                    case WidgetTypes.WidgetIQueue:
                        defaultSize = UccSkinManager.UpScaleSize(1000, 600, true);
                        break;

                    case WidgetTypes.WidgetWebBrowser:
                        defaultSize = UccSkinManager.UpScaleSize(1200, 800, true);
                        break;

                    case WidgetTypes.WidgetDoorline:
                        defaultSize = UccSkinManager.UpScaleSize(250, 250, true);
                        break;
                }

                floatForm.Size = defaultSize;
            }
            catch (Exception ex) {
                m_logger.ErrorException("SetDefaultSizeForFloatForm", ex);
            }
        }

        public BarManager BarManager {
            get { return _barManager; }
            set {
                _barManager = value;
                dockManager.MenuManager = _barManager;
            }
        }

        internal WidgetQabWindows WindowsWidget { get; set; }
        internal FormMain MainForm { get; set; }
        internal UccServerConnection ServerConnection { get; set; }

        private void UpdatePanelCount(WidgetTypes widgetType) {
            MainForm.UpdateWindowMenuCheckState();
        }
        internal int TotalPanelCount => dockManager.Count;

        internal int VisibleRootPanelCount {
            get {
                if (dockManager.Panels == null) {
                    return 0;
                }

                var counter = 0;
                foreach (DockPanel panel in dockManager.RootPanels) {
                    if (panel.Visibility == DockVisibility.Visible) {
                        counter++;
                    }
                }
                return counter;
            }
        }

        /// <summary>
        /// Apply skin to all panels
        /// </summary>
        public void ApplySkin() {
            foreach (var widget in m_widgets) {
                try {
                    var buddy = (InterfaceWidget)widget;
                    buddy.ApplySkin();

                    var container = widget.Parent;
                    if (container == null) {
                        continue;
                    }
                    if (container.GetType() != typeof(ControlContainer)) {
                        continue;
                    }
                    var panel = ((ControlContainer)container).Panel;
                    if (panel == null) {
                        continue;
                    }

                    panel.Image = buddy.GetPanelIcon();
                }
                catch {
                }
            }
        }

        /// <summary>
        /// Apply panel names to all panels
        /// </summary>
        public void ApplyPanelNames() {
            foreach (var widget in m_widgets) {
                try {
                    var buddy = (InterfaceWidget)widget;

                    var container = widget.Parent;
                    if (container == null) {
                        continue;
                    }
                    if (container.GetType() != typeof(ControlContainer)) {
                        continue;
                    }
                    var panel = ((ControlContainer)container).Panel;
                    if (panel == null) {
                        continue;
                    }

                    panel.Text = buddy.GetPanelTitle();
                }
                catch {
                }
            }
        }

        /// <summary>
        /// Calculate layout of all panels
        /// </summary>
        public void CalculateLayout() {
            if (m_panelLayoutIsCorrupt) {
                return;
            }

            AdjustPanelHeight();

            foreach (var widget in m_widgets) {
                try {
                    ((InterfaceWidget)widget).CalculateLayout();
                }
                catch {
                }
            }
        }

        /// <summary>
        /// Save layout to user defined folder
        /// </summary>
        public void SavePanelLayout() {
            try {
                if (m_panelLayoutIsCorrupt) {
                    return;
                }

                var sFolder = UccSettingsLoader.GetSettingsDirectory("App");
                var path = Path.Combine(sFolder, "panelLayout.xml");
                var panelContent = Path.Combine(sFolder, "panelContent.xml");

                m_logger.Trace("Save panel layout to file {0}", path);
                m_logger.Trace("Save panel content info to file {0}", panelContent);

                RestoreFloatForms();

                dockManager.SaveLayoutToXml(path);

                var tmpInfo = new PanelContentInfos {
                    PanelContents = new List<PanelContentInfo>(),
                    TopMostPanels = new List<string>()
                };

                foreach (var item in m_topMostPanels) {
                    tmpInfo.TopMostPanels.Add(item);
                }

                foreach (var widget in m_widgets) {
                    try {
                        var container = widget.Parent;
                        if (container == null) {
                            continue;
                        }
                        if (container.GetType() != typeof(ControlContainer)) {
                            continue;
                        }
                        var panel = ((ControlContainer)container).Panel;
                        if (panel == null) {
                            continue;
                        }

                        var panelId = panel.ID;

                        var url = string.Empty;
                        var guid = string.Empty;
                        var favorite = string.Empty;
                        var scriptErrors = true;
                        var allowNavigation = true;
                        var useChromium = false;

                        var groupId = string.Empty;
                        var groupName = string.Empty;

                        if (widget is WidgetWebBrowser webWidget) {
                            url = !string.IsNullOrEmpty(webWidget.DefaultUrl) ? webWidget.DefaultUrl : webWidget.Url;
                            guid = webWidget.ContentGuid;
                            favorite = webWidget.FavoriteName;
                            scriptErrors = webWidget.SuppressScriptErrors;
                            allowNavigation = webWidget.AllowNavigation;
                            useChromium = webWidget.UseChromium;
                        } else if (widget is WidgetDoorline doorlineWidget) {
                            url = doorlineWidget.DoorlineUrl;
                            guid = doorlineWidget.ContentGuid;
                            favorite = doorlineWidget.FavoriteName;
                        } else if (widget is WidgetIQueue queueWidget) {
                            groupId = queueWidget.GroupId;
                            groupName = queueWidget.GroupName;
                        }

                        var info = new PanelContentInfo {
                            PanelId = panelId.ToString(),
                            WidgetType = widget.GetType().ToString(),
                            ContentUrl = url,
                            ContentGuid = guid,
                            FavoriteName = favorite,
                            SuppressScriptErrors = scriptErrors,
                            AllowNavigation = allowNavigation,
                            UseChromium = useChromium,
                            GroupId = groupId,
                            GroupName = groupName,
                        };

                        tmpInfo.PanelContents.Add(info);
                    }
                    catch (Exception) {
                    }
                }

                var ser = new XmlSerializer(typeof(PanelContentInfos));

                using (TextWriter writer = new StreamWriter(panelContent, false, Encoding.UTF8)) {
                    ser.Serialize(writer, tmpInfo);
                }
            }
            catch (Exception ex) {
                m_logger.ErrorException("SavePanelLayout", ex);
            }
        }

        /// <summary>
        /// Load panel layout from a user selected layout name
        /// </summary>
        /// <param name="viewName"></param>
        public void LoadPanelLayout(string viewName) {
            var path = UccUtils.ApplicationPath() + "Layout\\" + viewName + "\\panelLayout.xml";
            var panelContent = UccUtils.ApplicationPath() + "Layout\\" + viewName + "\\panelContent.xml";

            LoadPanelLayout(path, panelContent);

            if (MainForm.Width < 800) {
                MainForm.Width = 800;
            }
            if (MainForm.Height < 600) {
                MainForm.Height = 600;
            }
        }

        /// <summary>
        /// Load previously saved layout at its default location
        /// And create panels with widgets at given location
        /// </summary>
        public void LoadPanelLayout() {
            try {
                var sFolder = UccSettingsLoader.GetSettingsDirectory("App");
                var path = Path.Combine(sFolder, "panelLayout.xml");
                var panelContent = Path.Combine(sFolder, "panelContent.xml");

                if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(panelContent)) {
                    return;
                }

                if (!File.Exists(panelContent) || !File.Exists(path)) {
                    return;
                }

                LoadPanelLayout(path, panelContent);
            }
            catch(PanelLayoutCorruptException) {
                throw;
            }
            catch (Exception ex) {
                m_logger.ErrorException("LoadPanel", ex);
            }
        }

        /// <summary>
        /// Load layout from the given files
        /// And create panels with widgets at given location
        /// </summary>
        /// <param name="panelXmlFilePath"></param>
        /// <param name="panelContentXmlFilePath"></param>
        public void LoadPanelLayout(string panelXmlFilePath, string panelContentXmlFilePath) {
            try {
                if (string.IsNullOrEmpty(panelXmlFilePath) || string.IsNullOrEmpty(panelContentXmlFilePath)) {
                    return;
                }

                if (!File.Exists(panelContentXmlFilePath) || !File.Exists(panelXmlFilePath)) {
                    return;
                }

                DeleteAllDockPanels();

                PanelContentInfos load = null;
                try {
                    m_logger.Trace("Load panel layout from {0}", panelXmlFilePath);
                    dockManager.RestoreLayoutFromXml(panelXmlFilePath);
                }
                catch (Exception ex) {
                    m_logger.ErrorException("Restore from XML failed.", ex);
                    m_panelLayoutIsCorrupt = true;
                    throw new PanelLayoutCorruptException(panelXmlFilePath, panelContentXmlFilePath, ex);
                }

                var ser = new XmlSerializer(typeof(PanelContentInfos));

                using (TextReader read = new StreamReader(panelContentXmlFilePath, Encoding.UTF8)) {
                    load = (PanelContentInfos)ser.Deserialize(read);
                }

                if (load == null) {
                    return;
                }

                foreach (var topMost in load.TopMostPanels) {
                    m_topMostPanels.Add(topMost);
                }

                foreach (var info in load.PanelContents) {
                    foreach (DockPanel panel in dockManager.Panels) {
                        if (panel.ID.ToString() != info.PanelId) {
                            continue;
                        }

                        XtraUserControl newWidget = null;
                        if (info.WidgetType == typeof(WidgetFunctionKeys).ToString()) {
                            newWidget = new WidgetFunctionKeys(ServerConnection, _barManager, MainForm);
                        } else if (info.WidgetType == typeof(WidgetCallmanager).ToString()) {
                            newWidget = new WidgetCallmanager(ServerConnection, _barManager, MainForm);
                        } else if (info.WidgetType == typeof(WidgetAddressbook).ToString()) {
                            newWidget = new WidgetAddressbook(ServerConnection, _barManager, MainForm);
                        } else if (info.WidgetType == typeof(WidgetChatManager).ToString()) {
                            newWidget = new WidgetChatManager(ServerConnection, _barManager, MainForm);
                        } else if (info.WidgetType == typeof(WidgetChatHistory).ToString()) {
                            newWidget = new WidgetChatHistory(ServerConnection, _barManager, MainForm);
                        } else if (info.WidgetType == typeof(WidgetRedirections).ToString()) {
                            newWidget = new WidgetRedirections(ServerConnection, _barManager, MainForm);
                        } else if (info.WidgetType == typeof(WidgetFmcPhoneList).ToString()) {
                            newWidget = new WidgetFmcPhoneList(ServerConnection, _barManager, MainForm);
                        } else if (info.WidgetType == typeof(WidgetCallList).ToString()) {
                            newWidget = new WidgetCallList(ServerConnection, _barManager, MainForm);
                        } else if (info.WidgetType == typeof(WidgetVoicemailList).ToString()) {
                            newWidget = new WidgetVoicemailList(ServerConnection, _barManager, MainForm);
                        } else if (info.WidgetType == typeof(WidgetFaxList).ToString()) {
                            newWidget = new WidgetFaxList(ServerConnection, _barManager, MainForm, MainForm.FaxQueue);
                        } else if (info.WidgetType == typeof(WidgetConferences).ToString()) {
                            newWidget = new WidgetConferences(ServerConnection, _barManager, MainForm);
                        } else if (info.WidgetType == typeof(WidgetIQueue).ToString()) {
                            newWidget = new WidgetIQueue(ServerConnection, _barManager, MainForm, info.GroupId, info.GroupName);
                        } else if (info.WidgetType == typeof(WidgetWebBrowser).ToString()) {
                            newWidget = new WidgetWebBrowser(ServerConnection, _barManager, MainForm, info.UseChromium) {
                                Url = info.ContentUrl, // do not edit property Url for undefined startup always edit DefaultUrl for startUrl
                                ContentGuid = info.ContentGuid,
                                FavoriteName = info.FavoriteName,
                                SuppressScriptErrors = info.SuppressScriptErrors,
                                AllowNavigation = info.AllowNavigation,
                            };
                        } else if (info.WidgetType == typeof(WidgetDoorline).ToString()) {
                            newWidget = new WidgetDoorline(ServerConnection, _barManager, MainForm) {
                                DoorlineUrl = info.ContentUrl,
                                ContentGuid = info.ContentGuid,
                                FavoriteName = info.FavoriteName,
                            };
                        }

                        if (newWidget != null) {
                            AssignToPanel(newWidget, panel);
                            break;
                        }
                    }
                }

                TearOffFloatForms();
                CalculateLayout();
            }
            catch (PanelLayoutCorruptException) {
                throw;
            }
            catch (Exception ex) {
                m_logger.ErrorException("LoadPanel", ex);
            }
        }

        public WidgetCallmanager CallManagerWidget => m_callManagerWidget;

        public WidgetAddressbook AddressbookWidget => m_addressbookWidget;

        public WidgetFunctionKeys FunctionKeysWidget => m_functionkeyWidget;

        public WidgetChatManager ChatPanelWidget => m_chatPanelWidget;

        public WidgetChatHistory ChatHistoryWidget => m_chatHistoryWidget;

        public WidgetRedirections RedirectionsWidget => m_redirectionsWidget;

        public WidgetFmcPhoneList FmcPhoneListWidget => m_fmcPhoneListWidget;

        public WidgetCallList CallListWidget => m_callListWidget;

        public WidgetFaxList FaxListWidget => m_faxListWidget;

        public WidgetConferences ConferencesWidget => m_conferencesWidget;

        public List<WidgetIQueue> IQueueWidgets => _iQueueWidgets.Values.ToList();

        public WidgetVoicemailList VoicemailListWidget => m_voicemailListWidget;

        public List<WidgetWebBrowser> WebBrowserWidgets => m_webBrowserWidgets.Values.ToList();

        public List<WidgetDoorline> DoorlineWidgets => m_doorlineWidgets.Values.ToList();

        private void PleaseMindTheGap() {
            var panels = new List<DockPanel>();
            foreach (DockPanel panel in dockManager.RootPanels) {
                if (panel.Dock != DockingStyle.Float && panel.Visibility == DockVisibility.Visible) {
                    panels.Add(panel);
                }
            }

            if (panels.Count == 0) {
                return;
            }

            if (panels.Count == 1) {
                panels[0].Dock = DockingStyle.Top;
                CalculateLayout();
                return;
            }
        }

        private void AdjustPanelHeight() {
            DockPanel test = null;
            var totalSolitairePanels = 0;
            foreach (DockPanel panel in dockManager.RootPanels) {
                if (panel.Dock != DockingStyle.Float && panel.Visibility == DockVisibility.Visible) {
                    totalSolitairePanels++;
                    test = panel;
                }
            }

            if (test == null) {
                return;
            }

            if (totalSolitairePanels > 1) {
                return;
            }

            if (test.Dock != DockingStyle.Top) {
                return;
            }

            if (test.Height == ClientSize.Height) {
                return;
            }

            test.Height = ClientSize.Height;
        }

        internal XtraUserControl GetIQueueWidget(string groupId) {
            XtraUserControl newWidget = null;

            foreach (var widget in  IQueueWidgets) {
                if (widget.GroupId.Equals(groupId)) {
                    newWidget = widget;
                }
            }

            return newWidget;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                try {
                    foreach (IComponent component in components.Components) {
                        try {
                            component.Dispose();
                        }
                        catch (Exception) {
                        }
                    }

                    components.Dispose();
                }
                catch (Exception) {
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.dockManager = new UcClient.MyDockManager(this.components);
            this.documentManager1 = new DevExpress.XtraBars.Docking2010.DocumentManager(this.components);
            this.tabbedView1 = new DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dockManager
            // 
            this.dockManager.DockingOptions.FloatOnDblClick = false;
            this.dockManager.DockingOptions.ShowAutoHideButton = false;
            this.dockManager.DockingOptions.ShowCaptionImage = true;
            this.dockManager.DockingOptions.ShowMaximizeButton = false;
            this.dockManager.Form = this;
            this.dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            this.dockManager.Docking += new DevExpress.XtraBars.Docking.DockingEventHandler(this.dockManager_Docking);
            this.dockManager.EndDocking += new DevExpress.XtraBars.Docking.EndDockingEventHandler(this.dockManager_EndDocking);
            this.dockManager.EndSizing += new DevExpress.XtraBars.Docking.EndSizingEventHandler(this.dockManager_EndSizing);
            this.dockManager.ShowingDockGuides += new DevExpress.XtraBars.Docking.ShowingDockGuidesEventHandler(this.dockManager_ShowingDockGuides);
            // 
            // documentManager1
            // 
            this.documentManager1.ContainerControl = this;
            this.documentManager1.View = this.tabbedView1;
            this.documentManager1.ViewCollection.AddRange(new DevExpress.XtraBars.Docking2010.Views.BaseView[] {
            this.tabbedView1});
            // 
            // ControlDockPanelArea
            // 
            this.Appearance.BackColor = System.Drawing.Color.Black;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "ControlDockPanelArea";
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.documentManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
