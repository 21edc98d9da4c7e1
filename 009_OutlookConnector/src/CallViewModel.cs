/*
 * Tracks one active or ringing call for the main control: caller details copied from a UccCall,
 * direction and internal flags, call state and a running duration. After StartTimer, a one-second
 * timer recomputes Time from ConnectedTimestamp until StopTimer is called. Only the UccCall
 * constructor wires up that timer. EndCallCommand hands the call id to the main view model's call
 * controller, and OpenContactCommand opens the matching Outlook contact by MAPI entry id or,
 * failing that, by address book entry id.
 */
using System;
using System.Timers;
using UccWrapper.UccServiceReference;
using UccAPI;
using NLog;
using OutlookConnector.ViewModels;

namespace OutlookConnector
{
	public class CallViewModel : ViewModelBase
	{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		public CallViewModel()
		{
			TriedResolve = false;
			IsVisible = true;
		}

		/// <summary>
		/// Copies the call's fields once; later state changes must be pushed through the setters.
		/// </summary>
		public CallViewModel(UccCall args, MainControlViewModel mainViewModel)
		{
			
			TriedResolve = false;
			MainControlViewModel = mainViewModel;

			CallId = args.UciCallId;
			State = args.CallState;
			// The call reports whether the local side placed it, so incoming is the inverse.
			IsIncoming = !args.IsCaller;
			IsInternal = args.IsInternalCall;
			// Surrounding whitespace is dropped from the peer number; a null number would throw
			// here.
			Number = args.PeerNumberOutlook.Trim();
			FullName = args.PeerName;
			IsVisible = true;
			// Only this constructor subscribes the handler, so an instance built with the
			// parameterless constructor never updates Time, even after StartTimer.
			_timer.Elapsed += _timer_Elapsed;
		}

		public MainControlViewModel MainControlViewModel { get; set; }

		public bool HasCompanyName => CompanyName.IsNotNullOrWhitespace();

		private string _companyName;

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
				this.NotifyPropertyChanged(() => HasCompanyName);
			}
		}

		private bool _isVisible;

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

		private string _callId;

		public string CallId
		{
			get
			{
				return _callId;
			}
			set
			{
				_callId = value;
				this.NotifyPropertyChanged(() => CallId);
			}
		}

		public string CallTypeText
			=> IsIncoming
				? OutlookConnectorStrings.LabelIncomingCall
				: OutlookConnectorStrings.LabelOutgoingCall;
		public string CallTypePrefixText
			=> IsIncoming
				? OutlookConnectorStrings.PrefixIncomingCall
				: OutlookConnectorStrings.PrefixOutgoingCall;

		private UccCallState _state;

		public UccCallState State
		{
			get
			{
				return _state;
			}
			set
			{
				_state = value;
				this.NotifyPropertyChanged(() => State);
			}
		}

		private bool _isIncoming;

		public bool IsIncoming
		{
			get
			{
				return _isIncoming;
			}
			set
			{
				_isIncoming = value;
				this.NotifyPropertyChanged(() => IsIncoming);
				this.NotifyPropertyChanged(() => CallTypeText);
				this.NotifyPropertyChanged(() => CallTypePrefixText);
			}
		}

		private bool _isInternal;

		public bool IsInternal
		{
			get
			{
				return _isInternal;
			}
			set
			{
				_isInternal = value;
				this.NotifyPropertyChanged(() => IsInternal);
			}
		}

		private bool _isActive;

		public bool IsActive
		{
			get
			{
				return _isActive;
			}
			set
			{
				_isActive = value;
				this.NotifyPropertyChanged(() => IsActive);
			}
		}

		private string _fullName;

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

		private string _number;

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

		private TimeSpan _time;

		public TimeSpan Time
		{
			get
			{
				return _time;
			}
			set
			{
				_time = value;
				this.NotifyPropertyChanged(() => Time);
			}
		}

		/// <summary>
		/// Defaults to construction time, so the duration counts from creation unless a connect
		/// moment is assigned.
		/// </summary>
		private DateTime _connectedTimestamp = DateTime.Now;

		public DateTime ConnectedTimestamp
		{
			get
			{
				return _connectedTimestamp;
			}
			set
			{
				_connectedTimestamp = value;
				this.NotifyPropertyChanged(() => ConnectedTimestamp);
			}
		}

		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread, so Time change notices come
		/// from off the UI thread.
		/// </summary>
		private readonly Timer _timer = new Timer(1000);

		public void StartTimer()
		{
			_timer.Start();
		}

		public void StopTimer()
		{
			_timer.Stop();
		}

		void _timer_Elapsed(object sender, ElapsedEventArgs e)
		{
			TimeSpan t = DateTime.Now - _connectedTimestamp;
			// Rebuilding from whole components drops the fraction: 0:01:05.8 elapsed shows as
			// 00:01:05.
			Time = new TimeSpan(t.Days, t.Hours, t.Minutes, t.Seconds);
		}

		private string _mapiEntryId;
		private string _mapiStoreId;
		private string _addressbookEntryId;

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

		public bool TriedResolve { get; set; }

		private RelayCommand _endCallCommand;

		/// <summary>
		/// No can-execute check is given, so the command is always enabled; MainControlViewModel
		/// must be set before it runs.
		/// </summary>
		public RelayCommand EndCallCommand =>
			_endCallCommand ?? (_endCallCommand = new RelayCommand(_ => MainControlViewModel.CallController.EndCallAsync(CallId)));

		private RelayCommand _openContactCommand;

		public RelayCommand OpenContactCommand =>
			_openContactCommand ??
			(_openContactCommand =
			 new RelayCommand(_ => ShowContact()
			 , _ => MapiEntryId.IsNotNullOrWhitespace() || AddressbookEntryId.IsNotNullOrWhitespace()));

		/// <summary>
		/// Uses the same lookup order as CallPopupViewModel.ShowContact: the MAPI item first, then
		/// the address book entry. It returns silently when Outlook, the session or the item is
		/// unavailable, and logs a warning on any exception.
		/// </summary>
		private void ShowContact()
		{
			try
			{
				if (AddinModule.CurrentInstance.OutlookApp == null)
				{
					return;
				}

				Microsoft.Office.Interop.Outlook.NameSpace outlookSession = AddinModule.CurrentInstance.OutlookApp.Session;

				if(outlookSession == null)
				{
					return;
				}

				// Try getting by MAPI Entry ID
				if (!string.IsNullOrEmpty(MapiEntryId))
				{
					Microsoft.Office.Interop.Outlook.ContactItem contact =
						outlookSession.GetItemFromID(MapiEntryId, MapiStoreId) as Microsoft.Office.Interop.Outlook.ContactItem;
					if (contact == null)
					{
						return;
					}

					contact.Display(false);
				}
				// Try getting by Addressbook Entry ID
				else if (!string.IsNullOrEmpty(AddressbookEntryId))
				{
					Microsoft.Office.Interop.Outlook.AddressEntry addressEntry = outlookSession.GetAddressEntryFromID(AddressbookEntryId);
					if (addressEntry == null)
					{
						return;
					}

					addressEntry.Details(Type.Missing);
				}
			}
			catch(Exception ex)
			{
				logger.WarnException("Cannot display contact. The contact may have been deleted.", ex);
			}
		}
	}
}
