using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Win32;
using NLog;
using org.jivesoftware.smack.packet;
using de.cyteren.integration.uci.java.v30.values;

namespace UccAPI
{
    /// <summary>
    /// Helpers shared by the library and the client: localized strings, UCI/UCC conversions,
    /// jabber ids, time zones, phone ids, ringtones and small string rules.
    /// </summary>
    public static class UccUtils
    {
        private static readonly Logger m_logger = LogManager.GetCurrentClassLogger();
        private static readonly List<ResourceManager> m_resourceManagers = new List<ResourceManager>();
        private static CultureInfo m_uiCulture;
        private static TimeZoneInfo m_clientTimeZone;
        private static TimeZoneInfo m_serverTimeZone;

        /// <summary>Chat messages longer than this many characters count as big.</summary>
        public const int BigChatMessageLength = 2000;

        // Matches input with a character besides digits, brackets, plus, dot, whitespace, slash and dash, that is
        // a name: the contact search (ContactSearchController) looks names up, a number is dialled as it is.
        public static readonly Regex NotDigitBracketPlusDotOrWhitespace = new Regex(@"[^\d\(\)\+\.\s/-]", RegexOptions.Compiled);
        // Matches a caller id filter with a character besides digits, plus and the wildcards * and ?, which the call
        // action editor (FormCallResponseUrlEdit) refuses.
        public static readonly Regex NotDigitPlusOrWildcard = new Regex(@"[^\d\*\?\+]", RegexOptions.Compiled);

        #region Resources and localization

        /// <summary>
        /// Loads the string tables: the calling program's Properties.Resources first, then the
        /// library's own.
        /// </summary>
        public static void LoadResources()
        {
            lock (m_resourceManagers)
            {
                m_resourceManagers.Clear();
                var entry = Assembly.GetEntryAssembly();
                if (entry != null && entry != typeof(UccUtils).Assembly)
                {
                    var name = entry.GetName().Name + ".Properties.Resources";
                    if (entry.GetManifestResourceNames().Contains(name + ".resources"))
                        m_resourceManagers.Add(new ResourceManager(name, entry));
                }
                m_resourceManagers.Add(Properties.Resources.ResourceManager);
            }
        }

        public static void SetLocalization(string languageCode)
        {
            try
            {
                m_uiCulture = string.IsNullOrEmpty(languageCode) ? null : new CultureInfo(languageCode);
                Properties.Resources.Culture = m_uiCulture;
            }
            catch (CultureNotFoundException ex)
            {
                m_logger.WarnException("Unknown language code " + languageCode, ex);
            }
        }

        /// <summary>
        /// The localized text for the key; the key itself when no table holds it.
        /// </summary>
        public static string GetString(this string name)
        {
            var key = name;
            if (string.IsNullOrEmpty(key))
                return string.Empty;
            lock (m_resourceManagers)
            {
                if (m_resourceManagers.Count == 0)
                    m_resourceManagers.Add(Properties.Resources.ResourceManager);
                foreach (var rm in m_resourceManagers)
                {
                    try
                    {
                        var text = rm.GetString(key, m_uiCulture ?? CultureInfo.CurrentUICulture);
                        if (text != null)
                            return text;
                    }
                    catch (MissingManifestResourceException)
                    {
                    }
                }
            }
            return key;
        }

        public static string GetXmppStateTooltip(this UccXmppPresenceState state)
        {
            return GetString("XmppState" + state);
        }

        public static string GetTelephonyStateTooltip(this UccTelephonyUserState state)
        {
            return GetString("TelephonyState" + state);
        }

        #endregion

        #region Application, system

        /// <summary>The folder of the running program, with a trailing separator.</summary>
        public static string ApplicationPath()
        {
            var path = AppDomain.CurrentDomain.BaseDirectory;
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
                path += Path.DirectorySeparatorChar;
            return path;
        }

        public static bool IsWindowsServer()
        {
            try
            {
                using (var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                {
                    var installationType = key?.GetValue("InstallationType") as string;
                    return installationType != null && installationType.StartsWith("Server", StringComparison.OrdinalIgnoreCase);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>True when the program runs at the console rather than in a remote session.</summary>
        public static bool IsRunningLocally()
        {
            return !IsRunningInRdpSession();
        }

        public static bool IsRunningInRdpSession()
        {
            return System.Windows.Forms.SystemInformation.TerminalServerSession;
        }

        /// <summary>Logs the installed .NET Framework versions (registry NDP keys).</summary>
        public static List<string> DetectDotNetFrameworkVersions()
        {
            var versions = new List<string>();
            try
            {
                using (var ndp = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
                {
                    if (ndp != null)
                    {
                        foreach (var name in ndp.GetSubKeyNames().Where(n => n.StartsWith("v")))
                        {
                            using (var key = ndp.OpenSubKey(name))
                            {
                                var version = key?.GetValue("Version") as string ?? key?.OpenSubKey("Full")?.GetValue("Version") as string;
                                versions.Add(name + (version != null ? " (" + version + ")" : ""));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.WarnException("Reading the .NET Framework versions failed.", ex);
            }
            versions.Add("Runtime " + Environment.Version);
            m_logger.Info(".NET Framework versions: " + string.Join(", ", versions));
            return versions;
        }

        /// <summary>Drops characters that are not allowed in a registry key name (control chars, backslash, NUL).</summary>
        public static string StripInvalidCharsFromRegistryStr(string value)
        {
            if (value == null)
                return null;
            return new string(value.Where(c => !char.IsControl(c) && c != '\\').ToArray()).Trim();
        }

        public static string Quote(string value)
        {
            return "\"" + value + "\"";
        }

        #endregion

        #region UCI conversions

        public static UccCallState ConvertCallState(CallState state)
        {
            return state == null ? UccCallState.CallStateNone : (UccCallState)state.ordinal();
        }

        public static UccCallInfoState ConvertCallInfoState(CallInfoState state)
        {
            return (UccCallInfoState)state.ordinal();
        }

        public static UccCcbsCallState ConvertCcbsCallState(CcbsCallState state)
        {
            return (UccCcbsCallState)state.ordinal();
        }

        public static UccFaxState ConvertFaxState(FaxState state)
        {
            return (UccFaxState)state.ordinal();
        }

        public static UccForwardType ConvertForwardType(ForwardType type)
        {
            return type == null ? UccForwardType.NONE : (UccForwardType)type.ordinal();
        }

        public static UccFunctionKeyState ConvertFunctionKeyState(FunctionKeyState state)
        {
            return (UccFunctionKeyState)state.ordinal();
        }

        public static UccFunctionKeyType ConvertFunctionKeyType(FunctionKeyType type)
        {
            return (UccFunctionKeyType)type.ordinal();
        }

        public static UccTelephonyUserState ConvertTelephonyState(TelephonyState state)
        {
            return state == null ? UccTelephonyUserState.Unavailable : (UccTelephonyUserState)state.ordinal();
        }

        public static UccXmppPresenceState ConvertPresence(ChatPresence presence)
        {
            return presence == null ? UccXmppPresenceState.Unavailable : (UccXmppPresenceState)presence.ordinal();
        }

        public static RedirectSettingType ConvertRedirectSettingType(UccRedirectSettingType type)
        {
            return RedirectSettingType.values()[(int)type];
        }

        public static RedirectSettingProperties ConvertRedirectSettingProperties(UccRedirectSettingsProperties property)
        {
            switch (property)
            {
                case UccRedirectSettingsProperties.Type: return RedirectSettingProperties.type;
                case UccRedirectSettingsProperties.GroupId: return RedirectSettingProperties.groupId;
                case UccRedirectSettingsProperties.EWabled: return RedirectSettingProperties.enabled;
                case UccRedirectSettingsProperties.DestinationType: return RedirectSettingProperties.destinationType;
                case UccRedirectSettingsProperties.Destination: return RedirectSettingProperties.destination;
                case UccRedirectSettingsProperties.Mailboxes: return RedirectSettingProperties.mailboxes;
                case UccRedirectSettingsProperties.Timeout: return RedirectSettingProperties.timeout;
                case UccRedirectSettingsProperties.LastDestinationMailbox: return RedirectSettingProperties.lastDestinationMailbox;
                case UccRedirectSettingsProperties.LastDestinationNumber: return RedirectSettingProperties.lastDestinationNumber;
                default: return RedirectSettingProperties.calledNumber;
            }
        }

        /// <summary>A UCI timestamp (an instant) as wall-clock time of the client's time zone.</summary>
        public static DateTime ConvertUciTimestampWithAdjustment(java.util.Date timestamp)
        {
            if (timestamp == null)
                return DateTime.MinValue;
            var utc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(timestamp.getTime());
            return TimeZoneInfo.ConvertTimeFromUtc(utc, m_clientTimeZone ?? TimeZoneInfo.Local);
        }

        /// <summary>A wall-clock time of the client's time zone as UCI timestamp.</summary>
        public static java.util.Date ConvertUciTimestampWithAdjustment(DateTime time)
        {
            var utc = time.Kind == DateTimeKind.Utc ? time
                : TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(time, DateTimeKind.Unspecified), m_clientTimeZone ?? TimeZoneInfo.Local);
            return new java.util.Date((long)(utc - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds);
        }

        #endregion

        #region Time zones and time strings

        public static TimeZoneInfo FindTimeZoneInfoByWindowsStandardName(string standardName)
        {
            if (string.IsNullOrEmpty(standardName))
                return null;
            return TimeZoneInfo.GetSystemTimeZones().FirstOrDefault(t => t.StandardName == standardName)
                ?? (TimeZoneInfo.Local.StandardName == standardName ? TimeZoneInfo.Local : null);
        }

        public static void SetClientTimezoneByWindowsTimezoneId(string timeZoneId)
        {
            m_clientTimeZone = FindTimeZoneById(timeZoneId);
        }

        public static void SetServerTimezoneByIanaId(string ianaId)
        {
            m_serverTimeZone = FindTimeZoneById(ianaId);
        }

        public static TimeZoneInfo ServerTimeZone => m_serverTimeZone;

        private static TimeZoneInfo FindTimeZoneById(string id)
        {
            if (string.IsNullOrEmpty(id))
                return null;
            try
            {
                return TimeZoneInfo.FindSystemTimeZoneById(id);
            }
            catch (Exception ex) when (ex is TimeZoneNotFoundException || ex is InvalidTimeZoneException)
            {
                m_logger.Warn("Unknown time zone " + id);
                return null;
            }
        }

        /// <summary>
        /// The range of the last 'days' days including today (1 is today only), ending at midnight
        /// of tomorrow. 0 stands for the older entries: everything before the last 30 days.
        /// </summary>
        public static void GetStartAndEndDate(int days, out DateTime startDate, out DateTime endDate)
        {
            if (days <= 0)
            {
                startDate = new DateTime(1970, 1, 1);
                endDate = DateTime.Today.AddDays(-29);
                return;
            }
            endDate = DateTime.Today.AddDays(1);
            startDate = DateTime.Today.AddDays(-(days - 1));
        }

        /// <summary>h:mm:ss for an hour or more, else m:ss.</summary>
        public static string TimespanToString(TimeSpan timeSpan)
        {
            if (timeSpan.TotalHours >= 1)
                return string.Format("{0}:{1:00}:{2:00}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
            return string.Format("{0}:{1:00}", timeSpan.Minutes, timeSpan.Seconds);
        }

        private static readonly Regex TimeString = new Regex(@"^([01]?\d|2[0-3]):[0-5]\d$");

        /// <summary>A time of day as "HH:mm".</summary>
        public static bool IsTimeStringValid(string time)
        {
            return time != null && TimeString.IsMatch(time.Trim());
        }

        /// <summary>Compares two "HH:mm" times: negative when a is earlier, 0 when equal.</summary>
        public static int CompareTimeString(string a, string b)
        {
            return TimeSpan.Parse(a.Trim()).CompareTo(TimeSpan.Parse(b.Trim()));
        }

        #endregion

        #region Jabber ids, chat, presence

        public static string RemoveResourceFromJabberId(string jabberId)
        {
            if (string.IsNullOrEmpty(jabberId))
                return jabberId;
            int slash = jabberId.IndexOf('/');
            return slash < 0 ? jabberId : jabberId.Substring(0, slash);
        }

        public static bool JabberIdContainsResource(string jabberId)
        {
            return !string.IsNullOrEmpty(jabberId) && jabberId.IndexOf('/') > 0;
        }

        public static string GetResourceFromJabberId(string jabberId)
        {
            if (!JabberIdContainsResource(jabberId))
                return string.Empty;
            return jabberId.Substring(jabberId.IndexOf('/') + 1);
        }

        /// <summary>The local part of a jabber id ("user@domain/res" gives "user").</summary>
        public static string GetUserIdFromJabberId(string jabberId)
        {
            if (string.IsNullOrEmpty(jabberId))
                return jabberId;
            var bare = RemoveResourceFromJabberId(jabberId);
            int at = bare.IndexOf('@');
            return at < 0 ? bare : bare.Substring(0, at);
        }

        public static void ConvertPresence(UccXmppPresenceState state, ref Presence.Type type, ref Presence.Mode mode)
        {
            type = Presence.Type.available;
            switch (state)
            {
                case UccXmppPresenceState.Unavailable:
                    type = Presence.Type.unavailable;
                    break;
                case UccXmppPresenceState.Available:
                    mode = Presence.Mode.available;
                    break;
                case UccXmppPresenceState.Chat:
                    mode = Presence.Mode.chat;
                    break;
                case UccXmppPresenceState.Away:
                    mode = Presence.Mode.away;
                    break;
                case UccXmppPresenceState.ExtendedAway:
                    mode = Presence.Mode.xa;
                    break;
                case UccXmppPresenceState.DoNotDisturb:
                    mode = Presence.Mode.dnd;
                    break;
            }
        }

        /// <summary>Reads state, status text and priority of an XMPP presence; false for a presence without sender.</summary>
        internal static bool TryConvertPresence(Presence presence, out UccRosterPresence rosterPresence)
        {
            rosterPresence = null;
            if (presence == null || string.IsNullOrEmpty(presence.getFrom()))
                return false;

            UccXmppPresenceState state = UccXmppPresenceState.Unavailable;
            if (presence.getType() == Presence.Type.available)
            {
                var mode = presence.getMode();
                if (mode == null || mode == Presence.Mode.available)
                    state = UccXmppPresenceState.Available;
                else if (mode == Presence.Mode.chat)
                    state = UccXmppPresenceState.Chat;
                else if (mode == Presence.Mode.away)
                    state = UccXmppPresenceState.Away;
                else if (mode == Presence.Mode.xa)
                    state = UccXmppPresenceState.ExtendedAway;
                else if (mode == Presence.Mode.dnd)
                    state = UccXmppPresenceState.DoNotDisturb;
            }
            else if (presence.getType() != Presence.Type.unavailable)
            {
                return false;
            }

            rosterPresence = new UccRosterPresence(presence.getFrom(), state, presence.getStatus(), presence.getPriority(), DateTime.Now);
            return true;
        }

        public static bool IsChatMessageBig(string message)
        {
            return message != null && message.Length > BigChatMessageLength;
        }

        private static readonly Regex ChatRoomInvalidChars = new Regex(@"[\s""&'/:<>@\\]");

        /// <summary>Room names are the local part of a room jid: no blanks and none of "&amp;'/:&lt;&gt;@\.</summary>
        public static bool IsChatRoomNameValid(string name)
        {
            return !string.IsNullOrEmpty(name) && !ChatRoomInvalidChars.IsMatch(name);
        }

        public static string RemoveInvalidCharactersFromChatRoomName(string name)
        {
            return name == null ? null : ChatRoomInvalidChars.Replace(name, "_");
        }

        /// <summary>The persistent chat room name of a PBX roster group: lower case, invalid chars replaced.</summary>
        public static string GetChatRoomNameFromPbxRosterGroupName(string groupName)
        {
            return RemoveInvalidCharactersFromChatRoomName(groupName)?.ToLowerInvariant();
        }

        private static readonly Regex ChatBody = new Regex(@"<body>.*?</body>", RegexOptions.Singleline);

        /// <summary>Hides the message text of a logged XMPP stanza.</summary>
        public static string StripChatMessageBody(string stanza)
        {
            return stanza == null ? null : ChatBody.Replace(stanza, "<body>***</body>");
        }

        /// <summary>
        /// Reads the saved open chats: one child element per login id (element name, or its "id"
        /// attribute), holding one element per jabber id.
        /// </summary>
        public static Dictionary<string, List<string>> ConvertJabberIdsToUserFromOpenChatsToDict(string xml)
        {
            var result = new Dictionary<string, List<string>>();
            try
            {
                foreach (var user in XElement.Parse(xml).Elements())
                {
                    var key = (string)user.Attribute("id") ?? user.Name.LocalName;
                    result[key] = user.Elements().Select(e => e.Value).ToList();
                }
            }
            catch (Exception ex)
            {
                m_logger.WarnException("Saved open chats are not readable.", ex);
            }
            return result;
        }

        public static bool IsImageFilename(string fileName)
        {
            var extension = Path.GetExtension(fileName ?? string.Empty).ToLowerInvariant();
            return extension == ".png" || extension == ".jpg" || extension == ".jpeg" || extension == ".gif" || extension == ".bmp";
        }

        public static string CleanChatPresenceStateMessae(this string message)
        {
            return message == null ? string.Empty : Regex.Replace(message.Trim(), @"[\r\n\t]+", " ");
        }

        public static bool AreSeucreStringsEqual(this SecureString a, SecureString b)
        {
            if (a == null || b == null)
                return a == b;
            if (a.Length != b.Length)
                return false;
            IntPtr pa = IntPtr.Zero, pb = IntPtr.Zero;
            try
            {
                pa = Marshal.SecureStringToGlobalAllocUnicode(a);
                pb = Marshal.SecureStringToGlobalAllocUnicode(b);
                for (int i = 0; i < a.Length; i++)
                {
                    if (Marshal.ReadInt16(pa, i * 2) != Marshal.ReadInt16(pb, i * 2))
                        return false;
                }
                return true;
            }
            finally
            {
                if (pa != IntPtr.Zero) Marshal.ZeroFreeGlobalAllocUnicode(pa);
                if (pb != IntPtr.Zero) Marshal.ZeroFreeGlobalAllocUnicode(pb);
            }
        }

        #endregion

        #region Names

        /// <summary>A name with at least one letter (a number shown as name is no name).</summary>
        public static bool HasName(string name)
        {
            return !string.IsNullOrEmpty(name) && name.Any(char.IsLetter);
        }

        /// <summary>The known name, with the resolved name added in brackets when it differs.</summary>
        public static string CombineNameString(string name, string resolvedName)
        {
            if (!HasName(resolvedName) || resolvedName == name)
                return name;
            if (!HasName(name))
                return resolvedName;
            return name + " (" + resolvedName + ")";
        }

        /// <summary>"Last, First" (or the one of them set), else the name, with the company added in brackets.</summary>
        public static string MakeDisplayName(string firstName, string lastName, string name, string company)
        {
            string person;
            if (!string.IsNullOrEmpty(lastName) && !string.IsNullOrEmpty(firstName))
                person = lastName + ", " + firstName;
            else if (!string.IsNullOrEmpty(lastName))
                person = lastName;
            else if (!string.IsNullOrEmpty(firstName))
                person = firstName;
            else
                person = name ?? string.Empty;

            if (string.IsNullOrEmpty(company))
                return person;
            return string.IsNullOrEmpty(person) ? company : person + " (" + company + ")";
        }

        public static string ExtractActiveDirectoryUserName(string loginId)
        {
            if (string.IsNullOrEmpty(loginId))
                return loginId;
            int backslash = loginId.LastIndexOf('\\');
            if (backslash >= 0)
                return loginId.Substring(backslash + 1);
            int at = loginId.IndexOf('@');
            return at > 0 ? loginId.Substring(0, at) : loginId;
        }

        public static bool IsAlphaNumericalLoginId(string loginId)
        {
            return !string.IsNullOrEmpty(loginId) && loginId.Any(char.IsLetter);
        }

        #endregion

        #region Phones, numbers, links

        /// <summary>The phone ids the client creates for its softphone hold "softphone".</summary>
        public static bool IsPhoneIdOfWindowsSoftphone(string phoneId)
        {
            return !string.IsNullOrEmpty(phoneId) && phoneId.IndexOf("softphone", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static void SortPhoneIds(List<string> phoneIds, string primaryPhoneId)
        {
            phoneIds?.Sort(new UccPhoneIdComparer(primaryPhoneId));
        }

        /// <summary>"callto:", "tel:" and "sip:" links (also URL-encoded) as the plain number.</summary>
        public static string DecodeCalltoLinkPhoneNumber(string link)
        {
            if (string.IsNullOrEmpty(link))
                return link;
            var number = Uri.UnescapeDataString(link.Trim());
            foreach (var prefix in new[] { "callto://", "callto:", "tel://", "tel:", "sip:", "fax:" })
            {
                if (number.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    number = number.Substring(prefix.Length);
                    break;
                }
            }
            return number.TrimEnd('/').Trim();
        }

        /// <summary>
        /// A number matches a pattern of digits where '?' stands for one digit and '*' for any
        /// rest; other characters of the number are ignored.
        /// </summary>
        public static bool DoesPhoneNumberMatchPattern(string pattern, string phoneNumber)
        {
            if (string.IsNullOrEmpty(pattern))
                return true;
            var digits = new string((phoneNumber ?? string.Empty).Where(c => char.IsDigit(c) || c == '+').ToArray());
            var regex = "^" + Regex.Escape(pattern.Trim()).Replace(@"\*", ".*").Replace(@"\?", @"\d") + "$";
            return Regex.IsMatch(digits, regex);
        }

        /// <summary>A host address as typed: scheme, path and blanks removed.</summary>
        public static string CleanHostAddressInput(string host)
        {
            if (string.IsNullOrEmpty(host))
                return host;
            var cleaned = host.Trim();
            int scheme = cleaned.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
                cleaned = cleaned.Substring(scheme + 3);
            int slash = cleaned.IndexOf('/');
            if (slash >= 0)
                cleaned = cleaned.Substring(0, slash);
            return cleaned.Replace(" ", string.Empty);
        }

        /// <summary>Splits "scheme://user:password@host/path" into the URL without credentials and the credentials.</summary>
        public static bool ExtractAuthParameters(string url, out string urlClean, out string userName, out string password)
        {
            urlClean = url;
            userName = string.Empty;
            password = string.Empty;
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || string.IsNullOrEmpty(uri.UserInfo))
                return false;
            var parts = uri.UserInfo.Split(new[] { ':' }, 2);
            userName = Uri.UnescapeDataString(parts[0]);
            password = parts.Length > 1 ? Uri.UnescapeDataString(parts[1]) : string.Empty;
            urlClean = new UriBuilder(uri) { UserName = string.Empty, Password = string.Empty }.Uri.ToString();
            return true;
        }

        /// <summary>"&lt;http://host/ring.wav&gt;;info=x" gives "http://host/ring.wav"; no http(s) link gives null.</summary>
        public static string ParseDownloadLinkFromAlertInfoHeaderValue(string alertInfo)
        {
            if (string.IsNullOrEmpty(alertInfo))
                return null;
            var match = Regex.Match(alertInfo, @"<(?<url>https?://[^>]+)>", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups["url"].Value : null;
        }

        /// <summary>The file name of a ringtone link, with characters not allowed in file names replaced.</summary>
        public static string BuildLocalFilenameFromAlertInfoHeaderDownloadLink(string downloadLink)
        {
            if (!Uri.TryCreate(downloadLink, UriKind.Absolute, out var uri))
                return null;
            var name = Path.GetFileName(Uri.UnescapeDataString(uri.AbsolutePath));
            foreach (var c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name;
        }

        #endregion

        #region Lists, images, text

        public static List<string> StringToStringList(string value)
        {
            if (string.IsNullOrEmpty(value))
                return new List<string>();
            return value.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        public static string StringListToString(List<string> list)
        {
            return list == null ? string.Empty : string.Join("|", list);
        }

        public static Stream GetStreamFromImage(Image image)
        {
            if (image == null)
                return null;
            var stream = new MemoryStream();
            image.Save(stream, ImageFormat.Png);
            stream.Position = 0;
            return stream;
        }

        /// <summary>Turns "%C3%A4"-style escapes of German umlauts and ß in a file link back into the letters.</summary>
        public static string UnEscapeGermanUmlauts(string link)
        {
            if (link == null)
                return null;
            var map = new Dictionary<string, string>
            {
                { "%C3%A4", "ä" }, { "%C3%B6", "ö" }, { "%C3%BC", "ü" }, { "%C3%84", "Ä" },
                { "%C3%96", "Ö" }, { "%C3%9C", "Ü" }, { "%C3%9F", "ß" }, { "%20", " " }
            };
            foreach (var kv in map)
                link = Regex.Replace(link, Regex.Escape(kv.Key), kv.Value, RegexOptions.IgnoreCase);
            return link;
        }

        private static readonly Regex AltText = new Regex(@"alt\s*=\s*[""'](?<alt>[^""']*)[""']", RegexOptions.IgnoreCase);

        /// <summary>The alt text of an &lt;image&gt; tag, else the text itself.</summary>
        public static string GetAltText(string markup)
        {
            var match = AltText.Match(markup ?? string.Empty);
            return match.Success ? match.Groups["alt"].Value : markup;
        }

        private static readonly Regex HyperLink = new Regex(@"\b(?:https?://|www\.)[^\s<>""]+", RegexOptions.IgnoreCase);
        private static readonly Dictionary<string, string> Emoticons = new Dictionary<string, string>
        {
            { ":-)", "smile" }, { ":)", "smile" }, { ":-(", "sad" }, { ":(", "sad" }, { ";-)", "wink" }, { ";)", "wink" },
            { ":-D", "laugh" }, { ":D", "laugh" }, { ":-P", "tongue" }, { ":P", "tongue" }
        };

        /// <summary>
        /// Builds DevExpress HTML text of a chat message: links as &lt;href&gt;, emoticons as
        /// &lt;image&gt; (with the text as alt), phone numbers of at least minimumDigits digits as
        /// callto links. True when anything was marked.
        /// </summary>
        public static bool EncodeHyperLinksEmoticonsAndPhoneNumbersForDevExpress(string message, int imageSize, ref string result,
            bool showEmoticons, bool markPhoneNumbers, int minimumDigits)
        {
            if (string.IsNullOrEmpty(message))
            {
                result = message;
                return false;
            }

            bool marked = false;
            var text = message.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
            text = HyperLink.Replace(text, m =>
            {
                marked = true;
                var target = m.Value.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ? "http://" + m.Value : m.Value;
                return "<href=" + target + ">" + m.Value + "</href>";
            });

            if (markPhoneNumbers)
            {
                var phone = new Regex(@"(?<![\w/=.])\+?\d[\d\s\-/()]{" + Math.Max(0, minimumDigits - 2) + @",}\d(?![\w<])");
                text = SplitOutsideTags(text, part => phone.Replace(part, m =>
                {
                    if (m.Value.Count(char.IsDigit) < minimumDigits)
                        return m.Value;
                    marked = true;
                    return "<href=callto:" + new string(m.Value.Where(c => char.IsDigit(c) || c == '+').ToArray()) + ">" + m.Value + "</href>";
                }));
            }

            if (showEmoticons)
            {
                text = SplitOutsideTags(text, part =>
                {
                    foreach (var kv in Emoticons)
                    {
                        var encoded = kv.Key.Replace(">", "&gt;");
                        if (part.Contains(encoded))
                        {
                            marked = true;
                            part = part.Replace(encoded, "<image=" + kv.Value + ";size=" + imageSize + "," + imageSize + ";alt=\"" + kv.Key + "\">");
                        }
                    }
                    return part;
                });
            }

            result = text;
            return marked;
        }

        private static string SplitOutsideTags(string text, Func<string, string> transform)
        {
            var builder = new StringBuilder();
            foreach (var part in Regex.Split(text, @"(<href=[^>]*>.*?</href>|<[^>]+>)"))
                builder.Append(part.StartsWith("<") ? part : transform(part));
            return builder.ToString();
        }

        #endregion

        #region Ringtones

        public const string DefaultRingtoneFileName = "Ringing.wav";

        /// <summary>The ringtone folder beside the program.</summary>
        public static string RingtonesPath => Path.Combine(ApplicationPath(), "Ringtones");

        /// <summary>The .wav files of the ringtone folder and the program folder.</summary>
        public static List<string> GetRingtones()
        {
            var files = new List<string>();
            foreach (var dir in new[] { RingtonesPath, ApplicationPath() })
            {
                if (Directory.Exists(dir))
                    files.AddRange(Directory.GetFiles(dir, "*.wav"));
            }
            return files;
        }

        /// <summary>The settings' default ringtone name ("Ringing"): the default file without its extension.</summary>
        public const string DefaultRingtoneName = "Ringing";

        /// <summary>
        /// An empty value or the default name becomes the default ringtone beside the program; a
        /// name as the settings list it (GetRingtones' file name without .wav) becomes that file.
        /// </summary>
        public static void EditInternalRingtonePathIfDefault(ref string ringtone)
        {
            if (string.IsNullOrEmpty(ringtone) || ringtone == DefaultRingtoneFileName || ringtone == DefaultRingtoneName)
                ringtone = ApplicationPath() + DefaultRingtoneFileName;
            else if (!ringtone.EndsWith(".wav", StringComparison.OrdinalIgnoreCase))
            {
                string name = ringtone;
                ringtone = GetRingtones().FirstOrDefault(file => Path.GetFileNameWithoutExtension(file) == name) ?? ringtone;
            }
        }

        public static void EditExternalRingtonePathIfDefault(ref string ringtone)
        {
            EditInternalRingtonePathIfDefault(ref ringtone);
        }

        public static void EditRingtonesPathIfDefault(ref string ringingInternal, ref string ringingExternal)
        {
            EditInternalRingtonePathIfDefault(ref ringingInternal);
            EditExternalRingtonePathIfDefault(ref ringingExternal);
        }

        #endregion
    }
}
