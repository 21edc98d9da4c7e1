/*
 * Holds a contact's full name, its phone numbers and a visibility flag for list display.
 */
using System.Collections.ObjectModel;

namespace OutlookConnector
{
	public class ContactViewModel : ViewModelBase
	{
		private string _fullName;
		private ObservableCollection<PhoneNumberViewModel> _numbers;
		private bool _isVisible;

		public ContactViewModel()
		{
			// Starts with an empty collection and visible, so bindings and code adding numbers
			// never meet null.
			Numbers = new ObservableCollection<PhoneNumberViewModel>();
			IsVisible = true;
		}

		public bool IsVisible
		{
			get
			{
				return _isVisible;
			}
			set
			{
				_isVisible = value;
				this.NotifyPropertyChanged(() => IsVisible);
			}
		}

		/// <summary>
		/// Back reference to the main control, assigned by whoever creates the contact, not here.
		/// </summary>
		public ViewModels.MainControlViewModel MainControlViewModel { get; set; }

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

		public ObservableCollection<PhoneNumberViewModel> Numbers
		{
			get
			{
				return _numbers;
			}
			set
			{
				_numbers = value;
				this.NotifyPropertyChanged(() => Numbers);
			}
		}
	}
}
