/*
 * A panel that shows function keys from the server connection as a grid of widgets inside a
 * scrollable area, with a search box whose server results replace the configured keys.
 * AddFunctionKeysToPanel filters keys by type and permission. AddFunctionKey turns each key into a
 * widget and records it under its key id in m_functionKeyWidgets. AdjustFunctionKeyWidth then
 * places the widgets in columns with separator lines. OnUccEvent routes server events either to
 * the widgets stored under a key id or to the search handling. Searches start after a timer pause,
 * are tracked by id in m_searchIds under a lock, and a set m_showingSearchResult stops key-change
 * events from replacing a displayed result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using NLog;
using UccAPI;

namespace UcClient
{
	/// <summary>
	/// Implements InterfaceWidget so the host can route server events to it, reskin it and ask for
	/// its panel title and icon.
	/// </summary>
	public class WidgetFunctionKeys : XtraUserControl, InterfaceWidget
	{
		private static Logger m_logger = NLog.LogManager.GetCurrentClassLogger();
		private UccServerConnection m_serverConnection;
		private BarManager m_barManager;
		private FormMain m_mainForm;
		/// <summary>
		/// The search result currently on screen; its id is terminated when the display changes or
		/// the search box is emptied.
		/// </summary>
		private UccFunctionKeySearchResult m_lastSearchResult;
		/// <summary>
		/// Set when a non-empty search result is shown and reset by ShowConfiguredFunctionKeys;
		/// while set, key-list change events are ignored.
		/// </summary>
		private bool m_showingSearchResult = false;

		/// <summary>
		/// Counts only key widgets added since the last clear; layout uses it instead of
		/// Controls.Count because the panel's Controls also hold separator lines.
		/// </summary>
		private int m_functionKeyCount;
		/// <summary>
		/// Several widgets can be stored under one key id, and every event for that id is forwarded
		/// to all of them.
		/// </summary>
		private MultiValueDictionary<string, InterfaceWidget> m_functionKeyWidgets = new MultiValueDictionary<string, InterfaceWidget>();
		private List<LabelControl> m_separatorLines = new List<LabelControl>();
		/// <summary>
		/// Default pixel sizes; CalculateLayout replaces them with UpScale'd values before each
		/// layout.
		/// </summary>
		private int m_separatorLineWidth = 1;
		private int m_marginBorder = 6;
		private int m_vertMarginBetweenKeys = 3;
		/// <summary>
		/// Ids of searches requested and not yet terminated; the search methods lock the set on
		/// each use.
		/// </summary>
		private HashSet<string> m_searchIds = new HashSet<string>();

		/// <summary>
		/// InitializeComponent must run before the Click subscription below, because it creates
		/// simpleButtonEditFunctionKeys.
		/// </summary>
		public WidgetFunctionKeys(UccServerConnection serverConnection, BarManager barManager, FormMain mainForm)
		{
			m_serverConnection = serverConnection;
			m_barManager = barManager;
			m_mainForm = mainForm;

			InitializeComponent();

			Disposed += WidgetFunctionKeys_Disposed;
			// Removed again in WidgetFunctionKeys_Disposed, so the main form stops calling into
			// this control after disposal.
			m_mainForm.ConnectionStateChanged += OnConnectionStateChanged;
			simpleButtonEditFunctionKeys.Click += OnEditFunctionKeyClicked;
		}

		private void OnConnectionStateChanged(object sender, EventArgs e)
		{
			SetEditFunctionKeyButtonState();
		}

		/// <summary>
		/// The button is enabled only when the main form reports a connection, a server connection
		/// exists and the 'settings' permission is granted.
		/// </summary>
		private void SetEditFunctionKeyButtonState()
		{
			if (m_mainForm.UciConnected == false || m_serverConnection == null)
			{
				simpleButtonEditFunctionKeys.Enabled = false;
			}
			else if (m_serverConnection.IsPermissionGranted("settings"))
			{
				simpleButtonEditFunctionKeys.Enabled = true;
			}
			else
			{
				simpleButtonEditFunctionKeys.Enabled = false;
				m_logger.Trace("No permission for editing function keys. Permission 'settings' is not granted.");
			}
		}

		private void WidgetFunctionKeys_Disposed(object sender, EventArgs e)
		{
			m_mainForm.ConnectionStateChanged -= OnConnectionStateChanged;
			Disposed -= WidgetFunctionKeys_Disposed;
			DestroyHandle();
		}

		/// <summary>
		/// Spacing is fixed before the inner panel width is taken from the scroll area, and keys
		/// are shown before skinning so ApplySkin also reaches the new widgets.
		/// </summary>
		private void WidgetFunctionKeys_Load(object sender, EventArgs e)
		{
			AdjustFunctionKeyControlDistanceToSearchbox(buttonEditFunctionKeySearch, xtraScrollableControl);

			flowLayoutPanel.Location = new Point(m_marginBorder, m_marginBorder);
			flowLayoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left;
			// Leaves m_marginBorder free on both sides, e.g. a 400 px wide client area gives 388
			// px.
			flowLayoutPanel.Width = xtraScrollableControl.ClientRectangle.Width - 2 * m_marginBorder;

			ShowConfiguredFunctionKeys();

			buttonEditFunctionKeySearch.Properties.NullValuePrompt = UccUtils.GetString("DisplayMessageSearchName");
			buttonEditFunctionKeySearch.Properties.NullValuePromptShowForEmptyValue = true;
			SetEditFunctionKeyButtonState();
			
			ApplySkin();
		}

		/// <summary>
		/// Only ever widens the gap: the list's top moves down and its height shrinks by the same
		/// amount, so its bottom edge stays put. With the designer layout the search box ends at 28
		/// and the list starts at 34; if UpScale(11) is 11, the gap 6 is below 11, the top becomes
		/// 39 and the height drops by 5.
		/// </summary>
		internal static void AdjustFunctionKeyControlDistanceToSearchbox(Control searchControl, Control functionKeyList) {
			int currentSpacing = functionKeyList.Top - searchControl.Bottom;
			int preferredSpacing = UccSkinManager.UpScale(11);
			if (currentSpacing < preferredSpacing) {
				int prevFuncBoxTop = functionKeyList.Top;
				functionKeyList.Top = searchControl.Bottom + preferredSpacing;
				int funcBoxDiff = functionKeyList.Top - prevFuncBoxTop;
				functionKeyList.Height -= funcBoxDiff;
			}
		}

		/// <summary>
		/// Scrolls only when the cursor is over the scroll area; the vertical bar takes priority,
		/// and the horizontal bar is used only if no vertical bar is visible.
		/// </summary>
		internal void OnFormMouseWheel(Point screenPos, int delta)
		{
			// Will panel be scrolled? Has user positioned the mouse cursor over the panel with function keys?
			Point panelPoint = this.xtraScrollableControl.PointToClient(screenPos);
			if (!this.xtraScrollableControl.ClientRectangle.Contains(panelPoint))
			{
				return;
			}

			// Only one scroll wheel here
			if (this.xtraScrollableControl.VerticalScroll.Visible == true)
			{
				int minimum = this.xtraScrollableControl.VerticalScroll.Minimum;
				int maximum = this.xtraScrollableControl.VerticalScroll.Maximum;
				// The delta is subtracted, so a positive wheel delta moves toward Minimum; e.g.
				// Value 200 and delta 120 give 80, while Value 50 gives -70, which is clamped to
				// Minimum.
				int value = this.xtraScrollableControl.VerticalScroll.Value - delta;

				if (value > maximum)
				{
					value = maximum;
				}
				if (value < minimum)
				{
					value = minimum;
				}

				this.xtraScrollableControl.VerticalScroll.Value = value;
			}
			else if (this.xtraScrollableControl.HorizontalScroll.Visible == true)
			{
				int minimum = this.xtraScrollableControl.HorizontalScroll.Minimum;
				int maximum = this.xtraScrollableControl.HorizontalScroll.Maximum;
				int value = this.xtraScrollableControl.HorizontalScroll.Value - delta;

				if (value > maximum)
				{
					value = maximum;
				}
				if (value < minimum)
				{
					value = minimum;
				}

				this.xtraScrollableControl.HorizontalScroll.Value = value;
			}
		}

		/// <summary>
		/// Any exception from a handler is logged and not rethrown, so one bad event does not stop
		/// later ones.
		/// </summary>
		public void OnUccEvent(UccEventBase uccEvent)
		{
			try
			{
				switch (uccEvent.EventType)
				{
					case UccEventType.UccFunctionKeysChangedEvent:
						// The configured keys are reloaded from the server later by
						// ShowConfiguredFunctionKeys, so skipping the change here loses nothing.
						if (m_showingSearchResult)
						{
							// Search result is currently being displayed in panel.
							return;
						}
						UccFunctionKeysChangedEvent functionKeysChanged = (UccFunctionKeysChangedEvent)uccEvent;

						// The event's key list replaces the panel content wholesale, including a
						// fresh add-key entry when permitted.
						AddFunctionKeysToPanel(functionKeysChanged.FunctionKeys, true);
						break;

					case UccEventType.UccFunctionKeyStateEvent:
						{
							// This change is for updating the state icon of a BLF. The change is applied regardless of whether BLF is in panel.
							UccFunctionKeyStateEvent functionKeyState = (UccFunctionKeyStateEvent)uccEvent;
							// Events for ids with no widget on the panel are dropped without
							// logging.
							if (m_functionKeyWidgets.TryGetValue(functionKeyState.FunctionKey.Id, out var widgets) == false)
							{
								// Widget for Id is not found
								return;
							}

							foreach (InterfaceWidget widget in widgets)
							{
								widget.OnUccEvent(uccEvent);
							}
							break;
						}

					case UccEventType.UccGetRedirectionsForKeyAsyncEvent:
						{
							// Redirection and call-info replies are matched to widgets by
							// FunctionKeyId, in the same way as state events.
							UccGetRedirectionsForKeyAsyncEvent eventTyped = (UccGetRedirectionsForKeyAsyncEvent)uccEvent;
							if (m_functionKeyWidgets.TryGetValue(eventTyped.FunctionKeyId, out var widgets) == false)
							{
								// Widget for Id is not found
								return;
							}

							foreach (InterfaceWidget widget in widgets)
							{
								widget.OnUccEvent(uccEvent);
							}
							break;
						}
					case UccEventType.UccGetCallInfoForKeyAsyncEvent:
						{
							UccGetCallInfoForKeyAsyncEvent eventTyped = (UccGetCallInfoForKeyAsyncEvent)uccEvent;
							if (m_functionKeyWidgets.TryGetValue(eventTyped.FunctionKeyId, out var widgets) == false)
							{
								// Widget for Id is not found
								return;
							}

							foreach (InterfaceWidget widget in widgets)
							{
								widget.OnUccEvent(uccEvent);
							}
							break;
						}

					case UccEventType.UccSearchFunctionKeyAsyncEvent:
						{
							UccSearchFunctionKeyAsyncEvent eventTyped = (UccSearchFunctionKeyAsyncEvent)uccEvent;
							// OnSearchResult decides whether this result is still wanted before
							// anything is shown.
							OnSearchResult(eventTyped.SearchResult);
							break;
						}
				}
			}
			catch (Exception err)
			{
				m_logger.ErrorException("OnUccEvent", err);
			}
		}

		/// <summary>
		/// Always includes the add-key entry, subject to the 'settings' permission checked in
		/// AddFunctionKeysToPanel.
		/// </summary>
		private void ShowConfiguredFunctionKeys()
		{
			var functionKeys = m_serverConnection.GetFunctionKeys();
			{
				AddFunctionKeysToPanel(functionKeys, true);
			}
			m_showingSearchResult = false;
		}

		/// <summary>
		/// Clears the panel first, so the given list fully replaces what was shown; layout is
		/// recalculated at the end even if adding failed.
		/// </summary>
		public void AddFunctionKeysToPanel(List<UccFunctionKey> functionKeys, bool showAddKeyButton)
		{
			ClearFunctionKeysFromPanel();

			if (showAddKeyButton == true && (m_serverConnection.IsPermissionGranted("settings")))
			{
				// The entry is appended to the list passed in, so the caller's list contains it
				// afterward.
				functionKeys.Add(new UccFunctionKey(UccFunctionKeyType.TypeUccClientAddNewFunctionKey, UccUtils.GetString("TitleFunctionKeyAddNewKey")));
			}

			try
			{
				int index = 0;
				foreach (UccFunctionKey functionKey in functionKeys)
				{
					// Module keys need 'fkey_module_key' and redirection or record keys need
					// 'redirection'; the listed unsupported types are always skipped, and all
					// other types go on to AddFunctionKey.
					switch (functionKey.KeyType)
					{
						case UccFunctionKeyType.TypeModuleActivation:
							if (!m_serverConnection.IsPermissionGranted("fkey_module_key"))
							{
								// No permission for showing 'Module' keys. Skip this key
								continue;
							}
							break;
						case UccFunctionKeyType.OutgoingRedirectionLabel:
						case UccFunctionKeyType.OutgoingRedirectionToggle:
						case UccFunctionKeyType.IncomingRedirectionLabel:
						case UccFunctionKeyType.IncomingRedirectionToggle:
						case UccFunctionKeyType.Record:
							if (!m_serverConnection.IsPermissionGranted("redirection"))
							{
								continue;
							}
							break;
						case UccFunctionKeyType.CalendarManager:
							// This key type is not supported as of now (old keys are ignored)
							continue;
						case UccFunctionKeyType.TypePhoneContactList:
							// This key type is not supported as of now (old keys are ignored)
							continue;
						case UccFunctionKeyType.OutgoingRedirectionAgentToggle:
							// This key type is not supported as of now (old keys are ignored)
							continue;
						case UccFunctionKeyType.IncomingRedirectionAgentToggle:
							// This key type is not supported as of now (old keys are ignored)
							continue;
						case UccFunctionKeyType.TypeGroupLogin:
							// This key type is not supported as of now (old keys are ignored)
							continue;
						case UccFunctionKeyType.CallDispatcherStatus:
							// This key type is not supported as of now (old keys are ignored)
							continue;
						case UccFunctionKeyType.CallDispatcherAgentToggle:
							// This key type is not supported as of now (old keys are ignored)
							continue;
					}
					// The index advances only for keys that passed the filter above, and it sets
					// the key's position among the panel's child controls.
					AddFunctionKey(functionKey, index++);
				}

			}
			catch (Exception err)
			{
				// Keys added before the failure stay on the panel and are still laid out.
				m_logger.ErrorException("", err);
			}

			CalculateLayout();
		}

		/// <summary>
		/// Busy-lamp and queue-agent keys get the expandable WidgetBusyLampField; every other type
		/// gets WidgetFunctionKey, except quick-dial keys with no name, which are not shown at all.
		/// </summary>
		private void AddFunctionKey(UccFunctionKey functionKey, int index)
		{
			UserControl newControl = null;
			switch (functionKey.KeyType)
			{
				case UccFunctionKeyType.TypeBusyLampField:
				case UccFunctionKeyType.QueueAgent:
					newControl = new WidgetBusyLampField(functionKey, m_serverConnection, m_mainForm, m_barManager, BlfVisualizationType.BlfRegularExpandOverlay);
					break;
				default:
					{
						if (functionKey.KeyType == UccFunctionKeyType.TypeQuickDial && string.IsNullOrEmpty(functionKey.Name))
						{
							return;
						}
						newControl = new WidgetFunctionKey(functionKey, m_serverConnection, m_mainForm);
						break;
					}
			}

			if (newControl != null)
			{
				flowLayoutPanel.Controls.Add(newControl);
				// Child order in Controls is the display order that AdjustFunctionKeyWidth walks
				// through.
				flowLayoutPanel.Controls.SetChildIndex(newControl, index);

				m_functionKeyCount++;
				// Both widget classes must implement InterfaceWidget, or this cast throws and
				// AddFunctionKeysToPanel logs the error.
				m_functionKeyWidgets.Add(functionKey.Id, (InterfaceWidget)newControl);
			}
		}

		/// <summary>
		/// Marks each busy-lamp widget's user as unavailable for chat and telephony, then feeds it
		/// a state event built from its own key so it redraws through its normal event path.
		/// </summary>
		internal void ShowAllBlfsAsOffline()
		{
			foreach (var widgetSet in m_functionKeyWidgets.Values)
			{
				foreach (var widget in widgetSet)
				{
					WidgetBusyLampField blf = widget as WidgetBusyLampField;
					if (blf != null)
					{
						blf.FunctionKey.UserState.ChatPresence = UccXmppPresenceState.Unavailable;
						blf.FunctionKey.UserState.TelephonyState = UccTelephonyUserState.Unavailable;

						UccFunctionKeyStateEvent functionKeyState = new UccFunctionKeyStateEvent(blf.FunctionKey);
						blf.OnUccEvent(functionKeyState);
					}
				}
			}
		}

		/// <summary>
		/// If the text box was not already empty, clearing it reloads the configured keys via
		/// EditValueChanged; ClearFunctionKeysFromPanel then leaves the panel empty anyway. Tracked
		/// search ids are dropped locally here without any TerminateSearchRequest call.
		/// </summary>
		public void ClearFunctionKeysAndResetSearch()
		{
			// This call to result in OnEditValueChanged, which if char count > 0 triggers searching.
			buttonEditFunctionKeySearch.Text = string.Empty;
			ClearFunctionKeysFromPanel();

			if (m_searchIds == null)
			{
				return;
			}
			lock (m_searchIds)
			{
				m_searchIds.Clear();
			}
		}

		/// <summary>
		/// Works in two phases: every widget is removed from the panel first, then all are
		/// disposed. Widgets found in the map but not on the panel are not disposed, yet they are
		/// still dropped from the map.
		/// </summary>
		public void ClearFunctionKeysFromPanel()
		{
			List<UserControl> controlsToDispose = new List<UserControl>();
			foreach (var widgetSet in m_functionKeyWidgets.Values)
			{
				foreach (var widget in widgetSet)
				{
					UserControl control = widget as UserControl;
					if (control != null && flowLayoutPanel.Controls.Contains(control))
					{
						controlsToDispose.Add(control);
						// Doing removal here, since a blank panel is needed instead of flickering removed widgets
						flowLayoutPanel.Controls.Remove(control);
					}
				}
			}

			foreach (var widget in controlsToDispose)
			{
				widget.Dispose();
			}
			m_functionKeyWidgets.Clear();
			foreach (var line in m_separatorLines)
			{
				flowLayoutPanel.Controls.Remove(line);
				line.Dispose();
			}
			m_separatorLines.Clear();
			m_functionKeyCount = 0;
		}

		public WidgetTypes WidgetType { get { return WidgetTypes.WidgetFunctionKeys; } }

		/// <summary>
		/// Margins are rescaled for the current display scaling before the spacing and key grid are
		/// recomputed.
		/// </summary>
		public void CalculateLayout()
		{
			m_separatorLineWidth = UccSkinManager.UpScale(1);
			m_marginBorder = UccSkinManager.UpScale(6);
			m_vertMarginBetweenKeys = UccSkinManager.UpScale(3);

			AdjustFunctionKeyControlDistanceToSearchbox(buttonEditFunctionKeySearch, xtraScrollableControl);
			AdjustFunctionKeyWidth();
		}

		/// <summary>
		/// Uses the first child's minimum, maximum and current size as the template for every key.
		/// After a clear, separators are added only after the keys, so Controls[0] is a key
		/// whenever any key exists.
		/// </summary>
		public void AdjustFunctionKeyWidth()
		{
			try
			{
				// With no keys the inner panel collapses to a small strip spanning the scroll
				// area's width.
				if (m_functionKeyCount == 0 || flowLayoutPanel.Controls.Count == 0)
				{
					flowLayoutPanel.Height = UccSkinManager.UpScale(10);
					flowLayoutPanel.Width = xtraScrollableControl.ClientRectangle.Width - 2 * m_marginBorder;
					return;
				}

				// Init status of main panel's vertical scrollbar
				var initVertScrollState = xtraScrollableControl.VerticalScroll.Visible;
				// Recalculate layout if vertical scrollbar is toggled on/off
				for (int pass = 0; pass < 2; pass++)
				{
					int minKeyWidth = flowLayoutPanel.Controls[0].MinimumSize.Width;
					int maxKeyWidth = flowLayoutPanel.Controls[0].MaximumSize.Width;
					int keyWidth = flowLayoutPanel.Controls[0].Size.Width;
					int keyHeight = flowLayoutPanel.Controls[0].Size.Height;
					int panelTotalWidth = xtraScrollableControl.ClientRectangle.Width - 2 * m_marginBorder;
					int colNo = 1;
					int rowNo;

					// Three cases: one key fits the width, so a single stretched column; wider
					// than one key, so several columns; narrower than the minimum, so one column
					// at minimum width.
					if (panelTotalWidth >= minKeyWidth && panelTotalWidth <= maxKeyWidth)
					{
						keyWidth = panelTotalWidth;
						colNo = 1;
						rowNo = m_functionKeyCount / colNo;
						if (m_functionKeyCount % colNo != 0)
						{
							rowNo += 1;
						}
					}
					else if (panelTotalWidth > maxKeyWidth)
					{
						// Adjust width of keys based on number of columns and rows. Try to fix as many keys on one column as possible.
						int maxColNo = (panelTotalWidth + 2 * m_marginBorder + m_separatorLineWidth) / (minKeyWidth + 2 * m_marginBorder + m_separatorLineWidth);
						int minColNo = (panelTotalWidth + 2 * m_marginBorder + m_separatorLineWidth) / (maxKeyWidth + 2 * m_marginBorder + m_separatorLineWidth);
						if (maxColNo == 0)
						{
							maxColNo = 1;
						}
						if (minColNo == 0)
						{
							minColNo = 1;
						}
						// Rows that fit in the visible height: with height 400 and key height 40,
						// (400-12+3)/43 = 9.
						int maxRowNo = (xtraScrollableControl.ClientRectangle.Height - 2 * m_marginBorder + m_vertMarginBetweenKeys) / (keyHeight + m_vertMarginBetweenKeys);
						if (maxRowNo == 0)
						{
							maxRowNo = 1;
						}
						// set number of columns to a max of number of keys in a row
						int bestNumberOfCols = maxColNo;
						// Picks the fewest columns in the range whose visible rows hold all keys;
						// 20 keys at 9 rows fit in 3 columns. If none fits, maxColNo stays.
						for (int i = minColNo; i <= maxColNo; i++)
						{
							if (m_functionKeyCount <= i * maxRowNo)
							{
								bestNumberOfCols = i;
								break;
							}
						}
						// bestNumberOfCols greater than number of function keys will cause empty place
						if (bestNumberOfCols > m_functionKeyCount)
						{
							bestNumberOfCols = m_functionKeyCount;
						}
						// colNo is derived from the rows and sizes the panel and separators, while
						// keyWidth below uses bestNumberOfCols. In the example, 20 keys over 9
						// rows give colNo 3.
						rowNo = maxRowNo;
						// row number greater than key numbers will cause empty space
						if (rowNo > m_functionKeyCount)
						{
							rowNo = m_functionKeyCount;
						}
						colNo = m_functionKeyCount / rowNo;
						if (m_functionKeyCount % rowNo != 0)
						{
							colNo += 1;
						}
						// Example: 801/3 - 1 - 12 = 254, which the clamp below cuts to the maximum
						// of 250.
						keyWidth = (panelTotalWidth + 2 * m_marginBorder + m_separatorLineWidth) / bestNumberOfCols - m_separatorLineWidth - 2 * m_marginBorder;
						if (keyWidth > maxKeyWidth)
						{
							keyWidth = maxKeyWidth;
						}
						if (keyWidth < minKeyWidth)
						{
							keyWidth = minKeyWidth;
						}
					}
					else
					{
						keyWidth = minKeyWidth;
						colNo = 1;
						rowNo = m_functionKeyCount / colNo;
						if (m_functionKeyCount % colNo != 0)
						{
							rowNo += 1;
						}
					}

					// set size of container for FunctionKeys
					if (colNo == 1)
					{
						flowLayoutPanel.Width = xtraScrollableControl.ClientRectangle.Width - 2 * m_marginBorder;
					}
					else
					{
						flowLayoutPanel.Width = colNo * keyWidth + (colNo - 1) * (2 * m_marginBorder + m_separatorLineWidth);
					}
					// Example: 9 rows of 40 px with 3 px gaps give 387 px.
					flowLayoutPanel.Height = rowNo * keyHeight + (rowNo - 1) * m_vertMarginBetweenKeys;

					// Remove separator lines if there're no separators
					if (colNo == 1 || colNo - 1 != m_separatorLines.Count)
					{
						foreach (var separator in m_separatorLines)
						{
							flowLayoutPanel.Controls.Remove(separator);
							separator.Dispose();
						}
						m_separatorLines.Clear();
					}
					if (colNo > 1)
					{
						// set size and location of separator lines
						int separatorHeight = xtraScrollableControl.ClientRectangle.Height - 2 * m_marginBorder;
						if (separatorHeight > rowNo * keyHeight + (rowNo - 1) * m_vertMarginBetweenKeys)
						{
							separatorHeight = rowNo * keyHeight + (rowNo - 1) * m_vertMarginBetweenKeys;
						}
						if (m_separatorLines.Count == 0)
						{
							for (int i = 0; i < colNo - 1; i++)
							{
								// A 1 px wide bordered label serves as a vertical line; each is
								// added after the keys, so it never becomes Controls[0].
								LabelControl line = new LabelControl();
								line.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
								line.AutoSizeMode = LabelAutoSizeMode.None;
								line.Width = 1;
								flowLayoutPanel.Controls.Add(line);
								line.Anchor = AnchorStyles.None;
								line.AutoSizeMode = LabelAutoSizeMode.None;
								m_separatorLines.Add(line);
							}
						}

						for (int i = 0; i < m_separatorLines.Count; i++)
						{
							var control = m_separatorLines[i] as Control;
							control.Height = separatorHeight;
							control.Width = 1;
							// Sits midway in the gap after column i: with keyWidth 250, margin 6
							// and separator 1, lines fall at x = 256 and 519, while columns start
							// at 0, 263 and 526.
							control.Location = new Point((i + 1) * (keyWidth + m_marginBorder) + i * (m_marginBorder + m_separatorLineWidth), 0);
						}
					}

					int currentColNo = 0;
					int currentRowNo = 0;
					// Fills column by column: rows run down first, and after rowNo keys the next
					// column starts. Only controls of exactly type LabelControl are treated as
					// separators, and a failure on one control is ignored.
					foreach (Control control in flowLayoutPanel.Controls)
					{
						try
						{
							if (control.GetType() == typeof(LabelControl))
							{
								continue;
							}
							control.Width = keyWidth;
							Point location = new Point(currentColNo * (keyWidth + 2 * m_marginBorder + m_separatorLineWidth),
								currentRowNo * (keyHeight + m_vertMarginBetweenKeys));
							control.Location = location;

							currentRowNo += 1;
							if (currentRowNo >= rowNo)
							{
								currentRowNo = 0;
								currentColNo++;
							}
						}
						catch (Exception) { }
					}

					// Recalculate if not stable 
					if (initVertScrollState == xtraScrollableControl.VerticalScroll.Visible)
					{
						break;
					}
				}
			}
			catch (Exception err)
			{
				m_logger.ErrorException("AdjustFunctionKeyWidth", err);
			}
		}

		/// <summary>
		/// Only busy-lamp widgets are reskinned; a failure on one widget does not stop the rest.
		/// </summary>
		internal void RefreshBlfs()
		{
			foreach (var widgetSet in m_functionKeyWidgets.Values)
			{
				foreach (var widget in widgetSet)
				{
					try
					{
						WidgetBusyLampField blf = widget as WidgetBusyLampField;
						if (blf == null)
						{
							continue;
						}
						blf.ApplySkin();
					}
					catch (Exception) { }
				}
			}
		}


		/// <summary>
		/// Separators created after this call keep their default border color until ApplySkin runs
		/// again.
		/// </summary>
		public void ApplySkin()
		{
			xtraScrollableControl.Appearance.BackColor = UccSkinManager.GetColor(UccColors.UccFillColorSelected);
			flowLayoutPanel.BackColor = UccSkinManager.GetColor(UccColors.UccFillColorSelected);

			foreach (var widgetSet in m_functionKeyWidgets.Values)
			{
				foreach (var widget in widgetSet)
				{
					try
					{
						widget.ApplySkin();
					}
					catch (Exception) { }
				}
			}

			foreach (var separator in m_separatorLines)
			{
				separator.Appearance.BorderColor = UccSkinManager.GetColor(UccColors.UccBorderColor2);
			}

			Size iconSize = UccSkinManager.UpScaleSize(16, 16);
			simpleButtonEditFunctionKeys.RegularImage = UccSkinManager.RenderSvg("Common", "icon_edit.svg", iconSize, UccColors.UccTextColorLight);
			simpleButtonEditFunctionKeys.MouseOverImage = UccSkinManager.RenderSvg("Common", "icon_edit.svg", iconSize, UccColors.UccFillColorSelected);
		}

		public Image GetPanelIcon()
		{
			return ImageUtils.EnlargeCanvas(UccSkinManager.RenderSvg("Panels", "window_option_blf.svg", UccSkinManager.UpScaleSize(44, 22)), UccSkinManager.UpScalePadding(0, 0, 4, 0));
		}

		public string GetPanelTitle()
		{
			return UccUtils.GetString("TitleFunctionKeyPanel");
		}

		private void WidgetFunctionKeys_ClientSizeChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Only the predefined Close button acts here.
		/// </summary>
		private void buttonEditFunctionKeySearch_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
		{
			// This call to result in OnEditValueChanged, which if char count > 0 triggs searching.
			if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Close)
			{
				buttonEditFunctionKeySearch.Text = string.Empty;
				ShowConfiguredFunctionKeys();
			}
		}

		/// <summary>
		/// Each edit restarts the 1000 ms timer, so a search starts only once typing pauses. An
		/// emptied box instead cancels the displayed search at once, restores the configured keys
		/// and clears any warning.
		/// </summary>
		private void buttonEditFunctionKeySearch_EditValueChanged(object sender, EventArgs e)
		{
			timerStartSearch.Stop();
			if (String.IsNullOrEmpty(buttonEditFunctionKeySearch.Text))
			{
				TerminateDisplayedSearchRequest();
				ShowConfiguredFunctionKeys();
				dxErrorProvider.ClearErrors();
				return;
			}
			else
			{
				timerStartSearch.Start();
			}
		}

		/// <summary>
		/// Terminates all pending search requests.
		/// </summary>
		private void TerminateAllSearchRequests()
		{
			// The server is told to terminate only while logged in, but the local id set is
			// emptied either way.
			m_lastSearchResult = null;
			lock (m_searchIds)
			{
				if (m_serverConnection.ServerConnectionState == UccServerConnectionState.ConnectionStateLoggedIn)
				{
					foreach (var searchId in m_searchIds)
					{
						m_serverConnection.TerminateSearchRequest(searchId);
					}
				}
				m_searchIds.Clear();
			}
		}

		/// <summary>
		/// Terminates search request that is currently being displayed as a search result list.
		/// </summary>
		private void TerminateDisplayedSearchRequest()
		{
			UccFunctionKeySearchResult lastSearchResult = m_lastSearchResult;
			m_lastSearchResult = null;
			if (lastSearchResult == null)
			{
				return;
			}

			TerminateSearchRequest(lastSearchResult.SearchId);
		}

		/// <summary>
		/// Terminates search.
		/// </summary>
		/// <param name="searchId">id of search to terminate.</param>
		private void TerminateSearchRequest(string searchId)
		{
			// The id leaves the local set first, so a reply that arrives later for it is ignored
			// by OnSearchResult.
			lock (m_searchIds)
			{
				m_searchIds.Remove(searchId);
			}
			m_serverConnection.TerminateSearchRequest(searchId);
		}

		/// <summary>
		/// Results with an untracked id are ignored. A result whose term no longer matches the box
		/// is dropped and terminated; for example, a reply for "ab" that arrives after the text
		/// became "abc". A matching result is shown. Server calls happen outside the lock.
		/// </summary>
		internal void OnSearchResult(UccFunctionKeySearchResult searchResult)
		{

			bool terminateSearchInnactive = false;
			bool showSearchResult = false;
			lock (m_searchIds)
			{
				if (m_searchIds.Contains(searchResult.SearchId))
				{
					if (searchResult.SearchTerm != buttonEditFunctionKeySearch.Text)
					{
						// Skip and terminate outdated searches
						m_searchIds.Remove(searchResult.SearchId);
						terminateSearchInnactive = true;
					}
					else
					{
						showSearchResult = true;
					}
				}
			}

			if (showSearchResult == true)
			{
				ShowSearchResult(searchResult);
			}

			if (terminateSearchInnactive == true)
			{
				m_serverConnection.TerminateSearchRequest(searchResult.SearchId);
			}
		}

		private void ShowSearchResult(UccFunctionKeySearchResult searchResult)
		{
			// The thread check only logs; the method still continues on any thread.
			if (Thread.CurrentThread.Name != "MainGUI")
			{
				m_logger.Error("This code must execute on the main GUI thread");
			}
			// The previously displayed search is terminated before the new one takes its place.
			TerminateDisplayedSearchRequest();

			// An empty result is terminated at once; the panel, already cleared by the timer tick,
			// stays empty and m_showingSearchResult is left as it was.
			if (searchResult.FunctionKeys.Count == 0)
			{
				TerminateSearchRequest(searchResult.SearchId);
			}
			else
			{
				AddFunctionKeysToPanel(searchResult.FunctionKeys, false);
				// Remembered so the next displayed result or an emptied search box terminates it.
				m_lastSearchResult = searchResult;
				// Show search result if no new searches are being done. This also suppresses any FKey changes (blf changes)
				m_showingSearchResult = true;
			}
		}

		private void buttonEditFunctionKeySearch_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Clearing the text goes through EditValueChanged, which restores the configured keys.
			if (e.KeyChar == (char)Keys.Escape)
			{
				buttonEditFunctionKeySearch.Text = string.Empty;
			}
		}

		/// <summary>
		/// The timer is stopped first, so each pause in typing starts at most one search.
		/// </summary>
		private void timerStartSearch_Tick(object sender, EventArgs e)
		{
			timerStartSearch.Stop();

			string searchText = buttonEditFunctionKeySearch.Text;

			if (String.IsNullOrEmpty(searchText))
			{
				// no text to search.
				dxErrorProvider.ClearErrors();
			}
			else if (searchText.Trim().Length < 2)
			{
				// less then 2 characters in search term
				dxErrorProvider.SetError(buttonEditFunctionKeySearch, UccUtils.GetString("MessageWarningSearchStringTooShort"));
				dxErrorProvider.SetErrorType(buttonEditFunctionKeySearch, ErrorType.Warning);

				ClearFunctionKeysFromPanel();
			}
			else
			{
				dxErrorProvider.ClearErrors();
				// The id is registered before the request is sent, since OnSearchResult ignores
				// any reply whose id is not in the set.
				string searchId = Guid.NewGuid().ToString();

				lock (m_searchIds)
				{
					m_searchIds.Add(searchId);
				}

				ClearFunctionKeysFromPanel();

				m_serverConnection.SearchFunctionKeysAsync(searchText, searchId, true);
			}
		}

		private void OnEditFunctionKeyClicked(object sender, EventArgs e)
		{
			ShowFunctionKeyEditor();
		}

		/// <summary>
		/// While the modal editor is open the parent form is not top-most; its earlier TopMost
		/// value is restored after ShowDialog returns.
		/// </summary>
		internal void ShowFunctionKeyEditor()
		{
			Form functionKeysEditor = new FormFunctionKeysEditor(m_serverConnection, m_mainForm, m_barManager);
			functionKeysEditor.StartPosition = FormStartPosition.CenterParent;

			bool initWindowTopMost = false;
			if (this.ParentForm != null)
			{
				initWindowTopMost = this.ParentForm.TopMost;
				this.ParentForm.TopMost = false;
			}

			functionKeysEditor.ShowDialog();

			if (this.ParentForm != null)
			{
				this.ParentForm.TopMost = initWindowTopMost;
			}
		}

		#region WindowsFormsItems
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl;
		private System.Windows.Forms.Panel flowLayoutPanel;
		private DevExpress.XtraEditors.LabelControl labelControlSeparator;
		private DevExpress.XtraEditors.ButtonEdit buttonEditFunctionKeySearch;
		private System.Windows.Forms.Timer timerStartSearch;
		private DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider dxErrorProvider;
		private PictBoxButton simpleButtonEditFunctionKeys;
		private DevExpress.XtraEditors.PanelControl panelControlWidgetBackground;

		/// <summary>
		/// components owns the search timer and the error provider, so both are disposed here.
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
		/// Sets the 1000 ms search timer and nests the key panel inside the scroll area, below the
		/// search box and separator line.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.xtraScrollableControl = new DevExpress.XtraEditors.XtraScrollableControl();
			this.flowLayoutPanel = new System.Windows.Forms.Panel();
			this.labelControlSeparator = new DevExpress.XtraEditors.LabelControl();
			this.buttonEditFunctionKeySearch = new DevExpress.XtraEditors.ButtonEdit();
			this.timerStartSearch = new System.Windows.Forms.Timer(this.components);
			this.dxErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
			this.simpleButtonEditFunctionKeys = new UcClient.PictBoxButton();
			this.panelControlWidgetBackground = new DevExpress.XtraEditors.PanelControl();
			this.xtraScrollableControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.buttonEditFunctionKeySearch.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleButtonEditFunctionKeys)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControlWidgetBackground)).BeginInit();
			this.panelControlWidgetBackground.SuspendLayout();
			this.SuspendLayout();
			// 
			// xtraScrollableControl
			// 
			this.xtraScrollableControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.xtraScrollableControl.Controls.Add(this.flowLayoutPanel);
			this.xtraScrollableControl.Location = new System.Drawing.Point(0, 34);
			this.xtraScrollableControl.Name = "xtraScrollableControl";
			this.xtraScrollableControl.Size = new System.Drawing.Size(400, 366);
			this.xtraScrollableControl.TabIndex = 0;
			// 
			// flowLayoutPanel
			// 
			this.flowLayoutPanel.Location = new System.Drawing.Point(80, 61);
			this.flowLayoutPanel.Name = "flowLayoutPanel";
			this.flowLayoutPanel.Size = new System.Drawing.Size(200, 100);
			this.flowLayoutPanel.TabIndex = 0;
			// 
			// labelControlSeparator
			// 
			this.labelControlSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelControlSeparator.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.labelControlSeparator.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.labelControlSeparator.Location = new System.Drawing.Point(0, 33);
			this.labelControlSeparator.Name = "labelControlSeparator";
			this.labelControlSeparator.Size = new System.Drawing.Size(400, 1);
			this.labelControlSeparator.TabIndex = 3;
			// 
			// buttonEditFunctionKeySearch
			// 
			this.buttonEditFunctionKeySearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonEditFunctionKeySearch.Location = new System.Drawing.Point(6, 8);
			this.buttonEditFunctionKeySearch.Name = "buttonEditFunctionKeySearch";
			this.buttonEditFunctionKeySearch.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Close)});
			this.buttonEditFunctionKeySearch.Size = new System.Drawing.Size(348, 20);
			this.buttonEditFunctionKeySearch.TabIndex = 6;
			this.buttonEditFunctionKeySearch.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonEditFunctionKeySearch_ButtonClick);
			this.buttonEditFunctionKeySearch.EditValueChanged += new System.EventHandler(this.buttonEditFunctionKeySearch_EditValueChanged);
			this.buttonEditFunctionKeySearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.buttonEditFunctionKeySearch_KeyPress);
			// 
			// timerStartSearch
			// 
			this.timerStartSearch.Interval = 1000;
			this.timerStartSearch.Tick += new System.EventHandler(this.timerStartSearch_Tick);
			// 
			// dxErrorProvider
			// 
			this.dxErrorProvider.ContainerControl = this;
			// 
			// simpleButtonEditFunctionKeys
			// 
			this.simpleButtonEditFunctionKeys.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.simpleButtonEditFunctionKeys.Location = new System.Drawing.Point(374, 10);
			this.simpleButtonEditFunctionKeys.Name = "simpleButtonEditFunctionKeys";
			this.simpleButtonEditFunctionKeys.Size = new System.Drawing.Size(16, 16);
			this.simpleButtonEditFunctionKeys.TabIndex = 7;
			this.simpleButtonEditFunctionKeys.TabStop = false;
			// 
			// panelControlWidgetBackground
			// 
			this.panelControlWidgetBackground.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControlWidgetBackground.Controls.Add(this.simpleButtonEditFunctionKeys);
			this.panelControlWidgetBackground.Controls.Add(this.buttonEditFunctionKeySearch);
			this.panelControlWidgetBackground.Controls.Add(this.labelControlSeparator);
			this.panelControlWidgetBackground.Controls.Add(this.xtraScrollableControl);
			this.panelControlWidgetBackground.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControlWidgetBackground.Location = new System.Drawing.Point(0, 0);
			this.panelControlWidgetBackground.Name = "panelControlWidgetBackground";
			this.panelControlWidgetBackground.Size = new System.Drawing.Size(400, 400);
			this.panelControlWidgetBackground.TabIndex = 8;
			// 
			// WidgetFunctionKeys
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelControlWidgetBackground);
			this.Name = "WidgetFunctionKeys";
			this.Size = new System.Drawing.Size(400, 400);
			this.Load += new System.EventHandler(this.WidgetFunctionKeys_Load);
			this.ClientSizeChanged += new System.EventHandler(this.WidgetFunctionKeys_ClientSizeChanged);
			this.xtraScrollableControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.buttonEditFunctionKeySearch.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dxErrorProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.simpleButtonEditFunctionKeys)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControlWidgetBackground)).EndInit();
			this.panelControlWidgetBackground.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
