/*
 * Modal picker that fills a multi-select list with the given PO-number strings, preselects one,
 * and hands the chosen strings back to the caller in SelectedPoNumbers. Load fills the list. The
 * Select button, Enter (through AcceptButton) and a double-click all run the same collector, which
 * sets DialogResult and so closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using UccAPI;

namespace UcClient
{
	/// <summary>
	/// Shows a dialog box that allows the user to select a poNumber.
	/// </summary>
	public partial class FormFunctionKeySelectPoNumber : XtraForm
	{
		/// <summary>
		/// Filled by the collector when the dialog closes and read by the caller once it returns
		/// OK. Items are only appended here, never cleared.
		/// </summary>
		internal List<string> SelectedPoNumbers = new List<string>();
		
		private readonly List<string> m_availablePoNumbers;
		private readonly string m_initialSelectedAccount = string.Empty;

		
		/// <summary>
		/// Create a new instance of FormFunctionKeySelectPoNumber
		/// </summary>
		public FormFunctionKeySelectPoNumber()
		{
			InitializeComponent();
			FormMain.ConfigureFormBorder(this);
		}

		
		/// <summary>
		/// Create a new instance of FormFunctionKeySelectPoNumber
		/// </summary>
		public FormFunctionKeySelectPoNumber(List<string> availablePoNumbers, string initialSelectedAccount)
		{
            m_initialSelectedAccount = initialSelectedAccount;
            m_availablePoNumbers = availablePoNumbers;

			InitializeComponent();
			FormMain.ConfigureFormBorder(this);
		}

		private void FormFunctionKeySelectPoNumber_Load(object sender, EventArgs e)
		{
			// The parameterless constructor leaves this list null, so the dialog then opens empty.
			if (m_availablePoNumbers == null)
			{
				return;
			}
			foreach (var poNumber in m_availablePoNumbers)
			{
				listBoxControlPoNumbers.Items.Add(poNumber);
			}
			// With no initial value the first entry is selected; otherwise the entry whose text
			// equals the initial value is chosen.
			if (string.IsNullOrEmpty(m_initialSelectedAccount))
			{
				listBoxControlPoNumbers.SelectedIndex = 0; 
			}
			else
			{
				listBoxControlPoNumbers.SelectedItem = m_initialSelectedAccount;
			}
		}

		private void simpleButtonSelect_Click(object sender, EventArgs e)
		{
			GetSelectedAccountsAndCloseDialog();
		}

		private void listBoxControlPoNumbers_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			GetSelectedAccountsAndCloseDialog();
		}

		private void GetSelectedAccountsAndCloseDialog()
		{
			var atLeastOneItemSelected = false;
			foreach (var listBoxControlUserSelectedItem in listBoxControlPoNumbers.SelectedItems)
			{
				var selectedPoNumber = listBoxControlUserSelectedItem as string;
				if (!string.IsNullOrEmpty(selectedPoNumber))
				{
					SelectedPoNumbers.Add(selectedPoNumber);
					atLeastOneItemSelected = true;
				}
			}
			// Cancel when no non-empty string was picked, so the caller should read
			// SelectedPoNumbers only after OK.
			DialogResult = atLeastOneItemSelected ? DialogResult.OK : DialogResult.Cancel;
		}


		private void FormFunctionKeySelectPoNumber_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Escape:
					// KeyPreview lets the form see keys first. While the search box holds text,
					// Escape is left to it and the dialog stays open; no CancelButton is set, so
					// this is the only Escape handling.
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
