/*
 * Backs the popup shown for a call, holding the caller's number, name, company and picture plus
 * the Outlook identifiers needed to open the matching contact. OpenContactCommand is enabled when
 * a MAPI entry id or an address book entry id is present. Running it calls ShowContact, which
 * prefers the MAPI item and falls back to the address book entry. If the Outlook application,
 * session or item is missing it returns quietly, and any exception is logged as a warning instead
 * of reaching the UI.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using NLog;

namespace OutlookConnector
{
	internal class CallPopupViewModel : ViewModelBase
	{
		private string _number;
		private string _fullName;

		public CallPopupViewModel()
		{
			// Default icon shown until a contact picture path is assigned.
			PicturePath = "Resources/Icons/Contact.png";
		}
		private RelayCommand _openContactCommand;

		public RelayCommand OpenContactCommand =>
			_openContactCommand ??
			(_openContactCommand =
			 new RelayCommand(_ => ShowContact()
			 , _ => MapiEntryId.IsNotNullOrWhitespace() || AddressbookEntryId.IsNotNullOrEmpty()));

		public string Number
		{
			get
			{
				return _number;
			}
			set
			{
				_number = value;
				this.NotifyPropertyChanged(() => Number);
			}
		}

		public string FullName
		{
			get
			{
				return _fullName;
			}
			set
			{
				_fullName = value;
				this.NotifyPropertyChanged(() => FullName);
			}
		}

		private string _mapiEntryId;
		private string _mapiStoreId;
		private string _addressbookEntryId;
		private string _picturePath;
		private string _companyName;

		public string MapiEntryId
		{
			get
			{
				return _mapiEntryId;
			}
			set
			{
				_mapiEntryId = value;
				this.NotifyPropertyChanged(() => MapiEntryId);
			}
		}

		public string MapiStoreId
		{
			get
			{
				return _mapiStoreId;
			}
			set
			{
				_mapiStoreId = value;
				this.NotifyPropertyChanged(() => MapiStoreId);
			}
		}

		public string AddressbookEntryId
		{
			get
			{
				return _addressbookEntryId;
			}
			set
			{
				_addressbookEntryId = value;
				this.NotifyPropertyChanged(() => AddressbookEntryId);
			}
		}

		public string PicturePath
		{
			get
			{
				return _picturePath;
			}
			set
			{
				_picturePath = value;
				this.NotifyPropertyChanged(() => PicturePath);
			}
		}

		public string CompanyName
		{
			get
			{
				return _companyName;
			}
			set
			{
				_companyName = value;
				this.NotifyPropertyChanged(() => CompanyName);
				// HasCompanyName is computed from CompanyName, so it has to be notified here as
				// well.
				this.NotifyPropertyChanged(() => HasCompanyName);
			}
		}

		public bool HasCompanyName => CompanyName.IsNotNullOrWhitespace();

		private void ShowContact()
		{
			try
			{
				if (AddinModule.CurrentInstance.OutlookApp == null)
				{
					return;
				}

				NameSpace outlookSession = AddinModule.CurrentInstance.OutlookApp.Session;

				if(outlookSession == null)
				{
					return;
				}

				// Try getting by MAPI Entry ID
				if (!string.IsNullOrEmpty(MapiEntryId))
				{
					// MapiStoreId narrows the lookup to one store; an item that is not a contact
					// becomes null through the cast and nothing is displayed.
					ContactItem contact = outlookSession.GetItemFromID(MapiEntryId, MapiStoreId) as ContactItem;
					if (contact == null)
					{
						return;
					}

					// Passing false opens the contact window without making it modal.
					contact.Display(false);
				}
				// Try getting by Addressbook Entry ID
				else if (!string.IsNullOrEmpty(AddressbookEntryId))
				{
					AddressEntry addressEntry = outlookSession.GetAddressEntryFromID(AddressbookEntryId);
					if (addressEntry == null)
					{
						return;
					}

					// Type.Missing leaves the optional argument of this COM call omitted.
					addressEntry.Details(Type.Missing);
				}
			}
			catch(System.Exception ex)
			{
				logger.WarnException("Cannot display contact. The contact may have been deleted.", ex);
			}
		}

		private static readonly Logger logger = LogManager.GetCurrentClassLogger();
	}
}
