/*
 * Builds the confirmed function-key records from the form's current controls and settings
 * collections, with one Save method per key type. Each method writes two parallel lists:
 * m_confirmedFunctionKeys holds FunctionKey models and m_confirmedEditFunctionKeys holds edit
 * models. When a list is too short, a blank FunctionKey and a DeepCopy of m_editFunctionKey are
 * appended together, so index i means the same key in both lists. Single-key types write slot 0,
 * while park-and-orbit and signal number write one slot per selected detail. A false return means
 * nothing was saved, and only the forward-to-target method shows the user a message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace UcClient
{
    public partial class FormFunctionKeyProperties : XtraForm
    {
        /// <summary>
        /// Checks that at least one source number is activated and that a target exists for the
        /// selected radio option. If not, it shows an error and returns false without touching
        /// either list. On success, slot 0 of both lists gets the key type, target, target type,
        /// name, the current user's account id and the activated source number ids.
        /// </summary>
        private bool SaveForwardToTargetSettings()
        {
            // Starts false, so an empty _forwardToTargetNumberSettings collection fails validation
            // the same way as one with nothing activated.
            bool atLeastOneActivation = false;
            foreach (var s in _forwardToTargetNumberSettings)
            {
                if (s.Activated == true)
                {
                    atLeastOneActivation = true;
                    break;
                }
            }
            // Index 0 means a mailbox target and index 1 a typed custom number. Any other index
            // skips the target check, so only source activation is validated in that case.
            int index = radioGroupForwardToTarget.SelectedIndex;
            switch (index)
            {
                case 0:
                    // The type test fails when EditValue is null or holds anything other than a
                    // UccMailbox, so an unselected mailbox rejects the save even if source numbers
                    // are activated.
                    if (!(lookUpEditForwardMailboxToTarget.EditValue is UccAPI.UccMailbox))
                        atLeastOneActivation = false;
                    break;
                case 1:
                    if (string.IsNullOrEmpty(lookUpEditForwardCustomNumberToTarget.Text))
                        atLeastOneActivation = false;
                    break;
                default:
                    break;
            }
            // This flag now combines both conditions: an activated source and a present target.
            // Either one missing produces the same error message.
            if (!atLeastOneActivation)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(UccAPI.UccUtils.GetString("ErrorSpecifyForwardingTargetAndForwardingSource"), UccAPI.UccUtils.GetString("ApplicationName"),
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            else
            {
                // Slot 0 is created only when the list is empty; otherwise the existing entry is
                // overwritten in place. Fields not set below keep whatever the earlier entry held.
                if (m_confirmedFunctionKeys.Count < 1)
                {
                    // Every constructor argument is its default, so the new key starts empty; the
                    // statements that follow fill only the fields this key type uses.
                    m_confirmedFunctionKeys.Add(new IO.Swagger.Model.FunctionKey(default(string), default(List<string>), default(string), default(IO.Swagger.Model.FunctionKey.AddressbookRequestEnum?),
                        default(int?), default(IO.Swagger.Model.FunctionKey.CallListRequestEnum?), default(string), default(int?), default(string), default(string), default(IO.Swagger.Model.FunctionKey.ForwardTargetTypeEnum?),
                        default(IO.Swagger.Model.FunctionKey.ForwardTypeEnum?), default(IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum), default(string), default(List<int?>), default(string), default(string), default(string), default(int?), default(List<int?>)));
                    // The edit entry is added in the same step as the FunctionKey, which keeps
                    // both lists the same length.
                    m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey, null));
                }

                // Any index other than 0 maps to Number and takes the typed text. Index 0 maps to
                // Mailid and takes the selected mailbox's MailboxId.
                var ft = (index == 0 ? IO.Swagger.Model.FunctionKey.ForwardTargetTypeEnum.Mailid : IO.Swagger.Model.FunctionKey.ForwardTargetTypeEnum.Number);
                // The null-conditional yields null when EditValue is not a mailbox, but the
                // validation above already rejects that case for index 0.
                var fts = (index == 0 ? (lookUpEditForwardMailboxToTarget.EditValue as UccAPI.UccMailbox)?.MailboxId : lookUpEditForwardCustomNumberToTarget.Text);

                m_confirmedFunctionKeys[0].FunctionKeyType = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.ForwardToTarget;
                m_confirmedFunctionKeys[0].ForwardTarget = fts;
                m_confirmedFunctionKeys[0].ForwardTargetType = ft;
                m_confirmedFunctionKeys[0].Name = textEditKeyName.Text;
                // The account id is the cached current user's Id converted to a string.
                m_confirmedFunctionKeys[0].AccountId = m_serverConnection.RestApiWrapper.GetCachedUserMe().Id.ToString();
                // The edit sub-object is created only when absent, so an existing one keeps its
                // other values and only the fields assigned here change.
                if (m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardToTarget == null)
                {
                    m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardToTarget = new IO.Swagger.Model.EditFunctionKeyForwardToTarget(default(string),
                        default(IO.Swagger.Model.EditFunctionKeyForwardToTarget.ForwardTargetTypeEnum), default(string), default(List<string>));
                }
                m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardToTarget.Name = textEditKeyName.Text;
                if (m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardToTarget.RedirectNumberIds == null)
                {
                    m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardToTarget.RedirectNumberIds = new List<string>();
                }
                // The FunctionKey gets a fresh list, while the edit model's list is cleared and
                // refilled. Both end up with the same activated ids in the same order: activated
                // NumberIds 5 and 9 give [5, 9] here and ["5", "9"] in the edit model.
                m_confirmedFunctionKeys[0].RedirectNumberIds = new List<int?>();
                m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardToTarget.RedirectNumberIds.Clear();
                foreach (var s in _forwardToTargetNumberSettings)
                {
                    if (s.Activated == true)
                    {
                        m_confirmedFunctionKeys[0].RedirectNumberIds.Add(s.NumberId);
                        m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardToTarget.RedirectNumberIds.Add(s.NumberId.ToString());
                    }
                }

                // The cast converts by underlying numeric value, so the two ForwardTargetTypeEnum
                // types must keep matching numbering for Mailid and Number.
                m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardToTarget.ForwardTargetType = (IO.Swagger.Model.EditFunctionKeyForwardToTarget.ForwardTargetTypeEnum)ft;
                m_confirmedEditFunctionKeys[0].EditFunctionKeyForwardToTarget.ForwardTarget = fts;

                return true;
            }
        }

        /// <summary>
        /// Returns false without any message when no group is activated. Otherwise it fills slot 0
        /// as a GroupLogin key with the name from the text box.
        /// </summary>
        private bool SaveGroupLogOnSettings()
        {
            // The loop stops at the first activated group; an empty m_groupLoginGroupSettings
            // leaves this false.
            bool atLeastOneActivation = false;
            foreach (var s in m_groupLoginGroupSettings)
            {
                if (s.Activated == true)
                {
                    atLeastOneActivation = true;
                    break;
                }
            }
            if (!atLeastOneActivation)
                return false;

            // The blank key and the edit copy are appended together so index 0 matches in both
            // lists.
            if (m_confirmedFunctionKeys.Count < 1)
            {
                m_confirmedFunctionKeys.Add(new IO.Swagger.Model.FunctionKey(default(string), default(List<string>), default(string), default(IO.Swagger.Model.FunctionKey.AddressbookRequestEnum?),
                            default(int?), default(IO.Swagger.Model.FunctionKey.CallListRequestEnum?), default(string), default(int?), default(string), default(string), default(IO.Swagger.Model.FunctionKey.ForwardTargetTypeEnum?),
                            default(IO.Swagger.Model.FunctionKey.ForwardTypeEnum?), default(IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum), default(string), default(List<int?>), default(string), default(string), default(string), default(int?), default(List<int?>)));
                m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey, null));
            }

            m_confirmedFunctionKeys[0].FunctionKeyType = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.GroupLogin;
            m_confirmedFunctionKeys[0].Name = textEditKeyName.Text;
            // The group-login sub-object and its settings list are created only when missing, so
            // an existing edit model keeps its other fields.
            if (m_confirmedEditFunctionKeys[0].EditFunctionKeyGroupLogin == null)
            {
                m_confirmedEditFunctionKeys[0].EditFunctionKeyGroupLogin = new IO.Swagger.Model.EditFunctionKeyGroupLogin(default(List<IO.Swagger.Model.EditFunctionKeyGroupLoginGroupSettings>), default(string));
            }
            m_confirmedEditFunctionKeys[0].EditFunctionKeyGroupLogin.Name = textEditKeyName.Text;
            if (m_confirmedEditFunctionKeys[0].EditFunctionKeyGroupLogin.EditFunctionKeyGlGroupSettings == null)
            {
                m_confirmedEditFunctionKeys[0].EditFunctionKeyGroupLogin.EditFunctionKeyGlGroupSettings = new List<IO.Swagger.Model.EditFunctionKeyGroupLoginGroupSettings>();
            }
            // GroupIds is replaced with a new list and the edit settings list is cleared, so the
            // loop below rebuilds both from scratch.
            m_confirmedFunctionKeys[0].GroupIds = new List<int?>();
            m_confirmedEditFunctionKeys[0].EditFunctionKeyGroupLogin.EditFunctionKeyGlGroupSettings.Clear();
            // GroupIds receives only activated groups, but the edit settings list receives every
            // entry. The edit model therefore keeps the full on/off state: three groups with one
            // activated give one GroupId and three settings entries.
            foreach (var s in m_groupLoginGroupSettings)
            {
                if (s.Activated == true)
                {
                    m_confirmedFunctionKeys[0].GroupIds.Add(s.GroupId);
                }
                m_confirmedEditFunctionKeys[0].EditFunctionKeyGroupLogin.EditFunctionKeyGlGroupSettings.Add(s);
            }
            return true;
        }

        /// <summary>
        /// Has no validation and always returns true. It marks slot 0 as a Dnd key, names it from
        /// the text box, and creates the edit Dnd sub-object only if it is missing.
        /// </summary>
        private bool SaveDndSettings()
        {
            if (m_confirmedFunctionKeys.Count < 1)
            {
                m_confirmedFunctionKeys.Add(new IO.Swagger.Model.FunctionKey(default(string), default(List<string>), default(string), default(IO.Swagger.Model.FunctionKey.AddressbookRequestEnum?),
                            default(int?), default(IO.Swagger.Model.FunctionKey.CallListRequestEnum?), default(string), default(int?), default(string), default(string), default(IO.Swagger.Model.FunctionKey.ForwardTargetTypeEnum?),
                            default(IO.Swagger.Model.FunctionKey.ForwardTypeEnum?), default(IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum), default(string), default(List<int?>), default(string), default(string), default(string), default(int?), default(List<int?>)));
                m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey, null));
            }

            m_confirmedFunctionKeys[0].FunctionKeyType = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.Dnd;
            m_confirmedFunctionKeys[0].Name = textEditKeyName.Text;
            if (m_confirmedEditFunctionKeys[0].EditFunctionKeyDnd == null)
            {
                m_confirmedEditFunctionKeys[0].EditFunctionKeyDnd = new IO.Swagger.Model.EditFunctionKeyDnd(default(string));
            }
            m_confirmedEditFunctionKeys[0].EditFunctionKeyDnd.Name = textEditKeyName.Text;
            return true;
        }

        /// <summary>
        /// Same pattern as the Dnd save: no validation, always true. It sets the Ccbs type and name
        /// on slot 0 of both lists.
        /// </summary>
        private bool SaveCcbsSettings()
        {
            if (m_confirmedFunctionKeys.Count < 1)
            {
                m_confirmedFunctionKeys.Add(new IO.Swagger.Model.FunctionKey(default(string), default(List<string>), default(string), default(IO.Swagger.Model.FunctionKey.AddressbookRequestEnum?),
                            default(int?), default(IO.Swagger.Model.FunctionKey.CallListRequestEnum?), default(string), default(int?), default(string), default(string), default(IO.Swagger.Model.FunctionKey.ForwardTargetTypeEnum?),
                            default(IO.Swagger.Model.FunctionKey.ForwardTypeEnum?), default(IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum), default(string), default(List<int?>), default(string), default(string), default(string), default(int?), default(List<int?>)));
                m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey, null));
            }

            m_confirmedFunctionKeys[0].FunctionKeyType = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.Ccbs;
            m_confirmedFunctionKeys[0].Name = textEditKeyName.Text;
            if (m_confirmedEditFunctionKeys[0].EditFunctionKeyCcbs == null)
            {
                m_confirmedEditFunctionKeys[0].EditFunctionKeyCcbs = new IO.Swagger.Model.EditFunctionKeyCcbs(default(string));
            }
            m_confirmedEditFunctionKeys[0].EditFunctionKeyCcbs.Name = textEditKeyName.Text;
            return true;
        }

        /// <summary>
        /// Writes one ParkAndOrbit key per entry in m_poMultiselectionDetails and returns false
        /// when there are none.
        /// </summary>
        private bool SavePoSettings()
        {
            if (m_poMultiselectionDetails.Count == 0)
                return false;
            // With exactly one detail, the key-name text box overrides that detail's stored name.
            // With several details, each keeps its own FunctionKeyName.
            if (m_poMultiselectionDetails.Count == 1)
                m_poMultiselectionDetails[0].FunctionKeyName = textEditKeyName.Text;

            // Slot i is appended only when the lists are too short. Three details on lists holding
            // one entry append slots 1 and 2 and overwrite slot 0. Entries beyond the detail count
            // are left in the lists.
            for (int i = 0; i < m_poMultiselectionDetails.Count; i++)
            {
                if (m_confirmedFunctionKeys.Count < i+1)
                {
                    m_confirmedFunctionKeys.Add(new IO.Swagger.Model.FunctionKey(default(string), default(List<string>), default(string), default(IO.Swagger.Model.FunctionKey.AddressbookRequestEnum?),
                                default(int?), default(IO.Swagger.Model.FunctionKey.CallListRequestEnum?), default(string), default(int?), default(string), default(string), default(IO.Swagger.Model.FunctionKey.ForwardTargetTypeEnum?),
                                default(IO.Swagger.Model.FunctionKey.ForwardTypeEnum?), default(IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum), default(string), default(List<int?>), default(string), default(string), default(string), default(int?), default(List<int?>)));
                    m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey, null));
                }

                // Each slot takes its name and park-and-orbit number from the detail at the same
                // index, in both the FunctionKey and the edit model.
                m_confirmedFunctionKeys[i].FunctionKeyType = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.ParkAndOrbit;
                m_confirmedFunctionKeys[i].Name = m_poMultiselectionDetails[i].FunctionKeyName;
                m_confirmedFunctionKeys[i].PoNumber = m_poMultiselectionDetails[i].PoNumber;
                // The edit sub-object is created only when absent, which preserves any values it
                // already holds.
                if (m_confirmedEditFunctionKeys[i].EditFunctionKeyParkAndOrbit == null)
                {
                    m_confirmedEditFunctionKeys[i].EditFunctionKeyParkAndOrbit = new IO.Swagger.Model.EditFunctionKeyParkAndOrbit(default(string), default(string), default(List<string>));
                }
                m_confirmedEditFunctionKeys[i].EditFunctionKeyParkAndOrbit.ParkAndOrbitNumber = m_poMultiselectionDetails[i].PoNumber;
                m_confirmedEditFunctionKeys[i].EditFunctionKeyParkAndOrbit.Name = m_poMultiselectionDetails[i].FunctionKeyName;
                m_confirmedEditFunctionKeys[i].EditFunctionKeyParkAndOrbit.ParkAndOrbitNumber = m_poMultiselectionDetails[i].PoNumber;
            }
            return true;
        }

        /// <summary>
        /// Writes one Number key per entry in m_signalNumberMultiselectionDetails and returns false
        /// when the list is empty.
        /// </summary>
        private bool SaveSignalNumberSettings()
        {
            if (m_signalNumberMultiselectionDetails.Count == 0)
                return false;
            // As with park-and-orbit, a single selection takes its name from the key-name text
            // box, while multiple selections keep their own names.
            if (m_signalNumberMultiselectionDetails.Count == 1)
                m_signalNumberMultiselectionDetails[0].FunctionKeyName = textEditKeyName.Text;

            for (int i = 0; i < m_signalNumberMultiselectionDetails.Count; i++)
            {
                // Lists grow by one slot at a time as i passes their length, so FunctionKey and
                // edit entries stay paired by index.
                if (m_confirmedFunctionKeys.Count < i+1)
                {
                    m_confirmedFunctionKeys.Add(new IO.Swagger.Model.FunctionKey(default(string), default(List<string>), default(string), default(IO.Swagger.Model.FunctionKey.AddressbookRequestEnum?),
                                default(int?), default(IO.Swagger.Model.FunctionKey.CallListRequestEnum?), default(string), default(int?), default(string), default(string), default(IO.Swagger.Model.FunctionKey.ForwardTargetTypeEnum?),
                                default(IO.Swagger.Model.FunctionKey.ForwardTypeEnum?), default(IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum), default(string), default(List<int?>), default(string), default(string), default(string), default(int?), default(List<int?>)));
                    m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey, null));
                }

                m_confirmedFunctionKeys[i].FunctionKeyType = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.Number;
                m_confirmedFunctionKeys[i].Name = m_signalNumberMultiselectionDetails[i].FunctionKeyName;
                // The detail's NumberId becomes the FunctionKey's DisplayNumberId and the edit
                // model's PhoneNumberId. The edit model also stores the formatted number text.
                m_confirmedFunctionKeys[i].DisplayNumberId = m_signalNumberMultiselectionDetails[i].NumberId;
                if (m_confirmedEditFunctionKeys[i].EditFunctionKeySignalNumber == null)
                {
                    m_confirmedEditFunctionKeys[i].EditFunctionKeySignalNumber = new IO.Swagger.Model.EditFunctionKeySignalNumber(default(string), default(string), default(int?), default(List<IO.Swagger.Model.PhoneNumber>));
                }
                m_confirmedEditFunctionKeys[i].EditFunctionKeySignalNumber.Name = m_signalNumberMultiselectionDetails[i].FunctionKeyName;
                m_confirmedEditFunctionKeys[i].EditFunctionKeySignalNumber.PhoneNumber = m_signalNumberMultiselectionDetails[i].FormattedNumber;
                m_confirmedEditFunctionKeys[i].EditFunctionKeySignalNumber.PhoneNumberId = m_signalNumberMultiselectionDetails[i].NumberId;
            }
            return true;
        }

        /// <summary>
        /// Returns false silently when no module is activated. Otherwise it fills slot 0 as a
        /// ModuleActivation key named from the text box.
        /// </summary>
        private bool SaveModuleActivationSettings()
        {
            // The search stops at the first activated module; an empty collection leaves the flag
            // false.
            bool atLeastOneActivation = false;
            foreach (var s in m_moduleActivationModuleSettings)
            {
                if (s.Activated == true)
                {
                    atLeastOneActivation = true;
                    break;
                }
            }
            if (!atLeastOneActivation)
                return false;

            if (m_confirmedFunctionKeys.Count < 1)
            {
                m_confirmedFunctionKeys.Add(new IO.Swagger.Model.FunctionKey(default(string), default(List<string>), default(string), default(IO.Swagger.Model.FunctionKey.AddressbookRequestEnum?),
                            default(int?), default(IO.Swagger.Model.FunctionKey.CallListRequestEnum?), default(string), default(int?), default(string), default(string), default(IO.Swagger.Model.FunctionKey.ForwardTargetTypeEnum?),
                            default(IO.Swagger.Model.FunctionKey.ForwardTypeEnum?), default(IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum), default(string), default(List<int?>), default(string), default(string), default(string), default(int?), default(List<int?>)));
                m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey, null));
            }

            m_confirmedFunctionKeys[0].FunctionKeyType = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.ModuleActivation;
            m_confirmedFunctionKeys[0].Name = textEditKeyName.Text;
            // The module-activation sub-object and its settings list are created only when
            // missing.
            if (m_confirmedEditFunctionKeys[0].EditFunctionKeyModuleActivation == null)
            {
                m_confirmedEditFunctionKeys[0].EditFunctionKeyModuleActivation = new IO.Swagger.Model.EditFunctionKeyModuleActivation(default(List<IO.Swagger.Model.EditFunctionKeyModuleActivationModuleSettings>), default(string));
            }
            m_confirmedEditFunctionKeys[0].EditFunctionKeyModuleActivation.Name = textEditKeyName.Text;
            if (m_confirmedEditFunctionKeys[0].EditFunctionKeyModuleActivation.EditFunctionKeyMaModuleSettings == null)
            {
                m_confirmedEditFunctionKeys[0].EditFunctionKeyModuleActivation.EditFunctionKeyMaModuleSettings = new List<IO.Swagger.Model.EditFunctionKeyModuleActivationModuleSettings>();
            }
            // ActivateModuleIds is rebuilt from activated modules only, while the edit settings
            // list is cleared and receives every module entry. The edit model thus keeps each
            // module's activation state.
            m_confirmedFunctionKeys[0].ActivateModuleIds = new List<string>();
            m_confirmedEditFunctionKeys[0].EditFunctionKeyModuleActivation.EditFunctionKeyMaModuleSettings.Clear();
            foreach (var s in m_moduleActivationModuleSettings)
            {
                if (s.Activated == true)
                {
                    m_confirmedFunctionKeys[0].ActivateModuleIds.Add(s.ModuleId);
                }
                m_confirmedEditFunctionKeys[0].EditFunctionKeyModuleActivation.EditFunctionKeyMaModuleSettings.Add(s);
            }
            return true;
        }

        /// <summary>
        /// Has no validation and always returns true. It writes slot 0 as a PhoneContact key with
        /// the selected view and address-book folder.
        /// </summary>
        private bool SavePhoneContactSettings()
        {
            if (m_confirmedFunctionKeys.Count < 1)
            {
                m_confirmedFunctionKeys.Add(new IO.Swagger.Model.FunctionKey(default(string), default(List<string>), default(string), default(IO.Swagger.Model.FunctionKey.AddressbookRequestEnum?),
                            default(int?), default(IO.Swagger.Model.FunctionKey.CallListRequestEnum?), default(string), default(int?), default(string), default(string), default(IO.Swagger.Model.FunctionKey.ForwardTargetTypeEnum?),
                            default(IO.Swagger.Model.FunctionKey.ForwardTypeEnum?), default(IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum), default(string), default(List<int?>), default(string), default(string), default(string), default(int?), default(List<int?>)));
                m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey, null));
            }

            m_confirmedFunctionKeys[0].FunctionKeyType = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.PhoneContact;
            m_confirmedFunctionKeys[0].Name = textEditKeyName.Text;
            if (m_confirmedEditFunctionKeys[0].EditFunctionKeyPhoneContact == null)
            {
                // A missing edit sub-object is created with default values; its view and folder
                // are assigned below.
                m_confirmedEditFunctionKeys[0].EditFunctionKeyPhoneContact = new IO.Swagger.Model.EditFunctionKeyPhoneContact(default(IO.Swagger.Model.EditFunctionKeyPhoneContact.AddressbookRequestEnum),
                    default(List<string>), default(List<string>), default(string), default(string));
            }
            m_confirmedEditFunctionKeys[0].EditFunctionKeyPhoneContact.Name = textEditKeyName.Text;
            IO.Swagger.Model.FunctionKey.AddressbookRequestEnum addressBookRequest;
            // Index 0 maps to Number1 and index 1 to Number2. Any other index, including -1 when
            // nothing is selected, falls back to Number1.
            switch (comboBoxEditPhoneContactView.SelectedIndex)
            {
                case 0:
                    addressBookRequest = IO.Swagger.Model.FunctionKey.AddressbookRequestEnum.Number1;
                    break;
                case 1:
                    addressBookRequest = IO.Swagger.Model.FunctionKey.AddressbookRequestEnum.Number2;
                    break;
                default:
                    addressBookRequest = IO.Swagger.Model.FunctionKey.AddressbookRequestEnum.Number1;
                    break;
            }
            m_confirmedFunctionKeys[0].AddressbookRequest = addressBookRequest;
            // The casts convert by underlying value into the edit model's own
            // AddressbookRequestEnum, so the enums must keep the same numbering.
            m_confirmedEditFunctionKeys[0].EditFunctionKeyPhoneContact.AddressbookRequest = (IO.Swagger.Model.EditFunctionKeyPhoneContact.AddressbookRequestEnum)addressBookRequest;
            // The view is also written to m_editFunctionKey itself, which is dereferenced directly
            // here. Its EditFunctionKeyPhoneContact must therefore already be non-null.
            m_editFunctionKey.EditFunctionKeyPhoneContact.AddressbookRequest = (IO.Swagger.Model.EditFunctionKeyPhoneContact.AddressbookRequestEnum)addressBookRequest;

            // The as-cast yields null when no folder is selected or the item is not a string, and
            // that null is stored in both models.
            var t = comboBoxEditPhoneContactFolder.SelectedItem as string;
            m_confirmedFunctionKeys[0].AddressBookFolderName = t;
            m_confirmedEditFunctionKeys[0].EditFunctionKeyPhoneContact.SelectedFolder = t;

            return true;
        }

        /// <summary>
        /// Has no validation and always returns true. It writes slot 0 as a CallList key with the
        /// chosen list type.
        /// </summary>
        private bool SavePhoneCallListSettings()
        {
            if (m_confirmedFunctionKeys.Count < 1)
            {
                m_confirmedFunctionKeys.Add(new IO.Swagger.Model.FunctionKey(default(string), default(List<string>), default(string), default(IO.Swagger.Model.FunctionKey.AddressbookRequestEnum?),
                            default(int?), default(IO.Swagger.Model.FunctionKey.CallListRequestEnum?), default(string), default(int?), default(string), default(string), default(IO.Swagger.Model.FunctionKey.ForwardTargetTypeEnum?),
                            default(IO.Swagger.Model.FunctionKey.ForwardTypeEnum?), default(IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum), default(string), default(List<int?>), default(string), default(string), default(string), default(int?), default(List<int?>)));
                m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey, null));
            }

            m_confirmedFunctionKeys[0].FunctionKeyType = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.CallList;
            m_confirmedFunctionKeys[0].Name = textEditKeyName.Text;
            // The call-list sub-object is created only when missing, so existing values outside
            // the name and request are kept.
            if (m_confirmedEditFunctionKeys[0].EditFunctionKeyCallList == null)
            {
                m_confirmedEditFunctionKeys[0].EditFunctionKeyCallList = new IO.Swagger.Model.EditFunctionKeyCallList(default(IO.Swagger.Model.EditFunctionKeyCallList.CallListRequestEnum),
                    default(List<string>), default(string));
            }
            m_confirmedEditFunctionKeys[0].EditFunctionKeyCallList.Name = textEditKeyName.Text;
            IO.Swagger.Model.EditFunctionKeyCallList.CallListRequestEnum callListRequest;
            // Combo order must stay incoming, missed, outgoing. Any other index falls back to
            // incoming calls.
            switch (comboBoxEditPhoneCallLists.SelectedIndex)
            {
                case 0:
                    callListRequest = IO.Swagger.Model.EditFunctionKeyCallList.CallListRequestEnum.INCOMING;
                    break;
                case 1:
                    callListRequest = IO.Swagger.Model.EditFunctionKeyCallList.CallListRequestEnum.MISSED;
                    break;
                case 2:
                    callListRequest = IO.Swagger.Model.EditFunctionKeyCallList.CallListRequestEnum.OUTGOING;
                    break;
                default:
                    callListRequest = IO.Swagger.Model.EditFunctionKeyCallList.CallListRequestEnum.INCOMING;
                    break;
            }
            // The cast to FunctionKey.CallListRequestEnum converts by underlying value, so
            // INCOMING, MISSED and OUTGOING must be numbered the same in both enums.
            m_confirmedFunctionKeys[0].CallListRequest = (IO.Swagger.Model.FunctionKey.CallListRequestEnum)callListRequest;
            m_confirmedEditFunctionKeys[0].EditFunctionKeyCallList.CallListRequest = callListRequest;
            // The request is also written to m_editFunctionKey itself. That requires its
            // EditFunctionKeyCallList to be non-null, since it is dereferenced without a check.
            m_editFunctionKey.EditFunctionKeyCallList.CallListRequest = callListRequest;
            return true;
        }
    }
}
