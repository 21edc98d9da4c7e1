/*
 * A bare phone number with a dial command, for places that need no field name or contact.
 */
using OutlookConnector.ViewModels;

namespace OutlookConnector
{
	public class SimplePhoneNumberViewModel : ViewModelBase
	{
		private string _number;
		private RelayCommand _callCommand;

		public MainControlViewModel MainControlViewModel { get; set; }

        public RelayCommand CallCommand
        {
            get
            {
				// Created once and reused; it checks that the number is not blank and calls
				// PlaceCall on MainControlViewModel, which must be set first.
				return _callCommand ?? (_callCommand = new RelayCommand(
                    _ => MainControlViewModel.PlaceCall(Number),
                    _ => _number.IsNotNullOrWhitespace()
                ));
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
	}
}
