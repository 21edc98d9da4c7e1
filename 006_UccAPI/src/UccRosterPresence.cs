/*
 * Holds one device's presence as reported by the roster, turning a null message into an empty one
 * and clamping the priority.
 */
using System;

namespace UccAPI
{
	internal class UccRosterPresence
	{
		internal UccRosterPresence( string jabberId, UccXmppPresenceState state, string message, int priority, DateTime timestamp )
		{
			JabberId = jabberId;
			State = state;
			Message = message ?? string.Empty;
			Priority = priority;
			Timestamp = timestamp;
			// A device counts as the company client when its full jabber id contains "/cyteren",
			// case-insensitively.
			IsCyterenClient = jabberId.ToLower().Contains( "/cyteren" );

			// For example, -200 becomes 0 rather than -128, 300 becomes 127, and -5 stays
			// negative.
			if (Priority < -128)
				Priority = 0;
			if (Priority > 127)
				Priority = 127;
		}

		internal string JabberId { get; set; }
		internal string Message { get; set; }
		internal UccXmppPresenceState State { get; set; }
		internal int Priority { get; set; }
		internal DateTime Timestamp { get; private set; }
		internal bool IsCyterenClient { get; private set; }
	}
}
