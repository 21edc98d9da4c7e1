/*
 * Turns the dialog's inputs into saved function-key settings and runs the controls for choosing a
 * forward target. Each Save method fills index 0 of two parallel lists, creating that slot in both
 * lists when they are empty. It sets the key type and name on the FunctionKey, and copies the same
 * values into the matching sub-object of the EditFunctionKey at that index. Getter-only properties
 * hand out both lists. The custom-number lookup builds its suggestions asynchronously from phone
 * numbers on function keys plus a contact search, and a popup hook hides every column but
 * Description.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using UccAPI;

namespace UcClient
{
    public partial class FormFunctionKeyProperties : XtraForm
    {
        /// <summary>
        /// Returns false and leaves both lists untouched when the DTMF box is empty; otherwise
        /// writes slot 0 and returns true. Only index 0 is written, so any later entries keep their
        /// values.
        /// </summary>
        private bool SavePhoneDtmfSettings()
        {
            if (string.IsNullOrEmpty(this.textEditPhoneDtmf.Text))
            {
                return false;
            }
            // Both lists grow together so that index 0 names the same key in each. The edit entry
            // starts from FormFunctionKeysEditor.DeepCopy of m_editFunctionKey rather than from a
            // blank object.
            if (m_confirmedFunctionKeys.Count < 1)
            {
                m_confirmedFunctionKeys.Add(new IO.Swagger.Model.FunctionKey());
                m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey));
            }
            this.m_confirmedFunctionKeys[0].FunctionKeyType = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.PHONEDTMF;
            this.m_confirmedFunctionKeys[0].Name = this.textEditKeyName.Text;

            // The sub-object is created only when missing, so an existing one keeps any fields
            // this method does not set.
            if(m_confirmedEditFunctionKeys[0].EditFunctionKeyDtmf == null)
            {
                m_confirmedEditFunctionKeys[0].EditFunctionKeyDtmf = new IO.Swagger.Model.EditFunctionKeyDtmf();
            }
            m_confirmedEditFunctionKeys[0].EditFunctionKeyDtmf.Name = this.textEditKeyName.Text;
            m_confirmedEditFunctionKeys[0].EditFunctionKeyDtmf.Dtmf = this.textEditPhoneDtmf.Text;
            // The DTMF string is stored on both the FunctionKey and its edit counterpart so the
            // two entries agree.
            this.m_confirmedFunctionKeys[0].Dtmf = this.textEditPhoneDtmf.Text;
            return true;
        }
        /// <summary>
        /// Follows the DTMF pattern: an empty URL box returns false with no change, and the URL is
        /// written to both lists.
        /// </summary>
        private bool SavePhoneUrlSettings()
        {
            if (string.IsNullOrEmpty(this.textEditPhoneUrl.Text))
            {
                return false;
            }
            if (m_confirmedFunctionKeys.Count < 1)
            {
                m_confirmedFunctionKeys.Add(new IO.Swagger.Model.FunctionKey());
                m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey));
            }
            this.m_confirmedFunctionKeys[0].FunctionKeyType = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.PHONEURL;
            this.m_confirmedFunctionKeys[0].Name = this.textEditKeyName.Text;

            if (m_confirmedEditFunctionKeys[0].EditFunctionKeyGenericUrl == null)
            {
                m_confirmedEditFunctionKeys[0].EditFunctionKeyGenericUrl = new IO.Swagger.Model.EditFunctionKeyGenericUrl();
            }
            m_confirmedEditFunctionKeys[0].EditFunctionKeyGenericUrl.Name = this.textEditKeyName.Text;
            m_confirmedEditFunctionKeys[0].EditFunctionKeyGenericUrl.GenericURL = this.textEditPhoneUrl.Text;
            this.m_confirmedFunctionKeys[0].GenericURL = this.textEditPhoneUrl.Text;

            return true;
        }
        /// <summary>
        /// Has no required input, so it always returns true and stores even an empty name.
        /// </summary>
        private bool SaveSeparatorSettings()
        {
            if (m_confirmedFunctionKeys.Count < 1)
            {
                m_confirmedFunctionKeys.Add(new IO.Swagger.Model.FunctionKey());
                m_confirmedEditFunctionKeys.Add(FormFunctionKeysEditor.DeepCopy(m_editFunctionKey));
            }
            this.m_confirmedFunctionKeys[0].FunctionKeyType = IO.Swagger.Model.FunctionKey.FunctionKeyTypeEnum.SEPARATOR;
            this.m_confirmedFunctionKeys[0].Name = this.textEditKeyName.Text;

            if(m_confirmedEditFunctionKeys[0].EditFunctionKeySeperator == null)
            {
                m_confirmedEditFunctionKeys[0].EditFunctionKeySeperator = new IO.Swagger.Model.EditFunctionKeySeperator();
            }
            m_confirmedEditFunctionKeys[0].EditFunctionKeySeperator.Name = this.textEditKeyName.Text;
            return true;
        }
        /// <summary>
        /// Returns the live list rather than a copy, so a caller sees entries saved later and can
        /// change them.
        /// </summary>
        internal List<IO.Swagger.Model.FunctionKey> ConfirmedFunctionKeys
        {
            get
            {
                return this.m_confirmedFunctionKeys;
            }
        }

        internal List<IO.Swagger.Model.EditFunctionKey> ConfirmedEditFunctionKeys
        {
            get
            {
                return this.m_confirmedEditFunctionKeys;
            }
        }
        /// <summary>
        /// Events from a sender that is not a RadioGroup are ignored.
        /// </summary>
        private void radioGroupForwardToTarget_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(sender is RadioGroup radioGroup))
            {
                return;
            }

            ToggleForwardToTargetChoices(radioGroup.SelectedIndex);
        }
        /// <summary>
        /// Index 0 enables the mailbox lookup and disables the custom-number lookup. Any other
        /// index, negative values included, does the reverse, so exactly one of the two is enabled.
        /// </summary>
        private void ToggleForwardToTargetChoices(int selectedIndex)
        {
            if (selectedIndex == 0)
            {
                this.lookUpEditForwardMailboxToTarget.Enabled = true;
                this.lookUpEditForwardCustomNumberToTarget.Enabled = false;
            }
            else
            {
                this.lookUpEditForwardMailboxToTarget.Enabled = false;
                this.lookUpEditForwardCustomNumberToTarget.Enabled = true;
            }
        }
        private void LookUpEditForwardCustomNumberToTarget_AutoSuggest(object sender, LookUpEditAutoSuggestEventArgs e)
        {
            LookUpEdit lookUpEdit = (LookUpEdit)sender;
            // Display and value members are both PhoneNumber, so picking a suggestion sets the
            // editor's value to the number itself.
            lookUpEdit.Properties.DisplayMember = "PhoneNumber";
            lookUpEdit.Properties.ValueMember = "PhoneNumber";

            e.SetMinimumAnimationDuration(TimeSpan.FromMilliseconds(1000));

            // The task is handed over unawaited; the editor receives the suggestions when it
            // completes.
            e.QuerySuggestions = this.GetContacts(e.Text);
        }
        private async Task<ICollection> GetContacts(string searchText)
        {
            var allContacts = new List<UccResolvedContact>();
            // An empty search text returns an empty list without any server call.
            if (string.IsNullOrEmpty(searchText))
            {
                return allContacts;
            }

            // This search runs synchronously, and the null-conditional yields null when there is
            // no result, which the check below handles.
            List<UccFunctionKey> functionKeysFromDirectory = m_serverConnection.SearchFunctionKeys(searchText, string.Empty, false)?.FunctionKeys;

            // Starts only after the function-key search returns, so the two lookups run one after
            // the other.
            List<UccResolvedContact> contactsFromDirectory = await m_serverConnection.RestApiWrapper.SearchContactsAsync(string.Empty, searchText, 0, 15, "familyname", true);

            if (functionKeysFromDirectory != null)
            {
                foreach (var fk in functionKeysFromDirectory)
                {
                    // A key with several numbers yields one suggestion per number, each labelled
                    // with the key name; a key with one number offers it, and a key with none
                    // offers nothing.
                    if (fk.PhoneNumbers.Count > 1)
                    {
                        foreach (var phone in fk.PhoneNumbers)
                        {
                            // The Description is the key name, a colon, a space and the number: a
                            // key named Desk with number 200 shows as "Desk: 200".
                            allContacts.Add(new UccResolvedContact()
                            {
                                PhoneNumber = phone.Number,
                                Description = fk.Name + ": " + phone.Number
                            });
                        }
                    }
                    else if (fk.PhoneNumbers.Count == 1)
                    {
                        allContacts.Add(new UccResolvedContact()
                        {
                            PhoneNumber = fk.PhoneNumbers.First().Number,
                            Description = fk.Name + ": " + fk.PhoneNumbers.First().Number
                        });
                    }
                }
            }

            // Numbers from function keys come first in the suggestions, followed by the directory
            // contacts.
            allContacts.AddRange(contactsFromDirectory);

            return allContacts;
        }
        private void Properties_BeforePopup(object sender, EventArgs e)
        {
            // Runs before each popup opens. The field-name match is exact and case-sensitive.
            LookUpEdit editor = (LookUpEdit)sender;
            for (int i = 0; i < editor.Properties.Columns.Count - 1; i++)
            {
                //Hide every column, except "Description
                if (!editor.Properties.Columns[i].FieldName.Equals("Description"))
                {
                    editor.Properties.Columns[i].Visible = false;
                }
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not during
            // finalization; the base call runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
