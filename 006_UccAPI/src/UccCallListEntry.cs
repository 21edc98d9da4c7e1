/*
 * Builds a serializable .NET call-list record from a UCI `CallListEntry`. The internal constructor
 * copies the raw fields and looks up the group name in a dictionary supplied by the caller. It
 * then maps the Java enum ordinals onto the .NET direction and result enums, using fallbacks when
 * that fails. Based on the direction, it decides which number belongs to the peer and which is the
 * user's own, and it converts the timestamps and the duration. `Update` later refreshes only the
 * comment, callback and answered-by fields from a newer copy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using java.util;
using de.cyteren.integration.uci.java.v30.types;
using NLog;
using Enum = java.lang.Enum;

namespace UccAPI
{
	[DataContract( Name = "UccCallListEntry" )]
	public class UccCallListEntry
	{
		/// <summary>
		/// Any exception thrown here is logged and not rethrown, so the caller still gets an
		/// object, filled in only up to the step that failed.
		/// </summary>
		internal UccCallListEntry( CallListEntry entry, Dictionary< string, string > groupNameDictionary, UccPhoneNumberConverter phoneNumberConverter  )
		{
		    try
		    {
                Id = entry.getId();
                GroupId = entry.getGroupId();
                // Entries without a group ID keep an empty group name rather than null.
                GroupName = String.Empty;
                IsGroupCall = entry.isGroupCall();
                AnsweredBy = entry.getAnsweredBy();
                Comment = entry.getComment();
                CommentAuthor = entry.getCommentAuthor();
                CommentModified = UccUtils.ConvertUciTimestampWithAdjustment( entry.getCommentModified() );
                CalledBack = entry.isCalledBack();
                CalledBackAuthor = entry.getCalledBackAuthor();
                CalledBackModified = UccUtils.ConvertUciTimestampWithAdjustment( entry.getCalledBackModified() );
                VoicemailId = entry.getVoicemailId();

                if ( !String.IsNullOrEmpty( GroupId ) )
                {
                    string groupName = String.Empty;
                    // If the ID is missing from the dictionary, `TryGetValue` sets `groupName` to
                    // null, so `GroupName` becomes null rather than empty.
                    groupNameDictionary.TryGetValue( GroupId, out groupName );
                    GroupName = groupName;
                }

                // The cast only maps correctly if the .NET enum declares its members in the same
                // order as the Java enum's ordinals. A null or non-enum result throws here, and
                // the entry falls back to `CdrMissed`.
                try { CallResult = (UccCdrCallResult)((Enum)entry.getResult()).ordinal(); }
                    catch ( Exception ) { CallResult = UccCdrCallResult.CdrMissed; }
                // If reading the direction fails, the entry is treated as inbound.
                try { CallDirection = (UccCdrCallDirection)((Enum)entry.getDirection()).ordinal(); }
                    catch ( Exception ) { CallDirection = UccCdrCallDirection.CdrInbound; }

                CallDescription = entry.getCallDescription();
                // A null number is treated as an empty one.
                CalledNumber = ( entry.getCalledNumber() ?? String.Empty ).Trim();  // Remove right justification
                CallerNumber = ( entry.getCallerNumber() ?? String.Empty ).Trim();  // Remove right justification
                CallerJabberId = entry.getCallerJabberId();
                // The display name is taken directly from the call description.
                Name = CallDescription;

                // The peer is whoever is not the user. For an inbound call with caller 0301234 and
                // callee 0405678, `PhoneNumber` comes from 0301234 and `OwnNumber` is 0405678.
                // Outbound calls, and any other direction value, reverse this.
                switch ( CallDirection )
                {
                    case UccCdrCallDirection.CdrInbound:
                        Inbound = true;
                        OwnNumber = CalledNumber;
                        // Only the peer number passes through the country-code stripping;
                        // `OwnNumber` keeps the trimmed raw value.
                        PhoneNumber = phoneNumberConverter.StripOwnCountryCodeIfConfigured( CallerNumber, UccPhoneNumberSource.IsUciCallList );
                        break;
                    case UccCdrCallDirection.CdrOutbound:
                    default:
                        Inbound = false;
                        OwnNumber = CallerNumber;
                        PhoneNumber = phoneNumberConverter.StripOwnCountryCodeIfConfigured( CalledNumber, UccPhoneNumberSource.IsUciCallList );
                        break;
                }

                // A null or empty description, or the literal "---", counts as having no name.
                if ( String.IsNullOrEmpty( Name ) )
                    HasName = false;
                else switch ( Name )
                {
                    case "---":
                        HasName = false;
                        break;
                    default:
                        HasName = true;
                        break;
                }

                StartTime = UccUtils.ConvertUciTimestampWithAdjustment( entry.getStartTime() );
                // `Timestamp` duplicates the start time, so both properties always carry the same
                // value after construction.
                Timestamp = StartTime;
                int durationSeconds = entry.getDuration();
                // Negative durations are clamped, so a reported -5 seconds becomes a zero
                // `TimeSpan` before it is formatted.
                if ( durationSeconds < 0 ) durationSeconds = 0;
                Duration = TimeSpan.FromSeconds( durationSeconds );
                FormattedDuration = UccUtils.TimespanToString( Duration );
		    }
            catch ( Exception ex )
		    {
		        m_logger.Error( "Failed to build call list entry: {0}", ex );
		    }
		}

        /// <summary>
        /// Copies only the seven fields that can change on an existing entry. The ID, numbers,
        /// direction and times stay as they are, and the two IDs are not compared.
        /// </summary>
        public void Update( UccCallListEntry callListEntry )
        {
            AnsweredBy = callListEntry.AnsweredBy;
            Comment = callListEntry.Comment;
            CommentAuthor = callListEntry.CommentAuthor;
            CommentModified = callListEntry.CommentModified;
            CalledBack = callListEntry.CalledBack;
            CalledBackAuthor = callListEntry.CalledBackAuthor;
            CalledBackModified = callListEntry.CalledBackModified;
        }

        public override string ToString()
        {
            // Lists the direction, result, identifiers, numbers, group and timing in a single
            // line, for example for log output.
            return string.Format( "{0}, {1}, CDR ID: {2}, Jabber ID: {3}, Peer number: {4}, Peer name: {5}, Own number: {6}, Group: {7}/{8}, Voicemail ID: {9}, Description: {10}, Timestamp: {11}, Duration: {12}",
                CallDirection, CallResult, Id, CallerJabberId, PhoneNumber, Name, OwnNumber, GroupId, GroupName, VoicemailId, CallDescription, Timestamp, Duration );
        }

		/// <summary>
		/// Every property marked `[DataMember]` is included when the entry is serialized under the
		/// contract name `UccCallListEntry`.
		/// </summary>
		[DataMember]			public string				Id				    { get; set; }
		[DataMember]			public string				GroupId 		    { get; set; }
        [DataMember]            public string               GroupName           { get; set; }
        [DataMember]			public string				VoicemailId			{ get; set; }
		[DataMember]			public string				Name		    	{ get; set; }
		[DataMember]			public bool					HasName				{ get; set; }
        [DataMember]            public string               PhoneNumber         { get; set; }
        [DataMember]			public string				OwnNumber			{ get; set; }
		[DataMember]			public string				CallerNumber		{ get; set; }
		[DataMember]			public string				CallerJabberId		{ get; set; }
		[DataMember]			public string				CalledNumber		{ get; set; }
		[DataMember]			public string				CallDescription		{ get; set; }
		[DataMember]			public DateTime				StartTime			{ get; set; }
		[DataMember]			public DateTime				Timestamp			{ get; set; }
		[DataMember]			public TimeSpan				Duration			{ get; set; }
		[DataMember]			public string				FormattedDuration	{ get; set; }
		[DataMember]			public bool					Inbound				{ get; set; }
		[DataMember]			public bool					IsGroupCall			{ get; set; }
		[DataMember]			public string				Comment				{ get; set; }
		[DataMember]			public string				CommentAuthor		{ get; set; }
		[DataMember]			public DateTime				CommentModified		{ get; set; }
        [DataMember]            public bool					CalledBack			{ get; set; }
        [DataMember]            public string               CalledBackAuthor 	{ get; set; }
        [DataMember]            public DateTime             CalledBackModified	{ get; set; }
        [DataMember]			public string				AnsweredBy			{ get; set; }

        [DataMember]			public UccCdrCallDirection	CallDirection       { get; set; }
        [DataMember]			public UccCdrCallResult		CallResult			{ get; set; }

        private static Bitmap                               m_emptyBitmap = new Bitmap( 1, 1 );
        /// <summary>
        /// A single logger is shared by all instances and records construction failures.
        /// </summary>
        private static readonly Logger                      m_logger = LogManager.GetCurrentClassLogger();
    }
}
