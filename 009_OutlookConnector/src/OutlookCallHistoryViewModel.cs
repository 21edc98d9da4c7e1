/*
 * Turns one call-list record into a row with display text, a tooltip and a direction/result state.
 * Through the parameterless constructor it builds a placeholder row that offers to load more
 * entries instead. The placeholder shows the more-items button text and tooltip, whatever its
 * other fields hold. Setters raise notices for DisplayText and TooltipText, which are computed
 * from them.
 */
using System;
using UccWrapper.UccServiceReference;
using UccAPI;
using OutlookConnector;

namespace OutlookConnector
{
	public class OutlookCallHistoryViewModel : ViewModelBase
	{
		private string _calledNumber;
		private string _contactName;

		private string _groupName;

		private bool _isMoreDataAvailable;

		private bool _requestedMoreData;

		private TimeSpan _duration;
		private DateTime _timestamp;
		private OutlookCallHistoryEntryState _state;

		public OutlookCallHistoryViewModel(UccCallListEntry cdr)
		{
			_isMoreDataAvailable = false;
			_requestedMoreData = false;

			CalledNumber = cdr.PhoneNumber;
			// A name that only repeats the number is dropped, so DisplayText shows the number
			// once.
			ContactName = cdr.Name != cdr.PhoneNumber ? cdr.Name : string.Empty;
			Timestamp = cdr.Timestamp;
			Duration = cdr.Duration;
			GroupName = cdr.GroupName;
			if (cdr.Inbound)
			{
				State = cdr.CallResult == UccCdrCallResult.CdrMissed
					? OutlookCallHistoryEntryState.MissedIncomingCall
					: OutlookCallHistoryEntryState.Incoming;
			}
			else
			{
				// For outgoing calls the duration decides: exactly zero seconds marks the call
				// missed, while even 0.5 s counts as Outgoing.
				State = cdr.Duration.TotalSeconds == 0d
					? OutlookCallHistoryEntryState.MissedOutgoingCall
					: OutlookCallHistoryEntryState.Outgoing;
			}
		}

		public OutlookCallHistoryViewModel()
		{
			// Placeholder row: only the more-data flag matters for its text and tooltip.
			_isMoreDataAvailable = true;
			_requestedMoreData = false;

			State = OutlookCallHistoryEntryState.MoreDataAvailable;
		}

		public string CalledNumber
		{
			get { return _calledNumber; }
			set
			{
				_calledNumber = value;
				this.NotifyPropertyChanged(() => CalledNumber);
				this.NotifyPropertyChanged(() => DisplayText);
			}
		}

		public string ContactName
		{
			get { return _contactName; }
			set
			{
				_contactName = value;
				this.NotifyPropertyChanged(() => ContactName);
				this.NotifyPropertyChanged(() => DisplayText);
			}
		}

		public string GroupName
		{
			get { return _groupName; }
			set
			{
				_groupName = value;
				this.NotifyPropertyChanged(() => TooltipText);
			}
		}

		public string DisplayText
		{
			get
			{
				if (_isMoreDataAvailable)
				{
					return OutlookConnectorStrings.CallListMoreItemsButton;
				}

				if (ContactName.IsNullOrWhitespace())
				{
					return CalledNumber;
				}

				// "---" is treated like no name, so only the number shows; otherwise the text
				// reads "Name: number".
				return ContactName == "---" ? CalledNumber : $"{ContactName}: {CalledNumber}";
			}
		}

		public string TooltipText
		{
			get
			{
				if (_isMoreDataAvailable)
				{
					return OutlookConnectorStrings.CallListMoreItemsTooltip;
				}

				// "g" gives the culture's short date and short time for the timestamp, and the
				// short general form for the duration, e.g. 0:02:05.
				string timestampString = Timestamp.ToString("g");
				string durationString = Duration.ToString("g");
				return $"{timestampString} ({durationString}) {GroupName}";
			}
		}

		public TimeSpan Duration
		{
			get { return _duration; }
			set
			{
				_duration = value;
				this.NotifyPropertyChanged(() => TooltipText);
			}
		}

		public DateTime Timestamp
		{
			get { return _timestamp; }
			set
			{
				_timestamp = value;
				this.NotifyPropertyChanged(() => TooltipText);
			}
		}

		public OutlookCallHistoryEntryState State
		{
			get { return _state; }
			set
			{
				_state = value;
				this.NotifyPropertyChanged(() => State);
			}
		}

        public bool IsMoreDataAvailable
        {
			get
            {
				return _isMoreDataAvailable;
			}
            set
            {
				_isMoreDataAvailable = value;
				this.NotifyPropertyChanged(() => State);
			}
		}

		public bool RequestedMoreData
        {
			get
            {
				return _requestedMoreData;
			}
            set
            {
				_requestedMoreData = value;
			}
		}
    }
}
