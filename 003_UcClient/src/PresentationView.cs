/*
 * Plain data holders that carry context for menu items and call list queries. Each menu item type
 * is filled once by one of its constructors, so readers can tell from the fields which kind of
 * item it came from.
 */
using System;

namespace UcClient {
	internal class PaceCallMenuItemData {
		internal int RowHandle;
		internal string PhoneId;
		internal string PhoneNumber;

		/// <summary>
		/// PhoneNumber is set to an empty string rather than null, so readers can test it without a
		/// null check.
		/// </summary>
		internal PaceCallMenuItemData(int rowHandle, string phoneId) {
			this.RowHandle = rowHandle;
			this.PhoneId = phoneId;
			this.PhoneNumber = String.Empty;
		}

		/// <summary>
		/// RowHandle -1 marks an item built from a bare number rather than a grid row.
		/// </summary>
		internal PaceCallMenuItemData(string phoneNumber, string phoneId) {
			this.RowHandle = -1;
			this.PhoneId = phoneId;
			this.PhoneNumber = phoneNumber;
		}
	}

	internal class CallResponseMenuItemData
	{
		/// <summary>
		/// Each constructor stores the one entry passed in and nulls the other three, so the
		/// non-null entry property identifies the list the item came from.
		/// </summary>
		internal CallResponseMenuItemData(UccWebLink webLink, UccAPI.UccCallListEntry callListEntry)
		{
			this.WebLink = webLink;
			this.CallListEntry = callListEntry;
			this.VoicemailListEntry = null;
			this.MonitorListEntry = null;
			this.FaxListEntry = null;
		}

		internal CallResponseMenuItemData(UccWebLink webLink, UccAPI.UccVoicemailListEntry voicemailListEntry)
		{
			this.WebLink = webLink;
			this.CallListEntry = null;
			this.VoicemailListEntry = voicemailListEntry;
			this.MonitorListEntry = null;
			this.FaxListEntry = null;
		}

		internal CallResponseMenuItemData(UccWebLink webLink, UccAPI.UccMonitorListEntry monitorListEntry)
		{
			this.WebLink = webLink;
			this.CallListEntry = null;
			this.VoicemailListEntry = null;
			this.MonitorListEntry = monitorListEntry;
			this.FaxListEntry = null;
		}

		internal CallResponseMenuItemData(UccWebLink webLink, UccAPI.UccFaxListEntry faxListEntry)
		{
			this.WebLink = webLink;
			this.CallListEntry = null;
			this.VoicemailListEntry = null;
			this.MonitorListEntry = null;
			this.FaxListEntry = faxListEntry;
		}

		/// <summary>
		/// Get-only auto-properties are assigned only in the constructors, so an instance never
		/// changes afterwards.
		/// </summary>
		internal UccWebLink WebLink
		{
			get;
		}

		internal UccAPI.UccCallListEntry CallListEntry
		{
			get;
		}

		internal UccAPI.UccVoicemailListEntry VoicemailListEntry
		{
			get;
		}

		internal UccAPI.UccMonitorListEntry MonitorListEntry
		{
			get;
		}

		internal UccAPI.UccFaxListEntry FaxListEntry
		{
			get;
		}
	}


	/// <summary>
	/// Mutable fields with no constructor: anything not assigned keeps its type's default, such as
	/// 0 for StartOffset.
	/// </summary>
	internal class CallListFilterOptions {
		internal DateTime From;
		internal DateTime Till;
		internal UccAPI.UccCdrCallDirection Direction;
		internal UccAPI.UccCdrCallResult CallResult;
		internal string GroupFilter;
		internal UccAPI.UccCallListEntryProperties SortBy;
		internal UccAPI.UccOrderDirection OrderDirection;
		internal int StartOffset;
	}
}
