/*
 * Represents one number of a contact in the main control's contact list, with its field name, its
 * translated label and a command that dials it through the main view model.
 */
using OutlookConnector.ViewModels;

namespace OutlookConnector
{
	public class PhoneNumberViewModel : ViewModelBase
	{
		private string _numberName;
		private string _number;
		private RelayCommand _callCommand;

		public MainControlViewModel MainControlViewModel { get; set; }
		public ContactViewModel ContactViewModel { get; set; }

		/// <summary>
		/// Created once on first read and enabled only for a non-blank number; MainControlViewModel
		/// must be set before it runs.
		/// </summary>
		public RelayCommand CallCommand => _callCommand ?? (_callCommand =
			new RelayCommand(
				_ => MainControlViewModel.PlaceCall(Number),
				_ => _number.IsNotNullOrWhitespace()
			));

		public string NumberName
		{
			get
			{
				return _numberName;
			}
			set
			{
				_numberName = value;
				this.NotifyPropertyChanged(() => NumberName);
				this.NotifyPropertyChanged(() => NumberNameTranslated);
			}
		}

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

		public string NumberNameTranslated => ContactController.TranslatePhoneNumberField(NumberName);
	}
}
