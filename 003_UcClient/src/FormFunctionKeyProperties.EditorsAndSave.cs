/*
 * Drives the function key properties form. One group of handlers switches the detail tab page by
 * how many positions or signal numbers are selected, and adds or replaces signal numbers chosen in
 * a dialog. Other handlers fill the quick dial number from a search control and rebuild the key
 * name as a base name plus a bracketed parameter whenever an editor changes. Saving first builds
 * lists of confirmed keys and their edit copies, then runs a per-type save method over them. The
 * result is checked for duplicates before the form closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using IO.Swagger.Model;
using UccAPI;
using Account = IO.Swagger.Model.Account;

namespace UcClient
{
	public partial class FormFunctionKeyProperties : XtraForm
	{
		/// <summary>
		/// Picks one of three tab pages from the number of selected positions: none, exactly one
		/// (whose name and number are loaded into the editors) or several. With several, the shared
		/// key name editor is hidden and the multi-select button is shown instead, since each entry
		/// keeps its own name.
		/// </summary>
		private void ShowPoPropertiesTabAccordingToSelectedPosCount()
		{
			if (m_poMultiselectionDetails.Count == 0)
			{
				xtraTabControlKeyDetails.SelectedTabPage = xtraTabPagePoEmpty;
				labelControlKeyName.Visible = true;
				textEditKeyName.Visible = true;
				simpleButtonBlfMultiSelectUser.Visible = false;
				return;
			}

			// Exactly one entry means the single-entry page is shown, and the key name field edits
			// that entry's name directly.
			if (m_poMultiselectionDetails.Count == 1)
			{
				xtraTabControlKeyDetails.SelectedTabPage = xtraTabPagePo;
				labelControlKeyName.Visible = true;
				textEditKeyName.Visible = true;
				simpleButtonBlfMultiSelectUser.Visible = false;
				textEditKeyName.Text = m_poMultiselectionDetails[0].FunctionKeyName;
				textEditPoNumber.Text = m_poMultiselectionDetails[0].PoNumber;
				return;
			}
			xtraTabControlKeyDetails.SelectedTabPage = xtraTabPagePoMulti;
			labelControlKeyName.Visible = false;
			textEditKeyName.Visible = false;
			simpleButtonBlfMultiSelectUser.Visible = true;
			simpleButtonBlfMultiSelectUser.Text = UccUtils.GetString("LabelFunctionKeyEditorSelectNumber");
		}

		private void simpleButtonSelectSignalNumberEmpty_Click(object sender, EventArgs e)
		{
			// From the empty page there is nothing to replace, so every number chosen is appended.
			SelectNumberForSignalNumber(false, 0);
		}
		private void simpleButtonSelectSignalNumber_Click(object sender, EventArgs e)
		{
			// Edit mode applies only when exactly one number is assigned, and it always targets
			// entry 0; with several entries the dialog just adds more.
			bool isEditExistingEntry = (m_signalNumberMultiselectionDetails.Count == 1);
			SelectNumberForSignalNumber(isEditExistingEntry, 0);
		}

		/// <summary>
		/// Opens the number picker with the numbers not yet used by other entries, and stores the
		/// result. The entry being edited keeps its own number as the preselection and is not
		/// removed from the choices.
		/// </summary>
		private void SelectNumberForSignalNumber(bool isEditExistingEntry, int editIndex)
		{
			// Works on a copy so that removing taken numbers leaves the form's full list unchanged
			// for later calls.
			List<PhoneNumber> availablePhoneNumbers = new List<PhoneNumber>(m_availablePhoneNumbersIncludingThisOne);
			PhoneNumber currenAssignedPhoneNumber = null;

			for (int i = 0; i < m_signalNumberMultiselectionDetails.Count; i++)
			{
				var signalNumberMultiselectionDetail = m_signalNumberMultiselectionDetails[i];
				if (isEditExistingEntry && i == editIndex)
				{
					currenAssignedPhoneNumber = signalNumberMultiselectionDetail.AssignedPhoneNumber;
				}
				else
				{
					// List.Remove drops the first matching entry and does nothing if there is no
					// match.
					availablePhoneNumbers.Remove(signalNumberMultiselectionDetail.AssignedPhoneNumber);
				}
			}

			var formFunctionKeySelectSignalNumber = new FormFunctionKeySelectSignalNumber(availablePhoneNumbers, currenAssignedPhoneNumber)
			{
				StartPosition = FormStartPosition.CenterParent
			};
			if (formFunctionKeySelectSignalNumber.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			if (formFunctionKeySelectSignalNumber.SelectedNumbers.Count == 0)
			{
				return;
			}
			// Only the first selected number replaces the edited entry; the rest are appended.
			// Example: editing entry 0 and choosing A and B makes entry 0 A and adds B, so the
			// count grows by one.
			bool editingExistingCurrently = isEditExistingEntry;

			string currentKeyName = textEditKeyName.Text;

			foreach (var phoneNumber in formFunctionKeySelectSignalNumber.SelectedNumbers)
			{
				// Each name is built from the same unchanged base text, so every entry gets its
				// own "base [number]" rather than nested brackets.
				string suggestedKeyName = GetSuggestedParameterizedKeyName(currentKeyName, FormFunctionKeySelectSignalNumber.GetDisplayPhoneNumber(phoneNumber));
				if (editingExistingCurrently)
				{
					editingExistingCurrently = false;
					m_signalNumberMultiselectionDetails[editIndex].AssignedPhoneNumber = phoneNumber;
					m_signalNumberMultiselectionDetails[editIndex].FunctionKeyName = suggestedKeyName;
				}
				else
				{
					m_signalNumberMultiselectionDetails.Add(new SignalNumberMultiselectionDetails(suggestedKeyName, phoneNumber));
				}
			}
			// Refreshes the tab page, since the count may have gone from one to several.
			ShowSignalNumberPropertiesTabAccordingToSelectedSignalNumberCount();
		}
		/// <summary>
		/// Same three-way switch as for positions, but it shows the entry's FormattedNumber in the
		/// single-entry case.
		/// </summary>
		private void ShowSignalNumberPropertiesTabAccordingToSelectedSignalNumberCount()
		{
			if (m_signalNumberMultiselectionDetails.Count == 0)
			{
				xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageSignalNumberEmpty;
				labelControlKeyName.Visible = true;
				textEditKeyName.Visible = true;
				simpleButtonBlfMultiSelectUser.Visible = false;
				return;
			}

			if (m_signalNumberMultiselectionDetails.Count == 1)
			{
				xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageSignalNumber;
				labelControlKeyName.Visible = true;
				textEditKeyName.Visible = true;
				simpleButtonBlfMultiSelectUser.Visible = false;
				textEditKeyName.Text = m_signalNumberMultiselectionDetails[0].FunctionKeyName;
				textEditSignalNumber.Text = m_signalNumberMultiselectionDetails[0].FormattedNumber;
				return;
			}
			xtraTabControlKeyDetails.SelectedTabPage = xtraTabPageSignalNumberMulti;
			labelControlKeyName.Visible = false;
			textEditKeyName.Visible = false;
			simpleButtonBlfMultiSelectUser.Visible = true;
			simpleButtonBlfMultiSelectUser.Text = UccUtils.GetString("LabelFunctionKeyEditorSelectNumber");
		}

		private void QuickDialSearchControl_MenuItemClicked(object sender, EventArgs e)
		{
			// A search menu item carries its phone number in Tag; items without a string tag are
			// ignored.
			BarButtonItem item = (e as DevExpress.XtraBars.ItemClickEventArgs)?.Item as BarButtonItem;
			if (item == null)
			{
				return;
			}
			string phoneNumber = item.Tag as string;
			if (string.IsNullOrEmpty(phoneNumber))
			{
				return;
			}
			buttonEditQuickDialNumber.Text = phoneNumber;
		}

		private void QuickDialSearchControl_FunctionKeyPressed(object sender, EventArgs e)
		{
			// Only a busy lamp field widget supplies a key. Its numbers are tried in a fixed
			// order: internal, phone, second phone, mobile, then home. The first non-empty one
			// wins, and if all are empty the field is left unchanged.
			UccFunctionKey selectedFunctionKey = (sender as WidgetBusyLampField)?.FunctionKey;
			if (selectedFunctionKey == null)
			{
				return;
			}
			var phoneNumber = selectedFunctionKey.InternalPhone;
			if (string.IsNullOrEmpty(phoneNumber))
			{
				phoneNumber = selectedFunctionKey.Phone;
				if (string.IsNullOrEmpty(phoneNumber))
				{
					phoneNumber = selectedFunctionKey.Phone2;
					if (string.IsNullOrEmpty(phoneNumber))
					{
						phoneNumber = selectedFunctionKey.MobilePhone;
						if (string.IsNullOrEmpty(phoneNumber))
						{
							phoneNumber = selectedFunctionKey.HomePhone;
							if (string.IsNullOrEmpty(phoneNumber))
							{
								return;
							}
						}
					}
				}
			}
			if (string.IsNullOrEmpty(phoneNumber))
			{
				return;
			}
			buttonEditQuickDialNumber.Text = phoneNumber;
		}

		private void buttonEditQuickDialNumber_ButtonClick(object sender, ButtonPressedEventArgs e)
		{
			// Only the delete button of the editor clears the number; any other button is ignored
			// here.
			if (e.Button.Kind != ButtonPredefines.Delete)
			{
				return;
			}
			buttonEditQuickDialNumber.Text = string.Empty;
		}
		private void ButtonEditQuickDialNumber_KeyPress(object sender, KeyPressEventArgs e)
		{
			// 0x1b is the ASCII escape character, so pressing Escape in the field clears it.
			if (e.KeyChar != 0x1b)
			{
				return;
			}
			buttonEditQuickDialNumber.Text = string.Empty;
		}

		private void ComboBoxEditCallForwardType_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Replaces any bracketed part of the current name with the newly chosen forward type.
			textEditKeyName.Text = GetSuggestedParameterizedKeyName(textEditKeyName.Text, comboBoxEditCallForwardType.SelectedItem.ToString());
		}

		private void ComboBoxEditPhoneContactFolder_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBoxEditPhoneContactView.SelectedItem == null)
			{
				return;
			}
			if (comboBoxEditPhoneContactFolder.SelectedItem == null)
			{
				return;
			}
			// When the name field is empty, the view name becomes the base. Example: empty name,
			// view "Shared", folder "Team" gives "Shared [Team]".
			var paramPart = string.IsNullOrEmpty(textEditKeyName.Text) ? comboBoxEditPhoneContactView.SelectedItem.ToString() : textEditKeyName.Text;

			textEditKeyName.Text = GetSuggestedParameterizedKeyName(paramPart, comboBoxEditPhoneContactFolder.SelectedItem.ToString());
		}

		private void ComboBoxEditPhoneContactView_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBoxEditPhoneContactView.SelectedItem == null)
			{
				return;
			}
			if (comboBoxEditPhoneContactFolder.SelectedItem == null)
			{
				return;
			}
			// Changing the view rebuilds the name from scratch as "view [folder]", so any name
			// typed earlier is dropped.
			textEditKeyName.Text = GetSuggestedParameterizedKeyName(comboBoxEditPhoneContactView.SelectedItem.ToString(), comboBoxEditPhoneContactFolder.SelectedItem.ToString());
		}

		private void ComboBoxEditPhoneCallLists_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBoxEditPhoneCallLists.SelectedItem == null)
			{
				return;
			}
			textEditKeyName.Text = GetSuggestedParameterizedKeyName(textEditKeyName.Text, comboBoxEditPhoneCallLists.SelectedItem.ToString());
		}

		private void TextEditPhoneUrl_EditValueChanged(object sender, EventArgs e)
		{
			textEditKeyName.Text = GetSuggestedParameterizedKeyName(textEditKeyName.Text, textEditPhoneUrl.Text);
		}

		private void TextEditPhoneDtmf_EditValueChanged(object sender, EventArgs e)
		{
			textEditKeyName.Text = GetSuggestedParameterizedKeyName(textEditKeyName.Text, textEditPhoneDtmf.Text);
		}

		/// <summary>
		/// Cuts the name at the first "[" and trims trailing spaces, then appends " [param]" unless
		/// the parameter is null or empty. Example: "Forward [All]" with "Busy" gives "Forward
		/// [Busy]", and with "" gives "Forward". Anything after the first "[" is lost, so "A [x] B"
		/// becomes "A". currentOrDefaultName must not be null, as IndexOf is called on it.
		/// </summary>
		internal static string GetSuggestedParameterizedKeyName(string currentOrDefaultName, string paramString)
		{
			string newName = currentOrDefaultName;
			int squareBracketOpen = newName.IndexOf("[");
			if (squareBracketOpen != -1)
			{
				newName = newName.Substring(0, squareBracketOpen);
			}
			newName = newName.TrimEnd();
			if (string.IsNullOrEmpty(paramString))
			{
				return newName;
			}
			newName = newName + " [" + paramString + "]";
			return newName;
		}

		private void simpleButtonSave_Click(object sender, EventArgs e)
		{
			// DialogResult is set only after a successful save, so a refused save keeps the form
			// open with its error state.
			bool success = SaveSettingsForFunctionKeyType(m_functionKeyType);
			if (!success)
			{
				return;
			}
			DialogResult = DialogResult.OK;
		}

		private bool SaveSettingsForFunctionKeyType(IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum functionKeyType)
		{
			// The confirmed lists are rebuilt on every save attempt, so a failed earlier attempt
			// leaves nothing behind. Index 0 holds a copy of the key being edited, or a new key
			// when there is none, and its edit copy. The copy is written back to the key being
			// edited only when the save is accepted, so a refused or cancelled save leaves it as
			// it was.
			dxErrorProvider.ClearErrors();
			m_confirmedFunctionKeys.Clear();
			m_confirmedEditFunctionKeys.Clear();

			m_confirmedFunctionKeys.Add(CopyFunctionKey(m_currentFunctionKey, new FunctionKey()));
			m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey));
			bool succeeded = false;
			// A key type with no case here leaves succeeded false, so saving it is always refused.
			switch (functionKeyType)
			{
				case IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.Blf:
					succeeded = SaveBlfSettings();
					break;
				case IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.Quickdial:
					succeeded = SaveQuickDialSettings();
					break;
				case IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.ConditionBusyNoanswerOrAllOldvPbx:
					succeeded = SaveForwardNumberUnconditionalSettings();
					break;
				case IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.ControlFwdVoipOld:
					succeeded = SaveForwardAllSettings();
					break;
				case IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.ForwardToTarget:
					succeeded = SaveForwardToTargetSettings();
					break;
				case IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.GroupLogon:
					succeeded = SaveGroupLogOnSettings();
					break;
				case IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.ManualDnd:
					succeeded = SaveDndSettings();
					break;
				case IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.Ccbs:
					succeeded = SaveCcbsSettings();
					break;
				case IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.Pos:
					succeeded = SavePoSettings();
					break;
				case IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.SignalNumber:
					succeeded = SaveSignalNumberSettings();
					break;
				case IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.ModuleActivation:
					succeeded = SaveModuleActivationSettings();
					break;
				case IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.PhoneContacts:
					succeeded = SavePhoneContactSettings();
					break;
				case IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.PhoneCallList:
					succeeded = SavePhoneCallListSettings();
					break;
				case IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.PhoneSendDtmf:
					succeeded = SavePhoneDtmfSettings();
					break;
				case IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.PhoneStartUrl:
					succeeded = SavePhoneUrlSettings();
					break;
				case IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.Separator:
					succeeded = SaveSeparatorSettings();
					break;
			}
			if (succeeded == false)
			{
				return false;
			}

			// Every confirmed key is checked before any is changed further, and one duplicate
			// refuses the whole save.
			foreach (var fk in m_confirmedFunctionKeys)
			{
				bool isDuplicateKey = m_formFunctionKeysEditor.IsFunctionKeyDuplicate(fk);
				if (isDuplicateKey)
				{
					XtraMessageBox.Show(UccUtils.GetString("ErrorFunctionKeyEditCannotSaveDuplicateKey"), UccUtils.GetString("ApplicationName"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
			}
			
			foreach (var fk in m_confirmedFunctionKeys)
			{
				// Keys without an Id get "-1" before they are handed on.
				if (string.IsNullOrEmpty(fk.Id))
				{
					fk.Id = "-1";
				}
			}

			if (m_currentFunctionKey != null)
			{
				// The values go back into the caller's key object, and because CopyFunctionKey
				// returns its target, slot 0 now holds that same object.
				m_confirmedFunctionKeys[0] = CopyFunctionKey(m_confirmedFunctionKeys[0], m_currentFunctionKey);
			}
			return true;
		}

		/// <summary>
		/// Copies every property of source onto target and returns target; a null source leaves
		/// target as it is. Lists are shared, as the saves replace a key's lists, not change them.
		/// </summary>
		private static FunctionKey CopyFunctionKey(FunctionKey source, FunctionKey target)
		{
			if (source != null)
			{
				foreach (var property in typeof(FunctionKey).GetProperties())
				{
					property.SetValue(target, property.GetValue(source));
				}
			}
			return target;
		}

		/// <summary>
		/// Builds one confirmed key per selected account. Slot 0 reuses the copy of the edited key;
		/// later slots get a fresh key and a new deep copy of the edit key. Example: three accounts
		/// fill slot 0 and add slots 1 and 2. With no account selected, the save is refused.
		/// </summary>
		private bool SaveBlfSettings()
		{
			if (m_blfMultiselectionDetails.Count == 0)
			{
				return false;
			}
			// With a single account, the name comes from the key name field; with several, each
			// entry keeps the name it was given when it was selected.
			if (m_blfMultiselectionDetails.Count == 1)
			{
				m_blfMultiselectionDetails[0].FunctionKeyName = textEditKeyName.Text;
			}

			for (int i = 0; i < m_blfMultiselectionDetails.Count; i++)
			{
				if (m_confirmedFunctionKeys.Count < i + 1)
				{
					m_confirmedFunctionKeys.Add(new FunctionKey());
					m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey));
				}
				m_confirmedFunctionKeys[i].FunctionKeyType = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.Blf;
				m_confirmedFunctionKeys[i].Name = m_blfMultiselectionDetails[i].FunctionKeyName;
				m_confirmedFunctionKeys[i].BlfAccountId = m_blfMultiselectionDetails[i].AssignedAccount.AccountId;
				// The busy lamp field part of the edit copy may be missing, so it is created
				// before its account, name, display text and number are set.
				if (m_confirmedEditFunctionKeys[i].EditFunctionKeyBusyLampField == null)
				{
					m_confirmedEditFunctionKeys[i].EditFunctionKeyBusyLampField = new EditFunctionKeyBusyLampField();
				}
				m_confirmedEditFunctionKeys[i].EditFunctionKeyBusyLampField.BlfAccountId = m_blfMultiselectionDetails[i].AssignedAccount.AccountId;
				m_confirmedEditFunctionKeys[i].EditFunctionKeyBusyLampField.Name = m_blfMultiselectionDetails[i].FunctionKeyName;
				m_confirmedEditFunctionKeys[i].EditFunctionKeyBusyLampField.BlfDisplayInformation = m_blfMultiselectionDetails[i].AssignedAccount.DisplayInformation;
				m_confirmedEditFunctionKeys[i].EditFunctionKeyBusyLampField.Number = m_blfMultiselectionDetails[i].AssignedAccount.PrimaryInternalPhoneNumber;
			}
			return true;
		}

		private bool SaveQuickDialSettings()
		{
			// An empty target number refuses the save.
			if (string.IsNullOrEmpty(buttonEditQuickDialNumber.Text))
			{
				return false;
			}


			// Called from SaveSettingsForFunctionKeyType, slot 0 already exists, so the add only
			// happens when the lists are empty.
			if (m_confirmedFunctionKeys.Count < 1)
			{
				m_confirmedFunctionKeys.Add(new FunctionKey());
				m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey));
			}

			m_confirmedFunctionKeys[0].FunctionKeyType = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.Quickdial;
			m_confirmedFunctionKeys[0].Name = textEditKeyName.Text;
			m_confirmedFunctionKeys[0].DirectCallTargetnumber = buttonEditQuickDialNumber.Text;

			// The quick dial edit part is created on demand before its name and number are
			// written.
			if (m_confirmedEditFunctionKeys[0].EditFunctionKeyQuickDial == null)
			{
				m_confirmedEditFunctionKeys[0].EditFunctionKeyQuickDial = new EditFunctionKeyQuickDial();
			}
			m_confirmedEditFunctionKeys[0].EditFunctionKeyQuickDial.Name = textEditKeyName.Text;
			m_confirmedEditFunctionKeys[0].EditFunctionKeyQuickDial.Number = buttonEditQuickDialNumber.Text;
			return true;
		}

		private bool SaveForwardNumberUnconditionalSettings()
		{
			// At least one number setting must be switched on, and only a value of true counts;
			// otherwise the save is refused.
			bool anyActivated = false;
			foreach (var setting in m_forwardNumberUnconditionalNumberSettings)
			{
				if (setting.Activated == true)
				{
					anyActivated = true;
					break;
				}
			}
			if (anyActivated == false)
			{
				return false;
			}


			if (m_confirmedFunctionKeys.Count < 1)
			{
				m_confirmedFunctionKeys.Add(new FunctionKey());
				m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey));
			}

			m_confirmedFunctionKeys[0].FunctionKeyType = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.ConditionBusyNoanswerOrAllOldvPbx;
			m_confirmedFunctionKeys[0].Name = textEditKeyName.Text;

			if (m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardNumberUnconditional == null)
			{
				m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardNumberUnconditional = new EditFunctionKeyForwardNumberUnconditional();
			}
			m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardNumberUnconditional.Name = textEditKeyName.Text;
			if (m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardNumberUnconditional.EditCalledNumbers == null)
			{
				m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardNumberUnconditional.EditCalledNumbers = new List<EditFunctionKeyForwardNumberUnconditionalNumberSetting>();
			}
			// A new id list is assigned instead of clearing the copied one, so the list still held
			// by the original key is not changed.
			m_confirmedFunctionKeys[0].RedirectNumberIds = new List<int?>();
			m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardNumberUnconditional.EditCalledNumbers.Clear();

			// Ids are collected only for activated settings, but every setting object goes into
			// the edit list. Example: three settings with only the second on give one id, while
			// the edit list holds all three.
			foreach (var setting in m_forwardNumberUnconditionalNumberSettings)
			{
				if (setting.Activated == true)
				{
					m_confirmedFunctionKeys[0].RedirectNumberIds.Add(setting.NumberId);
				}
				m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardNumberUnconditional.EditCalledNumbers.Add(setting);
			}
			return true;
		}

		/// <summary>
		/// Never refuses, because the forward type always has a value.
		/// </summary>
		private bool SaveForwardAllSettings()
		{
			if (m_confirmedFunctionKeys.Count < 1)
			{
				m_confirmedFunctionKeys.Add(new FunctionKey());
				m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey));
			}

			m_confirmedFunctionKeys[0].FunctionKeyType = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.ControlFwdVoipOld;
			m_confirmedFunctionKeys[0].Name = textEditKeyName.Text;

			if (m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardCall == null)
			{
				m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardCall = new EditFunctionKeyForwardCall();
			}
			m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardCall.Name = textEditKeyName.Text;

			// All is the default, so a SelectedIndex outside 0 to 2, such as -1 with nothing
			// selected, saves as All.
			FunctionKey.ForwardTypeEnum newForwardType = IO.Swagger.Model.FunctionKey.ForwardTypeEnum.ForwardTypeEnumAll;
			switch (comboBoxEditCallForwardType.SelectedIndex)
			{
				case 0:
					newForwardType = IO.Swagger.Model.FunctionKey.ForwardTypeEnum.ForwardTypeEnumAll;
					break;
				case 1:
					newForwardType = IO.Swagger.Model.FunctionKey.ForwardTypeEnum.ForwardTypeEnumAsap;
					break;
				case 2:
					newForwardType = IO.Swagger.Model.FunctionKey.ForwardTypeEnum.ForwardTypeEnumNumber;
					break;
			}

			m_confirmedFunctionKeys[0].ForwardType = newForwardType;
			// Converts through the integer value, which relies on both enums giving each forward
			// type the same number.
			m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardCall.ForwardType = (EditFunctionKeyForwardCall.ForwardTypeEnum)((int)newForwardType);
			return true;
		}
	}
}
