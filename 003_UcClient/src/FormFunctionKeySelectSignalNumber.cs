/*
 * Modal picker for phone numbers. Each number is shown as a formatted string in a multi-select
 * list, and a dictionary maps that string back to its PhoneNumber. Load fills both and preselects
 * the initial number. Select, Enter or a double-click gather the chosen numbers into
 * SelectedNumbers and close the dialog with OK, or with Cancel if none resolved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IO.Swagger.Model;
using UccAPI;

namespace UcClient
{
	/// <summary>
	/// Shows a dialog box that allows the user to select signal numbers.
	/// </summary>
	public partial class FormFunctionKeySelectSignalNumber : XtraForm
	{
		internal List<PhoneNumber> SelectedNumbers = new List<PhoneNumber>();
		
		private readonly List<PhoneNumber> m_availableNumbers;
		private readonly PhoneNumber m_initialSelectedNumber;
		/// <summary>
		/// Keyed by display text, so numbers that format identically share one key and the last one
		/// added wins; every Id-0 number maps to the same localized text.
		/// </summary>
		private readonly Dictionary<string, PhoneNumber> m_displayNameToNumberDictionary = new Dictionary<string, PhoneNumber>();

		
		/// <summary>
		/// Create a new instance of FormFunctionKeySelectSignalNumber
		/// </summary>
		public FormFunctionKeySelectSignalNumber()
		{
			InitializeComponent();
			FormMain.ConfigureFormBorder(this);
		}

		
		/// <summary>
		/// Create a new instance of FormFunctionKeySelectSignalNumber
		/// </summary>
		public FormFunctionKeySelectSignalNumber(List<PhoneNumber> availableNumbers, PhoneNumber initialSelectedNumber)
		{
			m_initialSelectedNumber = initialSelectedNumber;
			m_availableNumbers = availableNumbers;

			InitializeComponent();
			FormMain.ConfigureFormBorder(this);
		}

		private void FormFunctionKeySelectSignalNumber_Load(object sender, EventArgs e)
		{
			if (m_availableNumbers == null)
			{
				return;
			}
			foreach (var phoneNumber in m_availableNumbers)
			{
				var displayPhoneNumber = GetDisplayPhoneNumber(phoneNumber);
				var index = listBoxControlNumber.Items.Add(displayPhoneNumber);
				m_displayNameToNumberDictionary[displayPhoneNumber] = phoneNumber;
				// Matching uses PhoneNumber.Equals; if several entries match, the last one ends up
				// selected.
				if (phoneNumber.Equals(m_initialSelectedNumber))
				{
					listBoxControlNumber.SelectedIndex = index;
				}
			}
		}

		internal static string GetDisplayPhoneNumber(PhoneNumber phoneNumber)
		{
			// Id 0 gives the localized no-display text. Otherwise, for example, NationalPrefix 49,
			// LocalPrefix 30 and Number 12345 give "+49 30 12345".
			return phoneNumber.Id == 0 ? UccUtils.GetString("PhoneNumberNoDisplay") : "+" + phoneNumber.NationalPrefix + " " + phoneNumber.LocalPrefix + " " + phoneNumber.Number;
		}

		private void simpleButtonSelect_Click(object sender, EventArgs e)
		{
			GetSelectedNumbersAndCloseDialog();
		}

		private void listBoxControlNumber_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			GetSelectedNumbersAndCloseDialog();
		}

		private void GetSelectedNumbersAndCloseDialog()
		{
			var onSelected = false;
			foreach (var listBoxControlUserSelectedItem in listBoxControlNumber.SelectedItems)
			{
				var selectedItem = listBoxControlUserSelectedItem as string;
				if (string.IsNullOrEmpty(selectedItem))
				{
					continue;
				}
				// Selected text with no mapping is skipped, so only numbers that came from the
				// list are returned.
				if (!m_displayNameToNumberDictionary.TryGetValue(selectedItem, out var selectedAccount))
				{
					continue;
				}
				SelectedNumbers.Add(selectedAccount);
				onSelected = true;
			}
			DialogResult = onSelected ? DialogResult.OK : DialogResult.Cancel;
		}


		private void FormFunctionKeySelectSignalNumber_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Escape:
					// While the search box holds text, Escape is left to it and the dialog stays
					// open; the form sees the key first because KeyPreview is set.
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
