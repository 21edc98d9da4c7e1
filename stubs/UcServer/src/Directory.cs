// Stand-in for the UC server's user administration: the users, their numbers, phones, mailboxes,
// queues and permissions, read from users.txt beside the program, and each user's state in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using de.cyteren.integration.uci.java.v30.values;

namespace UcServer
{
    public class User
    {
        public string Login, Password, Number, Name, Email;
        public bool DoNotDisturb;
        // Follows the user's presence on the XMPP server (UciServer.PresenceFollower).
        public ChatPresence Presence = ChatPresence.UNAVAILABLE;
        public string PresenceMessage, AvatarHash;
        public byte[] Avatar;
        public readonly List<string> PhoneIds = new List<string>();
        public readonly List<Entry> CallList = new List<Entry>(), Voicemails = new List<Entry>(), Faxes = new List<Entry>(),
            Monitors = new List<Entry>(), FunctionKeys = new List<Entry>(), Redirects = new List<Entry>(), FmcPhones = new List<Entry>(),
            SentFaxes = new List<Entry>(), Contacts = new List<Entry>(), Tags = new List<Entry>(), ManagedConferences = new List<Entry>();
        public readonly Dictionary<string, Entry> Ccbs = new Dictionary<string, Entry>();
        public readonly Dictionary<string, User> CcbsTargets = new Dictionary<string, User>();
        public readonly HashSet<int> LoggedOffQueues = new HashSet<int>();
        public string MailboxId => "mb-" + Login;
        public string ChatJid(string host) => Login.ToLowerInvariant() + "@" + host;
    }

    public class Queue
    {
        public int Id;
        public string Number, Name;
        public List<User> Agents = new List<User>();
    }

    public class Directory
    {
        public readonly List<User> Users = new List<User>();
        public readonly List<Queue> Queues = new List<Queue>();
        public readonly HashSet<string> Permissions = new HashSet<string>();
        // The PBX's line to the outside (users.txt's trunk line): a user's number from outside is "+country area number".
        public string CountryCode = "49", AreaCode = "30";

        /// <summary>
        /// Lines "loginId:password:number:name:email", "queue:number:name:member,member",
        /// "trunk:country code:area code" and "permissions:name,name"; '#' starts a comment.
        /// </summary>
        public static Directory Load(string path)
        {
            var directory = new Directory();
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                    continue;
                var parts = line.Split(':');
                if (parts[0] == "permissions")
                    directory.Permissions.UnionWith(parts[1].Split(',').Select(p => p.Trim()));
                else if (parts[0] == "trunk")
                {
                    directory.CountryCode = parts[1];
                    directory.AreaCode = parts[2];
                }
                else if (parts[0] == "queue")
                    directory.Queues.Add(new Queue { Id = 9000 + directory.Queues.Count, Number = parts[1], Name = parts[2],
                        Agents = parts[3].Split(',').Select(login => directory.Find(login.Trim())).Where(u => u != null).ToList() });
                else
                {
                    var user = new User { Login = parts[0], Password = parts[1], Number = parts[2], Name = parts.Length > 3 ? parts[3] : parts[0], Email = parts.Length > 4 ? parts[4] : null };
                    user.PhoneIds.Add(user.Login + "-desk");
                    user.PhoneIds.Add(user.Login + "-soft");
                    directory.Users.Add(user);
                }
            }
            foreach (var user in directory.Users)
            {
                foreach (var type in new[] { RedirectSettingType.ALWAYS, RedirectSettingType.BUSY, RedirectSettingType.TIMEOUT })
                    user.Redirects.Add(new Entry { ["calledNumberId"] = user.Number, ["calledNumber"] = user.Number, ["type"] = type, ["enabled"] = false,
                        ["destinationType"] = RedirectSettingDestinationType.PHONENUMBER, ["destination"] = "", ["timeout"] = 20, ["mailboxes"] = new[] { Beans.Make<de.cyteren.integration.uci.java.v30.types.Mailbox>("id", user.MailboxId, "name", user.Name) } });
                int position = 0;
                foreach (var other in directory.Users.Where(u => u != user))
                    user.FunctionKeys.Add(new Entry { ["id"] = "fk-" + user.Login + "-" + position, ["position"] = position++, ["type"] = FunctionKeyType.BUSY_LAMP_FIELD, ["name"] = other.Name, ["phoneNumber"] = other.Number });
                // A queue's agents have a group login key on their phones: it logs them off and on.
                foreach (var queue in directory.Queues.Where(q => q.Agents.Contains(user)))
                    user.FunctionKeys.Add(new Entry { ["id"] = "gl-" + user.Login + "-" + queue.Id, ["position"] = position++, ["type"] = FunctionKeyType.GROUP_LOGIN, ["name"] = queue.Name, ["groupIds"] = new List<int> { queue.Id } });
            }
            return directory;
        }

        public User Find(string login) => Users.FirstOrDefault(u => string.Equals(u.Login, login, StringComparison.OrdinalIgnoreCase));

        public User FindByNumber(string number) => Users.FirstOrDefault(u => u.Number == number);

        public Queue FindQueue(string number) => Queues.FirstOrDefault(q => q.Number == number);
    }
}
