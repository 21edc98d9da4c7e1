/*
 * Modal picker for accounts. Each Account is listed by its DisplayInformation in a sorted,
 * multi-select list, and a dictionary turns the chosen texts back into Account objects. Load fills
 * list and dictionary and preselects the initial account. Select, Enter or a double-click collect
 * the matches into SelectedAccounts and close with OK, or with Cancel when none resolved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IO.Swagger.Model;

namespace UcClient
{
	/// <summary>
	/// Shows a dialog box that allows the user to select user characteristics.
	/// </summary>
	public partial class FormFunctionKeySelectUser : XtraForm
	{
		internal List<Account> SelectedAccounts = new List<Account>();
		
		private readonly List<Account> m_availableAccounts;
		/// <summary>
		/// Accounts sharing the same display text collapse to the last one added.
		/// </summary>
		private readonly Dictionary<string, Account> m_nameToAccountDictionary = new Dictionary<string, Account>();
		private readonly Account m_initialSelectedAccount;


		/// <summary>
		/// Create a new instance of FormFunctionKeySelectUser
		/// </summary>
		public FormFunctionKeySelectUser()
		{
			InitializeComponent();
			FormMain.ConfigureFormBorder(this);
		}

		/// <summary>
		/// Create a new instance of FormFunctionKeySelectUser
		/// </summary>
		public FormFunctionKeySelectUser(List<Account> availableAccounts, Account initialSelectedAccount)
		{
			m_initialSelectedAccount = initialSelectedAccount;
			m_availableAccounts = availableAccounts;

			InitializeComponent();
			FormMain.ConfigureFormBorder(this);
		}

		private void FormFunctionKeySelectUser_Load(object sender, EventArgs e)
		{
			if (m_availableAccounts == null)
			{
				return;
			}
			string initialDisplayName = null;
			foreach (var account in m_availableAccounts)
			{
				var displayName = account.DisplayInformation;
				listBoxControlUser.Items.Add(displayName);
				m_nameToAccountDictionary[displayName] = account;
				if (account.Equals(m_initialSelectedAccount))
				{
					initialDisplayName = displayName;
				}
			}
			// Selection is applied by text after the loop because the list sorts ascending, so a
			// position taken while filling could shift as later items are inserted.
			if (initialDisplayName != null)
			{
				listBoxControlUser.SelectedItem = initialDisplayName;
			}
		}

		private void simpleButtonSelect_Click(object sender, EventArgs e)
		{
			GetSelectedAccountsAndCloseDialog();
		}

		private void listBoxControlUser_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			GetSelectedAccountsAndCloseDialog();
		}

		private void GetSelectedAccountsAndCloseDialog()
		{
			var onSelected = false;
			foreach (var listBoxControlUserSelectedItem in listBoxControlUser.SelectedItems)
			{
				var selectedItem = listBoxControlUserSelectedItem as string;
				if (string.IsNullOrEmpty(selectedItem))
				{
					continue;
				}
				// Only texts present in the dictionary yield an account; any others are skipped
				// silently.
				if (!m_nameToAccountDictionary.TryGetValue(selectedItem, out var selectedAccount))
				{
					continue;
				}
				SelectedAccounts.Add(selectedAccount);
				onSelected = true;
			}
			DialogResult = onSelected ? DialogResult.OK : DialogResult.Cancel;
		}


		private void FormFunctionKeySelectUser_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Escape:
					// Escape with text in the search box leaves the dialog open; KeyPreview lets
					// the form see the key before the focused control.
					if (!string.IsNullOrEmpty(searchControlUser.Text))
					{
						return;
					}

					DialogResult = DialogResult.Cancel;
					break;
			}
		}
	}
}
