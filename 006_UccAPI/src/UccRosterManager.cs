/*
 * Mirrors an XMPP roster into in-memory maps of contacts and groups and keeps them current through
 * the Smack roster listener callbacks. Initalize registers the listener and loads the full roster
 * on a background task, raising RosterLoadedEvent when the load is done. Later entry and presence
 * callbacks patch the maps in place. Contacts are indexed both by jabber id and by display name.
 * All maps are guarded by one lock on m_rosterEntries, which the callbacks, the lookups and the
 * loader share.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using java.util;
using org.jivesoftware.smack;
using org.jivesoftware.smack.packet;
using NLog;

namespace UccAPI
{
	public class UccRosterManager : UccSequentialActionProcessor, RosterListener
	{
		public event OnRosterLoadedEventHandler RosterLoadedEvent;

		internal UccRosterManager( UccChatClient chatClient )
		{
			m_chatClient = chatClient;
		}

		/// <summary>
		/// Detaches from the roster before the base class marks itself terminating and waits for
		/// its worker tasks.
		/// </summary>
		public new void Dispose()
		{
			UnInitialize();
			base.Dispose();
		}

		internal void Initalize( XMPPConnection xmppConnection )
		{
			// Removes the previous connection's listener first, so initializing again never leaves
			// two registrations.
			UnInitialize();
			m_xmppConnection = xmppConnection;
			if (m_xmppConnection == null)
				return;

			try
			{
				m_xmppConnection.getRoster().addRosterListener( this );
				CacheRosterEntriesAsync();
			}
			catch (Exception ex)
			{
				m_logger.ErrorException( "", ex );
			}
		}

		internal void UnInitialize()
		{
			if (m_xmppConnection == null)
				return;
			try
			{
				m_xmppConnection.getRoster().removeRosterListener( this );
			}
			catch (Exception ex)
			{
				m_logger.ErrorException( "", ex );
			}

			m_xmppConnection = null;
		}

		internal string GetDisplayNameForJabberId( string jabberId )
		{
			string displayName;
			try
			{
				// The out display name goes unused: with searchDisplayName false it stays empty,
				// and the entry's own name is returned instead.
				UccRosterEntry rosterEntry = GetRosterEntryForJabberId( jabberId, false, out displayName );
				if (rosterEntry != null)
				{
					displayName = rosterEntry.DisplayName;
				}
				else
				{
					return string.Empty;
				}
			}
			catch (Exception ex)
			{
				m_logger.ErrorException( "Could not get display name for jabber id", ex );
				return string.Empty;
			}

			return displayName;
		}

		internal string GetJabberIdForDisplayName( string displayName )
		{
			string result = string.Empty;
			try
			{
				UccRosterEntry rosterEntry;
				lock (m_rosterEntries)
				{
					// Display names are not unique keys; when two contacts share a name, the entry
					// indexed last wins.
					if (!m_displayNameToRosterEntry.TryGetValue( displayName, out rosterEntry ))
						return result;
				}

				result = rosterEntry.JabberId;
			}
			catch (Exception ex)
			{
				m_logger.ErrorException( "Could not get jabber id for display name", ex );
			}

			return result;
		}

		internal List<UccRosterPresence> GetPresencesForJabberid( string jabberId )
		{
			// The result is an empty list for an unknown contact or on error, never null.
			List<UccRosterPresence> result = new List<UccRosterPresence>();
			try
			{
				lock (m_rosterEntries)
				{
					string displayNameDummy;
					UccRosterEntry rosterEntry = GetRosterEntryForJabberId( jabberId, false, out displayNameDummy );
					if (rosterEntry != null)
						result.AddRange( rosterEntry.GetRosterPresences() );
				}
			}
			catch (Exception ex)
			{
				m_logger.ErrorException( "", ex );
			}

			return result;
		}

		internal UccRosterEntry GetRosterEntryForJabberId( string jabberId, bool searchDisplayName, out string displayName )
		{
			// The id is normalized with UccUtils.RemoveResourceFromJabberId before the lookup, the
			// same way presenceChanged normalizes the sender.
			string noRessourceJabberId = UccUtils.RemoveResourceFromJabberId( jabberId );

			displayName = string.Empty;
			try
			{
				lock (m_rosterEntries)
				{
					if (m_jabberIdToRosterEntry.TryGetValue( noRessourceJabberId, out var rosterEntry ))
					{
						if (searchDisplayName)
						{
							// The chat client is asked for the name while the roster lock is still
							// held.
							displayName = m_chatClient.GetDisplayNameForJabberId( noRessourceJabberId );
						}

						return rosterEntry;
					}
				}
			}
			catch (Exception ex)
			{
				m_logger.ErrorException( "Could not get display name for jabber id", ex );
			}

			return null;
		}

		internal bool IsKnownJabberId( string jabberId )
		{
			// The result is false both for an unknown id and when the lookup throws.
			string noRessourceJabberId = UccUtils.RemoveResourceFromJabberId( jabberId );
			try
			{
				lock (m_rosterEntries)
				{
					return m_jabberIdToRosterEntry.ContainsKey( noRessourceJabberId );
				}
			}
			catch (Exception ex)
			{
				m_logger.ErrorException( "", ex );
			}

			return false;
		}

		private void CacheRosterEntriesAsync()
		{
			// Loading runs off the caller's thread; failures are only logged, and in that case
			// RosterLoadedEvent is not raised.
			System.Threading.Tasks.Task.Factory.StartNew( () =>
			{
				try
				{
					CacheRosterEntries();
				}
				catch (Exception ex)
				{
					m_logger.ErrorException( "CacheRosterEntriesAsync", ex );
				}
			} );
		}

		private void CacheRosterEntries()
		{
			m_logger.Trace( "" );
			try
			{
				// The field is read once into a local because UnInitialize can set it to null from
				// another thread in the meantime.
				var xmppConnection = m_xmppConnection;
				if (xmppConnection == null)
				{
					return;
				}

				java.util.Collection rosterEntries = xmppConnection.getRoster().getEntries();
				java.util.Collection rosterGroups = xmppConnection.getRoster().getGroups();
				// Everything is cleared and refilled under a single lock, so locked lookups see
				// either the old roster or the new one, never a half-built mix.
				lock (m_rosterEntries)
				{
					m_rosterEntries.Clear();
					m_displayNameToRosterEntry.Clear();
					m_jabberIdToRosterEntry.Clear();
					m_rosterGroups.Clear();
					m_rosterGroupsHashSet.Clear();
					AddRosterEntries( rosterEntries );
					AddRosterGroups( rosterGroups );
				}
				// The event is raised outside the lock and passes the own jabber id and domain
				// taken from the chat client.
				SendOnRosterLoadedEvent();
			}
			catch (Exception ex)
			{
				m_logger.ErrorException( "", ex );
			}
		}

		private void SendOnRosterLoadedEvent()
		{
			RosterLoadedEvent?.Invoke( m_chatClient.OwnJabberId, m_chatClient.OwnXmppDomain );
		}

		public void entriesAdded( java.util.Collection c )
		{
			// An added entry that is already known is handled as an update by AddRosterEntry.
			AddRosterEntries( c );
		}

		// process changes in our roster

		public void entriesUpdated( java.util.Collection rosterEntries )
		{
			lock (m_rosterEntries)
			{
				java.util.Iterator it = rosterEntries.iterator();
				while (it.hasNext())
				{
					try
					{
						// The loop stops early once shutdown has begun; a failure on one item is
						// swallowed and the loop moves on to the next.
						if (IsTerminating)
							return;
						RosterEntry rosterEntry = (RosterEntry) it.next();
						if (rosterEntry == null)
							continue;
						UpdateRosterEntry( rosterEntry );
					}
					catch (Exception)
					{
						// ignored
					}
				}
			}
		}

		public void entriesDeleted( java.util.Collection rosterEntries )
		{
			lock (m_rosterEntries)
			{
				java.util.Iterator it = rosterEntries.iterator();
				while (it.hasNext())
				{
					try
					{
						if (IsTerminating)
							return;
						RosterEntry rosterEntry = (RosterEntry) it.next();
						if (rosterEntry == null)
							continue;
						RemoveRosterEntry( rosterEntry );
					}
					catch (Exception)
					{
						// ignored
					}
				}
			}
		}

		public void presenceChanged( Presence p )
		{
			string jabberId = UccUtils.RemoveResourceFromJabberId( p.getFrom() );
			UccRosterPresence uccPresence;
			// Presences that cannot be converted, and presences from contacts not in the roster,
			// are dropped.
			if (!UccUtils.TryConvertPresence( p, out uccPresence ))
				return;

			lock (m_rosterEntries)
			{
				if (!m_jabberIdToRosterEntry.TryGetValue( jabberId, out UccRosterEntry rosterEntry ))
				{
					return;
				}

				rosterEntry.AddOrUpdatePresence( uccPresence );
			}
		}

		private void AddRosterEntries( java.util.Collection rosterEntries )
		{
			lock (m_rosterEntries)
			{
				java.util.Iterator it = rosterEntries.iterator();
				while (it.hasNext())
				{
					try
					{
						if (IsTerminating)
							return;
						RosterEntry rosterEntry = (RosterEntry) it.next();
						if (rosterEntry == null)
							continue;
						AddRosterEntry( rosterEntry );
					}
					catch (Exception)
					{
						// ignored
					}
				}
			}
		}

		private void AddRosterEntry( RosterEntry rosterEntry )
		{
			lock (m_rosterEntries)
			{
				string displayName = rosterEntry.getName() ?? string.Empty;
				string jabberId = rosterEntry.getUser();
				// A repeated add only refreshes the display name; the presences and the jabber id
				// index stay as they are.
				if (m_jabberIdToRosterEntry.ContainsKey( jabberId ))
				{
					UpdateRosterEntry( rosterEntry );
					return;
				}

				UccRosterEntry uccRosterEntry = new UccRosterEntry( jabberId, displayName );
				m_rosterEntries.Add( uccRosterEntry );
				m_displayNameToRosterEntry[uccRosterEntry.DisplayName] = uccRosterEntry;
				m_jabberIdToRosterEntry[uccRosterEntry.JabberId] = uccRosterEntry;
				// Seeds the new entry with the presences the roster already holds for that
				// contact.
				InitializePresence( uccRosterEntry );
			}
		}

		private void UpdateRosterEntry( RosterEntry rosterEntry )
		{
			// now only test for changed display name, other changes aren't interesting
			lock (m_rosterEntries)
			{
				string displayName = rosterEntry.getName() ?? string.Empty;
				string jabberId = rosterEntry.getUser();
				if (!m_jabberIdToRosterEntry.TryGetValue( jabberId, out UccRosterEntry uccRosterEntry ))
				{
					return;
				}

				// Only a changed display name matters here. For example, renaming "Bob" to
				// "Robert" removes the "Bob" key and indexes the entry under "Robert".
				if (uccRosterEntry.DisplayName == displayName)
					return;

				if (m_displayNameToRosterEntry.ContainsKey( uccRosterEntry.DisplayName ))
				{
					m_displayNameToRosterEntry.TryRemove( uccRosterEntry.DisplayName, out _ );
				}

				uccRosterEntry.DisplayName = displayName;
				m_displayNameToRosterEntry[uccRosterEntry.DisplayName] = uccRosterEntry;
			}
		}

		private void RemoveRosterEntry( RosterEntry rosterEntry )
		{
			lock (m_rosterEntries)
			{
				rosterEntry.getName();
				string jabberId = rosterEntry.getUser();
				if (!m_jabberIdToRosterEntry.TryGetValue( jabberId, out UccRosterEntry uccRosterEntry ))
				{
					return;
				}

				try
				{
					m_rosterEntries.Remove( uccRosterEntry );
				}
				catch (Exception)
				{
					// ignored
				}

				// The entry is removed from the jabber id index and from the index for its current
				// display name.
				m_jabberIdToRosterEntry.TryRemove( uccRosterEntry.JabberId, out _ );
				m_displayNameToRosterEntry.TryRemove( uccRosterEntry.DisplayName, out _ );
			}
		}

		private void InitializePresence( UccRosterEntry uccRosterEntry )
		{
			// Returns quietly when there is no connection or no roster; a null presence ends the
			// loop, and one that cannot be converted is skipped.
			java.util.Iterator it = m_xmppConnection?.getRoster()?.getPresences( uccRosterEntry.JabberId );
			if (it == null)
				return;
			while (it.hasNext())
			{
				try
				{
					if (IsTerminating)
						return;
					Presence presence = (Presence) it.next();
					if (presence == null)
						return;
					if (!UccUtils.TryConvertPresence( presence, out UccRosterPresence uccPresence ))
						continue;
					uccRosterEntry.AddOrUpdatePresence( uccPresence );
				}
				catch (Exception)
				{
					// ignored
				}
			}
		}

		internal UccRosterPresence GetHighestRosterPresence( string jabberId )
		{
			lock (m_rosterEntries)
			{
				// The id is used exactly as given here, with no resource stripped. A known contact
				// with no usable device yields null; an unknown one yields a new unavailable
				// presence with priority 0 and DateTime.MinValue.
				if (m_jabberIdToRosterEntry.TryGetValue( jabberId, out UccRosterEntry rosterEntry ))
				{
					return rosterEntry.HighestPresence;
				}
			}

			return new UccRosterPresence( jabberId, UccXmppPresenceState.Unavailable, string.Empty, 0, DateTime.MinValue );
		}

		private void AddRosterGroups( java.util.Collection rosterGroups )
		{
			lock (m_rosterEntries)
			{
				java.util.Iterator it = rosterGroups.iterator();
				// Group names are collected, separated by newlines, for a single info log line; on
				// shutdown the loop breaks but the log line is still written.
				string groupLog = "\n";
				while (it.hasNext())
				{
					try
					{
						if (IsTerminating)
							break;
						var rosterGroup = (RosterGroup) it.next();
						if (rosterGroup == null)
							continue;
						string rosterGroupName = rosterGroup.getName();
						groupLog = groupLog + rosterGroupName + "\n";
						// The list keeps the server's order for GetRosterGroupNames, while the set
						// gives fast lookups for IsKnownRosterGroupName.
						m_rosterGroups.Add( rosterGroupName );
						m_rosterGroupsHashSet.Add( rosterGroupName );
					}
					catch (Exception)
					{
						// ignored
					}
				}

				m_logger.Info( "Roster groups: " + groupLog );
			}
		}

		public bool IsKnownRosterGroupName( string rosterGroupName )
		{
			lock (m_rosterEntries)
			{
				return m_rosterGroupsHashSet.Contains( rosterGroupName );
			}
		}

		public List<string> GetRosterGroupNames()
		{
			lock (m_rosterEntries)
			{
				// Returns a copy, so callers never touch the shared list.
				return new List<string>( m_rosterGroups );
			}
		}

		private readonly UccChatClient m_chatClient;
		private XMPPConnection m_xmppConnection;
		/// <summary>
		/// Besides listing every contact, this list is the lock object for all the roster and group
		/// fields.
		/// </summary>
		private readonly List<UccRosterEntry> m_rosterEntries = new List<UccRosterEntry>();
		private readonly List<string> m_rosterGroups = new List<string>();
		private readonly HashSet<string> m_rosterGroupsHashSet = new HashSet<string>();
		/// <summary>
		/// Keyed by display name; a contact whose roster name is null is indexed under
		/// string.Empty.
		/// </summary>
		private readonly ConcurrentDictionary<string, UccRosterEntry> m_displayNameToRosterEntry = new ConcurrentDictionary<string, UccRosterEntry>();
		/// <summary>
		/// Keyed by the jabber id returned from RosterEntry.getUser.
		/// </summary>
		private readonly ConcurrentDictionary<string, UccRosterEntry> m_jabberIdToRosterEntry = new ConcurrentDictionary<string, UccRosterEntry>();
		private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
	}
}
