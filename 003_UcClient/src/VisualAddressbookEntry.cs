/*
 * Displays one address book contact in a tool window, lets the user call, chat or email it, and
 * lets the user edit or create it through the server's REST wrapper. Load asks for tags first; the
 * tag callback fills the folder combo and then either creates a new contact or fetches the
 * existing one, so the folder list is ready before any contact is shown. Every REST and
 * server-event callback is passed to the main form's thread with BeginInvoke, then handled by a
 * Handle* method that stores the entry, rebuilds the tabs and attribute lines, and calls
 * UpdateButtonStatesAndLayout. The flags m_editMode, m_writingData and m_creatingNewContact decide
 * which buttons are visible and enabled, and how tall the form is. Presence for contacts with a
 * Jabber ID arrives as function key events, which are queued and drained on the main thread;
 * closing the form ends the search and unregisters the event handler.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars;
using NLog;
using UccAPI;

namespace UcClient
{
	public partial class VisualAddressbookEntry : DevExpress.XtraEditors.XtraForm
	{
#pragma warning disable 0649, 0169
		private UccServerConnection m_serverConnection;
		private FormMain m_mainForm;
		private UccAddressbookEntrySummary m_addressbookEntrySummary;
		private UccAddressbookEntry m_addressbookEntry;
		private UccFunctionKey m_functionKey;
		/// <summary>
		/// True from the moment a queue drain is posted to the main thread until that drain finds
		/// the queue empty; it is read and written only under m_uccEventQueueHandlerLock, so at
		/// most one drain is pending at a time.
		/// </summary>
		private bool m_isAsyncEventHandlerRunning;
		/// <summary>
		/// Tags received from the server; it stays null until HandleOnTagsReceived runs, and also
		/// when the result is not a tag result.
		/// </summary>
		private List<UccAddressbookTag> m_availableTags;
		/// <summary>
		/// These three attributes are picked out of the contact's blocks by
		/// HandleOnAddressbookEntryReceived; they supply the display name, and the e-mail attribute
		/// decides whether the e-mail button is enabled.
		/// </summary>
		private UccAddressbookAttribute attributeFirstName;
		private UccAddressbookAttribute attributeLastName;
		private UccAddressbookAttribute attributeEMail;
		/// <summary>
		/// Read and written through EditMode, whose setter also makes the form TopMost.
		/// </summary>
		private bool m_editMode;
		/// <summary>
		/// Set when Save is clicked and cleared when the write callback is handled; while it is
		/// true, Save and Cancel are disabled.
		/// </summary>
		private bool m_writingData;
		/// <summary>
		/// Set by SetNewContactParameters and cleared after a successful write or when the user
		/// picks No on the duplicate prompt; while it is set, the button bar is hidden and
		/// Deactivate does not close the form.
		/// </summary>
		private bool m_creatingNewContact;
		/// <summary>
		/// Clone taken when editing starts; CancelEditMode redisplays it.
		/// </summary>
		private UccAddressbookEntry m_addressbookEntryBackup;
		private VisualAvatarWithOverlays m_avatarWithOverlays;
		private List<VisualCallButton> m_buttonBar;
		/// <summary>
		/// The constructor and UpdateButtonStatesAndLayout use indices 0 to 3 directly, so this
		/// count must stay in step with them.
		/// </summary>
		private const int m_buttonBarCount = 4;
#pragma warning restore 0649, 0169

		/// <summary>
		/// Each button bar entry keeps one of these values in its Tag, and btn_MouseUp switches on
		/// it.
		/// </summary>
		public enum AddressbookEntryButtonAction : int
		{
			AddressbookEntryButtonCall,
			AddressbookEntryButtonChat,
			AddressbookEntryButtonNoneEmail,
			AddressbookEntryButtonNone
		};

		/// <summary>
		/// Field initializers such as m_nameFormat run before this body, so the skin formats can be
		/// used here. The server event handler is registered at the end and removed again in
		/// VisualAddressbookEntry_FormClosing.
		/// </summary>
		public VisualAddressbookEntry(UccAddressbookEntrySummary contactSummary, UccFunctionKey functionKey, UccServerConnection serverConnection, FormMain mainWindow)
		{
			InitializeComponent();

			m_addressbookEntrySummary = contactSummary;
			m_functionKey = functionKey;
			m_serverConnection = serverConnection;
			m_mainForm = mainWindow;
			// The avatar starts in a neutral state (unavailable, no image hash) until
			// HandleUccEvent fills it from a function key.
			m_avatarWithOverlays = new VisualAvatarWithOverlays(m_serverConnection, barManager);
			m_avatarWithOverlays.MainForm = mainWindow;
			m_avatarWithOverlays.Location = UccSkinManager.UpScalePoint(9, 9);
			m_avatarWithOverlays.DoNotDisturb = false;
			m_avatarWithOverlays.RedirectAlways = false;
			m_avatarWithOverlays.OwnPresenceState = UccXmppPresenceState.Unavailable;
			m_avatarWithOverlays.OwnTelephonyState = UccTelephonyUserState.Available;
			m_avatarWithOverlays.AvatarHash = string.Empty;
			Controls.Add(m_avatarWithOverlays);

			labelControlName.Appearance.Font = new System.Drawing.Font(m_nameFormat.Font, m_nameFormat.FontSize, m_nameFormat.FontUnit);
			labelControlName.Appearance.ForeColor = m_nameFormat.ForeColor;
			labelControlName.Text = string.Empty;

			labelControlChatState.Text = string.Empty;
			labelControlChatState.Visible = false;

			comboBoxEditFolder.BackColor = this.BackColor;
			comboBoxEditFolder.ForeColor = m_nameFormat.ForeColor;
			comboBoxEditFolder.Properties.AllowFocused = false;

			panelButtonbar.BackColor = m_overlayFormat.BackColor;
			m_buttonBar = new List<VisualCallButton>();
			// All four buttons are created empty; their positions come from
			// CalculateButtonbarLayout, and their icons and actions are set below.
			for (int index = 0; index < m_buttonBarCount; index++)
			{
				var btn = new VisualCallButton();
				btn.Size = UccSkinManager.UpScaleSize(72, 31, true);
				btn.Margin = new Padding(0);
				btn.Padding = new Padding(0);
				btn.Anchor = AnchorStyles.Bottom | AnchorStyles.Top;
				btn.MouseUp += btn_MouseUp;

				m_buttonBar.Add(btn);
				panelButtonbar.Controls.Add(btn);
			}
			// This runs after every button has been added, because the width of each button is the
			// panel width divided by the panel's control count.
			CalculateButtonbarLayout();

			var iconSize = UccSkinManager.UpScaleSize(16, 16, true);

			// Only the call button starts enabled. Chat and e-mail are enabled later by
			// UpdateButtonStatesAndLayout, once a Jabber ID or an e-mail address is known. Slot 2
			// is an empty placeholder whose action does nothing.
			m_buttonBar[0].OverlayBitmap = UccSkinManager.RenderSvg("Common", "icon_call.svg", iconSize, UccColors.White);
			m_buttonBar[0].Caption = UccUtils.GetString("AddressbookEntryPopUpButtonPlaceCall");
			m_buttonBar[0].ButtonEnabled = true;
			m_buttonBar[0].Tag = AddressbookEntryButtonAction.AddressbookEntryButtonCall;

			m_buttonBar[1].OverlayBitmap = UccSkinManager.RenderSvg("Addressbook", "button_chat.svg", iconSize, UccColors.White);
			m_buttonBar[1].Caption = UccUtils.GetString("AddressbookEntryPopUpButtonStartChat");
			m_buttonBar[1].ButtonEnabled = false;
			m_buttonBar[1].Tag = AddressbookEntryButtonAction.AddressbookEntryButtonChat;

			m_buttonBar[2].OverlayBitmap = null;
			m_buttonBar[2].Caption = "";
			m_buttonBar[2].ButtonEnabled = false;
			m_buttonBar[2].Tag = AddressbookEntryButtonAction.AddressbookEntryButtonNone;

			m_buttonBar[3].OverlayBitmap = UccSkinManager.RenderSvg("Addressbook", "button_email.svg", iconSize, UccColors.White);
			m_buttonBar[3].Caption = UccUtils.GetString("AddressbookEntryPopUpButtonSendEMail");
			m_buttonBar[3].ButtonEnabled = false;
			m_buttonBar[3].Tag = AddressbookEntryButtonAction.AddressbookEntryButtonNoneEmail;

			this.pictBoxButtonEdit.PictBoxButtonClicked += new System.EventHandler(this.pictBoxButtonEdit_PictBoxButtonClicked);
			pictBoxButtonEdit.SetTooltipText(UccUtils.GetString("TooltipAddressbookEditContact"));

			simpleButtonSave.Text = UccUtils.GetString("TextAddressbookSaveChanged");
			simpleButtonSave.ToolTip = UccUtils.GetString("TooltipAddressbookSaveChanged");
			simpleButtonCancel.Text = UccUtils.GetString("TextAddressbookCancelChanges");
			simpleButtonCancel.ToolTip = UccUtils.GetString("TooltipAddressbookCancelChanges");
			// The edit icon is rendered three times, once in each colour of the edit button
			// format: normal, hover and disabled.
			pictBoxButtonEdit.RegularImage = UccSkinManager.RenderSvg("Common", "icon_edit.svg", iconSize, m_formatEditButton.ForeColor);
			pictBoxButtonEdit.MouseOverImage = UccSkinManager.RenderSvg("Common", "icon_edit.svg", iconSize, m_formatEditButton.HighLightColor);
			pictBoxButtonEdit.DisabledImage = UccSkinManager.RenderSvg("Common", "icon_edit.svg", iconSize, m_formatEditButton.DisabledColor);

			this.m_serverConnection.EventQueue.AddEventHandler(this.OnUccEvent);

			// Only the controls present at this point, the avatar included, get the Escape handler
			// here. Attribute lines created later are hooked through LinkKeyPressEvent in
			// ShowBlockAttributes.
			foreach (Control c in this.Controls)
			{
				c.KeyPress += VisualAddressbookEntry_KeyPress;
			}

			// CloseAddressbookEntry detaches this handler again.
			Resize += OnResized;
			return;
		}

		private void OnResized(object sender, EventArgs e)
		{
			CalculateButtonbarLayout();
		}

		private void VisualAddressbookEntry_Load(object sender, EventArgs e)
		{
			// Every callback is sent to the main form through BeginInvoke, so nothing is loaded
			// without one.
			if (m_mainForm == null) return;
			xtraTabControl.PaintStyleName = "MyCustomHiddenTabPages";

			// The contact itself is not requested here; HandleOnTagsReceived chains that request
			// once the tags have arrived.
			m_serverConnection.RestApiWrapper.GetTagsAsync(this.OnTagsReceived, Properties.Settings.Default.LanguageCodeUI);
			return;
		}

		/// <summary>
		/// This must be called before the tag callback runs, or the creation path in
		/// HandleOnTagsReceived is skipped. A name of "---" is treated as absent and leaves the
		/// field as an empty string. The phone number is normalised by the phone client as user
		/// input.
		/// </summary>
		internal void SetNewContactParameters(string firstName, string lastName, string phoneNumber, string tagId)
		{
			m_creatingNewContact = true;

			if (firstName != "---") m_newContactFirstName = firstName;
			if (lastName != "---") m_newContactLastName = lastName;

			m_newContactPhoneNumber = m_serverConnection.PhoneClient.CleanAndFixDialstring(phoneNumber, UccPhoneNumberSource.IsUserInput);
			m_newContactTagId = tagId;
		}

		/// <summary>
		/// Setting this to true also makes the form TopMost; setting it to false leaves TopMost
		/// unchanged.
		/// </summary>
		internal bool EditMode
		{
			get => m_editMode;
			set
			{
				m_editMode = value;
				if (m_editMode) TopMost = true;
			}
		}

		/// <summary>
		/// Empty for contacts without a login. For those, the folder combo is shown and Save
		/// replaces the tags with the selected folder.
		/// </summary>
		private string m_addressbookEntryLoginId = string.Empty;

		/// <summary>
		/// A non-empty Jabber ID enables the chat button and starts one function key search for
		/// presence.
		/// </summary>
		private string m_addressbookEntryJabberId = string.Empty;
		/// <summary>
		/// Holds the GUID of the pending function key search. While it is non-empty no second
		/// search is started, and search results are matched against it. FormClosing ends the
		/// search and clears it.
		/// </summary>
		private string m_functionKeySearchId = string.Empty;

		private string m_newContactFirstName = string.Empty;
		private string m_newContactLastName = string.Empty;
		private string m_newContactPhoneNumber = string.Empty;
		private string m_newContactTagId = string.Empty;

		/// <summary>
		/// The REST callback may run off the UI thread, so the work is posted to the main form's
		/// thread. The handler checks IsDisposed again, because the form can close in between.
		/// </summary>
		private void OnAddressbookEntryCreated(RestApiResult result)
		{
			try
			{
				if (IsDisposed) return;
				m_mainForm.BeginInvoke(new Action(() => { HandleOnAddressbookEntryCreated(result); }));
			}
			catch (Exception exc)
			{
				m_logger.ErrorException(string.Empty, exc);
			}
		}

		/// <summary>
		/// A newly created contact opens in edit mode. If the server reports that the contact
		/// already exists, the user is asked what to do: Yes repeats the create request with the
		/// boolean argument false instead of the true sent first, Cancel closes the form, and No
		/// keeps the returned contact and leaves creation mode.
		/// </summary>
		private void HandleOnAddressbookEntryCreated(RestApiResult result)
		{
			try
			{
				if (IsDisposed) return;

				var createResult = result as RestApiResultAddressBookEntry;
				if (createResult == null) return;

				var contactId = createResult.ContactId;
				var contact = createResult.Contact;
				var alreadyExists = createResult.IsExistingContact;

				EditMode = true;
				m_writingData = false;

				HandleOnAddressbookEntryReceived(result);
				UpdateButtonStatesAndLayout();

				if (alreadyExists)
				{
					EditMode = false;

					var messageText = string.Format(UccUtils.GetString("MessageCreateContactAlreadyExists"), m_newContactPhoneNumber);
					// Button2 makes No the default answer.
					var dialogResult = DevExpress.XtraEditors.XtraMessageBox.Show(this, messageText, UccUtils.GetString("ApplicationName"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
					switch (dialogResult)
					{
						case DialogResult.Yes:
							m_serverConnection.RestApiWrapper.CreateContactAsync(string.Empty, m_newContactFirstName, m_newContactLastName, m_newContactPhoneNumber, false, m_newContactTagId, this.OnAddressbookEntryCreated, Properties.Settings.Default.LanguageCodeUI);
							break;

						case DialogResult.Cancel:
							CloseAddressbookEntry();
							break;

						case DialogResult.No:
							// HandleOnAddressbookEntryReceived has already stored this result's
							// contact in m_addressbookEntry, so Editable is set on that same
							// contact before the reference is assigned again.
							m_addressbookEntry.Editable = true;
							m_creatingNewContact = false;
							m_addressbookEntry = contact;
							UpdateButtonStatesAndLayout();
							break;
					}
				}
			}
			catch (Exception exc)
			{
				m_logger.ErrorException(string.Empty, exc);
			}
		}

		private void pictBoxButtonEdit_PictBoxButtonClicked(object sender, System.EventArgs e)
		{
			// Without a loaded entry there is nothing to edit or to back up.
			if (m_addressbookEntry == null) return;

			EditMode = true;
			m_writingData = false;
			// The clone lets CancelEditMode restore the state from before editing, whatever
			// changes are made to the live entry.
			m_addressbookEntryBackup = m_addressbookEntry.Clone();

			UpdateButtonStatesAndLayout();
		}

		/// <summary>
		/// Restores the entry by passing a result built from the backup through
		/// HandleOnAddressbookEntryReceived. That call sets m_addressbookEntry to the backup and
		/// rebuilds the tabs, so edits made to the live object are dropped.
		/// </summary>
		private void CancelEditMode()
		{
			EditMode = false;
			m_writingData = false;
			var entryId = string.Empty;
			if (m_addressbookEntryBackup != null)
			{
				entryId = m_addressbookEntryBackup.ID;
			}
			var result = new RestApiResultAddressBookEntry(entryId, m_addressbookEntryBackup);
			HandleOnAddressbookEntryReceived(result);

			UpdateButtonStatesAndLayout();
		}

		/// <summary>
		/// Central place that derives visibility and enabled states from the flags and the entry.
		/// The edit icon is hidden for entries that are not editable. isUserEntryWithFolder is true
		/// when the first tag is anything other than "folder/users", and only then can the folder
		/// combo be changed in edit mode.
		/// </summary>
		private void UpdateButtonStatesAndLayout()
		{
			bool enabled = true;
			bool isUserEntryWithFolder = false;

			if (m_addressbookEntry != null)
			{
				if (!m_addressbookEntry.Editable)
				{
					enabled = false;
				}

				if (m_addressbookEntry.Tags != null && m_addressbookEntry.Tags.Count > 0)
				{
					if (m_addressbookEntry.Tags[0].Name != "folder/users")
					{
						isUserEntryWithFolder = true;
					}
				}
			}

			pictBoxButtonEdit.EnableButton(!m_editMode && enabled);

			pictBoxButtonEdit.Visible = !m_editMode && enabled;
			simpleButtonSave.Visible = m_editMode;
			simpleButtonSave.Enabled = m_editMode && !m_writingData;
			simpleButtonCancel.Visible = m_editMode;
			simpleButtonCancel.Enabled = m_editMode && !m_writingData;
			// Puts the edit icon 10 scaled pixels to the right of the name label and widens the
			// form so that 55 scaled pixels remain after it. Example at scale 1: a label at x 82
			// with width 100 puts the icon at x 192, and a form narrower than 192 + 16 + 55 = 263
			// is widened to 263.
			pictBoxButtonEdit.Location = new Point(labelControlName.Location.X + labelControlName.Width + UccSkinManager.UpScale(10, true), labelControlName.Location.Y);
			if ((pictBoxButtonEdit.Location.X + pictBoxButtonEdit.Width + UccSkinManager.UpScale(55, true)) > Width)
			{
				Width = pictBoxButtonEdit.Location.X + pictBoxButtonEdit.Width + UccSkinManager.UpScale(55, true);
				// Widening the form changes the width available to the buttons, so they are laid
				// out again.
				CalculateButtonbarLayout();
			}

			comboBoxEditFolder.Enabled = m_editMode && isUserEntryWithFolder;

			// During creation there is no saved contact to call, chat with or e-mail.
			panelButtonbar.Visible = !m_creatingNewContact;
			if (m_buttonBar == null) return;

			m_buttonBar[0].ButtonEnabled = !m_editMode;
			m_buttonBar[1].ButtonEnabled = false;
			// Chat needs a Jabber ID, view mode, and a server that allows instant messaging.
			if ((m_editMode == false) && (string.IsNullOrEmpty(m_addressbookEntryJabberId) == false))
			{
				m_buttonBar[1].ButtonEnabled = m_serverConnection.IsInstantMessagingAllowed;
			}
			// The e-mail button needs an e-mail attribute with a non-empty value.
			m_buttonBar[3].ButtonEnabled = !m_editMode && attributeEMail != null && !string.IsNullOrEmpty(attributeEMail.Value);

			// Attribute lines switch between showing and editing along with the form.
			foreach (Control c in flowLayoutPanelAttributes.Controls)
			{
				var attributeUiLine = c as VisualAddressBookEntryAttribute;
				if (attributeUiLine != null)
				{
					attributeUiLine.EditMode = m_editMode;
				}
			}

			// The form height depends on the edit and creation flags, so it is recalculated
			// whenever they may have changed.
			CalculateHeight();
		}

		/// <summary>
		/// Splits the panel width evenly among its controls and places them left to right with a 2
		/// pixel step added after each width. Example: width 290 with four buttons gives 72 each,
		/// at x 0, 74, 148 and 222. Each caption area is the button width by 26 scaled pixels.
		/// </summary>
		private void CalculateButtonbarLayout()
		{
			var panelButtonBarWidth = panelButtonbar.Width;
			var buttonCount = panelButtonbar.Controls.Count;
			var buttonWidth = panelButtonBarWidth / buttonCount;

			var actualPoint = new Point(0, 1);
			foreach (VisualCallButton item in panelButtonbar.Controls)
			{
				item.Location = actualPoint;
				item.Width = buttonWidth;
				item.CaptionRect = new Rectangle(0, 0, buttonWidth, UccSkinManager.UpScale(26, true));
				actualPoint = new Point(actualPoint.X + item.Width + 2, actualPoint.Y);
			}
		}

		private void btn_MouseUp(object sender, MouseEventArgs e)
		{
			// Only left clicks on enabled buttons act; the action comes from the value stored in
			// the button's Tag.
			if (e?.Button != MouseButtons.Left) return;
			var pictBox = sender as VisualCallButton;
			if (pictBox == null) return;
			if (!pictBox.ButtonEnabled) return;

			var action = (AddressbookEntryButtonAction)pictBox.Tag;
			switch (action)
			{
				case AddressbookEntryButtonAction.AddressbookEntryButtonCall: // make new call
					// The menu opens at the click point, converted to screen coordinates.
					DoShowMenu(pictBox.PointToScreen(e.Location));
					break;

				case AddressbookEntryButtonAction.AddressbookEntryButtonChat: // open chat session
					if (string.IsNullOrEmpty(m_addressbookEntryJabberId)) return;
					m_serverConnection.CreateChatSession(m_addressbookEntryJabberId, true);
					break;
				case AddressbookEntryButtonAction.AddressbookEntryButtonNone: // do nothing
					break;

				case AddressbookEntryButtonAction.AddressbookEntryButtonNoneEmail:
					if (attributeEMail != null)
					{
						var eMailAddress = attributeEMail.Value;
						if (string.IsNullOrEmpty(eMailAddress)) return;
						// Opens a mail with an empty subject and body to the contact's address,
						// then closes this window.
						m_serverConnection.PhoneClient.SendEMail(eMailAddress, "", "");
						CloseAddressbookEntry();
					}
					break;
			}
		}

		/// <summary>
		/// Used when more than one phone device exists. Each number becomes a submenu with one
		/// entry per device, and the soft phone's entry shows its friendly name with its id in
		/// parentheses. Each entry's Tag carries both the number and the device for
		/// popUpMenu_PlaceCallWithPhoneClick, and the entries are enabled only while telephony is
		/// connected.
		/// </summary>
		private void AddPhoneNumberToSubMenu(BarSubItem subMenu, string phoneNumber, string bitmapName, bool menuIsEnabled,
			List<string> phoneIds, string softPhoneId)
		{
			BarSubItem phoneItem = new BarSubItem(barManager, phoneNumber);
			phoneItem.Glyph = UccSkinManager.RenderSvg("BusyLampFields", bitmapName, m_menuIconSize, UccColors.UccTextColor);

			subMenu.AddItem(phoneItem);
			foreach (var phoneId in phoneIds)
			{
				var phoneIdDisplayName = phoneId;
				if (phoneId == softPhoneId)
				{
					phoneIdDisplayName = UccUtils.GetString("FriendlyNameSoftPhone") + " (" + phoneId + ")";
				}

				BarButtonItem buttonItem = new BarButtonItem(barManager, phoneIdDisplayName);
				buttonItem.Tag = new PaceCallMenuItemData(phoneNumber, phoneId);
				buttonItem.ItemClick += popUpMenu_PlaceCallWithPhoneClick;
				buttonItem.Enabled = menuIsEnabled;
				phoneItem.AddItem(buttonItem);
			}
		}

		/// <summary>
		/// Handles the single-device menu entries, whose Tag is just the number string.
		/// </summary>
		private void popUpMenu_PlaceCallClick(object sender, ItemClickEventArgs e)
		{
			var item = (BarButtonItem)e.Item;
			if (item == null) return;
			var phoneNumberToCall = (string)item.Tag;
			if (string.IsNullOrEmpty(phoneNumberToCall)) return;
			m_logger.Info("Place call to: {0}", phoneNumberToCall);
			m_serverConnection.PlaceCallEx(phoneNumberToCall, UccPhoneNumberSource.IsUserInput, true);
			CloseAddressbookEntry();
		}

		private void popUpMenu_PlaceCallWithPhoneClick(object sender, ItemClickEventArgs e)
		{
			var item = (BarButtonItem)e.Item;
			if (item == null) return;
			var pd = item.Tag as PaceCallMenuItemData;
			if (pd == null) return;
			m_logger.Info("Place call to: {0}", pd.PhoneNumber);
			m_serverConnection.PlaceCallWithPhoneEx(pd.PhoneNumber, pd.PhoneId, UccPhoneNumberSource.IsUserInput, true);
			CloseAddressbookEntry();
		}

		/// <summary>
		/// Builds the place-call menu. Numbers come first from the summary (internal, then
		/// external) and then from the phone-type attributes of every block, each with an icon for
		/// its kind: generic, home, work or mobile. With more than one phone id every number gets a
		/// device submenu; with one or none it becomes a direct menu entry.
		/// </summary>
		private void DoShowMenu(Point pt)
		{
			if (m_addressbookEntry == null) return;
			if (m_addressbookEntry.Blocks == null) return;

			var popUpMenu = new PopUpMenuEx(barManager, true);

			var subMenu = new BarSubItem(barManager, UccUtils.GetString("MenuBusyLampFieldPlaceCall"));
			popUpMenu.AddItem(subMenu);

			var phoneIds = m_serverConnection.PhoneClient.GetPhoneIds();
			var softPhoneId = m_serverConnection.PhoneClient.SipDeviceNameWithPrefix;

			if (phoneIds.Count > 1)
			{
				m_logger.Trace("Add phone numbers");
				if (m_addressbookEntrySummary != null)
				{
					if (!string.IsNullOrEmpty(m_addressbookEntrySummary.InternalNumber))
					{
						AddPhoneNumberToSubMenu(subMenu, m_addressbookEntrySummary.InternalNumber, "menu_phonenumber_internal.svg", m_mainForm.TelephonyConnected, phoneIds, softPhoneId);
					}
					if (!string.IsNullOrEmpty(m_addressbookEntrySummary.ExternalNumber))
					{
						AddPhoneNumberToSubMenu(subMenu, m_addressbookEntrySummary.ExternalNumber, "menu_phonenumber_internal.svg", m_mainForm.TelephonyConnected, phoneIds, softPhoneId);
					}
				}

				// The try sits inside the block loop, so an exception while reading one block's
				// attributes skips only the rest of that block.
				foreach (var block in m_addressbookEntry.Blocks)
				{
					try
					{
						foreach (var attr in block.BlockAttributes)
						{
							var phoneNumber = string.Empty;
							var icon = "menu_phonenumber_generic.svg";
							if (attr.DisplayKey == IO.Swagger.Model.Attribute.DisplayKeyEnum.Phone)
							{
								phoneNumber = attr.Value;
							}
							else if (attr.DisplayKey == IO.Swagger.Model.Attribute.DisplayKeyEnum.Phone_home)
							{
								phoneNumber = attr.Value;
								icon = "menu_phonenumber_home.svg";
							}
							else if (attr.DisplayKey == IO.Swagger.Model.Attribute.DisplayKeyEnum.Phone_work)
							{
								phoneNumber = attr.Value;
								icon = "menu_phonenumber_company.svg";
							}
							else if (attr.DisplayKey == IO.Swagger.Model.Attribute.DisplayKeyEnum.Phone_mobile)
							{
								phoneNumber = attr.Value;
								icon = "menu_phonenumber_mobile.svg";
							}
							if (!string.IsNullOrEmpty(phoneNumber))
							{
								AddPhoneNumberToSubMenu(subMenu, phoneNumber, icon, m_mainForm.TelephonyConnected, phoneIds, softPhoneId);
							}
						}
					}
					catch (Exception)
					{
					}
				}
			}
			else
			{
				m_logger.Trace("Add phone numbers");
				if (m_addressbookEntrySummary != null)
				{
					if (!string.IsNullOrEmpty(m_addressbookEntrySummary.InternalNumber))
					{
						BarButtonItem buttonItem = new BarButtonItem(barManager, m_addressbookEntrySummary.InternalNumber);
						buttonItem.Glyph = UccSkinManager.RenderSvg("BusyLampFields", "menu_phonenumber_internal.svg", m_menuIconSize, UccColors.UccTextColor);
						buttonItem.Tag = m_addressbookEntrySummary.InternalNumber;
						buttonItem.ItemClick += popUpMenu_PlaceCallClick;
						buttonItem.Enabled = m_mainForm.TelephonyConnected;
						subMenu.AddItem(buttonItem);
					}
					if (!string.IsNullOrEmpty(m_addressbookEntrySummary.ExternalNumber))
					{
						BarButtonItem buttonItem = new BarButtonItem(barManager, m_addressbookEntrySummary.ExternalNumber);
						buttonItem.Glyph = UccSkinManager.RenderSvg("BusyLampFields", "menu_phonenumber_internal.svg", m_menuIconSize, UccColors.UccTextColor);
						buttonItem.Tag = m_addressbookEntrySummary.ExternalNumber;
						buttonItem.ItemClick += popUpMenu_PlaceCallClick;
						buttonItem.Enabled = m_mainForm.TelephonyConnected;
						subMenu.AddItem(buttonItem);
					}
				}

				foreach (var block in m_addressbookEntry.Blocks)
				{
					try
					{
						foreach (var attr in block.BlockAttributes)
						{
							var phoneNumber = string.Empty;
							var icon = "menu_phonenumber_generic.svg";
							if (attr.DisplayKey == IO.Swagger.Model.Attribute.DisplayKeyEnum.Phone)
							{
								phoneNumber = attr.Value;
							}
							else if (attr.DisplayKey == IO.Swagger.Model.Attribute.DisplayKeyEnum.Phone_home)
							{
								phoneNumber = attr.Value;
								icon = "menu_phonenumber_home.svg";
							}
							else if (attr.DisplayKey == IO.Swagger.Model.Attribute.DisplayKeyEnum.Phone_work)
							{
								phoneNumber = attr.Value;
								icon = "menu_phonenumber_company.svg";
							}
							else if (attr.DisplayKey == IO.Swagger.Model.Attribute.DisplayKeyEnum.Phone_mobile)
							{
								phoneNumber = attr.Value;
								icon = "menu_phonenumber_mobile.svg";
							}
							if (!string.IsNullOrEmpty(phoneNumber))
							{
								BarButtonItem buttonItem = new BarButtonItem(barManager, phoneNumber);
								buttonItem.Glyph = UccSkinManager.RenderSvg("BusyLampFields", icon, m_menuIconSize, UccColors.UccTextColor);
								buttonItem.Tag = phoneNumber;
								buttonItem.ItemClick += popUpMenu_PlaceCallClick;
								buttonItem.Enabled = m_mainForm.TelephonyConnected;
								subMenu.AddItem(buttonItem);
							}
						}
					}
					catch (Exception)
					{
					}
				}
			}
			if (popUpMenu.ItemLinks.Count == 0) return;
			// The point passed in is already in screen coordinates (see btn_MouseUp).
			popUpMenu.ShowPopup(this.barManager, pt);
		}

		/// <summary>
		/// Posts the write result to the main thread, like the other REST callbacks.
		/// </summary>
		private void OnAddressbookEntryWritten(RestApiResult result)
		{
			try
			{
				if (IsDisposed) return;
				m_mainForm.BeginInvoke(new Action(() => { HandleOnAddressbookEntryWritten(result); }));
			}
			catch (Exception exc)
			{
				m_logger.ErrorException(string.Empty, exc);
			}
		}

		/// <summary>
		/// On failure the form stays in edit mode, shows a warning and clears m_writingData so the
		/// user can retry. On success it leaves edit and creation mode, redisplays the entry
		/// returned by the server and raises AdressBookEntryWriten. In both cases the button states
		/// are recomputed afterwards.
		/// </summary>
		private void HandleOnAddressbookEntryWritten(RestApiResult result)
		{
			try
			{
				if (IsDisposed) return;

				if (result.Ex != null)
				{
					// An HTTP-style code from 401 to 403 picks the access-denied text; for example
					// 403 picks it and 404 picks the general failure text.
					var abortMessageText = result.ErrorCode >= 401 && result.ErrorCode <= 403
						? UccUtils.GetString("MessageAddressbookEntryPutFailedAccessDenied")
						: UccUtils.GetString("MessageAddressbookEntryPutFailed");
					var serverErrorDescription = result.ErrorMessage;

					// Fixed identifiers found in the exception message replace the server's
					// description with a more specific localised text.
					if (result.Ex.Message.Contains("52298f9d-3606-4361-b598-70fc4ddd7d9e"))
					{
						serverErrorDescription = UccUtils.GetString("MessageAddressbookEntryPutFailedCannotBeEdited");
					}
					else if (result.Ex.Message.Contains("0d97f211-7465-4ff8-bbba-32b12c9a0140") ||
						result.Ex.Message.Contains("7bab4cea-4d7a-4a27-b693-5dd5f73e89ac"))
					{
						serverErrorDescription = UccUtils.GetString("MessageAddressbookEntryPutFailedShortdialAlreadyExists");
					}
					else if (result.Ex.Message.Contains("2df7c548-528f-4b1b-bf24-1bdac499d873"))
					{
						serverErrorDescription = UccUtils.GetString("MessageAddressbookEntryPutFailedCannotAddToUsers");
					}

					// Literal backslash-n sequences in the resource text become real line breaks
					// before the description is formatted into it.
					var messageText = string.Format(abortMessageText.Replace("\\n", Environment.NewLine), serverErrorDescription);
					DevExpress.XtraEditors.XtraMessageBox.Show(this, messageText, UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					m_writingData = false;
				}
				else
				{
					EditMode = false;
					m_writingData = false;
					m_creatingNewContact = false;

					HandleOnAddressbookEntryReceived(result);
					AdressBookEntryWriten?.Invoke(this, new EventArgs());
				}

				UpdateButtonStatesAndLayout();
			}
			catch (Exception exc)
			{
				m_logger.ErrorException(string.Empty, exc);
			}
		}

		/// <summary>
		/// Raised only after a successful write.
		/// </summary>
		internal event System.EventHandler AdressBookEntryWriten;

		private void OnAddressbookEntryReceived(RestApiResult result)
		{
			try
			{
				if (IsDisposed) return;
				m_mainForm.BeginInvoke(new Action(() => { HandleOnAddressbookEntryReceived(result); }));
			}
			catch (Exception exc)
			{
				m_logger.ErrorException(string.Empty, exc);
			}
		}

		/// <summary>
		/// Rebuilds one tab per block and records the name and e-mail attributes. An empty block
		/// name shows as "--", and a block's resource key is translated when the string table has
		/// an entry for it (GetString returning the key itself counts as having none). First and
		/// last name take the last match across all blocks; e-mail takes the first non-empty one.
		/// </summary>
		private void HandleOnAddressbookEntryReceived(RestApiResult result)
		{
			try
			{
				if (IsDisposed) return;

				var createResult = result as RestApiResultAddressBookEntry;
				if (createResult == null) return;

				var contactId = createResult.ContactId;
				var contact = createResult.Contact;
				var alreadyExists = createResult.IsExistingContact;

				// The selection is read before Clear so the same tab can be selected again after
				// the rebuild.
				var tabPageSelected = xtraTabControl.SelectedTabPageIndex;
				xtraTabControl.TabPages.Clear();

				m_addressbookEntry = contact;

				// m_addressbookEntry is already replaced at this point, even when the contact or
				// its blocks are null.
				if (contact?.Blocks == null) return;

				foreach (var block in contact.Blocks)
				{
					var blockName = block.BlockName;

					if (String.IsNullOrEmpty(block.BlockName)) blockName = "--";
					if (!string.IsNullOrEmpty(block.BlockResourceKey))
					{
						// Turns the dotted resource key prefix into the underscored form used by
						// the string table keys.
						var translateKey = block.BlockResourceKey.Replace("de.fensavex.cyteren.addressbook.block.", "de_fensavex_cyteren_addressbook_block_");
						var translation = UccUtils.GetString(translateKey);
						if (translation != translateKey)
						{
							blockName = translation;
						}
					}

					xtraTabControl.TabPages.Add(blockName);

					try
					{
						foreach (var attribute in block.BlockAttributes)
						{
							if (attribute.DisplayKey == IO.Swagger.Model.Attribute.DisplayKeyEnum.Title_last) attributeLastName = attribute;
							else if (attribute.DisplayKey == IO.Swagger.Model.Attribute.DisplayKeyEnum.Title_first) attributeFirstName = attribute;
							else if (attribute.DisplayKey == IO.Swagger.Model.Attribute.DisplayKeyEnum.Email && attributeEMail == null && !string.IsNullOrEmpty(attribute.Value))
							{
								attributeEMail = attribute;
							}
						}
					}
					catch (Exception)
					{
					}
				}

				// An index beyond the new block count does no harm, because ShowBlockAttributes
				// ignores it.
				if (tabPageSelected != -1)
				{
					xtraTabControl.SelectedTabPageIndex = tabPageSelected;
				}
				m_addressbookEntryLoginId = contact.LoginId;
				m_addressbookEntryJabberId = contact.JabberId;
				// The folder combo is shown only for contacts without a login, and the chat state
				// label only for contacts with a Jabber ID.
				comboBoxEditFolder.Visible = string.IsNullOrEmpty(m_addressbookEntryLoginId) ? true : false;
				labelControlChatState.Visible = string.IsNullOrEmpty(m_addressbookEntryJabberId) ? false : true;

				if ((contact.Tags != null) && (contact.Tags.Count > 0))
				{
					comboBoxEditFolder.Text = contact.Tags[0].Alias;
					AdjustComboboxWidth();
				}

				// A value of "---" counts as absent. Example: first "Anna" with last "---" gives
				// "Anna", and both present gives "first last". The window title changes only when
				// the name is non-empty.
				var displayName = string.Empty;
				if (attributeLastName != null && attributeFirstName != null && attributeFirstName.Value != "---" && attributeLastName.Value != "---")
				{
					displayName = string.Format("{0} {1}", attributeFirstName.Value, attributeLastName.Value);
				}
				else if (attributeLastName != null && attributeLastName.Value != "---")
				{
					displayName = attributeLastName.Value;
				}
				else if (attributeFirstName != null && attributeFirstName.Value != "---")
				{
					displayName = attributeFirstName.Value;
				}
				labelControlName.Text = displayName;
				if (!string.IsNullOrEmpty(displayName))
				{
					Text = displayName;
				}

				UpdateButtonStatesAndLayout();
				ShowBlockAttributes(xtraTabControl.SelectedTabPageIndex);

				// The presence search runs at most once per form and only for contacts with a
				// Jabber ID. Its id is stored before the request so OnUccEvent and HandleUccEvent
				// can match the results.
				if (string.IsNullOrEmpty(m_addressbookEntryJabberId)) return;
				if (!string.IsNullOrEmpty(m_functionKeySearchId)) return;

				m_functionKeySearchId = System.Guid.NewGuid().ToString();
				m_serverConnection.SearchFunctionKeysByJabberIdAsync(m_addressbookEntryJabberId, m_functionKeySearchId, true);
			}
			catch (Exception exc)
			{
				m_logger.ErrorException(string.Empty, exc);
			}
		}

		private void OnTagsReceived(RestApiResult restApiResult)
		{
			try
			{
				if (IsDisposed) return;
				m_mainForm.BeginInvoke(new Action(() => { HandleOnTagsReceived(restApiResult); }));
			}
			catch (Exception exc)
			{
				m_logger.ErrorException(string.Empty, exc);
			}
		}

		/// <summary>
		/// Fills the folder combo with every tag except "folder/users", sets the combo text while
		/// no item is selected, and sizes the combo to fit.
		/// </summary>
		private void HandleOnTagsReceived(RestApiResult restApiResult)
		{
			try
			{
				if (IsDisposed) return;

				m_availableTags = (restApiResult as RestApiResultGetTags)?.Result;
				if (m_availableTags == null) return;

				comboBoxEditFolder.Properties.Items.Clear();
				foreach (var tag in m_availableTags)
				{
					if (tag.Name == "folder/users") continue;
					comboBoxEditFolder.Properties.Items.Add(tag);
					if (comboBoxEditFolder.SelectedItem == null) comboBoxEditFolder.Text = tag.Alias;
				}
				AdjustComboboxWidth();
			}
			catch (Exception exc)
			{
				m_logger.ErrorException(string.Empty, exc);
			}
			// This runs after the try, so it also runs when filling the combo threw. An early
			// return inside the try (disposed form or no tags) skips it. A new contact is created
			// only when there is no summary and SetNewContactParameters was called; otherwise the
			// details for the summary's ID are requested.
			if (m_addressbookEntrySummary == null && m_creatingNewContact)
			{
				m_serverConnection.RestApiWrapper.CreateContactAsync(string.Empty, m_newContactFirstName, m_newContactLastName, m_newContactPhoneNumber, true, m_newContactTagId, OnAddressbookEntryCreated, Properties.Settings.Default.LanguageCodeUI);
			}
			else
			{
				m_serverConnection.RestApiWrapper.GetContactDetailsAsync(m_addressbookEntrySummary.ID, this.OnAddressbookEntryReceived);
			}
		}

		/// <summary>
		/// Runs on the event queue's thread. Only function key events are kept, and only while a
		/// Jabber ID and a search id are set. Each event is queued, and a drain is posted to the
		/// main thread only if none is already pending.
		/// </summary>
		private void OnUccEvent(UccEventBase uccEvent)
		{
			try
			{
				if (IsDisposed) return;
				if (uccEvent.EventFilter != UccEventTypeFilter.UccFunctionKeyEvents) return;
				if (string.IsNullOrEmpty(m_addressbookEntryJabberId)) return;
				if (string.IsNullOrEmpty(m_functionKeySearchId)) return;

				var ev = uccEvent.EventType;
				switch (ev)
				{
					case UccEventType.UccSearchFunctionKeyAsyncEvent:
					case UccEventType.UccFunctionKeyStateEvent:
						lock (m_uccEventQueueHandlerLock)
						{
							m_uccEventQueue.Enqueue(uccEvent);
							if (m_isAsyncEventHandlerRunning) return;
							m_isAsyncEventHandlerRunning = true;
							m_mainForm.BeginInvoke(new MethodInvoker(HandleUccEventsAsyncOnMainThread));
						}
						break;
				}
			}
			catch (Exception exc)
			{
				m_logger.ErrorException(string.Empty, exc);
			}
		}

		private object m_uccEventQueueHandlerLock = new Object();
		private ConcurrentQueue<UccEventBase> m_uccEventQueue = new ConcurrentQueue<UccEventBase>();

		/// <summary>
		/// Empties the queue on the main thread. The recheck under the lock closes the gap between
		/// the last failed TryDequeue and clearing the flag: an event queued in that gap is drained
		/// by continuing the loop, and once the flag is cleared OnUccEvent will post a new drain.
		/// </summary>
		private void HandleUccEventsAsyncOnMainThread()
		{
			while (true)
			{
				while (m_uccEventQueue.TryDequeue(out var uccEvent))
				{
					this.HandleUccEvent(uccEvent);
				}
				lock (m_uccEventQueueHandlerLock)
				{
					if (m_uccEventQueue.IsEmpty == false) /* In the meantime someone appended another event -> Continue reader */
					{
						continue;
					}
					m_isAsyncEventHandlerRunning = false;
				}
				break;
			}
		}

		/// <summary>
		/// A state event applies only to the function key already stored. A search result applies
		/// only when its search id matches; its first key is then stored in m_functionKey so later
		/// state events match it. The chosen key's image, telephony state, presence, presence
		/// message, do-not-disturb and redirect flags are copied to the avatar and the chat state
		/// label.
		/// </summary>
		private void HandleUccEvent(UccEventBase uccEvent)
		{
			try
			{
				if (IsDisposed) return;
				UccFunctionKey functionKey = null;

				switch (uccEvent.EventType)
				{
					case UccEventType.UccFunctionKeyStateEvent:
						if (m_functionKey == null) return;
						var stateChangedEvent = uccEvent as UccFunctionKeyStateEvent;
						if (stateChangedEvent == null) return;
						if (m_functionKey.Id != stateChangedEvent.FunctionKey.Id) return;
						functionKey = stateChangedEvent.FunctionKey;
						break;

					case UccEventType.UccSearchFunctionKeyAsyncEvent:
						var searchResultEvent = uccEvent as UccSearchFunctionKeyAsyncEvent;
						if (!string.Equals(searchResultEvent?.SearchResult.SearchId, m_functionKeySearchId)) return;
						if (searchResultEvent?.SearchResult?.FunctionKeys == null) return;
						if (searchResultEvent.SearchResult.FunctionKeys.Count == 0) return;
						functionKey = searchResultEvent.SearchResult.FunctionKeys[0];
						m_functionKey = functionKey;
						break;

					default:
						return;
				}

				if (functionKey == null) return;

				m_avatarWithOverlays.AvatarHash = functionKey.ImageHash;
				m_avatarWithOverlays.OwnTelephonyState = functionKey.UserState.TelephonyState;
				m_avatarWithOverlays.OwnPresenceState = functionKey.UserState.ChatPresence;
				labelControlChatState.Text = functionKey.UserState.ChatPresenceMessage;
				labelControlChatState.Visible = true;
				m_avatarWithOverlays.DoNotDisturb = functionKey.UserState.DoNotDisturb;
				m_avatarWithOverlays.RedirectAlways = functionKey.UserState.RedirectAlways;
			}
			catch (Exception exc)
			{
				m_logger.ErrorException(string.Empty, exc);
			}
		}

		/// <summary>
		/// The form is activated when shown, which matters because losing activation closes it
		/// through VisualAddressbookEntry_Deactivate.
		/// </summary>
		protected override bool ShowWithoutActivation => false;

		/// <summary>
		/// Every way of closing the window goes through here and reports DialogResult.OK, whatever
		/// action led to it.
		/// </summary>
		private void CloseAddressbookEntry()
		{
			Resize -= OnResized;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Lets the user drag the window from its client area: mouse capture is released and a
		/// non-client left-button-down on the caption is sent, so Windows moves the window as if
		/// the title bar had been dragged.
		/// </summary>
		private void VisualAddressbookEntry_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				InteropUtils.ReleaseCapture();
				InteropUtils.SendMessage(this.Handle, InteropUtils.WM_NCLBUTTONDOWN, InteropUtils.HT_CAPTION, 0);
			}
		}

		private static Logger m_logger = LogManager.GetCurrentClassLogger();
		private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
		private DevExpress.XtraEditors.SimpleButton simpleButtonSave;

		private void xtraTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
		{
			ShowBlockAttributes(this.xtraTabControl.SelectedTabPageIndex);
		}

		/// <summary>
		/// Sum of the heights and vertical margins of the attribute lines on the current tab;
		/// ShowBlockAttributes sets it and CalculateHeight reads it.
		/// </summary>
		int _totalEntriesHeight = 0;

		/// <summary>
		/// The old lines are copied to a list first and disposed after Clear, so the Controls
		/// collection is not changed while it is being enumerated. Each attribute then gets one
		/// line, created in the current edit mode, with the Escape handler linked to it.
		/// </summary>
		private void ShowBlockAttributes(int blockIndex)
		{
			var controlsToDispose = new List<Control>();
			foreach (Control c in flowLayoutPanelAttributes.Controls)
			{
				controlsToDispose.Add(c);
			}
			flowLayoutPanelAttributes.Controls.Clear();
			foreach (Control c in controlsToDispose)
			{
				try
				{
					if (c.IsDisposed) continue;
					c.Dispose();
				}
				catch (Exception)
				{
				}
			}
			controlsToDispose.Clear();

			if (blockIndex < 0) return;
			if (m_addressbookEntry == null) return;
			if (m_addressbookEntry.Blocks == null) return;
			if (blockIndex >= m_addressbookEntry.Blocks.Count) return;

			var block = m_addressbookEntry.Blocks[blockIndex];
			if (block == null) return;
			if (block.BlockAttributes == null) return;


			var labelMaxWidth = 0;
			var valueOffset = 0;
			var totalEntriesHeight = 0;

			foreach (var attribute in block.BlockAttributes)
			{
				var uiAttribute = new VisualAddressBookEntryAttribute(attribute, m_editMode, m_serverConnection);
				uiAttribute.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
				uiAttribute.Width = flowLayoutPanelAttributes.Width;
				uiAttribute.BackColor = this.BackColor;

				flowLayoutPanelAttributes.Controls.Add(uiAttribute);
				uiAttribute.LinkKeyPressEvent(new KeyPressEventHandler(VisualAddressbookEntry_KeyPress));

				labelMaxWidth = Math.Max(labelMaxWidth, uiAttribute.LabelWidth);
				totalEntriesHeight += uiAttribute.Height + uiAttribute.Margin.Top + uiAttribute.Margin.Bottom;
				if (valueOffset == 0) valueOffset = uiAttribute.ValueOffset;
			}

			// Aligns the values when the widest label plus 5 scaled pixels reaches the first
			// line's value offset. Example at scale 1: widest label 80 and offset 70 gives 85 ≥
			// 70, so every line gets offset 80 + 15 = 95.
			if ((labelMaxWidth + UccSkinManager.UpScale(5, true)) >= valueOffset)
			{
				valueOffset = labelMaxWidth + UccSkinManager.UpScale(15, true);
				foreach (Control c in flowLayoutPanelAttributes.Controls)
				{
					var item = (c as VisualAddressBookEntryAttribute);
					if (item != null)
					{
						item.ValueOffset = valueOffset;
					}
				}
			}

			_totalEntriesHeight = totalEntriesHeight;

			CalculateHeight();
			ResizePanelButtonBar();
		}

		/// <summary>
		/// Sets the attribute panel exactly to the summed line height (both branches do that), then
		/// sizes the form from the panel's bottom: plus the button bar and 35 scaled pixels in view
		/// mode, plus 90 without the bar while creating, and plus the bar and 90 while editing,
		/// which leaves room for the bottom-anchored Save and Cancel buttons. Example: panel top
		/// 121 with 132 of lines gives bottom 253, and 253 + 26 + 35 = 314.
		/// </summary>
		private void CalculateHeight()
		{
			var calculatedHeight = _totalEntriesHeight;
			var actualHeight = flowLayoutPanelAttributes.Height;
			var heightDiff = calculatedHeight - actualHeight;
			if (heightDiff > 0)
			{
				flowLayoutPanelAttributes.Height += heightDiff;
			}
			else
			{
				flowLayoutPanelAttributes.Height -= (heightDiff * -1);
			}

			var newFormHeight = flowLayoutPanelAttributes.Bottom + panelButtonbar.Height + UccSkinManager.UpScale(35, true);
			if (m_creatingNewContact)
			{
				newFormHeight = flowLayoutPanelAttributes.Bottom + UccSkinManager.UpScale(90, true);
			}
			else if (!m_creatingNewContact && m_editMode)
			{
				newFormHeight = flowLayoutPanelAttributes.Bottom + panelButtonbar.Height + UccSkinManager.UpScale(90, true);
			}
			Height = newFormHeight;
		}

		/// <summary>
		/// Keeps the button bar 2 scaled pixels below the attribute panel after its height changes.
		/// </summary>
		private void ResizePanelButtonBar()
		{
			var flowLayoutPanelLocationY = flowLayoutPanelAttributes.Location.Y;
			var flowLayoutPanelHeight = flowLayoutPanelAttributes.Height;

			var offset = UccSkinManager.UpScale(2, true);

			panelButtonbar.Location = new Point(panelButtonbar.Location.X, flowLayoutPanelLocationY + flowLayoutPanelHeight + offset);
		}

		/// <summary>
		/// In edit mode the tab cannot change while the current lines fail validation;
		/// ShowBlockAttributes would otherwise dispose them when the new tab is shown.
		/// </summary>
		private void xtraTabControl_SelectedPageChanging(object sender, DevExpress.XtraTab.TabPageChangingEventArgs e)
		{
			if (m_editMode == false) return;
			e.Cancel = !this.ValidateCurrentTabPage();
		}

		/// <summary>
		/// Calls ValidateAndGetValue on every line, without stopping at the first failure, and
		/// returns false if any line fails.
		/// </summary>
		private bool ValidateCurrentTabPage()
		{
			var validationResult = true;
			foreach (Control ctrl in flowLayoutPanelAttributes.Controls)
			{
				var attr = ctrl as VisualAddressBookEntryAttribute;
				if (attr == null) continue;
				if (!attr.ValidateAndGetValue()) validationResult = false;
			}
			return validationResult;
		}

		/// <summary>
		/// Ends the pending presence search and unregisters from the server event queue, so no more
		/// events reach this form.
		/// </summary>
		private void VisualAddressbookEntry_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!string.IsNullOrEmpty(m_functionKeySearchId))
			{
				m_serverConnection.TerminateSearchRequest(m_functionKeySearchId);
				m_functionKeySearchId = string.Empty;
			}
			m_serverConnection.EventQueue.RemoveEventHandler(this.OnUccEvent);
		}

		/// <summary>
		/// In view mode the window closes as soon as it loses focus; in edit or creation mode it
		/// stays open.
		/// </summary>
		private void VisualAddressbookEntry_Deactivate(object sender, EventArgs e)
		{
			if (m_editMode) return;
			if (m_creatingNewContact) return;
			CloseAddressbookEntry();
		}

		/// <summary>
		/// Escape closes the window while creating, reverts changes but stays open while editing,
		/// and otherwise closes.
		/// </summary>
		private void VisualAddressbookEntry_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar != (char)Keys.Escape) return;
			if (m_creatingNewContact)
			{
				CloseAddressbookEntry();
				return;
			}
			if (m_editMode)
			{
				CancelEditMode();
				return;
			}
			CloseAddressbookEntry();
		}

		private void comboBoxEditFolder_Closed(object sender, DevExpress.XtraEditors.Controls.ClosedEventArgs e)
		{
			AdjustComboboxWidth();
		}

		/// <summary>
		/// Sizes the combo to the best width for its current content.
		/// </summary>
		private void AdjustComboboxWidth()
		{
			var neededSize = comboBoxEditFolder.CalcBestSize();
			comboBoxEditFolder.Width = neededSize.Width;
		}

		#region Skin and format definitions
		/// <summary>
		/// Field initializers, so they are set before the constructor body uses them.
		/// </summary>
		UccSkinFormat m_nameFormat = UccSkinManager.GetFormat("Addressbook", "NameLabel");
		UccSkinFormat m_overlayFormat = UccSkinManager.GetFormat("Addressbook", "ContactButtonBar");
		UccSkinFormat m_formatEditButton = UccSkinManager.GetFormat("Addressbook", "EditButton");
		UccSkinFormat m_formatAbortButton = UccSkinManager.GetFormat("Addressbook", "AbortEditButton");
		UccSkinFormat m_formatAcceptButton = UccSkinManager.GetFormat("Addressbook", "AcceptEditButton");

		/// <summary>
		/// Menu icons use a fixed 16 by 16 size, while the button and edit icons are scaled.
		/// </summary>
		Size m_menuIconSize = new Size(16, 16);
		#endregion

		/// <summary>
		/// Only the lines on the current tab are validated. For contacts without a login, the
		/// selected folder tag replaces all existing tags. m_writingData disables Save and Cancel
		/// until OnAddressbookEntryWritten is handled, and the creation flag tells the write
		/// request whether this is a new contact.
		/// </summary>
		private void simpleButtonSave_Click(object sender, EventArgs e)
		{
			if (ValidateCurrentTabPage() == false) return;

			if (string.IsNullOrEmpty(m_addressbookEntryLoginId))
			{
				if (comboBoxEditFolder.SelectedItem != null)
				{
					var tag = comboBoxEditFolder.SelectedItem as UccAddressbookTag;
					if (tag != null)
					{
						m_addressbookEntry.Tags.Clear();
						m_addressbookEntry.Tags.Add(tag);
					}
				}
			}

			m_writingData = true;
			this.UpdateButtonStatesAndLayout();

			try
			{
				m_serverConnection.RestApiWrapper.PutContactDetailsAsync(m_addressbookEntry, m_creatingNewContact, this.OnAddressbookEntryWritten);
			}
			catch (Exception exc)
			{
				m_logger.ErrorException(string.Empty, exc);
			}
		}

		/// <summary>
		/// Reverts to the backup first, then closes the window.
		/// </summary>
		private void simpleButtonCancel_Click(object sender, EventArgs e)
		{
			CancelEditMode();
			CloseAddressbookEntry();
		}
	}
}
