using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using NLog;
using UccSettingsUtils;

namespace UccAPI
{
    /// <summary>
    /// The local chat history of the logged-in user: buddies, sessions (one conversation with a
    /// partner or a room) and messages, kept in one file per own jabber id in the roaming
    /// application data, and filled from sent and received messages and from the server-side
    /// message archive. Writes run in order on a worker.
    /// </summary>
    internal class UccChatHistoryManager : UccSequentialActionProcessor
    {
        /// <summary>A message more than this after the last one with the same partner starts a new session.</summary>
        private static readonly TimeSpan SessionGap = TimeSpan.FromHours(1);

        private readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        private readonly UccChatClient m_chatClient;
        private readonly object m_lock = new object();
        private ChatHistoryStore m_store;
        private string m_fileName;
        private long m_selfKey;

        internal UccChatHistoryManager(UccChatClient chatClient)
        {
            m_chatClient = chatClient;
        }

        internal bool UseChatHistory { get; set; }

        internal static string HistoryDirectory => Path.Combine(UccSettingsLoader.GetSettingsDirectory("UccAPI"), "ChatHistory");

        #region Open, close

        internal void OpenDatabaseAsync(string ownJabberId, string ownDisplayName)
        {
            EnqueueSequentialAction(() => OpenDatabase(ownJabberId, ownDisplayName), "OpenChatHistory");
        }

        internal void OpenDatabase(string ownJabberId, string ownDisplayName)
        {
            if (!UseChatHistory || string.IsNullOrEmpty(ownJabberId))
                return;
            lock (m_lock)
            {
                var fileName = Path.Combine(HistoryDirectory, FileNameOf(ownJabberId));
                if (m_store != null && m_fileName == fileName)
                    return;
                m_fileName = fileName;
                m_store = Load(fileName);
                m_selfKey = GetOrAddBuddy(ownJabberId, ownDisplayName, true, out _).BuddyKey;
            }
            m_chatClient.SendChatHistoryLoaded(true);
        }

        internal void CloseDatabaseAsync()
        {
            EnqueueSequentialAction(CloseDatabase, "CloseChatHistory", true);
        }

        private void CloseDatabase()
        {
            lock (m_lock)
            {
                if (m_store == null)
                    return;
                Save();
                m_store = null;
                m_fileName = null;
            }
            m_chatClient.SendChatHistoryLoaded(false);
        }

        /// <summary>Deletes the history files of all users; an open history starts empty.</summary>
        internal void ClearAllDatabases()
        {
            lock (m_lock)
            {
                try
                {
                    if (Directory.Exists(HistoryDirectory))
                    {
                        foreach (var file in Directory.GetFiles(HistoryDirectory, "*.xml"))
                            File.Delete(file);
                    }
                }
                catch (Exception ex)
                {
                    m_logger.ErrorException("Deleting the chat history failed.", ex);
                }
                if (m_store != null)
                {
                    var self = m_store.Buddies.FirstOrDefault(b => b.BuddyKey == m_selfKey);
                    m_store = new ChatHistoryStore();
                    if (self != null)
                        m_selfKey = GetOrAddBuddy(self.JabberId, self.Name, true, out _).BuddyKey;
                }
            }
        }

        public new void Dispose()
        {
            UnInitializeActionProcessor();
            lock (m_lock)
            {
                if (m_store != null)
                    Save();
            }
        }

        #endregion

        #region Queries

        internal List<UccChatHistoryBuddy> GetChatHistoryBuddies()
        {
            lock (m_lock)
            {
                if (m_store == null)
                    return new List<UccChatHistoryBuddy>();
                var buddies = m_store.Buddies.Where(b => m_store.Sessions.Any(s => s.ParticipantKeys.Contains(b.BuddyKey)) && b.BuddyKey != m_selfKey)
                    .Select(ToBuddy).ToList();
                buddies.Sort();
                return buddies;
            }
        }

        internal UccChatHistoryBuddy GetChatHistoryBuddyByJabberId(string jabberId)
        {
            var bareJabberId = UccUtils.RemoveResourceFromJabberId(jabberId);
            lock (m_lock)
            {
                var buddy = m_store?.Buddies.FirstOrDefault(b => b.JabberId == bareJabberId);
                return buddy == null ? null : ToBuddy(buddy);
            }
        }

        internal bool HasChatHistory(string jabberId)
        {
            var buddy = GetChatHistoryBuddyByJabberId(jabberId);
            if (buddy == null)
                return false;
            lock (m_lock)
                return m_store != null && m_store.Sessions.Any(s => s.ParticipantKeys.Contains(buddy.BuddyKey));
        }

        /// <summary>
        /// The sessions with the buddy (key -1: with any buddy, the history's "all buddies" filter) that have a message between from and till, oldest first;
        /// with a search string only sessions with a message containing it (case-insensitive).
        /// </summary>
        internal List<UccChatHistorySession> GetChatHistorySessionsForBuddy(long buddyKey, DateTime from, DateTime till, string searchString)
        {
            lock (m_lock)
            {
                var result = new List<UccChatHistorySession>();
                if (m_store == null)
                    return result;
                foreach (var session in m_store.Sessions.Where(s => buddyKey == -1 || s.ParticipantKeys.Contains(buddyKey)).OrderBy(s => s.Timestamp))
                {
                    var messages = m_store.Messages.Where(m => m.SessionKey == session.SessionKey && m.Timestamp >= from && m.Timestamp <= till);
                    if (!string.IsNullOrEmpty(searchString))
                        messages = messages.Where(m => m.Text != null && m.Text.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) >= 0);
                    if (!messages.Any())
                        continue;
                    var participants = session.ParticipantKeys.Select(k => m_store.Buddies.First(b => b.BuddyKey == k)).Select(ToBuddy).ToList();
                    result.Add(new UccChatHistorySession(session.SessionKey, session.Subject, session.Timestamp, session.IsGroupChat, participants));
                }
                return result;
            }
        }

        internal List<UccChatHistoryMessage> GetChatHistoryMessagesForSession(long sessionKey)
        {
            lock (m_lock)
            {
                if (m_store == null)
                    return new List<UccChatHistoryMessage>();
                return m_store.Messages.Where(m => m.SessionKey == sessionKey).OrderBy(m => m.Timestamp)
                    .Select(m => new UccChatHistoryMessage(m.MessageKey, m.SessionKey, m.BuddyKey, m.Timestamp, m.Outbound, m.PacketId, m.Text)).ToList();
            }
        }

        #endregion

        #region Adding messages

        internal void AddChatMessageToHistoryAsync(UccChatMessage chatMessage, UccChatSession chatSession, bool isRealJabberId)
        {
            if (!UseChatHistory || chatMessage == null || chatSession == null)
                return;
            var with = UccUtils.RemoveResourceFromJabberId(chatSession.JabberId);
            var isGroupChat = chatSession.IsMultiUserChat;
            var subject = chatSession.Subject;
            EnqueueSequentialAction(() =>
            {
                string sender = chatMessage.Outbound ? null : (isRealJabberId ? UccUtils.RemoveResourceFromJabberId(chatMessage.JabberIdPeer) : with);
                AddMessage(with, isGroupChat, subject, sender, chatMessage.DisplayName, chatMessage.Outbound,
                    chatMessage.Timestamp, chatMessage.PacketId, chatMessage.MessageText, false);
            }, "AddChatMessageToHistory");
        }

        /// <summary>Adds the messages of one archived collection (start time, partner); messages already in the history are skipped.</summary>
        internal void SynchronizeMessagesFromServerSideArchive(List<IqChatMessageElement> messages, string start, string with)
        {
            if (!TryParseArchiveTime(start, out DateTime startUtc))
                return;
            var partner = UccUtils.RemoveResourceFromJabberId(with);
            var isGroupChat = partner != null && partner.Contains("@chatrooms.");
            foreach (var message in messages)
            {
                var timestamp = startUtc.AddSeconds(message.Seconds).ToLocalTime();
                var sender = message.Outbound ? null : (string.IsNullOrEmpty(message.Jid) || isGroupChat ? partner : UccUtils.RemoveResourceFromJabberId(message.Jid));
                AddMessage(partner, isGroupChat, null, sender, null, message.Outbound, timestamp, null, message.Body, true);
            }
        }

        internal DateTime GetLastSynchronizationTimestampUtc()
        {
            lock (m_lock)
                return m_store?.LastSynchronizationUtc ?? DateTime.MinValue;
        }

        /// <summary>The archive is synchronized up to the collection start plus the given seconds.</summary>
        internal void UpdateLastSynchronizationTimestampUtc(string start, int seconds)
        {
            if (!TryParseArchiveTime(start, out DateTime startUtc))
                return;
            lock (m_lock)
            {
                if (m_store == null)
                    return;
                var syncedTill = startUtc.AddSeconds(seconds);
                if (syncedTill > m_store.LastSynchronizationUtc)
                {
                    m_store.LastSynchronizationUtc = syncedTill;
                    Save();
                }
            }
        }

        private void AddMessage(string with, bool isGroupChat, string subject, string senderJabberId, string senderName, bool outbound,
            DateTime timestamp, string packetId, string text, bool fromArchive)
        {
            if (string.IsNullOrEmpty(with))
                return;
            StoredBuddy newBuddy = null;
            bool newSession = false;
            long withKey;
            StoredMessage stored;
            lock (m_lock)
            {
                if (m_store == null)
                    return;
                var withBuddy = GetOrAddBuddy(with, isGroupChat ? null : senderName, false, out var addedWith);
                if (addedWith)
                    newBuddy = withBuddy;
                long senderKey = m_selfKey;
                if (!outbound)
                {
                    var sender = GetOrAddBuddy(senderJabberId ?? with, senderName, false, out var addedSender);
                    senderKey = sender.BuddyKey;
                    if (addedSender && newBuddy == null)
                        newBuddy = sender;
                }

                if (IsKnownMessage(withBuddy.BuddyKey, packetId, timestamp, text))
                    return;

                var session = m_store.Sessions.Where(s => s.ParticipantKeys.Contains(withBuddy.BuddyKey) && s.IsGroupChat == isGroupChat)
                    .OrderByDescending(s => s.LastMessage).FirstOrDefault(s => Math.Abs((timestamp - s.LastMessage).Ticks) <= SessionGap.Ticks);
                if (session == null)
                {
                    session = new StoredSession
                    {
                        SessionKey = ++m_store.LastKey,
                        Timestamp = timestamp,
                        LastMessage = timestamp,
                        IsGroupChat = isGroupChat,
                        Subject = subject ?? string.Empty,
                        ParticipantKeys = new List<long> { m_selfKey, withBuddy.BuddyKey }
                    };
                    m_store.Sessions.Add(session);
                    newSession = true;
                }
                if (timestamp > session.LastMessage)
                    session.LastMessage = timestamp;
                if (timestamp < session.Timestamp)
                    session.Timestamp = timestamp;
                if (!session.ParticipantKeys.Contains(senderKey))
                    session.ParticipantKeys.Add(senderKey);

                stored = new StoredMessage
                {
                    MessageKey = ++m_store.LastKey,
                    SessionKey = session.SessionKey,
                    BuddyKey = senderKey,
                    Timestamp = timestamp,
                    Outbound = outbound,
                    PacketId = packetId,
                    Text = text
                };
                m_store.Messages.Add(stored);
                Save();
                withKey = withBuddy.BuddyKey;
            }

            if (newBuddy != null)
                m_chatClient.SendNewChatHistoryBuddy(ToBuddy(newBuddy));
            if (newSession)
                m_chatClient.SendNewChatHistorySession(withKey);
            m_chatClient.SendNewChatHistoryMessage(stored.SessionKey, with, fromArchive);
        }

        private bool IsKnownMessage(long withBuddyKey, string packetId, DateTime timestamp, string text)
        {
            var sessionKeys = new HashSet<long>(m_store.Sessions.Where(s => s.ParticipantKeys.Contains(withBuddyKey)).Select(s => s.SessionKey));
            return m_store.Messages.Any(m => sessionKeys.Contains(m.SessionKey)
                && ((!string.IsNullOrEmpty(packetId) && m.PacketId == packetId)
                    || (m.Text == text && Math.Abs((m.Timestamp - timestamp).TotalSeconds) < 2)));
        }

        #endregion

        #region Import

        /// <summary>
        /// Imports the history files of a Psi profile folder in the background: one file per
        /// partner ("user_at_domain.history"), one message per line "|time|type|to or from|flags|text".
        /// </summary>
        internal bool ImportChatHistoryMessagesAsync(string path, UccChatHistoryImportType importType)
        {
            if (importType != UccChatHistoryImportType.ImportFromPsi || !Directory.Exists(path))
                return false;
            lock (m_lock)
            {
                if (m_store == null)
                    return false;
            }
            EnqueueSequentialAction(() =>
            {
                foreach (var file in Directory.GetFiles(path, "*.history"))
                {
                    try
                    {
                        ImportPsiFile(file);
                    }
                    catch (Exception ex)
                    {
                        m_logger.ErrorException("Importing " + file + " failed.", ex);
                    }
                }
            }, "ImportChatHistory");
            return true;
        }

        private void ImportPsiFile(string file)
        {
            var partner = Path.GetFileNameWithoutExtension(file).Replace("_at_", "@").Replace("%5f", "_").Replace("%2d", "-");
            foreach (var line in File.ReadAllLines(file, Encoding.UTF8))
            {
                var fields = line.Split(new[] { '|' }, 6);
                if (fields.Length < 6)
                    continue;
                if (!DateTime.TryParse(fields[1], CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out DateTime timestamp))
                    continue;
                var outbound = fields[3] == "to";
                var text = fields[5].Replace("\\n", "\n").Replace("\\/", "|").Replace("\\\\", "\\");
                AddMessage(partner, false, null, outbound ? null : partner, null, outbound, timestamp, null, text, false);
            }
        }

        #endregion

        #region Store

        private StoredBuddy GetOrAddBuddy(string jabberId, string name, bool isSelf, out bool added)
        {
            var bareJabberId = UccUtils.RemoveResourceFromJabberId(jabberId);
            var buddy = m_store.Buddies.FirstOrDefault(b => b.JabberId == bareJabberId);
            added = buddy == null;
            if (buddy == null)
            {
                buddy = new StoredBuddy { BuddyKey = ++m_store.LastKey, JabberId = bareJabberId, Name = name ?? string.Empty, IsSelf = isSelf };
                m_store.Buddies.Add(buddy);
            }
            else if (string.IsNullOrEmpty(buddy.Name) && !string.IsNullOrEmpty(name))
            {
                buddy.Name = name;
            }
            return buddy;
        }

        private static UccChatHistoryBuddy ToBuddy(StoredBuddy buddy)
        {
            return new UccChatHistoryBuddy(buddy.BuddyKey, buddy.JabberId, buddy.Name, buddy.IsSelf, false);
        }

        /// <summary>Archive times are UTC, e.g. "2024-01-02T03:04:05Z" or with milliseconds.</summary>
        private static bool TryParseArchiveTime(string value, out DateTime utc)
        {
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out utc);
        }

        private static string FileNameOf(string ownJabberId)
        {
            var name = UccUtils.RemoveResourceFromJabberId(ownJabberId);
            foreach (var c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name + ".xml";
        }

        private ChatHistoryStore Load(string fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    using (var stream = File.OpenRead(fileName))
                        return (ChatHistoryStore)new DataContractSerializer(typeof(ChatHistoryStore)).ReadObject(stream);
                }
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Reading the chat history " + fileName + " failed; it starts empty.", ex);
            }
            return new ChatHistoryStore();
        }

        private void Save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(m_fileName));
                var temp = m_fileName + ".tmp";
                using (var stream = File.Create(temp))
                    new DataContractSerializer(typeof(ChatHistoryStore)).WriteObject(stream, m_store);
                if (File.Exists(m_fileName))
                    File.Delete(m_fileName);
                File.Move(temp, m_fileName);
            }
            catch (Exception ex)
            {
                m_logger.ErrorException("Writing the chat history " + m_fileName + " failed.", ex);
            }
        }

        [DataContract(Name = "ChatHistory", Namespace = "")]
        private class ChatHistoryStore
        {
            [DataMember] public long LastKey;
            [DataMember] public DateTime LastSynchronizationUtc = DateTime.MinValue;
            [DataMember] public List<StoredBuddy> Buddies = new List<StoredBuddy>();
            [DataMember] public List<StoredSession> Sessions = new List<StoredSession>();
            [DataMember] public List<StoredMessage> Messages = new List<StoredMessage>();
        }

        [DataContract(Name = "Buddy", Namespace = "")]
        private class StoredBuddy
        {
            [DataMember] public long BuddyKey;
            [DataMember] public string JabberId;
            [DataMember] public string Name;
            [DataMember] public bool IsSelf;
        }

        [DataContract(Name = "Session", Namespace = "")]
        private class StoredSession
        {
            [DataMember] public long SessionKey;
            [DataMember] public DateTime Timestamp;
            [DataMember] public DateTime LastMessage;
            [DataMember] public bool IsGroupChat;
            [DataMember] public string Subject;
            [DataMember] public List<long> ParticipantKeys;
        }

        [DataContract(Name = "Message", Namespace = "")]
        private class StoredMessage
        {
            [DataMember] public long MessageKey;
            [DataMember] public long SessionKey;
            [DataMember] public long BuddyKey;
            [DataMember] public DateTime Timestamp;
            [DataMember] public bool Outbound;
            [DataMember] public string PacketId;
            [DataMember] public string Text;
        }

        #endregion
    }
}
