/*
 * Tracks one contact's presences per device, keyed by the full jabber id with its resource, and
 * recomputes the combined Highest* values after every change. AddOrUpdatePresence stores or
 * removes a device presence, then UpdateCombinedPresence picks the winning device. Every access
 * goes through a lock on the presence dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NLog;

namespace UccAPI
{
	/// <summary>
	/// Holds one contact and folds the presences of all their devices into a single combined state,
	/// preferring a "/cyteren" device over any other.
	/// </summary>
	internal class UccRosterEntry
	{
		internal UccRosterEntry( string jabberId, string displayName )
		{
			JabberId = jabberId;
			DisplayName = displayName;
			HighestPresenceState = UccXmppPresenceState.Unavailable;
			HighestPresenceMessage = string.Empty;
			HighestPresenceTimeStamp = DateTime.MinValue;
			HighestPresence = null;
			if (!UccFunctionKeys.m_logPresence)
				return;
			m_logger.Trace( "Roster entry: " + jabberId + " -> " + displayName );
		}

		internal void AddOrUpdatePresence( UccRosterPresence presence )
		{
			lock (m_presences)
			{
				if (UccFunctionKeys.m_logPresence)
				{
					m_logger.Trace( $"Presence changed: {JabberId} -> {presence.JabberId}, {presence.State}, {presence.Priority}, {presence.Message}" );
				}

				// An unavailable device is dropped rather than stored; if it was never stored,
				// nothing changes and the combined state is not recomputed.
				if (presence.State == UccXmppPresenceState.Unavailable)
				{
					if (!m_presences.ContainsKey( presence.JabberId ))
						return;
					m_presences.Remove( presence.JabberId );
				}
				else
				{
					m_presences[presence.JabberId] = presence;
				}

				UpdateCombinedPresence();
			}
		}

		internal List<UccRosterPresence> GetRosterPresences()
		{
			lock (m_presences)
			{
				// Returns a new list, so callers can iterate it without holding the lock.
				return m_presences.Values.ToList();
			}
		}

		private void UpdateCombinedPresence()
		{
			// Entering the lock again while AddOrUpdatePresence already holds it is allowed,
			// because a C# lock is reentrant.
			lock (m_presences)
			{
				UccRosterPresence cyterenPresence = null;
				UccRosterPresence otherPresence = null;

				foreach (UccRosterPresence presence in m_presences.Values)
				{
					// Devices with a negative priority never count toward the combined presence.
					if (presence.Priority < 0)
						continue;
					if (presence.IsCyterenClient)
					{
						if (cyterenPresence == null)
						{
							cyterenPresence = presence;
						}
						else if (presence.Priority > cyterenPresence.Priority)
						{
							cyterenPresence = presence;
						}
						else if (presence.Priority >= cyterenPresence.Priority && presence.State > cyterenPresence.State)
						{
							cyterenPresence = presence;
						}
					}
					else
					{
						if (otherPresence == null)
						{
							otherPresence = presence;
						}
						else if (presence.Priority > otherPresence.Priority)
						{
							otherPresence = presence;
						}
						else if (presence.Priority >= otherPresence.Priority && presence.State > otherPresence.State)
						{
							otherPresence = presence;
						}
					}
				}

				var oldState = HighestPresenceState;
				var oldText = HighestPresenceMessage ?? string.Empty;
				// Any usable "/cyteren" device beats every other device, even one with higher
				// priority or a better state.
				if (cyterenPresence != null)
				{
					HighestPresence = cyterenPresence;
					HighestPresenceState = cyterenPresence.State;
					HighestPresenceMessage = cyterenPresence.Message ?? string.Empty;
					HighestPresenceTimeStamp = cyterenPresence.Timestamp;
				}
				else if (otherPresence != null)
				{
					HighestPresence = otherPresence;
					HighestPresenceState = otherPresence.State;
					HighestPresenceMessage = otherPresence.Message ?? string.Empty;
					HighestPresenceTimeStamp = otherPresence.Timestamp;
				}
				else
				{
					// With no usable device the contact reads as unavailable, stamped with the
					// current time rather than the DateTime.MinValue set by the constructor.
					HighestPresence = null;
					HighestPresenceState = UccXmppPresenceState.Unavailable;
					HighestPresenceMessage = string.Empty;
					HighestPresenceTimeStamp = DateTime.Now;
				}

				// A change is logged only when the presence flag is on and the state or the
				// message actually changed.
				if (UccFunctionKeys.m_logPresence && (oldState != HighestPresenceState || !oldText.Equals( HighestPresenceMessage )))
				{
					m_logger.Trace( $"Presence changed: {JabberId}: {oldState}, {oldText} -> {HighestPresenceState}, {HighestPresenceMessage}" );
				}
			}
		}

		internal string JabberId { get; set; }
		internal string DisplayName { get; set; }

		internal UccXmppPresenceState HighestPresenceState { get; private set; }
		internal string HighestPresenceMessage { get; private set; }
		internal DateTime HighestPresenceTimeStamp { get; private set; }
		internal UccRosterPresence HighestPresence { get; private set; }

		/// <summary>
		/// Holds the device presences keyed by full jabber id; the dictionary also serves as this
		/// entry's lock.
		/// </summary>
		private readonly Dictionary<string, UccRosterPresence> m_presences = new Dictionary<string, UccRosterPresence>();
		private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
	}
}
