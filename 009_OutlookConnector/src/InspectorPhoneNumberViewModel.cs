/*
 * Represents one phone number shown in an Outlook inspector window, with its field name, its
 * translated label and a command that dials it through the add-in's shared call controller.
 */
using OutlookConnector.ViewModels.Inspector;

namespace OutlookConnector
{
	public class InspectorPhoneNumberViewModel : ViewModelBase
	{
		private string _numberName;
		private string _number;
		private RelayCommand _callCommand;

		public InspectorViewModel ParentViewModel { get; set; }

		/// <summary>
		/// The command is null while no call controller exists. It is created and cached on the
		/// first read after one appears, and is enabled only for a non-blank number.
		/// </summary>
		public RelayCommand CallCommand =>
			AddinModule.m_callController == null
				? null
				: _callCommand ?? (_callCommand = new RelayCommand(_ => AddinModule.m_callController.PlaceCall(Number),
					_ => _number.IsNotNullOrWhitespace()));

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
				this.NotifyPropertyChanged(() => HasNumberName);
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

		public bool HasNumberName => NumberNameTranslated.IsNotNullOrWhitespace();
	}
}
