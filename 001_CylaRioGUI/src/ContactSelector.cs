/*
 * Shows the given contacts that have a non-blank name in a list filling the window. The OK button,
 * Enter or a double-click sets the result to OK, which closes a modal dialog, and SelectedContact
 * then returns the selected entry.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CylaRio.Domain;

namespace CylaRio.GUI
{
    /// <summary>Lets the user choose the caller among several contacts found for a number.</summary>
    public class ContactSelector : Form
    {
        private readonly ListBox LB_Contacts = new ListBox { Dock = DockStyle.Fill, Name = "LB_Contacts" };

        public ContactSelector(List<Contact> contacts)
        {
            Text = "Kontakt auswählen";
            ClientSize = new System.Drawing.Size(300, 200);
            StartPosition = FormStartPosition.CenterScreen;
            var select = new Button { Text = "Auswählen", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            // The list items are the Contact objects themselves, shown by Contact.ToString as
            // their name, so SelectedContact can cast the selection back.
            LB_Contacts.Items.AddRange(contacts.FindAll(o => !String.IsNullOrWhiteSpace(o.Name)).ToArray());
            // Without this setting nothing starts selected, so OK without a click gives a null
            // SelectedContact.
            if (Properties.Settings.Default.AutoSelectFirstContact && LB_Contacts.Items.Count > 0)
            {
                LB_Contacts.SelectedIndex = 0;
            }
            LB_Contacts.DoubleClick += (sender, e) => { DialogResult = DialogResult.OK; };
            Controls.Add(LB_Contacts);
            Controls.Add(select);
            AcceptButton = select;
        }

        /// <summary>The chosen contact, or null when the user closed the window without choosing.</summary>
        public Contact SelectedContact => DialogResult == DialogResult.OK ? LB_Contacts.SelectedItem as Contact : null;
    }
}
