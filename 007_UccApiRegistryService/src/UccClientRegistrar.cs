/*
 * Keeps the current client registrations and a cache of every user that has registered, so a user
 * gets the same line id and line name each time. One shared instance serves all callers at once,
 * and the m_clients lock guards both lists. RegisterClient takes the line id and name from the
 * cache, or creates them, and adds the client to the live list. RefreshClientRegistration updates
 * the timestamp, or registers the client again when it is no longer known. The listener is told of
 * each change outside the lock, and LoadCachedRegistrations and SaveCachedRegistrations move the
 * cache to and from an XML file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;
using NLog;

namespace UccApiRegistryService
{
    /// <summary>
    /// Keeps one registration per Windows user. A user keeps the permanent line id and line name
    /// it had before, also across restarts through the registration cache; the phone-line driver
    /// is told of every change.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class UccClientRegistrar : IUccClientRegistrar
    {
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Live registrations. Each entry's Index is meant to be its position in this list.
        /// </summary>
        private readonly List<UccClientInformation> m_clients = new List<UccClientInformation>();
        /// <summary>
        /// Every user seen, whether loaded from the cache file or added by RegisterClient. Access
        /// is guarded by the m_clients lock.
        /// </summary>
        private readonly List<UccClientInformation> m_cachedClients = new List<UccClientInformation>();
        private UccRegistryServiceListener m_registryServiceListener;

        /// <summary>
        /// The file sits under the machine-wide application data folder. The field is not readonly,
        /// so code in the assembly can point it at another file.
        /// </summary>
        internal static string CacheFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CYTEREN", "UccApiRegistryService", "RegistrationCache.xml");

        /// <summary>
        /// Until this is called the listener is null, and registrations are kept but not passed on.
        /// </summary>
        internal void SetRegistryServiceListener(UccRegistryServiceListener registryServiceListener)
        {
            m_registryServiceListener = registryServiceListener;
        }

        /// <summary>
        /// The list is copied under the lock, so callers can walk it while registrations change.
        /// The items are the same objects as the live ones.
        /// </summary>
        public List<UccClientInformation> GetClients()
        {
            lock (m_clients)
            {
                return new List<UccClientInformation>(m_clients);
            }
        }

        public void RegisterClient(UccClientInformation clientInformation)
        {
            m_logger.Info("Register client {0} on port {1}", clientInformation.WindowsUserName, clientInformation.TcpPort);
            lock (m_clients)
            {
                // The user's previous live entry is dropped first, so registering again on a new
                // port replaces it instead of adding a second one.
                m_clients.RemoveAll(c => SameUser(c, clientInformation));
                UccClientInformation known = m_cachedClients.FirstOrDefault(c => SameUser(c, clientInformation));
                // A known user keeps its id. A new user gets one more than the highest cached id:
                // with cached ids 1, 2 and 5 it gets 6, and with an empty cache it gets 1.
                clientInformation.PermanentLineId = known?.PermanentLineId ?? m_cachedClients.Select(c => c.PermanentLineId).DefaultIfEmpty(0).Max() + 1;
                clientInformation.TapiLineName = known?.TapiLineName ?? clientInformation.WindowsUserName;
                clientInformation.TimeStamp = DateTime.Now;
                if (known == null)
                {
                    // The cache holds the same object as the live list, so later refreshes of a
                    // new user's timestamp also reach the cache.
                    m_cachedClients.Add(clientInformation);
                }
                m_clients.Add(clientInformation);
                clientInformation.Index = m_clients.Count - 1;
            }
            // The notification is sent outside the lock, so a slow listener does not hold up other
            // registrations.
            m_registryServiceListener?.SendNewClient(clientInformation);
        }

        public void UnregisterClient(UccClientInformation clientInformation)
        {
            m_logger.Info("Unregister client {0}", clientInformation.WindowsUserName);
            UccClientInformation removed;
            lock (m_clients)
            {
                // Matching is by user name only, whatever port the caller gives.
                removed = m_clients.FirstOrDefault(c => SameUser(c, clientInformation));
                // When no entry matches, removed is null and the list stays unchanged.
                m_clients.Remove(removed);
                // Renumbering keeps each Index equal to the entry's position after the removal.
                for (int i = 0; i < m_clients.Count; i++)
                {
                    m_clients[i].Index = i;
                }
            }
            if (removed != null)
            {
                m_registryServiceListener?.SendRemovedClient(removed);
            }
        }

        public void RefreshClientRegistration(UccClientInformation clientInformation)
        {
            UccClientInformation known;
            lock (m_clients)
            {
                // Both the user and the port must match. A client that restarted on another port
                // falls through to RegisterClient, which replaces the old entry.
                known = m_clients.FirstOrDefault(c => SameUser(c, clientInformation) && c.TcpPort == clientInformation.TcpPort);
                if (known != null)
                {
                    known.TimeStamp = DateTime.Now;
                }
            }
            if (known == null)
            {
                // A client that the service lost, for example by a restart, is registered again.
                RegisterClient(clientInformation);
                return;
            }
            m_registryServiceListener?.SendUpdatedClient(known);
        }

        /// <summary>
        /// This replaces the whole cache, including entries added by earlier registrations, so it
        /// should run before clients register.
        /// </summary>
        public void LoadCachedRegistrations()
        {
            if (!File.Exists(CacheFile))
            {
                return;
            }
            using (var reader = File.OpenRead(CacheFile))
            {
                var cache = (RegistrationCache)new XmlSerializer(typeof(RegistrationCache)).Deserialize(reader);
                lock (m_clients)
                {
                    m_cachedClients.Clear();
                    // A file without items gives an empty cache.
                    foreach (CachedRegistration item in cache.Items ?? new CachedRegistration[0])
                    {
                        m_cachedClients.Add(new UccClientInformation(item.WindowsUserName, item.TapiLineName, item.PermanentLineId, item.LastSeen, -1));
                    }
                }
            }
        }

        public void SaveCachedRegistrations()
        {
            var cache = new RegistrationCache();
            lock (m_clients)
            {
                // The snapshot is taken under the lock, and the slow file write happens after the
                // lock is released.
                cache.Items = m_cachedClients.Select(c => new CachedRegistration { WindowsUserName = c.WindowsUserName, TapiLineName = c.TapiLineName, PermanentLineId = c.PermanentLineId, LastSeen = c.TimeStamp }).ToArray();
            }
            // The folder may not exist on first use. File.Create then overwrites any earlier
            // cache.
            Directory.CreateDirectory(Path.GetDirectoryName(CacheFile));
            using (var writer = File.Create(CacheFile))
            {
                new XmlSerializer(typeof(RegistrationCache)).Serialize(writer, cache);
            }
        }

        private static bool SameUser(UccClientInformation a, UccClientInformation b)
        {
            return string.Equals(a.WindowsUserName, b.WindowsUserName, StringComparison.OrdinalIgnoreCase);
        }
    }
}
