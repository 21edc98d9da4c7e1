/*
 * Shows one address-book attribute as a row: a label with the localized attribute name, a value
 * editor, and, for phone-number attributes only, a shortdial editor behind the "*6" label. The
 * constructor fills the controls and decides once whether the attribute is a phone or fax number.
 * Load applies the skin colors and then the stored edit mode, and each later change of EditMode or
 * ValueOffset re-runs the layout that shows or hides the shortdial pair and resizes the value box.
 * ValidateAndGetValue writes the edited text back into the attribute object given to the
 * constructor, normalizing phone and fax numbers and adding or removing its SHORTDIAL entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using UccAPI;
using IO.Swagger.Model;
using static IO.Swagger.Model.Attribute;

namespace UcClient {
    public partial class VisualAddressBookEntryAttribute : DevExpress.XtraEditors.XtraUserControl {
        /// <summary>
        /// The editMode argument is only stored here; the controls keep their read-only designer
        /// state until Load calls UpdateEditMode.
        /// </summary>
        public VisualAddressBookEntryAttribute(UccAddressbookAttribute attribute, bool editMode, UccServerConnection serverConnection) {

            m_serverConnection = serverConnection;
            InitializeComponent();

            // The set is static, so it is built on the first construction and then shared by every
            // instance. Only these four keys count as phone numbers that may carry a shortdial.
            if (m_phoneNumberDisplayKeys == null) {
                m_phoneNumberDisplayKeys = new HashSet<DisplayKeyEnum>();
                m_phoneNumberDisplayKeys.Add(DisplayKeyEnum.ADDRESSBOOK_MOBILE);
                m_phoneNumberDisplayKeys.Add(DisplayKeyEnum.ADDRESSBOOK_PRIVATE);
                m_phoneNumberDisplayKeys.Add(DisplayKeyEnum.ADDRESSBOOK_WORK);
                m_phoneNumberDisplayKeys.Add(DisplayKeyEnum.ADDRESSBOOK_OTHER_PHONE);
            }
            m_editMode = editMode;
            m_attribute = attribute;

            // Dots in the display-name key are turned into underscores before the localized string
            // is looked up.
            this.labelControlAttributeName.Text = UccUtils.GetString(attribute.I18nDisplayName.Replace('.', '_'));
            this.myTextEditAttributeValue.Text = attribute.Value;

            // Check if this attribute may be shortdialled (don't allow for E-mail, messenger or nick).
            if (m_phoneNumberDisplayKeys.Contains(attribute.DisplayKey)) {
                // Fax numbers get no shortdial; m_isFaxNumberField only makes ValidateAndGetValue
                // clean the dial string.
                m_isPhoneNumberField = true;
                if (!(attribute.AdditionalValues is null)) {
                    string shortdial = string.Empty;
                    // If there is no SHORTDIAL entry, the shortdial box keeps the empty EditValue
                    // set by the designer.
                    if (attribute.AdditionalValues.TryGetValue("SHORTDIAL", out shortdial)) {
                        this.myTextEditShortdial.Text = shortdial;
                    }
                }
            } else if (attribute.DisplayKey == DisplayKeyEnum.ADDRESSBOOK_FAX) {
                m_isFaxNumberField = true;
            }
        }

        /// <summary>
        /// The borderless editors take the control's own back color so they blend into the row. The
        /// edit mode is applied last, so its layout works on the final sizes.
        /// </summary>
        private void VisualAddressBookEntryAttribute_Load(object sender, EventArgs e) {
            this.myTextEditAttributeValue.BackColor = this.BackColor;
            this.myTextEditShortdial.BackColor = this.BackColor;

            UccSkinFormat vcardFormat = UccSkinManager.GetFormat("Addressbook", "AttributeLabel");
            this.labelControlAttributeName.ForeColor = vcardFormat.ForeColor;
            this.labelControlShortdial.ForeColor = vcardFormat.ForeColor;
            UpdateEditMode(m_editMode);
        }

        internal bool EditMode {
            get {
                return m_editMode;
            } set {
                UpdateEditMode(value);
            }
        }

        private void UpdateEditMode(bool newMode) {
            m_editMode = newMode;
            ShowHideEditMode();
            ShowHideShortdialFields();
        }

        /// <summary>
        /// An editable value gets a simple border and a read-only one gets none. The name label
        /// moves down one pixel in edit mode (y = 3 instead of 2) to line up with the bordered
        /// editor.
        /// </summary>
        private void ShowHideEditMode() {
            this.myTextEditAttributeValue.Properties.ReadOnly = !m_editMode;
            this.myTextEditAttributeValue.BorderStyle = (this.myTextEditAttributeValue.Properties.ReadOnly) ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Simple;
            if (m_editMode == true) {
                this.labelControlAttributeName.Location = new System.Drawing.Point(this.labelControlAttributeName.Location.X, 3);
            } else {
                this.labelControlAttributeName.Location = new System.Drawing.Point(this.labelControlAttributeName.Location.X, 2);
            }
        }

        /// <summary>
        /// The shortdial pair is shown only for phone fields, and then either while editing or,
        /// outside edit mode, when a shortdial is stored.
        /// </summary>
        private void ShowHideShortdialFields() {
            bool showShortdialField = false;
            if (m_isPhoneNumberField) {
                if (m_editMode) {
                    showShortdialField = true;
                } else if (!String.IsNullOrEmpty(this.myTextEditShortdial.Text)) {
                    showShortdialField = true;
                }
            }
            this.labelControlShortdial.Visible = showShortdialField;
            this.myTextEditShortdial.Visible = showShortdialField;

            if (showShortdialField) {
                // The value box ends UpScale(5) pixels before the "*6" label. With the designer
                // positions, label at x = 182 and value at x = 85, and if UpScale(5) returns 5,
                // the width is 182 - 85 - 5 = 92.
                this.myTextEditAttributeValue.Width = this.labelControlShortdial.Location.X - this.myTextEditAttributeValue.Location.X - UccSkinManager.UpScale(5);
                this.myTextEditShortdial.Width = this.panel1.Width - this.myTextEditShortdial.Location.X;
            } else {
                // Without the shortdial, the value box reaches the panel's right edge, for example
                // 226 - 85 = 141 pixels with the designer sizes.
                this.myTextEditAttributeValue.Width = this.panel1.Width - this.myTextEditAttributeValue.Location.X;
            }

            // For a non-phone field the shortdial box is left editable, but it stays hidden.
            this.myTextEditShortdial.Properties.ReadOnly = (!m_editMode && m_isPhoneNumberField) ? true : false;
            this.myTextEditShortdial.BorderStyle = (this.myTextEditShortdial.Properties.ReadOnly) ? DevExpress.XtraEditors.Controls.BorderStyles.NoBorder : DevExpress.XtraEditors.Controls.BorderStyles.Simple;

            if (m_editMode) {
                this.labelControlShortdial.Location = new System.Drawing.Point(this.labelControlShortdial.Location.X, 3);
            } else {
                this.labelControlShortdial.Location = new System.Drawing.Point(this.labelControlShortdial.Location.X, 2);
            }
        }

        /// <summary>
        /// Connect all components with a KeyPressEventHandler, so a user can switch to EditMode for all entries by
        /// using EnterKeyDownHandler() in VisualAddressBookEntry.
        /// </summary>
        /// <param name="handler"></param>
        internal void LinkKeyPressEvent(KeyPressEventHandler handler) {
            // Calling this twice attaches the handler twice, so each key press would then reach it
            // twice.
            this.KeyPress += handler;
            this.labelControlAttributeName.KeyPress += handler;
            this.myTextEditAttributeValue.KeyPress += handler;
            this.labelControlShortdial.KeyPress += handler;
            this.myTextEditShortdial.KeyPress += handler;
        }

        /// <summary>
        /// Validates and sets the contents of this attribute.
        /// </summary>
        /// <returns>False on error</returns>
        internal bool ValidateAndGetValue() {
            // False is returned only when there is no attribute; in every other case the method
            // returns true.
            if (m_attribute is null) {
                return false;
            }

            // The raw text is stored first, and for phone and fax fields it is replaced by the
            // result of CleanAndFixDialstring.
            m_attribute.Value = this.myTextEditAttributeValue.Text;

            if (m_isFaxNumberField || m_isPhoneNumberField) {
                m_attribute.Value = m_serverConnection.PhoneClient.CleanAndFixDialstring(this.myTextEditAttributeValue.Text, UccPhoneNumberSource.IsUserInput);
            }

            if (m_isPhoneNumberField) {
                // Clear a possible shortdial (the clear check is due to a possible non-pretty format that would later
                // be changed to pretty format, example 021 5555 has no shortdial, but +49 21 555 does and we don't want to save the shortdial).
                if (String.IsNullOrEmpty(this.myTextEditAttributeValue.Text)) {
                    this.myTextEditShortdial.Text = String.Empty;
                }
                string newExtraDialstring = this.myTextEditShortdial.Text;
                if (String.IsNullOrEmpty(newExtraDialstring)) {
                    // Remove shortdial.
                    if (m_attribute.AdditionalValues is not null && m_attribute.AdditionalValues.ContainsKey("SHORTDIAL")) {
                        m_attribute.AdditionalValues.Remove("SHORTDIAL");
                    }
                } else {
                    // Set shortdial.
                    if (m_attribute.AdditionalValues is null) {
                        // The dictionary is created only when there is a shortdial to store, so an
                        // attribute that never had one keeps a null AdditionalValues.
                        m_attribute.AdditionalValues = new Dictionary<string, string>();
                    }
                    m_attribute.AdditionalValues["SHORTDIAL"] = newExtraDialstring;
                }
            }

            return true;
        }

        /// <summary>
        /// LabelOffset, LabelWidth and ValueOffset expose the label and value positions so that
        /// rows can be lined up in columns.
        /// </summary>
        internal int LabelOffset {
            get {
                return this.labelControlAttributeName.Location.X;
            }
        }

        internal int LabelWidth {
            get {
                return this.labelControlAttributeName.Width;
            }
        }

        internal int ValueOffset {
            get {
                return this.myTextEditAttributeValue.Location.X;
            } set {
                // The Y position is kept, and the layout is re-run because the value box width
                // depends on its X position.
                this.myTextEditAttributeValue.Location = new System.Drawing.Point(value, this.myTextEditAttributeValue.Location.Y);
                ShowHideShortdialFields();
            }
        }


        private bool m_editMode;

        /// <summary>
        /// The phone and fax flags are fixed in the constructor and never change afterwards.
        /// </summary>
        private readonly bool m_isPhoneNumberField;
        private readonly bool m_isFaxNumberField;
        /// <summary>
        /// This is the same object the caller passed in, and ValidateAndGetValue changes it in
        /// place.
        /// </summary>
        private readonly UccAddressbookAttribute m_attribute;

        private UccServerConnection m_serverConnection;

        private static HashSet<DisplayKeyEnum> m_phoneNumberDisplayKeys;
    }
}
