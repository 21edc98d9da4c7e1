-- Stand-in for the UC server's chat room service (a prosody module, loaded on the chatrooms
-- component): a new room without a title gets its name (the local part of its address) as title,
-- because the client finds rooms by the name that the room list (disco#items) gives.
local jid_split = require "util.jid".split;

module:hook("muc-room-pre-create", function(event)
	local room = event.room;
	if not room:get_name() then
		room:set_name((jid_split(room.jid)));
	end
end);
